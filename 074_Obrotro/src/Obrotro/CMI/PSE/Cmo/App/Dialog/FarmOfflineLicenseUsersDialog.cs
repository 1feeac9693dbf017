/*
 * Modal dialog that holds an OfflineUsersPage between OK and Cancel buttons for editing a farm's
 * offline licence users. Assigning DataModel hands the model to the page and triggers its load.
 * CommitToModel runs the page's validation as if the page were being removed, so edits reach the
 * model only when the caller invokes it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Farm.PropertyPages;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    public class FarmOfflineLicenseUsersDialog : Form
    {
        private FarmPropertyModel m_dataModel = null;
        private IContainer components = null;
        private OfflineUsersPage offlineUsersPage;
        private Button okButton;
        private Button cancelButton;

        public FarmOfflineLicenseUsersDialog()
        {
            InitializeComponent();
            ButtonHandler.HookAllButtons(this);
        }

        public FarmPropertyModel DataModel
        {
            get { return m_dataModel; }
            set
            {
                m_dataModel = value;
                offlineUsersPage.DataModel = m_dataModel;
                // The page loads its data only here, so it shows no model data until DataModel is
                // assigned.
                offlineUsersPage.PageActivate(EditorNavigation.LoadPage);
            }
        }

        public void CommitToModel()
        {
            offlineUsersPage.PageValidate(EditorNavigation.RemovePage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FarmOfflineLicenseUsersDialog));
            this.offlineUsersPage = new OfflineUsersPage();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // offlineUsersPage
            // 
            resources.ApplyResources(this.offlineUsersPage, "offlineUsersPage");
            this.offlineUsersPage.IsDirty = false;
            this.offlineUsersPage.Name = "offlineUsersPage";
            this.offlineUsersPage.PagePriority = 0;
            this.offlineUsersPage.PageStepIndent = 1;
            this.offlineUsersPage.ParentSize = EditorSize.Large;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // FarmOfflineLicenseUsersDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.offlineUsersPage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FarmOfflineLicenseUsersDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
