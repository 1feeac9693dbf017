/*
 * User control that shows an information icon with a message saying a setting applies to ICA only.
 * Its UseSingular property picks the singular or plural wording.
 */
using Obrotro.CMI.WIExt.Forms.Controls;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    public partial class IcaSettingOnlyMessage : UserControl
    {
        /// <summary>
        /// Starts false. Message text is set only by the setter, so it comes from the designer
        /// resources until UseSingular is assigned.
        /// </summary>
        private bool useSingular; //default is plural

        public IcaSettingOnlyMessage()
        {
            InitializeComponent();
        }

        [System.ComponentModel.DefaultValue("false"),
        System.ComponentModel.Category("Appearance"),
        System.ComponentModel.Localizable(false),
        System.ComponentModel.Description("Updates the control to use a singular or plural message accordingly")]
        public bool UseSingular
        {
            get { return useSingular; }
            set
            {
                useSingular = value;
                // Example: true gives the key "$IcaSettingOnlyMessage_Singular", loaded with the
                // "WIForms_" prefix.
                string messageResource = "$IcaSettingOnlyMessage_";
                messageResource += (useSingular ? "Singular" : "Plural");

                this.iconMessage1.Message = Resources.Localizer.Load("WIForms_",messageResource);
            }
        }
    }
}
