// Stand-in for the game's Android side (the Java ad bridge com.game.common.UnityMainActivity and
// com.unity3d.player.UnityPlayer.currentActivity), reached through Unity's AndroidJavaClass: there is no JVM here.
// Each call prints one line "[android] class.method(args)" and is kept in `calls` for the host to read; what a Java
// method returns is the value the host put in `returns` under its name (default when unset). It never answers on its
// own: the Android side's answers (onVideoComplete, ...) come from the host through GameObject.SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();
        public static readonly Dictionary<string, object> returns = new Dictionary<string, object>();
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        protected T Record<T>(string methodName, object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
            calls.Add(call);
            Console.WriteLine("[android] " + call);
            return returns.TryGetValue(methodName, out object value) ? (T)value : default(T);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Record<T>(methodName, args);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record<object>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
