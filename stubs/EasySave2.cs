// Stand-in for Easy Save 2 (ES2): a writer that collects values in order and a reader that hands them back in the same order.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ES2Type
{
    public readonly Type type;

    protected ES2Type(Type type) { this.type = type; }

    public abstract void Write(object obj, ES2Writer writer);
    public abstract object Read(ES2Reader reader);
    public abstract void Read(ES2Reader reader, object c);

    /// <summary>
    /// A new GameObject with a T added.
    /// </summary>
    public static T GetOrCreate<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();
}

public class ES2Writer
{
    internal readonly List<object> values = new List<object>();

    public void Write<T>(T value) => values.Add(value);

    public void Write<T>(T[] array) => values.Add(array == null ? null : (T[])array.Clone());
}

public class ES2Reader
{
    readonly List<object> values;
    int next;

    public ES2Reader(ES2Writer writer) { values = writer.values; }

    public T Read<T>() => (T)values[next++];

    public T[] ReadArray<T>() => values[next++] is T[] array ? (T[])array.Clone() : null;
}
