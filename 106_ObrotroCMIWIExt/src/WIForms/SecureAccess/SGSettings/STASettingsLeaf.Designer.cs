#pragma warning disable 1591, 1587

#region Using directives
using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using WIC = Obrotro.WI.Configuration;
using System.Drawing;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard;
#endregion

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.SGSettings
{
    partial class STASettingsLeaf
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
            if(disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(STASettingsLeaf));
            this.u_BypassDuration = new DurationPicker();
            this.u_STAManagedList = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_UseForLoadBalancingCB = new System.Windows.Forms.CheckBox();
            this.u_BypassDurationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_BypassDuration
            // 
            this.u_BypassDuration.CtxAccessibilityName = null;
            this.u_BypassDuration.CurrentUnit = DurationPicker.Unit.Minutes;
            this.u_BypassDuration.Duration = 0;
            this.u_BypassDuration.GreatestUnit = DurationPicker.Unit.Years;
            resources.ApplyResources(this.u_BypassDuration, "u_BypassDuration");
            this.u_BypassDuration.Maximum = 2147483647;
            this.u_BypassDuration.Minimum = 0;
            this.u_BypassDuration.Name = "u_BypassDuration";
            this.u_BypassDuration.SmallestUnit = DurationPicker.Unit.Minutes;
            this.u_BypassDuration.DataChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_STAManagedList
            // 
            resources.ApplyResources(this.u_STAManagedList, "u_STAManagedList");
            this.u_STAManagedList.Name = "u_STAManagedList";
            this.u_STAManagedList.ShowAddEditRemove = true;
            this.u_STAManagedList.ShowUpDown = true;
            this.u_STAManagedList.MoveDown += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
            this.u_STAManagedList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditItem);
            this.u_STAManagedList.MoveUp += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
            this.u_STAManagedList.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
            this.u_STAManagedList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddItem);
            // 
            // u_UseForLoadBalancingCB
            // 
            resources.ApplyResources(this.u_UseForLoadBalancingCB, "u_UseForLoadBalancingCB");
            this.u_UseForLoadBalancingCB.Name = "u_UseForLoadBalancingCB";
            this.u_UseForLoadBalancingCB.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_BypassDurationLabel
            // 
            resources.ApplyResources(this.u_BypassDurationLabel, "u_BypassDurationLabel");
            this.u_BypassDurationLabel.Name = "u_BypassDurationLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_BypassDuration);
            this.Controls.Add(this.u_STAManagedList);
            this.Controls.Add(this.u_UseForLoadBalancingCB);
            this.Controls.Add(this.u_BypassDurationLabel);
            this.Name = "STASettingsLeaf";
            this.ResumeLayout(false);
        }

        #endregion

        private DurationPicker u_BypassDuration;
        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView u_STAManagedList;
        private System.Windows.Forms.CheckBox u_UseForLoadBalancingCB;
        private System.Windows.Forms.Label u_BypassDurationLabel;
    }
}
