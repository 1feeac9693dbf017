namespace Obrotro.CMI.WIExt.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.WIForms;
	using Obrotro.CMI.WIExt.WIForms.Controls;

	/// <summary>
    /// Base class for all wizards in WI. Derived clients
    /// can use this class to create wizards.
    /// </summary>
	public partial class WizardBase : WizardDialog
    {
        protected WIHelpExtender u_helpExtender;

        private IContainer components;

        #region Public methods


        #endregion

        #region Public Properties
        #endregion

        #region Private/Protected types (Constants, Enumerations, Structures)
        #endregion

        #region Private/Protected methods

        /// <summary>
        /// Searches the given controls for a control of type T with the given name.
        /// </summary>
        /// <typeparam name="T">Type of the control to find.</typeparam>
        /// <param name="controls">Controls.</param>
        /// <param name="name">Name.</param>
        /// <returns>The matching control, or null if none is found.</returns>
        private static T FindControl<T>(Control.ControlCollection controls, string name) where T : Control
        {
            foreach (Control control in controls)
            {
                T ctrl = control as T;

                if (ctrl != null && ctrl.Name == name)
                {
                    return ctrl;
                }

                ctrl = FindControl<T>(control.Controls, name);

                if (ctrl != null)
                {
                    return ctrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Remove the given page from the wizard.
        /// </summary>
        /// <param name="wizardPage">The IWizardPage instance to remove.</param>
        public override void RemovePage(IWizardPage wizardPage)
        {
            // drop out if the page isn't in the wizard (client sometimes removes twice
            // and this control doesn't guard against it, so we do).
            if (m_pages.Contains((IEditorPage)wizardPage))
            {
                wizardPage.DisposeOnClose = false;
                base.RemovePage(wizardPage);
            }
        }

        #region Overrides

        protected override bool ConfirmCancel()
        {
            bool result = true;
            if (m_RequiresConfirmation)
            {
                result = base.ConfirmCancel();
            }
            return result;
        }

        #endregion Overrides

		#endregion

        /// <summary>
        /// Opern an optional Page
        /// </summary>
        /// <param name="pageKey">Key of the optional page.</param>
        /// <param name="insertPage">true to insert the page; false to remove it.</param>
    	internal void UpdateOptionalPage(Enum pageKey, bool insertPage)
        {
            if (insertPage)
            {
                InsertOptionalPage(pageKey);
            }
            else
            {
                RemoveOptionalPage(pageKey);
            }
            UpdateButtonsAndSteps();
        }

        /// <summary>
        /// Inserts the optional page with the given key at its position in the wizard.
        /// </summary>
        /// <param name="pageKey">Key of the optional page.</param>
        private void InsertOptionalPage(Enum pageKey)
        {
            PageBase page = m_AllPagesList[pageKey];
            if (page != null && !m_pages.Contains((IEditorPage)page))
            {
                int pageIndex = m_AllPagesList.IndexOfKey(pageKey);
                int insertIndex = 0;

                foreach (IEditorPage existingPage in m_pages)
                {
                    if (m_AllPagesList.IndexOfValue((PageBase)existingPage) > pageIndex)
                    {
                        break;
                    }
                    insertIndex++;
                }

                page.SetParent((IEditorBase)this);

                if (!InsertPage(insertIndex + 1, (IWizardPage)page))
                {
                    AddPage((IWizardPage)page);
                }
            }
        }

        /// <summary>
        /// Removes the optional page with the given key from the wizard.
        /// </summary>
        /// <param name="pageKey">Key of the optional page.</param>
        private void RemoveOptionalPage(Enum pageKey)
        {
            if (m_AllPagesList.ContainsKey(pageKey))
            {
                PageBase page = m_AllPagesList[pageKey];
                RemovePage((IWizardPage)page);
            }
        }

    	#region Implementing IDisposable
        #endregion

        #region Windows Form Designer generated code

		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.u_helpExtender = new WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // WizardBase
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(613, 499);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "WizardBase";
            this.ShowPageNumberInTitle = false;
            this.Tag = "";
            this.Text = "Title";
            this.Title = "Title";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
