/*
 * Plays one song as four looping layers created in Awake, which start playing at once but muted.
 * level (0 to 4) sets how many layers sound: ResetVolumes gives source i the volume min(1, level -
 * i) times volume, or 0 while paused, so level 3.5 gives 1, 1, 1 and 0.5. Play, Pause and Stop
 * only switch that mute flag, so muted layers keep playing in step.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Runner.InGame {
    public class MultiTrackBGM : MonoBehaviour {

        [SerializeField]
        AudioClip[] m_clips;


        [SerializeField, Range(0, 4)]
        float m_level;

        bool m_paused = true;

        List<AudioSource> m_sources = new List<AudioSource>();

        float m_globalVolume = 1;

        public float volume {
            get {
                return m_globalVolume;
            }
            set {
                m_globalVolume = value;
                ResetVolumes();
            }
        }

        public float level {
            get { return m_level; }
            set { m_level = value; ResetVolumes(); }
        }

        void ResetVolumes() {
            var level = m_level;
            foreach (var src in m_sources) {
                var srcLevel = Mathf.Min(1, level);
                src.volume = m_globalVolume * srcLevel * (m_paused?0:1);
                level--;
            }
        }
        
		public void Awake() {
            for (int i=0; i<4; ++i) {
                var obj = new GameObject("source");
                obj.transform.parent = transform;
                var source = obj.AddComponent<AudioSource>();
                source.loop = true;
                source.volume = 0;
                m_sources.Add(source);
            }
			_Play();
		}

        public void SetIndex(int index) {
            for (int i=0; i<m_sources.Count; ++i) {
                var clip = m_sources[i].clip;
                if (clip) {
                    Resources.UnloadAsset(clip);
                }
                // Index 1 loads Sound/BGM/bgm_game02_Lv1 through _Lv4; the number is not padded,
                // so index 9 gives bgm_game010.
                var fileName = "Sound/BGM/bgm_game0" + (index+1)+"_Lv"+(i+1);
                m_sources[i].clip = Resources.Load(fileName, typeof(AudioClip)) as AudioClip;
                // Restarting all four sources together keeps the new layers aligned.
                m_sources[i].Play();
            }
        }

		void _Play()
		{
            foreach (var src in m_sources) {
                src.Play();
            }
		}

        void Update() {

            // Recomputed every frame, so edits to m_level in the Inspector take effect.
            ResetVolumes();
        }

        public void Play() {
            m_paused = false;
            ResetVolumes();
        }
        public void Pause() {
            m_paused = true;
            ResetVolumes();
        }
        public void Stop() {
            m_paused = true;
            ResetVolumes();
        }
    }

}
