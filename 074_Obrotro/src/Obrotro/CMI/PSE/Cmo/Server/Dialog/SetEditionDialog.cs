/*
 * Lets the user pick a server edition from three fixed radio buttons or type any other value.
 * rbMap links the codes ADV, ENT and PLT to their buttons, and the Edition property reads and sets
 * the choice through that map. Values not in the map fall back to the other button and its text
 * box. OK is re-evaluated whenever otherRB or otherTB changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.UIController;


namespace Obrotro.CMI.PSE.Cmo.Server.Dialog
{
    public partial class SetEditionDialog : Form
    {
        private Dictionary<string, RadioButton> rbMap = new Dictionary<string, RadioButton>();

        // Initializer
        public SetEditionDialog()
        {
            InitializeComponent();
            instructionsLabel.AccessibleName = instructionsLabel.UText;
            CreateUIController();
            // Edition's getter and setter both look up rbMap, so the map must be filled before
            // Edition is used.
            CreateRbMap();
            ButtonHandler.CreateButtonGroup(advRB, entRB, pltRB, otherRB);
            ButtonHandler.CreateButtonGroup(okButton, cancelButton);
        }

        private void CreateUIController()
        {
            UIController controller = new UIController();
            controller.Add(otherRB, EnableChildrenWhen.Checked).Add(otherTB);
            controller.InitializeController();
        }

        private void CreateRbMap()
        {
            rbMap.Add("ADV", advRB);
            rbMap.Add("ENT", entRB);
            rbMap.Add("PLT", pltRB);
        }
        /// <summary>
        /// Gets and sets the edition.
        /// </summary>
        public string Edition
        {
            get
            {
                // The other option is checked first, so its typed text is returned even when it is
                // empty.
                if (otherRB.Checked)
                {
                    return otherTB.Text;
                }
                foreach (string ed in rbMap.Keys)
                {
                    if (rbMap[ed].Checked)
                    {
                        return ed;
                    }
                }
                return string.Empty;
            }
            set
            {
                // A known code such as ENT checks its button and clears the text box. Any other
                // value, including an empty string, selects otherRB and puts the value in the text
                // box.
                if (rbMap.ContainsKey(value))
                {
                    rbMap[value].Checked = true;
                    otherTB.Text = string.Empty;
                    return;
                }
                otherRB.Checked = true;
                otherTB.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the enabled status of the Platinum option.
        /// </summary>
        public bool EnablePlatinum
        {
            get
            {
                return pltRB.Enabled;
            }
            set
            {
                pltRB.Enabled = value;
            }
        }

        private void EditionChanged(object sender, EventArgs e)
        {
            // Checking otherRB with an empty text box gives an empty Edition and disables OK.
            // Typing a value enables it again.
            okButton.Enabled = !string.IsNullOrEmpty(this.Edition);
        }

    }
}
