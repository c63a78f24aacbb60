/*
 * Checks what follows a finished run without playing a course. Finish stores a Result, sets the
 * game-over flag and switches GameController to RESULT. Wait commands then let count-ups, dialogs
 * and requests finish. The tests then read the save data, the result screens, the printed native
 * calls and the server's boards. Each test starts from Play.Install, so the save and the server
 * begin empty.
 */
using System.Linq;
using Runner.InGame.BlockedStages;
using Runner.Models;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J8 pause, J9 result, J10 ranking name and score sending, J12 result ads: each from its own
	// start, since a course cannot be played here (DESIGN §8).
	public class ResultTests
	{
		/// <summary>
		/// Quoted name of the ranking name dialog, placed after send or type.
		/// </summary>
		const string Register = "\"Panel Register Ranking Portrait\" ";

		/// <summary>
		/// A SPEED_ROAD clear that totals 3250: 30 seconds give 3000, plus 200 trick points and 50
		/// for 10 coins.
		/// </summary>
		static Result Cleared() { return new Result { stage = StageMaster.Get("SPEED_ROAD"), time = 30, trickScore = 200, coins = 10 }; }

		// What StageSelectScene.ShowResult does once a run has finished.
		static void Finish(Result result, bool over)
		{
			Result.lastResult = result;
			GameController.GameOverFlag = over;
			// The asserts that follow Finish show the result is recorded as this state is entered,
			// so both fields must be set before the call.
			GameController.Instance.ChangeState(GameController.STATE.RESULT);
		}

		static string Label(Component screen, string name) { return screen.transform.Find(name).GetComponent<UILabel>().text; }

		[Fact]
		public void AClearedFirstRunRecordsUnlocksSavesAndCountsUpItsScore()
		{
			Play.Install("DISABLE");
			Finish(Cleared(), false);
			var save = CustomSaveData.save_field;
			// These are checked before any wait: the result count, the review prompt, both high
			// scores, the unlock and the achievement all happen on entering RESULT.
			Assert.Equal(1, save.resultCount);
			Assert.Equal("SPEED ROAD", GameController.StageName);
			Assert.True(Play.Printed("Native.goReview()") && save.reviewFlag);
			Assert.Equal(3250, save.highScore[0]);
			Assert.Equal(3250, save.localHighScore[0]);
			Assert.Equal(1, save.unlockIndex);
			Assert.True(Play.Printed("GooglePlayGameService.UnlockAchievement(gp.speed, 100)"));
			Assert.False(Play.Printed("GooglePlayGameService.UnlockAchievement(gp.trick, 100)"));
			// Reloading from disk shows the high score was written, not only held in memory.
			Assert.Equal(3250, SaveData.Load<CustomSaveData.SaveField>().highScore[0]);

			// Six seconds let the score count up to its final value and the unlock dialog appear.
			Play.Do("wait 6");
			var screen = Object.FindObjectOfType<UIResultClear>();
			Assert.Equal("3250", Label(screen, "TotalScore"));
			Assert.Equal("0", Label(screen, "Coin"));
			Assert.Equal("STAGE CLEAR", Label(screen, "StageClear"));
			Assert.True(App.UI.UnlockDialog.gameObject.activeSelf);
			Assert.Equal("A new character is unlocked!", Label(App.UI.UnlockDialog, "label"));
			Assert.True(Play.Printed("Audio play: RESULT_BGM (loop)"));
			Play.NoErrors();

			// The second clear: no review prompt, no new unlock.
			Finish(Cleared(), false);
			// The review prompt is printed once across both clears, and a repeat clear unlocks
			// nothing more.
			Assert.Equal(1, Engine.Output.Count(l => l == "Native.goReview()"));
			Assert.Equal(1, save.unlockIndex);
		}

		[Fact]
		public void ScoreRowsFollowTheMissionType()
		{
			Play.Install("DISABLE");
			Finish(new Result { stage = StageMaster.Get("BATTLE_ROAD"), time = 10, trickScore = 40, coins = 3 }, false);
			Play.Do("wait 4");
			var boss = Object.FindObjectOfType<UIResultClear>();
			// The boss total leaves out trick points and coins, so it still reads 3000 and their
			// caption rows are disabled. This clear raises no unlock.
			Assert.Equal("3000", Label(boss, "TotalScore"));
			Assert.False(boss.transform.Find("TrickPointCaption").GetComponent<UIWidget>().enabled);
			Assert.False(boss.transform.Find("CoinCaption").GetComponent<UIWidget>().enabled);
			Assert.Equal(0, CustomSaveData.save_field.unlockIndex);

			Finish(new Result { stage = StageMaster.Get("TRICK_ROAD"), time = 10, trickScore = 100, coins = 3 }, false);
			Play.Do("wait 6");
			var trick = Object.FindObjectsOfType<UIResultClear>().Last();
			// With 165, the trick run reads as failed, and the failed run keeps no high score in
			// slot 1.
			Assert.Equal("165", Label(trick, "TotalScore"));
			Assert.Equal("STAGE FAILED", Label(trick, "StageClear"));
			Assert.Equal(0, CustomSaveData.save_field.highScore[1]);
			Play.NoErrors();
		}

		[Fact]
		public void ADeathShowsTheGameOverHeaderForTimeUpOrDefeat()
		{
			Play.Install("DISABLE");
			Finish(new Result { stage = StageMaster.Get("SPEED_ROAD"), time = 0, dead = false }, true);
			// The header reads TIME UP without a death and DEFEATED with one; neither case records
			// a high score.
			Assert.Equal("TIME UP", Label(Object.FindObjectsOfType<UIGameOver>().Last(), "Header"));
			Assert.Equal(0, CustomSaveData.save_field.highScore[0]);
			Finish(new Result { stage = StageMaster.Get("SPEED_ROAD"), time = 12, dead = true }, true);
			Assert.Equal("DEFEATED", Label(Object.FindObjectsOfType<UIGameOver>().Last(), "Header"));
			Play.NoErrors();
		}

		[Fact]
		public void TheNameIsAskedOnceCheckedSavedAndTheUnsentScoreGoesToTheServer()
		{
			Play.Install("DISABLE");
			Finish(Cleared(), false);
			Play.Do("wait 6");
			Play.Do("send UnlockDialog OnOk");
			var screen = Object.FindObjectOfType<UIResultClear>();
			screen.SendMessage("OnPushReturnTitle");
			// With no user name saved yet, returning to the title first asks for one.
			Assert.True(App.UI.RegisterRanking.gameObject.activeSelf);

			// The privacy policy opens from the dialog and closes back to it.
			Play.Do("send " + Register + "OnPushPrivacyPlicy");
			Assert.Contains(Play.WebViews, w => w.Url.StartsWith(Property.ApiUrl + "privacy?lang=en"));
			Play.Do("send \"Panel PrivacyPolicy/CloseButtonMessage\" OnClick");
			Assert.False(App.UI.PrivacyPolicy.gameObject.activeSelf);
			Assert.DoesNotContain(Play.WebViews, w => w.Url.Contains("privacy"));

			// A name with a space is rejected: the alert shows and nothing is saved.
			Play.Do("type " + Register + "Ab 12");
			Play.Do("send " + Register + "OnPushOKButton");
			Assert.True(App.UI.RegisterRanking.transform.Find("NameAlert").gameObject.activeSelf);
			Assert.Equal("", SaveData.SystemSaveData.UserName);
			Play.Do("send " + Register + "OnPushNameAlertOKButton");

			Play.Do("type " + Register + "Ab12");
			Play.Do("send " + Register + "OnPushOKButton");
			Play.Do("wait 1");
			// Reloading proves the name was written. The server holds the score, and the local
			// high score is zeroed once sent.
			SaveData.Load<CustomSaveData.SaveField>();
			Assert.Equal("Ab12", SaveData.SystemSaveData.UserName);
			Assert.Equal(new[] { "Ab12:3250" }, Play.Server.Board(0).Select(r => r.Key + ":" + r.Value).ToArray());
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Assert.Equal(0, CustomSaveData.save_field.localHighScore[0]);
			Play.NoErrors();

			// Asked once: the next result sends at once and goes straight on.
			Finish(Cleared(), false);
			var next = Object.FindObjectsOfType<UIResultClear>().Last();
			Play.Do("wait 1");

			// A screen given no result, as CreateOver() makes it, sends nothing and still shows its rank.
			int sent = Play.Server.Requests.Count(r => r.Contains("ranking/send"));
			next.SetScoreAndRank(null, string.Empty);
			Play.Do("wait 1");
			Assert.Equal(sent, Play.Server.Requests.Count(r => r.Contains("ranking/send")));
			Assert.True(next.transform.Find("Panel Rank").gameObject.activeSelf);
			next.SendMessage("OnPushReturnTitle");
			// Once a name is saved, returning to the title no longer opens the name dialog.
			Assert.False(App.UI.RegisterRanking.gameObject.activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void ResultAdsShowThreeIconsAndATapOpensAndTracksItsLink()
		{
			Play.Install("DISABLE");
			Finish(Cleared(), false);
			Play.Do("wait 1");
			var ads = Object.FindObjectOfType<UIResultAds>();
			// Sorting the names makes the check depend only on which three icons exist, not on
			// their order.
			Assert.Equal(new[] { "AdsIcon_0", "AdsIcon_1", "AdsIcon_2" }, ads.GetComponentsInChildren<UITexture>().Select(t => t.name).OrderBy(n => n).ToArray());
			Play.Do("send AdsIcon_1 OnClick");
			// The second icon opens the server's second app and tracks a page view named after it.
			Assert.True(Play.Printed("OpenURL: " + Play.Server.Url + "apps/2"));
			Assert.True(Play.Printed("Native.TrackPageView(/result_ad/App 2)"));
			Play.NoErrors();

			// The server answers an error page: no icons, the panel hides.
			Property.ApiUrl = Play.Server.Url + "down/";
			Finish(Cleared(), false);
			Play.Do("wait 1");
			Assert.False(Object.FindObjectsOfType<UIResultClear>().Last().transform.Find("Panel Ads").gameObject.activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void PauseStopsTimeAndResumeCountsDownWhileRetryAndTitleLeaveTheRun()
		{
			Play.Install("DISABLE");
			Play.Do("send \"Panel Title Portrait\" OnPushStart");
			Play.Do("wait 2");
			Play.Do("send StageSelectScene Pause");
			// Pausing stops time completely and moves the controller into PAUSE.
			Assert.Equal(0, Time.timeScale);
			Assert.True(App.UI.PauseMenu.gameObject.activeSelf);
			Assert.Equal(GameController.STATE.PAUSE, GameController.Instance.GetCurrentStateNo());

			Play.Do("send \"Panel Pause Menu Portrait/Button Resume\" OnClick");
			Assert.False(App.UI.PauseMenu.gameObject.activeSelf);
			// Resume returns the controller to INIT and counts down with time still stopped. After
			// 1.5 seconds the countdown shows 2; after 2 more, time runs again and the countdown
			// view is gone.
			Assert.Equal(GameController.STATE.INIT, GameController.Instance.GetCurrentStateNo());
			Play.Do("wait 1.5");
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("2", Label(Object.FindObjectOfType<Runner.UI.CountDownView>(), "number"));
			Play.Do("wait 2");
			Assert.Equal(1, Time.timeScale);
			Assert.Null(Object.FindObjectOfType<Runner.UI.CountDownView>());

			Play.Do("send StageSelectScene Pause");
			Play.Do("send \"Panel Pause Menu Portrait/Button Title\" OnClick");
			Play.Do("wait 1");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Assert.Equal(GameController.STATE.WAIT, GameController.Instance.GetCurrentStateNo());
			// Leaving for the title restores time and clears the pause flag, so the next run does
			// not start frozen.
			Assert.Equal(1, Time.timeScale);
			Assert.False(GameController.Pause);
			Play.NoErrors();

			// Escape pauses a run a second after it appears: two jumps keep the player above the
			// blank course until then.
			Play.Do("send \"Panel Title Portrait\" OnPushStart");
			Play.Do("wait 2");
			Play.Do("send \"StageSelectView(Clone)\" OnPushStage1");
			// The first wait alone passes the one second. The swipes and the later waits keep the
			// player up until Escape arrives at about 2.05 seconds.
			foreach (string line in new[] { "wait 1.05", "swipe up", "wait 0.6", "swipe up", "wait 0.4", "key Escape", "wait 0.1" }) Play.Do(line);
			var runner = StageRunner.Instance;
			Assert.False(runner.context.finished);
			Assert.True(App.UI.PauseMenu.gameObject.activeSelf);
			Play.Do("send \"Panel Pause Menu Portrait/Button Retry\" OnClick");
			Play.Do("wait 0.5");
			Assert.Equal(1, Time.timeScale);
			// A destroyed Unity object compares as false, so Retry has destroyed the runner;
			// loading shows and the controller is back in INIT.
			Assert.False(runner);
			Assert.True(App.UI.Loading.gameObject.activeSelf);
			Assert.Equal(GameController.STATE.INIT, GameController.Instance.GetCurrentStateNo());
			Play.NoErrors();
		}
	}
}
