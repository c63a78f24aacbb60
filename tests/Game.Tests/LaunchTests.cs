/*
 * Launches the program against a server whose answer is one of ALWAYS, DAY, DISABLE or no status,
 * and checks which state the launch lands in. The tests also check the query sent to the server,
 * the fortune page's web view and the ads switch, and that save data carries over a relaunch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J1 launch, J2 fortune telling, J13 save data.
	public class LaunchTests
	{
		[Fact]
		public void LaunchAsksTheServerAndOpensTheFortuneWhenItSaysAlways()
		{
			Play.Install("ALWAYS");
			Assert.Equal(ApplicationManager.STATE.FORTUNETELLING, Play.State);
			// The launch asks the intchk endpoint, passing lang, app, window and market in the
			// query.
			Assert.Contains(Play.Server.Requests, r => r.StartsWith("GET /ads/intchk?lang=en&app=jp.example.runner&window=portrait&market=google"));
			Assert.Equal("Runner", App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE));
			Assert.Equal("Retry", App.UI.GetCommonMessage(Message.Common_msg.RETRY));
			Assert.NotNull(App.UI.Menu);
			Assert.NotNull(App.UI.Loading);
			Play.NoErrors();
		}

		[Fact]
		public void LaunchGoesToTheMenuWhenOfflineOrDisabled()
		{
			Play.Install("DISABLE");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);

			Play.Launch("ALWAYS");
			Assert.Equal(ApplicationManager.STATE.FORTUNETELLING, Play.State);

			// Even with an ALWAYS answer, passing false, the offline case, lands on the menu.
			Play.Launch("ALWAYS", false);
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);

			// An answer without a status.
			Play.Launch(null);
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Play.NoErrors();
		}

		[Fact]
		public void FortunePageOpensWithItsQueryAndCloseReturnsToTheMenu()
		{
			Play.Install("DAY");
			Assert.Equal(ApplicationManager.STATE.FORTUNETELLING, Play.State);
			var web = Play.WebViews.Single();
			Assert.Equal(Property.ApiUrl + "ads/fortune?lang=en&app=jp.example.runner&window=portrait&market=google", web.Url);
			Assert.True(web.Visible);
			// Ads stay off while the fortune page is shown and turn on once it closes.
			Assert.False(Native.AdsEnabled);

			Play.Do("send \"Panel FortuneTelling Portrait\" OnPushClose");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Assert.True(Native.AdsEnabled);
			Assert.DoesNotContain(Play.WebViews, w => w.Url.Contains("ads/fortune"));
			Assert.False(App.UI.FortuneTelling.gameObject.activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void SaveDataSurvivesARestartAndTheDaysSecondLaunchSkipsTheFortune()
		{
			Play.Install("DAY");
			Assert.Equal(ApplicationManager.STATE.FORTUNETELLING, Play.State);
			CustomSaveData.save_field.highScore[1] = 1234;
			CustomSaveData.save_field.unlockIndex = 2;
			CustomSaveData.Save();
			SaveData.SystemSaveData.UserName = "Ab12";
			SaveData.Save();

			// A second DAY launch on the same day goes straight to the menu. It keeps the saved
			// values and records today as the last play date.
			Play.Launch("DAY");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Assert.Equal(1234, CustomSaveData.save_field.highScore[1]);
			Assert.Equal(2, CustomSaveData.save_field.unlockIndex);
			Assert.Equal("Ab12", SaveData.SystemSaveData.UserName);
			Assert.Equal(System.DateTime.Now.Date, SaveData.SystemSaveData.OldPlayDate.Date);
			Play.NoErrors();
		}
	}
}
