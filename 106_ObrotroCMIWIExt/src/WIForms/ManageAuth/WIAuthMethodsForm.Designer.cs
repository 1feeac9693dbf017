using System;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Resources;

using System.ComponentModel;
using System.Drawing;

using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;



namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
	partial class WIAuthMethodsForm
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIAuthMethodsForm));
            this.u_properties = new System.Windows.Forms.Button();
            this.u_allMethods = new global::Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AllMethodsCtrl();
            this.u_bar = new global::Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_notSuppDesktop = new global::Obrotro.WinFormsControls.Forms.TLabel();
            this.assistiveText = new global::Obrotro.WinFormsControls.Forms.AssistiveText();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_properties
            // 
            resources.ApplyResources(this.u_properties, "u_properties");
            this.u_properties.Name = "u_properties";
            this.u_properties.UseVisualStyleBackColor = true;
            this.u_properties.Click += new System.EventHandler(this.u_properties_Click);
            // 
            // u_allMethods
            // 
            resources.ApplyResources(this.u_allMethods, "u_allMethods");
            this.u_allMethods.Name = "u_allMethods";
            // 
            // u_bar
            // 
            resources.ApplyResources(this.u_bar, "u_bar");
            this.u_bar.Name = "u_bar";
            this.u_bar.TabStop = false;
            // 
            // u_notSuppDesktop
            // 
            this.u_notSuppDesktop.AccessibleName = null;
            this.u_notSuppDesktop.BackColor = global::System.Drawing.SystemColors.Control;
            this.u_notSuppDesktop.LinkArea = new global::System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_notSuppDesktop, "u_notSuppDesktop");
            this.u_notSuppDesktop.MultiLine = true;
            this.u_notSuppDesktop.Name = "u_notSuppDesktop";
            this.u_notSuppDesktop.TruncatedToolTipText = null;
            this.u_notSuppDesktop.UnTruncatedToolTipText = null;
            // 
            // assistiveText
            // 
            resources.ApplyResources(this.assistiveText, "assistiveText");
            this.assistiveText.Name = "assistiveText";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.assistiveText);
            this.Controls.Add(this.u_notSuppDesktop);
            this.Controls.Add(this.u_bar);
            this.Controls.Add(this.u_properties);
            this.Controls.Add(this.u_allMethods);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.configuringAuthentication);
            this.Name = "WIAuthMethodsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_allMethods, 0);
            this.Controls.SetChildIndex(this.u_properties, 0);
            this.Controls.SetChildIndex(this.u_bar, 0);
            this.Controls.SetChildIndex(this.u_notSuppDesktop, 0);
            this.Controls.SetChildIndex(this.assistiveText, 0);
            this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button u_properties;
		private global::Obrotro.CMI.WIExt.WIForms.ManageAuth.Controls.AllMethodsCtrl u_allMethods;
		private global::Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_bar;
		private global::Obrotro.WinFormsControls.Forms.TLabel u_notSuppDesktop;
		private global::Obrotro.WinFormsControls.Forms.AssistiveText assistiveText;
	}
}
