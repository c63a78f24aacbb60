/*
 * Trick gimmick that swaps its renderers' material on SuperTrickEnabled and SuperTrickDisabled
 * events, and starts a trick for a touching Player when its type is Normal.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{

    public class Tricker : StageGimmick
    {
        public enum Type
        {
            Normal,
            Left,
            Right,
        }

        [SerializeField]
        Type m_type;

        public Type type
        {
            get { return m_type; }
        }

		MeshRenderer[] m_renderers;

		void Start()
		{
			m_renderers = GetComponentsInChildren<MeshRenderer>();
			// Subscribes to a static event; OnDestroy must unsubscribe so destroyed trickers are
			// no longer called.
			GameEventManager.OnEvent += OnEvent;
		}

		void SetMaterial(Material mat)
		{
			foreach(var r in m_renderers)
			 r.sharedMaterial = mat;
		}

		void OnEvent(GameEvent evt, object param)
		{
			if(evt == GameEvent.SuperTrickEnabled)
			{
				SetMaterial(TrickerMaterialManager.GetInstance().specialMaterial);
			}
			else if(evt == GameEvent.SuperTrickDisabled)
			{
				SetMaterial(TrickerMaterialManager.GetInstance().normalMaterial);
			}
		}

		void OnDestroy()
		{
			GameEventManager.OnEvent -= OnEvent;
		}

        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
			if (obj is BlockedStages.Player)
			{
				var runner = obj as BlockedStages.Player;
				// Left and Right skip this block and still report true without calling the runner.
				if(m_type == Type.Normal)
				{
					runner.NormalTrick();
					// Runs WeakFreeTrick on the runner by name 0.2 s after the normal trick.
					runner.Invoke("WeakFreeTrick", 0.2f);
				}
				return true;
			}
			return false;
        }
    }

}
