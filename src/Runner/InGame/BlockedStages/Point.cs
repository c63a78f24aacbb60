/*
 * Marks a position of type Normal, Start or End inside a lane, found by searching upward through
 * its parents, and draws a red cube plus a green line along its local up, faint normally and
 * stronger when selected.
 */
namespace Runner.InGame.BlockedStages
{
using UnityEngine;

public class Point : MonoBehaviour
{
	public enum Type
	{
		Normal,
		Start,
		End,
	}

	[SerializeField] Type m_type;

	public Type type { get { return m_type; } }
	public LaneBase lane { get { return this.GetComponentUpwards<LaneBase>(); } }

	void OnDrawGizmos()
	{
		DrawGizmos(0.2f);
	}

	void OnDrawGizmosSelected()
	{
		DrawGizmos(0.9f);
	}

	void DrawGizmos(float alpha)
	{
		Gizmos.color = new Color(1, 0, 0, alpha);
		Gizmos.DrawCube(transform.position, Vector3.one * 0.3f);
		Gizmos.color = new Color(0, 1, 0, alpha);
		Gizmos.DrawLine(transform.position, transform.position + transform.TransformDirection(Vector3.up));
	}
}
}
