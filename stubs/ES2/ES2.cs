// Stand-in for Easy Save 2 (ES2): a store of values by identifier. Each value is kept as JSON, with
// every field of its objects (as the plug-in saves them), in a PlayerPrefs entry, and written to
// the PlayerPrefs file at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

public static class ES2
{
    private class FieldsResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<MemberInfo> fields = new List<MemberInfo>();
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsDefined(typeof(CompilerGeneratedAttribute)) || f.Name.EndsWith("k__BackingField")));
            return fields;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, MemberSerialization.Fields);
            property.PropertyName = member.DeclaringType.Name + "." + member.Name;
            property.Readable = property.Writable = true;
            return property;
        }

        protected override IValueProvider CreateMemberValueProvider(MemberInfo member)
        {
            return new ReflectionValueProvider(member);
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract contract = base.CreateObjectContract(objectType);
            contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
            contract.OverrideCreator = null;
            contract.CreatorParameters.Clear();
            return contract;
        }
    }

    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        ContractResolver = new FieldsResolver(),
        TypeNameHandling = TypeNameHandling.Auto,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
    };

    private const string Prefix = "ES2/";

    public static void Save<T>(T data, string identifier)
    {
        PlayerPrefs.SetString(Prefix + identifier, JsonConvert.SerializeObject(data, typeof(T), settings));
        PlayerPrefs.Save();
    }

    public static void Save<T>(T[] data, string identifier) { Save<T[]>(data, identifier); }

    public static T Load<T>(string identifier)
    {
        return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(Prefix + identifier), settings);
    }

    public static T[] LoadArray<T>(string identifier) { return Load<T[]>(identifier); }

    public static bool Exists(string identifier) { return PlayerPrefs.HasKey(Prefix + identifier); }

    /// <summary>
    /// Identifiers are used as keys as they stand: ES2's path and ?tag= parts are not parsed, so
    /// deleting "save.txt" leaves an entry saved as "save.txt?tag=coins", which real ES2 would
    /// remove with the file.
    /// </summary>
    public static void Delete(string identifier)
    {
        PlayerPrefs.DeleteKey(Prefix + identifier);
        PlayerPrefs.Save();
    }
}
