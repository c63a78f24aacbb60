/*
 * Drives a rival on a LaneRunner, steering its speed every frame so its signed horizontal gap to
 * the player approaches m_distance plus m_distanceOffset. Game events shift the target gap. Once
 * the gap is at most 0.1 with the player within 4 units, Goal slows the rival and emits
 * GameEvent.Goal a single time. The event handler is added in Start and removed in OnDestroy, each
 * only when a GameEventManager exists. Update does nothing without a StageRunner, and it needs
 * Player.self to be set.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;

namespace Runner.InGame.BlockedStages{
	public class AutoRunner: MonoBehaviour 
	{
        float m_distanceOffset;
        LaneBase m_currentLane;
        PlayerModelAnimator m_animator;

        bool m_finished;

		float m_distance = 16.5f;
		public float distance {
			get { return m_distance; }
		}
		float m_speed = 8.0f;
        const float mul = 0.66f;
		float m_speedChange = 10.0f;

        LaneRunner runner {
            get { return GetComponent<LaneRunner>(); }
        }

        void Start() {
            m_animator = GetComponentInChildren<PlayerModelAnimator>();
            if (SingletonBehaviour<GameEventManager>.GetInstance()) {
                GameEventManager.OnEvent += OnEvent;
            }
            StartCoroutine( DistanceAnimation() );
        }

        IEnumerator DistanceAnimation() {
            // The target gap starts at 16.5 - 11 = 5.5 and returns to m_distance after one frame
            // plus 20 s.
            m_distanceOffset = HeightToDistance;
            yield return 0;
            yield return new WaitForSeconds(20f);
            m_distanceOffset = 0;
        }

        void OnDestroy() {
            if (SingletonBehaviour<GameEventManager>.GetInstance()) {
                GameEventManager.OnEvent -= OnEvent;
            }
        }
        const float HeightToDistance = -11f;

        void OnEvent( GameEvent evt, object param ) {
            if (evt == GameEvent.Coin) {
                // Each coin closes the gap by 0.0198, a death wall hit without boost widens it by
                // 9.9, and a boost start narrows it by 1.32.
                m_distance -= (mul*3f) / 100;
            } else if (evt == GameEvent.DeathWall) {
                if (!Player.self.boosting) {
					m_distance += mul * 15f;
                }
            } else if (evt == GameEvent.StartBoost) {
                m_distance -= mul * 2f;
            }
        }

        void OnGetStageGimmick(RaycastHit hit) {
            var comp = hit.transform.GetComponentUpwards<StageGimmick>();
            foreach(var item in comp.GetComponents<StageGimmick>()) {
                item.Invoke(this, hit);
            }
        }

		public void Input(FlickInput.Type input) {
            runner.OnInput(input);
		}

	    void OnGround(LaneBase lane) {
	        m_currentLane = lane;

            if (lane.type == LaneBase.Type.Running) {
                m_animator.Run();
            } else {
                m_animator.Skate();
            }

	    }

	    void OnJump(FlickInput.Type input) {
	        m_currentLane = null;
	        m_animator.Jump(input, false);
	    }

		public void Sliding() {
		}

		public void Jump(float amount) {
			runner.Jump(amount);
		}

        void Update() {
            if ( SingletonBehaviour<StageRunner>.GetInstance() ) {
                CheckFinish();
                ChangeSpeed();
            }
        }

		void CheckFinish() {
		float d = (transform.position - Player.self.transform.position).magnitude;
			if ( (m_distance <= 0.1f) && !m_finished && (d < 4) )  {
				StartCoroutine( Goal() );
				// Set in the same frame so Goal starts once; after this ChangeSpeed no longer
				// touches runner.speed.
				m_finished = true;
			}
		}

		IEnumerator Goal() {
		    float lastSpeed = m_speed;
			yield return StartCoroutine( Tween.ValueTo( 1f, 0.5f, 0.5f, x => runner.speed = lastSpeed * x ) );
			GameEventManager.Emit(GameEvent.Goal, true);
		}

		void ChangeSpeed() {
		if (m_finished) {
			return;
		}
		float fix = (transform.position.GetXZ() - Player.self.transform.position.GetXZ()).magnitude;
		var myRemain = SingletonBehaviour<StageRunner>.GetInstance().GetRemainings( transform );
		var playerRemain = SingletonBehaviour<StageRunner>.GetInstance().GetRemainings( Player.self.transform );

		// fix is positive when the rival has as much track left as the player or less, and
		// negative when it trails.
		var distanceSign = myRemain > playerRemain ? -1 : 1;

		    fix *= distanceSign;
		    float own = m_distance + m_distanceOffset;

            float diff = Mathf.Abs( fix-own );

            float newSpeed = 0;

            // Example at player speed 10 and target 16.5: a rival 20 ahead gets diff 3.5 and aims
            // at 6.5, while a rival 5 behind gets diff 21.5 and aims at 31.5.
            if (fix > own) {
                //遅くしたい
                newSpeed = Mathf.Max(1, Player.self.speed - diff);
            } else {
                newSpeed = Player.self.speed + diff;
            }

            m_speed = Mathf.Lerp( m_speed, newSpeed, Time.deltaTime*4);
			// The smoothing, and then the clamp, keep the speed within 5 of the player's, so an
			// aim of 31.5 ends at 15 when the player runs at 10.
			m_speed = Mathf.Clamp( m_speed, Player.self.speed-5, Player.self.speed+5 );

			runner.speed = m_speed; 
		}
	}
}
