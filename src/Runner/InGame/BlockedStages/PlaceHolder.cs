/*
 * Marks a spot in a stage with an editor gizmo and, on Start, puts a prefab there. The prefab is
 * chosen from the serialized type. Start calls Bake, and Create maps the type to a prefab name and
 * loads it from Resources. Plain and tall walls use a rail variant when this object's Anchor sits
 * on a skating lane. Relocate then parents the instance at the holder's origin. The dynamic wall
 * also receives the holder's Anchor.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	[AddComponentMenu("Runner/RPlaceHolder")]
	public class PlaceHolder : MonoBehaviour
	{
		[SerializeField] Type m_type;
		public Type type {
			get { return m_type; }
			set { m_type = value; }
		}

		/// <summary>
		/// Numbers are explicit and not in declaration order (Stumbler is 3, TallWall is 4).
		/// Serialized scenes store the number, so renumbering changes what existing placeholders
		/// load.
		/// </summary>
		public enum Type
		{
			Coin = 0,
			Wall = 1,
			SlidingWall = 2,
			TallWall = 4,
			TallSlidingWall = 5,
			Stumbler = 3,
			Booster = 6,
			Tricker = 7,
			Goal = 8,
			DynamicWall = 9,
			HeavyWall = 10,
			SuperJump = 11,
			LeftTricker = 12,
			RightTricker = 13,
		}

		LaneBase lane {
			get { return transform.parent.GetComponent<LaneBase>(); }
		}

		/// <summary>
		/// True only when an Anchor is attached, has a lane, and that lane is skating. It selects
		/// the rail variants of Wall and TallWall.
		/// </summary>
		bool onRail {
			get {
				var a = GetComponent<Anchor>();
				if(a && a.lane && a.lane.skating)return true;
				return false;
			}
		}

		/// <summary>
		/// Gizmo tint: yellow for coins, pink for every other type.
		/// </summary>
		protected Color color {
			get {
				float alpha = 1.0f;
				if(m_type == Type.Coin)return new Color(1, 1, 0, alpha);
				else return new Color(1, 0.5f, 0.5f, alpha);
			}
		}

		void Start()
		{
			Bake();
		}

		GameObject Create(string name)
		{
			// Throws when no prefab exists under Prefabs with that name, because the null result
			// is instantiated.
			return Instantiate(Resources.Load("Prefabs/" + name)) as GameObject;
		}
	
		protected GameObject Create()
		{
			if(m_type == Type.Coin)return Create("Coin");
			else if(m_type == Type.Wall)
			{
				if(onRail) return Create("DeathWallRail");
				return Create("DeathWall");
			}
			else if(m_type == Type.SlidingWall)return Create("SlidingWall");
			else if(m_type == Type.TallWall)
			{
				if(onRail) return Create("TallDeathWallRail");
				return Create("TallDeathWall");
			}
			else if(m_type == Type.TallSlidingWall)return Create("TallSlidingWall");
			else if(m_type == Type.Stumbler)return Create("Stumbler");
			else if(m_type == Type.Booster)return Create("Booster");
			else if(m_type == Type.Tricker)return Create("Tricker");
			else if(m_type == Type.LeftTricker)return Create("LeftTricker");
			else if(m_type == Type.RightTricker)return Create("RightTricker");
			else if(m_type == Type.Goal)return Create("Goal");
			else if(m_type == Type.DynamicWall){
				var go = Create("DynamicWall");
				go.GetComponent<DynamicWall>().Init(GetComponent<Anchor>());
				return go;
			}
			else if(m_type == Type.HeavyWall)return Create("HeavyWall");
			else if(m_type == Type.SuperJump)return Create("SuperJump");
			// Reached only by numbers outside the enum. Relocate would then receive null.
			return null;
		}

		protected void Bake()
		{
			Relocate(Create());
		}

		/// <summary>
		/// Assigning the parent keeps the world pose, so the local pose is zeroed afterwards to
		/// snap the instance onto the holder.
		/// </summary>
		void Relocate(GameObject go)
		{
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}

		void OnDrawGizmos()
		{
			Gizmos.matrix = transform.localToWorldMatrix;
			Gizmos.color = color;
			// A half-unit cube raised by a quarter unit, so its base rests on the holder's origin.
			Gizmos.DrawWireCube(Vector3.up * 0.25f, new Vector3(0.5f, 0.5f, 0.5f));
		}
	}
}
