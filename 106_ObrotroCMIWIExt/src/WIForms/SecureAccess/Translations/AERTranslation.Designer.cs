#pragma warning disable 1591, 1587

#region Using directives
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using WIC = Obrotro.WI.Configuration;
using System.Drawing;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
#endregion

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations
{
    partial class AERTranslation
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AERTranslation));
            this.u_listView = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.u_Label = new System.Windows.Forms.Label();
            this.u_AERButtonPanel = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERButtonPanel();
            this.SuspendLayout();
            // 
            // u_listView
            // 
            this.u_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader1,
            this.columnHeader5,
            this.columnHeader2,
            this.columnHeader3});
            resources.ApplyResources(this.u_listView, "u_listView");
            this.u_listView.FullRowSelect = true;
            this.u_listView.HideSelection = false;
            this.u_listView.Name = "u_listView";
            this.u_listView.UseCompatibleStateImageBehavior = false;
            this.u_listView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // u_Label
            // 
            this.u_Label.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_Label, "u_Label");
            this.u_Label.Name = "u_Label";
            // 
            // u_AERButtonPanel
            // 
            this.u_AERButtonPanel.AddButtonAlternativeText0 = null;
            this.u_AERButtonPanel.AddButtonAlternativeText1 = null;
            resources.ApplyResources(this.u_AERButtonPanel, "u_AERButtonPanel");
            this.u_AERButtonPanel.EditButtonAlternativeText0 = null;
            this.u_AERButtonPanel.EditButtonAlternativeText1 = null;
            this.u_AERButtonPanel.Name = "u_AERButtonPanel";
            this.u_AERButtonPanel.RemoveButtonAlternativeText0 = null;
            this.u_AERButtonPanel.RemoveButtonAlternativeText1 = null;
            // 
            // AERTranslation
            // 
            this.Controls.Add(this.u_listView);
            this.Controls.Add(this.u_AERButtonPanel);
            this.Controls.Add(this.u_Label);
            this.Name = "AERTranslation";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private Label u_Label;
        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERButtonPanel u_AERButtonPanel;
        private ListView u_listView;
    }
}
