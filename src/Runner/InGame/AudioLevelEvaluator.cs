/*
 * Evaluators turn game state into a music level from 1 to 4 for the layered BGM.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame {
    public abstract class AudioLevelEvaluator {
        public abstract float Evaluate();
    }

    public class NormalEvaluator : AudioLevelEvaluator {
        public NormalEvaluator() {
        }
        public override float Evaluate () {
            if (BlockedStages.Player.self) {
                var max = 4f;
                var level = BlockedStages.Player.self.speed - BlockedStages.Player.baseSpeed;
                // Each two speed units above base add one step, capped at 3: 6 above base gives 3
                // and returns 4, while 2.6 gives 1.3, which rounds to 1 and returns 2.
                var l = Mathf.Round(Mathf.Clamp( ((level/max)*2), 0, 3 ));
                return 1f + l;
            }
            return 1f;
        }
    }

    public class BossEvaluator : AudioLevelEvaluator {
        public BossEvaluator() {
        }
        public override float Evaluate () {
            if (Boss.currentBoss) {
                // Gives 1 at full life and adds up to 3 as life/MaxLife falls toward 0.
                return 1f + (1f-Boss.currentBoss.life / Boss.MaxLife) * 3f;
            }
            return 1f;
        }
    }

}
