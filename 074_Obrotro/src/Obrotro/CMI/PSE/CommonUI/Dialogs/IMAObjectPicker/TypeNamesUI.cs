#region NameSpaces
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.WinFormsControls.Forms;
#endregion

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    #region class TypeNamesUI
    /// <summary>
    /// The form that will allow a user to manually input the accounts that they
    /// wish to select.
    /// </summary>
    [SuppressUTOnField(UTTypes.AccessibleNameIsButtonText, 
                       "Accessible name intentionally doesn't match",
                       "u_typeBox")]
    internal class TypeNamesUI : Form, ITypeNamesUI
    {
        #region instance data
        private System.Windows.Forms.Label u_typeLabel;
        private System.Windows.Forms.TextBox u_typeBox;
        private System.Windows.Forms.Button u_checkButton;
        private System.Windows.Forms.Button u_okButton;
        private System.Windows.Forms.Button u_cancelButton;
        private System.ComponentModel.Container components;
        private IMAUserPicker m_objectPicker;
        #endregion

        #region instantiation
        private TypeNamesUI()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(u_okButton, u_cancelButton, u_checkButton);
        }
        /// <summary>
        /// Creates a TypeNamesUI dialog that will work with the given picker.
        /// </summary>
        /// <param name="picker">The picker to hook up to the typed names.</param>
        public TypeNamesUI(IMAUserPicker picker)
            : this()
        {
            m_objectPicker = picker;
        }
        #endregion

        #region public properties
        /// <summary>
        /// When used as an ITypeNamesUI, this returns the names from the box that
        /// are to be matched up with users.
        /// Think of this as GetLines with a C flavor.
        /// </summary>
        public string[] Users
        {
            // Splits each line on ';', trims each piece and drops empty ones. For example, the
            // lines "a; b" and ";c;" give a, b, c.
            get
            {
                string[] lines = u_typeBox.Lines;
                // The capacity is only a starting size, and the list grows past five names per
                // line if needed.
                ArrayList list = new ArrayList(lines.Length * 5);
                char[] semi = new char[] { ';' };
                foreach (string line in lines)
                {
                    foreach (string piece in line.Split(semi))
                    {
                        string trimmed = piece.Trim();
                        if (!String.IsNullOrEmpty(trimmed))
                        {
                            list.Add(trimmed);
                        }
                    }
                }
                return (string[])list.ToArray(typeof(string));
            }
            // The setter writes one name per line with no semicolons, which the getter reads back
            // unchanged.
            set { u_typeBox.Lines = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// When used as an ITypeNamesUI, this displays an error about a non-existent name.
        /// </summary>
        /// <param name="name">The name that we're complaining about.</param>
        /// <param name="error">The nature of the complaint.</param>
        /// <returns>True if you want to continue; false if you don't.</returns>
        public bool ShowError(string name, ErrorType error)
        {
            // Highlights the first exact, case-sensitive match. If the name also appears inside
            // earlier text, the selection lands there.
            int offset = u_typeBox.Text.IndexOf(name);
            if (offset >= 0)
            {
                u_typeBox.SelectionStart = offset;
                u_typeBox.SelectionLength = name.Length;
            }
            string resTemplate = null;
            switch (error)
            {
                case ErrorType.Malformed:
                    resTemplate = "$MessageBox_ErrorMessageMalformed";
                    break;
                case ErrorType.NoSuchAA:
                    resTemplate = "$MessageBox_ErrorMessageNoSuchAA";
                    break;
                case ErrorType.NoSuchUser:
                default:
                    resTemplate = "$MessageBox_ErrorMessageNoSuchUser";
                    break;
            }
            // Continuing would cause us to display the message box twice, so not only is it obnoxious,
            // but you could only see the darn thing by un-see-through-ing the non-continuing message.
            if (u_typeBox.Text.EndsWith(name, StringComparison.CurrentCultureIgnoreCase))
            {
                // The "_NoContinue" resource is the template name plus that suffix, and it takes
                // the name as its argument.
                var message1 = ResString.Get(PSESubsystem.IMAObjectPicker,
                    resTemplate + "_NoContinue", name);
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Message.ShowError(this, message1);
                return false;
            }
            var message2 = Obrotro.CMI.PSE.Core.ServiceManager.Services.ResString.Get(
                PSESubsystem.IMAObjectPicker,
                resTemplate, name);
            // Returns true when the user picks Continue, and false when they cancel.
            return Obrotro.CMI.PSE.Core.ServiceManager.Services.Message.ShowConfirm(
                this, message2, CtxButton.ContinueCancel);
        }
        #endregion

        #region form disposal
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

        #region Designer-generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TypeNamesUI));
            this.u_typeLabel = new System.Windows.Forms.Label();
            this.u_typeBox = new System.Windows.Forms.TextBox();
            this.u_checkButton = new System.Windows.Forms.Button();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_typeLabel
            // 
            resources.ApplyResources(this.u_typeLabel, "u_typeLabel");
            this.u_typeLabel.Name = "u_typeLabel";
            // 
            // u_typeBox
            // 
            resources.ApplyResources(this.u_typeBox, "u_typeBox");
            this.u_typeBox.Name = "u_typeBox";
            this.u_typeBox.TextChanged += new System.EventHandler(this.u_typeBox_TextChanged);
            // 
            // u_checkButton
            // 
            resources.ApplyResources(this.u_checkButton, "u_checkButton");
            this.u_checkButton.Name = "u_checkButton";
            this.u_checkButton.Click += new System.EventHandler(this.u_checkButton_Click);
            // 
            // u_okButton
            // 
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.Name = "u_okButton";
            // 
            // u_cancelButton
            // 
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // TypeNamesUI
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_checkButton);
            this.Controls.Add(this.u_typeBox);
            this.Controls.Add(this.u_typeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TypeNamesUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TypeNamesUI_Closing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region private methods
        /// <summary>
        /// The text has been changed, so check their buttons.
        /// </summary>
        /// <param name="sender">The TextBox.</param>
        /// <param name="e">The parameter is not used.</param>
        private void u_typeBox_TextChanged(object sender, System.EventArgs e)
        {
            // Lines is non-empty even for whitespace-only text, so the buttons can be enabled
            // while Users returns nothing.
            u_okButton.Enabled = u_typeBox.Lines.Length > 0;
            u_checkButton.Enabled = u_typeBox.Lines.Length > 0;
        }
        /// <summary>
        /// Handles the event where somebody wants to check their names.  Displays message boxes
        /// on various outcomes.
        /// </summary>
        /// <param name="sender">The Button that got mouse-downed.</param>
        /// <param name="e">The parameter is not used.</param>
        private void u_checkButton_Click(object sender, System.EventArgs e)
        {
            if (CheckNames())
            {
                CtxMessageBox.Show(new CtxMessageBoxOptions(
                        ResString.Get(PSESubsystem.IMAObjectPicker, "$MessageBox_CheckOkMessage"),
                        ResString.Get(PSESubsystem.IMAObjectPicker, "$MessageBox_CheckOkTitle"))
                    {
                        Buttons = CtxButton.Continue,
                        Icon = MessageBoxIcon.Asterisk,
                        Parent = this
                    });
            }
        }
        /// <summary>
        /// Check the names again before we close, making the form un-closable if they've manually
        /// added anything weird to the names.  This also occurs when hitting OK, but that should
        /// be a cake walk.
        /// </summary>
        /// <param name="sender">The dialog, I think.</param>
        /// <param name="e">The cancelability.</param>
        private void TypeNamesUI_Closing(object sender, CancelEventArgs e)
        {
            // Only closes with OK are checked. Cancel closes without a check, and setting e.Cancel
            // keeps the dialog open.
            if (DialogResult == DialogResult.OK && !CheckNames())
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Check all of the given account names against the farm.
        /// </summary>
        /// <returns></returns>
        private bool CheckNames()
        {
            try
            {
                // Input is disabled for the duration of the check so it cannot be started twice.
                // The finally block re-enables every control, whatever the text holds.
                AllowInput(false);
                return m_objectPicker.CheckNames();
            }
            catch (System.Exception exception)
            {
                // Any exception is shown to the user and counts as a failed check, which blocks an
                // OK close.
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(this, exception,
                    ResString.Get(PSESubsystem.IMAObjectPicker, "$FailedGetUsersText"),
                    ResString.Get(PSESubsystem.IMAObjectPicker, "$FailedGetUsersTitle"));
                return false;
            }
            finally
            {
                AllowInput(true);
            }
        }
        /// <summary>
        /// Allows or disallows user input.  Any control that could invoke an operation
        /// was already opened will still proceed.
        /// </summary>
        /// <param name="allow">true for allow false for disallow</param>
        private void AllowInput(bool allow)
        {
            this.Cursor = allow ? Cursors.Default : Cursors.WaitCursor;
            u_cancelButton.Enabled = allow;
            u_checkButton.Enabled = allow;
            u_okButton.Enabled = allow;
            u_typeBox.Enabled = allow;
        }
        #endregion

        #region ITypeNamesUI Members
        DialogResult ITypeNamesUI.ShowDialog(IWin32Window owner)
        {
            // The explicit interface member routes to the base Form.ShowDialog with the given
            // owner.
            return base.ShowDialog(owner);
        }

        #endregion
    }
    #endregion
}
