/*
 * Static helpers that change password and account settings on a user's DirectoryEntry. The flag
 * helpers read userAccountControl as an int, change one bit and write the value back. The
 * password-change helper edits the entry's security descriptor instead. Each setter calls
 * CommitChanges itself, so every call is its own write to the directory and needs the matching
 * rights on the target object.
 */
using System;
using System.DirectoryServices;
using System.Security.AccessControl;
using System.Security.Principal;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    public static class UserOperationHelper
    {
        public static bool IsPasswordNeverExpiresSettingSet(DirectoryEntry user)
        {
            // The unboxing cast throws if userAccountControl has no value or is not an int, so the
            // entry must be bound to an object that carries that attribute.
            int val = (int)user.Properties["userAccountControl"].Value;
            if((val & 0x10000) != 0)
            {
                return true;
            }

            return false;
        }

        public static void SetOrClearMustChangePasswordNextLogon(DirectoryEntry user, bool set)
        {
            // pwdLastSet gets 0 when set is true and -1 otherwise; the value is written and
            // committed at once.
            int val = 0;
            if (!set)
                val = -1;
            user.Properties["pwdLastSet"].Value = val;
            user.CommitChanges();
        }

        public static void SetOrClearPasswordNeverExpires(DirectoryEntry user, bool set)
        {
            // Read-modify-write keeps every other bit. Example: 0x200 with set true becomes
            // 0x10200, and clearing turns it back into 0x200.
            int val = (int)user.Properties["userAccountControl"].Value;
            if (set)
                val |= 0x10000;
            else
                val &= ~0x10000;

            user.Properties["userAccountControl"].Value = val;
            user.CommitChanges();
        }

        /// <summary>
        /// Builds Allow and Deny rules for the Everyone (WorldSid) and Self (SelfSid) identities on
        /// the extended right that guid identifies. Setting removes the matching Allow rules and
        /// adds the Deny ones; clearing does the reverse. RemoveAccessRuleSpecific removes only
        /// exact matches, so a rule that is absent changes nothing.
        /// </summary>
        public static void SetOrClearCannotChangePassword(DirectoryEntry user, bool set)
        {
            Guid guid = new Guid("ab721a53-1e2f-11d0-9819-00aa0040529b");
            ActiveDirectorySecurity sec = user.ObjectSecurity;
            SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid,null);
            SecurityIdentifier self = new SecurityIdentifier(WellKnownSidType.SelfSid,null);

            //Open for everyone
            ActiveDirectoryAccessRule openEveryoneRule = new ActiveDirectoryAccessRule(
                everyone,
                ActiveDirectoryRights.ExtendedRight,
                AccessControlType.Allow,
                guid);

            ActiveDirectoryAccessRule closeEveryoneRule = new ActiveDirectoryAccessRule(
                everyone,
                ActiveDirectoryRights.ExtendedRight,
                AccessControlType.Deny,
                guid);

            //Open for self
            ActiveDirectoryAccessRule openSelfRule = new ActiveDirectoryAccessRule(
                self,
                ActiveDirectoryRights.ExtendedRight,
                AccessControlType.Allow,
                guid);

            ActiveDirectoryAccessRule closeSelfRule = new ActiveDirectoryAccessRule(
                self,
                ActiveDirectoryRights.ExtendedRight,
                AccessControlType.Deny,
                guid);


            if (set)
            {
                sec.RemoveAccessRuleSpecific(openEveryoneRule);
                sec.AddAccessRule(closeEveryoneRule);
                sec.RemoveAccessRuleSpecific(openSelfRule);
                sec.AddAccessRule(closeSelfRule);
            }
            else
            {
                sec.RemoveAccessRuleSpecific(closeEveryoneRule);
                sec.AddAccessRule(openEveryoneRule);
                sec.RemoveAccessRuleSpecific(closeSelfRule);
                sec.AddAccessRule(openSelfRule);
            }
            // The rule edits made on sec are sent to the directory only here.
            user.CommitChanges();
        }

        public static void EnableOrDisableAccount(DirectoryEntry user, bool enable)
        {
            // Example: 0x200 with enable false becomes 0x202, and enable true clears bit 0x0002
            // again while leaving the rest unchanged.
            int val = (int)user.Properties["userAccountControl"].Value;

            if (enable)
                val &= ~0x0002;
            else
                val |= 0x0002;

            user.Properties["userAccountControl"].Value = val;
            user.CommitChanges();
        }

    }
}
