// Stand-in for the Java side of the Android device behind Unity's AndroidJavaClass and
// AndroidJavaObject. Nothing runs on a device: each static call is kept with its class, method and
// arguments, and the app-info calls answer from this stand-in device's own values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>One kept call to the Java side.</summary>
        public class Call
        {
            public string className;
            public string methodName;
            public object[] args;
        }

        public static readonly List<Call> Calls = new List<Call>();
        public static string AppVersion = "1.0";
        public static string Model = "Stand-in phone";
        public static string OsVersion = "2.3";

        public readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        /// <summary>A static field of the class: here always an object standing for it (the current activity).</summary>
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Calls.Add(new Call { className = className, methodName = methodName, args = args });
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            string answer;
            switch (methodName)
            {
                case "GetVersion": answer = AppVersion; break;
                case "GetSupportInfo": answer = string.Format("Model: {0}\nAndroid: {1}\nVersion: {2}", Model, OsVersion, AppVersion); break;
                default: answer = null; break;
            }
            return (T)(object)answer;
        }

        public void Dispose() { }

        public static void Reset() { Calls.Clear(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
