/*
 * Scatters m_amount child objects at random offsets of up to m_range on every axis around this
 * object, each showing a snapshot of target's mesh with m_material. SetTransform pins this object
 * to a given pose, which LateUpdate reapplies every frame. It also fades the material's _RimColor
 * alpha from 1 to 0 over 0.6 s, with iTween calling UpdateAlpha. Awake must create the objects
 * before Relocate and CaptureMesh run, since both walk m_objects.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Runner.InGame {
    public class AfterImage2 : MonoBehaviour {

        [SerializeField]
        GameObject target;

        [SerializeField]
        Material m_material;

        [SerializeField]
        int m_amount;

        [SerializeField]
        float m_range;

        List<GameObject> m_objects = new List<GameObject>();

        Vector3 m_position;
        Quaternion m_rotation;

        Mesh m_mesh;

        // Use this for initialization
        void Awake() {
            m_mesh = new Mesh();
            SetupObjects();
            Relocate();
            CaptureMesh();

        }

        void LateUpdate() {
            transform.position = m_position;
            transform.rotation = m_rotation;
        }

        public void SetTransform( Transform t ) {
            m_position = t.position;
            m_rotation = t.rotation;
            // Stopping first keeps an earlier fade from still writing alpha over the new one.
            iTween.Stop( gameObject );
            var ht = iTween.Hash( "from", 1, "to", 0, "time", 0.6f, "onupdate", "UpdateAlpha" );
            iTween.ValueTo( gameObject, ht );
        }

        void UpdateAlpha( float x ) {
            var c = m_material.GetColor("_RimColor");
            c.a = x;
            // m_material is the one asset set as every object's sharedMaterial, so the alpha
            // change shows on all of them at once.
            m_material.SetColor("_RimColor", c);
        }

        public void CaptureMesh() {
            if (target.GetComponent<SkinnedMeshRenderer> () != null)
				target.GetComponent<SkinnedMeshRenderer>().BakeMesh(m_mesh);
            else
                m_mesh = target.GetComponent<MeshFilter>().sharedMesh;
            foreach (GameObject obj in m_objects) {
                obj.GetComponent<MeshFilter>().sharedMesh = m_mesh;
            }
        }

        void SetupObjects() {
            for (int i = 0; i < m_amount; i++) {
                var obj = new GameObject(string.Format("object{0}", i));

                var renderer = obj.AddComponent<MeshRenderer>();
                renderer.sharedMaterial = m_material;

                var filter = obj.AddComponent<MeshFilter>();
                obj.transform.parent = transform;

                m_objects.Add(obj);
            }
        }

        void Relocate() {
            foreach (GameObject obj in m_objects) {
                obj.transform.localPosition = new Vector3(
                    Random.Range(-m_range, m_range),
                    Random.Range(-m_range, m_range),
                    Random.Range(-m_range, m_range)
                );
            }
        }
    }

}
