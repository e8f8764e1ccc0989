// Stand-in for UnityEngine.JsonUtility (Unity engine): serializes by Unity's rules and hands the work to Newtonsoft.Json.
// A field is written when it is public (not static, readonly or [NonSerialized]) or marked [SerializeField], and its type
// is one Unity serializes: primitives, strings, enums, Unity's structs, [Serializable] classes and structs, arrays and
// lists of these. A [SerializeReference] field keeps its concrete type. Properties and dictionaries are not written.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            SerializationBinder = new DefaultSerializationBinder(),
            MetadataPropertyHandling = MetadataPropertyHandling.ReadAhead
        };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        // As Unity does, malformed JSON is refused with an ArgumentException.
        public static object FromJson(string json, Type type)
        {
            // Unity throws an ArgumentException when asked to create a type derived from
            // UnityEngine.Object, such as a MonoBehaviour or ScriptableObject, but this stub has
            // no such check.
            try
            {
                return string.IsNullOrEmpty(json) ? null : FillNulls(JsonConvert.DeserializeObject(json, type, Settings), 0);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            // Malformed JSON comes out here as Newtonsoft's JsonException. It is not wrapped in an
            // ArgumentException as FromJson does and as Unity's FromJsonOverwrite throws.
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
            FillNulls(objectToOverwrite, 0);
        }

        // As Unity does, a deserialized object has no null in a serialized field of a [Serializable] class, list or
        // array type (a single [SerializeReference] field keeps its null); Unity stops at a depth of 10.
        private static object FillNulls(object obj, int depth)
        {
            if (obj == null || depth > 10 || obj is string || obj.GetType().IsPrimitive)
                return obj;
            if (obj is System.Collections.IList list)
            {
                foreach (var item in list)
                    FillNulls(item, depth + 1);
                return obj;
            }
            for (var type = obj.GetType(); type != null && type != typeof(object) && type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var isCollection = field.FieldType.IsArray || typeof(System.Collections.IList).IsAssignableFrom(field.FieldType);
                    if (!UnityContractResolver.IsSerializedField(field) || field.IsDefined(typeof(SerializeReference)) && !isCollection
                        || field.FieldType.IsValueType || field.FieldType.IsAbstract || field.FieldType.IsInterface
                        || typeof(Object).IsAssignableFrom(field.FieldType))
                        continue;
                    var value = field.GetValue(obj);
                    if (value == null)
                    {
                        value = field.FieldType.IsArray
                            ? Array.CreateInstance(field.FieldType.GetElementType(), 0)
                            : field.FieldType == typeof(string) ? "" : Activator.CreateInstance(field.FieldType, true);
                        field.SetValue(obj, value);
                    }
                    FillNulls(value, depth + 1);
                }
            }
            return obj;
        }

        private class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (var type = objectType; type != null && type != typeof(object) && type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (IsSerializedField(field))
                            members.Add(field);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                if (member.IsDefined(typeof(SerializeReference)))
                {
                    property.TypeNameHandling = TypeNameHandling.Auto;
                    property.ItemTypeNameHandling = TypeNameHandling.Auto;
                }
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (contract.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
                {
                    var constructor = objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    contract.DefaultCreator = constructor != null
                        ? () => constructor.Invoke(null)
                        : () => RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    contract.OnSerializingCallbacks.Add((obj, _) => ((ISerializationCallbackReceiver)obj).OnBeforeSerialize());
                    contract.OnDeserializedCallbacks.Add((obj, _) => ((ISerializationCallbackReceiver)obj).OnAfterDeserialize());
                }
                return contract;
            }

            internal static bool IsSerializedField(FieldInfo field)
            {
                if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute)))
                    return false;
                if (field.IsDefined(typeof(SerializeReference)))
                    return true;
                if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                    return false;
                return IsSerializableType(field.FieldType, true);
            }

            private static bool IsSerializableType(Type type, bool allowCollection)
            {
                if (type.IsPrimitive || type.IsEnum || type == typeof(string))
                    return true;
                if (type.IsArray)
                    return allowCollection && type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType(), false);
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    return allowCollection && IsSerializableType(type.GetGenericArguments()[0], false);
                // Fields that hold a UnityEngine.Object are written here through that object's own
                // serialized fields, whereas Unity writes such a reference as an instanceID.
                if (typeof(Object).IsAssignableFrom(type))
                    return true;
                if (type.IsInterface || type.IsAbstract || typeof(Delegate).IsAssignableFrom(type))
                    return false;
                return type.IsDefined(typeof(SerializableAttribute), false) && !type.Namespace?.StartsWith("System") == true
                       || type.Namespace == "UnityEngine";
            }
        }
    }
}
