using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.GuidedConfiguration
{
    /// <summary>
    /// Welcome Page within the Configure Site Wizard
    /// </summary>
    public partial class WelcomePage : PageBase
    {
        /// <summary>
        /// Not an IPageSummary, so this page adds nothing to the summary or the configuration.
        /// GuideWizard.UpdateWelcomePage can hide it.
        /// </summary>
        public WelcomePage()
        {
            InitializeComponent();
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose this control and all of its children.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
