// Stand-in for Unity's bridge to Java: a Java class name resolves to the stand-in class of the same full name
// in stubs/, and its members are reached by reflection.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly object javaObject;
        protected Type javaType;

        internal AndroidJavaObject(object javaObject)
        {
            this.javaObject = javaObject;
            javaType = javaObject?.GetType();
        }

        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(javaObject, methodName, args));

        protected object Invoke(object target, string methodName, object[] args)
        {
            args = args.Select(a => a is AndroidJavaObject o ? o.javaObject : a).ToArray();
            return javaType.GetMethod(methodName, args.Select(a => a.GetType()).ToArray()).Invoke(target, args);
        }

        protected static T Wrap<T>(object value) => value is T result ? result : (T)(object)new AndroidJavaObject(value);

        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, which releases the Java object
        /// reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null) { javaType = Type.GetType(className); }

        public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(null, methodName, args));

        public T GetStatic<T>(string fieldName) => Wrap<T>(javaType.GetField(fieldName).GetValue(null));
    }
}
