/*
 * Defines the game's events as shared instances of a small class. Handlers compare them with ==,
 * which for this class means reference equality, so only these static fields match; a new
 * GameEvent with the same label does not. Each event carries an optional object parameter that
 * handlers cast to the type they expect.
 */
namespace Runner.InGame
{
    public class GameEvent
    {
        private string m_label;

        /// <summary>
        /// Parameter types as handlers read them: FreeTrick, CompleteSuperTrick, FinishSuperTrick
        /// and AttackBoss carry an int, StartSuperTrick a float duration, Goal a bool, Counterable
        /// a Transform, Tutorial a TutorialInvoker, and Finish a dictionary of bool flags.
        /// </summary>
        public static readonly GameEvent Trick = new GameEvent("trick");
        public static readonly GameEvent StartSuperTrick = new GameEvent("start_super_trick");
        public static readonly GameEvent FinishTrickInput = new GameEvent ("finish_trick_input");
        public static readonly GameEvent SuperTrick = new GameEvent("super_trick");
        public static readonly GameEvent FinishSuperTrick = new GameEvent("finish_super_trick");
        public static readonly GameEvent FreeTrick = new GameEvent("free_trick");
        public static readonly GameEvent CompleteSuperTrick = new GameEvent("complete_super_trick");
        public static readonly GameEvent Ground = new GameEvent("ground");
        public static readonly GameEvent Goal = new GameEvent("goal");
        public static readonly GameEvent Coin = new GameEvent("coin");
        public static readonly GameEvent Start = new GameEvent("start");
        public static readonly GameEvent Counterable = new GameEvent("counterable");
        public static readonly GameEvent DefeatBoss = new GameEvent("defeat_boss");
        public static readonly GameEvent AttackBoss = new GameEvent("attack_boss");
        public static readonly GameEvent Die = new GameEvent("die");
        public static readonly GameEvent Finish = new GameEvent("Finish");
        public static readonly GameEvent StartBoost = new GameEvent("boost");
        public static readonly GameEvent EndBoost = new GameEvent("end_boost");
        public static readonly GameEvent TimeUp = new GameEvent("time_up");
        public static readonly GameEvent Tutorial = new GameEvent("tutorial");
        public static readonly GameEvent DeathWall = new GameEvent("death_wall");
        public static readonly GameEvent SuperTrickEnabled = new GameEvent("super_trick_enabled");
        public static readonly GameEvent SuperTrickDisabled = new GameEvent("super_trick_disabled");

        public GameEvent(string label)
        {
            m_label = label;
        }

        /// <summary>
        /// The label only describes the event and plays no part in matching.
        /// </summary>
        public string label
        {
            get
            {
                return m_label;
            }
        }
    }
}
