// Stand-in for Unity's Java bridge (the engine and Android are not on this machine): a class name resolves to the stand-in type of that name in this assembly.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string m_Class;
        internal Type m_Type;
        /// <summary>
        /// Only records the name. Unity builds a Java instance here, but this object gets no type,
        /// so CallStatic and GetStatic on it throw AndroidJavaException; only AndroidJavaClass sets
        /// one.
        /// </summary>
        public AndroidJavaObject(string className) { m_Class = className; }
        /// <summary>
        /// Does nothing here; in Unity it frees the Java reference.
        /// </summary>
        public void Dispose() { }

        Type JavaType => m_Type ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_Class + " is not a class");

        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => Conv<ReturnType>(Invoke(methodName, args));
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            FieldInfo f = JavaType.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            PropertyInfo p = JavaType.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f == null && p == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
            return Conv<FieldType>(f != null ? f.GetValue(null) : p.GetValue(null));
        }

        object Invoke(string name, object[] args)
        {
            args ??= new object[0];
            MethodInfo m = JavaType.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length)
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_Class + "." + name);
            ParameterInfo[] ps = m.GetParameters();
            object[] a = args.Select((x, i) => x == null || ps[i].ParameterType.IsInstanceOfType(x) ? x : Convert.ChangeType(x, ps[i].ParameterType)).ToArray();
            try { return m.Invoke(null, a); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static T Conv<T>(object v) => v is T t ? t : v == null ? default : (T)Convert.ChangeType(v, typeof(T));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            m_Type = typeof(AndroidJavaClass).Assembly.GetType(className) ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }
    }
}
