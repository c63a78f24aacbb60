/*
 * Every 0.3 seconds, points the AfterImage2 on this object at the chosen transform and captures a
 * mesh. It repeats for as long as the object lives.
 */
using UnityEngine;
using System.Collections;

namespace Runner.InGame
{
	public class DebugAfterImageDriver : MonoBehaviour
	{
		[SerializeField]
		Transform m_transform;
		
		IEnumerator Start()
		{
			var img = GetComponent<AfterImage2>();
	
			while (true)
			{
				yield return new WaitForSeconds(0.3f);
	
				img.SetTransform(m_transform);
				img.CaptureMesh();
			}
		}
	}
}
