/*
 * Drives one live camera rig that the camera follows each frame, and changes its pose by blending
 * it toward other rigs. Game events and public calls (trick, boost, attack, die) choose a target
 * rig and start a blend coroutine, and each blend cancels the one before it. Most blends return to
 * the default rig when they finish. LateUpdate places the camera from the live rig's origin and
 * target, scaled by m_zoomToPlayer, and counts down the short trick zoom effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Runner;
using Runner.UI;

namespace Runner.InGame
{
    public class GameCamera : SingletonBehaviour<GameCamera>
    {
        [SerializeField]
        CameraRig m_rig;

        [SerializeField]
        CameraRig m_defaultCameraRig;

        [SerializeField]
        CameraRig[] m_defaultCameraRigs;

        [SerializeField]
        CameraRig m_trickCameraRig;

        [SerializeField]
        CameraRig m_boostCameraRig;

        [SerializeField]
        CameraRig m_dieCameraRig;

        [SerializeField]
        CameraRig m_attackCameraRig;

        [SerializeField]
        CameraRig m_normalTrickCameraRig;

        [SerializeField]
        float m_zoomToPlayer;
        
        [SerializeField]
        Animation m_cameraShakeAnimation;

        /// <summary>
        /// Seconds left of the trick zoom effect; zero means no effect is running.
        /// </summary>
        float m_zoomToPlayerRemainings;
        
        /// <summary>
        /// Target of the newest Blend call, so Attack can return to it.
        /// </summary>
        CameraRig m_lastBlendedRig;
        
        int m_currentDefaultCameraRig;

        Camera m_camera;

        public RunnableCameraRig rig
        {
            get { return m_rig as RunnableCameraRig; }
        }

        public Camera camera
        {
            get
            {
                return m_camera;
            }
        }

        void Awake()
        {
            m_camera = GetComponentInChildren<Camera>();
        }

        void Start()
        {
            ResetRig();

            GameEventManager.OnEvent += OnGameEvent;
        }

        void OnDestroy()
        {
            GameEventManager.OnEvent -= OnGameEvent;
        }

        string GetTrickCameraRigAnimationName(int level)
        {
            // Levels up to 4 use the first clip, 5 to 7 the second, and anything higher the third.
            if (level <= 4)
            {
                return "TrickCameraRigAnimation1";
            }
            else if (level <= 7)
            {
                return "TrickCameraRigAnimation2";
            }
            else
            {
                return "TrickCameraRigAnimation3";
            }
        }

        void OnGameEvent(GameEvent evt, object param)
        {
            if (evt == GameEvent.Trick)
            {
                Blend(m_normalTrickCameraRig, () => ResetRig());
            }
            else if (evt == GameEvent.FinishSuperTrick)
            {
                m_trickCameraRig.animation.Play(GetTrickCameraRigAnimationName((int)param));
                Blend(m_trickCameraRig, () => ResetRig());
            }
            else if (evt == GameEvent.StartBoost && !animation.IsPlaying("TrickCameraEffect"))
            {
                m_boostCameraRig.animation.Play("BoostCameraRigAnimation");
                Blend(m_boostCameraRig, () => ResetRig(0.5f));
            }
        }

        void LateUpdate()
        {
            // These are offsets from the origin and target anchors to the rig itself, so
            // m_zoomToPlayer slides the camera from the anchor (0) to the rig position (1); at 0.5
            // it sits halfway.
            Vector3 cameraOrigin = m_rig.transform.position - m_rig.origin.position;
            Vector3 cameraTarget = m_rig.transform.position - m_rig.target.position;

            m_camera.fieldOfView = m_rig.fov;
            transform.position = m_rig.origin.position + cameraOrigin * m_zoomToPlayer;

            Vector3 lookingAt = m_rig.target.position + cameraTarget * m_zoomToPlayer;
            transform.LookAt(lookingAt, m_rig.upVector);

            if (m_zoomToPlayerRemainings > 0)
            {
                m_zoomToPlayerRemainings -= Time.deltaTime;

                // Resetting to exactly zero lets the next TrickEffect call restart the effect
                // animation.
                if (m_zoomToPlayerRemainings <= 0)
                {
                    EndTrickEffect();

                    m_zoomToPlayerRemainings = 0;
                }
            }
        }

        public void Blend(CameraRig newRig)
        {
            Blend(newRig, () => { });
        }

        public void Blend(CameraRig newRig, Action callback)
        {
            Blend(newRig, callback, 0);
        }

        public void Blend(CameraRig newRig, Action callback, float overrideDuration)
        {
            // Stopping all coroutines drops any blend still running, along with its callback, so
            // only the latest blend finishes and calls back.
            StopAllCoroutines();
            StartCoroutine(_Blend(new CameraRigBlending(m_rig, newRig, overrideDuration), callback));

            m_lastBlendedRig = newRig;
        }

        IEnumerator _Blend(CameraRigBlending blend, Action callback)
        {
            // The do-while applies at least one step even if the blend is already over, and the
            // yield waits one frame between steps.
            do
            {
                blend.Update(Time.deltaTime);

                m_rig.Apply(blend);

                yield return 0;
            }
            while (!blend.isOver);

            callback();
        }

        public void TrickEffect()
        {
            // Only a fresh effect restarts the animation; a call while it runs just resets the 0.5
            // s countdown, which extends the effect.
            if (m_zoomToPlayerRemainings == 0)
            {
                animation.Stop();
                animation.Play("TrickCameraEffect");
            }

            m_zoomToPlayerRemainings = 0.5f;
        }

        public void ResetRig()
        {
            ResetRig(0);
        }

        public void ResetRig(float duration)
        {
            Blend(m_defaultCameraRig, () => { }, duration);
        }

        public void EndTrickEffect()
        {
            animation.Stop();
            animation.Play("TrickCameraEffectEnd");
        }

        public void Damage()
        {
            m_cameraShakeAnimation.Play("ShakeCamera");
        }

        public void Attack()
        {
            // Captured before Blend overwrites m_lastBlendedRig with the attack rig, so the
            // callback returns to the rig shown before the attack.
            CameraRig last = m_lastBlendedRig;
            Blend(m_attackCameraRig, () => Blend(last));
        }

        public void Die()
        {
            m_dieCameraRig.animation.Play();
            // There is no callback, so the camera stays on the die rig.
            Blend(m_dieCameraRig);
        }

        public void SetDefaultCameraRig(int index)
        {
            // With one rig or none there is nothing to switch to, and with a single rig the
            // re-roll loop below could never end.
            if (m_defaultCameraRigs.Length <= 1)
            {
                return;
            }

            // -1 picks a random rig other than the current one by re-rolling until they differ;
            // with three rigs and current 1, it yields 0 or 2.
            if (index == -1)
            {
                do
                {
                    index = UnityEngine.Random.Range(0, m_defaultCameraRigs.Length);
                }
                while (m_currentDefaultCameraRig == index);
            }

            m_defaultCameraRig = m_defaultCameraRigs[index];
            m_currentDefaultCameraRig = index;

            ResetRig();
        }

        public void Disable()
        {
            camera.enabled = false;
        }
    }
}
