/*
 * Describes a straight track piece as a set of parallel lanes between two end points, spaced by
 * the segment width and oriented by its transform. Runners read its direction vectors to move and
 * face along it. FindNearestCrossPoint snaps a landing point onto the closest lane.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Runner.InGame
{
    public class Segment : MonoBehaviour
    {
        private const float s_speed = 6.5f;
        [SerializeField]
        Transform m_start;
        [SerializeField]
        Transform m_end;
        /// <summary>
        /// Distance between neighbouring lanes, and the length of GetRightVector.
        /// </summary>
        [SerializeField]
        float m_segmentWidth;
        [SerializeField]
        bool m_runnable;
        /// <summary>
        /// Lanes on each side of the centre one: 1 gives three lines, at offsets -1, 0 and 1.
        /// </summary>
        [SerializeField]
        int m_numSegments = 1;
        [SerializeField]
        float m_speed = s_speed;
        [SerializeField]
        bool m_arrowTurn = true;

        public bool arrowTurn
        {
            get
            {
                return m_arrowTurn;
            }
        }

        public bool runnable
        {
            get
            {
                return m_runnable;
            }
        }

        public float speed
        {
            get
            {
                return m_speed;
            }
        }

        public Vector3 upVector
        {
            get
            {
                return GetUpVector(Vector3.zero);
            }
        }

        public Vector3 forwardVector
        {
            get
            {
                return GetForwardVector(Vector3.zero);
            }
        }

        public Vector3 rightVector
        {
            get
            {
                return GetRightVector(Vector3.zero);
            }
        }

        /// <summary>
        /// The result does not depend on worldPos. Its length is m_speed, so it doubles as a
        /// velocity.
        /// </summary>
        public Vector3 GetForwardVector(Vector3 worldPos)
        {
            return transform.TransformDirection(Vector3.forward).normalized * m_speed;
        }

        public Vector3 GetUpVector(Vector3 worldPos)
        {
            return transform.TransformDirection(Vector3.up);
        }

        public Vector3 GetRightVector(Vector3 worldPos)
        {
            return transform.TransformDirection(Vector3.right) * m_segmentWidth;
        }

        /// <summary>
        /// Unlike TransformDirection, this includes the transform's scale: with scale 2, (1, 0, 0)
        /// gives a vector of length 2 along its right.
        /// </summary>
        public Vector3 TransformDirectionWithScale(Vector3 direction)
        {
            return transform.TransformPoint(direction) - transform.position;
        }

        class Line
        {
            public Vector3 begin;
            public Vector3 end;

            public Line(Vector3 begin, Vector3 end)
            {
                this.begin = begin;
                this.end = end;
            }
        }

        IEnumerable<Line> GetLines()
        {
            for (int i = -m_numSegments; i < m_numSegments + 1; ++i)
            {
                yield return new Line(
                    m_start.position + i * this.GetRightVector(Vector3.zero),
                    m_end.position + i * this.GetRightVector(Vector3.zero)
                    );
            }
        }

        void OnDrawGizmos()
        {
            Gizmos.color = new Color(1f, 0.5f, 0.5f, 0.5f);
            foreach (var line in GetLines())
            {
                Gizmos.DrawLine(line.begin, line.end);
            }

            Gizmos.matrix = Matrix4x4.identity;
            Gizmos.color = new Color(0.5f, 0.5f, 1f, 0.8f);
            Gizmos.DrawLine(transform.position, transform.position + GetRightVector(transform.position));
        }

        /// <summary>
        /// Projects pos onto every lane and keeps the closest point. With no lanes, pos comes back
        /// unchanged.
        /// </summary>
        public Vector3 FindNearestCrossPoint(Vector3 pos)
        {
            Vector3 retVal = pos;
            float minValue = float.PositiveInfinity;
            foreach (var line in GetLines())
            {
                var pt = FindNearest(line.begin, line.end, pos);
                var distance = Vector3.Distance(pt, pos);

                if (distance < minValue)
                {
                    minValue = distance;
                    retVal = pt;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Clamps the projection of point onto the segment from lineFrom to lineTo. For a line from
        /// (0,0,0) to (0,0,10) and point (2,0,4), a is 40, t is 4 and the result is (0,0,4). Points
        /// behind the start, and lines of zero length, return lineFrom.
        /// </summary>
        private Vector3 FindNearest(
            Vector3 lineFrom, Vector3 lineTo,
            Vector3 point)
        {
            var vv = point - lineFrom;
            var v2 = lineTo - lineFrom;

            float a = Vector3.Dot(vv, v2);
            if (a > 0)
            {
                float v2Length = v2.magnitude;
                float t = a / v2Length;

                if (t < v2Length)
                {
                    return lineFrom + v2 * (t / v2Length);
                }

                return lineTo;
            }
            else
            {
                return lineFrom;
            }
        }
    }
}
