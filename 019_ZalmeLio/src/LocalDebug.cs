/*
 * Sends diagnostic messages to System.Diagnostics.Trace, formatting them with String.Format first
 * when arguments are given.
 */
using System;
using System.Diagnostics;

namespace ZalmeLio
{
    static class LocalDebug
    {
        public static void WriteLine(string s)
        {
            Trace.WriteLine(s);
        }

        public static void WriteLine(string format, params Object[] args)
        {
            WriteLine(String.Format(format, args));
        }
    }
}
