// Stands in for SaveGamePro (BayatGames.SaveGamePro.SaveGame): JSON files in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace BayatGames.SaveGamePro
{
    public static class SaveGame
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ContractResolver = new Resolver()
        };

        static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier);

        public static void Save<T>(string identifier, T value) =>
            File.WriteAllText(PathOf(identifier), JsonConvert.SerializeObject(value, settings));

        public static T Load<T>(string identifier)
        {
            string path = PathOf(identifier);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), settings) : default;
        }

        class Resolver : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type type)
            {
                var contract = base.CreateObjectContract(type);
                if (contract.DefaultCreator == null) contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(type);
                return contract;
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization) =>
                base.CreateProperties(type, memberSerialization).Where(p => p.Writable).ToList();
        }
    }
}
