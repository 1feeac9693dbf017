using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Resources;

namespace Obrotro.CMI.PSE.Core.CommonUI.Dialogs
{
    /// <summary>
    /// Class that defines a hidable warning dialog
    /// </summary>
    [SuppressUTOnClass(UTTypes.NoCancelButton, "No cancel button")]
    public partial class HidableWarningDialog : Form
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public HidableWarningDialog()
        {
            InitializeComponent();
            ButtonHandler.HookAllButtons(this);
            // The warning icon is loaded once, when the dialog is built.
            pictureBox1.Image = Services.ResIcon.GetCachedImage(IconId.Warning, IconType.Normal32x32, IconColorDepth.Best);
        }
        /// <summary>
        /// Gets/Sets the name of the dialog
        /// </summary>
        public string Title
        {
            get
            {
                return Text;
            }
            set
            {
                // Title is the window text itself.
                Text = value;
            }
        }
        /// <summary>
        /// Gets/Sets the warning text
        /// </summary>
        public string Warning
        {
            get
            {
                return warningLbl.UText;
            }
            set
            {
                warningLbl.UText = value;
                // The accessible name is kept equal to the warning, so screen readers announce the
                // warning text.
                warningLbl.AccessibleName = value;
            }
        }
        /// <summary>
        /// Gets/Sets the dont show this message again box
        /// </summary>
        public bool Checked
        {
            get
            {
                // Reflects the "don't show again" box. The caller reads it after the dialog
                // closes.
                return dontShowCB.Checked;
            }
            set
            {
                dontShowCB.Checked = value;
            }
        }
    }
}
