// Stand-in for Easy Save 2: ES2Reader. Written from the project's callers; not Easy Save's code.
//
// Reads back, in order, the values an ES2Writer wrote (see ES2Writer for the format). A value of a class
// that has an ES2Type is handed to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Values come from JSON tokens held in memory, not from the binary stream Easy Save 2 reads. A
/// stack of frames keeps a read position for each nesting level: each ES2Type value's "values"
/// array is pushed while its ES2Type reads, then popped even if reading throws. Primitives, enums,
/// strings, Color and arrays are converted here. Any other type goes to its ES2Type, or the read
/// fails.
/// </summary>
public class ES2Reader : IDisposable
{
    class Frame
    {
        public JArray Values;
        public int Next;
    }

    readonly Stack<Frame> _frames = new Stack<Frame>();

    internal ES2Reader(JArray source)
    {
        _frames.Push(new Frame { Values = source });
    }

    /// <summary>Reads the next value.</summary>
    public T Read<T>()
    {
        return (T)FromToken(typeof(T), NextToken());
    }

    /// <summary>Reads the next value, an array.</summary>
    public T[] ReadArray<T>()
    {
        return (T[])FromToken(typeof(T[]), NextToken());
    }

    /// <summary>Reads the next value into an existing object, through its ES2Type.</summary>
    internal void ReadInto(object target)
    {
        JToken token = NextToken();
        ES2Type es2Type = ES2TypeRegistry.Find(target.GetType());
        if (es2Type == null)
            throw new NotSupportedException("ES2: cannot read into a " + target.GetType().FullName + ": the project has no ES2Type for it.");
        JObject obj = token as JObject;
        if (obj == null)
            throw new FormatException("ES2: the saved value is not a " + target.GetType().Name + ".");
        InFrame((JArray)obj["values"], () => { es2Type.Read(this, target); return null; });
    }

    public void Dispose()
    {
    }

    JToken NextToken()
    {
        Frame frame = _frames.Peek();
        if (frame.Next >= frame.Values.Count)
            throw new InvalidOperationException("ES2: there is no more data to read.");
        return frame.Values[frame.Next++];
    }

    object InFrame(JArray values, Func<object> read)
    {
        _frames.Push(new Frame { Values = values ?? new JArray() });
        try { return read(); }
        finally { _frames.Pop(); }
    }

    object FromToken(Type t, JToken token)
    {
        if (token == null || token.Type == JTokenType.Null)
            return t.IsValueType ? Activator.CreateInstance(t) : null;

        if (t.IsEnum)
        {
            if (token.Type == JTokenType.String)
                return Enum.Parse(t, (string)token);
            return Enum.ToObject(t, (long)token);
        }
        if (t == typeof(string))
            return (string)token;
        if (t == typeof(bool))
            return (bool)token;
        if (t.IsPrimitive)
            return Convert.ChangeType(((JValue)token).Value, t, CultureInfo.InvariantCulture);

        if (t == typeof(Color))
        {
            float[] f = Floats(token, 4);
            return new Color(f[0], f[1], f[2], f[3]);
        }

        ES2Type es2Type = ES2TypeRegistry.Find(t);
        if (es2Type != null)
        {
            JObject obj = token as JObject;
            if (obj == null)
                throw new FormatException("ES2: the saved value is not a " + t.Name + ".");
            return InFrame((JArray)obj["values"], () => es2Type.Read(this));
        }

        if (t.IsArray)
        {
            JArray items = token as JArray;
            if (items == null)
                throw new FormatException("ES2: the saved value is not a " + t.Name + ".");
            Array array = Array.CreateInstance(t.GetElementType(), items.Count);
            for (int i = 0; i < items.Count; i++)
                array.SetValue(FromToken(t.GetElementType(), items[i]), i);
            return array;
        }

        throw new NotSupportedException("ES2: cannot read a " + t.FullName + ": the project has no ES2Type for it.");
    }

    static float[] Floats(JToken token, int count)
    {
        JArray array = token as JArray;
        if (array == null || array.Count < count)
            throw new FormatException("ES2: expected " + count + " numbers.");
        var f = new float[count];
        for (int i = 0; i < count; i++)
            f[i] = (float)array[i];
        return f;
    }
}
