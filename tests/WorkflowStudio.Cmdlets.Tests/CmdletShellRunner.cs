/*
 * Starts the example shell under mono as a child process on one snap-in and pipes the given lines
 * to its standard input. Once the shell exits, it returns everything the shell wrote to standard
 * output. The shell and snap-in paths are resolved against a root five folders above the test
 * assembly's own folder.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace WorkflowStudio.Cmdlets.Tests
{
    /// <summary>Runs lines of commands in the example shell (examples/CmdletShell) on one snap-in and returns what it printed.</summary>
    internal static class CmdletShellRunner
    {
        private static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CmdletShellRunner).Assembly.Location), "../../../../.."));

        public static string Run(string snapIn, IDictionary<string, string> environment, params string[] lines)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono",
                "\"" + Path.Combine(Root, "examples/CmdletShell/bin/Debug/net48/CmdletShell.exe") + "\" \"" + Path.Combine(Root, snapIn) + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            // A null environment adds no variables; given ones override the inherited values for
            // the child process only.
            foreach (KeyValuePair<string, string> variable in environment ?? new Dictionary<string, string>())
                start.EnvironmentVariables[variable.Key] = variable.Value;
            using (Process shell = Process.Start(start))
            {
                shell.StandardInput.Write(string.Join("\n", lines) + "\n");
                // Closing standard input lets the shell exit after the last line. Reading all
                // output before WaitForExit keeps a full pipe from blocking the child.
                shell.StandardInput.Close();
                string output = shell.StandardOutput.ReadToEnd();
                shell.WaitForExit();
                return output;
            }
        }
    }
}
