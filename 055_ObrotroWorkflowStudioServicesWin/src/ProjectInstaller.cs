/*
 * Describes installing one service named WorkflowRuntimeHostService with manual start, combining a
 * process installer and a service installer in the Installers collection.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Obrotro.WorkflowStudio.Services.WindowsService
{
    /// <summary>
    /// RunInstaller(false) stops installer tools from picking this class up automatically, so a
    /// caller must create it.
    /// </summary>
    [RunInstaller(false)]
    public class ProjectInstaller : Installer
    {
        private IContainer? components = null;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;

        public ProjectInstaller()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new ServiceProcessInstaller();
            this.serviceInstaller1 = new ServiceInstaller();
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            this.serviceInstaller1.ServiceName = "WorkflowRuntimeHostService";
            this.serviceInstaller1.StartType = ServiceStartMode.Manual;
            this.Installers.AddRange([
                this.serviceProcessInstaller1,
                this.serviceInstaller1]);
        }
    }
}
