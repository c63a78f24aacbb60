/*
 * Wall gimmick that reports a hit to a touching Player and reacts to the HitResult that comes
 * back: a light wall is knocked away on Damage, and any wall dissolves on Break.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{

    public class DeathWall : StageGimmick
    {
        public enum HitResult
        {
            None,
            Break,
            Damage,
        }

		MeshRenderer m_renderer;

		Material m_mat;

		[SerializeField]
		bool m_heavy;

		void Awake()
		{
			m_renderer = GetComponentInChildren<MeshRenderer>();
		}

        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
            if (obj is BlockedStages.Player)
            {
				var runner = obj as BlockedStages.Player;
                var result = runner.Hit(DeathInfo.Wall(hit.point, hit.normal, m_heavy));
				// Emitted whatever HitResult comes back; None, or Damage on a heavy wall, gets no
				// further reaction.
				GameEventManager.Emit(GameEvent.DeathWall);

				if (result == HitResult.Damage && !m_heavy)
				{
					rigidbody.isKinematic = false;
					rigidbody.AddForce(transform.TransformDirection(Vector3.forward * 500 + Vector3.up * 400));
					rigidbody.AddTorque(Vector3.up * 500);
				}
				else if (result == HitResult.Break)
				{
					AudioSystem.GetInstance().PlaySE("CRUSH");
					// The loaded material is cloned so animating _Amount changes only this wall,
					// not the shared asset.
					m_mat = Instantiate(Resources.Load("Materials/BreakingWall")) as Material;
                    m_renderer.sharedMaterial = m_mat;

					// iTween calls OnUpdateDeleteAnimation by name each frame with a value going
					// from 1 to 0 over 0.3 s, so renaming that method stops the dissolve.
					iTween.ValueTo(
						gameObject,
						iTween.Hash(
							"from", 1, "to", 0, "time", 0.3f,
							"onupdate", "OnUpdateDeleteAnimation"
						)
					);
				}
				return true;
            }
			return false;
        }

        void OnUpdateDeleteAnimation(float f)
        {
            m_mat.SetFloat("_Amount", f);
        }
	}

}
