/*
 * Scores one finished run from its time, trick score and coins, weighting time by the stage's
 * mission type, and judges whether the run meets the stage target. A static property holds the
 * latest result. stage must be set before any score getter is read.
 */
using UnityEngine;

namespace Runner.Models
{
public class Result
{
    public static Result lastResult { get; set; }

    public float time { get; set; }
    public int trickScore { get; set; }
    public int coins { get; set; }
    public StageMaster stage { get; set; }
    public bool dead { get; set; }

    /// <summary>
    /// For a ClearStage run, time 12.5 gives 1250, trick score 300 gives 300 and 10 coins give 50,
    /// for a total of 1600.
    /// </summary>
    public int totalScore { get { return convertedTimeScore + convertedTrickScore + convertedCoinScore; } }
    public int convertedCoinScore { get { return coins * 5; } }
    public int convertedTimeScore {
        get { 
            if (stage.missionType == StageMaster.MissionType.ClearStage) {
                return (int)(time * 100);
            } else if (stage.missionType == StageMaster.MissionType.Boss) {
                return (int)(time * 300);
            } else {
                return (int)(time * 5);
            }
        }
    }
    public int convertedTrickScore {
        get { 
            if (stage.missionType == StageMaster.MissionType.Trick) {
                return trickScore * 1;
            } else {
                return trickScore * 1;
            }
        }
    }

    public bool shouldShowTrickScore { get { return stage.missionType != StageMaster.MissionType.Boss; } }
    public bool shouldShowCoins { get { return stage.missionType != StageMaster.MissionType.Boss; } }

    /// <summary>
    /// Clearing needs a total of at least missionParam and a live player, compared against the
    /// float target before rounding.
    /// </summary>
    public bool cleared { get { return stage.missionParam <= totalScore && !dead; } }
    public int targetScore { get { return (int)stage.missionParam; } }
    public bool timeUp { get { return time <= 0; } }
}
}
