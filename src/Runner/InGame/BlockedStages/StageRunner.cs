/*
 * Builds a stage at scene start by chaining blocks end to start, then runs the stage and tracks
 * its time limit and progress. Start waits for CreateStage, which places each block of the stage's
 * generated sequence at the previous block's end point, sets fog, skybox and light, removes the
 * rival unless the mission is Survival, and creates the GameContext. StartRunning then, one frame
 * later, starts the player and the context. Update raises time-up once the limit passes and writes
 * remaining-distance ratios into the context.
 */
namespace Runner.InGame.BlockedStages
{
using UnityEngine;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using Runner.UI;
using Runner.UI.ViewModels;
using Runner.Models;

public class StageRunner : SingletonBehaviour<StageRunner>
{
	public GameContext context { get; private set; }

	[SerializeField] RefBase m_stage;
	[SerializeField] GameView m_viewPrefab;

	GameView m_gameView;

	bool m_timeUpped = false;
	float m_startedAt = 0;
	bool m_started = false;
	AutoRunner m_rival;

	Vector3 m_startPoint = Vector3.zero;
	Vector3 m_goalPoint;

	/// <summary>
	/// Looked up by id on every access, so reassigning m_stage in CreateStage redirects every later
	/// read.
	/// </summary>
	StageMaster currentStage { get { return MasterBase<StageMaster>.Get(m_stage.id); } }

	void Awake()
	{
		Foundation.Acquire();
		Application.targetFrameRate = 60;
	}

	IEnumerator Start()
	{
		yield return StartCoroutine(CreateStage());
		StartCoroutine(StartRunning());
	}

	IEnumerator StartRunning()
	{
		yield return 0; // wait for completion of loading for various.
		m_startedAt = Time.time;
		m_started = true;
		Player.Instance.StartRunning();
		context.Start();

		// Low-end devices get a shorter camera far clip, a lower building shader LOD and 30 fps.
		if (PerformanceSwitcher.isLowerDevice) {
			GameCamera.Instance.camera.farClipPlane = 30;
			Shader.Find("Custom/Building").maximumLOD = 100;
			Application.targetFrameRate = 30;
		}
	}

	IEnumerator CreateStage()
	{
		if (StageDebuggingContext.Instance.stage != null) {
			this.m_stage = new RefBase(StageDebuggingContext.Instance.stage.id);
		}
		Transform lastTransform = this.transform;
		StageMaster stage = this.currentStage;

		// The integer seed is 0 to 99, so the block sequence can differ from run to run.
		foreach (BlockMaster model in stage.GenerateSequence(UnityEngine.Random.Range(0, 100))) {
			Block block = model.CreateBehaviour();
			block.transform.parent = this.transform;
			Relocate(block, lastTransform);
			block.Setup();
			// Each block's end point anchors the next block; the last block's end position becomes
			// the goal.
			lastTransform = block.endPoint.transform;
			m_goalPoint = block.endPoint.transform.position;
		}

		PostprocessBlocks();

		Optimize();

		RenderSettings.fog = true;
		RenderSettings.fogColor = new Color(86f/255f, 154f/255f, 1f);
		RenderSettings.fogDensity = 0.015f;
		RenderSettings.fogMode = FogMode.ExponentialSquared;
		RenderSettings.skybox = stage.GetSkybox();
		stage.CreateLight().transform.parent = this.transform;

		GameEventManager.Emit(GameEvent.Start, stage);

		m_rival = this.GetComponentInChildren<AutoRunner>();
		if (stage.missionType != StageMaster.MissionType.Survival) {
			Destroy(m_rival.gameObject);
		}

		context = new GameContext(stage);

		yield return 0;
	}

	void PostprocessBlocks()
	{
		// Non-Trick missions disable trick areas, while Trick missions turn boosters into
		// trickers.
		if (currentStage.missionType != StageMaster.MissionType.Trick) {
			foreach (var x in FindObjectsOfType(typeof(TrickArea))) {
				(x as TrickArea).gameObject.SetActive(false);
			}
		}

		if (currentStage.missionType == StageMaster.MissionType.Trick) {
			foreach (var x in FindObjectsOfType(typeof(PlaceHolder)).Concat(FindObjectsOfType(typeof(PlaceHolderSequence)))) {
				var ph = (x as PlaceHolder);
				if (ph.type == PlaceHolder.Type.Booster) ph.type = PlaceHolder.Type.Tricker;
			}
		}
	}

	void Optimize()
	{
	}

	void TimeUp()
	{
		if (!context.finished) {
			GameEventManager.Emit(GameEvent.TimeUp);
			m_timeUpped = true;
			Player.self.TimeUp();
		}
	}

	void Update()
	{
		StageMaster stage = currentStage;
		// m_timeUpped makes time-up fire once; TimeUp itself also does nothing once the context is
		// finished.
		if (m_started && stage != null && (Time.time - m_startedAt) > stage.timeLimit && !m_timeUpped) {
			TimeUp();
		}

		// ゴール率の計算
		if (context != null) {
			Vector3 delta = (m_goalPoint - m_startPoint);
			float prodGoal = delta.magnitude;
			float prodCurrent = (m_goalPoint - Player.self.transform.position).magnitude;
			// Straight-line distance to the goal over the start-to-goal distance: with 200 total
			// and the player 50 away this is 0.25; Min keeps it from rising when the player moves
			// away.
			context.distanceRemainings = Mathf.Min(context.distanceRemainings, prodCurrent / prodGoal);

			if (currentStage.missionType == StageMaster.MissionType.Survival) {
				// The rival's distance is scaled by the same total and subtracted from the
				// player's ratio.
				context.rivalDistanceRemainings = context.distanceRemainings - m_rival.distance / prodGoal;
			}
		}
	}

	public float GetRemainings(Transform transform) { return (transform.position - m_goalPoint).magnitude; }

	public void Relocate(Block block, Transform previous)
	{
		// The block takes the previous end point's world position and rotation.
		block.transform.position = previous.transform.position;
		block.transform.rotation = previous.transform.rotation;
	}

	public void Invalidate()
	{
		Destroy(this.gameObject);
	}
}
}
