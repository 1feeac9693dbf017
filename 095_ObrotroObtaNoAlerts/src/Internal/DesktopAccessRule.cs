using System.Security.AccessControl;
using System.Security.Principal;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Represents an access control list (ACL) entry for a desktop.
    /// </summary>
    internal sealed class DesktopAccessRule : AccessRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DesktopAccessRule"/> class with
        /// the specified identity, access mask, and access control type.
        /// </summary>
        public DesktopAccessRule(string identity, DesktopRights rights, AccessControlType type)
            : this(new NTAccount(identity), (int)rights, false, InheritanceFlags.None, PropagationFlags.None, type)
        {
        }

        internal DesktopAccessRule(IdentityReference identity, int accessMask, bool isInherited,
            InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AccessControlType type)
            : base(identity, accessMask, isInherited, inheritanceFlags, propagationFlags, type)
        {
        }
    }

    /// <summary>
    /// Represents the audit rule of a desktop.
    /// </summary>
    internal sealed class DesktopAuditRule : AuditRule
    {
        internal DesktopAuditRule(IdentityReference identity, int accessMask, bool isInherited,
            InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AuditFlags auditFlags)
            : base(identity, accessMask, isInherited, inheritanceFlags, propagationFlags, auditFlags)
        {
        }
    }
}
