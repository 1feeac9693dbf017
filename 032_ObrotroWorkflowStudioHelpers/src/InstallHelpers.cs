using System;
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

        /// <summary>
        /// The authorization (role) store file of a runtime: it sits beside the runtime program
        /// and is named after it, e.g. C:\WFS\WorkflowRuntimeHostService.exe gives
        /// C:\WFS\WorkflowRuntimeHostService_RoleStore.xml. A path already without ".exe" is
        /// taken as it is.
        /// </summary>
        public static string GetAzmanRoleStoreFilename(string runtimePath)
        {
            return StripExe(runtimePath) + "_RoleStore.xml";
        }

        /// <summary>
        /// The runtime's local workflow data set files, named after the runtime program like
        /// its role store: the schema (.xsd) and the data (.xml).
        /// </summary>
        public static void GetWFDataSetFiles(string runtimePath, out string dataSetSchemaFile, out string dataSetFile)
        {
            string basePath = StripExe(runtimePath) + "_WFDataSet";
            dataSetSchemaFile = basePath + ".xsd";
            dataSetFile = basePath + ".xml";
        }

        private static string StripExe(string path)
        {
            if (path.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                return path.Substring(0, path.Length - 4);
            return path;
        }
    }
}
