/*
 * Marks a stretch of a lane, between start and end values from 0 to 1, and shows or hides a mesh
 * for it. Include converts a lane value with the lane's ConvertTime and tests it against the
 * range, both ends included. The mesh renderer is hidden one frame after Start and then shown only
 * between StartBoost and EndBoost game events.
 */
using UnityEngine;
using System.Collections;

namespace Runner.InGame.BlockedStages{
	public class NegativeArea : MonoBehaviour
	{




		[SerializeField]
		GameObject m_meshObject;

	

		[SerializeField, Range(0f, 1f)]
		private float m_start = 0.2f;

		[SerializeField, Range(0f, 1f)]
		private float m_end = 0.8f;

		public float start{
			get {
				return m_start;
			}
			set {
				m_start = value;
			}
		}

		public float end{
			get {
				return m_end;
			}
			set {
				m_end = value;
			}
		}


		/// <summary>
		/// Looked up on every access instead of cached.
		/// </summary>
		LaneBase lane{
			get{
				return GetComponent<LaneBase>();
			}
		}
	
		public GameObject meshObject{
			get{
				return m_meshObject;
			}
			set{ 
				m_meshObject = value;
			}
		}

		public MeshRenderer referencingRenderer{
			get{
				return m_meshObject.GetComponent<MeshRenderer>();
			}
		}


		/// <summary>
		/// With start 0.2 and end 0.8, a converted 0.8 is inside and 0.81 is not; if start is above
		/// end, nothing is included.
		/// </summary>
		public bool Include(float d){
			float v = lane.ConvertTime(d);
			return  v >= m_start && v <= m_end;
		}

		/// <summary>
		/// Hiding and subscribing wait one frame; OnDestroy removes the handler so the static event
		/// stops calling this object.
		/// </summary>
		IEnumerator Start(){
			yield return 0;
			referencingRenderer.enabled = false;

			GameEventManager.OnEvent += HandleEvent;
		}

		void OnDestroy(){
			GameEventManager.OnEvent -= HandleEvent;
		}

		void HandleEvent (GameEvent e, object param)
		{
			if (e == GameEvent.StartBoost) {
				referencingRenderer.enabled = true;
			}else if(e == GameEvent.EndBoost){
				referencingRenderer.enabled = false;
			}
		}




	}
}
