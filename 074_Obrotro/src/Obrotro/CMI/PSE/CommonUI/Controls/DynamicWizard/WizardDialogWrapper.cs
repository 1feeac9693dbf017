using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.CommonUI.Controls.DynamicWizard
{
    /// <summary>
    /// Event args for the wizard finished event.
    /// </summary>
    public class WizardFinishedEventArgs: EventArgs
    {
        /// <summary>
        /// Starts true, so handlers that do nothing let the finish go ahead.
        /// </summary>
        private bool m_success = true;

        /// <summary>
        /// True if the user wants to finish, false if
        /// things are whacky.
        /// </summary>
        public bool Success
        {
            get
            {
                return m_success;
            }

            set
            {
                // True is ignored, so a veto from one handler cannot be undone by a later handler.
                if (!value)
                {
                    m_success = value;
                }
            }
        }
    }

    /// <summary>
    /// This is a generic wizard dialog that can be used for all PSE purposes.
    /// </summary>
    [SuppressUTOnClass(UTTypes.ControlsNotTested, "")]
    public class WizardDialogWrapper: WizardDialog
    {
        /// <summary>
        /// Event as it jumps around.
        /// </summary>
        public event EventHandler<WizardFinishedEventArgs> WizardFinished;

        /// <summary>
        /// List of pages so far.
        /// </summary>
        private List<IWizardPage> pages = new List<IWizardPage> ();
        /// <summary>
        /// The dialog's original AcceptButton, kept so it can be restored when Next is enabled
        /// again.
        /// </summary>
        private IButtonControl m_NextButtonControl;

        /// <summary>
        /// Construct an instance of the Base Wizard.
        /// </summary>
        public WizardDialogWrapper ()
            :
                base ()
        {
            InitializeComponent ();
        }

        /// <summary>
        /// Get a (ReadOnly) list of this dialog's pages.
        /// </summary>
        public ReadOnlyCollection<IWizardPage> CurrentPages
        {
            get
            {
                // This wraps the live page list rather than copying it. Callers that change pages
                // while iterating must copy it first.
                return new ReadOnlyCollection<IWizardPage>(pages);
            }
        }

        /// <summary>
        /// Add a page to the wizard.
        /// </summary>
        /// <param name="newPage"></param>
        public override void AddPage (IWizardPage newPage)
        {
            pages.Add (newPage);
            base.AddPage (newPage);
        }

        /// <summary>
        /// Add a page to the end of the wizard, or at the specified
        /// page number (one-based).
        /// </summary>
        public override bool InsertPage (int PageNumber, IWizardPage newPage)
        {
            if (PageNumber <= pages.Count)
            {
                // PageNumber is one-based for the local list: page number 1 goes to index 0, and
                // the same number is passed on to the base.
                pages.Insert (PageNumber - 1, newPage);
                return base.InsertPage (PageNumber, newPage);
            }
            else if (PageNumber == pages.Count + 1)
            {
                this.AddPage (newPage);
                return true;
            }
            else
            {
                throw new ArgumentOutOfRangeException (
                    "Can't insert past the end of the page list");
            }
        }

        /// <summary>
        /// Remove a page from the internal page list.
        /// </summary>
        /// <param name="wizardPage">the page to remove</param>
        public override void RemovePage (IWizardPage wizardPage)
        {
            pages.Remove (wizardPage);
            base.RemovePage (wizardPage);
        }

        /// <summary>
        /// Next and Back pass over a category's header page, which only heads its steps in the
        /// list of steps and holds nothing to fill in.
        /// </summary>
        protected override void u_nextButton_Click (object sender, EventArgs e)
        {
            IEditorPage before;
            do
            {
                before = CurrentPage;
                base.u_nextButton_Click (sender, e);
            } while (CurrentPage != before && IsHeader (CurrentPage));
        }

        protected override void u_backButton_Click (object sender, EventArgs e)
        {
            IEditorPage before;
            do
            {
                before = CurrentPage;
                base.u_backButton_Click (sender, e);
            } while (CurrentPage != before && IsHeader (CurrentPage));
        }

        private static bool IsHeader (IEditorPage page)
        {
            PageBase pageBase = page as PageBase;
            return pageBase != null && pageBase.SubSectionHeader;
        }

        /// <summary>
        /// Handle the user clicking the cancel button in a property editor
        /// dialog review process.
        /// </summary>
        /// <returns>true if the user really does want to cancel.</returns>
        protected override bool ConfirmCancel ()
        {
            bool result = base.ConfirmCancel ();

            if (result)
            {
                // We need to hide this fella before sending the cancel off
                this.Hide ();
            }
            return result;
        }

        /// <summary>
        /// process web from the Next or Finish button
        /// </summary>
        protected override bool OnFinish (EventArgs e)
        {
            WizardFinishedEventArgs args = new WizardFinishedEventArgs ();
            OnWizardFinished (args);
            // Any handler that set Success to false stops base.OnFinish, so the dialog stays open.
            if (!args.Success)
            {
                return false;
            }

            return base.OnFinish (e);
        }

        /// <summary>
        /// Fire the wizard finished event.
        /// </summary>
        private void OnWizardFinished (WizardFinishedEventArgs args)
        {
            if (this.WizardFinished != null)
            {
                this.WizardFinished (this, args);
            }
        }

        #region Button Enablement

        /// <summary>
        /// Enable/Disable the appropriate edit buttons.
        /// </summary>
        /// <param name="button">Button in question.</param>
        /// <param name="enable">Enable?</param>
        public override void EnableButton (EditorButton button, bool enable)
        {
            base.EnableButton (button, enable);
            if (button == EditorButton.Next)
            {
                // The original AcceptButton is captured on the first Next toggle, before it can be
                // cleared below.
                if (m_NextButtonControl == null)
                {
                    m_NextButtonControl = this.AcceptButton;
                }
                // While Next is disabled there is no AcceptButton, so Enter does not activate it.
                this.AcceptButton = enable ? m_NextButtonControl : null;
            }
        }
        #endregion

        #region Object and Title
        /// <summary>
        /// The base title for the dialog.
        /// </summary>
        public string BaseTitle
        {

            get
            {
                // An empty base title falls back to the dialog's current Title and keeps it.
                // Passing null from DynamicWizardDialogView therefore keeps the title set by
                // resources.
                if (string.IsNullOrEmpty (m_baseTitle) == true)
                {
                    m_baseTitle = this.Title;
                }

                return m_baseTitle;
            }

            set
            {
                m_baseTitle = value;
                UpdateTitle ();
            }
        }

        /// <summary>
        /// The object name being edited.
        /// </summary>
        public string ObjectName
        {
            get
            {
                return m_objectName;
            }

            set
            {
                m_objectName = value;
                UpdateTitle ();
            }
        }

        /// <summary>
        /// Update the text of the window's title.
        /// </summary>
        private void UpdateTitle ()
        {
            if (string.IsNullOrEmpty (ObjectName) == true)
            {
                this.Title = BaseTitle;
            }
            else
            {
                // DefaultTitleFormat gets the object name as {0} and the base title as {1}.
                this.Title = string.Format (
                        CultureInfo.CurrentCulture,
                        Properties.Resources.DefaultTitleFormat,
                        ObjectName,
                        BaseTitle);
            }
        }
        private string m_objectName;

        string m_baseTitle = null;

        #endregion

        #region Implementation
        private IContainer components;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            ComponentResourceManager resources = new ComponentResourceManager (typeof (WizardDialogWrapper));
            this.SuspendLayout ();
            // 
            // Wizard
            // 
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.EditorSize = EditorSize.Large;
            this.Name = "WizardDialogWrapper";
            this.ResumeLayout (false);

        }
        #endregion
        #endregion
    }
}
