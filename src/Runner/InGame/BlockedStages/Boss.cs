/*
 * Runs a boss on a LaneRunner that keeps a target gap to the player by resetting its speed every
 * frame. BossProcess loops through random attacks drawn from a pool that grows as life falls, then
 * fires an akican shot that the player can counter and waits until it is gone. Damage lowers life
 * and reports the hit on a 1000-point scale. It then either ends the fight, or stops the loop,
 * pushes the boss back, reels it in and restarts the loop. Awake registers the boss as currentBoss
 * and must run before the loop's first attack.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using Runner.InGame.Weapons;

namespace Runner.InGame.BlockedStages
{
	public class Boss : SingletonBehaviour<Boss>
	{
		/// <summary>
		/// s_defaultDistance is the normal target gap and also the jump argument. s_damageDistance
		/// is the gap the boss is pushed out to after a hit.
		/// </summary>
		const float s_defaultDistance = 10f;
		const float s_damageDistance = 50f;

		/// <summary>
		/// Life 5 maps to 1000 shown points, so one unit of life is 200 points.
		/// </summary>
		public static readonly float MaxLife = 5f;
		public static readonly int MaxLifeHumanReadable = 1000;

		[SerializeField] LaneRocket m_laneRocketPrefab = null;
		[SerializeField] LaneRocket m_verticalRocketPrefab = null;
		[SerializeField] LaneRocket m_horizontalRocketPrefab = null;
		[SerializeField] FreeRocket m_akicanPrefab = null;
		[SerializeField] Transform m_rotation = null;

		FreeRocket m_currentAkican = null;

		float m_speed;

		float m_life = MaxLife;
		public float life {
			get { return m_life; }
			set { m_life = value; }
		}

		/// <summary>
		/// This is the live target gap read by AdjustDistance; PrepareForAttack tweens it.
		/// </summary>
		float m_distance = s_defaultDistance;
		LaneRunner runner { get { return GetComponent<LaneRunner>(); }}
		
		public float counterPower { get; private set; }
		public static Boss currentBoss { get; private set; }
		
		void Awake()
		{
			currentBoss = this;

			InitActions();

			m_animator = GetComponentInChildren<PlayerModelAnimator>();
			m_animator.Run();
		
			StartCoroutine(BossProcess());
		}

		protected int currentLevel {
			// Turns remaining life into a pool index from 0 to 4. Life 5 gives 4 - 5 = -1, clamped
			// to 0. Life 3.5 gives 4 - 3 = 1. Life 0.5 gives level 4. The result indexes
			// m_bossActions, m_speeds and m_durations, each of which has five entries.
			get { return (int)Mathf.Clamp(4f-Mathf.Floor(m_life), 0f, 4f); }
		}

		List<List<Func<IEnumerator>>> m_bossActions;

		IEnumerator BossProcess()
		{
			yield return new WaitForSeconds(2f);
			while (true) {
				// The bound is redrawn from 5 to 8 on every check, so the run ends as soon as i
				// reaches a freshly drawn bound.
				for (int i = 0; i < UnityEngine.Random.Range(5, 9); i++) {
					var ret = m_bossActions[currentLevel].GetRandom();
					yield return StartCoroutine(ret());
					// The pause follows the attack's completion and uses the level current at that
					// moment.
					yield return new WaitForSeconds(m_durations[currentLevel]);
				}

				yield return StartCoroutine(WithChangeLane(AttackByAkican)());
				yield return StartCoroutine(WaitForAkicanDelete());

				yield return new WaitForSeconds(0.3f);
			}
		}

		float[] m_speeds;
		float[] m_durations;

		void InitActions()
		{
			// Both arrays are indexed by level: higher levels give faster rockets and shorter
			// pauses between attacks.
			m_speeds = new float[]{.8f, .83f, .86f, .9f, .92f};
			m_durations = new float[]{1f, .8f, .6f, .5f, 0.4f};

			// Each level's pool repeats the previous level's entries and adds one more: the lane
			// rocket at level 1, then JumpAttack1, JumpAttack2 and JumpAttack3.
			m_bossActions = new List<List<Func<IEnumerator>>> {
				new List<Func<IEnumerator>> {
					AttackByHorizontalRocket,
					WithChangeLane(AttackByVerticalRocket)
				},
				new List<Func<IEnumerator>> {
					AttackByHorizontalRocket,
					WithChangeLane(AttackByLaneRocket),
					WithChangeLane(AttackByVerticalRocket),
				},
				new List<Func<IEnumerator>> {
					JumpAttack1,
					AttackByHorizontalRocket,
					WithChangeLane(AttackByLaneRocket),
					WithChangeLane(AttackByVerticalRocket),
				},
				new List<Func<IEnumerator>> {
					JumpAttack1,
					JumpAttack2,
					AttackByHorizontalRocket,
					WithChangeLane(AttackByLaneRocket),
					WithChangeLane(AttackByVerticalRocket),
				},
				new List<Func<IEnumerator>> {
					JumpAttack1,
					JumpAttack2,
					JumpAttack3,
					AttackByHorizontalRocket,
					WithChangeLane(AttackByLaneRocket),
					WithChangeLane(AttackByVerticalRocket),
				},
			};
		}

		/// <summary>
		/// Corrects speed by the gap error. With a target of 10 and an actual gap of 7, speed
		/// becomes the player's speed minus 3; at a gap of 13 it becomes the player's speed plus 3.
		/// The gap is the full 3D distance, so lateral offset counts as well.
		/// </summary>
		void AdjustDistance()
		{
			var defaultDistance = m_distance;
			var nowDistance = (Player.self.transform.position - transform.position).magnitude;
			var sub = Mathf.Abs(nowDistance - defaultDistance);
			if (nowDistance < defaultDistance) {
				m_speed = Player.self.speed - sub;
			} else {
				m_speed = Player.self.speed + sub;
			}
		}

		void Update()
		{
			AdjustDistance();

			runner.speed = m_speed;
		}

		
		IEnumerator Idle()
		{
			yield return new WaitForSeconds(1f);
		}

		Func<IEnumerator> WithChangeLane(Func<IEnumerator> func)
		{
			return () => _WithChangeLane(func);
		}

		/// <summary>
		/// If the player is more than 0.2 away in x, the boss flicks one lane toward them, waits
		/// 0.3 s, attacks, then flicks the mirrored direction and waits again to return. It moves
		/// only a single lane, however far off the player is.
		/// </summary>
		IEnumerator _WithChangeLane(Func<IEnumerator> func)
		{
			var input = FlickInput.Type.None;
			var sub = Player.self.transform.position.x - transform.position.x;
			if (Mathf.Abs(sub) > 0.2f) {
				if (sub < 0f) {
					input = FlickInput.Type.Left;
				} else {
					input = FlickInput.Type.Right;
				}
			}
			if (input != FlickInput.Type.None) {
				runner.OnInput(input);
				yield return new WaitForSeconds(0.3f);
			}
			
			yield return StartCoroutine(func());
			
			if (input != FlickInput.Type.None) {
				runner.OnInput(input.HFlip());
				yield return new WaitForSeconds(0.3f);
			}
		}

		IEnumerator AttackByLaneRocket()
		{
			Rotate();
			var rocket = Instantiate(m_laneRocketPrefab) as LaneRocket;
			rocket.transform.parent = transform.parent;
			rocket.Init(runner, 0);
			rocket.speed *= m_speeds[currentLevel];
			// The attack ends after one frame; the rocket then moves on its own.
			yield return 0;
		}

		IEnumerator AttackByVerticalRocket()
		{
			return AttackByVerticalRocket(0f);
		}
		
		IEnumerator AttackByVerticalRocket(float offset)
		{
			Rotate();
			var rocket = Instantiate(m_verticalRocketPrefab) as LaneRocket;
			rocket.transform.parent = transform.parent;
			rocket.Init(runner, 0);
			rocket.speed *= m_speeds[currentLevel];
			// Only the sign of offset matters: the rocket is flicked one lane right or left.
			if (offset != 0f) {
				rocket.runner.OnInput(offset > 0f ? FlickInput.Type.Right : FlickInput.Type.Left);
			}
			yield return 0;
		}

		IEnumerator AttackByHorizontalRocket()
		{
			return AttackByHorizontalRocket(0f);
		}

		IEnumerator AttackByHorizontalRocket(float pos)
		{
			Rotate();
			var rocket = Instantiate(m_horizontalRocketPrefab) as LaneRocket;
			rocket.transform.parent = transform.parent;
			// pos goes to Init unchanged; the jump attacks pass the same values they wait for in
			// WaitForVerticalUp.
			rocket.Init(runner, pos);
			rocket.speed *= m_speeds[currentLevel];
			yield return 0;
		}

		IEnumerator JumpAttack1()
		{
			runner.Jump(s_defaultDistance);
			yield return runner.WaitForVerticalUp(0.8f);
			// Started without yield, so the rocket fires while the jump continues.
			StartCoroutine(AttackByHorizontalRocket(0.8f));
			yield return runner.WaitForVerticalDown();
		}

		IEnumerator JumpAttack2()
		{
			StartCoroutine(AttackByHorizontalRocket(0f));
			runner.Jump(s_defaultDistance);
			yield return runner.WaitForVerticalUp(0.8f);
			StartCoroutine(AttackByHorizontalRocket(0.8f));
			yield return runner.WaitForVerticalDown();
		}

		IEnumerator JumpAttack3()
		{
			runner.Jump(s_defaultDistance);
			yield return runner.WaitForVerticalUp(1.4f);
			StartCoroutine(AttackByHorizontalRocket(0.8f));
			StartCoroutine(AttackByHorizontalRocket(1.4f));
			// Fires three horizontal rockets at rising values plus one vertical rocket shifted a
			// lane to each side.
			StartCoroutine(AttackByHorizontalRocket(2.0f));
			StartCoroutine(AttackByVerticalRocket(1f));
			StartCoroutine(AttackByVerticalRocket(-1f));
			yield return runner.WaitForVerticalDown();
		}

		IEnumerator AttackByAkican()
		{
			Rotate();
			var rocket = Instantiate(m_akicanPrefab) as FreeRocket;
			rocket.transform.parent = transform.parent;
			// The fourth power of the speed factor stretches flight time. At level 0, 0.8^4 ≈ 0.41
			// gives a duration of about 2.44 s; at level 4, 0.92^4 ≈ 0.72 gives about 1.40 s.
			var speed = Mathf.Pow(m_speeds[currentLevel], 4f);
			var duration = 1f * (1f/speed);
			rocket.Init(transform, Player.self.transform, duration);
			StartCoroutine(Indicate(rocket.transform, duration));
			// Kept so WaitForAkicanDelete can hold the loop until this rocket is destroyed.
			m_currentAkican = rocket;
			
			yield return new WaitForSeconds(.5f);
		}

		/// <summary>
		/// At 10% of the flight it emits Counterable with the rocket and ramps counterPower over
		/// the next 70%, then emits Counterable with no argument. For a 2.44 s flight the window
		/// opens at about 0.24 s and lasts about 1.71 s.
		/// </summary>
		IEnumerator Indicate(Transform t, float duration)
		{
			yield return new WaitForSeconds(duration*.1f);
			GameEventManager.Emit(GameEvent.Counterable, t);
			StartCoroutine(SetPower(duration*.7f));
			yield return new WaitForSeconds(duration*.7f);
			GameEventManager.Emit(GameEvent.Counterable);
		}

		IEnumerator SetPower(float duration)
		{
			// Squaring the value makes counterPower rise slowly from 0 to 1 and fall back, peaking
			// at the middle of the window.
			yield return StartCoroutine(Tween.ValueTo(0f, 1f, duration/2f, (x) => {
				counterPower = x * x;    
			}));
			yield return StartCoroutine(Tween.ValueTo(1f, 0f, duration/2f, (x) => {
				counterPower = x * x;    
			}));
		}

		void Rotate()
		{
			SingletonBehaviour<AudioSystem>.GetInstance().PlaySE("ENEMY_ATTACK");
			m_rotation.animation.Play("Roll");
		}

		/// <summary>
		/// When a hit overshoots, the reported damage is cut to the life that was left: with life
		/// 0.5 and power 1, life becomes -0.5 and power 0.5, which is reported as 100.
		/// </summary>
		void Damage(float power)
		{
			m_life -= power;
			if (m_life < 0f) {
				power += m_life;
			}
			GameEventManager.Emit(GameEvent.AttackBoss, ToHumanReadable(power));

			m_animator.Damage();

			if (m_life <= 0f) {
				SingletonBehaviour<AudioSystem>.GetInstance().PlaySE("KO");
				GameEventManager.Emit(GameEvent.DefeatBoss);
				// Halts BossProcess and any Indicate or SetPower still running on this component.
				StopAllCoroutines();
				Erase();
				runner.running = false;
			} else {
				SingletonBehaviour<AudioSystem>.GetInstance().PlaySE("DAMAGE");
				StopAllCoroutines();
				StartCoroutine(PrepareForAttack());
				GetComponent<CameraRigCollection>().UseRandom();
			}
		}

		int ToHumanReadable(float damage)
		{
			// For example, 0.5 damage gives 0.5 / 5 * 1000 = 100.
			return (int)(damage/MaxLife*MaxLifeHumanReadable);
		}

		public void Erase()
		{
			// Invoke finds the method by its string name, so renaming _Erase stops this call from
			// reaching it.
			Invoke("_Erase", .5f);
		}

		void _Erase()
		{
			gameObject.SetActive(false);
		}
		
		IEnumerator PrepareForAttack()
		{
			// The target gap goes out to 50 in 0.3 s and back to 10 in 1.3 s, and AdjustDistance
			// turns this into speed changes. The attack loop restarts afterwards, starting with
			// its own 2 s wait.
			yield return StartCoroutine(Tween.ValueTo(s_defaultDistance, s_damageDistance, 0.3f, (x) => {
				m_distance = x;     
			}));
			yield return StartCoroutine(Tween.ValueTo(s_damageDistance, s_defaultDistance, 1.3f, (x) => {
				m_distance = x;     
			}));
			StartCoroutine(BossProcess());
		}

		IEnumerator WaitForAkicanDelete()
		{
			// A destroyed Unity object tests as false, which ends the wait.
			while(m_currentAkican) {
				yield return 0;
			}
		}

		/// <summary>
		/// Only the coroutines stop; Update keeps matching speed to the player.
		/// </summary>
		public void Stop()
		{
			StopAllCoroutines();
		}

		PlayerModelAnimator m_animator;
	}
}
