// Stand-in for Unity's JsonUtility, which here also plays the scene's part: FromJsonOverwrite fills public and
// [SerializeField] fields by name. A field of a UnityEngine.Object type gets a scene object: a GameObject named
// after the JSON string, or the "name" of a JSON object whose other members fill that component, or else the
// field's name in PascalCase, carrying that component. Fields that the JSON leaves out are made the same way,
// so every scene reference exists.
using System;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object target)
        {
            using (var document = JsonDocument.Parse(json))
                Fill(target, document.RootElement);
        }

        static void Fill(object target, JsonElement json)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || !field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                    JsonElement value = default;
                    bool given = json.ValueKind == JsonValueKind.Object && json.TryGetProperty(field.Name, out value);
                    field.SetValue(target, Read(field.FieldType, value, given, field.Name, field.GetValue(target)));
                }
        }

        static object Read(Type type, JsonElement json, bool given, string fieldName, object current)
        {
            if (typeof(Object).IsAssignableFrom(type)) return SceneObject(type, json, given, fieldName);
            if (type.IsArray)
            {
                if (!given) return current ?? Array.CreateInstance(type.GetElementType(), 0);
                var array = Array.CreateInstance(type.GetElementType(), json.GetArrayLength());
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Read(type.GetElementType(), json[i], true, fieldName, null), i);
                return array;
            }
            bool isNested = !type.IsPrimitive && !type.IsEnum && type != typeof(string) &&
                            (type.IsValueType || type.IsDefined(typeof(SerializableAttribute)) && !type.IsGenericType);
            if (!given && !(isNested && !type.IsValueType)) return current;
            if (type.IsEnum) return Enum.Parse(type, json.GetString());
            if (type == typeof(string)) return json.GetString();
            if (type == typeof(bool)) return json.GetBoolean();
            if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type);
            if (!isNested) return current;
            var nested = current ?? Activator.CreateInstance(type, true);
            Fill(nested, json);
            return nested;
        }

        static Object SceneObject(Type type, JsonElement json, bool given, string fieldName)
        {
            JsonElement name = default;
            bool isObject = given && json.ValueKind == JsonValueKind.Object;
            string objectName = given && json.ValueKind == JsonValueKind.String ? json.GetString()
                : isObject && json.TryGetProperty("name", out name) ? name.GetString()
                : char.ToUpperInvariant(fieldName[0]) + fieldName.Substring(1);
            if (type == typeof(GameObject)) return new GameObject(objectName);
            if (!typeof(Component).IsAssignableFrom(type))
            {
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.name = objectName;
                return asset;
            }
            var gameObject = new GameObject(objectName);
            var component = gameObject.GetComponent(type) ?? gameObject.AddComponent(type);
            Fill(component, isObject ? json : default);
            return component;
        }
    }
}
