using System;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Represents the security settings for a window station.
    /// </summary>
    /// <seealso cref="WindowStationAccessRule"/>
    /// <seealso cref="WindowStationAuditRule"/>
    /// <seealso cref="WindowStation"/>
    internal class WindowStationSecurity : NativeObjectSecurity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowStationSecurity"/> class.
        /// </summary>
        public WindowStationSecurity()
            : base(true, ResourceType.WindowObject)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowStationSecurity"/> class 
        /// that describes either only access rules, only audit rules, or both types of rules.
        /// </summary>
        /// <param name="handle">The handle of the window station to associate with this <see cref="WindowStationSecurity"/>
        /// instance, or to use as a representation for a new window station being created.</param>
        /// <param name="includeSections">One or more of the <see cref="AccessControlSections"/> values that
        /// specifies which sections of the window station's security descriptor are described.
        /// </param>
        public WindowStationSecurity(SafeWindowStationHandle handle, AccessControlSections includeSections)
            : base(true, ResourceType.WindowObject, handle, includeSections)
        {
        }

        /// <summary>
        /// Gets the type of the rights for this object.
        /// </summary>
        /// <value>The type that represents the rights.</value>
        public override Type AccessRightType
        {
            get
            {
                // The base class uses this type to describe and check the rights carried in rules
                // for this object.
                return typeof(WindowStationRights);
            }
        }

        /// <summary>
        /// Gets the type of the access control list (ACL) rule for
        /// this object.
        /// </summary>
        /// <value>The access control list (ACL) rule.</value>
        public override Type AccessRuleType
        {
            get
            {
                return typeof(WindowStationAccessRule);
            }
        }

        /// <summary>
        /// Gets the type of the audit rule for this object.
        /// </summary>
        /// <value>The type that represents the audit rule.</value>
        public override Type AuditRuleType
        {
            get
            {
                // The base class uses this type when it builds audit rules for this object.
                return typeof(WindowStationAuditRule);
            }
        }

        /// <summary>
        /// Creates a new access control rule.
        /// </summary>
        /// <param name="identityReference">The identity to which the access rule applies.</param>
        /// <param name="accessMask">The mask that specifies the rights allowed or denied by the access rule.</param>
        /// <param name="isInherited"><b>true</b> if the access rule is inherited from a parent container; otherwise, <b>false</b>.</param>
        /// <param name="inheritanceFlags">An ORred bitwise combination (binary OR) of the <see cref="InheritanceFlags"/> values that specifies the inheritance properties of the access rule.</param>
        /// <param name="propagationFlags">An ORred bitwise combination (binary OR) of the <see cref="PropagationFlags"/> values that specifies whether inherited access rules are automatically propagated. The propagation flags are ignored if <paramref name="inheritanceFlags"/> is set to None.</param>
        /// <param name="type">One of the <see cref="AccessControlType"/> values that specifies whether the access is allowed or denied.</param>
        /// <returns>The <see cref="AccessRule"/> object that this method creates.</returns>
        public override AccessRule AccessRuleFactory(IdentityReference identityReference,
            int accessMask, bool isInherited, InheritanceFlags inheritanceFlags,
            PropagationFlags propagationFlags, AccessControlType type)
        {
            // The base class calls this when it rebuilds rules from the descriptor, e.g. in
            // GetAccessRules, so rules read back are WindowStationAccessRule instances.
            return new WindowStationAccessRule(identityReference, accessMask, isInherited, inheritanceFlags, propagationFlags, type);
        }

        /// <summary>
        /// Adds an access rule with the specified values.
        /// </summary>
        /// <param name="rule">The access rule to add.</param>
        /// <exception cref="ArgumentNullException">The rule is <b>null</b>.</exception>
        public void AddAccessRule(WindowStationAccessRule rule)
        {
            // The typed parameter allows only window station rules in. The change stays in memory
            // until Persist runs.
            base.AddAccessRule(rule);
        }

        /// <summary>
        /// Creates a new audit rule.
        /// </summary>
        /// <param name="identityReference">The identity to which the audit rule is applied.</param>
        /// <param name="accessMask">The mask that specifies the rights allowed or denied by the audit rule.</param>
        /// <param name="isInherited"><b>true</b> if the audit rule is inherited from a parent container; otherwise, <b>false</b>.</param>
        /// <param name="inheritanceFlags">An ORred bitwise combination (binary OR) of the <see cref="InheritanceFlags"/> values that specifies the inheritance properties of the audit rule.</param>
        /// <param name="propagationFlags">An ORred bitwise combination (binary OR) of the <see cref="PropagationFlags"/> values that specifies whether inherited audit rules are automatically propagated. The propagation flags are ignored if <paramref name="inheritanceFlags"/> is set to None.</param>
        /// <param name="auditFlags">Flags that indicate the conditions for which auditing is performed.</param>
        /// <returns>The <see cref="AuditRule"/> object that this method creates.</returns>
        public override AuditRule AuditRuleFactory(IdentityReference identityReference,
            int accessMask, bool isInherited, InheritanceFlags inheritanceFlags,
            PropagationFlags propagationFlags, AuditFlags auditFlags)
        {
            // Called by the base class for audit entries read from the descriptor. Such entries
            // exist only when the audit section was loaded.
            return new WindowStationAuditRule(identityReference, accessMask, isInherited, inheritanceFlags, propagationFlags, auditFlags);
        }

        /// <summary>
        /// Gets the access control sections that the current object has modified.
        /// </summary>
        /// <returns>One of the <see cref="AccessControlSections"/> values.</returns>
        internal AccessControlSections GetAccessControlSectionsFromChanges()
        {
            // Example: access rules changed alone gives Access, and access rules plus owner gives
            // Access | Owner. Nothing changed gives None.
            AccessControlSections persistSections = AccessControlSections.None;
            if (this.AccessRulesModified)
                persistSections = AccessControlSections.Access;
            if (AuditRulesModified)
                persistSections |= AccessControlSections.Audit;
            if (OwnerModified)
                persistSections |= AccessControlSections.Owner;
            if (GroupModified)
                persistSections |= AccessControlSections.Group;
            return persistSections;
        }

        /// <summary>
        /// Saves the specified access control information for a window station
        /// represented by this security object.
        /// </summary>
        /// <param name="handle">The handle to a window station.</param>
        internal void Persist(SafeWindowStationHandle handle)
        {
            // The write lock keeps the rules and modified flags from changing between reading the
            // flags and clearing them.
            this.WriteLock();

            try
            {
                AccessControlSections sections = GetAccessControlSectionsFromChanges();
                // Skips the native write when nothing has changed.
                if (sections != AccessControlSections.None)
                {
                    // A failed write throws here, before the flags are cleared, so a later Persist
                    // tries the same sections again.
                    Persist(handle, sections);

                    // The flags are cleared only after a successful write, so a second Persist
                    // with no further changes does nothing.
                    AccessRulesModified = false;
                    AuditRulesModified = false;
                    GroupModified = false;
                    OwnerModified = false;
                }
            }
            finally
            {
                // Released even when the write throws.
                this.WriteUnlock();
            }
        }

        /// <summary>
        /// Removes an access rule that contains the same set of values as the
        /// specified access rule.
        /// </summary>
        /// <param name="rule">The access rule to remove.</param>
        /// <returns><b>true</b> if the access rule is successfully removed; otherwise, false.</returns>
        /// <exception cref="ArgumentNullException">The rule is <b>null</b>.</exception>
        public bool RemoveAccessRule(WindowStationAccessRule rule)
        {
            // Returns false if no rule for the identity matched. A successful removal still needs
            // Persist to take effect.
            return base.RemoveAccessRule(rule);
        }
    }
}
