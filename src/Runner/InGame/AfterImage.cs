/*
 * Trails m_target with m_numDups afterimage clones kept in a ring. Awake builds the clones hidden,
 * each with its own copies of m_materials, and enableEffect shows or hides them. In each
 * LateUpdate that comes more than 1/12 s after the last capture, CaptureTarget puts the next clone
 * at the target's previous-frame pose and copies the target's bone local transforms onto it. All
 * clones' materials are then recolored by their place after the newest capture.
 */
using UnityEngine;
using System;
using System.Linq;
using Runner.InGame.BlockedStages;
using System.Collections.Generic;

namespace Runner.InGame {

    public class AfterImage : MonoBehaviour {

        bool m_enabled;
            
        public bool enableEffect {
            get { return m_enabled; }
            set {
                // Only a real change touches the clones, so setting the same value again does
                // nothing.
                if (m_enabled != value) {
                    SetEffectState(value);
                    m_enabled = value;
                }
            }
        }

        void SetEffectState(bool b) {
            foreach (var t in m_dups) {
                t.gameObject.SetActive(b);
            }
        }

        [SerializeField]
        Transform m_target;

        [SerializeField]
        int m_numDups = 3;

        float m_duration = 1.0f / 12;

        [SerializeField]
        Material[] m_materials;

        [SerializeField]
        Color[] m_colors;

        void Awake() {
		    m_renderer = m_target.GetComponentInChildren<SkinnedMeshRenderer>();
		    for (int i = 0; i < m_numDups; i++) {
                var t = (Instantiate(m_target) as Transform);
                // Removing the clone's Animation keeps its bones holding only what CaptureTarget
                // copies in.
                GameObject.Destroy(t.animation);

			    m_dups.Add(t);
			    m_renderers.Add(t.GetComponentInChildren<SkinnedMeshRenderer>());
                // Copies are appended per clone in order, so LateUpdate finds clone j's two
                // materials at indices j*2 and j*2+1.
                var originals = m_materials.Select( x=> (Instantiate(x) as Material) ).ToArray();
                t.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials = originals;
                foreach(var mat in originals) {
                    m_targetMaterials.Add(mat);
                }
                var runner = SingletonBehaviour<StageRunner>.GetInstance();
                if (runner) {
                    t.transform.parent = runner.transform;
                }
                t.transform.localPosition = Vector3.zero;
                t.transform.localRotation = Quaternion.identity;
		    }
            SetEffectState(false);
        }

        float m_lastCapture;
        int m_cursor;
        List<Transform> m_dups = new List<Transform>();
        List<SkinnedMeshRenderer> m_renderers = new List<SkinnedMeshRenderer>();
        List<Material> m_targetMaterials = new List<Material>();

        Vector3 m_lastPos;
        Quaternion m_lastRot;

        SkinnedMeshRenderer m_renderer;

        void CaptureTarget() {
            m_cursor = (m_cursor + 1) % m_dups.Count;
            m_dups[m_cursor].transform.position = m_lastPos;
            m_dups[m_cursor].transform.rotation = m_lastRot;
            var bones = m_renderer.bones;
            var b2 = m_renderers[m_cursor].bones;
            for (var i=0; i<bones.Length; ++i)  {
                // The clone's own root bone is skipped so the pose set just above stays; target
                // and clone bones are paired by index.
                if ( b2[i] == m_dups[m_cursor] ) {
                    continue;
                }
                b2[i].localPosition = bones[i].localPosition;
                b2[i].localRotation = bones[i].localRotation;
            }
        }

        void LateUpdate() {
            if (Time.time - m_lastCapture > m_duration) {
                CaptureTarget();
                m_lastCapture = Time.time;
            }

            var dir = ((m_lastPos-m_target.transform.position).normalized);

            float shift = 0.2f;

            for( var i=0; i<m_dups.Count; ++i ) {
                // With 3 clones and cursor 1, clone 1 (the newest) gets m_colors[0] and depth 0,
                // clone 2 gets m_colors[1] and depth 1/3, and clone 0 gets m_colors[2] and depth
                // 2/3.
                var j = (i+m_cursor) % m_dups.Count;

                for(var k=0; k<2; k++) {
                    m_targetMaterials[j*2+k].SetColor("_Color", m_colors[i]);
                    m_targetMaterials[j*2+k].SetFloat("_Depth", i/(float)m_dups.Count);
                }
            }

            // Stored last, so the next capture places a clone where the target stood one frame
            // earlier.
            m_lastPos = m_target.transform.position;
            m_lastRot = m_target.transform.rotation;
        }
    }

}
