namespace Obrotro.CMI.WIExt.WIForms.Controls
{
	partial class XMLTransportChooser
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMLTransportChooser));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.u_sslportValue = new System.Windows.Forms.TextBox();
			this.u_serverPortValue = new System.Windows.Forms.TextBox();
			this.u_transportCombo = new System.Windows.Forms.ComboBox();
			this.u_serverPortLabel = new System.Windows.Forms.Label();
			this.u_transportLabel = new System.Windows.Forms.Label();
			this.u_sslportLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.u_sslportValue, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.u_serverPortValue, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.u_transportCombo, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.u_serverPortLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.u_transportLabel, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.u_sslportLabel, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// u_sslportValue
			// 
			resources.ApplyResources(this.u_sslportValue, "u_sslportValue");
			this.u_sslportValue.Name = "u_sslportValue";
			// 
			// u_serverPortValue
			// 
			resources.ApplyResources(this.u_serverPortValue, "u_serverPortValue");
			this.u_serverPortValue.Name = "u_serverPortValue";
			// 
			// u_transportCombo
			// 
			this.u_transportCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.u_transportCombo, "u_transportCombo");
			this.u_transportCombo.Name = "u_transportCombo";
			this.u_transportCombo.SelectedIndexChanged += new System.EventHandler(this.u_transportCombo_SelectedIndexChanged);
			// 
			// u_serverPortLabel
			// 
			resources.ApplyResources(this.u_serverPortLabel, "u_serverPortLabel");
			this.u_serverPortLabel.Name = "u_serverPortLabel";
			// 
			// u_transportLabel
			// 
			resources.ApplyResources(this.u_transportLabel, "u_transportLabel");
			this.u_transportLabel.Name = "u_transportLabel";
			// 
			// u_sslportLabel
			// 
			resources.ApplyResources(this.u_sslportLabel, "u_sslportLabel");
			this.u_sslportLabel.Name = "u_sslportLabel";
			// 
			// XMLTransportChooser
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "XMLTransportChooser";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label u_serverPortLabel;
		private System.Windows.Forms.Label u_transportLabel;
		private System.Windows.Forms.Label u_sslportLabel;
		private System.Windows.Forms.TextBox u_serverPortValue;
		private System.Windows.Forms.ComboBox u_transportCombo;
		private System.Windows.Forms.TextBox u_sslportValue;
	}
}
