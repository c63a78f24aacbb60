/*
 * Drives the player character's legacy Animation clips and a skating particle emitter from
 * gameplay calls such as Run, Skate, Jump, Damage, Attack and Die. Each action first passes
 * through ChangeState, which records the request, refuses the change while a lock is held or after
 * Goal, and raises OnChangeState only when the state actually differs. Damage and Attack start a
 * coroutine that, after a delay taken from the clip length, returns the model to its earlier state
 * or to whatever state was requested in the meantime. LateUpdate rescales the running clip from
 * the speed given to SetSpeed and applies the visibility flag every frame.
 */
namespace Runner.InGame.BlockedStages
{
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

public class PlayerModelAnimator : MonoBehaviour
{
	/// <summary>
	/// Indexed by SuperTrickJump with level minus one, clamped to the array bounds, so levels 1 and
	/// 2 both give the first entry and level 9 or higher gives the last.
	/// </summary>
	static readonly string[] s_tricks = new string[]{
		"trickF",
		"trickF",
		"trickE",
		"trickD",
		"trickC",
		"trickB",
		"trickA",
		"trickAA",
		"trickAAA",
	};

	/// <summary>
	/// Played in order by FreeTrick, wrapping back to the first entry after the fourth.
	/// </summary>
	static readonly string[] s_freeTricks = new string[]{
		"trickE",
		"trickC",
		"trickA",
		"trickB",
	};

	[SerializeField] Animation m_animation;
	[SerializeField] UnityEngine.ParticleSystem m_sketingParticle;
	[SerializeField] bool m_visible = true;

	SkinnedMeshRenderer m_renderer;

	/// <summary>
	/// True picks the left-side roll clips and grindRight; false picks the right-side rolls and
	/// grindLeft.
	/// </summary>
	bool m_skateDir = true;

	public event System.Action<State> OnChangeState = delegate {};

	/// <summary>
	/// Written by SetSpeed; LateUpdate turns it into the running clip's playback speed.
	/// </summary>
	[SerializeField] float m_runningAnimationSpeed = 0.0f;
	/// <summary>
	/// While above zero, ChangeState refuses every change; Attack raises it and the restore
	/// coroutine lowers it again.
	/// </summary>
	int m_lockCount;
	State m_state = State.None;
	/// <summary>
	/// Recorded on every ChangeState call, even refused ones, so the restore coroutine can apply
	/// the latest request once a lock ends.
	/// </summary>
	State m_lastRequestedState = State.None;
	/// <summary>
	/// Steps 1, 2, 0 and repeats; TrickJump turns it into clips jump3, jump4, jump2.
	/// </summary>
	int m_trickOffset;
	int m_freeTrickOffset;

	public enum State
	{
		None,
		Running,
		Skating,
		Sliding,
		Jumping,
		Damaging,
		Attacking,
		Dead,
		Goal,
	}

	public State state { get { return m_state; } }

	void Awake()
	{
		// Takes the last skinned renderer found under this object; LateUpdate enables it from
		// m_visible.
		m_renderer = GetComponentsInChildren<SkinnedMeshRenderer>().Last();

		m_animation["rightWheel"].speed = 2.0f;
		m_animation["leftWheel"].speed = 2.0f;
		m_animation["leftSideRightRoll"].speed = 2.0f;
		m_animation["leftSideLeftRoll"].speed = 2.0f;
		m_animation["rightSideRightRoll"].speed = 2.0f;
		m_animation["rightSideLeftRoll"].speed = 2.0f;
		m_animation["attack01"].speed = 2.5f;
	}

	public void SetSpeed(float speed) {
		m_runningAnimationSpeed = speed;
	}

	public void ToggleGroundDirection() {
		m_skateDir = !m_skateDir;
	}

	void PlayModelAnim(string name) { PlayModelAnim(name, 0.0f); }

	/// <summary>
	/// Stopping first rewinds the clip, so a jump restarts from its beginning even when that clip
	/// is already playing.
	/// </summary>
	void PlayJumpAnim(string name, float fade) {
		m_animation.Stop(name);
		PlayModelAnim(name, fade);
	}

	void PlayModelAnim(string name, float fade) {
		m_animation.CrossFade(name, fade);
	}

	public void Run() {
		if (m_state == State.Dead) return;
		if (!ChangeState(State.Running)) return;
		m_sketingParticle.enableEmission = false;
		PlayModelAnim("running", 0.15f);
	}

	public void Skate() {
		if (m_state == State.Dead) return;
		if (!ChangeState(State.Skating)) return;
		m_sketingParticle.enableEmission = true;
		if (!m_skateDir) {
			PlayModelAnim("grindLeft", 0.1f);
		} else {
			PlayModelAnim("grindRight", 0.1f);
		}
	}

	public void Jump(FlickInput.Type input, bool forceFront) {
		if (m_state == State.Dead) return;
		if (!ChangeState(State.Jumping)) return;
		m_sketingParticle.enableEmission = false;

		// A left or right flick during a plain jump plays a wheel clip with no fade; otherwise a
		// roll clip is picked by m_skateDir, and any other input plays the plain jump.
		if (input == FlickInput.Type.Left) {
			if (m_animation.IsPlaying("jump")) {
				PlayJumpAnim("leftWheel", 0.0f);
			} else if (m_skateDir) {
				PlayJumpAnim("leftSideLeftRoll", 0.1f);
			} else {
				PlayJumpAnim("rightSideLeftRoll", 0.1f);
			}
		} else if (input == FlickInput.Type.Right) {
			if (m_animation.IsPlaying("jump")) {
				PlayJumpAnim("rightWheel", 0.0f);
			} else if (m_skateDir) {
				PlayJumpAnim("leftSideRightRoll", 0.1f);
			} else {
				PlayJumpAnim("rightSideRightRoll", 0.1f);
			}
		} else {
			PlayJumpAnim("jump", 0.3f);
		}
	}

	public void DisableSkatingParticle() { m_sketingParticle.enableEmission = false; }

	public void TrickJump() {
		if (!ChangeState(State.Jumping)) return;
		m_trickOffset = (m_trickOffset + 1) % 3;
		m_sketingParticle.enableEmission = false;
		PlayModelAnim("jump" + (m_trickOffset + 2), 0.3f);
	}

	public void SuperTrickJump(int level) {
		if (!ChangeState(State.Jumping)) return;
		m_trickOffset = (m_trickOffset + 1) % 3;
		m_sketingParticle.enableEmission = false;

		// Example: level 3 gives index 2, which is trickE; PlayAfter starts it after a 0.2 s
		// delay.
		StartCoroutine(PlayAfter(s_tricks[Mathf.Clamp(level - 1, 0, s_tricks.Length - 1)]));
	}

	IEnumerator PlayAfter(string name) {
		yield return new WaitForSeconds(0.2f);
		PlayModelAnim(name, 0.12f);
	}

	public void Sliding() {
		if (!ChangeState(State.Sliding)) return;
		m_sketingParticle.enableEmission = false;
		PlayModelAnim("sliding", 0.1f);
	}

	public void Damage() {
		// Captured before ChangeState overwrites m_state, so the restore coroutine can return to
		// it.
		State prev = m_state;
		if (!ChangeState(State.Damaging)) return;
		PlayModelAnim("damage", 0.05f);
		RestoreStateAfterAnimation(State.Damaging, prev, m_animation["damage"].length, false);

		// Plays a clip on this component's own Animation, separate from m_animation; IsDamaging
		// reports whether that one is still playing.
		animation.Play("Damage");
	}

	public bool IsDamaging() { return animation.isPlaying; }

	public void Attack() {
		State prev = m_state;
		if (!ChangeState(State.Attacking)) return;
		PlayModelAnim("attack01", 0.05f);
		// The lock makes ChangeState refuse other requests until the restore coroutine unlocks
		// after 40% of attack01's length.
		LockState();
		RestoreStateAfterAnimation(State.Attacking, prev, m_animation["attack01"].length * 0.4f, true);
	}

	/// <summary>
	/// Plays a roll without going through ChangeState, so the state and particle emission stay as
	/// they are.
	/// </summary>
	public void TrickRight() {
		if (m_skateDir) {
			PlayModelAnim("leftSideRightRoll", 0.1f);
		} else {
			PlayModelAnim("rightSideRightRoll", 0.1f);
		}
	}

	public void TrickLeft() {
		if (m_skateDir) {
			PlayModelAnim("leftSideLeftRoll", 0.1f);
		} else {
			PlayModelAnim("rightSideLeftRoll", 0.1f);
		}
	}

	public void Die() {
		if (!ChangeState(State.Dead)) return;
		StartCoroutine(_Die());
	}

	/// <summary>
	/// Each wait is the clip length minus 0.3 s, so the next 0.3 s crossfade overlaps the tail of
	/// the current clip; the sequence ends on lose02.
	/// </summary>
	IEnumerator _Die() {
		PlayModelAnim("damage", 0.3f);
		yield return new WaitForSeconds(m_animation["damage"].length - 0.3f);
		PlayModelAnim("lose01", 0.3f);
		yield return new WaitForSeconds(m_animation["lose01"].length - 0.3f);
		PlayModelAnim("lose02", 0.3f);
	}

	public void Goal() {
		if (!ChangeState(State.Goal)) return;

		StartCoroutine(_Goal());
	}

	IEnumerator _Goal() {
		PlayModelAnim("win02");
		yield return new WaitForSeconds(m_animation["win02"].length);
		PlayModelAnim("win01");
	}

	void RestoreStateAfterAnimation(State s1, State s2, float duration, bool unlock) {
		StartCoroutine(_RestoreStateAfterAnimation(s1, s2, duration, unlock));
	}

	IEnumerator _RestoreStateAfterAnimation(State requestState, State targetState, float duration, bool unlock) {
		yield return new WaitForSeconds(duration);
		if (unlock) UnlockState();

		// If nothing else was requested during the wait, both values still equal requestState and
		// the earlier state returns; otherwise the last request replays, e.g. a Run refused during
		// the attack lock runs now.
		if (m_state == requestState && m_lastRequestedState == requestState)
			RestoreState(targetState);
		else
			RestoreState(m_lastRequestedState);
	}

	/// <summary>
	/// Only Running, Skating and Sliding are replayed; any other state leaves the model as it is.
	/// </summary>
	void RestoreState(State s) {
		switch (s) {
		case State.Running:
			Run();
			break;
		case State.Skating:
			Skate();
			break;
		case State.Sliding:
			Sliding();
			break;
		}
	}

	void LateUpdate() {
		// Speed maps as 8 / (speed - 4) clamped to 1..2: speed 8 gives 2, 10 gives about 1.33, 12
		// or more gives 1; speed 4 divides to infinity and clamps to 2, and below 4 the result is
		// negative and clamps to 1.
		m_animation["running"].speed = Mathf.Clamp(8.0f / (m_runningAnimationSpeed - 4.0f), 1.0f, 2.0f);
		m_renderer.enabled = m_visible;
	}

	/// <summary>
	/// Returns true whenever the state is now newState, including when it already was, so callers
	/// replay their clip.
	/// </summary>
	bool ChangeState(State newState) {
		m_lastRequestedState = newState;
		if (m_lockCount > 0) return false;
		if (m_state == State.Goal) return false;
		if (m_state != newState) {
			m_state = newState;
			OnChangeState(m_state);
		}
		return true;
	}

	public void FreeTrick() {
		PlayModelAnim(s_freeTricks[m_freeTrickOffset % s_freeTricks.Length], 0.12f);
		m_freeTrickOffset++;
	}

	void LockState() {
		m_lockCount++;
	}

	void UnlockState() {
		m_lockCount--;
	}
}
}
