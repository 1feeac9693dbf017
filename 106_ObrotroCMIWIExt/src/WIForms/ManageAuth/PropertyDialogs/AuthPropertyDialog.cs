/*
 * Property dialog for authentication pages that wraps all edits in a configuration transaction. A
 * checkpoint is created when the form loads, Cancel rolls back, and OK commits only when the base
 * dialog accepts. Pages arrive ready-built through the constructor. OnChangePageRequest lets a
 * page builder's ChangePageRequest event move the dialog to another page through SwitchToPage.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiLib.CustomControls;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Forms.Property;
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Util;
using UITests.Support;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;


namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs
{
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    [UITestsIgnoreMember("u_pageHeaderLine", IgnoreCategory.TabOrder)]
    public class AuthPropertyDialog : BasicPropertyDialog
    {
        private ITransaction m_configTransaction;

        private System.ComponentModel.IContainer components;

        public AuthPropertyDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The pages and commit delegate go to the base dialog; the transaction is kept here for
        /// the load, cancel and OK overrides.
        /// </summary>
        public AuthPropertyDialog(PropertyDialog.CommitDelegate commitDelegate, ITransaction configTransaction, IList<BasicPropertyPage> pages, string nodeName)
            : base(commitDelegate, pages)
        {

            InitializeComponent();

            m_configTransaction = configTransaction;
            // Runs after InitializeComponent, so the Title combined with nodeName is whatever the
            // form holds once the designer resources are applied.
            Title = UIStringsHelper.CreateWindowTitle(Title, nodeName);
            ShowNavBarTitle = false;

        }

        /// <summary>
        /// Same signature as AuthPageBuilder.ChangePageRequest, so OnChangePageRequest can be
        /// attached to that event directly.
        /// </summary>
        internal delegate void ChangePageRequestHandler(IEditorPage page);

        internal void OnChangePageRequest(IEditorPage page)
        {
            SwitchToPage(page);
        }

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            // The checkpoint is created before the base load runs, ahead of any page edits;
            // OnCancel later rolls back and OnOk commits this transaction.
            m_configTransaction.CreateCheckpoint();
            base.OnLoad(e);
        }

        protected override void OnCancel()
        {
            m_configTransaction.Rollback();
            base.OnCancel();
        }

        protected override bool OnOk()
        {
            // Commit happens only when the base OK handling returns true; a false result leaves
            // the transaction uncommitted and is passed back to the caller.
            bool result = base.OnOk();

            if (result == true)
            {
                m_configTransaction.Commit();
            }

            return result;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }



        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthPropertyDialog));
            this.u_topPanel.SuspendLayout();
            this.u_navPanel.SuspendLayout();
            this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_treeView
            // 
            resources.ApplyResources(this.u_treeView, "u_treeView");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.u_helpExtender.SetHelpTopic(this, global::Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
            this.Name = "AuthPropertyDialog";
            ShowApplyButton = false;
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        #endregion

    }
}
