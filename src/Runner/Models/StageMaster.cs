/*
 * Describes one stage read from a CSV row: its mission, score target, time limit, scenery
 * resources, music, ranking id and how its block sequence is made. GenerateSequence picks a
 * builder by block type. Each builder yields a start block, then the body, then "Goal001Volume0",
 * lazily, so lookups and random draws happen as the caller enumerates. The random builders are
 * seeded, so one seed over the same master data gives the same stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Linq = System.Linq.Enumerable;

namespace Runner.Models
{
    [System.Serializable] 
    public class StageMaster : MasterBase<StageMaster>, ICSVDeserializable
    {
        public enum BlockType
        {
            Fixed,
            RandomByDifficulty,
            UseGenerators,
            Debug,
        }
        public enum MissionType
        {
            ClearStage,
            Trick,
            Boss,
            Survival,
        }

        [SerializeField] float m_missionParam;
        [SerializeField] float m_timeLimit;
        [SerializeField] string m_name;
        [SerializeField] string m_world;
        [SerializeField] BlockType m_blockType;
        [SerializeField] MissionType m_missionType;
        [SerializeField] float m_difficulty;
        [SerializeField] float m_length;
        [SerializeField] string m_skyboxPath;
        [SerializeField] string m_lightPath;
        [SerializeField] bool m_useAllBlocks;
        [SerializeField] string m_hint;
        [SerializeField] int m_bgm;
        [SerializeField] int m_rankingId;

        /// <summary>
        /// Both arrays start empty, so a stage that fills only one of them can still enumerate the
        /// other without hitting null.
        /// </summary>
        [SerializeField] MasterBase<BlockMaster>.Ref[] m_blocks = new MasterBase<BlockMaster>.Ref[0];
        [SerializeField] BlockGenerator[] m_blockGenerators = new BlockGenerator[0];

        /// <summary>
        /// Sixteen columns in this order: id, name, world, mission type, mission param, block type,
        /// difficulty, block spec, length, skybox, light, one skipped column, hint, time limit,
        /// BGM, ranking id. Enum columns must name a member exactly.
        /// </summary>
        void ICSVDeserializable.DeserializeFromCSV(string[] columns)
        {
            var i = 0;
            id = columns[i++];
            m_name = columns[i++];
            m_world = columns[i++];
            m_missionType = (MissionType)System.Enum.Parse(typeof(MissionType), columns[i++]);
            m_missionParam = System.Convert.ToSingle(columns[i++], System.Globalization.CultureInfo.InvariantCulture);
            m_blockType = (BlockType)System.Enum.Parse(typeof(BlockType), columns[i++]);
            m_difficulty = System.Convert.ToSingle(columns[i++], System.Globalization.CultureInfo.InvariantCulture);
            var elms = columns[i++];

            if (m_blockType == BlockType.UseGenerators) {
                Debug.Log(elms);
                // The spec cell carries CSV-escaped quotes, so doubled quotes are collapsed before
                // JSON parsing: [{""g"":1,""num"":3}] becomes [{"g":1,"num":3}].
                elms = elms.Replace("\"\"", "\"");
                var objs = MiniJSON.Json.Deserialize(elms) as List<object>;
                var xs = new List<BlockGenerator>();
                foreach (var obj in objs) {
                    var dict = obj as Dictionary<string, object>;
                    xs.Add(new BlockGenerator(dict));
                }
                m_blockGenerators = xs.ToArray();
            } else if (elms == "ALL") {
                m_blocks = new BlockMaster.Ref[0];
                m_useAllBlocks = true;
            } else {
                // Otherwise the spec is a '/'-separated list of ids, so "A/B" gives two
                // references, each looked up only when enumerated.
                m_blocks = elms.Split('/').Select(x => new BlockMaster.Ref(x)).ToArray();
                m_useAllBlocks = false;
            }
            m_length = System.Convert.ToSingle(columns[i++]);
            m_skyboxPath = columns[i++];
            m_lightPath = columns[i++];
            // Consumes one column without keeping it, so the later columns stay in their
            // positions.
            columns[i++].ToString();
            m_hint = columns[i++];
            m_timeLimit = System.Convert.ToSingle(columns[i++]);
            m_bgm = System.Convert.ToInt32(columns[i++]);
            m_rankingId = System.Convert.ToInt32(columns[i++]);
        }
        public float missionParam { get { return m_missionParam; } }
        public float timeLimit { get { return m_timeLimit; } }
        public string name { get { return m_name; } }
        public string world { get { return m_world; } }
        public MissionType missionType { get { return m_missionType; } }
        public float difficulty { get { return m_difficulty; } }
        public float length { get { return m_length; } }
        public string hint { get { return m_hint; } }
        public int bgm { get { return m_bgm; } }
        public int rankingId { get { return m_rankingId; } }

        /// <summary>
        /// With ALL, the pool holds every block that is neither start, goal nor boss. Only
        /// GenerateRandomByDifficulty reads this property.
        /// </summary>
        IEnumerable<BlockMaster> blocks {
            get {
                if (m_useAllBlocks) {
                    return BlockMaster.Where(x => !x.isStart && !x.isGoal && !x.isBoss);
                } else {
                    return m_blocks.Select(x => x.value);
                }
            }
        }

        public IEnumerable<BlockMaster> GenerateSequence(int seed)
        {
            if (m_blockType == BlockType.Fixed) {
                return GenerateFixed();
            } else if (m_blockType == BlockType.RandomByDifficulty) {
                return GenerateRandomByDifficulty(seed);
            } else if (m_blockType == BlockType.UseGenerators) {
                return GenerateByGenerators(seed);
            } else if (m_blockType == BlockType.Debug) {
                return GenerateByDebug();
            }
            // Reached only for a value outside the four members, and the caller then gets null
            // rather than an empty sequence.
            return null;
        }

        BlockMaster startBlock {
            get { 
                // Boss missions open with "BossStartVolume0" and all others with
                // "Start001Volume0".
                if (m_missionType == MissionType.Boss) {
                    return BlockMaster.Get("BossStartVolume0");
                } else {
                    return BlockMaster.Get("Start001Volume0");
                }
            }
        }

        IEnumerable<BlockMaster> GenerateByDebug()
        {
            yield return startBlock;
            yield return BlockMaster.Get("Goal001Volume0");
        }
        IEnumerable<BlockMaster> GenerateByGenerators(int seed)
        {
            // One Random is shared by the generators in order, so changing or reordering one
            // generator changes every block after it.
            var rand = new System.Random(seed);
            yield return startBlock;
            foreach (var gen in m_blockGenerators) {
                foreach (var b in gen.Generate(rand)) {
                    yield return b;
                }
            }
            yield return BlockMaster.Get("Goal001Volume0");
        }
        IEnumerable<BlockMaster> GenerateFixed()
        {
            yield return startBlock;
            // Reads m_blocks directly, so a stage marked ALL yields only the start and goal here.
            foreach (var block in m_blocks) {
                yield return block.value;
            }
            yield return BlockMaster.Get("Goal001Volume0");
        }

        public GameObject CreateLight()
        {
            // Loads from Resources under "Prefabs/" and instantiates a new object on each call.
            return UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + m_lightPath)) as GameObject;
        }

        public GameObject CreateGround()
        {
            return UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Ground")) as GameObject;
        }

        public Material GetSkybox()
        {
            return Resources.Load("Materials/" + m_skyboxPath) as Material;
        }

        IEnumerable<BlockMaster> GenerateRandomByDifficulty(int seed)
        {
            var rand = new System.Random(seed);
            var targets = blocks.ToArray();
            var length = 0f;
            yield return startBlock;
            // Stops once the length reaches m_length, whereas BlockGenerator continues until its
            // sum passes the limit. With m_length 10 and blocks of length 5 this yields two
            // blocks, at sums 5 and 10. Picks are uniform over the pool, and an empty pool throws
            // on the first pick.
            while (length < m_length) {
                var blk = targets[rand.Next(0, targets.Length)];
                length += blk.length;
                yield return blk;
            }
            yield return BlockMaster.Get("Goal001Volume0");
        }

        public InGame.AudioLevelEvaluator GetAudioLevelEvaluator()
        {
            // Boss stages get BossEvaluator, and every other mission gets NormalEvaluator.
            if (m_missionType == MissionType.Boss) {
                return new InGame.BossEvaluator();
            } else {
                return new InGame.NormalEvaluator();
            }
        }
    }
}
