/*
 * Drives the game the way a player would, through Play.Do commands such as sends, waits and
 * swipes, and through Engine.Step frames, then checks the state that results: the stage select
 * screen, how a run scores and ends, lane geometry, swipe classification and super tricks. Every
 * test begins with Play.Install("DISABLE"), which lands on the menu. From there, Run presses
 * start, waits and picks a stage, and Started steps frames until a new player is running. Static
 * state such as CustomSaveData.save_field.unlockIndex is set inside the tests, so a test's outcome
 * depends on what it sets before calling Run.
 */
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
		/// <summary>
		/// Pushes the title panel's start button and waits two seconds for the select screen to
		/// open, then returns its view.
		/// </summary>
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
			// Stage 3 still has its cover up here, so pushing it must leave the loading panel
			// hidden.
			Play.Do("send \"StageSelectView(Clone)\" OnPushStage3");
			Assert.False(App.UI.Loading.gameObject.activeSelf);

			Play.Do("send \"StageSelectView(Clone)\" OnPushBack");
			Play.Do("wait 2");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Assert.Null(Object.FindObjectOfType<StageSelectScene>());
			Assert.Null(Object.FindObjectOfType<Runner.UI.StageSelectView>());
			Play.NoErrors();

			// With unlockIndex at 2, the covers of both stage 2 and stage 3 come down on the next
			// visit, as the asserts below check.
			CustomSaveData.save_field.unlockIndex = 2;
			view = Start();
			Assert.False(view.transform.Find("stage2Cover").gameObject.activeSelf);
			Assert.False(view.transform.Find("stage3Cover").gameObject.activeSelf);
			Play.Do("send \"StageSelectView(Clone)\" OnPushStage3");
			// Pushing the third stage selects the BATTLE_ROAD stage and shows the loading panel
			// with that stage's how-to page. After 1.5 seconds the StageRunner exists.
			Assert.Equal("BATTLE_ROAD", StageDebuggingContext.Instance.stage.name);
			Assert.True(App.UI.Loading.gameObject.activeSelf);
			Assert.NotNull(App.UI.Loading.transform.Find("Panel Innner HowTo Portrait 3(Clone)"));
			Play.Do("wait 1.5");
			Assert.NotNull(StageRunner.Instance);
		}
	}

	// J7: a run on the stage and the player that the StageRunner scene composes, reached from the
	// select screen. With no physics the player falls off the blank course (DESIGN §8), so a rule
	// that needs it alive is acted out before the fall, as the gimmicks would emit it.
	public class InGameTests
	{
		// The stage chosen on the select screen, up to the frame its run starts.
		static Player Run(int stage)
		{
			Play.Do("send \"Panel Title Portrait\" OnPushStart");
			Play.Do("wait 2");
			// The stage number completes the message name, so stage 2 sends OnPushStage2.
			Play.Do("send \"StageSelectView(Clone)\" OnPushStage" + stage);
			return Started(null);
		}

		// The player of a new run, once it runs.
		static Player Started(Player last)
		{
			// Comparing against last keeps a retry from returning the previous run's dead player.
			// Waiting for runner.running makes the returned player one that has already started
			// moving.
			FramesUntil(() => Player.Instance != null && Player.Instance != last && Player.Instance.runner.running);
			return Player.Instance;
		}

		static int FramesUntil(System.Func<bool> done)
		{
			int frames = 0;
			// Stops after 600 frames even when done never holds. The count is 600 both on a
			// timeout and when done first holds after the 600th step.
			for (; !done() && frames < 600; frames++) Engine.Step();
			return frames;
		}

		/// <summary>
		/// Reads StageRunner.Instance on every access, so after a relaunch it gives the new run's
		/// context. It throws when no StageRunner exists.
		/// </summary>
		static GameContext Context { get { return StageRunner.Instance.context; } }

		static List<KeyValuePair<GameEvent, object>> Record()
		{
			var events = new List<KeyValuePair<GameEvent, object>>();
			// Collects every event emitted from this point on, in order, each with the payload it
			// was emitted with.
			GameEventManager.OnEvent += (e, p) => events.Add(new KeyValuePair<GameEvent, object>(e, p));
			return events;
		}

		[Fact]
		public void ARunShowsTheHudFallsToTheGameOverScreenAndASwipeUpJumpsFirst()
		{
			Play.Install("DISABLE");
			var first = Run(1);
			// One frame into the run, the HUD timer reads 1:29.9, just under the 1:30 limit that
			// ends a run in the time-up test.
			Engine.Step();
			Assert.Contains("primary: 1:29.9", Program.Show());
			// The number of frames the first run takes to fall to its death is the baseline for
			// the jump check below.
			int fall = FramesUntil(() => Player.Instance.dead);
			Assert.True(Play.Printed("Audio play: FALL"));
			Assert.True(Context.finished && !Context.goaled);
			Play.Do("wait 3");
			Assert.Equal("DEFEATED", Play.Label(Play.Find("Panel GameOver Portrait(Clone)").transform, "Header"));

			Play.Do("send \"Panel GameOver Portrait(Clone)\" OnPushRetry");
			// Passing the first run's player makes the wait end only on the retry's new player.
			Started(first);
			Play.Do("swipe up");
			Assert.True(Play.Printed("Audio play: JUMP"));
			// Jumping first has to delay the fall by at least 10 frames compared with the first
			// run.
			Assert.InRange(FramesUntil(() => Player.Instance.dead), fall + 10, 600);
			Play.Do("wait 3");
			Play.Do("send \"Panel GameOver Portrait(Clone)\" OnPushReturnTitle");
			Play.Do("wait 3");
			Assert.Equal(ApplicationManager.STATE.MENU, Play.State);
			Assert.Null(StageRunner.Instance);
			// Back on the title, an ad header web view has been opened.
			Assert.Contains(Play.WebViews, w => w.Url.Contains("/ads/header"));
			Play.NoErrors();
		}

		[Fact]
		public void EventsScoreAndAGoalFinishTheRunAndHandItsResultOn()
		{
			Play.Install("DISABLE");
			CustomSaveData.save_field.unlockIndex = 2;
			Run(2);
			var context = Context;
			var scores = new List<int>();
			context.OnGetScore += scores.Add;
			var events = Record();
			GameEventManager.Emit(GameEvent.Coin);
			GameEventManager.Emit(GameEvent.Coin);
			GameEventManager.Emit(GameEvent.Trick);
			GameEventManager.Emit(GameEvent.FreeTrick, 9);
			GameEventManager.Emit(GameEvent.CompleteSuperTrick, 3);
			// Only the last three events raise OnGetScore: Trick gives 100, FreeTrick 9 gives 18
			// and CompleteSuperTrick 3 gives 1500. The two coins add only to coins.
			Assert.Equal(new[] { 100, 18, 1500 }, scores.ToArray());
			Assert.Equal(2, context.coins);

			// A goal with payload false finishes, goals and clears the run. The Finish event's
			// dictionary reports it as neither aborted nor captured.
			GameEventManager.Emit(GameEvent.Goal, false);
			Assert.True(context.finished && context.goaled && context.cleared);
			var finish = (Dictionary<string, bool>)events.Single(e => e.Key == GameEvent.Finish).Value;
			Assert.False(finish["aborted"] || finish["captured"]);
			// A coin emitted after the finish leaves the result's count at 2. The result's
			// trickScore is 100 + 18 + 1500 = 1618.
			GameEventManager.Emit(GameEvent.Coin);
			Result result = context.CreateResult();
			Assert.Equal(1618, result.trickScore);
			Assert.Equal(2, result.coins);
			Assert.False(result.dead);
			Play.Do("wait 3");
			// Three seconds later, the controller is in RESULT and Result.lastResult holds the
			// same score.
			Assert.Equal(GameController.STATE.RESULT, GameController.Instance.GetCurrentStateNo());
			Assert.Equal(1618, Result.lastResult.trickScore);
			Play.NoErrors();

			// A marker that replaced another under its key outlives it.
			var head = Runner.Marker.Find("PLAYER_HEAD");
			var later = (GameObject)Object.Instantiate(head.gameObject);
			Object.Destroy(head.gameObject);
			Engine.Step();
			Assert.Same(later.GetComponent<Runner.Marker>(), Runner.Marker.Find("PLAYER_HEAD"));
		}

		[Fact]
		public void ALateGoalTimeUpAndBossDefeatEachEndTheRunTheirWay()
		{
			Play.Install("DISABLE");
			// Stopping the player keeps it from falling, so the goal can arrive 61 seconds in.
			// That goal counts as goaled but not cleared, and the result's time is what remains of
			// 90 seconds: 90 - 61 = 29.
			Run(1).Stop();
			Engine.Run(61);
			GameEventManager.Emit(GameEvent.Goal, false);
			Assert.True(Context.goaled);
			Assert.False(Context.cleared);
			Assert.Equal(29, Context.CreateResult().time, 0);

			// The program again: a run that the time limit ends, then a boss beaten.
			Play.Launch("DISABLE");
			Run(1).Stop();
			// The HUD's gauge drops back to the player's empty meter while a rise still runs.
			var gauge = Object.FindObjectOfType<Runner.UI.TrickGauge>();
			// The gauge is forced to 1 while the player's meter stays empty, so 0.6 seconds later
			// the slider has returned to 0.
			gauge.value = 1;
			Engine.Run(0.6f);
			Assert.Equal(0, gauge.GetComponentInChildren<UISlider>().sliderValue);
			// Together with the 0.6 seconds above, 91.1 seconds pass the 1:30 limit. This ends the
			// run without a goal, kills the player and puts up the TIME UP header.
			Engine.Run(90.5f);
			Assert.True(Context.finished && !Context.goaled && Player.Instance.dead);
			Play.Do("wait 3");
			Assert.Equal("TIME UP", Play.Label(Play.Find("Panel GameOver Portrait(Clone)").transform, "Header"));

			Play.Launch("DISABLE");
			CustomSaveData.save_field.unlockIndex = 2;
			Run(3);
			var boss = Context;
			var scores = new List<int>();
			boss.OnGetScore += scores.Add;
			// On stage 3, Trick still adds 100 to the score but raises no OnGetScore. DefeatBoss
			// then goals and clears the run.
			GameEventManager.Emit(GameEvent.Trick);
			GameEventManager.Emit(GameEvent.DefeatBoss);
			Assert.Empty(scores);
			Assert.Equal(100, boss.score);
			Assert.True(boss.goaled && boss.cleared);
			Play.NoErrors();
		}

		[Fact]
		public void ALaneRunsFromItsStartToItsEndAtEvenDistances()
		{
			Play.Install("DISABLE");
			var go = new GameObject("Lane");
			Scenes.Child(go, "Start");
			var end = Scenes.Child(go, "End").transform;
			// The lane runs from the origin to (20, 0, 20), with its end turned 90 degrees about
			// up. The chord is √800 ≈ 28.28, so a length of at least 28.3 means the lane curves
			// rather than running straight.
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
			Assert.Equal(length / 10, lane.GetDistanceAtTime(0.1f), 2);
			Assert.Equal(Vector3.forward, lane.GetRotationAtTime(0) * Vector3.forward);
			// The start faces forward, and the end's 90-degree turn about up maps forward to
			// right.
			Assert.Equal(Vector3.right, lane.GetRotationAtTime(1) * Vector3.forward);

			// Baked again, the lane's colliders are restored in a copy.
			go.AddComponent<CurvedCollider>().Bake();
			Object.Instantiate(go);
			Play.NoErrors();

			// A runner going backwards past the start, with no lane below, carries on just behind it.
			var runner = Scenes.Child(go, "Runner").AddComponent<LaneRunner>();
			// Sets the runner's m_actualTransform field by name, since it is not set any other way
			// here.
			Scenes.Set(runner, "m_actualTransform", Scenes.Child(runner.gameObject, "Actual").transform);
			runner.Set(lane, 0.002f, Vector3.zero);
			runner.speed = -10;
			runner.running = true;
			Engine.Step();
			// Starting at time 0.002 with speed -10, one frame carries the runner past the start
			// to a z between -0.5 and 0.
			Assert.InRange(runner.transform.position.z, -0.5f, 0);
		}

		[Fact]
		public void SwipesAreClassifiedByDirectionAndSpeed()
		{
			Play.Install("DISABLE");
			var flick = Run(1).GetComponent<FlickInput>();
			var seen = new List<FlickInput.Type>();
			flick.OnInput += seen.Add;
			// Queues a swipe from the origin to (x, y) lasting the given seconds. It then runs
			// that long plus three frames, so each swipe is classified before the next one is
			// queued.
			System.Action<float, float, float> swipe = (x, y, seconds) => { Input.QueueSwipe(Vector2.zero, new Vector2(x, y), seconds); Engine.Run(seconds + 3 * Engine.FrameStep); };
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
			// The expected six entries arise as follows. The 45-degree (100, 100) swipe counts as
			// Up. (-100, -20) counts as Left and (100, 20) as Right. The 0.8-second swipe gives
			// nothing. After Flip, a rightward swipe gives Left. Under timeScale 0, a swipe gives
			// nothing.
			Assert.Equal(new[] { FlickInput.Type.Up, FlickInput.Type.Up, FlickInput.Type.Left, FlickInput.Type.Right, FlickInput.Type.Down, FlickInput.Type.Left }, seen.ToArray());
		}

		[Fact]
		public void SuperTrickCountsTheRequestedSwipesAndLandingScoresIt()
		{
			Play.Install("DISABLE");
			CustomSaveData.save_field.unlockIndex = 2;
			var player = Run(2);
			var context = Context;
			var tricks = TrickManager.GetInstance();
			FlickInput.Type[] commands = null;
			int finished = -1;
			tricks.OnStartTrick += c => commands = c;
			tricks.OnFinishTrick += l => finished = l;

			// Without trick points the super trick does not start. After AddTrickPoint(1.0) it
			// does, with 20 commands, and slows time to 0.3.
			GameEventManager.Emit(GameEvent.StartSuperTrick, 2.0f);
			Assert.False(tricks.tricking);
			player.AddTrickPoint(1.0f);
			GameEventManager.Emit(GameEvent.StartSuperTrick, 2.0f);
			Assert.True(tricks.tricking);
			Assert.Equal(20, commands.Length);
			Assert.Equal(0.3f, Time.timeScale);

			// The player, still in the air, hands its swipes to the trick: two right ones, one wrong one.
			Time.timeScale = 1;
			// The third swipe is made to differ from commands[2]: Down when the command is Up,
			// otherwise Up.
			foreach (var direction in new[] { commands[0], commands[1], commands[2] == FlickInput.Type.Up ? FlickInput.Type.Down : FlickInput.Type.Up })
				Play.Do("swipe " + direction.ToString().ToLower());
			Assert.False(player.dead);
			// Two right swipes followed by a wrong one leave the level at 2, and FinishTrickInput
			// reports that level.
			Assert.Equal(2, tricks.level);

			GameEventManager.Emit(GameEvent.FinishTrickInput);
			Assert.Equal(2, finished);
			Assert.False(tricks.tricking);

			// The trick's ghosts trail the falling model.
			Engine.Run(0.1f);
			Transform model = player.transform.Find("Actual/rotation/Animator/Model");
			// Ghost copies named Model(Clone) sit away from the falling model's position.
			Assert.Contains(StageRunner.Instance.GetComponentsInChildren<SkinnedMeshRenderer>(), r => r.name == "Model(Clone)" && (r.transform.position - model.position).magnitude > 0.01f);
			tricks.CompleteSuperTrick();
			// Completing the level 2 trick scores 1000, matching 500 per level as with 3 giving
			// 1500 above.
			Assert.Equal(1000, context.score);
		}
	}
}
