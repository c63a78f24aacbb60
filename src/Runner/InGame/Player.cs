/*
 * Adds the player's visual and audio feedback on top of RunningObject movement: skating and trick
 * particles, an after-image while tricking, a rim glow that follows boost, and a turn sound whose
 * pitch rises with quick jumps. OnInitialize clones the skin materials and attaches foot
 * particles, and until it runs, the per-frame and boost updates do nothing. A trick emits the
 * Trick event and starts the camera trick effect.
 */
using UnityEngine;
using System.Linq;
using Runner;
using Runner.UI;

namespace Runner.InGame
{
    public class Player : RunningObject
    {
        [SerializeField]
        ParticleSystem m_sketingParticle;

        [SerializeField]
        private Transform m_rightHand;

        [SerializeField]
        private Transform m_leftHand;

		private bool m_isTricking;

        [SerializeField]
        SkinnedMeshRenderer m_skin;

        [SerializeField]
        Transform m_trick;

        [SerializeField]
        Animation m_trickAnim;

        [SerializeField]
        Transform m_leftFoot;

        [SerializeField]
        Transform m_rightFoot;

        [SerializeField]
        ParticleSystem m_trickParticlePrefab;

        [SerializeField]
        AfterImage m_afterImage;

        private ParticleSystem m_leftParticle;
        private ParticleSystem m_rightParticle;

        protected Material m_skinMaterial;

		/// <summary>
		/// Pitch of the next turn sound, between 0.7 and 1.1.
		/// </summary>
		private float m_currentPitch = 0.7f;
        private float m_lastJump;

        /// <summary>
        /// Seconds the foot trick particles keep emitting; it keeps counting below zero when idle.
        /// </summary>
        private float m_trickParticleRemainings;

        private bool m_initialized;

        public Transform rightHand
        {
            get { return m_rightHand; }
        }

        public Transform leftHand
        {
            get { return m_leftHand; }
        }

		public bool isTricking
		{
			get { return m_isTricking; }
		}

        void OnInitialize()
        {
            m_afterImage.enableEffect = false;
            
            // Each material is cloned so colour changes affect only this player; after the
            // assignment the shared array holds the clones, so index 1 is this player's copy. The
            // skin needs at least two materials.
            m_skin.materials = m_skin.sharedMaterials
                .Select(x => Instantiate(x) as Material).ToArray();
            
            m_skinMaterial = m_skin.sharedMaterials[1];

            m_leftParticle = Instantiate(m_trickParticlePrefab) as ParticleSystem;
            m_rightParticle = Instantiate(m_trickParticlePrefab) as ParticleSystem;

            // Each foot gets its own particle copy, parented with a zeroed local transform so it
            // moves with the foot.
            m_leftParticle.transform.parent = m_leftFoot;
            m_leftParticle.transform.localPosition = Vector3.zero;
            m_leftParticle.transform.localRotation = Quaternion.identity;
            m_leftParticle.transform.localScale = Vector3.one;

            m_rightParticle.transform.parent = m_rightFoot;
            m_rightParticle.transform.localPosition = Vector3.zero;
            m_rightParticle.transform.localRotation = Quaternion.identity;
            m_rightParticle.transform.localScale = Vector3.one;

            m_initialized = true;
        }

        public override void InitInput()
        {
            FlickInput input = FlickInput.GetInstance();

            input.OnInput += t =>
            {
                // Only the latest flick is kept, in the inherited m_lastInput.
                m_lastInput = t;
            };
        }

        void OnStartSketing()
        {
            m_sketingParticle.enableEmission = true;
        }

        void OnStopSketing()
        {
            m_sketingParticle.enableEmission = false;
        }

        protected override void UpdateImpl()
        {
            UpdateTrickParticle();
        }

        void UpdateTrickParticle()
        {
            if(!m_initialized)
                return;

            m_trickParticleRemainings -= Time.deltaTime;
            bool enable = m_trickParticleRemainings > 0;
            m_leftParticle.enableEmission = enable;
            m_rightParticle.enableEmission = enable;
        }

        void OnUpdateBoostState()
        {
            if(!m_initialized)
                return;

            // The glow scales with boost above 1: a boost of 1.15 gives a colour amount of 0.5 and
            // a rim power lerp of 0.3, so 2.25. A boost at or below 1 stays white with power 3.
            float amount = Mathf.Min((m_boost - 1f) / 0.3f, 1f);
            Color color = new Color(0f, 1f, 1f);

            m_skinMaterial.SetColor("_RimColor", Color.Lerp(Color.white, color, amount));
            m_skinMaterial.SetFloat("_RimPower", Mathf.Lerp(3f, 0.5f, (m_boost - 1f) / 0.5f));
            m_skinMaterial.SetColor("_SpecColor", Color.Lerp(Color.white, color, amount));
        }

        void OnTrick(int type)
        {
            m_isTricking = true;

            SingletonBehaviour<AudioSystem>.GetInstance().PlayTurnSound(m_currentPitch);

            GameCamera.GetInstance().TrickEffect();
            // Listeners of Trick add 100 to the score and blend the camera to the trick rig.
            GameEventManager.Emit(GameEvent.Trick);

            m_afterImage.enableEffect = true;

            m_trickParticleRemainings = 0.3f;
        }

        void OnJump()
        {
            // A jump within 1.5 s of the last one raises the pitch by 0.025, otherwise it resets
            // to 0.7; 16 quick jumps reach the 1.1 cap.
            if(m_lastJump + 1.5f > Time.time)
            {
                m_currentPitch += 0.025f;
            }
            else
            {
                m_currentPitch = 0.7f;
            }

            m_currentPitch = Mathf.Min(1.1f, m_currentPitch);
            m_lastJump = Time.time;
        }

        void OnFinishJump()
        {
            m_isTricking = false;
            m_afterImage.enableEffect = false;
        }
    }
}
