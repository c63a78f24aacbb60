/*
 * Describes one run of blocks inside a stage and yields it using a Random shared with the caller.
 * The run is either a fixed count of blocks or enough blocks to cover a length. Candidates come
 * from a name prefix or, when no name is set, from a block group.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Runner.Models
{
    [System.Serializable]
    public class BlockGenerator : ModelBase
    {
        [SerializeField] int m_group;
        [SerializeField] int m_num;
        [SerializeField] float m_len;
        [SerializeField] string m_name;

        public BlockGenerator()
        {
        }
        public BlockGenerator(int group, int num, float len, string name)
        {
            m_group = group;
            m_num = num;
            m_len = len;
            m_name = name;
        }
        /// <summary>
        /// Built from one parsed JSON object with the optional keys "g", "num", "len" and "name".
        /// Absent keys leave zero or null, and Convert accepts whatever numeric type the parser
        /// produced.
        /// </summary>
        public BlockGenerator(Dictionary<string, object> dic)
        {
            if (dic.ContainsKey("g")) {
                m_group = System.Convert.ToInt32(dic["g"]);
            }
            if (dic.ContainsKey("num")) {
                m_num = System.Convert.ToInt32(dic["num"]);
            }
            if (dic.ContainsKey("len")) {
                m_len = System.Convert.ToSingle(dic["len"]);
            }
            if (dic.ContainsKey("name")) {
                m_name = dic["name"] as string;
            }
        }

        /// <summary>
        /// A nonzero length takes precedence over the count. Blocks are added until the running sum
        /// passes m_len, so the last one may overshoot: with len 10 and blocks of length 4 it
        /// yields three (sums 4, 8, 12). Enumeration is lazy, so rand advances only as the caller
        /// iterates, and an empty pool throws on the first pick.
        /// </summary>
        public IEnumerable<BlockMaster> Generate(System.Random rand)
        {
            var targets = GetTargets();
            if (m_len != 0) {
                var sum = 0f;
                while (sum <= m_len) {
                    var ret = targets[rand.Next(0, targets.Length)];
                    yield return ret;
                    sum += ret.length;
                }
            } else {
                for (int i = 0; i < m_num; i ++) {
                    yield return targets[rand.Next(0, targets.Length)];
                }
            }
        }

        BlockMaster[] GetTargets()
        {
            // A nonempty name wins, and the group is then ignored.
            if (string.IsNullOrEmpty(m_name)) {
                return BlockMaster.Where(x => x.group == m_group).ToArray();
            } else {
                return BlockMaster.GetByPrefix(m_name).ToArray();
            }
        }
    }
}
