/*
 * Records how the player died. A wall death carries a contact point, a surface normal and a heavy
 * flag. A fall death gets zero vectors and heavy set to false. The kind is private, so isWall is
 * the only way to tell the two apart from outside.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class DeathInfo
	{
		public enum Type
		{
			Wall,
			Fall
		}
		
		Type m_type;
		Vector3 m_contactPoint;
		Vector3 m_normal;
		bool m_heavy;
		
		public DeathInfo(Type type, Vector3 contactPoint, Vector3 normal, bool heavy)
		{
			m_type = type;
			m_contactPoint = contactPoint;
			m_normal = normal;
			m_heavy = heavy;
		}
		
		public Vector3 contactPoint
		{
			get { return m_contactPoint; }
		}
		
		public Vector3 normal
		{
			get { return m_normal; }
		}
		
		public bool heavy
		{
			get { return m_heavy; }
		}
		
		public bool isWall
		{
			get { return m_type == Type.Wall; }
		}
		
		public static DeathInfo Wall(Vector3 contactPoint, Vector3 normal, bool heavy)
		{
			return new DeathInfo(Type.Wall, contactPoint, normal, heavy);
		}
		
		public static DeathInfo Fall()
		{
			return new DeathInfo(Type.Fall, Vector3.zero, Vector3.zero, false);
		}
	}
}
