/*
 * Combines the header/footer control and the left and right title bar controls into one appearance
 * dialog, all working on one configuration transaction. The transaction comes in through the
 * constructor, PopulateFromData loads each control from it, and closing with OK validates the
 * controls in turn. Only if every control passes are their values written back into the same
 * transaction; otherwise the close is cancelled and the user stays on the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using UITests.Support;

using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance 
{
    public class AppearanceForm : BasicForm
    {
        /// <summary>
        /// Both loading and saving in all three controls go through this one transaction; only the
        /// parameterised constructor sets it.
        /// </summary>
        private ITransaction m_configTransaction;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.HeaderFooterCtrl u_headerFooter;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.LeftTitlebarCtrl  u_leftTitlebarCtrl;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.RightTitlebarCtrl u_rightTitlebarCtrl;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AppearanceForm() : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public AppearanceForm(ITransaction configTransaction) : this()
        {
            m_configTransaction = configTransaction;

            // This runs after this() has called InitializeComponent, so u_headerFooter already
            // exists when it receives the configuration's type.
            u_headerFooter.SiteType = m_configTransaction.Configuration.Type;
        }

        #region private methods
        internal void PopulateFromData()
        {
            u_headerFooter.PopulateFromData(m_configTransaction);
            u_leftTitlebarCtrl.PopulateFromData(m_configTransaction);
            u_rightTitlebarCtrl.PopulateFromData(m_configTransaction);
        }

        /// <summary>
        /// Stops at the first control that fails: if the header/footer control returns false,
        /// neither title bar control is checked.
        /// </summary>
        bool ValidateInput()
        {
            bool result=true;
            
            result = u_headerFooter.ValidateInput();
            if (result)
                result = u_leftTitlebarCtrl.ValidateInput();
            if (result)
                result = u_rightTitlebarCtrl.ValidateInput();

            return result;
        }

        void UpdateConfiguration()
        {
            u_headerFooter.UpdateConfiguration(m_configTransaction);            
            u_leftTitlebarCtrl.UpdateConfiguration(m_configTransaction);            
            u_rightTitlebarCtrl.UpdateConfiguration(m_configTransaction);            
        }

        #endregion

        #region overrides

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing (e);
            // Only an OK close validates and saves; any other result closes without touching the
            // transaction.
            if(this.DialogResult == DialogResult.OK)
            {
                bool validData = ValidateInput();
                // Cancelling the close keeps the form open so the user can correct the input.
                e.Cancel = !validData;
                if(validData)
                    UpdateConfiguration();
            }
        }
        #endregion

        #region ClassDisposer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// 
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
                
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppearanceForm));
            u_headerFooter = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.HeaderFooterCtrl();
            u_leftTitlebarCtrl = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.LeftTitlebarCtrl();
            u_rightTitlebarCtrl = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.RightTitlebarCtrl();
            SuspendLayout();
            //
            // u_bottomPanel
            //
            resources.ApplyResources(u_bottomPanel, "u_bottomPanel");
            //
            // u_headerFooter
            //
            resources.ApplyResources(u_headerFooter, "u_headerFooter");
            u_headerFooter.Name = "u_headerFooter";
            //
            // u_leftTitlebarCtrl
            //
            resources.ApplyResources(u_leftTitlebarCtrl, "u_leftTitlebarCtrl");
            u_leftTitlebarCtrl.Name = "u_leftTitlebarCtrl";
            //
            // u_rightTitlebarCtrl
            //
            resources.ApplyResources(u_rightTitlebarCtrl, "u_rightTitlebarCtrl");
            u_rightTitlebarCtrl.Name = "u_rightTitlebarCtrl";
            //
            // AppearanceForm
            //
            resources.ApplyResources(this, "$this");
            Controls.Add(u_rightTitlebarCtrl);
            Controls.Add(u_leftTitlebarCtrl);
            Controls.Add(u_headerFooter);
            u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AppearanceForm";
            Controls.SetChildIndex(u_bottomPanel, 0);
            Controls.SetChildIndex(u_headerFooter, 0);
            Controls.SetChildIndex(u_leftTitlebarCtrl, 0);
            Controls.SetChildIndex(u_rightTitlebarCtrl, 0);
            ResumeLayout(false);
        }
        #endregion
    }
}
