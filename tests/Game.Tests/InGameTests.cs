using System.Collections.Generic;
using System.Linq;
using Runner.InGame;
using Runner.InGame.BlockedStages;
using Player = Runner.InGame.BlockedStages.Player;
using Runner.Models;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J6: stage select, as the menu's start button reaches it.
	public class StageSelectTests
	{
		static Runner.UI.StageSelectView Start()
		{
			Play.Do("send \"Panel Title Portrait\" OnPushStart");
			Play.Do("wait 2");
			return Object.FindObjectOfType<Runner.UI.StageSelectView>();
		}

		[Fact]
		public void LockedStagesAreCoveredBackReturnsToTheTitleAndAChoiceLoadsTheStage()
		{
			Play.Install("DISABLE");
			var view = Start();
			Assert.Equal(ApplicationManager.STATE.GAME, Play.State);
			Assert.True(view.transform.Find("stage2Cover").gameObject.activeSelf);
			Assert.True(view.transform.Find("stage3Cover").gameObject.activeSelf);
			Play.Do("send \"StageSelectView(Clone)\" OnPushStage3");
			Assert.False(App.UI.Loading.gameObject.activeSelf);

			Play.Do("send \"StageSelectView(Clone)\" OnPushBack");
			Play.Do("wait 2");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Assert.Null(Object.FindObjectOfType<StageSelectScene>());
			Assert.Null(Object.FindObjectOfType<Runner.UI.StageSelectView>());
			Play.NoErrors();

			CustomSaveData.save_field.unlockIndex = 2;
			view = Start();
			Assert.False(view.transform.Find("stage2Cover").gameObject.activeSelf);
			Assert.False(view.transform.Find("stage3Cover").gameObject.activeSelf);
			Play.Do("send \"StageSelectView(Clone)\" OnPushStage3");
			Assert.Equal("BATTLE_ROAD", StageDebuggingContext.Instance.stage.name);
			Assert.True(App.UI.Loading.gameObject.activeSelf);
			Assert.NotNull(App.UI.Loading.transform.Find("Panel Innner HowTo Portrait 3(Clone)"));
			Play.Do("wait 1.5");
			Assert.NotNull(StageRunner.Instance);
		}
	}

	// J7: the run's rules through the real in-game classes (the course itself needs the engine's
	// physics, DESIGN §8).
	public class InGameTests
	{
		static Player s_player;

		// The foundation scene and a player with the components its code looks up.
		static void Setup()
		{
			Play.Install("DISABLE");
			Engine.LoadScene("Foundation", true);
			Engine.Defer(delegate
			{
				GameObject go = new GameObject("Player");
				go.AddComponent<FlickInput>();
				go.AddComponent<LaneRunner>();
				go.AddComponent<HorizontalTrick>();
				go.AddComponent<TrickParticleController>();
				s_player = go.AddComponent<Player>();
				Engine.Wire(s_player);
				go.transform.Find("rotation").gameObject.AddComponent<Animation>();
				new GameObject("TrickManager").AddComponent<TrickManager>();
			});
			Engine.Step();
		}

		static List<KeyValuePair<GameEvent, object>> Record()
		{
			var events = new List<KeyValuePair<GameEvent, object>>();
			GameEventManager.OnEvent += (e, p) => events.Add(new KeyValuePair<GameEvent, object>(e, p));
			return events;
		}

		[Fact]
		public void EventsScoreAndAGoalFinishTheRunWithItsResult()
		{
			Setup();
			var context = new GameContext(StageMaster.Get("TRICK_ROAD"));
			context.Start();
			var scores = new List<int>();
			context.OnGetScore += scores.Add;
			var events = Record();
			GameEventManager.Emit(GameEvent.Coin);
			GameEventManager.Emit(GameEvent.Coin);
			GameEventManager.Emit(GameEvent.Trick);
			GameEventManager.Emit(GameEvent.FreeTrick, 9);
			GameEventManager.Emit(GameEvent.CompleteSuperTrick, 3);
			Assert.Equal(new[] { 100, 18, 1500 }, scores.ToArray());
			Assert.Equal(2, context.coins);

			GameEventManager.Emit(GameEvent.Goal, true);
			Assert.True(context.finished && context.goaled && context.cleared);
			var finish = (Dictionary<string, bool>)events.Single(e => e.Key == GameEvent.Finish).Value;
			Assert.False(finish["aborted"]);
			Assert.True(finish["captured"]);
			GameEventManager.Emit(GameEvent.Coin);
			Result result = context.CreateResult();
			Assert.Equal(1618, result.trickScore);
			Assert.Equal(2, result.coins);
			Assert.False(result.dead);
		}

		[Fact]
		public void DeathTimeUpAndBossDefeatEachEndTheRunTheirWay()
		{
			Setup();
			var dead = new GameContext(StageMaster.Get("SPEED_ROAD"));
			dead.Start();
			GameEventManager.Emit(GameEvent.Die);
			Assert.True(dead.finished);
			Assert.False(dead.goaled || dead.cleared);

			var late = new GameContext(StageMaster.Get("SPEED_ROAD"));
			late.Start();
			Engine.Run(61);
			GameEventManager.Emit(GameEvent.Goal, false);
			Assert.True(late.goaled);
			Assert.False(late.cleared);
			Assert.Equal(29, late.CreateResult().time, 0);

			var timeUp = new GameContext(StageMaster.Get("SPEED_ROAD"));
			timeUp.Start();
			GameEventManager.Emit(GameEvent.TimeUp);
			Assert.True(timeUp.finished && !timeUp.cleared);

			var boss = new GameContext(StageMaster.Get("BATTLE_ROAD"));
			var scores = new List<int>();
			boss.OnGetScore += scores.Add;
			var damage = new List<int>();
			boss.OnBossDamage += damage.Add;
			boss.Start();
			GameEventManager.Emit(GameEvent.Trick);
			GameEventManager.Emit(GameEvent.AttackBoss, 200);
			GameEventManager.Emit(GameEvent.DefeatBoss);
			Assert.Empty(scores);
			Assert.Equal(new[] { 200 }, damage.ToArray());
			Assert.Equal(100, boss.score);
			Assert.True(boss.goaled && boss.cleared);
		}

		[Fact]
		public void ALaneRunsFromItsStartToItsEndAtEvenDistances()
		{
			Play.Install("DISABLE");
			var go = new GameObject("Lane");
			Scenes.Child(go, "Start");
			var end = Scenes.Child(go, "End").transform;
			end.localPosition = new Vector3(20, 0, 20);
			end.localRotation = Quaternion.AngleAxis(90, Vector3.up);
			var lane = go.AddComponent<Lane>();
			lane.RebuildPoint();

			Assert.Equal(Vector3.zero, lane.GetPointAtTime(0));
			Assert.Equal(new Vector3(20, 0, 20), lane.GetPointAtTime(1));
			float length = lane.GetTotalLength();
			Assert.InRange(length, 28.3f, 40);
			// Equal steps of time cover equal stretches of the curve.
			for (int i = 0; i < 10; i++)
				Assert.Equal(length / 10, (lane.GetPointAtTime((i + 1) / 10f) - lane.GetPointAtTime(i / 10f)).magnitude, 0);
			Assert.Equal(length / 2, lane.GetDistanceAtTime(0.5f), 1);
			Assert.Equal(Vector3.forward, lane.GetRotationAtTime(0) * Vector3.forward);
			Assert.Equal(Vector3.right, lane.GetRotationAtTime(1) * Vector3.forward);
		}

		[Fact]
		public void SwipesAreClassifiedByDirectionAndSpeed()
		{
			Setup();
			var flick = s_player.GetComponent<FlickInput>();
			var seen = new List<FlickInput.Type>();
			flick.OnInput += seen.Add;
			System.Action<float, float, float> swipe = (x, y, seconds) => { Input.QueueSwipe(Vector2.zero, new Vector2(x, y), seconds); Engine.Run(3 * Engine.FrameStep); };
			swipe(0, 100, 0.2f);
			swipe(100, 100, 0.2f);
			swipe(-100, -20, 0.2f);
			swipe(100, 20, 0.2f);
			swipe(0, -100, 0.2f);
			swipe(0, 100, 0.8f);
			flick.Flip();
			swipe(100, 0, 0.2f);
			Time.timeScale = 0;
			swipe(0, 100, 0.2f);
			Assert.Equal(new[] { FlickInput.Type.Up, FlickInput.Type.Up, FlickInput.Type.Left, FlickInput.Type.Right, FlickInput.Type.Down, FlickInput.Type.Left }, seen.ToArray());
		}

		[Fact]
		public void SuperTrickCountsTheRequestedSwipesAndLandingScoresIt()
		{
			Setup();
			var context = new GameContext(StageMaster.Get("TRICK_ROAD"));
			context.Start();
			var tricks = TrickManager.GetInstance();
			FlickInput.Type[] commands = null;
			int finished = -1;
			tricks.OnStartTrick += c => commands = c;
			tricks.OnFinishTrick += l => finished = l;

			GameEventManager.Emit(GameEvent.StartSuperTrick, 2.0f);
			Assert.False(tricks.tricking);
			s_player.AddTrickPoint(1.0f);
			GameEventManager.Emit(GameEvent.StartSuperTrick, 2.0f);
			Assert.True(tricks.tricking);
			Assert.Equal(20, commands.Length);
			Assert.Equal(0.3f, Time.timeScale);

			// The player hands its swipes to the trick: two right ones, one wrong one.
			var flick = s_player.GetComponent<FlickInput>();
			Time.timeScale = 1;
			foreach (var direction in new[] { commands[0], commands[1], commands[2] == FlickInput.Type.Up ? FlickInput.Type.Down : FlickInput.Type.Up })
			{
				Vector2 to = direction == FlickInput.Type.Up ? Vector2.up : direction == FlickInput.Type.Down ? -Vector2.up : direction == FlickInput.Type.Left ? -Vector2.right : Vector2.right;
				Input.QueueSwipe(Vector2.zero, to * 100, 0.1f);
				Engine.Run(3 * Engine.FrameStep);
			}
			Assert.Equal(2, tricks.level);

			GameEventManager.Emit(GameEvent.FinishTrickInput);
			Assert.Equal(2, finished);
			Assert.False(tricks.tricking);
			tricks.CompleteSuperTrick();
			Assert.Equal(1000, context.score);
		}
	}
}
