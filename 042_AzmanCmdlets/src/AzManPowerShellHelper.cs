using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Obrotro.WorkflowStudio.Helpers;

namespace AzmanCmdlets
{
    /// <summary>
    /// Access to the authorization store for the workflow runtime's setup steps.
    /// </summary>
    public static class AzManPowerShellHelper
    {
        /// <summary>
        /// Before the runtime service's installers run (install or uninstall), the account running
        /// them gets full control of the runtime's role store and data set files, which sit beside
        /// this assembly with the runtime program. The caller locks the files down again afterwards
        /// (InstallHelpers.ReAclFile). A file not there yet is left alone.
        /// </summary>
        public static void AuthorizeOperationsToInstallAndRegisterRuntimeService()
        {
            string runtimePath = Path.Combine(Path.GetDirectoryName(typeof(AzManPowerShellHelper).Assembly.Location),
                "WorkflowRuntimeHostService.exe");
            string dataSetSchemaFile;
            string dataSetFile;
            InstallHelpers.GetWFDataSetFiles(runtimePath, out dataSetSchemaFile, out dataSetFile);
            SecurityIdentifier user = WindowsIdentity.GetCurrent().User;
            foreach (string file in new string[] { InstallHelpers.GetAzmanRoleStoreFilename(runtimePath), dataSetSchemaFile })
            {
                if (!File.Exists(file))
                    continue;
                FileSecurity security = File.GetAccessControl(file);
                security.AddAccessRule(new FileSystemAccessRule(user, FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(file, security);
            }
        }
    }
}
