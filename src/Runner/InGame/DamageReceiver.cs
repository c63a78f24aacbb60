/*
 * Sends the configured message to the receiver when a collider enters this trigger and
 * GetComponentUpwards finds a Weapon for it.
 */
using UnityEngine;
using Runner.InGame.Weapons;

namespace Runner.InGame
{
	public class DamageReceiver : MonoBehaviour
	{
		[SerializeField] GameObject m_receiver;
		[SerializeField] string m_message;
		
		void OnTriggerEnter(Collider collider)
		{
			if (collider.GetComponentUpwards<Weapon>())
			{
				m_receiver.SendMessage(m_message);
			}
		}
	}
}
