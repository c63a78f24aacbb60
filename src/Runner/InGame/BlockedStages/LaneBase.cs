/*
 * Abstract base for a lane path parameterised by time from 0 to 1. Subclasses supply the raw
 * point, rotation and up vector. The public GetXAtTime methods first pass time through
 * ConvertTime, whose table RebuildPoint builds so that equal steps in time cover roughly equal
 * distance. Total length is cached in m_length, where -1 means unknown; both it and the table are
 * serialized so baked values persist. Start adds RailStart and RailEnd prefabs at both ends of
 * skating lanes, or decoration to objects whose name starts with MainLane.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public abstract class LaneBase : MonoBehaviour
	{
		#region serialized properties
		public enum Type : int
		{
			Running = 0,
			Skating = 1,
		}

		public const int Div = 30;
		public const int HighDiv = 2000;

		[SerializeField]
		Type m_type;
		[SerializeField]
		int m_group = 0;
		[SerializeField]
		bool m_permitJump = true;
		[SerializeField]
		bool m_permitLaneChange = true;
		#endregion

		#region inspector informations
		[SerializeField]
		[HideInInspector]
		float m_length = -1;
		[SerializeField]
		[HideInInspector]
		float[] m_pointConvertTable;
		#endregion

		#region properties calculated by another methods
		public bool permitJump
		{
			get { return m_permitJump;}
		}
		public bool permitLaneChange
		{
			get { return m_permitLaneChange;}
		}
		public Type type
		{
			get {return m_type;}
		}
		public int group
		{
			get {return m_group;}
		}

		public bool skating
		{
			get { return m_type == Type.Skating; }
		}

		public Lane nextLane
		{
			get {return m_nextLane;}
		}
		private Lane m_nextLane = null;
		#endregion

		#region public members
		public Block block
		{
			get
			{
				// The walk starts at this transform, so a Block on the lane's own object counts.
				for (Transform t = transform; t != null; t = t.parent)
				{
					var block = t.GetComponent<Block>();
					if (block != null)
					{
						return block;
					}
				}

				return null;
			}
		}
		#region distance

		public float GetDistanceAtTime(float t)
		{
			// The convert table makes time proportional to distance, so time times the total length.
			return t * GetTotalLength();
		}
		#endregion
		public Vector3 GetPointAtTime(float t)
		{
			return GetPointAtTimeImpl(ConvertTime(t));
		}
		public Quaternion GetRotationAtTime(float t)
		{
			return GetRotationAtTimeImpl(ConvertTime(t));
		}
		public Vector3 GetUpVecAtTime(float t)
		{
			return GetUpVecAtTimeImpl(ConvertTime(t));
		}

		#region length
		public void ResetLength()
		{
			m_length = -1;
		}

		public float GetTotalLength()
		{
			// Length is computed from 30 samples through converted time and cached until
			// ResetLength or RebuildPoint.
			if (m_length == -1)
			{
				m_length = this._GetTotalLength();
			}

			return m_length;
		}

		public Matrix4x4 GetMatrixAtTime(float time)
		{
			return GetMatrixAtTimeImpl(ConvertTime(time));
		}

		public Matrix4x4 GetMatrixAtTimeImpl(float time)
		{
			return Matrix4x4.TRS(GetPointAtTimeImpl(time), GetRotationAtTimeImpl(time), Vector3.one);
		}

		public Matrix4x4 GetInverseMatrixAtTime(float time)
		{
			return GetInverseMatrixAtTimeImpl(ConvertTime(time));
		}

		Matrix4x4 GetInverseMatrixAtTimeImpl(float time)
		{
			return GetMatrixAtTimeImpl(time).inverse;
		}
		#endregion
		#region convertion
		protected bool	hasConvertTable
		{
			get {return m_pointConvertTable != null && m_pointConvertTable.Length > 0;}
		}

		public float ConvertTime(float t)
		{
			if (!hasConvertTable)
			{
				return t;
			}

			if (t <= 0 || t >= 1)
			{
				return t;
			}

			// Here t lies strictly inside 0..1, so i is 0..29 and i+1 is at most 30. For example,
			// t=0.51 gives i=15 and d≈0.3, a lerp 30% of the way from entry 15 to entry 16.
			int i = (int)(t * Div);
			float d = (t * Div) % 1;
			return Mathf.Lerp(m_pointConvertTable[i], m_pointConvertTable[i + 1], d);
		}
		#endregion
		public float GetPosition(Vector3 fromPosition, RaycastHit hit)
		{
			return GetComponent<CurvedCollider>().GetPosition(fromPosition, hit);
		}

		public void RebuildPointIfNeeded()
		{
			if (!hasConvertTable)
			{
				RebuildPoint();
			}
		}

		public void RebuildPoint()
		{
			// The table is cleared first so that GetRawTotalLength, which samples through
			// ConvertTime, measures raw parameter and not an old table.
			m_pointConvertTable = null;

			// This is the target arc length per entry. The loop records the raw parameter each
			// time accumulated length passes the next multiple, framed by 0 and 1; for example, a
			// 60-unit lane gets an entry near every 2 units.
			float normalLength = this.GetRawTotalLength() / Div;

			float[] indices = this.GetTimes(HighDiv).ToArray();
			float counter = 0;
			float times = 1;
			float lastPos = 0;
			List<float> converted = new List<float>();
			converted.Add(0);
			for (int i = 1; i < indices.Length; ++i)
			{
				float pos = indices[i];
				counter += (GetPointAtTimeImpl(lastPos) - GetPointAtTimeImpl(pos)).magnitude;

				if (counter >= times * normalLength)
				{
					times++;
					converted.Add(pos);
				}
				lastPos = indices[i];
			}
			converted.Add(1);

			m_pointConvertTable = converted.ToArray();

			// This equals the raw length measured at 2000 samples.
			m_length = normalLength * Div;
		}

		public void Bake()
		{
			RebuildPoint();
		}
		#endregion


		#region unity functions

		public bool IsDirectConnected(LaneBase other)
		{
			if (other == null)
			{
				return false;
			}

			// True when either end of this lane lies within 0.01 of the opposite end of other.
			return (GetPointAtTime(0) - other.GetPointAtTime(1)).magnitude < 0.01f ||
				   (GetPointAtTime(1) - other.GetPointAtTime(0)).magnitude < 0.01f;
		}


		//@実行時にレールを配置する
		void Start()
		{
			if (skating)
			{
				LocateObjectAt("Prefabs/RailStart", 0);
				LocateObjectAt("Prefabs/RailEnd", 1);
			}
			else if (name.StartsWith("MainLane"))
			{
				gameObject.AddComponent<LaneDecoration>();
			}
		}

		void LocateObjectAt(string name, float pos)
		{
			GameObject prefab = UnityEngine.Resources.Load(name) as GameObject;
			GameObject go = Instantiate(prefab) as GameObject;
			// The spawned prefab is parented to the lane and placed at the lane's point and
			// rotation at pos.
			go.transform.parent = transform;
			go.transform.position = GetPointAtTime(pos);
			go.transform.rotation = GetRotationAtTime(pos);
		}
		#endregion

		#region abstruct

		public abstract bool hasTrickArea { get; }

		public abstract Vector3 GetPointAtTimeImpl(float t);
		public abstract Quaternion GetRotationAtTimeImpl(float t);
		public abstract Vector3 GetUpVecAtTimeImpl(float f);

		public abstract bool CanDrawGizmos();
		#endregion
	}
}
