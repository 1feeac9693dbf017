// Stand-in for the desktop broker's SDK types (Obrotro.PS.Commands), which the XenDesktop
// activity library (108) binds to and hands to the broker's commands. A plain stand-in: it holds
// the members the activities read and write, in memory; the broker's commands are in Commands.cs.
using System.Collections.Generic;
using System.Drawing;
using System.Security.Principal;

namespace Obrotro.PS.Commands
{
    // A desktop group as the broker returns it; the activities edit it and send it back.
    public class XdDesktopGroup
    {
        private readonly List<XdVirtualDesktop> desktops = new List<XdVirtualDesktop>();
        private readonly List<XdUser> users = new List<XdUser>();

        public string Name { get; set; }
        public string Description { get; set; }
        public XdAssignmentBehavior AssignmentBehavior { get; set; }
        public bool Enabled { get; set; }
        public XdGroupHostingSettings HostingSettings { get; set; }
        public Icon Icon { get; set; }
        public List<XdVirtualDesktop> Desktops { get { return desktops; } }
        public List<XdUser> Users { get { return users; } }
    }

    // A virtual desktop (machine) that a group holds.
    public class XdVirtualDesktop
    {
        public string AssignedUserName { get; set; }
        public SecurityIdentifier AssignedUserSid { get; set; }
        public bool MaintenanceMode { get; set; }
    }

    // A user assigned to a desktop group.
    public class XdUser
    {
        public string Name { get; set; }
    }

    // The open connection to the broker that every command takes as AdminConnection (New-XdAdminConnection).
    public class XdAdminConnection
    {
        public string ControllerName { get; set; }
        public int OpenTimeoutSeconds { get; set; }

        public override string ToString()
        {
            return ControllerName;
        }
    }

    // The hosting (hypervisor) settings of a desktop group.
    public class XdGroupHostingSettings { }

    // How a group's desktops are handed to users.
    public enum XdAssignmentBehavior
    {
        Pooled,
        AssignOnFirstUse,
        PreAssigned
    }

    // The WCF binding a connection uses to reach the broker's services.
    public enum XdWcfBinding
    {
        Default
    }
}
