/*
 * Spins a coin while it is visible and collects it when a Player touches it.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{

    public class Coin : StageGimmick
    {
		[SerializeField]
		Transform m_model;

		[SerializeField]
		MeshRenderer m_renderer;

		/// <summary>
		/// Phase in degrees from squared distance to world origin: at (1, 2, 0) it is 5 * 10 = 50,
		/// so nearby coins spin out of step.
		/// </summary>
		float offset
		{
			get { return transform.position.sqrMagnitude * 10; }
		}

		void Awake()
		{
			enabled = false;
		}

		void Update()
		{
			m_model.localRotation = Quaternion.AngleAxis(Time.time * 200 + offset, Vector3.up);
		}

		void OnBecameInvisible()
		{
			enabled = false;
		}

		void OnBecameVisible()
		{
			enabled = true;
		}

        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
            var runner = obj as BlockedStages.Player;
            if (runner)
            {
                AudioSystem.GetInstance().PlayCoinSound();
                runner.GetCoin();
                GameEventManager.Emit(GameEvent.Coin);
                // Only the renderer is hidden; the object itself stays in the scene.
                m_renderer.enabled = false;
				return true;
            }
            return false;
        }
    }

}
