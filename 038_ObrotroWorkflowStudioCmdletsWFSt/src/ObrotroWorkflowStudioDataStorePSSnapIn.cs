/*
 * Registers the store cmdlets as a PowerShell snap-in. RunInstaller(true) lets installer tools
 * such as InstallUtil find this class, which derives from the installer base class. The name and
 * vendor strings come from EnglishOnly, while the description comes from the localizable Resources
 * class.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System.ComponentModel;
    using System.Management.Automation;

    [RunInstaller(true)]
    public class ObrotroWorkflowStudioDataStorePSSnapIn : PSSnapIn
    {
        public ObrotroWorkflowStudioDataStorePSSnapIn() : base()
        {
        }

        public override string Name
        {
            get{return EnglishOnly.DataStore_PSSnapIn_Name;}
        }

        public override string Vendor
        {
            get { return EnglishOnly.DataStore_PSSnapIn_Vendor; }
        }

        public override string VendorResource
        {
            // Each of the two resource properties joins the snap-in name and a text with
            // EnglishOnly.COMMA_CHAR. This follows the "base name, resource name" form that
            // PowerShell reads for snap-in resource strings.
            get { return EnglishOnly.DataStore_PSSnapIn_Name + EnglishOnly.COMMA_CHAR + EnglishOnly.DataStore_PSSnapIn_Vendor; }
        }

        public override string Description
        {
            get { return Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties.Resources.DataStore_PSSnapIn_Description; }
        }

        public override string DescriptionResource
        {
            get { return EnglishOnly.DataStore_PSSnapIn_Name + EnglishOnly.COMMA_CHAR + Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties.Resources.DataStore_PSSnapIn_Description; }
        }
    }
}
