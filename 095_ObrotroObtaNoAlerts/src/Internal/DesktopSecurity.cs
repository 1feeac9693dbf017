using System;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Represents the security settings for a desktop.
    /// </summary>
    /// <seealso cref="DesktopAccessRule"/>
    /// <seealso cref="Desktop"/>
    internal class DesktopSecurity : NativeObjectSecurity
    {
        public DesktopSecurity(SafeDesktopHandle handle, AccessControlSections includeSections)
            : base(true, ResourceType.WindowObject, handle, includeSections)
        {
        }

        public override Type AccessRightType
        {
            get { return typeof(DesktopRights); }
        }

        public override Type AccessRuleType
        {
            get { return typeof(DesktopAccessRule); }
        }

        public override Type AuditRuleType
        {
            get { return typeof(DesktopAuditRule); }
        }

        public override AccessRule AccessRuleFactory(IdentityReference identityReference,
            int accessMask, bool isInherited, InheritanceFlags inheritanceFlags,
            PropagationFlags propagationFlags, AccessControlType type)
        {
            return new DesktopAccessRule(identityReference, accessMask, isInherited, inheritanceFlags, propagationFlags, type);
        }

        public override AuditRule AuditRuleFactory(IdentityReference identityReference,
            int accessMask, bool isInherited, InheritanceFlags inheritanceFlags,
            PropagationFlags propagationFlags, AuditFlags auditFlags)
        {
            return new DesktopAuditRule(identityReference, accessMask, isInherited, inheritanceFlags, propagationFlags, auditFlags);
        }

        public void AddAccessRule(DesktopAccessRule rule)
        {
            base.AddAccessRule(rule);
        }

        public bool RemoveAccessRule(DesktopAccessRule rule)
        {
            return base.RemoveAccessRule(rule);
        }

        /// <summary>
        /// Writes the sections changed since the descriptor was read to the desktop, then clears
        /// the modified flags; nothing is written when nothing changed.
        /// </summary>
        internal void Persist(SafeDesktopHandle handle)
        {
            this.WriteLock();
            try
            {
                AccessControlSections sections = AccessControlSections.None;
                if (AccessRulesModified)
                    sections |= AccessControlSections.Access;
                if (AuditRulesModified)
                    sections |= AccessControlSections.Audit;
                if (OwnerModified)
                    sections |= AccessControlSections.Owner;
                if (GroupModified)
                    sections |= AccessControlSections.Group;
                if (sections != AccessControlSections.None)
                {
                    Persist(handle, sections);
                    AccessRulesModified = false;
                    AuditRulesModified = false;
                    GroupModified = false;
                    OwnerModified = false;
                }
            }
            finally
            {
                this.WriteUnlock();
            }
        }
    }
}
