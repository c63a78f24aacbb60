using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
	public class AnimationPlayer : StageGimmick
	{
		[SerializeField]
		Animation m_target;

		[SerializeField]
		string m_clipName;
		
		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			// is caught in player?
			if(obj is BlockedStages.Player)
			{
				if (string.IsNullOrEmpty(m_clipName))
				{
					m_target.Play();
				}
				else
				{
					m_target.Play(m_clipName);
				}
			}

			return false;
		}
	}

    public class Booster : StageGimmick
    {
        [SerializeField]
        GameObject m_boostEffectPrefab;
        [SerializeField]
        GameObject m_model;

        /// <summary>
        /// True is returned after consuming a boost, false for other objects.
        /// </summary>
        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
            // get boosterd by player?
            if (obj is BlockedStages.Player)
            {
                (obj as BlockedStages.Player).Boost(2.5f);
                m_model.SetActive(false);

                return true;
            }

            return false;
        }
    }

	public class BossAwake : StageGimmick
	{
		[SerializeField]
		Boss m_bossPrefab;
		[SerializeField]
		Transform m_awakeTransform;

		public override bool InvokeImpl (Component obj, RaycastHit hit)
		{
			// Spawns for any object, unlike the other gimmicks here, which react only to the
			// player.
			var boss = Instantiate(m_bossPrefab) as Boss;
			boss.transform.parent = this.transform;
			boss.transform.position = m_awakeTransform.position;
            boss.transform.rotation = m_awakeTransform.rotation;

			return true;
		}
	}

	public class CameraRigBlender : StageGimmick
	{
		[SerializeField]
		CameraRig m_target;

		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if (obj is BlockedStages.Player)
			{
				GameCamera.GetInstance().Blend(m_target);
			}

			return false;
		}
	}

	public class CameraRigResetter : StageGimmick
	{
		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if (obj is BlockedStages.Player)
			{
				GameCamera.GetInstance().ResetRig();
			}

			return false;
		}
	}
}
