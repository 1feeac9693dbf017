using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Obrotro.WorkflowStudio.Helpers
{
    /// <summary>
    /// File and setup helpers shared by the installers and the security services.
    /// </summary>
    public static class InstallHelpers
    {
        /// <summary>
        /// Replaces the file's access list: inherited rules are dropped and each of the given
        /// accounts gets full control, so only they can read or change the file.
        /// </summary>
        public static void ReAclFile(string fileName, List<IdentityReference> principals)
        {
            FileSecurity security = new FileSecurity();
            security.SetAccessRuleProtection(true, false);
            foreach (IdentityReference principal in principals)
            {
                security.AddAccessRule(new FileSystemAccessRule(principal, FileSystemRights.FullControl, AccessControlType.Allow));
            }
            File.SetAccessControl(fileName, security);
        }
    }
}
