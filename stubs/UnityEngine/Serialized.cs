// Stand-in for UnityEngine (Unity 2018): the serialization rules that Instantiate and PrefabJson share (which fields
// are serialized, deep copy of serialized data), and the UnityEngine.Serialization namespace.
// Written from the project's callers and the shared contract; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialized
    {
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Public fields, or fields with [SerializeField], of the type and its bases (not static, readonly,
        /// [NonSerialized], nor of a type that cannot be serialized), bases first.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (_fields.TryGetValue(type, out fields)) return fields;
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
#pragma warning disable SYSLIB0050 // [NonSerialized] is what Unity reads, not formatter serialization
            fields = chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && CanSerialize(f.FieldType))
                .ToArray();
#pragma warning restore SYSLIB0050
            return _fields[type] = fields;
        }

        /// <summary>Element type of an array or List&lt;T&gt;, else null.</summary>
        internal static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        internal static bool CanSerialize(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            Type element = ElementType(t);
            if (element != null) return ElementType(element) == null && CanSerialize(element);
            return IsPlainData(t);
        }

        /// <summary>A [Serializable] class or struct of the project or of the stand-ins (Vector3, Color, AnimationCurve...).</summary>
        internal static bool IsPlainData(Type t)
        {
            if (t.IsAbstract || t.IsInterface || t.IsArray || typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.") || t.Namespace.StartsWith("Microsoft."))) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        internal static object Create(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>Copies the serialized fields of src into dst: plain data deeply, references to objects of the
        /// copied tree (map) pointed at their copies, other references kept.</summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            var obj = value as Object;
            if ((object)obj != null) { Object copy; return map.TryGetValue(obj, out copy) ? copy : obj; }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || (t.IsValueType && t.Namespace == "UnityEngine")) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            if (ElementType(t) != null)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (!IsPlainData(t) || depth >= MaxDepth) return null;
            object plain = Create(t);
            CopyFields(value, plain, map, depth + 1);
            return plain;
        }
    }
}

namespace UnityEngine.Serialization
{
    // The project imports this namespace but calls nothing from it.
    internal static class NamespaceAnchor
    {
    }
}
