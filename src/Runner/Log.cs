/*
 * Calls to these methods compile away, arguments included, unless LOG_ENABLED is defined; the
 * bodies themselves do nothing.
 */
using UnityEngine;
using System.Diagnostics;

namespace Runner
{
    public static class Log
    {
        [Conditional("LOG_ENABLED")]
		public static void D(string msg)
		{
		}

		[Conditional("LOG_ENABLED")]
		public static void W(string msg)
		{
		}

		[Conditional("LOG_ENABLED")]
		public static void E(string msg)
		{
		}
    }

}
