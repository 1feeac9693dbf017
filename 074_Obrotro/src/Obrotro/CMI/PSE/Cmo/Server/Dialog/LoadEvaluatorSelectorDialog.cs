/*
 * A modal dialog that wraps a LoadEvaluatorSelector with OK and Cancel buttons. Callers build it
 * with a farm and a showNone flag, show it, and then read SelectedEvaluator or
 * SelectedEvaluatorName. The public constructor chains to the private one, so the selector control
 * exists before ShowNone and Farm are passed to it. OK is enabled only while the selector reports
 * a non-empty evaluator name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog
{
    public class LoadEvaluatorSelectorDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button u_okButton;
        private System.Windows.Forms.Button u_cancelButton;
        private Obrotro.CMI.PSE.Cmo.Server.Dialog.LoadEvaluatorSelector u_selector;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Builds the child controls, then registers the OK and Cancel buttons with ButtonHandler
        /// as one group; every public construction path runs this first.
        /// </summary>
        LoadEvaluatorSelectorDialog()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(new ButtonBase[]{u_okButton, u_cancelButton});
        }

        public LoadEvaluatorSelectorDialog(FarmCmo farm, bool showNone) : this()
        {
            // Both values are forwarded straight to the selector, which the chained constructor
            // has already created.
            u_selector.ShowNone = showNone;
            u_selector.Farm = farm;
        }

        /// <summary>
        /// Pass-through to the selector; the dialog keeps no copy, so reads after closing reflect
        /// the selector's last state.
        /// </summary>
        public long SelectedEvaluator
        {
            get
            {
                return u_selector.SelectedEvaluator;
            }
            set
            {
                u_selector.SelectedEvaluator = value;
            }
        }

        public string SelectedEvaluatorName
        {
            get
            {
                return u_selector.SelectedEvaluatorName;
            }
            set
            {
                u_selector.SelectedEvaluatorName = value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadEvaluatorSelectorDialog));
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_selector = new Obrotro.CMI.PSE.Cmo.Server.Dialog.LoadEvaluatorSelector();
            this.SuspendLayout();
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // u_selector
            // 
            this.u_selector.DisposeOnClose = true;
            resources.ApplyResources(this.u_selector, "u_selector");
            this.u_selector.Name = "u_selector";
            this.u_selector.PagePriority = 0;
            this.u_selector.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Small;
            this.u_selector.SelectedEvaluator = ((long)(0));
            this.u_selector.SelectedEvaluatorName = "";
            this.u_selector.SelectedEvaluatorChanged += new System.EventHandler(this.u_selector_SelectedEvaluatorChanged);
            // 
            // LoadEvaluatorSelectorDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_selector);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadEvaluatorSelectorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);

        }
        #endregion

        private void u_selector_SelectedEvaluatorChanged(object sender, System.EventArgs e)
        {
            // An empty name, such as the "" set in InitializeComponent, disables OK, so the dialog
            // cannot be accepted through that button without a named evaluator.
            this.u_okButton.Enabled = u_selector.SelectedEvaluatorName.Length != 0;
        }
    }
}
