/*
 * Runs the loop from stage choice to result. It shows the stage list, stores the choice in
 * StageDebuggingContext, shows the loading screen, loads the StageRunner scene additively, then
 * opens the game view, starts BGM and listens for the finish event. On finish it plays a capture
 * animation or waits, then passes the result to GameController when one exists, or else to its own
 * result view with retry and stage-select callbacks. m_paused blocks pause requests while loading,
 * during the first second of play and while already paused.
 */
namespace Runner.InGame.BlockedStages
{
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Runner.UI;
using Runner.UI.ViewModels;
using Runner.Models;

public class StageSelectScene : SingletonBehaviour<StageSelectScene>
{
	StageSelectView m_stageSelectView;
	StageSelectViewModel m_stageSelectViewModel;
	StartView m_startView;
	StageMaster m_stage;
	GameView m_gameView;
	/// <summary>
	/// Set during loading and while paused; cleared by PermitPause, the Resume countdown and Retry.
	/// </summary>
	bool m_paused = false;

	ViewManager viewManager { get { return ViewManager.Instance; } }

	[SerializeField] GameObject m_captureAnimationPrefab;

	void Awake()
	{
		Foundation.Acquire();
		Application.targetFrameRate = 30;
	}

	void Start()
	{
		SelectStage();
	}

	void SelectStage()
	{
		m_stageSelectViewModel = new StageSelectViewModel();
		m_stageSelectViewModel.OnComplete += OnSelectStage;
		m_stageSelectViewModel.OnBack += OnBack;
		m_stageSelectView = viewManager.Show<StageSelectView>("StageSelectView", m_stageSelectViewModel);
	}

	void OnBack()
	{
		m_stageSelectViewModel.OnBack -= OnBack;
		App.GameControl.SendMessage("OnRequestTitleFadeStart");
		// Inside the fade-out callback the menu state is entered, the view dismissed and this
		// scene object destroyed.
		App.UI.FadeOut(() => {
			App.GameControl.SendMessage("OnCompleteTitleFadeOut");
			App.State.Change(ApplicationManager.STATE.MENU);
			App.UI.FadeIn(null);
			viewManager.Dismiss(m_stageSelectView);
			Invalidate();
		});
	}

	void OnSelectStage()
	{
		m_stage = m_stageSelectViewModel.selectedStage.value;
		// Stored so the StageRunner scene builds the chosen stage.
		StageDebuggingContext.Instance.stage = m_stage;
		viewManager.Dismiss(m_stageSelectView);
		PlayStage();
	}

	void PlayStage()
	{
		ShowHowTo();
		StartCoroutine(Next());
	}

	void ShowHowTo()
	{
		App.UI.Loading.Show(m_stage.rankingId + 1);
	}

	IEnumerator PermitPause()
	{
		yield return new WaitForSeconds(1.0f);
		m_paused = false;
	}

	IEnumerator Next()
	{
		m_paused = true;
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevelAdditive("StageRunner");
		// Waits a frame so the additively loaded scene is in place before
		// StageRunner.Instance.context is read.
		yield return 0;
		App.UI.Loading.FadeOut();
		StartCoroutine(PermitPause());

		// ゲーム開始時のみBGM開始
		var vm = new GameViewModel(StageRunner.Instance.context);
		vm.OnAttack += Attack;
		vm.OnPause += Pause;
		m_gameView = viewManager.Show<GameView>("GameView", vm);

		AudioSystem.Instance.levelEvaluator = m_stage.GetAudioLevelEvaluator();
		AudioSystem.Instance.PlayBGM(m_stage.bgm);
		
		GameEventManager.OnEvent += OnGameEvent;
	}

	void Pause()
	{
		// Requests arriving while m_paused is set are ignored; the application-level pause
		// receives Resume as its callback.
		if (!m_paused) {
			if (App.GameControl) {
				App.GameControl.ApplyPause(Resume);
			}
			m_paused = true;
		}
	}

	void Resume()
	{
		// Time stays frozen through the countdown; when it ends the view closes, time runs again
		// and pausing is allowed.
		Time.timeScale = 0;
		var countDown = new CountDownViewModel();
		var view = viewManager.Show<CountDownView>("CountDownView", countDown);
		StartCoroutine(countDown.StartCount(() => {
			viewManager.Dismiss(view);
			Time.timeScale = 1;
			m_paused = false;
		}));
	}

	void Attack()
	{
		StageRunner.Instance.context.Attack();
	}

	void OnGameEvent(GameEvent evt, object param)
	{
		var data = param as Dictionary<string, bool>;
		if (evt != GameEvent.Finish) return;
		// Unsubscribes on the first Finish, so a later PlayStage can subscribe again without
		// duplicates.
		GameEventManager.OnEvent -= OnGameEvent;

		if (data["aborted"]) return;

		AudioSystem.Instance.StopBGM(1.0f);
		// Goal with capture plays the capture animation then the result; goal without capture
		// shows the result after 2.5 s keeping the game view; failure does the same but closes the
		// game view at once.
		if (StageRunner.Instance.context.goaled) {
			if (data["captured"]) {
				StartCoroutine(PlayCaptureAnimation());
			} else {
				Invoke("ShowResult", 2.5f);
			}
		} else {
			Invoke("ShowResult", 2.5f);
			DismissGameView();
		}
	}

	IEnumerator PlayCaptureAnimation()
	{
		m_gameView.FadeOut(0.3f);
		yield return new WaitForSeconds(0.3f);
		GameCamera.Instance.Disable();
		Player.self.Stop();
		var go = Instantiate(m_captureAnimationPrefab) as GameObject;
		go.GetComponentInChildren<Light>().enabled = false;
		// Parented under StageRunner so it is destroyed together with the stage on Invalidate.
		go.transform.parent = StageRunner.Instance.transform;
		yield return 0;
		m_gameView.FadeIn(0.3f);
		yield return new WaitForSeconds(0.3f);
		yield return new WaitForSeconds(2.5f);
		ShowResult();
	}

	void DismissGameView()
	{
		if (m_gameView) {
			viewManager.Dismiss(m_gameView);
			m_gameView = null;
		}
	}

	void ShowResult()
	{
		var context = StageRunner.Instance.context;
		// With a GameController present, the result goes to its result state; otherwise this scene
		// shows its own result view.
		if (GameController.Instance) {
			Result.lastResult = context.CreateResult();
			GameController.GameOverFlag = !context.goaled;
			GameController.Instance.ChangeState(GameController.STATE.RESULT);
		} else {
			var resultModel = new ResultViewModel(context);
			var resultView = viewManager.Show<ResultView>("ResultView", resultModel);
			resultModel.OnRetry += () => {
				DismissGameView();
				viewManager.Dismiss(resultView);
				// The current stage object is destroyed before a new stage load starts.
				StageRunner.Instance.Invalidate();
				PlayStage();
			};
			resultModel.OnStageSelect += () => {
				DismissGameView();
				viewManager.Dismiss(resultView);
				StageRunner.Instance.Invalidate();
				SelectStage();
			};
		}
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape) && !m_paused) {
			if (StageRunner.Instance == null) return;
			if (StageRunner.Instance.context != null && !StageRunner.Instance.context.finished) {
				// Invoke with zero delay defers Pause, and it only fires while a context exists
				// and is unfinished.
				Invoke("Pause", 0);
			}
		}
	}

	public void Invalidate()
	{
		App.UI.Loading.Close();
		DismissGameView();
		Destroy(this.gameObject);
	}

	public void Abort()
	{
		if (StageRunner.Instance != null) {
			AudioSystem.Instance.StopBGM(1.0f);
			// Finishing the context raises Finish, which OnGameEvent handles when it is still
			// subscribed.
			StageRunner.Instance.context.Finish(true, false);
			DismissGameView();
		}
	}

	public void Retry()
	{
		m_paused = false;
		DismissGameView();
		PlayStage();
	}
}
}
