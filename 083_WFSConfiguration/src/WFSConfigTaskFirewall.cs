/*
 * A configuration task that, when asked, opens a TCP port in the Windows firewall by running
 * netsh, then checks through Helpers that the port is open and reports the result in TaskStatus.
 * The status goes from Running to Succeeded or Failed, and when no opening was requested the task
 * just succeeds. Any exception, including one built from netsh error output, marks the task Failed
 * instead of propagating.
 */
using System;
using System.Diagnostics;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using WFSConfiguration.Properties;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSConfiguration
{
    public class WFSConfigTaskFirewall : WFSConfigTaskBase
    {
        /// <summary>
        /// Only true triggers the port opening; false and null both skip it.
        /// </summary>
        private bool? bOpenFirewallPort;

        public WFSConfigTaskFirewall(bool? bOpenFirewallPort)
        {
            this.TaskTitle = "Firewall configuration";
            this.bOpenFirewallPort = bOpenFirewallPort;
        }

        #region overrides

        public override void Execute()
        {
            TaskStatus = Status.Running;

            try
            {
                base.Execute();

                bool? isFirewallOpen;
                if (bOpenFirewallPort == true)
                {
                    OpenFirewallPort();

                    // Success depends on this read-back, not on netsh itself; a null or false
                    // answer fails the task.
                    isFirewallOpen = Helpers.IsFirewallPortOpen();
                    if (isFirewallOpen == true)
                    {
                        TaskStatus = Status.Succeeded;
                    }
                    else
                    {
                        TaskStatus = Status.Failed;
                    }
                }
                // Still Running only when no opening was requested, and that case counts as
                // success.
                if (TaskStatus == Status.Running)
                {
                    TaskStatus = Status.Succeeded;
                }
            }
            catch
            {
                TaskStatus = Status.Failed;
            }
        }

        private void OpenFirewallPort()
        {
            // Adds an enabled rule for TCP port 8010 through the netsh firewall context.
            string arguments = @"firewall set portopening protocol=TCP port=8010 name=""Obrotro Workflow Studio Runtime"" mode=enable";

            ProcessStartInfo pinfo = new ProcessStartInfo("netsh", arguments);
            pinfo.RedirectStandardOutput = false;
            pinfo.RedirectStandardError = true;
            pinfo.UseShellExecute = false;
            pinfo.WindowStyle = ProcessWindowStyle.Hidden;
            pinfo.ErrorDialog = false;
            pinfo.CreateNoWindow = true;

            Process p = new Process();
            p.StartInfo = pinfo;
            p.Start();

            // Standard error is drained before waiting, so the child process cannot block on a
            // full pipe buffer; standard output is not redirected.
            string stderr = p.StandardError.ReadToEnd();
            // Waits at most 60000 ms, which is 60 seconds; after a timeout the method carries on
            // regardless.
            p.WaitForExit(60000);

            // Any text on standard error counts as failure, whatever the exit code, and the
            // exception carries that text.
            if (stderr.Length > 0)
            {
                throw new System.ApplicationException(stderr);
            }
        }

        private void CloseFirewallPort()
        {
            // Removes the TCP 8010 rule with the same process setup as OpenFirewallPort, but waits
            // with no timeout.
            string arguments = "firewall delete portopening protocol=TCP port=8010";
            ProcessStartInfo pinfo = new ProcessStartInfo("netsh", arguments);
            pinfo.RedirectStandardOutput = false;
            pinfo.RedirectStandardError = true;
            pinfo.UseShellExecute = false;
            pinfo.WindowStyle = ProcessWindowStyle.Hidden;
            pinfo.ErrorDialog = false;
            pinfo.CreateNoWindow = true;

            Process p = new Process();
            p.StartInfo = pinfo;
            p.Start();

            string stderr = p.StandardError.ReadToEnd();
            p.WaitForExit();

            if (stderr.Length > 0)
            {
                throw new System.ApplicationException(stderr);
            }
        }

        #endregion
    }
}
