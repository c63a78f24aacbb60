/*
 * Tags a stage section with a difficulty from 0 to 5 and reads its number from the object's name.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	[AddComponentMenu("Runner/RVolume")]
	public class Volume : MonoBehaviour
	{
		[SerializeField, Range(0, 5)] int m_difficulty = 1;
		
		public int difficulty
		{
			get { return m_difficulty; }
		}
		
		public int volume
		{
			// Skips the first three characters of the name and parses the rest as an integer. This
			// throws if the rest is not a number.
			get { return System.Convert.ToInt32(name.Substring(3, name.Length - 3)); }
		}
	}
}
