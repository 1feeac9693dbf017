namespace Obrotro.CMI.PSE.Cmo.Farm.Dialogs
{
    internal partial class VipRangeDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VipRangeDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.u_start = new System.Windows.Forms.TextBox();
            this.u_end = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.u_mask = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.u_ok = new System.Windows.Forms.Button();
            this.u_cancel = new System.Windows.Forms.Button();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // u_start
            // 
            resources.ApplyResources(this.u_start, "u_start");
            this.u_start.Name = "u_start";
            this.u_start.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IPField_KeyPress);
            this.u_start.TextChanged += new System.EventHandler(this.IPField_TextChanged);
            // 
            // u_end
            // 
            resources.ApplyResources(this.u_end, "u_end");
            this.u_end.Name = "u_end";
            this.u_end.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IPField_KeyPress);
            this.u_end.TextChanged += new System.EventHandler(this.IPField_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // u_mask
            // 
            resources.ApplyResources(this.u_mask, "u_mask");
            this.u_mask.Name = "u_mask";
            this.u_mask.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IPField_KeyPress);
            this.u_mask.TextChanged += new System.EventHandler(this.IPField_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // u_ok
            // 
            resources.ApplyResources(this.u_ok, "u_ok");
            this.u_ok.Name = "u_ok";
            this.u_ok.UseVisualStyleBackColor = true;
            this.u_ok.Click += new System.EventHandler(this.u_ok_Click);
            // 
            // u_cancel
            // 
            resources.ApplyResources(this.u_cancel, "u_cancel");
            this.u_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancel.Name = "u_cancel";
            this.u_cancel.UseVisualStyleBackColor = true;
            // 
            // u_strings
            // 
            this.u_strings["ErrorVIPRangeDiffSubnet"] = resources.GetString("ErrorVIPRangeDiffSubnet");
            this.u_strings["ErrorVIPRangeTooSmall"] = resources.GetString("ErrorVIPRangeTooSmall");
            this.u_strings["ErrorVIPRangeSubnetBad"] = resources.GetString("ErrorVIPRangeSubnetBad");
            this.u_strings["ErrorVIPRangeOverlap"] = resources.GetString("ErrorVIPRangeOverlap");
            // 
            // VipRangeDialog
            // 
            this.AcceptButton = this.u_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancel;
            this.Controls.Add(this.u_cancel);
            this.Controls.Add(this.u_ok);
            this.Controls.Add(this.u_mask);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.u_end);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.u_start);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VipRangeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox u_start;
        private System.Windows.Forms.TextBox u_end;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox u_mask;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button u_ok;
        private System.Windows.Forms.Button u_cancel;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary u_strings;
    }
}
