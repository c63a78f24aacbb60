/*
 * Carries read-only tutorial settings and, on Player contact, emits the Tutorial event with itself
 * as the parameter, so listeners read direction, level, duration and the two flags.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
    public class TutorialInvoker : StageGimmick
    {
        [SerializeField]
        FlickInput.Type m_direction;

        public FlickInput.Type direction
        {
            get { return m_direction; }
        }

        [SerializeField]
		int m_level;

        public int level
        {
            get { return m_level; }
        }

        [SerializeField]
		bool m_isAchiever;

		public bool isAchiever
		{
			get { return m_isAchiever; }
		}

        [SerializeField]
		float m_duration = 0.5f;
		public float duration
		{
			get { return m_duration; }
		}

		[SerializeField]
		bool m_isTrick;
		public bool isTrick
		{
			get { return m_isTrick; }
		}

		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if (obj is Player)
			{
				// Passing this lets a listener read every setting from one argument.
				GameEventManager.Emit(GameEvent.Tutorial, this);
				return true;
			}
			return false;
		}
    }

}
