/*
 * Loads achievement definitions from CSV rows and checks each one against saved high scores or
 * installed apps, unlocking any that match through the Google Play service. TryAchieveAll walks
 * every loaded master, and each master tests only its own condition.
 */
using UnityEngine;

namespace Runner.Models
{
    [System.Serializable] 
    public class AchievementMaster : MasterBase<AchievementMaster>, ICSVDeserializable
    {
        public enum Type
        {
            TimeAttackScore,
            TrickAttackScore,
            BossBattleScore,
            InstallApplication,
        };
        
        [SerializeField] Type m_type;
        [SerializeField] string m_value;
        [SerializeField] string m_gameCenterId;
        [SerializeField] string m_googlePlayId;
        
        /// <summary>
        /// Columns in order are id, type name, threshold or app list, Game Center id and Google
        /// Play id; the type name must match a Type member exactly or Enum.Parse throws.
        /// </summary>
        void ICSVDeserializable.DeserializeFromCSV(string[] columns)
        {
            var i = 0;
            id = columns[i ++];
            m_type = (Type)System.Enum.Parse(typeof(Type), columns[i ++]);
            m_value = columns[i ++];
            m_gameCenterId = columns[i ++];
            m_googlePlayId = columns[i ++];
        }

        public static void TryAchieveAll(CustomSaveData.SaveField fields)
        {
            foreach (var achi in GetAll())
            {
                achi.TryAchieve(fields);
            }
        }

        public void TryAchieve(CustomSaveData.SaveField fields)
        {
            // Thresholds are parsed on every check and must be strictly exceeded: with a value of
            // "5000", a high score of 5000 does not unlock but 5001 does. Slots 0, 1 and 2 of
            // highScore are read for the time, trick and boss types.
            switch (m_type) {
            case Type.TimeAttackScore:
                if (fields.highScore[0] > int.Parse(m_value)) {
                    Achieve();
                }
                break;
            case Type.TrickAttackScore:
                if (fields.highScore[1] > int.Parse(m_value)) {
                    Achieve();
                }
                break;
            case Type.BossBattleScore:
                if (fields.highScore[2] > int.Parse(m_value)) {
                    Achieve();
                }
                break;
            case Type.InstallApplication:
                // The value lists package ids separated by '|', such as "a.b | c.d". Entries are
                // trimmed, and the first installed one unlocks once and ends the loop.
                foreach (var appid in m_value.Split('|')) {
                    if (Native.checkInstallPackage(appid.Trim())) {
                        Achieve();
                        break;
                    }
                }
                break;
            }
        }
        private void Achieve()
        {
            // Always reports progress 100; the Game Center id is not used here.
            global::Singleton<GooglePlayGameService>.GetInstance().UnlockAchievement(m_googlePlayId, 100f);
        }
    }
}
