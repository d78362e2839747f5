// Stand-in for Unity's bridge to Java on Android (AndroidJavaClass, AndroidJavaObject): classes are found by their
// full name among the loaded assemblies and methods are called by name, as JNI would; stubs/Android holds the Java side.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private object target;

        internal AndroidJavaObject(object target)
        {
            this.target = target;
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        public ReturnType Call<ReturnType>(string methodName, params object[] args) => (ReturnType)Invoke(methodName, args);

        private object Invoke(string methodName, object[] args)
        {
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                ?? throw new MissingMethodException(target.GetType().FullName, methodName);
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private Type type;

        public AndroidJavaClass(string className) : base(null)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException(className);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            object value = type.GetField(fieldName).GetValue(null);
            return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(value) : (FieldType)value;
        }
    }
}
