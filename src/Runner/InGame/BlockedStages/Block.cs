/*
 * Describes one stage block. Its start point is the block's own transform, and its end point is
 * the first child Point of type End. Its variants are child objects named Vol0, Vol1 and so on,
 * each expected to hold a Volume. Setup hides every variant and shows the requested one or a
 * random one; Bake shows them all and bakes each child lane; Validate lists start and end point
 * problems as text.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace Runner.InGame.BlockedStages
{
    public class Block : MonoBehaviour
    {
        [SerializeField, Range(0, 5)]
        int m_difficulty = 1;

        [SerializeField]
        String m_description;

        public int difficulty {
            get { return m_difficulty; }
        }

        public int group {
            get { return m_group; }
        }

        [SerializeField]
        int m_group;

        [SerializeField, HideInInspector]
        string m_name;

        public string name {
            get { return m_name; }
            set { m_name = value; }
        }

        public Vector3 center {
            get {
                if (startPoint && endPoint) {
                    return (startPoint.position + endPoint.position) * 0.5f;
                } else {
                    return transform.position;
                }
            }
        }

        /// <summary>
        /// Only the z distance counts here, unlike length: start (0,0,0) and end (3,0,4) give
        /// zLength 4 and length 5.
        /// </summary>
        public float zLength {
            get {
                return Mathf.Abs(endPoint.position.z - startPoint.position.z);
            }
        }

        [SerializeField]
        bool m_isStart;

        [SerializeField]
        bool m_isGoal;

        [SerializeField]
        bool m_isBoss;

        public bool isStart {
            get { return m_isStart; }
        }

        public bool isGoal {
            get { return m_isGoal; }
        }

        public bool isBoss {
            get { return m_isBoss; }
        }

        public IEnumerable<Volume> volumes {
            get {
                // Names are probed in order and the search ends at the first missing one, so Vol0,
                // Vol1, Vol3 yields two volumes; at most Vol0 to Vol99 are seen.
                for (int i = 0; i < 100; i++) {
                    var vol = transform.Find(string.Format("Vol{0}", i));
                    if (vol) {
                        yield return vol.gameObject.GetComponent<Volume>();
                    } else {
                        yield break;
                    }
                }
            }
        }

         public float length {
            get {
                return (endPoint.transform.position - startPoint.transform.position).magnitude;
            }
        }

        public Transform startPoint {
            get { return transform; }
        }

        public Transform endPoint {
            // Throws IndexOutOfRangeException when no child Point has type End.
            get { return GetComponentsInChildren<Point>().Where( x => x.type == Point.Type.End ).ToArray()[0].transform; }
        }

        public void SetActiveVolumes(bool b) {
            foreach (var volume in volumes) {
                volume.gameObject.SetActive(b);
            }
        }

        public void Setup(int volumeId) {
            SetActiveVolumes(false);
            SelectVolume(volumeId);
        }

        public void Setup() {
            SetActiveVolumes(false);
            SelectAnyVolume();
        }

        public void CreateVolume(int volume) {
            // volumes finds the new object only if its number continues the unbroken Vol0, Vol1
            // sequence.
            var obj = new GameObject(string.Format("Vol{0}", volume));
            obj.AddComponent<Volume>();
            obj.transform.parent = transform;
        }

        void SelectVolume(int volumeId) {
            var list = volumes.ToList();
            // An id past the end leaves every volume hidden; a negative id throws.
            if (list.Count > volumeId) {
                list[volumeId].gameObject.SetActive(true);
            }
        }

        void SelectAnyVolume() {
            var list = volumes.ToList();
            if (list.Count > 0) {
                list.GetRandom().gameObject.SetActive(true);
            }
        }

        public void Bake() {
            // GetComponentsInChildren skips inactive objects by default, so all volumes are shown
            // first to reach their lanes, and they stay shown afterwards.
            SetActiveVolumes(true);
            foreach (var lane in GetComponentsInChildren<LaneBase>()) {
                lane.Bake();
                lane.ResetLength();
                lane.GetTotalLength();
            }
        }

        public IEnumerable<string> Validate() {
            var starts = GetComponentsInChildren<Point>().Where(x => x.type == Point.Type.Start).ToList();
            // An empty result means no problems were found; position and rotation are checked only
            // when exactly one start point exists.
            if (starts.Count() == 0) {
                yield return "no start point";
            } else if (starts.Count() > 1) {
                yield return "too many start points";
            } else {
                // The single start point must sit on the block's own transform, since startPoint
                // returns that transform.
                if (starts[0].transform.position != transform.position) {
                    yield return "invalid start position";
                }
                if (starts[0].transform.rotation != transform.rotation) {
                    yield return "invalid start rotation";
                }
            }
            var ends = GetComponentsInChildren<Point>().Where(x => x.type == Point.Type.End);
                 

            if (ends.Count() == 0) {
                yield return "no end point";
            }
            if (ends.Count() > 1) {
                yield return "too many end points";
            }

        }
    }
}
