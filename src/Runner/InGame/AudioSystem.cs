/*
 * Singleton that routes the game's sounds. Named effects go to the SoundManager found in Awake and
 * are skipped when none exists. Ground and turn sounds play on their own AudioSources. Music goes
 * to MultiTrackBGM, whose level Update sets each frame from the evaluator assigned through
 * levelEvaluator. Coin and flick sounds count up to pick keys ending in 1 to 5.
 */
using UnityEngine;

namespace Runner.InGame {
    public class AudioSystem : SingletonBehaviour<AudioSystem> {
        const float bgmVolume = 1.0f;

        [SerializeField]
        AudioSource m_seSource1;

		[SerializeField]
		AudioSource m_groundSoundSource;

        [SerializeField]
        AudioSource m_groundSoundSource2;

		[SerializeField]
		AudioSource[] m_seSource2;

        [SerializeField]
        AudioSource m_coinSource;

        [SerializeField]
        MultiTrackBGM m_bgmSource;

        void Awake() {
            m_soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;
        }

        AudioLevelEvaluator m_evaluator;
        public AudioLevelEvaluator levelEvaluator {
            set { m_evaluator = value; }
        }

        public void PlayBGM( int index ) {
            // A finished fade leaves the volume at 0, so each play restores it first.
            m_bgmSource.volume = bgmVolume;
            m_bgmSource.SetIndex( index );
            m_bgmSource.Play();
        }
        public void StopBGM() {
            StopBGM( 0f );
        }

        public void StopBGM( float fade ) {
            // A fade of exactly 0 stops at once; otherwise iTween drives the volume from 1 to 0
            // over fade seconds and then calls _StopBGM, finding both methods by name.
            if ( fade == 0f ) {
                _StopBGM();
                return;
            }
            var ht = iTween.Hash(
                "from", 1f,
                "to", 0,
                "time", fade,
                "onupdate", "UpdateBGMVolume",
                "oncomplete", "_StopBGM"
                );
            iTween.ValueTo( gameObject, ht );
        }

        void _StopBGM() {
            m_bgmSource.Stop();
        }

        void UpdateBGMVolume( float val ) {
            m_bgmSource.volume = val;
        }

        public void PlayJumpSound() {
            PlaySE("JUMP");
        }
        
		public void PlayGroundSound( float pitch )
		{
			m_groundSoundSource.pitch = pitch;
			m_groundSoundSource.Play();
		}

		public void PlayRoadGroundSound( float pitch ) {
		    m_groundSoundSource2.volume = 4;
            m_groundSoundSource2.pitch = pitch;
            m_groundSoundSource2.Play();
		}

        float m_lastCoin;
        int m_coinCount;

        public void PlayCoinSound() {
            // Coins less than 1 s apart count up: the third in such a run plays COIN3, and the
            // sixth and later play COIN5; a longer gap restarts at COIN1.
            if (m_lastCoin + 1.0f > Time.time) {
                m_coinCount++;
            } else {
                m_coinCount = 1;
            }
            m_lastCoin = Time.time;
            PlaySE( string.Format("COIN{0}", Mathf.Min( 5, m_coinCount ) ) );
        }

		int m_seSource2Index = 0;
		public void PlayTurnSound( float pitch )
		{
			var source = m_seSource2[m_seSource2Index];
			source.pitch = pitch;
			source.Play();
			// Rotating through the sources lets turn sounds overlap; m_seSource2 must not be
			// empty.
			m_seSource2Index = (m_seSource2Index + 1) % m_seSource2.Length;
		}

        int m_flickCount = 0;

        public void DiscardFlickSound() {
            m_flickCount = 0;
        }

        public void PlayFlickSound() {
            // Unlike the coin count, this count is not timed; only DiscardFlickSound resets it.
            m_flickCount++;
            PlaySE(string.Format("FLICK{0}", Mathf.Min(5, m_flickCount)));
        }

        SoundManager m_soundManager;

        public void PlaySE( string key, bool loop ) {
            if (!m_soundManager) {
                return;
            }
            // The same key is stopped before it is played again.
            m_soundManager.StopSE(key, 0);
            m_soundManager.PlaySE(key, -1, 0, loop);
        }

        public void PlaySE( string key ) {
            PlaySE(key, false);
        }

        public void StopSE( string key ) {
            if (!m_soundManager) {
                return;
            }
            m_soundManager.StopSE(key, 0);
        }

        void Update() {
            if (m_evaluator!=null) {
                m_bgmSource.level = m_evaluator.Evaluate();
            }
        }
    }

}
