using System.Windows.Forms;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Obrotro.CMI.PSE.Core.ServiceManager;
using SM = Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.Cmo.Farm.Dialogs
{
    internal partial class VipCountDialog : Form
    {
        public VipCountDialog()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(u_ok, u_cancel);
        }

        /// <summary>
        /// Gets or sets the max number of VIPs assignable
        /// </summary>
        public ulong AvailableAddresses
        {
            get { return (ulong)u_field.Maximum; }
            // Count is held by the same control that this maximum bounds, so set this before Count
            // when assigning both.
            set { u_field.Maximum = value; }
        }

        /// <summary>
        /// Gets or sets the number of VIPs reserved
        /// </summary>
        public ulong Count
        {
            // The count is read back from the control each time; nothing is stored in the dialog.
            get { return (ulong)u_field.Value; }
            set { u_field.Value = value; }
        }
    }
}
