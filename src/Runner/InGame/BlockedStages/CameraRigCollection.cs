/*
 * Gathers every CameraRig under this object on Awake. UseRandom asks the GameCamera to blend to
 * one of them chosen at random.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Runner.InGame.BlockedStages
{
	public class CameraRigCollection : MonoBehaviour
	{
		List<CameraRig> m_cameraRigs = new List<CameraRig>();
		void Awake()
		{
			foreach (var c in GetComponentsInChildren<CameraRig>()) {
				m_cameraRigs.Add(c);
			}
		}

		public void UseRandom()
		{
			GameCamera.GetInstance().Blend(m_cameraRigs.GetRandom());
		}
	}
}
