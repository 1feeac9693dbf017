/*
 * Page that binds the reboot-enabled flag, start date and reboot interval in days (1 to 366) to a
 * SetRSData object; edits to any of these controls mark the page dirty through PageDirty.
 */
using System;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog.RebootSchedule
{
    public partial class FrequencyPage : PageBase
    {
        public FrequencyPage()
        {
            InitializeComponent();

            u_introLabel.AccessibleName = u_introLabel.UText;

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_enabledChk });
        }

        public FrequencyPage(SetRSData rsData)
            : this()
        {
            // With null data the page stays unbound, showing designer defaults and no earliest
            // start date.
            if (rsData != null)
            {
                // The start date can be today or later.
                u_beginDateTime.MinDate = System.DateTime.Now.Date;
                setRsDataBindingSource.DataSource = rsData;                
            }
        }

        /// <summary>
        /// Mark page as dirty
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageDirty(object sender, EventArgs e)
        {
            IsDirty = true;
        }
    }
}
