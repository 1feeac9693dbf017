using System.Security.AccessControl;
using System.Security.Principal;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Represents an access control list (ACL) for a window station.
    /// </summary>
    internal sealed class WindowStationAccessRule : AccessRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowStationAccessRule"/> class with
        /// the specified identity, access mask, and access control type.
        /// </summary>
        /// <param name="identity">The identity.</param>
        /// <param name="rights">A bitwise combination of the access masks that
        /// specify the rights of the access rule.</param>
        /// <param name="type">The type of the access rule.</param>
        public WindowStationAccessRule(string identity, WindowStationRights rights,
            AccessControlType type)
            : this(new NTAccount(identity), (int)rights, false, InheritanceFlags.None, PropagationFlags.None, type)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowStationAccessRule"/> class with
        /// the specified parameters.
        /// </summary>
        /// <param name="identity">The identity.</param>
        /// <param name="accessMask">The mask that specifies the rights allowed or denied by this access rule.</param>
        /// <param name="isInherited">Indicates whether this access rule is inherited from a parent container. See <see cref="AccessRule.IsInherited"/>.</param>
        /// <param name="inheritanceFlags">Specifies the inheritance properties of this access rule. See <see cref="AccessRule.InheritanceFlags"/>.</param>
        /// <param name="propagationFlags">Specifies whether inherited access rules are automatically propagated.
        /// The propagation flags are ignored if inheritanceFlags is set to <b>None</b>. See <seealso cref="AccessRule.PropagationFlags"/>.</param>
        /// <param name="type">The type of the access rule.</param>
        internal WindowStationAccessRule(IdentityReference identity, int accessMask, bool isInherited,
            InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AccessControlType type)
            : base(identity, accessMask, isInherited, inheritanceFlags, propagationFlags, type)
        {
        }
    }
}
