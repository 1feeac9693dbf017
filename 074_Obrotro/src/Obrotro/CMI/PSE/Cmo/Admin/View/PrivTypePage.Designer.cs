namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    partial class PrivTypePage
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrivTypePage));
            this.u_viewButton = new System.Windows.Forms.RadioButton();
            this.u_fullButton = new System.Windows.Forms.RadioButton();
            this.u_customButton = new System.Windows.Forms.RadioButton();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label3 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_disableAdmin = new System.Windows.Forms.CheckBox();
            this.label4 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_viewButton
            // 
            resources.ApplyResources(this.u_viewButton, "u_viewButton");
            this.u_viewButton.Name = "u_viewButton";
            this.u_viewButton.TabStop = true;
            this.u_viewButton.CheckedChanged += new System.EventHandler(this.u_viewButton_CheckedChanged);
            // 
            // u_fullButton
            // 
            resources.ApplyResources(this.u_fullButton, "u_fullButton");
            this.u_fullButton.Name = "u_fullButton";
            this.u_fullButton.TabStop = true;
            this.u_fullButton.CheckedChanged += new System.EventHandler(this.u_fullButton_CheckedChanged);
            // 
            // u_customButton
            // 
            resources.ApplyResources(this.u_customButton, "u_customButton");
            this.u_customButton.Name = "u_customButton";
            this.u_customButton.TabStop = true;
            this.u_customButton.CheckedChanged += new System.EventHandler(this.u_customButton_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // label2
            // 
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label2.MultiLine = true;
            this.label2.Name = "label2";
            this.label2.TruncatedToolTipText = null;
            this.label2.UnTruncatedToolTipText = null;
            // 
            // label3
            // 
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label3.MultiLine = true;
            this.label3.Name = "label3";
            this.label3.TruncatedToolTipText = null;
            this.label3.UnTruncatedToolTipText = null;
            // 
            // u_disableAdmin
            // 
            resources.ApplyResources(this.u_disableAdmin, "u_disableAdmin");
            this.u_disableAdmin.Name = "u_disableAdmin";
            this.u_disableAdmin.CheckedChanged += new System.EventHandler(this.u_disableAdmin_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.SystemColors.Control;
            this.label4.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label4.MultiLine = true;
            this.label4.Name = "label4";
            this.label4.TruncatedToolTipText = null;
            this.label4.UnTruncatedToolTipText = null;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.u_viewButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.u_disableAdmin, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.u_fullButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.u_customButton, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // PrivTypePage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PrivTypePage";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Large;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton u_viewButton;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private Obrotro.WinFormsControls.Forms.TLabel label2;
        private Obrotro.WinFormsControls.Forms.TLabel label3;
        private System.Windows.Forms.RadioButton u_fullButton;
        private System.Windows.Forms.RadioButton u_customButton;
        private System.Windows.Forms.CheckBox u_disableAdmin;
        private Obrotro.WinFormsControls.Forms.TLabel label4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
