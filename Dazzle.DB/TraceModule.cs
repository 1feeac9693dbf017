using System;
using System.Collections.Generic;
using System.IO;

namespace Dazzle.DB
{
    /// <summary>
    /// The trace output of one Dazzle process: a file "name.log" in the given directory, opened by
    /// Init and closed by Exit. Until Init, trace lines are dropped.
    /// </summary>
    public static class TraceModule
    {
        private static readonly object sync = new object();
        private static StreamWriter writer;

        public static void Init(string directory, string name, IEnumerable<string> args)
        {
            lock (sync)
            {
                Exit();
                Directory.CreateDirectory(directory);
                writer = new StreamWriter(Path.Combine(directory, name + ".log"), true);
                writer.AutoFlush = true;
                Write("Trace", "Start " + name + " args=" + string.Join(" ", args ?? new string[0]));
            }
        }

        public static void Exit()
        {
            lock (sync)
            {
                if (writer != null)
                {
                    writer.Dispose();
                    writer = null;
                }
            }
        }

        internal static void Write(string category, string line)
        {
            lock (sync)
            {
                if (writer != null)
                    writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, category, line);
            }
        }
    }
}
