// Stand-in for UnityEngine's Android bridge: with no Java VM, a "Java class" is a C# type registered under its Java name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class AndroidJavaRegistry
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        public static void Register(string javaName, Type type) { types[javaName] = type; }
        internal static Type Find(string javaName)
        {
            if (javaName != null && types.TryGetValue(javaName, out var t)) return t;
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + javaName);
        }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly Type type;
        internal readonly object instance;   // null for a class object

        public AndroidJavaObject(string className, params object[] args)
        {
            type = AndroidJavaRegistry.Find(className);
            instance = Activator.CreateInstance(type, args);
        }
        internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }

        public void Call(string methodName, params object[] args) { Invoke(false, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(false, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(true, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(true, methodName, args)); }
        public T Get<T>(string fieldName) { return Convert<T>(Member(false, fieldName, false, null)); }
        public void Set<T>(string fieldName, T value) { Member(false, fieldName, true, value); }
        public T GetStatic<T>(string fieldName) { return Convert<T>(Member(true, fieldName, false, null)); }
        public void SetStatic<T>(string fieldName, T value) { Member(true, fieldName, true, value); }
        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it releases the object's
        /// reference on the Java side.
        /// </summary>
        public void Dispose() { }

        object Invoke(bool isStatic, string methodName, object[] args)
        {
            args = args ?? new object[0];
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            foreach (var m in type.GetMethods(flags))
            {
                if (m.Name != methodName) continue;
                var ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                var actual = new object[args.Length];
                bool fits = true;
                for (int i = 0; i < args.Length && fits; i++)
                {
                    object a = args[i] is AndroidJavaObject j ? j.instance : args[i];
                    Type p = ps[i].ParameterType;
                    if (a == null || p.IsInstanceOfType(a)) actual[i] = a;
                    else if (a is IConvertible && typeof(IConvertible).IsAssignableFrom(p))
                        try { actual[i] = System.Convert.ChangeType(a, p); } catch (Exception) { fits = false; }
                    else fits = false;
                }
                if (!fits) continue;
                // An exception thrown by the called method comes out as that same C# exception
                // with its original stack, unlike Unity, which reports an exception raised in Java
                // as an AndroidJavaException.
                try { return m.Invoke(isStatic ? null : instance, actual); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static" : "non-static") +
                " method with name='" + methodName + "' in class " + type.Name);
        }

        object Member(bool isStatic, string name, bool set, object value)
        {
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            object target = isStatic ? null : instance;
            var f = type.GetField(name, flags);
            if (f != null) { if (set) f.SetValue(target, value); return set ? null : f.GetValue(target); }
            var p = type.GetProperty(name, flags);
            if (p != null) { if (set) p.SetValue(target, value); return set ? null : p.GetValue(target); }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no field with name='" + name + "' in class " + type.Name);
        }

        static T Convert<T>(object result)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
                return result == null ? default(T) : (T)(object)(result as AndroidJavaObject ?? new AndroidJavaObject(result.GetType(), result));
            if (result == null) return default(T);
            if (result is T t) return t;
            return (T)System.Convert.ChangeType(result, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(AndroidJavaRegistry.Find(className), null) { }
    }
}
