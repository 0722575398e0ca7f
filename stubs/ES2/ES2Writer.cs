// Stand-in for Easy Save 2: ES2Writer. Written from the project's callers; not Easy Save's code.
//
// Writes values in order. Each value becomes one JSON token of the tag's entry in the save file:
// numbers, bools, strings as they are, enums by name, a Color as an array of numbers, arrays as JSON
// arrays, null as null, and a value of a class that has an ES2Type as
// {"type": "<class>", "values": [ what its ES2Type wrote, in order ]}.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ES2Writer : IDisposable
{
    readonly Stack<JArray> _frames = new Stack<JArray>();

    internal ES2Writer(JArray target)
    {
        _frames.Push(target);
    }

    /// <summary>Writes one value.</summary>
    public void Write<T>(T param)
    {
        _frames.Peek().Add(ToToken(typeof(T), param));
    }

    /// <summary>Writes an array of values.</summary>
    public void Write<T>(T[] param)
    {
        _frames.Peek().Add(ToToken(typeof(T[]), param));
    }

    public void Dispose()
    {
    }

    JToken ToToken(Type declared, object value)
    {
        if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null))
            return JValue.CreateNull();
        Type t = value.GetType();

        if (t.IsEnum)
            return new JValue(value.ToString());
        if (t == typeof(string))
            return new JValue((string)value);
        if (t == typeof(bool))
            return new JValue((bool)value);
        if (t == typeof(float))
            return new JValue((float)value);
        if (t.IsPrimitive)
            return new JValue(Convert.ToInt64(value));

        if (value is Color)
        {
            Color c = (Color)value;
            return new JArray(c.r, c.g, c.b, c.a);
        }

        ES2Type es2Type = ES2TypeRegistry.Find(declared) ?? ES2TypeRegistry.Find(t);
        if (es2Type != null)
        {
            var values = new JArray();
            _frames.Push(values);
            try { es2Type.Write(value, this); }
            finally { _frames.Pop(); }
            return new JObject { { "type", es2Type.type.Name }, { "values", values } };
        }

        if (t.IsArray)
        {
            var array = new JArray();
            foreach (object item in (Array)value)
                array.Add(ToToken(t.GetElementType(), item));
            return array;
        }

        throw new NotSupportedException("ES2: cannot write a " + t.FullName + ": the project has no ES2Type for it.");
    }
}
