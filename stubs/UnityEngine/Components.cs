// Stand-in for the engine (Unity): the built-in components the scripts use. Nothing is simulated or
// drawn: a rigidbody keeps what it is told, a renderer its flag and material, an audio source what
// it plays. Colliders are boxes in world space (their bounds), so rays and overlaps can be answered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Mesh : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour { }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class TextAsset : Object
    {
        public string text = "";
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    /// <summary>A box of size (scaled by the transform) around the object's position plus center.</summary>
    public class Collider : Component
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        public Bounds bounds
        {
            get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); }
        }

        /// <summary>
        /// Every collider here is answered as its axis-aligned bounds box, which ignores the
        /// transform's rotation, unlike Unity, which hits the collider's actual shape.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float d;
            if (!gameObject.active || !bounds.IntersectRay(ray, out d) || d > distance) return false;
            hitInfo = new RaycastHit { transform = transform, collider = this, distance = d, point = ray.GetPoint(d) };
            return true;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Vector3 impactForceSum;
    }

    public static class Physics
    {
        /// <summary>The active scene colliders whose box comes within radius of position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in EngineHost.SceneObjects)
            {
                Collider c = go.active ? go.collider : null;
                if (c == null) continue;
                Bounds b = c.bounds;
                Vector3 lo = b.min, hi = b.max;
                Vector3 closest = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x),
                    Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
                if ((closest - position).magnitude <= radius) found.Add(c);
            }
            return found.ToArray();
        }
    }

    /// <summary>Keeps the forces and flags it is given; the host plays the physics.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float maxAngularVelocity = 7f;
        public Vector3 force;
        public Vector3 torque;
        bool sleeping;

        public void Sleep() { sleeping = true; }
        public bool IsSleeping() { return sleeping; }
        public void SetMaxAngularVelocity(float a) { maxAngularVelocity = a; }
        /// <summary>
        /// The force is only summed into force and velocity is never changed from it, unlike Unity,
        /// whose physics step moves the body.
        /// </summary>
        public void AddForce(Vector3 f) { force += f; sleeping = false; }
        public void AddTorque(Vector3 t) { torque += t; sleeping = false; }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 away = transform.position - explosionPosition;
            float falloff = explosionRadius > 0 ? Mathf.Clamp01(1f - away.magnitude / explosionRadius) : 1f;
            // Lift comes from tilting the push direction toward up by upwardsModifier, unlike
            // Unity, which takes the direction from a point that many units below the explosion.
            AddForce((away.normalized + Vector3.up * upwardsModifier).normalized * explosionForce * falloff);
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float minDistance = 1f;
        float playedAt = float.NegativeInfinity;

        public void Play() { playedAt = Time.time; }
        /// <summary>
        /// Playing is judged only by whether clip.length has passed since Play, and volume is
        /// ignored, unlike Unity, which follows the real playback.
        /// </summary>
        public bool isPlaying { get { return clip != null && Time.time - playedAt <= clip.length; } }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    /// <summary>
    /// A pinhole camera (or an orthographic one) over Screen's pixels: rays, world and screen points
    /// agree with each other.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.SceneObjects)
                {
                    if (go.active && go.tag == "MainCamera" && go.camera != null) return go.camera;
                }
                return null;
            }
        }

        public float pixelHeight { get { return Screen.height; } }
        float aspect { get { return (float)Screen.width / Screen.height; } }
        float tanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

        Vector3 ViewPoint(Vector3 screen, float depth)
        {
            float nx = screen.x / Screen.width * 2f - 1f, ny = screen.y / Screen.height * 2f - 1f;
            return orthographic
                ? new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, depth)
                : new Vector3(nx * tanHalf * aspect * depth, ny * tanHalf * depth, depth);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Quaternion r = transform.rotation;
            Vector3 p = transform.position;
            if (orthographic) return new Ray(p + r * ViewPoint(position, 0f), r * Vector3.forward);
            // The ray starts at the camera position, unlike Unity, whose ray starts on the near
            // clip plane.
            return new Ray(p, r * ViewPoint(position, 1f));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ViewPoint(position, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w = orthographic ? orthographicSize * aspect : tanHalf * aspect * v.z;
            float h = orthographic ? orthographicSize : tanHalf * v.z;
            return new Vector3((v.x / w + 1f) / 2f * Screen.width, (v.y / h + 1f) / 2f * Screen.height, v.z);
        }
    }
}
