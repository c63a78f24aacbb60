/*
 * Holds a vertical speed plus a reserve that cushions falling. Jump sets the reserve to 1 and
 * raises the speed to at least the jump value. Gravity that pushes the speed below zero is paid
 * back from the reserve first. The comparison operators look only at the speed.
 */
using UnityEngine;


namespace Runner.InGame.BlockedStages
{
	public struct VerticalPower
	{
		public float value { get; private set; }
		public float extra { get; private set; }
		
		public bool hasNoEffect
		{
			get
			{
				return value == 0 && extra == 0;
			}
		}
		
		public void Jump(float jump)
		{
			extra = 1;
			value = Mathf.Max(value, jump);
		}
		
		public void ApplyGravity(float gravity)
		{
			value -= gravity;
			if (value < 0 && extra > 0)
			{
				// Example: value 0.3 and gravity 0.5 give -0.2. With extra at 1, the reserve
				// covers 0.2, leaving value at 0 and extra at 0.8.
				var _value = Mathf.Min(-value, extra);
				value += _value;
				extra -= _value;
			}
		}
		
		public void Reset()
		{
			value = 0;
			extra = 0;
		}
		
		public static bool operator <=(VerticalPower power, float val)
		{
			return power.value <= val;
		}
		
		public static bool operator >=(VerticalPower power, float val)
		{
			return power.value >= val;
		}
		
		public static bool operator <(VerticalPower power, float val)
		{
			return power.value < val;
		}
		
		public static bool operator >(VerticalPower power, float val)
		{
			return power.value > val;
		}
	}
}
