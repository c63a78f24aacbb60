/*
 * Holds every master of one type keyed by id. The first use of the singleton loads it from a JSON
 * resource named after the type, such as "BlockMaster.json" for Runner.Models.BlockMaster.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Runner.Models
{
    public class MasterCollection<T> : Singleton<MasterCollection<T>> 
        where T : MasterBase
    {
        Dictionary<string, T> m_masters = new Dictionary<string, T>();

        public MasterCollection()
        {
            var name = typeof(T).ToString().Split('.').Last() + ".json";
            Debug.Log(name);
            var file = Resources.Load(name) as TextAsset;
            Load(file.text);
        }
        public void Load(string text)
        {
            // Replaces the whole contents, and with a duplicate id the later record wins.
            m_masters.Clear();
            var dics = MiniJSON.Json.Deserialize(text) as List<object>;
            var masters = ModelSerializer.Deserialize<T[]>(dics);

            foreach (var m in masters) {
                m_masters[m.id] = m;
            }
        }
        public IEnumerable<string> GetKeys()
        {
            foreach (var kv in m_masters) {
                yield return kv.Key;
            }
        }
        public T Get(string id)
        {
            // Throws KeyNotFoundException for an unknown id.
            return m_masters[id];
        }
        public IEnumerable<T> GetAll()
        {
            return m_masters.Values;
        }
    }
}
