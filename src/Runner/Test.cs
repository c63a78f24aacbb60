/*
 * Assertion that throws when its condition is false; Conditional removes each call, argument
 * included, from builds without DEBUG.
 */
using System;
using System.Diagnostics;

namespace Runner {
    public class Test
    {
        [Conditional("DEBUG")]
        public static void Assert(bool b)
        {
            if (!b) {
                throw new Exception("Assertion failed.");
            }
        }
    }
}
