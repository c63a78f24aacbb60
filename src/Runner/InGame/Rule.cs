/*
 * Base rule; isFinished stays false unless a subclass overrides it.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class Rule
	{
		public virtual bool isFinished
		{
			get { return false; }
		}
	}
}
