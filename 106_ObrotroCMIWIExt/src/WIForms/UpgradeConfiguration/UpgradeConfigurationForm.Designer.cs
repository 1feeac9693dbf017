using UITests.Support;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.UpgradeConfiguration
{
	partial class UpgradeConfigurationForm : BasicForm
	{

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpgradeConfigurationForm));
			this.u_listView = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			//
			//u_bottomPanel
			//
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			//
			//u_listView
			//
			this.u_listView.CheckBoxes = true;
			this.u_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderName });
			this.u_listView.FullRowSelect = true;
            resources.ApplyResources(this.u_listView, "u_listView");
			this.u_listView.Name = "u_listView";
			this.u_listView.UseCompatibleStateImageBehavior = false;
			this.u_listView.View = System.Windows.Forms.View.Details;
			this.u_listView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.u_listView_ItemChecked);
			//
			//columnHeaderName
			//
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
			//
			//UpgradeConfigurationForm
			//
            resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_listView);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "UpgradeConfigurationForm";
			this.Controls.SetChildIndex(this.u_listView, 0);
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.ListView u_listView;

        #region Member variables

        private System.Collections.ArrayList m_configurables;

        #endregion

        private System.Windows.Forms.ColumnHeader columnHeaderName;

	}
}
