// Stand-in for Easy Save 3 (ES3): keys and values in one JSON file, SaveFile.es3, in Application.persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

public static class ES3
{
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
    static readonly Lazy<Dictionary<Type, ES3Type>> Types = new Lazy<Dictionary<Type, ES3Type>>(FindTypes);

    static string FilePath => Path.Combine(Application.persistentDataPath, "SaveFile.es3");

    static JsonObject ReadFile() => File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject ?? new JsonObject() : new JsonObject();

    public static void Save<T>(string key, T value)
    {
        var root = ReadFile();
        root[key] = ToJson(value);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, root.ToJsonString());
    }

    public static T Load<T>(string key)
    {
        if (!ReadFile().TryGetPropertyValue(key, out var node)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in " + FilePath);
        return (T)FromJson(node, typeof(T));
    }

    public static T Load<T>(string key, T defaultValue) => ReadFile().TryGetPropertyValue(key, out var node) ? (T)FromJson(node, typeof(T)) : defaultValue;

    public static bool KeyExists(string key) => ReadFile().ContainsKey(key);

    public static void SaveImage(Texture2D texture, string path)
    {
        var full = Path.Combine(Application.persistentDataPath, path);
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllBytes(full, texture.EncodeToPNG());
    }

    public static Texture2D LoadImage(string path)
    {
        var texture = new Texture2D(1, 1);
        texture.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, path)));
        return texture;
    }

    /// <summary>
    /// Every ES3Type with a public parameterless constructor, made once; element and object types
    /// before array types, whose constructors read the element type's Instance.
    /// </summary>
    static Dictionary<Type, ES3Type> FindTypes()
    {
        var found = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a =>
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } catch { return Type.EmptyTypes; }
        }).Where(t => typeof(ES3Type).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null);
        var types = new Dictionary<Type, ES3Type>();
        foreach (var t in found.OrderBy(t => typeof(ES3ArrayType).IsAssignableFrom(t)))
        {
            var es3Type = (ES3Type)Activator.CreateInstance(t);
            types[es3Type.type] = es3Type;
        }
        return types;
    }

    static ES3Type Find(Type type) => Types.Value.TryGetValue(type, out var es3Type) ? es3Type : null;

    internal static JsonNode ToJson(object value, ES3Type es3Type = null)
    {
        if (value == null) return null;
        es3Type = es3Type ?? Find(value.GetType());
        return es3Type != null ? es3Type.Write(value) : PlainToJson(value);
    }

    internal static object FromJson(JsonNode node, Type type, ES3Type es3Type = null)
    {
        if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
        es3Type = es3Type ?? Find(type);
        return es3Type != null ? es3Type.Read(node) : PlainFromJson(node, type);
    }

    static bool IsLeaf(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal);

    /// <summary>
    /// Leaves as JSON values, dictionaries as [key, value] pairs, other collections as arrays,
    /// anything else as an object of its public instance fields.
    /// </summary>
    internal static JsonNode PlainToJson(object value)
    {
        var type = value.GetType();
        if (IsLeaf(type)) return JsonSerializer.SerializeToNode(value, type, Options);
        var array = new JsonArray();
        if (value is IDictionary dictionary)
            foreach (DictionaryEntry e in dictionary) array.Add(new JsonArray(ToJson(e.Key), ToJson(e.Value)));
        else if (value is IEnumerable list)
            foreach (var e in list) array.Add(ToJson(e));
        else
        {
            var obj = new JsonObject();
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) obj[f.Name] = ToJson(f.GetValue(value));
            return obj;
        }
        return array;
    }

    internal static object PlainFromJson(JsonNode node, Type type)
    {
        if (IsLeaf(type)) return node.Deserialize(type, Options);
        if (type.IsArray)
        {
            var items = (JsonArray)node;
            var array = Array.CreateInstance(type.GetElementType(), items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(FromJson(items[i], type.GetElementType()), i);
            return array;
        }
        var value = Activator.CreateInstance(type, true);
        if (value is IDictionary dictionary)
        {
            var args = type.GetGenericArguments();
            foreach (JsonArray pair in (JsonArray)node) dictionary[FromJson(pair[0], args[0])] = FromJson(pair[1], args[1]);
        }
        else if (node is JsonArray items)
        {
            var add = type.GetMethod("Add");
            var elementType = type.GetGenericArguments()[0];
            foreach (var item in items) add.Invoke(value, new[] { FromJson(item, elementType) });
        }
        else
        {
            var obj = (JsonObject)node;
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (obj.TryGetPropertyValue(f.Name, out var fieldNode)) f.SetValue(value, FromJson(fieldNode, f.FieldType));
        }
        return value;
    }
}

/// <summary>
/// Writes and reads one type. This base stores values plainly (see ES3.PlainToJson).
/// </summary>
public class ES3Type
{
    public readonly Type type;

    public ES3Type(Type type) { this.type = type; }

    public virtual JsonNode Write(object obj) => ES3.PlainToJson(obj);

    public virtual object Read(JsonNode node) => ES3.PlainFromJson(node, type);
}

/// <summary>
/// A type written as named properties by its WriteObject and read back by its ReadObject.
/// </summary>
public abstract class ES3ObjectType : ES3Type
{
    protected ES3ObjectType(Type type) : base(type) { }

    protected abstract void WriteObject(object obj, ES3Writer writer);
    protected abstract void ReadObject<T>(ES3Reader reader, object obj);
    protected abstract object ReadObject<T>(ES3Reader reader);

    public override JsonNode Write(object obj)
    {
        var writer = new ES3Writer();
        WriteObject(obj, writer);
        return writer.node;
    }

    public override object Read(JsonNode node) => ReadObject<object>(new ES3Reader((JsonObject)node));
}

/// <summary>
/// An array written element by element through the element type.
/// </summary>
public class ES3ArrayType : ES3Type
{
    readonly ES3Type elementType;

    public ES3ArrayType(Type arrayType, ES3Type elementType) : base(arrayType) { this.elementType = elementType; }

    public override JsonNode Write(object obj)
    {
        var array = new JsonArray();
        foreach (var e in (Array)obj) array.Add(ES3.ToJson(e, elementType));
        return array;
    }

    public override object Read(JsonNode node)
    {
        var items = (JsonArray)node;
        var array = Array.CreateInstance(type.GetElementType(), items.Count);
        for (int i = 0; i < items.Count; i++) array.SetValue(ES3.FromJson(items[i], type.GetElementType(), elementType), i);
        return array;
    }
}

public class ES3Writer
{
    internal readonly JsonObject node = new JsonObject();

    public void WriteProperty(string name, object value, ES3Type type = null) => node[name] = ES3.ToJson(value, type);
}

public class ES3Reader
{
    readonly JsonObject node;
    JsonNode current;

    internal ES3Reader(JsonObject node) { this.node = node; }

    /// <summary>
    /// The stored property names; Read and Skip act on the one last returned.
    /// </summary>
    public IEnumerable<string> Properties
    {
        get
        {
            foreach (var p in node)
            {
                current = p.Value;
                yield return p.Key;
            }
        }
    }

    public T Read<T>() => (T)ES3.FromJson(current, typeof(T));

    public T Read<T>(ES3Type type) => (T)ES3.FromJson(current, typeof(T), type);

    public void Skip() { }
}

[AttributeUsage(AttributeTargets.Class)]
public class ES3PropertiesAttribute : Attribute
{
    public readonly string[] members;

    public ES3PropertiesAttribute(params string[] members) { this.members = members; }
}

namespace ES3Types
{
    public class ES3Type_bool : ES3Type
    {
        public static ES3Type Instance = new ES3Type_bool();
        ES3Type_bool() : base(typeof(bool)) { }
    }

    public class ES3Type_string : ES3Type
    {
        public static ES3Type Instance = new ES3Type_string();
        ES3Type_string() : base(typeof(string)) { }
    }

    public class ES3Type_DateTime : ES3Type
    {
        public static ES3Type Instance = new ES3Type_DateTime();
        ES3Type_DateTime() : base(typeof(DateTime)) { }
    }
}
