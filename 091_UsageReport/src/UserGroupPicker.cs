/*
 * Windows Forms control for picking users and groups. After loading its layout from its own
 * resources, the constructor sets up one multi-select MsObjectPicker with a localised display
 * name. It then hands that picker to the base UserGroupControl as its only picker.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;
using Obrotro.CMI.CmiLib.CustomControls.MsObjectPicker;

namespace UsageReport
{
	public class UserGroupPicker : UserGroupControl
	{
		private System.ComponentModel.IContainer components = null;
		
		public UserGroupPicker()
		{
			InitializeComponent();
			MsObjectPicker picker = new MsObjectPicker();
			picker.MultiSelect = true;
			picker.TargetComputer = null;
			picker.DisplayName = UsageReport.Resources.GetString("UserGroupSelection_EditorName");
			CollectionOfIObjectPicker pickers = new CollectionOfIObjectPicker();
			pickers.Add(picker);
			ListDisplayName = UsageReport.Resources.GetString("UserGroupSelectionName");
			MultiSelect = true;
			ObjectPickerCollection = pickers;
		}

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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserGroupPicker));
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "UserGroupPicker";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
	}
}
