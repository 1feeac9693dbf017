using System.ComponentModel;
using System.Management.Automation;

namespace AzmanCmdlets
{
    /// <summary>
    /// The snap-in that the security services load (Add-PSSnapin Obrotro.WorkflowStudio.Azman) to
    /// reach the authorization-store cmdlets.
    /// </summary>
    [RunInstaller(true)]
    public class AzmanPSSnapIn : PSSnapIn
    {
        public override string Name
        {
            get { return EnglishOnly.Azman_PSSnapIn_Name; }
        }

        public override string Vendor
        {
            get { return EnglishOnly.Azman_PSSnapIn_Vendor; }
        }

        public override string Description
        {
            get { return Properties.Resources.AZMAN_PSSNAPIN_DESC; }
        }
    }
}
