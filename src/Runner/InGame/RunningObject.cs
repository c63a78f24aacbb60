/*
 * Drives a runner that rides track segments, jumps, falls under gravity, switches lanes and does
 * tricks from flick input. Each Update advances speed and applies the last flick. It then sets
 * velocity from the attached segment or from gravity, moves, and lets SegmentDetector snap the
 * runner onto any segment it crossed. Other components learn of state changes through SendMessage
 * calls that need no receiver. Init must run before Update, since it wires the detector's attach
 * and leave events.
 */
using UnityEngine;
using System.Collections;

namespace Runner.InGame
{
	public class RunningObject : MonoBehaviour
	{
		public const float jumpPower = 8.5f;
		public const float gravity = 19.5f;
		public bool isDead { get; private set; }
		public bool dontUpdatePosition { get; private set; }
		protected FlickInput.Type m_lastInput;
		[SerializeField]
		float m_speedMultiplier = 1f;
		[SerializeField]
		protected float m_boost = 1f;
		/// <summary>
		/// Ramps from 0.5 toward 1 in UpdateSpeed and drops on Stumble.
		/// </summary>
		float m_naturalSpeed = 0.5f;
		/// <summary>
		/// Velocity in world units per second. It starts downward so the runner falls until a
		/// segment attaches.
		/// </summary>
		Vector3 move = Vector3.down;
		[SerializeField]
		protected bool m_stop;
		[SerializeField]
		Animator m_anim;
		[SerializeField]
		Transform m_model;
		[SerializeField]
		Transform m_rolling;

		/// <summary>
		/// At start this is 1 * 0.5 * 1 = 0.5. SetMovement multiplies it by the segment's own
		/// speed.
		/// </summary>
		public float speed
		{
			get { return m_speedMultiplier * m_naturalSpeed * m_boost; }
		}

		protected SegmentDetector segDetector = new SegmentDetector();

		protected Segment currentSegment
		{
			get { return segDetector.currentSegment; }
		}

		void SendMsg(string msg)
		{
			SendMsg(msg, null);
		}

		void SendMsg(string msg, object arg)
		{
			gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}

		int m_jumpCount;
		protected bool isJumping
		{
			get { return m_jumpCount > 0; }
		}

		public void Init()
		{
			segDetector.Init();

			segDetector.OnLeaveSegment += (Segment seg) =>
				{
					m_anim.SetBool("Sketing", false);
					m_anim.SetBool("Jumping", true);
					m_anim.SetInteger("JumpType", 0);
					SendMsg("OnStopSketing");
			};

			// Landing snaps the runner onto the lane point and clears the jump count. It also
			// stops lane-change and rolling coroutines so they stop moving the runner.
			segDetector.OnAttachSegment += (Segment seg, Vector3 pos) =>
				{
					m_jumpCount = 0;
					transform.position = pos;
					m_anim.SetBool("Sketing", !seg.runnable);
					m_anim.SetBool("Jumping", false);
					m_anim.SetInteger("JumpType", 0);
					if(!seg.runnable)
					{
						SendMsg("OnStartSketing");
					}
					else
					{
						SendMsg("OnStopSketing");
					}
					SendMsg("OnFinishJump");
					StopAllCoroutines();
					ResetRolling();
				};

			InitInput();

			SendMsg("OnInitialize");
		}

		bool CheckGround()
		{
			RaycastHit hit;
			var ray = new Ray(transform.position + Vector3.up * 2f, Vector3.down * 2.15f);
			if (Physics.SphereCast(ray, 0.25f, out hit, 2.15f, 1 << LayerMask.NameToLayer("Segment")))
			{
				return true;
			}

			return false;
		}

		public virtual void InitInput()
		{
		}

		public void Stop()
		{
			m_stop = true;
		}

		protected virtual void UpdateImpl()
		{
		}
		
		protected virtual void Update()
		{
			if (m_stop)
			{
				return;
			}


			if (dontUpdatePosition)
			{
				return;
			}

            // Order matters: input is cleared only after it is acted on, and the detector sees the
            // moved position in the same frame.
            UpdateSpeed();
			DoAction();
			SetMovement();

			transform.position += move * Time.deltaTime;

			// update
			m_lastInput = FlickInput.Type.None;

			segDetector.Update(transform.position);

			UpdateImpl();
		}

		public void Boost(float b)
		{
			m_boost += b;
		}

		/// <summary>
		/// Both parts change by 0.2 per second, so a boost of 2 falls back to 1 in 5 seconds.
		/// </summary>
		void UpdateSpeed()
		{
			m_naturalSpeed = Mathf.Min(1, m_naturalSpeed + Time.deltaTime * 0.2f);
			m_boost = Mathf.Max(m_boost - Time.deltaTime * 0.2f, 1f);

			SendMsg("OnUpdateBoostState");
		}

		void SetMovement()
		{
			// On a segment, velocity is replaced by the segment's forward vector, dropping any
			// vertical part. In the air, only gravity changes it.
			if (segDetector.hasSegment && segDetector.attached)
			{
				move = segDetector.currentSegment.GetForwardVector(transform.position) * speed;
                transform.LookAt(transform.position + move, segDetector.currentSegment.GetUpVector(transform.position));
                
			}
			else
			{
				move.y -= Time.deltaTime * gravity;
			}
		}

		/// <summary>
		/// Flicks in the air play trick 1, 2 or 3 and add a half-power jump while fewer than two
		/// jumps have been made.
		/// </summary>
		void Trick(FlickInput.Type type)
		{
			switch (type)
			{
				case FlickInput.Type.Right:
					m_anim.SetInteger("JumpType", 1);
					SendMsg("OnTrick", 1);
					Turn(FlickInput.Type.Right);
					if (m_jumpCount < 2)
					{
						Jump(jumpPower * 0.5f);
					}
					break;

				case FlickInput.Type.Left:
					m_anim.SetInteger("JumpType", 2);
					SendMsg("OnTrick", 2);
					Turn(FlickInput.Type.Left);
					if (m_jumpCount < 2)
					{
						Jump(jumpPower * 0.5f);
					}
					break;

				case FlickInput.Type.Up:
					m_anim.SetInteger("JumpType", 3);
					SendMsg("OnTrick", 3);
					if (m_jumpCount < 2)
					{
						Jump(jumpPower * 0.5f);
					}
					break;
			}
		}

		void DoAction()
		{
			if (isJumping && m_lastInput != FlickInput.Type.None)
			{
				Trick(m_lastInput);
			}
			else
			{
				switch (m_lastInput)
				{
					case FlickInput.Type.Right:
						Turn(FlickInput.Type.Right);
						break;

					case FlickInput.Type.Left:
						Turn(FlickInput.Type.Left);
						break;

					case FlickInput.Type.Up:
						Jump();
						break;

					// スライディング挙動を追加.
					case FlickInput.Type.Down:
                        Sliding();
                        break;
				}
			}
		} 

		void Sliding()
		{
			// 接地時だけスライディングを開始する.
			if (segDetector.attached)
			{
				gameObject.SendMessage("OnStartSliding");
			}
		}

		/// <summary>
		/// One lane step is the segment's right vector, whose length is the segment width. Off
		/// runnable segments or in the air, the step takes 0.5 s with a 0.8 s roll and starts a
		/// jump if none is under way. On runnable ground it takes 0.25 s.
		/// </summary>
		void Turn(FlickInput.Type dir)
		{
			// 板の上でなければ左右キーによる移動はさせない
			if (segDetector.referencingSegment == null || !segDetector.referencingSegment.arrowTurn)
			{
				return;
			}

			Vector3 normDirection;
			if (dir == FlickInput.Type.Right)
			{
				normDirection = segDetector.referencingSegment.GetRightVector(transform.position);
			}
			else
			{
				normDirection = -segDetector.referencingSegment.GetRightVector(transform.position);
			}

			// ジャンプしながらなら方向転換
			if (!segDetector.referencingSegment.runnable || isJumping)
			{
                Vector3 rotVec = segDetector.referencingSegment.forwardVector;

                StartCoroutine(ChangeLane(normDirection, 0.5f));
                StartCoroutine(Rolling(dir == FlickInput.Type.Right ? -rotVec : rotVec, 0.8f));

                if (m_jumpCount < 1)
				{
					Jump();
				}
			}

			// 板の上なら横移動
			else
			{
				StartCoroutine(ChangeLane(normDirection, 0.25f));
			}
		}

		void ResetRolling()
		{
            m_rolling.transform.localRotation = Quaternion.identity;
		}

		IEnumerator Rolling(Vector3 dir, float duration)
		{
			return AnimationUtil.Animate(duration, (float x) =>
				{
					m_rolling.transform.localRotation = Quaternion.AngleAxis(x * 360f, dir);
				});
		}

		/// <summary>
		/// Moves the full dir over duration. With duration 0.25 and 0.1 s frames, the runner has
		/// moved 1.2 dir by the third frame, and the 0.2 overshoot is taken back.
		/// </summary>
		IEnumerator ChangeLane(Vector3 dir, float duration)
		{
			float total = 0f;
			while (total < duration)
			{
				transform.position += dir * (Time.deltaTime / duration);
				total += Time.deltaTime;

				if (total > duration)
				{
					transform.position -= dir * ((total - duration) / duration);
				}

				yield return 0;
			}
		}

		public void Jump()
		{
			Jump(jumpPower);
		}

		public void Jump(float power)
		{
			if (segDetector.attached)
			{
				segDetector.Leave();
			}
			// Falling resets vertical speed to power, while rising adds to it: 3 plus 4.25 gives
			// 7.25.
			if (move.y < 0f)
			{
				move.y = power;
			}
			else
			{
				move.y += power;
			}
			m_jumpCount++;

			SendMsg("OnJump");
		}



		void OnGetRig(RaycastHit hit)
		{
			if (isDead)
			{
				return;
			}

			var rig = hit.transform.GetComponent<CameraRig>();
			GameCamera.GetInstance().Blend(rig);
		}

		/// <summary>
		/// Walks from t up through its parents and returns the first component of type T, or null.
		/// </summary>
		T RetrieveComponent<T>(Transform t) where T : Component
		{
			while(t != null)
			{
				if(t.GetComponent<T>())
				{
					return t.GetComponent<T>();
				}

				t = t.parent;
			}

			return null;
		}

		/// <summary>
		/// Every StageGimmick on the nearest object that has one is invoked, not only the first.
		/// </summary>
		void OnGetStageGimmick(RaycastHit hit)
		{
			if (isDead)
			{
				return;
			}

			var gimmick = RetrieveComponent<StageGimmick>(hit.transform);
			var components = gimmick.GetComponents<StageGimmick>();
			foreach(var comp in components)
			{
				comp.Invoke(this, hit);
			}
		}

		/// <summary>
		/// A wall death pins the flattened model at the contact point, facing the wall normal, and
		/// stops all movement. Any other death hands control off and blends to the stage's fall
		/// camera.
		/// </summary>
		public void Death(DeathInfo info)
		{
			isDead = true;

			if(info.isWall)
			{
				this.dontUpdatePosition = true;
				m_anim.enabled = false;
				m_model.transform.localScale = new Vector3(1f, 1f, 0.01f);
				transform.position = info.contactPoint + Vector3.down * 0.6f;
				m_model.transform.localPosition = Vector3.back * 0.1f;
				m_model.transform.rotation = Quaternion.LookRotation(info.normal);
				m_model.transform.localPosition += Vector3.back * 0.1f;
				StopAllCoroutines();
				return;
			}

			SendMsg("OnDetachControll");

			GameCamera.GetInstance().Blend(Stage.current.fallRig);
			StopAllCoroutines();
		}

		/// <summary>
		/// Cuts natural speed by 0.5 and boost by 2, floored at 0 and 1. It then rescales velocity
		/// and jumps with power 8.
		/// </summary>
		public void Stumble()
		{
			m_naturalSpeed = Mathf.Max(m_naturalSpeed - 0.5f, 0);
			m_boost = Mathf.Max(m_boost - 2f, 1);

			move = move * speed;

			Jump(8f);
		}

		void OnDrawGizmos()
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.position, 0.02f);
		}
	}
}
