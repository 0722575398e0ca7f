// Stand-in for Easy Save 2: ES2Type. Written from the project's callers; not Easy Save's code.
//
// The project derives one ES2Type per saved class (ES2UserType_...); each constructor names the class it
// handles (base(typeof(X))). The stand-in finds those subclasses by reflection over the loaded assemblies,
// creates one of each, and hands every value of the handled class to it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class ES2Type
{
    /// <summary>The class this ES2Type writes and reads.</summary>
    public readonly Type type;

    protected ES2Type(Type type)
    {
        this.type = type;
        ES2TypeRegistry.Register(this);
    }

    /// <summary>Writes the object's values in order.</summary>
    public abstract void Write(object data, ES2Writer writer);

    /// <summary>Reads a new object (values in the order Write wrote them).</summary>
    public abstract object Read(ES2Reader reader);

    /// <summary>Reads the values into an existing object.</summary>
    public virtual void Read(ES2Reader reader, object c)
    {
        throw new NotSupportedException("ES2: " + GetType().Name + " cannot read into an existing " + type.Name + ".");
    }

    /// <summary>A new object of type T to read into: a component on a new GameObject for a Component type, else a new instance.</summary>
    protected T GetOrCreate<T>()
    {
        Type t = typeof(T);
        if (typeof(Component).IsAssignableFrom(t))
        {
            GameObject go = new GameObject(t.Name);
            if (t == typeof(Transform))
                return (T)(object)go.transform;
            return (T)(object)go.AddComponent(t);
        }
        return (T)Activator.CreateInstance(t, true);
    }
}

/// <summary>The ES2Type of each handled class, found in the loaded assemblies.</summary>
internal static class ES2TypeRegistry
{
    static readonly Dictionary<Type, ES2Type> _types = new Dictionary<Type, ES2Type>();
    static readonly HashSet<Assembly> _scanned = new HashSet<Assembly>();

    internal static void Register(ES2Type es2Type)
    {
        if (es2Type.type != null)
            _types[es2Type.type] = es2Type;
    }

    /// <summary>The ES2Type for t, for its base classes, or null.</summary>
    internal static ES2Type Find(Type t)
    {
        if (t == null)
            return null;
        ES2Type found = Lookup(t);
        if (found == null && ScanNewAssemblies())
            found = Lookup(t);
        return found;
    }

    static ES2Type Lookup(Type t)
    {
        for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
        {
            ES2Type es2Type;
            if (_types.TryGetValue(c, out es2Type))
                return es2Type;
        }
        return null;
    }

    /// <summary>Creates one instance of every ES2Type subclass of the assemblies not yet scanned; true if any was new.</summary>
    static bool ScanNewAssemblies()
    {
        var fresh = new List<Type>();
        string stubsName = typeof(ES2Type).Assembly.GetName().Name;
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (!_scanned.Add(assembly))
                continue;
            if (assembly != typeof(ES2Type).Assembly && !References(assembly, stubsName))
                continue;
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            foreach (Type t in types)
            {
                if (t == null || t.IsAbstract || t.ContainsGenericParameters || !t.IsSubclassOf(typeof(ES2Type)))
                    continue;
                if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                    continue;
                fresh.Add(t);
            }
        }
        foreach (Type t in fresh)
            Activator.CreateInstance(t, true); // its constructor registers it
        return fresh.Count > 0;
    }

    static bool References(Assembly assembly, string name)
    {
        try
        {
            foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                if (reference.Name == name)
                    return true;
        }
        catch (Exception) { }
        return false;
    }
}
