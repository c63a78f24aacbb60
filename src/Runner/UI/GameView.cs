/*
 * Runs the in-game HUD for a GameViewModel. ShowImpl chooses which labels carry score and time,
 * toggles panels from the model's flags and subscribes to trick and context events, and
 * DismissImpl removes the same handlers, so the two calls must come in pairs. While the model is
 * valid, each Update copies its values into labels, gauges, the counter and the distance and boss
 * views; once it is not, the controls are hidden. Trick events drive the flick input view and a
 * named-trick banner, and score or boss-damage events spawn popup numbers that follow head
 * markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Runner.InGame;
using Runner.InGame.BlockedStages;
using Runner.UI.ViewModels;
using UnityEngine;
using Message;

namespace Runner.UI
{
public class GameView : View<GameViewModel> {
	/// <summary>
	/// Indices passed to PlayTween; ShowTemporary and DismissTemporary play TweenShow and TweenHide
	/// around trick input.
	/// </summary>
	public static readonly int TweenHide = 30;
	public static readonly int TweenShow = 31;
	public static readonly int TweenGreat = 6;
	public static readonly int TweenDismissTrickInput = 25;
	
	[SerializeField]
	UILabel m_secondary;

	[SerializeField]
	UILabel m_coins;

	[SerializeField]
	UILabel m_primary;

	[SerializeField]
	UIWidget m_secondaryLabel;

	[SerializeField]
	UIWidget m_coinsLabel;

	[SerializeField]
	UIWidget m_primaryLabel;

	[SerializeField]
	UILabel m_resultLabel;

	[SerializeField]
	UISprite m_upSignal;

	[SerializeField]
	FlickInputView m_flickInputView;

	[SerializeField]
	UISprite m_trickInputRemainings;

	[SerializeField]
	UISprite m_counterSprite;

	[SerializeField]
	CounterView m_counterView;

	[SerializeField]
	DistanceView m_distanceView;

	[SerializeField]
	BossLifeView m_bossLifeView;

	[SerializeField]
	UISprite[] m_hitPointGauges;

	[SerializeField]
	UILabel m_trickDifficulty;

	[SerializeField]
	UILabel m_trickName1;
	
	[SerializeField]
	UILabel m_trickName2;

	[SerializeField]
	Animation[] m_trickAnimations;

	[SerializeField]
	PopupNumberView m_popupNumberPrefab;

	/// <summary>
	/// Rank text per trick level, read at level minus one and capped at the last entry, so levels 1
	/// and 2 both show F.
	/// </summary>
	static string[] s_difficulties = {
		"F", "F", "E", "D", "C", "B", "A", "AA", "AAA"
	};

	/// <summary>
	/// Read with the same index as s_difficulties, so the two arrays must keep the same length.
	/// </summary>
	static Game_msg[] s_trickNameKeys = {
		Game_msg.TRICK_1,
		Game_msg.TRICK_1,
		Game_msg.TRICK_2,
		Game_msg.TRICK_3,
		Game_msg.TRICK_4,
		Game_msg.TRICK_5,
		Game_msg.TRICK_6,
		Game_msg.TRICK_7,
		Game_msg.TRICK_8
	};

	[SerializeField]
	UISprite m_pauseButton;

	[SerializeField]
	AutoRunnerArrow m_autoRunnerArrow;

	[SerializeField]
	UISprite m_fadeSprite;

	[SerializeField]
	TrickGauge m_trickGauge;

	[SerializeField]
	Transform m_tutorialArrowView;

	[SerializeField]
	UILabel m_tutorialTrickLabel;

	[SerializeField]
	Transform m_tutorialView;

	TrickManager trickManager { get { return TrickManager.GetInstance(); } }

	GameViewModel m_model;

	UILabel coinView {
		get { 
			return m_coins;
		}
	}

	UIWidget coinLabelView {
		get {
			return m_coinsLabel;
		}
	}

	/// <summary>
	/// When shouldShowTimeMainly is set, time takes the primary label and score the secondary,
	/// otherwise the reverse; the next three properties follow the same swap.
	/// </summary>
	UILabel scoreView {
		get {
			return m_model.shouldShowTimeMainly ? m_secondary : m_primary;
		}
	}

	UIWidget scoreLabelView {
		get {
			return m_model.shouldShowTimeMainly ? m_secondaryLabel : m_primaryLabel;
		}
	}

	UILabel timeView {
		get {
			return m_model.shouldShowTimeMainly ? m_primary : m_secondary;
		}
	}

	UIWidget timeLabelView {
		get {
			return m_model.shouldShowTimeMainly ? m_primaryLabel : m_secondaryLabel;
		}
	}

	protected override void ShowImpl(GameViewModel model) {
		m_model = model;

		// These properties read m_model, so it must be assigned first. The caption widgets are
		// then cast to UILabel to set their text, so they must be UILabels.
		scoreView.enabled = scoreLabelView.enabled = model.shouldShowScore;
		timeView.enabled = timeLabelView.enabled = model.shouldShowTime;
		coinView.enabled = coinLabelView.enabled = model.shouldShowCoin;

		(timeLabelView as UILabel).text = "TIME";
		(scoreLabelView as UILabel).text = "TRICK";
		
		// 対戦相手の表示
		if (!model.shouldShowRivalDistance) {
			m_distanceView.HideRival();
		}
		m_distanceView.gameObject.SetActive(model.shouldShowDistanceView);
		m_bossLifeView.gameObject.SetActive(model.shouldShowBossLife);
		
		// DismissImpl removes these handlers; showing twice without a dismiss in between would
		// register each of them twice.
		trickManager.OnStartTrick += ShowTrickInput;
		trickManager.OnNextTrick += NextTrick;
		trickManager.OnFinishTrick += DismissTrickInput;

		m_trickGauge.gameObject.SetActive(model.shouldShowTrickPoint);

		model.context.OnGetScore += ShowTrickPoint;
		model.context.OnBossDamage += ShowBossDamage;
		model.context.OnTutorial += ProcessTutorial;

		// Plays TweenShow, the same tween that brings the HUD back after a trick.
		ShowTemporary();
	}

	void ProcessTutorial(TutorialInvoker invoker) {
		var a = FlickInputView.ToAngle(invoker.direction);
		// Points the arrow opposite the flick angle; for example Up, at -90, gives 90 degrees.
		m_tutorialArrowView.localRotation = Quaternion.AngleAxis(a + 180.0f, Vector3.forward);
		m_tutorialView.gameObject.SetActive(true);
		m_tutorialTrickLabel.enabled = invoker.isTrick;

		// Started by name, so a new tutorial stops the earlier one's timer.
		StopCoroutine("CancelTutorial");
		StartCoroutine("CancelTutorial", invoker.duration);
	}

	/// <summary>
	/// Hides the tutorial after duration seconds, unless a newer tutorial stops this coroutine
	/// first.
	/// </summary>
	IEnumerator CancelTutorial(float duration) {
		yield return new WaitForSeconds(duration);
		m_tutorialView.gameObject.SetActive(false);
	}

	protected override void DismissImpl() {
		trickManager.OnStartTrick -= ShowTrickInput;
		trickManager.OnNextTrick -= NextTrick;
		trickManager.OnFinishTrick -= DismissTrickInput;
		m_model.context.OnGetScore -= ShowTrickPoint;
		m_model.context.OnBossDamage -= ShowBossDamage;
		m_model.context.OnTutorial -= ProcessTutorial;
	}

	void OnPushPause() { m_model.Pause(); }
	void OnPushAttack() { m_model.Attack(); }

	void Start() {
		m_upSignal.enabled = false;
		// The up signal and the counter stay hidden until Update shows them from the model.
		m_counterView.Disable();
	}

	void Update() {
		// Nothing is drawn until ShowImpl has supplied a model.
		if (m_model != null) {
			if (m_model.isValid) {
				scoreView.text = m_model.score;
				coinView.text = m_model.coins;
				timeView.text = m_model.timeRemainings;
				m_upSignal.enabled = m_model.shouldShowUpSignal;

				m_trickInputRemainings.fillAmount = m_model.trickInputRemainings;

				if (m_model.shouldShowCounterView) {
					m_counterView.Enable();
					m_counterView.SetPower(m_model.counterPower);
					// The model gives a viewport point, and the ViewManager camera maps it to
					// world space each frame so the counter keeps up with the scene.
					var viewport = m_model.counterViewPosition;
					var pos = ViewManager.GetInstance().camera.ViewportToWorldPoint(viewport);
					m_counterView.SetPosition(pos);
				} else {
					m_counterView.Disable();
				}

				// The model gives the fraction remaining and the view wants progress, so 0.25
				// remaining becomes 0.75.
				m_distanceView.value = 1.0f - m_model.distanceRemainings;
				m_distanceView.rivalValue = 1.0f - m_model.rivalDistanceRemainings;
				m_bossLifeView.SetValue(m_model.bossLife);
				m_trickGauge.value = m_model.trickPoint;

				UpdateLife();
				UpdateAutoRunner();
			} else {
				InvalidateView();
			}
		}
	}

	void InvalidateView() {
		// The pause button's active state records whether the hiding has already run, so it
		// happens only once.
		if (m_pauseButton.gameObject.active) {
			NGUITools.SetActive(m_pauseButton.gameObject, false);
			NGUITools.SetActive(m_distanceView.gameObject, false);
			foreach (var s in m_hitPointGauges) {
				NGUITools.SetActive(s.gameObject, false);
			}
			NGUITools.SetActive(m_bossLifeView.gameObject, false);
		}
	}

	void UpdateAutoRunner() {
		if (m_model.shouldShowWanted) {
			NGUITools.SetActive(m_autoRunnerArrow.gameObject, true);
			var viewport = m_model.wantedPosition;
			var pos = ViewManager.GetInstance().camera.ViewportToWorldPoint(viewport);
			m_autoRunnerArrow.SetPosition(pos);
		} else {
			NGUITools.SetActive(m_autoRunnerArrow.gameObject, false);
		}
	}

	void UpdateLife() {
		for (int i = 0; i < m_hitPointGauges.Length; ++i) {
			// Shows the first playersLife gauges and hides the rest; for example a life of 2 with
			// 3 gauges shows two.
			if (i < m_model.playersLife) {
				m_hitPointGauges[i].enabled = true;
			} else {
				m_hitPointGauges[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// On trick start the HUD is tweened away and the command arrows appear.
	/// </summary>
	public void ShowTrickInput(FlickInput.Type[] commands) {
		DismissTemporary();
		m_flickInputView.Show(commands);
	}

	public void NextTrick() {
		m_flickInputView.Next();
		UpdateTrickInput();
	}

	void UpdateTrickInput() {
	}

	/// <summary>
	/// A level of 0 or below brings the HUD straight back. Otherwise the banner is filled in, the
	/// trick animations start after 0.2 s and the HUD returns after 2 s.
	/// </summary>
	public void DismissTrickInput(int level) {
		m_flickInputView.Dismiss();
		if (level > 0) {
			// For example level 3 gives index 2, rank E, and any level from 9 up uses the last
			// entry, AAA.
			var difficultyLevel = Mathf.Min(s_difficulties.Length - 1, level - 1);
			var trickName = GetMsg(s_trickNameKeys[difficultyLevel]);
			// Splits at the first space only, so "A B C" puts "A" on the first label and "B C" on
			// the second; a name without a space clears the second label.
			var names = trickName.Split(new char[] { ' ' }, 2);
			m_trickName1.text = names[0];
			if (names.Length > 1) {
				m_trickName2.text = names[1];
			} else {
				m_trickName2.text = string.Empty;
			}
			m_trickDifficulty.text = s_difficulties[difficultyLevel];
			PlayTween(TweenDismissTrickInput);
			// Invoke finds the method by its name string, so renaming PlayTrickAnimation or
			// ShowTemporary would quietly stop these delayed calls.
			Invoke("PlayTrickAnimation", 0.2f);

			Invoke("ShowTemporary", 2.0f);
		} else {
			ShowTemporary();
		}
	}

	void PlayTrickAnimation() {
		foreach (var a in m_trickAnimations) {
			a.Play();
		}
	}

	void Attack() {
		m_counterView.Attack();
	}

	void ShowTemporary() {
		PlayTween(TweenShow);
	}

	void DismissTemporary() {
		PlayTween(TweenHide);
	}

	void ShowTrickPoint(int points) {
		var view = ShowPopupNumber(points, Color.yellow);
		// SendMessage calls the popup's Follow method by name and passes the player head marker's
		// transform.
		view.SendMessage("Follow", Marker.Find("PLAYER_HEAD").transform);
	}

	void ShowBossDamage(int points) {
		var view = ShowPopupNumber(points, Color.red);
		view.SendMessage("Follow", Marker.Find("BOSS_HEAD").transform);

		if (points > 180) {
			PlayTween(TweenGreat);
		}
	}

	PopupNumberView ShowPopupNumber(int points, Color c) {
		// Each popup is a new instance placed under this view at its local origin with unit scale.
		var view = GameObject.Instantiate(m_popupNumberPrefab) as PopupNumberView;
		view.transform.parent = transform;
		view.transform.localPosition = Vector3.zero;
		view.transform.localScale = Vector3.one;
		view.Play(points, c);
		return view;
	}

	public void FadeOut(float duration) {
		m_fadeSprite.enabled = true;
		// Enables the fade sprite, then raises its alpha from 0 to 1 over duration seconds.
		StartCoroutine(Tween.ValueTo(0.0f, 1.0f, duration, x => {
			m_fadeSprite.alpha = x;
		}));
	}

	public void FadeIn(float duration) {
		StartCoroutine(Tween.ValueTo(1.0f, 0.0f, duration, x => {
			// The sprite is switched off only when the tween hands back exactly 0.
			if (x == 0.0f) {
				m_fadeSprite.enabled = false;
			}
			m_fadeSprite.alpha = x;
		}));
	}
}
} // namespace
