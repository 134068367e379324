// Plain stand-in for the Unity engine: JsonUtility over the public and [SerializeField] fields, through System.Text.Json.
using System;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine;

public static class JsonUtility
{
    static readonly JsonSerializerOptions options = new() { IncludeFields = true };

    public static string ToJson(object obj)
    {
        if (obj == null) return "";
        var o = new JsonObject();
        // Nested values go through System.Text.Json, which also writes public properties and skips
        // private [SerializeField] fields; Unity applies its field rules at every depth.
        foreach (var f in Serial.Fields(obj.GetType())) o[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, options);
        return o.ToJsonString();
    }

    // JSON that can't be read throws ArgumentException, as Unity's does.
    public static T FromJson<T>(string json)
    {
        if (string.IsNullOrWhiteSpace(json)) return default;
        if (typeof(Object).IsAssignableFrom(typeof(T))) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + typeof(T).Name + ".'");
        try
        {
            if (JsonNode.Parse(json) is not JsonObject node) throw new ArgumentException("JSON must represent an object type.");
            object obj = Serial.NewOf(typeof(T));
            foreach (var f in Serial.Fields(typeof(T)))
                if (node.TryGetPropertyValue(f.Name, out var v)) f.SetValue(obj, v?.Deserialize(f.FieldType, options));
            return (T)obj;
        }
        catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException || e is NotSupportedException)
        {
            throw new ArgumentException("JSON parse error: " + e.Message, e);
        }
    }
}
