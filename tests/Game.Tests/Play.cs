using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Runs the game as the start program does: its scenes, its commands, the server stand-in.
	/// </summary>
	static class Play
	{
		public static GameServer Server;

		/// <summary>A first launch on a new phone.</summary>
		public static void Install(string status)
		{
			Engine.PrefsFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			if (Server != null) Server.Dispose();
			Server = new GameServer();
			Launch(status);
		}

		/// <summary>The program starts again: the statics as a new process has them, the same save.</summary>
		public static void Launch(string status, bool online = true)
		{
			Server.Status = status;
			Engine.Reset();
			UIManager.InterstitialState = UIManager.INTERSTITIAL_STATE.DISABLE;
			UIManager.InterstitialStateComp = false;
			CustomSaveData.save_field = new CustomSaveData.SaveField();
			SaveData.Load<CustomSaveData.SaveField>();
			GameController.GameCount = 0;
			GameController.Pause = false;
			RankingController.loadingFlag = false;
			Native.NetworkConnected = online;
			Native.InstalledPackages.Clear();
			Scenes.Register();
			Property.ApiUrl = Server.Url;
			Engine.LoadScene("NewMain", false);
			Engine.Run(1);
		}

		public static void Do(string command)
		{
			Program.Run(command);
		}

		public static GameObject Find(string path) { return GameObject.Find(path); }

		public static string Label(Component row, string name) { return row.transform.Find(name).GetComponent<UILabel>().text; }

		public static ApplicationManager.STATE State { get { return App.State.CurrentStateNo; } }

		public static WebViewObject[] WebViews { get { return UnityEngine.Object.FindObjectsOfType<WebViewObject>(); } }

		public static bool Printed(string line) { return Engine.Output.Contains(line); }

		public static void NoErrors()
		{
			Assert.DoesNotContain(Engine.Output, l => l.StartsWith("Exception") || l.StartsWith("Error"));
		}
	}
}
