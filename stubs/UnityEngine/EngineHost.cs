// Stand-in for the engine (Unity): the player loop and the host side. The host (the example or a
// test) builds scenes, steps frames, sets the input and plays the physics by sending collisions
// and triggers; the engine sends the scripts their messages, runs coroutines, invokes, destroys
// and level loads, as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, float, int>> invokes = new List<Tuple<MonoBehaviour, string, float, int>>();
        static readonly List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();
        static int building;
        internal static string pendingLevel;

        /// <summary>Game time of one step.</summary>
        public static float FrameTime = 0.05f;
        /// <summary>Exceptions the scripts threw; the player logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>The objects in the scene, in the order they came in.</summary>
        public static GameObject[] SceneObjects { get { return scene.ToArray(); } }

        /// <summary>Forgets every object, scene, timer and input, and rereads the saved preferences.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            scene.Clear();
            scenes.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            Exceptions.Clear();
            pendingLevel = null;
            building = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.touchList = new Touch[0];
            Input.mouseHeld = false;
            Input.mousePosition = Vector3.zero;
            Input.keysDown.Clear();
            Screen.width = 800;
            Screen.height = 480;
            Application.platform = RuntimePlatform.Android;
            Application.loadedLevelName = null;
            Application.quitRequested = false;
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            iPhoneKeyboard.autorotateToPortrait = iPhoneKeyboard.autorotateToPortraitUpsideDown = true;
            iPhoneKeyboard.autorotateToLandscapeLeft = iPhoneKeyboard.autorotateToLandscapeRight = true;
            AndroidJavaObject.Reset();
            PlayerPrefs.Unload();
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Swaps the scene now: the objects not kept by DontDestroyOnLoad go, the named scene is built.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.persistent).ToList())
            {
                DestroyNow(go);
            }
            Application.loadedLevelName = name;
            Build(scenes[name]);
        }

        /// <summary>Objects created in build are awoken together once it returns, as a loaded scene's are.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0)
            {
                foreach (GameObject go in SceneObjects) AwakeObject(go);
            }
        }

        /// <summary>Takes an object (a prefab) out of the scene: it gets no messages and Find misses it.</summary>
        public static GameObject Template(GameObject go)
        {
            go.inScene = false;
            scene.Remove(go);
            foreach (Transform child in go.transform) Template(child.gameObject);
            return go;
        }

        /// <summary>Mouse position and left button for the frames to come.</summary>
        public static void SetMouse(Vector3 position, bool held)
        {
            Input.mousePosition = position;
            Input.mouseHeld = held;
        }

        /// <summary>A key that goes down in the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        /// <summary>Touches for the next frame.</summary>
        public static void SetTouches(params Touch[] touches) { Input.touchList = touches; }

        public static void SendApplicationPause(bool paused) { SendToAll("OnApplicationPause", paused); }

        /// <summary>A collision between two objects: each hears OnCollisionEnter about the other.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            // Only OnCollisionEnter is sent, never Stay or Exit, and the Collision carries no
            // contacts or velocity, with impactForceSum left zero, unlike Unity.
            Send(a, "OnCollisionEnter", new Collision { gameObject = b, collider = b.collider });
            Send(b, "OnCollisionEnter", new Collision { gameObject = a, collider = a.collider });
        }

        /// <summary>other enters trigger's collider.</summary>
        public static void Trigger(GameObject trigger, GameObject other) { Send(trigger, "OnTriggerEnter", other.collider); }

        public static void Step() { Step(1); }

        /// <summary>Runs frames: Start, Update, invokes, coroutines, LateUpdate, then destroys and level loads.</summary>
        public static void Step(int frames)
        {
            for (int f = 0; f < frames; f++)
            {
                Time.frameCount++;
                Time.deltaTime = FrameTime * Time.timeScale;
                Time.time += Time.deltaTime;
                GameObject[] objects = SceneObjects;
                ForEachBehaviour(objects, b => !b.started, b => { b.started = true; Call(b, "Start", null); });
                // FixedUpdate and OnGUI are never sent, unlike the Unity player, which calls them
                // every frame (FixedUpdate at its fixed rate).
                ForEachBehaviour(objects, b => b.started, b => Call(b, "Update", null));
                foreach (var inv in invokes.ToList())
                {
                    if (Time.frameCount <= inv.Item4 || Time.time < inv.Item3) continue;
                    invokes.Remove(inv);
                    if (!inv.Item1.destroyed) Call(inv.Item1, inv.Item2, null);
                }
                foreach (Coroutine co in coroutines.ToList())
                {
                    if (Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt) Resume(co);
                }
                ForEachBehaviour(objects, b => b.started, b => Call(b, "LateUpdate", null));
                foreach (var d in destroys.ToList())
                {
                    if (Time.time < d.Item2) continue;
                    destroys.Remove(d);
                    DestroyNow(d.Item1);
                }
                if (pendingLevel != null)
                {
                    string level = pendingLevel;
                    pendingLevel = null;
                    LoadScene(level);
                }
                Input.keysDown.Clear();
                Input.touchList = new Touch[0];
            }
        }

        /// <summary>Steps until the condition holds; false if it still does not after maxFrames.</summary>
        public static bool StepUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        static void ForEachBehaviour(GameObject[] objects, Func<MonoBehaviour, bool> which, Action<MonoBehaviour> action)
        {
            foreach (GameObject go in objects)
            {
                foreach (MonoBehaviour b in go.Behaviours)
                {
                    if (go.destroyed || !go.active || !go.inScene || b.destroyed || !b.awoken || !b.enabled || !which(b)) continue;
                    action(b);
                }
            }
        }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        internal static void AwakeObject(GameObject go)
        {
            if (!go.inScene || building > 0 || !go.active) return;
            foreach (MonoBehaviour b in go.Behaviours)
            {
                if (b.awoken) continue;
                b.awoken = true;
                Call(b, "Awake", null);
            }
        }

        internal static void SendToAll(string message, object arg)
        {
            foreach (GameObject go in SceneObjects)
            {
                if (go.active) Send(go, message, arg);
            }
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.Behaviours)
            {
                if (b.awoken) Call(b, message, arg);
            }
        }

        static MethodInfo[] FindMethods(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                }
                methods[key] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls the named method, with arg when it takes one; a returned routine runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg)
        {
            MethodInfo[] candidates = FindMethods(b.GetType(), name);
            MethodInfo m = candidates.FirstOrDefault(c => arg != null && c.GetParameters().Length == 1
                    && c.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                ?? candidates.FirstOrDefault(c => c.GetParameters().Length == 0);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
                IEnumerator routine = result as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e);
        }

        internal static void Resume(Coroutine co)
        {
            coroutines.Remove(co);
            if (co.owner.destroyed) return;
            try
            {
                if (!co.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Report(e);
                return;
            }
            // Only WaitForSeconds delays a routine; any other yielded value, a nested coroutine
            // included, resumes it next frame, unlike Unity, which waits for such an object to
            // finish.
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.resumeFrame = Time.frameCount + 1;
            co.resumeAt = wait != null ? Time.time + wait.seconds : float.NegativeInfinity;
            coroutines.Add(co);
        }

        internal static void QueueInvoke(MonoBehaviour b, string name, float delay)
        {
            invokes.Add(Tuple.Create(b, name, Time.time + delay, Time.frameCount));
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroys.Add(Tuple.Create(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour && c.awoken) Call((MonoBehaviour)c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            foreach (MonoBehaviour b in go.Behaviours)
            {
                // OnDisable is not sent before OnDestroy, unlike Unity, which disables a behaviour
                // before destroying it.
                if (b.awoken) Call(b, "OnDestroy", null);
            }
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            scene.Remove(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        /// <summary>Instantiate: the hierarchy and every component's fields, references inside it pointing at the clone.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CloneObject(source, null, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            finally { building--; }
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (building == 0)
            {
                foreach (GameObject go in map.Values.OfType<GameObject>()) AwakeObject(go);
            }
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform) CloneObject(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Every field is copied, private and non-serialized ones too, unlike Unity's
                    // Instantiate, which copies only serialized fields and leaves the rest at
                    // their initial values.
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if (o != null && map.TryGetValue(o, out mapped)) return mapped;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
