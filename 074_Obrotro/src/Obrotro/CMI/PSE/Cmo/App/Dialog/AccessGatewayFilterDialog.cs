/*
 * Collects an Access Gateway farm and filter pair through two editable combo boxes, each prefilled
 * with earlier entries from the app data model. Callers read the trimmed text through the two
 * properties after the dialog closes. The OK button's DialogResult closes the dialog with OK
 * directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.WinFormsControls;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using System.Diagnostics.CodeAnalysis;

namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    public class AccessGatewayFilterDialog : Form
    {
        /// <summary>
        /// Runs the private constructor first so the combos exist before the history lists are
        /// copied in. Items keep the model's order, and duplicates are added as they come.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AccessGatewayFilterDialog(AppDataModel model)
            : this()
        {
            foreach (string farm in model.PastAccessGatewayFarms)
            {
                farmCombo.Items.Add(farm);
            }
            foreach (string filter in model.PastAccessGatewayFilters)
            {
                filterCombo.Items.Add(filter);
            }
        }

        private AccessGatewayFilterDialog()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { okButton, cancelButton });
        }

        /// <summary>
        /// The getter trims surrounding spaces, so "  farm1 " reads back as "farm1". The setter
        /// stores the value untrimmed.
        /// </summary>
        public string AccessGatewayFarm
        {
            get
            {
                return farmCombo.Text.Trim();
            }

            set
            {
                farmCombo.Text = value;
            }
        }

        public string AccessGatewayFilter
        {
            get
            {
                return filterCombo.Text.Trim();
            }

            set
            {
                filterCombo.Text = value;
            }
        }

        /// <summary>
        /// Both combos share this handler. After any text change, OK is enabled only when both
        /// trimmed texts are non-empty, so a filter typed without a farm leaves OK disabled.
        /// </summary>
        private void combo_TextChanged(object sender, EventArgs e)
        {
            okButton.Enabled = !string.IsNullOrEmpty(AccessGatewayFarm) && 
                               !string.IsNullOrEmpty(AccessGatewayFilter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(AccessGatewayFilterDialog));
            this.farmLbl = new Label();
            this.farmCombo = new ComboBox();
            this.label1 = new Label();
            this.filterCombo = new ComboBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            base.SuspendLayout();
            manager.ApplyResources(this.farmLbl, "farmLbl");
            this.farmLbl.Name = "farmLbl";
            manager.ApplyResources(this.farmCombo, "farmCombo");
            this.farmCombo.FormattingEnabled = true;
            this.farmCombo.Name = "farmCombo";
            this.farmCombo.TextChanged += new EventHandler(this.combo_TextChanged);
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            manager.ApplyResources(this.filterCombo, "filterCombo");
            this.filterCombo.FormattingEnabled = true;
            this.filterCombo.Name = "filterCombo";
            this.filterCombo.TextChanged += new EventHandler(this.combo_TextChanged);
            manager.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            base.AcceptButton = this.okButton;
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.cancelButton;
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.filterCombo);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.farmCombo);
            base.Controls.Add(this.farmLbl);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AccessGatewayFilterDialog";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private IContainer components;
        private Label farmLbl;
        private ComboBox farmCombo;
        private Label label1;
        private ComboBox filterCombo;
        private Button okButton;
        private Button cancelButton;
    }
}
