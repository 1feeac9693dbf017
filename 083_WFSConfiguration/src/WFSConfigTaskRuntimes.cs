namespace WFSConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.Configuration.Install;
    using System.IO;
    using System.Reflection;

    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.Helpers;

    /// <summary>
    /// Applies the runtime page: each removed runtime service is removed with the
    /// Remove-WorkflowRuntime cmdlet, and for each added account a runtime service is installed
    /// from the host service program beside this one (its installer takes the account and the
    /// encrypted password, and names the service).
    /// </summary>
    public class WFSConfigTaskRuntimes : WFSConfigTaskBase
    {
        private readonly List<RuntimeConfigPage.RuntimeInfo> addedRuntimes;
        private readonly List<RuntimeConfigPage.RuntimeInfo> removedRuntimes;

        public WFSConfigTaskRuntimes(IEnumerable<RuntimeConfigPage.RuntimeInfo> addedRuntimes, IEnumerable<RuntimeConfigPage.RuntimeInfo> removedRuntimes)
            : base()
        {
            this.TaskTitle = "Workflow runtimes";
            // Copies: the page's lists are cleared when it refreshes after the task.
            this.addedRuntimes = new List<RuntimeConfigPage.RuntimeInfo>(addedRuntimes);
            this.removedRuntimes = new List<RuntimeConfigPage.RuntimeInfo>(removedRuntimes);
        }

        public override void Execute()
        {
            this.TaskStatus = WFSConfigTaskBase.Status.Running;
            try
            {
                base.Execute();
                foreach (RuntimeConfigPage.RuntimeInfo info in removedRuntimes)
                {
                    PowershellCommand command = new PowershellCommand(InstallHelpers.GetWFSRunspace(), EnglishOnly.Cmdlet_RemoveWFRuntime,
                        new string[] { EnglishOnly.Cmdlet_ParamName_ServiceName }, new object[] { info.ServiceName });
                    command.Run();
                    if (!command.Succeeded)
                        throw command.GetLastException();
                }

                string hostService = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), EnglishOnly.HostService_Runtime_FileName);
                foreach (RuntimeConfigPage.RuntimeInfo info in addedRuntimes)
                {
                    List<string> args = new List<string>();
                    args.Add("/username=" + info.Account);
                    if (!string.IsNullOrEmpty(info.Password))
                    {
                        EncryptedPasswordInfo password = new EncryptedPasswordInfo();
                        password.SetPassword(info.Password);
                        args.Add("/password=" + password.GetString());
                    }
                    args.Add(hostService);
                    ManagedInstallerClass.InstallHelper(args.ToArray());
                }

                this.TaskStatus = WFSConfigTaskBase.Status.Succeeded;
                this.Message = Properties.Resources.MSG_SUCCESS_RUNTIMES;
            }
            catch (Exception e)
            {
                this.TaskStatus = WFSConfigTaskBase.Status.Failed;
                this.Message = e.Message;
            }
        }
    }
}
