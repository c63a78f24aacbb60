/*
 * Tracks one stage run: score, coins, elapsed time, and goal and finish state, all fed by the
 * global game event stream. The constructor subscribes to GameEventManager, Start stamps the start
 * time, and OnEvent turns events into score, coin and state changes. Finish runs only once: it
 * freezes the time, unsubscribes, emits the Finish event and stops the player. Read-only
 * properties and CreateResult expose the outcome, while OnGetScore, OnBossDamage and OnTutorial
 * notify listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Runner;
using Runner.Models;
using Runner.InGame.BlockedStages;
using Runner.UI;

namespace Runner.InGame
{
    public class GameContext
    {
        [SerializeField]
        private int m_score;

        [SerializeField]
        private int m_coins;

        [SerializeField]
        private float m_time;

        private StageMaster m_stage;
        private float m_startedAt;
        private bool m_finished;
        private float m_fixedTime;
        private bool m_goaled;
        private Transform m_counterable;

        public float distanceRemainings = 1;
        public float rivalDistanceRemainings = 1;

        /// <summary>
        /// Each event starts with a no-op handler, so it can be raised without a null check.
        /// </summary>
        public event Action<int> OnGetScore = _ => { };

        public event Action<int> OnBossDamage = _ => { };

        public event Action<TutorialInvoker> OnTutorial = _ => { };

        public GameContext(StageMaster stage)
        {
            m_stage = stage;

            GameEventManager.OnEvent += OnEvent;
        }

        public StageMaster stage
        {
            get
            {
                return m_stage;
            }
        }

        public bool finished
        {
            get { return m_finished; }
        }

        public bool goaled
        {
            get { return m_goaled; }
        }

        public int score
        {
            get { return m_score; }
        }

        public int coins
        {
            get { return m_coins; }
        }

        /// <summary>
        /// Input window of the current super trick, set from the duration parameter of the
        /// StartSuperTrick event.
        /// </summary>
        public float startTrickInputAt
        {
            get;
            private set;
        }

        public float finishTrickInputAt
        {
            get;
            private set;
        }

        public float timeRemainings
        {
            get
            {
                // Never goes below zero; a 60 s limit after 75 s of play gives 0.
                return Mathf.Max(0f, m_stage.timeLimit - time);
            }
        }

        public float time
        {
            get
            {
                // Counts live from Start until Finish, then holds the frozen finish time. Before
                // Start is called, m_startedAt is 0, so this reads the full Time.time.
                return m_finished ? m_fixedTime : Time.time - m_startedAt;
            }
        }

        public StageMaster.MissionType missionType
        {
            get
            {
                return m_stage.missionType;
            }
        }

        public float missionParam
        {
            get
            {
                return m_stage.missionParam;
            }
        }

        /// <summary>
        /// A ClearStage (time attack) mission clears only when the frozen time is strictly under the parameter; a Trick
        /// mission needs a score strictly above it. Other types clear on reaching the goal.
        /// </summary>
        public bool cleared
        {
            get
            {
                if (m_goaled)
                {
                    if (m_stage.missionType == StageMaster.MissionType.ClearStage)
                    {
                        return m_stage.missionParam > m_fixedTime;
                    }
                    else if (m_stage.missionType == StageMaster.MissionType.Trick)
                    {
                        return m_stage.missionParam < m_score;
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool isReadyForTrick
        {
            get
            {
                return BlockedStages.Player.self.isReadyForTrick;
            }
        }

        public bool hasCounterable
        {
            get
            {
                return m_counterable != null;
            }
        }

        public Vector2 counterableViewportPosition
        {
            get
            {
                // Call only when hasCounterable is true, because it reads the counterable's
                // position directly.
                return GameCamera.GetInstance().camera.WorldToViewportPoint(m_counterable.position);
            }
        }

        public Vector2 wantedViewportPosition
        {
            get
            {
				// Projects the AUTO_RUNNER marker's position into game camera viewport space,
				// dropping depth; returns zero when no such marker exists.
				return Marker.Find("AUTO_RUNNER") ? (Vector2)GameCamera.GetInstance().camera.WorldToViewportPoint(Marker.Find("AUTO_RUNNER").transform.position) : Vector2.zero;
            }
        }

        public void Start()
        {
            m_startedAt = Time.time;
        }

        void GetScore(int score)
        {
            m_score += score;

            // Boss stages still add to the score but do not raise OnGetScore.
            if(stage.missionType != StageMaster.MissionType.Boss)
            {
                OnGetScore(score);
            }
        }

        void OnEvent(GameEvent evt, object param)
        {
            if (evt == GameEvent.Coin)
            {
                m_coins++;
            }
            else if (evt == GameEvent.FreeTrick)
            {
                int s = (int)param;

                // The parameter is clamped to 0–5, so a value of 3 gives 8 + 6 = 14, and results
                // range from 8 to 18.
                GetScore(8 + Mathf.Clamp(s, 0, 5) * 2);
            }
            else if (evt == GameEvent.Trick)
            {
                GetScore(100);
            }
            else if (evt == GameEvent.StartSuperTrick)
            {
                startTrickInputAt = Time.time;
                // The parameter is the length of the input window in seconds, added to the current
                // time.
                finishTrickInputAt = Time.time + (float)param;
            }
            else if (evt == GameEvent.CompleteSuperTrick)
            {
                int level = (int)param;

                // Level 3, for example, adds 1500.
                GetScore(500 * level);
            }
            else if (evt == GameEvent.Goal)
            {
                // Set before Finish so cleared can see the goal; the bool parameter is passed on
                // as the captured flag.
                m_goaled = true;

				Finish(false, (bool)param);
            }
            else if (evt == GameEvent.Die)
            {
                // On death, the current boss, if there is one, is erased before the run ends.
                EraseBossIfNeeded();

                Finish();
            }
            else if (evt == GameEvent.Counterable)
            {
                // A null or non-Transform parameter clears the counterable.
                m_counterable = param as Transform;
            }
            else if (evt == GameEvent.DefeatBoss)
            {
                m_goaled = true;

                // Defeating the boss counts as a goal: the player is sent to Goal, then the run
                // finishes.
                BlockedStages.Player.self.Goal();

                Finish();
            }
            else if (evt == GameEvent.AttackBoss)
            {
                OnBossDamage((int)param);
            }
            else if(evt == GameEvent.Tutorial)
            {
                ProcessTutorial(param as TutorialInvoker);
            }
            else if(evt == GameEvent.TimeUp)
            {
                Finish();
            }
        }

        void ProcessTutorial(TutorialInvoker invoker)
        {
            // A non-achiever invoker shows its tutorial only while that level's save flag is
            // unset, and an achiever sets the flag, so levels 0 and 1 keep appearing until
            // achieved. Other levels have no effect.
            if(!invoker.isAchiever)
            {
                if(invoker.level == 0 && !CustomSaveData.save_field.tutorial1Flag
                    || invoker.level == 1 && !CustomSaveData.save_field.tutorial2Flag)
                {
                    OnTutorial(invoker);
                }
            }
            else
            {
                if(invoker.level == 0)
                {
                    CustomSaveData.save_field.tutorial1Flag = true;
                }

                if(invoker.level == 1)
                {
                    CustomSaveData.save_field.tutorial2Flag = true;
                }
            }
        }

        public void Finish()
        {
            Finish(false, false);
        }

        void EraseBossIfNeeded()
        {
            if(BlockedStages.Boss.currentBoss)
            {
                BlockedStages.Boss.currentBoss.Erase();
            }
        }

        public void Finish(bool aborted, bool captured)
        {
            // Calls after the first are ignored, so the first reason to finish wins and any later
            // aborted or captured values are dropped.
            if(m_finished)
            {
                return;
            }

            // Unsubscribing before emitting Finish means events raised during or after the finish
            // no longer change this context.
            GameEventManager.OnEvent -= OnEvent;

            m_finished = true;

            // Set once here; time and cleared read this value from now on.
            m_fixedTime = Time.time - m_startedAt;

            // Listeners receive a dictionary with aborted and captured flags.
            GameEventManager.Emit(GameEvent.Finish, new Dictionary<string, bool>(){ { "aborted", aborted }, { "captured", captured } } );

            BlockedStages.Player.self.Finish();
        }

        public void Attack()
        {
            // The counterable is consumed, so each counter event allows one attack.
            if(m_counterable)
            {
                BlockedStages.Player.self.Attack(m_counterable);
                m_counterable = null;
            }
        }

        public Result CreateResult()
        {
            return new Result()
            {
                time = timeRemainings,
                trickScore = m_score,
                coins = m_coins,
                stage = stage,
                dead = BlockedStages.Player.self.dead
            };
        }
    }
}
