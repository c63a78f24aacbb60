/*
 * Feeds the serialized flick type to a touching AutoRunner's Input, so only objects that are
 * AutoRunner react.
 */
using Runner.InGame.BlockedStages;
using UnityEngine;

namespace Runner.InGame
{

    public class Hint : StageGimmick
    {
        [SerializeField]
        FlickInput.Type m_input;

		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if(obj is AutoRunner)
			{
				(obj as AutoRunner).Input(m_input);
				return true;
			}
			return false;
		}
    }

}
