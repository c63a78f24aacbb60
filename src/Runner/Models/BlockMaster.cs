/*
 * Holds one block's prefab name, difficulty, length, group and start, goal or boss flags, read
 * from and written to CSV rows with the same eight-column order. Stage generation picks among
 * these masters. CreateBehaviour turns one into a scene instance by loading its prefab.
 */
using UnityEngine;
using System.Linq;
using Linq = System.Linq.Enumerable;
using Runner.InGame.BlockedStages;

namespace Runner.Models
{
    [System.Serializable]
    public class BlockMaster : MasterBase<BlockMaster>, ICSVDeserializable, ICSVSerializable
    {

        [SerializeField] string m_prefabName;
        [SerializeField] float m_difficulty;
        [SerializeField] float m_length;
        [SerializeField] bool m_isStart;
        [SerializeField] bool m_isGoal;
        [SerializeField] bool m_isBoss;
        [SerializeField] int m_group;

        public BlockMaster()
        {
        }
        public BlockMaster(string id, string prefabName, float difficulty, float length, bool isStart, bool isGoal, bool isBoss, int group)
        {
            this.id = id;
            this.m_prefabName = prefabName;
            this.m_difficulty = difficulty;
            this.m_length = length;
            this.m_isStart = isStart;
            this.m_isGoal = isGoal;
            this.m_isBoss = isBoss;
            this.m_group = group;
        }

        /// <summary>
        /// Writes id, prefab, difficulty, length, the three flags and group with the invariant
        /// culture, so decimals use '.'. Bools come out as "True" or "False", which
        /// Convert.ToBoolean reads back.
        /// </summary>
        string ICSVSerializable.SerializeToCSV()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6},{7}", id, m_prefabName, m_difficulty, m_length, m_isStart, m_isGoal, m_isBoss, m_group);
        }
        
        void ICSVDeserializable.DeserializeFromCSV(string[] columns)
        {
            // Columns follow SerializeToCSV's order, and a row with fewer than eight columns
            // throws IndexOutOfRangeException.
            id = columns[0];
            m_prefabName = columns[1];
            // Read with the invariant culture, as written, whatever the device's decimal separator.
            m_difficulty = System.Convert.ToSingle(columns[2], System.Globalization.CultureInfo.InvariantCulture);
            m_length = System.Convert.ToSingle(columns[3], System.Globalization.CultureInfo.InvariantCulture);
            m_isStart = System.Convert.ToBoolean(columns[4]);
            m_isGoal = System.Convert.ToBoolean(columns[5]);
            m_isBoss = System.Convert.ToBoolean(columns[6]);
            m_group = System.Convert.ToInt32(columns[7]);
        }

        public float difficulty { get { return m_difficulty; } }
        public float length { get { return m_length; } }
        public bool isStart { get { return m_isStart; } }
        public bool isGoal { get { return m_isGoal; } }
        public bool isBoss { get { return m_isBoss; } }
        public int group { get { return m_group; } }

        /// <summary>
        /// Loads the prefab from Resources under "Blocks/", instantiates it and returns its Block
        /// component, creating a new scene object on every call.
        /// </summary>
        public Block CreateBehaviour()
        {
            var obj = Resources.Load("Blocks/" + m_prefabName);
            return (UnityEngine.Object.Instantiate(obj) as GameObject).GetComponent<Block>();
        }

        /// <summary>
        /// Builds a master from a scene Block, its int difficulty as a float; the name becomes the
        /// id.
        /// </summary>
        public static BlockMaster Create(string name, string prefabName, Block block)
        {
            return new BlockMaster(name, prefabName, block.difficulty, block.length, block.isStart, block.isGoal, block.isBoss, block.group);
        }

    }
}
