using System.Security.AccessControl;
using System.Security.Principal;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Represents the audit rule of a window station.
    /// </summary>
    internal sealed class WindowStationAuditRule : AuditRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowStationAuditRule"/> class with
        /// the specified access mask, flags and identity objects.
        /// </summary>
        /// <param name="identity">The identity.</param>
        /// <param name="rights">A bitwise combination of the access masks that 
        /// specify the rights of the audit rule.</param>
        /// <param name="auditFlags">Flags that indicate the conditions that will
        /// cause audit messages to be generated in the security event log.</param>
        public WindowStationAuditRule(IdentityReference identity, WindowStationRights rights,
            AuditFlags auditFlags)
            : this(identity, (int)rights, false, InheritanceFlags.None, PropagationFlags.None, auditFlags)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowStationAuditRule"/> 
        /// class with specified type, access mask, flags and identity values.
        /// </summary>
        /// <param name="identity">The identity.</param>
        /// <param name="rights">A bitwise combination of the access masks that
        /// specify the rights of the audit rule.</param>
        /// <param name="auditFlags">Flags that indicate the conditions that will
        /// cause audit messages to be generated in the security event log.</param>
        public WindowStationAuditRule(string identity, WindowStationRights rights,
            AuditFlags auditFlags)
            : this(new NTAccount(identity), (int)rights, false, InheritanceFlags.None,
                  PropagationFlags.None, auditFlags)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowStationAuditRule"/> 
        /// class with specified parameters.
        /// </summary>
        /// <param name="identity">The identity.</param>
        /// <param name="accessMask">The mask that specifies the rights allowed or denied by this access rule.</param>
        /// <param name="isInherited">Indicates whether this access rule is inherited from a parent container. See <see cref="AccessRule.IsInherited"/>.</param>
        /// <param name="inheritanceFlags">Specifies the inheritance properties of this access rule. See <see cref="AccessRule.InheritanceFlags"/>.</param>
        /// <param name="propagationFlags">Specifies whether inherited access rules are automatically propagated.
        /// The propagation flags are ignored if inheritanceFlags is set to <b>None</b>. See <seealso cref="AccessRule.PropagationFlags"/>.</param>
        /// <param name="auditFlags">Flags that indicate the conditions that will cause audit messages to be 
        /// generated in the security event log.</param>
        internal WindowStationAuditRule(IdentityReference identity, int accessMask, bool isInherited,
            InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AuditFlags auditFlags)
            : base(identity, accessMask, isInherited, inheritanceFlags, propagationFlags, auditFlags)
        {
        }

        /// <summary>
        /// Gets the rights of the window station associated with this
        /// <see cref="WindowStationAuditRule"/>.
        /// </summary>
        /// <value>A bitwise combination of the <see cref="WindowStationRights"/>
        /// values that specify the rights that are associated with this
        /// <see cref="WindowStationAuditRule"/>.</value>
        public WindowStationRights WindowStationRights
        {
            // Read-only, because the rights are fixed when the rule is built. Every public
            // constructor creates an explicit, non-inherited rule with no inheritance or
            // propagation flags. The string constructor wraps the name in an NTAccount, which is
            // resolved to a SID only when the rule is used.
            get
            {
                // Casts the raw access mask back to WindowStationRights. Bits without a named
                // member are kept, so the value need not equal any single flag. Test a right with
                // a bitwise AND, not with equality. A combination of several rights is returned as
                // one value holding all of their bits.
                return (WindowStationRights)this.AccessMask;
            }
        }
    }
}
