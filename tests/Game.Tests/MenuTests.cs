/*
 * Drives the title menu through text commands. Play.Install boots a fresh save and server, and
 * Play.Do sends messages to named panels or advances game time. The asserts then read the app
 * state, the active panels, the web views and the printed engine output. Each test starts from its
 * own install, and most end with Play.NoErrors, which rejects any exception or error line in the
 * output.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J3 title menu, J4 how to play, J5 ranking screen, J11 share, J12 recommended apps.
	public class MenuTests
	{
		/// <summary>
		/// Prefix aimed at the portrait title panel; each use appends the message to send.
		/// </summary>
		const string Menu = "send \"Panel Title Portrait\" ";

		[Fact]
		public void MenuPlaysItsMusicShowsItsHeaderAndItsButtonsReachTheirScreens()
		{
			Play.Install("DISABLE");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Assert.True(Play.Printed("Audio play: MENU_BGM (loop)"));
			// The menu header is a web view whose URL carries the language, app id, window and
			// market as query parameters.
			Assert.Equal(Property.ApiUrl + "ads/header?lang=en&app=jp.example.runner&window=portrait&market=google", Play.WebViews.Single().Url);

			Play.Do(Menu + "OnPushHowTo");
			Assert.True(App.UI.HowTo.gameObject.activeSelf);
			Play.Do("send \"Panel HowTo\" OnClose");
			Assert.False(App.UI.HowTo.gameObject.activeSelf);

			Play.Do(Menu + "OnPushSNS");
			Assert.True(App.UI.SNSMenu.gameObject.activeSelf);
			Play.Do("send \"Panel SNS\" OnPushClose");

			Play.Do(Menu + "OnPushRecommendApp");
			Assert.True(App.UI.RecommendApp.gameObject.activeSelf);
			Play.Do("send \"Panel RecommendApp/CloseButtonMessage\" OnClick");
			Assert.False(App.UI.RecommendApp.gameObject.activeSelf);

			Play.Do(Menu + "OnPushRanking");
			Assert.Equal(ApplicationManager.STATE.RANKING, Play.State);
			Play.Do("send \"Panel Ranking Portrait\" OnPushClose");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			// After a round trip through the ranking screen, the header web view still exists only
			// once.
			Assert.Single(Play.WebViews);
			Play.NoErrors();

			Play.Do(Menu + "OnPushStart");
			// Start does not switch state at once; a second of game time passes before GAME is
			// reached.
			Play.Do("wait 1");
			Assert.Equal(ApplicationManager.STATE.GAME, Play.State);
		}

		[Fact]
		public void HowToSlidesThroughThreePagesWithWrapAround()
		{
			Play.Install("DISABLE");
			Play.Do(Menu + "OnPushHowTo");
			Transform root = App.UI.HowTo.transform.Find("root");
			Assert.Equal(3, root.childCount);
			// Presses a button, waits for the slide to finish, then reads the root's x position.
			// With three pages 1200 apart, the pages sit at 0, -1200 and -2400.
			Func<string, float> slide = button => { Play.Do("send \"Panel HowTo\" " + button); Play.Do("wait 1.5"); return App.UI.HowTo.transform.Find("root").localPosition.x; };
			// Prev on the first page wraps to the third, next on the third wraps back to 0, and
			// next again reaches the second page.
			Assert.Equal(-2400, slide("OnPushPrevHowTo"));
			Assert.Equal(0, slide("OnPushNextHowTo"));
			Assert.Equal(-1200, slide("OnPushNextHowTo"));

			Play.Do("send \"Panel HowTo\" OnClose");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Assert.Single(Play.WebViews);
			Play.Do(Menu + "OnPushHowTo");
			// Reopening starts from the first page, not from where the last visit stopped.
			Assert.Equal(0, App.UI.HowTo.transform.Find("root").localPosition.x);
			Assert.Equal(-1200, slide("OnPushNextHowTo"));
			Play.NoErrors();
		}

		[Fact]
		public void RankingShowsTheServersRowsInOrderAndSwitchesBoardsOnlyWhenIdle()
		{
			Play.Install("DISABLE");
			Play.Server.AddScore(0, "Bob", 300);
			Play.Server.AddScore(0, "Ab12", 500);
			Play.Server.AddScore(0, "Cy", 100);
			Play.Server.AddScore(0, "Ed", 50);
			Play.Server.AddScore(1, "Dee", 900);
			SaveData.SystemSaveData.UserName = "Ab12";
			// The player's name and high score are set so the own row can be marked and the header
			// label filled.
			CustomSaveData.save_field.highScore[0] = 500;

			Play.Do(Menu + "OnPushRanking");
			Play.Do("wait 0.5");
			GameObject panel = Play.Find("Panel Ranking Portrait");
			Assert.Equal("500 pts", panel.transform.Find("HighScoreLabel").GetComponent<UILabel>().text);
			UIRankingPanel[] rows = panel.GetComponentsInChildren<UIRankingPanel>();
			// Rows come in score order (500, 300, 100, 50) whatever order the scores were added
			// in, and the player's own row is wrapped in color markup.
			Assert.Equal(new[] { "[FFFFFF]Ab12[-]", "Bob", "Cy", "Ed" }, rows.Select(r => Play.Label(r, "NameLabel")).ToArray());
			Assert.Equal(new[] { "[FFFFFF]500 pts[-]", "300 pts", "100 pts", "50 pts" }, rows.Select(r => Play.Label(r, "ScoreLabel")).ToArray());
			// The third place shows only its rank sprite, while the fourth falls back to a text
			// label.
			Assert.Equal(new[] { "ThirdRankSprite" }, rows[2].GetComponentsInChildren<UISprite>().Select(s => s.name).ToArray());
			Assert.Equal("4 place", Play.Label(rows[3], "Rank/RankLabel"));

			// The second tab is pressed while the first is still loading.
			panel.SendMessage("OnPushHardMode");
			// Pressed while board 1 is still loading, this tab is ignored: no board 2 request goes
			// out, and board 1's single row is shown.
			panel.SendMessage("OnPushSuperHardMode");
			Play.Do("wait 0.5");
			Assert.Equal("Dee", Play.Label(panel.GetComponentsInChildren<UIRankingPanel>().Single(), "NameLabel"));
			Assert.DoesNotContain(Play.Server.Requests, r => r.Contains("board=2"));
			Play.NoErrors();
		}

		[Fact]
		public void ShareBuildsEachServicesTextAndLineNeedsTheApp()
		{
			Play.Install("DISABLE");
			Play.Do(Menu + "OnPushSNS");
			Play.Do("send \"Panel SNS\" OnPushTwitter");
			string text = "Let's skate! \nhttps://play.google.com/store/apps/details?id=jp.example.runner\n#Runner";
			Assert.True(Play.Printed("OpenURL: https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text)));

			Play.Do("send \"Panel SNS\" OnPushLine");
			// Without the LINE package installed, the button opens nothing.
			Assert.DoesNotContain(Engine.Output, l => l.Contains("line://"));
			Native.InstalledPackages.Add("jp.naver.line.android");
			Play.Do("send \"Panel SNS\" OnPushLine");
			Assert.True(Play.Printed("Native.OpenURL(line://msg/text/" + Uri.EscapeDataString("Let's skate! https://play.google.com/store/apps/details?id=jp.example.runner") + ")"));

			// In result mode, the shared text is built from the stage name and score.
			GameController.StageName = "SPEED ROAD";
			GameController.Score = 3250;
			App.UI.SNSMenu.ResultMode = true;
			Play.Do("send \"Panel SNS\" OnPushFacebook");
			Assert.Equal("I ran SPEED ROAD and scored 3250 points!", Facebook.Description);
			Play.Do("send \"Panel SNS\" OnPushGooglePlus");
			Play.Do("send \"Panel GooglePlus\" OnPushShare");
			Assert.True(Play.Printed("Native.postGooglePlus(I ran SPEED ROAD and scored 3250 points!\nhttps://play.google.com/store/apps/details?id=jp.example.runner)"));

			App.UI.GooglePlus.ResultMode = false;
			Play.Do("send \"Panel GooglePlus\" OnPushSignOut");
			Assert.False(App.UI.GooglePlus.gameObject.activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void RecommendedAppsOpenThePickUpPageWithAdsOffAndTellWhenOffline()
		{
			Play.Install("DISABLE");
			Play.Do(Menu + "OnPushRecommendApp");
			Assert.Equal(Property.ApiUrl + "ads/pickuplist?lang=en&app=jp.example.runner&window=portrait&market=google", Play.WebViews.Single().Url);
			// Ads stay off while the pick-up page is open. Closing it turns them back on and
			// removes its web view.
			Assert.False(Native.AdsEnabled);
			Play.Do("send \"Panel RecommendApp/CloseButtonMessage\" OnClick");
			Assert.True(Native.AdsEnabled);
			Assert.DoesNotContain(Play.WebViews, w => w.Url.Contains("pickuplist"));

			// When offline, the button shows a native network error instead of a page.
			Native.NetworkConnected = false;
			Play.Do(Menu + "OnPushRecommendApp");
			Assert.True(Play.Printed("Native.ShowMessage(Network Error, Could not connect to the network., OK)"));
			Play.NoErrors();
		}
	}
}
