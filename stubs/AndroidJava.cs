// Stand-in for Unity's bridge to Java: a Java class name reaches the stand-in class whose C# full name
// it is, and its methods are called by name and arguments.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly Type type;

        private readonly object target;

        internal AndroidJavaObject(Type type, object target)
        {
            this.type = type;
            this.target = target;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(null, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(target, methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)type.GetField(fieldName).GetValue(null);
        }

        private object Invoke(object on, string methodName, object[] args)
        {
            return type.GetMethod(methodName, Array.ConvertAll(args, a => a.GetType())).Invoke(on, args);
        }

        /// <summary>
        /// Frees nothing here; Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Type.GetType(className, true), null)
        {
        }
    }
}
