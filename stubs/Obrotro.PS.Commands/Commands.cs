// Stand-in for the desktop broker's PowerShell snap-in (XDCommands): the cmdlets that the XenDesktop activity
// library runs, on a broker kept in memory in this process (one list of desktop groups per controller name;
// XdBroker.DesktopGroups stands for what the broker's administrators have set up). No broker is reached.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;

namespace Obrotro.PS.Commands
{
    /// <summary>The brokers of this process, by controller name.</summary>
    public static class XdBroker
    {
        private static readonly Dictionary<string, List<XdDesktopGroup>> groups = new Dictionary<string, List<XdDesktopGroup>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The desktop groups of the broker on that controller.</summary>
        public static List<XdDesktopGroup> DesktopGroups(string controllerName)
        {
            lock (groups)
            {
                List<XdDesktopGroup> list;
                if (!groups.TryGetValue(controllerName, out list))
                    groups[controllerName] = list = new List<XdDesktopGroup>();
                return list;
            }
        }
    }

    /// <summary>Installing it (installutil) registers the snap-in under the name that Add-PSSnapin takes.</summary>
    [RunInstaller(true)]
    public class XdCommandsSnapIn : PSSnapIn
    {
        public override string Name { get { return "XDCommands"; } }
        public override string Vendor { get { return "Obrotro"; } }
        public override string Description { get { return "Desktop broker administration cmdlets."; } }
    }

    /// <summary>New-XdAdminConnection: a connection to the broker on the named controller (this machine when none is named).</summary>
    [Cmdlet(VerbsCommon.New, "XdAdminConnection")]
    public class NewXdAdminConnectionCommand : Cmdlet
    {
        public NewXdAdminConnectionCommand()
        {
            OpenTimeoutSeconds = 60;
            ImaProxyPort = 80;
            HostingManagementPort = 80;
        }

        [Parameter(Position = 0)]
        public string Name { get; set; }

        [Parameter]
        public int OpenTimeoutSeconds { get; set; }

        [Parameter]
        public int ImaProxyPort { get; set; }

        [Parameter]
        public int HostingManagementPort { get; set; }

        [Parameter]
        public XdWcfBinding ImaProxyBinding { get; set; }

        [Parameter]
        public XdWcfBinding HostingManagementBinding { get; set; }

        protected override void ProcessRecord()
        {
            if (OpenTimeoutSeconds <= 0)
                ThrowTerminatingError(new ErrorRecord(new ArgumentOutOfRangeException("OpenTimeoutSeconds", OpenTimeoutSeconds, "The open timeout must be a positive number of seconds."),
                    "InvalidOpenTimeout", ErrorCategory.InvalidArgument, OpenTimeoutSeconds));
            foreach (int port in new[] { ImaProxyPort, HostingManagementPort })
                if (port <= 0 || port > 65535)
                    ThrowTerminatingError(new ErrorRecord(new ArgumentOutOfRangeException("port", port, "A port is a number from 1 to 65535."),
                        "InvalidPort", ErrorCategory.InvalidArgument, port));
            WriteObject(new XdAdminConnection
            {
                ControllerName = string.IsNullOrEmpty(Name) ? Environment.MachineName : Name,
                OpenTimeoutSeconds = OpenTimeoutSeconds
            });
        }
    }

    /// <summary>Get-XdDesktopGroup: the broker's desktop groups, or those whose name matches a wildcard pattern.</summary>
    [Cmdlet(VerbsCommon.Get, "XdDesktopGroup")]
    public class GetXdDesktopGroupCommand : Cmdlet
    {
        [Parameter(Mandatory = true)]
        public XdAdminConnection AdminConnection { get; set; }

        [Parameter(Position = 0)]
        public string Name { get; set; }

        /// <summary>The controller to ask, in place of the connection's.</summary>
        [Parameter]
        public string AdminAddress { get; set; }

        protected override void ProcessRecord()
        {
            string controller = string.IsNullOrEmpty(AdminAddress) ? AdminConnection.ControllerName : AdminAddress;
            Regex pattern = new Regex("^" + Regex.Escape(string.IsNullOrEmpty(Name) ? "*" : Name).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            List<XdDesktopGroup> groups = XdBroker.DesktopGroups(controller);
            lock (groups)
                foreach (XdDesktopGroup group in groups.Where(g => pattern.IsMatch(g.Name ?? "")).ToList())
                    WriteObject(group);
        }
    }
}
