/*
 * Singleton player that turns flick input into lane running, jumps, slides and tricks, and tracks
 * speed, life, boost and trick points. Each Update accelerates on grounded lanes, clamps speed,
 * ages the boost, and passes the speed to the animator and LaneRunner. It then checks for a fall.
 * Landing in OnGround resets the jump count, picks the run or skate animation, and completes a
 * pending super trick, which starts a boost. Goal, death and time-up set flags that block input
 * and zero or wind down speed. Game events are both emitted and received through GameEventManager.
 */
using UnityEngine;
using System.Collections;

namespace Runner.InGame.BlockedStages
{
		public class Player : SingletonBehaviour<Player>
		{
				/// <summary>
				/// Update keeps m_speed between minSpeed and maxSpeed. The boost is added on top,
				/// so speed can reach 12 + 10 = 22.
				/// </summary>
				public const float minSpeed = 5.0f;
				public const float baseSpeed = 8.0f;
				public const float maxSpeed = 12.0f;
				public const float boostSpeed = 10.0f;

				[SerializeField]
				Transform m_characterModel;
				public Transform characterModel {
						get { return m_characterModel; }
				}

				[SerializeField]
				PlayerModelAnimator m_animator;

				[SerializeField]
				Transform m_rotation;

				[SerializeField]
				OuterShadow m_outerShadow;

				[SerializeField]
				Material[] m_normalMaterials;

				[SerializeField]
				Material[] m_poweredMaterials;

				[SerializeField]
				AfterImage2 m_afterImage;

				[SerializeField]
				BoneParticle m_boneParticle;

				[SerializeField]
				GameObject m_coinEffectPrefab;

				[SerializeField]
				GameObject m_barrier;

				[SerializeField]
				AfterImage m_trickAfterImage;

				SkinnedMeshRenderer m_renderer;
				LaneBase m_currentLane;

				/// <summary>
				/// Jumps since the last landing. A value of 2 means the double jump is used.
				/// </summary>
				int m_jumpCount = 0;
				bool m_sliding = false;
				bool m_grounded = false;
				/// <summary>
				/// Each unguarded, non-heavy hit removes one life; reaching zero calls Die.
				/// </summary>
				int m_life = 3;
				bool m_permitLaneChange = true;
				float m_speed = baseSpeed;
				float m_trickPoint = 0.0f;
				float m_boostDuration = 0.0f;
				bool m_guard = false;
				bool m_superTricking = false;

				bool m_goaled = false;
				float m_goaledAt = 0.0f;
				bool m_dead = false;

				bool m_permitFreeTrick = false;
				float m_lastFreeTrick = 0.0f;
				int m_freeTrickCombo = 0;

				public bool grounded{ get { return m_grounded; } }

				public bool dead{ get { return m_dead; } }

				public int life{ get { return m_life; } }

				public bool permitLaneChange {
						get { return m_permitLaneChange; }
						set { m_permitLaneChange = value; }
				}

				protected TrickManager trickManager {
						get { return TrickManager.GetInstance(); }
				}

				new public static Player self{
						get { return SingletonBehaviour<Player>.GetInstance(); }
				}

				/// <summary>
				/// boostSpeed × sin(π/2 × clamped duration). The full 10 is applied while a second
				/// or more remains, then it eases to zero. For example, 0.5 s left gives 10 ×
				/// sin(π/4) ≈ 7.07.
				/// </summary>
				protected float boost {
						get {
								if (m_boostDuration > 0)
										return boostSpeed * Mathf.Sin(Mathf.PI * 0.5f * (Mathf.Clamp(m_boostDuration, 0, 1) / 1));

								return 0.0f;//boost speed
						}
				}

				public float trickPoint {
						get { return m_trickPoint; }
						private set {
								var lastTrickPoint = m_trickPoint;

								// The events fire only when the value crosses exactly 1.0.
								// AddTrickPoint caps at 1, so filling the gauge lands on that
								// exact value.
								if (lastTrickPoint == 1.0f && value != 1.0f) {
										GameEventManager.Emit (GameEvent.SuperTrickDisabled);
								} else if (lastTrickPoint != 1.0f && value == 1.0f) {
										GameEventManager.Emit (GameEvent.SuperTrickEnabled);
								}

								m_trickPoint = value;
						}
				}

				public bool boosting {
						get { return m_boostDuration > 0; }
				}

				public float speed {
						get {
								if (m_goaled) {
										// After the goal, speed falls linearly from 5/3 × 4 ≈ 6.67
										// to zero over five seconds from m_goaledAt.
										return Mathf.Clamp (m_goaledAt + 5.0f - Time.time, 0.0f, 5.0f) / 3.0f * 4.0f;
								}

								if (m_dead) {
										return 0;
								}

								return m_speed + boost;
						}
				}

				public bool isJumping {
						get { return m_jumpCount > 0; }
				}

				public LaneRunner runner {
						get { return GetComponent<LaneRunner> (); }
				}

				HorizontalTrick horizontalTrick {
						get { return GetComponent<HorizontalTrick> (); }
				}

				public bool hasEnoughTrickPoint {
					get{ return m_trickPoint >= 1; }
				}

				public bool isReadyForTrick {
						// Requires that LaneRunner is ready, no trick is running, and the gauge is
						// full.
						get { return runner.isReadyForTrick && !trickManager.tricking && hasEnoughTrickPoint; }
				}

				void Awake ()
				{
						GetComponent<FlickInput> ().OnInput += OnInput;
						m_renderer = GetComponentInChildren<SkinnedMeshRenderer> ();

						m_animator.OnChangeState += OnChangeAnimationState;
				}

				void Start()
				{
					GameEventManager.OnEvent += OnEvent;
				}

				void OnEvent(GameEvent evt, object param)
				{
					if(evt == GameEvent.Goal)
					{
						m_goaled = true;
					}
				}

				/// <summary>
				/// Keeps the looped sounds in step with the animation: roller sound while running,
				/// grind while skating, neither otherwise.
				/// </summary>
				void OnChangeAnimationState(PlayerModelAnimator.State state)
				{
					if(state == PlayerModelAnimator.State.Running)
					{
						AudioSystem.GetInstance().StopSE("GRIND");
						AudioSystem.GetInstance().PlaySE("ROLLER_B", true);
					}
					else if(state == PlayerModelAnimator.State.Skating)
					{
						AudioSystem.GetInstance().PlaySE("GRIND", true);
						AudioSystem.GetInstance().StopSE("ROLLER_B");
					}
					else
					{
						AudioSystem.GetInstance().StopSE("GRIND");
						AudioSystem.GetInstance().StopSE("ROLLER_B");
					}
				}

				public void Guard()
				{
						m_guard = true;
						// Unguard does not clear dontFall; EndBoost clears it separately.
						runner.dontFall = true;
				}

				public void Unguard()
				{
						m_guard = false;
				}

				public void StartRunning()
				{
						GetComponent<LaneRunner>().running = true;
				}

				/// <summary>
				/// Sets speed to max, and extends the boost only when the new duration is longer
				/// than what remains. The player is guarded and cannot fall until EndBoost.
				/// </summary>
				public void Boost(float duration)
				{
						m_speed = Player.maxSpeed;

						AudioSystem.GetInstance().PlaySE("ACCEL");
						GameEventManager.Emit(GameEvent.StartBoost);

						m_boostDuration = Mathf.Max (m_boostDuration, duration);
						
						Guard();
						// Stopping first restarts the barrier animation from its beginning even if
						// it is already playing.
						m_barrier.animation.Stop();
						m_barrier.animation.Play();

						m_afterImage.SetTransform(m_animator.transform);
						m_afterImage.CaptureMesh();

						m_boneParticle.emission = true;

						runner.dontFall = true;
				}

				void EndBoost()
				{
						runner.dontFall = false;

						m_boneParticle.emission = false;
						Unguard();
						GameEventManager.Emit(GameEvent.EndBoost);
				}

				public void AddSpeed(float speed)
				{
						m_speed += speed;
				}

				public void AddTrickPoint(float value)
				{
						// Capped at 1, so points added to a full gauge are lost.
						trickPoint = Mathf.Min(1.0f, trickPoint + value);
				}

				void Update()
				{
						// Grounded on a skating lane, speed climbs 1.775 per second up to
						// maxSpeed. On a running lane it climbs 1.2 per second, but only while
						// below baseSpeed.
						if(m_currentLane != null && m_currentLane.skating && runner.grounded) 
						{
								m_speed += Time.deltaTime * 1.775f;

						} else if (m_currentLane != null && !m_currentLane.skating && runner.grounded && m_speed < baseSpeed){
								m_speed += Time.deltaTime * 1.2f;
						}

						m_speed = Mathf.Clamp(m_speed, minSpeed, Player.maxSpeed);

						m_animator.SetSpeed(speed);
						// The animator gets speed before the boost is aged this frame; the runner
						// gets it after.
						UpdateBoost();

						runner.speed = speed;

						CheckFall();
				}

				void CheckFall()
				{
						// The m_dead check keeps the fall sound and the Die event from repeating
						// every frame after a fall.
						if (!m_dead && runner.fallen)
						{
								AudioSystem.GetInstance().PlaySE("FALL");
								StopLoopedSE();

								m_dead = true;
								GameEventManager.Emit(GameEvent.Die);
						}
				}

				void UpdateBoost()
				{
						var lastBoosted = m_boostDuration;
						m_boostDuration -= Time.deltaTime;

						// EndBoost runs only on the frame the duration crosses from positive to
						// zero or below. Later frames keep lowering it without effect.
						if(m_boostDuration <= 0 && lastBoosted > 0)
						{
								EndBoost();
						}
				}

				void OnGround(LaneBase lane)
				{
						// The Ground event, landing sound and free-trick permit happen only on the
						// first contact after being airborne. The rest runs on every call.
						if(!m_grounded)
						{
								GameEventManager.Emit(GameEvent.Ground);

								if(lane.skating)
								{
										AudioSystem.GetInstance().PlayGroundSound(1.0f);
								}
								else
								{
										m_animator.ToggleGroundDirection();
										AudioSystem.GetInstance().PlayRoadGroundSound(1.0f);
								}

								m_permitFreeTrick = true;
						}
						m_grounded = true;
						m_jumpCount = 0;
						runner.permitJump = true;
						m_currentLane = lane;

						if (lane.type == LaneBase.Type.Running)
						{
								// Run is skipped while sliding so the slide animation is not cut
								// short.
								if (!m_sliding)
										m_animator.Run ();
						}
						else
						{
								m_animator.Skate ();
						}

						// A super trick completes on landing, which grants a 2.5 s boost.
						if(m_superTricking)
						{
								OnCompleteSuperTrick();
								m_superTricking = false;
						}
				}

				void OnCompleteSuperTrick()
				{
						trickManager.CompleteSuperTrick();

						m_trickAfterImage.enableEffect = false;

						Boost(2.5f);
				}

				void OnTurn(LaneBase lane)
				{
				}

				void OnJump(FlickInput.Type input)
				{
						m_grounded = false;
						AudioSystem.GetInstance().PlayJumpSound();
						m_sliding = false;

						m_jumpCount++;
						// Jumping stays permitted after the first jump and is refused after the
						// second, allowing one double jump.
						runner.permitJump = m_jumpCount < 2;
						m_currentLane = null;

						if(m_jumpCount > 1) m_animator.Jump(input, true);
						else m_animator.Jump(input, false);
				}

				void WeakFreeTrick()
				{
						m_animator.FreeTrick();
				}

				void FreeTrick()
				{
						if(m_permitFreeTrick)
						{
								// The combo resets after more than 1.5 s. Free tricks 1.0 s apart
								// count 1, 2, 3. m_permitFreeTrick allows one free trick per
								// airtime, re-armed on landing.
								if(Time.time - m_lastFreeTrick > 1.5f)
								{
										m_freeTrickCombo = 0;
								}

								m_freeTrickCombo++;
								GameEventManager.Emit(GameEvent.FreeTrick, m_freeTrickCombo);

								m_animator.FreeTrick();
								m_lastFreeTrick = Time.time;

								m_permitFreeTrick = false;
						}	
				}

				void OnInput(FlickInput.Type input)
				{
					// Input is dropped after goal or death or during a super trick. An active
					// trick, then a horizontal trick, may consume it. Down slides on a running
					// lane or free-tricks in the air. Up in the air is forwarded only before the
					// double jump. Anything else goes to the runner, with horizontal flicks only
					// when lane changes are permitted.
					if(m_goaled) return;
					if(m_dead) return;
					if(m_superTricking) return;

					if(trickManager.tricking)
					{
						trickManager.Input(input);
						return;
					}

					if(horizontalTrick.OnInput(input)) return;

					if(input == FlickInput.Type.Down && m_currentLane != null && m_currentLane.type == LaneBase.Type.Running)
					{
							// Stopping first restarts the slide instead of running two at once.
							StopCoroutine("Sliding");
							StartCoroutine("Sliding");
					} else if(input == FlickInput.Type.Down && isJumping)
					{
							FreeTrick();	
					} else if (input == FlickInput.Type.Up && isJumping)
					{
							if(m_jumpCount < 2)
							{
								runner.OnInput(input);
							}
					}
					else if (m_permitLaneChange || !input.IsHorizontal())
					{
						runner.OnInput(input);
					}
				}

				public void StartTrickInput()
				{
						Jump(RunnerConstants.TrickJump);
						// A count of 2 blocks further jumps. StartTrick and FinishTrick fire at
						// the input window's start and end offsets.
						m_jumpCount = 2;
						runner.permitJump = false;

						Invoke("StartTrick", RunnerConstants.TrickJumpStartInputTime);
						Invoke("FinishTrick", RunnerConstants.TrickJumpEndInputTime);

						AudioSystem.GetInstance().DiscardFlickSound();
				}

				public void StartTrick()
				{
						GameEventManager.Emit(GameEvent.StartSuperTrick, RunnerConstants.TrickJumpEndInputTime - RunnerConstants.TrickJumpStartInputTime);
						// Spends the full gauge, which makes the setter emit SuperTrickDisabled.
						trickPoint -= 1;
				}

				void FinishTrick()
				{
						GameEventManager.Emit(GameEvent.FinishTrickInput);
				}

				IEnumerator Sliding()
				{
						m_sliding = true;

						AudioSystem.GetInstance().PlaySE("SLIDING");

						m_animator.Sliding();
						yield return 0;

						// The slide lasts one second via the tween. Afterwards the player runs
						// again only if still on a running lane.
						yield return StartCoroutine(Tween.ValueTo(0.0f, 1.0f, 1.0f, delegate(float x){
							if(m_animator.state != PlayerModelAnimator.State.Sliding)
							{
								AudioSystem.GetInstance().StopSE("GRIND");
							}
						}));
						
						if (m_currentLane != null && m_currentLane.type == LaneBase.Type.Running)
						{
								m_animator.Run();
						}

						AudioSystem.GetInstance().StopSE("GRIND");
						m_sliding = false;
						yield return null;
				}

				void OnGetStageGimmick(RaycastHit hit)
				{
						var gimmick = hit.transform.GetComponentUpwards<StageGimmick>();

						// Every StageGimmick on the object found from the hit transform receives
						// the player and the hit.
						foreach(var comp in gimmick.GetComponents<StageGimmick>())
						{
								comp.Invoke(this, hit);
						}
				}

				void StopLoopedSE()
				{
						// Skipped when AudioSystem.GetInstance() evaluates false.
						if(AudioSystem.GetInstance())
						{
								AudioSystem.GetInstance().StopSE("GRIND");
								AudioSystem.GetInstance().StopSE("ROLLER_B");
						}
				}

				public void Goal()
				{
						StopLoopedSE();

						m_goaled = true;
						// Starts the five-second wind-down that speed reads.
						m_goaledAt = Time.time;
						m_animator.Goal();
				}

				void Damage()
				{
						// Ignored while the damage animation plays or while guarded, as during a
						// boost.
						if(m_animator.IsDamaging() || m_guard) return;

						AudioSystem.GetInstance().PlaySE("HIT");

						m_life--;
						if(m_life > 0)
						{
								// A survived hit drops speed to the minimum of 5.
								m_speed = minSpeed;
								GameCamera.GetInstance().Damage();
								m_animator.Damage();
						}
						else
						{
								Die();
						}
				}

				public void Die()
				{
						m_animator.DisableSkatingParticle();

						StopLoopedSE();

						m_dead = true;

						GameCamera.GetInstance().Damage();
						DieAnim();

						GameEventManager.Emit(GameEvent.Die);
				}

				public void TimeUp()
				{
						// Unlike Die, this marks death and animates but emits no Die event.
						m_dead = true;
						DieAnim();
				}

				public void DieAnim()
				{
						m_animator.Die();
						GameCamera.GetInstance().Die();
				}

				public DeathWall.HitResult Hit(DeathInfo info)
				{
						// A heavy obstacle kills even through the guard. A guard breaks the
						// obstacle, and otherwise the player takes damage. During the damage
						// animation nothing happens.
						if(!m_animator.IsDamaging())
						{
								if(info.heavy)
								{
									Die();
									return DeathWall.HitResult.Damage;
								}
								else if(m_guard) return DeathWall.HitResult.Break;

								Damage();
								return DeathWall.HitResult.Damage;
						}
						return DeathWall.HitResult.None;
				}

				public void Stop()
				{
						StopLoopedSE();
						runner.enabled = false;
				}

				public void Jump(float amount)
				{
						runner.Jump(amount);
				}

				public void NormalTrick()
				{
						// 0.0625 is 1/16, so sixteen normal tricks fill an empty gauge.
						AddTrickPoint(0.0625f);

						AudioSystem.GetInstance().PlaySE("TRICK");
						GetComponent<TrickParticleController>().Add(0.5f);
						m_rotation.animation.Stop();
						m_rotation.animation.Play("Roll");
						m_animator.TrickJump();
						runner.Jump(RunnerConstants.NormalTrickJump);
						GameEventManager.Emit(GameEvent.Trick);

						GameCamera.GetInstance().TrickEffect();
				}

				public void SuperTrick(int level)
				{
						// The flag blocks input until the next landing, where OnGround completes
						// the trick.
						m_superTricking = true;

						AudioSystem.GetInstance().PlaySE("TRICK");
						GetComponent<TrickParticleController>().Add(0.6f);
						m_rotation.animation.Stop();
						GameEventManager.Emit(GameEvent.SuperTrick);

						m_animator.SuperTrickJump(level);
						m_trickAfterImage.enableEffect = true;
				}

				/*Counter*/
				public void Attack(Transform target)
				{
						StartCoroutine(JumpAttack(target, Boss.currentBoss.counterPower));
				}

				public void GetCoin()
				{
					// Each coin adds 0.5 speed, which Update's clamp still bounds.
					AddSpeed(0.5f);
					CoinEffect();
				}

				void CoinEffect()
				{
					var e = Instantiate(m_coinEffectPrefab) as GameObject;
					e.transform.parent = m_characterModel;
					e.transform.localPosition = Vector3.up * 0.5f;
					e.transform.localRotation = Quaternion.identity;
					this.DestroyAfter(e, 2.0f);
				}

				/// <summary>
				/// Flies the model toward the target over 0.35 s, then slows time to 0.1.
				/// WaitForSeconds uses scaled time, so 0.08 s at that scale lasts about 0.8 real
				/// seconds. The attack is then sent with the boss's counter power, and the model
				/// eases back.
				/// </summary>
				IEnumerator JumpAttack(Transform target, float power)
				{
						m_animator.Attack();
						target.SendMessage("UseForCounter");

						GameCamera.GetInstance().Attack();
						var c = StartCoroutine(Tween.ValueTo(0.0f, 1.0f, 0.35f, delegate(float x){
								m_characterModel.position = Vector3.Slerp(m_characterModel.position, target.position + Vector3.down, x);
						}));

						yield return new WaitForSeconds(0.2f);
						Time.timeScale = 0.1f;
						yield return new WaitForSeconds(0.08f);
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds(0.05f);

						target.SendMessage("Attack", power);

						yield return new WaitForSeconds(0.1f);
						yield return StartCoroutine(Tween.ValueTo(0.0f, 1.0f, 0.5f, delegate(float x){
								// Slerping from zero toward the current local position with factor
								// 1 − x shrinks the offset each frame, reaching zero at x = 1.
								m_characterModel.localPosition = Vector3.Slerp(Vector3.zero, m_characterModel.localPosition, 1.0f - x);
						}));
				}

				public void Finish()
				{
						StopLoopedSE();
				}

				void OnDestroy()
				{
						AudioSystem.GetInstance().StopSE("GRIND");
						AudioSystem.GetInstance().StopSE("ROLLER_B");
						GameEventManager.OnEvent -= OnEvent;
				}
		}
}
