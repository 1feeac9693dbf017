using System.Windows.Forms;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    /// <summary>
    /// First page of the reboot schedule wizard: says what the wizard does and for how many
    /// servers.
    /// </summary>
    public class WelcomePage : PageBase
    {
        private readonly Label u_introLabel = new Label();

        public WelcomePage(SetRSData rsData) : base("RebootWelcome")
        {
            WizardPageTitle = ResString.Get(PSESubsystem.Administrator, "$SetRebootWelcomeTitle");
            WizardStepCaption = WizardPageTitle;
            u_introLabel.Dock = DockStyle.Fill;
            u_introLabel.Text = ResString.Get(PSESubsystem.Administrator, "$SetRebootWelcomeText", rsData.Servers.Count);
            Controls.Add(u_introLabel);
        }
    }
}
