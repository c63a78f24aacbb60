/*
 * Moves a runner object each frame by handing movement to a swappable MoveMethod object. Awake
 * starts with a FreeMoveMethod falling straight down. Set places the runner on a lane, with or
 * without a model offset. While running, Update passes the single buffered flick input to the
 * current method, runs its Update and writes the result to the root transform and to the model
 * transform. Between these steps it checks for a pending method swap. Collision callbacks and Jump
 * go to the current method, and two coroutines wait for the model's height to cross a value.
 */
#define DEBUG

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Carcolider;
using Runner.InGame.BlockedStages.MoveMethods;

namespace Runner.InGame.BlockedStages
{
	public class LaneRunner : MonoBehaviour
	{
		[SerializeField]
		private bool m_running;
		[SerializeField]
		private bool m_useGravity = true;
		/// <summary>
		/// Model transform: its localPosition carries the method's offset from the lane point,
		/// while this component's own transform follows the lane itself.
		/// </summary>
		[SerializeField]
		private Transform m_actualTransform;

		[SerializeField]
		private float m_speed = 1f;
		[SerializeField]
		private float m_horizontalSpeed = 1f;
		[SerializeField]
		private bool m_dontFall;
		/// <summary>
		/// Checked by LaneOrientedMethod.TryChangeLane; when false, a lane change happens without
		/// the jump it would otherwise add.
		/// </summary>
		private bool m_permitJump = true;

		MoveMethod m_currentMove;
		Block m_lastBlock;
		FlickInput.Type m_lastInput;
		LaneChangeDetector m_laneChangeDetector;



		public bool running{
			get {
				return m_running;
			}
			set {
				m_running = value;	
			}
		}

		public bool useGravity{
			get {
				return m_useGravity;
			}
		}

		public Transform actualTransform{
			get {
				return m_actualTransform;
			}
		}


		public float speed{
			get {
				return m_speed;
			}
			set {
				m_speed = value;
			}
		}

		public float horizontalSpeed{
			get {
				return m_horizontalSpeed;
			}
			set {
				m_horizontalSpeed = value;
			}
		}

		public bool dontFall{
			get {
				return m_dontFall;
			}
			set {
				m_dontFall = value;
			}
		}

		public bool permitJump{
			get {
				return m_permitJump;
			}
			set {
				m_permitJump = value;
			}
		}


		public MoveMethod currentMove{
			get {
				return m_currentMove;
			}
		}	

		public LaneChangeDetector laneChangeDetector{
			get {
				return m_laneChangeDetector;
			}
		}
		
		/// <summary>
		/// grounded, isReadyForTrick, offset and fallen read m_currentMove directly; Awake sets it
		/// before any frame runs.
		/// </summary>
		public bool grounded{
			get {
				return m_currentMove.grounded;
			}
		}

		public bool isReadyForTrick{
			get {
				return m_currentMove.isReadyForTrick;
			}
		}

		/// <summary>
		/// With no current method, lane, virtualPosition and rotation return null, 0 and identity.
		/// </summary>
		public LaneBase lane{
			get {
				if(m_currentMove != null){
					return m_currentMove.lane;
				}
				return null;
			}
		}
			

		public float virtualPosition{
			get{
				if(m_currentMove != null){
					return m_currentMove.virtualPosition;
				}
				return 0f;
			}
		}

		public Quaternion rotation{
			get{
				if(m_currentMove != null){
					return m_currentMove.rotation;
				}
				return Quaternion.identity;
			}
		}

		public Vector3 modelWorldPos{
			get {
				return m_actualTransform.position;
			}
		}
			

		public Vector3 modelLocalPos{
			get {
				return m_actualTransform.localPosition;
			}
		}
			
		public Vector3 offset{
			get {
				return m_currentMove.offset;
			}
		}

		public bool fallen{
			get {
				return m_currentMove.fallen;
			}
		}




		/// <summary>
		/// A zero offset picks FollowLaneMethod, which keeps the model on the lane point. Any other
		/// offset picks FollowLaneAndFreeMoveMethod and moves the model by the offset, so (0,2,0)
		/// starts it 2 units above the lane. Both cases snap the root to the lane point at
		/// position.
		/// </summary>
		public void Set(LaneBase lane, float position, Vector3 offset){
			if(offset == Vector3.zero){
				m_currentMove = new FollowLaneMethod(this, lane, position);
				transform.position = lane.GetPointAtTime(position);
			}else{
				m_currentMove = new FollowLaneAndFreeMoveMethod(this, lane, position, offset);
				transform.position = lane.GetPointAtTime(position);
				m_actualTransform.localPosition = offset;
			}

		}
		void Awake(){
			m_currentMove = new FreeMoveMethod(this, Vector3.down, Vector3.up);
			m_laneChangeDetector = new LaneChangeDetector(this);
		}


		void Update ()
		{

			if (!m_running)
				return;

			// The first swap applies changes requested since the last frame, such as by
			// collisions, so the input below reaches the method now in charge.
			TryChangeMethod();

			if(m_lastInput.IsValid()){
				m_currentMove.OnInput(m_lastInput);
			}
			// The input is cleared whether or not it was valid, so each flick acts in one frame
			// only; OnInput just overwrites, so only the last flick before a frame counts.
			m_lastInput = FlickInput.Type.None;

			// Applies a jump or lane change requested by the input, so this frame's movement
			// already uses it.
			TryChangeMethod();
			var posRot = m_currentMove.Update();
			transform.position = posRot.pos;
			transform.rotation = posRot.rot;
			m_actualTransform.localPosition = posRot.modelPos;


			// Applies changes requested during movement, such as running off a lane end, so that
			// collisions and the next frame see the new method.
			TryChangeMethod();
		}

		/// <summary>
		/// Swaps only when the current method has a pending successor; otherwise the method stays.
		/// </summary>
		void TryChangeMethod(){
			MoveMethod tmpmove;
			if(m_currentMove.TryChangeMethod(out tmpmove)){
				m_currentMove = tmpmove;
			}
		}

		void OnCollide(RaycastHit hit){
			m_currentMove.OnCollide(hit);
		}

		void OnCollideActual(RaycastHit hit){
			m_currentMove.OnCollideActual(hit);
		}

		public void OnInput(FlickInput.Type type){
			m_lastInput = type;
		}






		/// <summary>
		/// Called from every LaneOrientedMethod constructor; records the lane's block and ignores
		/// null lanes.
		/// </summary>
		public void OnChangeLane(LaneBase lane){
			if(lane == null)
				return;
			if(m_lastBlock != lane.block){
				m_lastBlock = lane.block;
			}
		}

		void OnDrawGizmos(){
			if(Application.isPlaying){
				Gizmos.color = new Color(1f, 1f, 0f, 0.5f);
				Gizmos.DrawLine(transform.position, transform.position + rotation * (Vector3.right * 1.5f));
				Gizmos.DrawLine(transform.position, transform.position + rotation * (Vector3.left * 1.5f));
			}
		}


		public void Jump(float power){
			m_currentMove.Jump(power);
		}


		public void SendMsg(string msg){
			SendMsg(msg, null);
		}
		/// <summary>
		/// DontRequireReceiver makes messages such as OnGround and OnJump harmless when no
		/// component handles them.
		/// </summary>
		public void SendMsg(string msg, object arg){
			gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}

		public Coroutine WaitForVerticalUp(float pos){
			return StartCoroutine(_WaitForVerticalUp(pos));
		}

		public Coroutine WaitForVerticalDown(float pos = 0.0f){
			return StartCoroutine(_WaitForVerticalDown(pos));
		}

		/// <summary>
		/// Ends in the first frame where the offset's y moves from above pos to at or below it,
		/// checking once per frame. For pos 0, y going 1.2 then 0 ends it. If y starts at or below
		/// pos, it must first rise above pos.
		/// </summary>
		IEnumerator _WaitForVerticalDown(float pos){
			var lastPos = offset.y;
			while(true){
				if(lastPos > pos){
					if(offset.y <= pos){
						yield break;
					}
				}
				lastPos = offset.y;
				yield return 0;
			}
		}


		/// <summary>
		/// Mirror of the downward wait: ends when y moves from below pos to at or above it.
		/// </summary>
		IEnumerator _WaitForVerticalUp(float pos){
			var lastPos = offset.y;
			while(true){
				if(lastPos < pos){
					if(offset.y >= pos){
						yield break;
					}
				}
				lastPos = offset.y;
				yield return 0;
			}
		}
	}
}
