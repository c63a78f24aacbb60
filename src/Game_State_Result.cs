/*
 * Result state entered at the end of a run. OnEnter records the outcome from
 * Runner.Models.Result.lastResult into the save data, the GameController statics and analytics,
 * then shows the clear or game-over screen, saves, and starts the result sound. Update then waits
 * until the JNG_GAME sound stops before starting the result BGM. OnExit clears the ranking score
 * once it has been sent.
 */
using UnityEngine;

// リザルト
public class Game_State_Result : State<GameController> {
    public enum STATE {
        WAIT = 0,
        READY,
        NUM,
    }
    private STATE m_State;
    // SE
	private int m_hSound;

    // コンストラクタ
	public Game_State_Result() {
	}
	// 入った時の処理
	public override void OnEnter() {
		bool newRecord = false;

		// ゲームの回数
		if (CustomSaveData.save_field.resultCount <= 100) {
			// The count stops at 101: at 100 the check still passes and adds one, and at 101 it no
			// longer does.
			CustomSaveData.save_field.resultCount += 1;
		}

		// リザルトの取得
		var result = Runner.Models.Result.lastResult;
		var stage = result.stage;
		// 得点を取得
		int score = result.totalScore;

		// スコア渡し
		GameController.Score = score;
		// ステージ名を取得
		if (stage.name == "SPEED_ROAD") {
			// Stage names other than these three leave StageName as it was.
			GameController.StageName = App.UI.GetGameMessage(Message.Game_msg.SPEED_ROAD);
		}
		if (stage.name == "BATTLE_ROAD") {
			GameController.StageName = App.UI.GetGameMessage(Message.Game_msg.BATTLE_ROAD);
		}
		if (stage.name == "TRICK_ROAD") {
			GameController.StageName = App.UI.GetGameMessage(Message.Game_msg.TRICK_ROAD);
		}
		// レビューダイアログ.
		if (result.cleared && !CustomSaveData.save_field.reviewFlag) {
			Native.goReview();
			CustomSaveData.save_field.reviewFlag = true;
		}

		// ゲーム回数インクリメント
		GameController.GameCount++;
		// A cleared run on rankingId 1 scoring 500 is tracked as "/S/CLEARED/1/500".
		Native.TrackPageView("/S/" + (result.cleared ? "CLEARED" : "FAILED") + "/" + stage.rankingId + "/" + score);

		bool unlockStageFlag = false;
		// ゲームクリア
		if (result.cleared) {
			// ステージの記録を更新.
			if (CustomSaveData.save_field.highScore[stage.rankingId] < score) {
				CustomSaveData.save_field.highScore[stage.rankingId] = score;
				newRecord = true;
			}

			// ランキング送信用の記録を更新.
			if (CustomSaveData.save_field.localHighScore[stage.rankingId] < score) {
				CustomSaveData.save_field.localHighScore[stage.rankingId] = score;
			}

			// 新ステージ解放
			if (stage.rankingId == 0 && CustomSaveData.save_field.unlockIndex == 0) {
				// Clearing the highest unlocked stage opens the next one. Stage 0 with unlockIndex
				// 0 gives 1, stage 1 with unlockIndex 1 gives 2, and other clears change nothing.
				CustomSaveData.save_field.unlockIndex = 1;
				unlockStageFlag = true;
			}
			else if (stage.rankingId == 1 && CustomSaveData.save_field.unlockIndex == 1) {
				CustomSaveData.save_field.unlockIndex = 2;
				unlockStageFlag = true;
			}
		}

		// ゲームオーバー判定
		if (GameController.GameOverFlag == false) {
			App.UI.CreateResult(Runner.Models.Result.lastResult, "" + score, newRecord, unlockStageFlag);
		}
		else {
			App.UI.CreateOver(Runner.Models.Result.lastResult, "" + score, newRecord);
		}

		// セーブ
		CustomSaveData.Save();
		// Achievements are checked after saving, against the updated record.
		Runner.Models.AchievementMaster.TryAchieveAll(CustomSaveData.save_field);

        // SE 
		m_hSound = App.Sound.PlaySE("RESULT", -1, 0, false);
		App.Sound.StopBGM("", 1, SoundManager.SOUND_KIND.BGM_00);

		m_State = STATE.WAIT;
	}

	// 抜ける時の処理
	public override void OnExit() {
		if (App.Ranking.IsSendSuccess) {
			CustomSaveData.save_field.localHighScore[Runner.Models.Result.lastResult.stage.rankingId] = 0;
			PlayerPrefs.Save();
		}

		// SE
		App.Sound.StopSE(m_hSound, 0);
		m_hSound = 0;
	}

	// 更新.
	private void Update() {
		switch(m_State){

		// 曲再生待ち
		case STATE.WAIT:
			ExecWait();
			break;

		default:
			break;
		}
	}

	// 曲再生待ち中
	private void ExecWait() {
		// READY has no Update work, so this poll stops once the BGM has started.
		if (App.Sound.CheckPlay("JNG_GAME") == false) 
		{
			App.Sound.PlayBGM("RESULT_BGM", 1, SoundManager.SOUND_KIND.BGM_00);
			m_State = STATE.READY;
		}
	}
}
