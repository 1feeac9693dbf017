/*
 * A Windows Forms user control that shows a collection of hotfix strings as the items of one list
 * box. The layout and look of the list box and the control are read from the control's resources.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System;
using System.Collections.Specialized;
using System.Resources;
using Obrotro.Diagnostics;

namespace Obrotro.CMI.HotfixExtension.Cmos.ServerHotfixes
{
	/// <summary>
	/// Rollover control listing the hotfixes of a server.
	/// </summary>
	public class ServerHotfixesRollover : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListBox m_listHotfixes;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because it creates m_listHotfixes, which the items
		/// are then added to.
		/// </summary>
		public ServerHotfixesRollover(StringCollection hotfixes)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// ListBox.Items.AddRange does not accept a StringCollection, so the strings are first
			// copied into an array of the same size. An empty collection gives an empty array and
			// an empty list.
			String[] hotfixesArray = new String[ hotfixes.Count ];

			hotfixes.CopyTo( hotfixesArray, 0 );
			m_listHotfixes.Items.AddRange( hotfixesArray );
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new System.Resources.ResourceManager(typeof(ServerHotfixesRollover));
			this.m_listHotfixes = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// m_listHotfixes
			// 
			this.m_listHotfixes.AccessibleDescription = resources.GetString("m_listHotfixes.AccessibleDescription");
			this.m_listHotfixes.AccessibleName = resources.GetString("m_listHotfixes.AccessibleName");
			this.m_listHotfixes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_listHotfixes.Anchor")));
			this.m_listHotfixes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_listHotfixes.BackgroundImage")));
			this.m_listHotfixes.ColumnWidth = ((int)(resources.GetObject("m_listHotfixes.ColumnWidth")));
			this.m_listHotfixes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_listHotfixes.Dock")));
			this.m_listHotfixes.Enabled = ((bool)(resources.GetObject("m_listHotfixes.Enabled")));
			this.m_listHotfixes.Font = ((System.Drawing.Font)(resources.GetObject("m_listHotfixes.Font")));
			this.m_listHotfixes.HorizontalExtent = ((int)(resources.GetObject("m_listHotfixes.HorizontalExtent")));
			this.m_listHotfixes.HorizontalScrollbar = ((bool)(resources.GetObject("m_listHotfixes.HorizontalScrollbar")));
			this.m_listHotfixes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_listHotfixes.ImeMode")));
			this.m_listHotfixes.IntegralHeight = ((bool)(resources.GetObject("m_listHotfixes.IntegralHeight")));
			this.m_listHotfixes.ItemHeight = ((int)(resources.GetObject("m_listHotfixes.ItemHeight")));
			this.m_listHotfixes.Location = ((System.Drawing.Point)(resources.GetObject("m_listHotfixes.Location")));
			this.m_listHotfixes.Name = "m_listHotfixes";
			this.m_listHotfixes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_listHotfixes.RightToLeft")));
			this.m_listHotfixes.ScrollAlwaysVisible = ((bool)(resources.GetObject("m_listHotfixes.ScrollAlwaysVisible")));
			this.m_listHotfixes.Size = ((System.Drawing.Size)(resources.GetObject("m_listHotfixes.Size")));
			this.m_listHotfixes.TabIndex = ((int)(resources.GetObject("m_listHotfixes.TabIndex")));
			this.m_listHotfixes.Visible = ((bool)(resources.GetObject("m_listHotfixes.Visible")));
			// 
			// ServerHotfixesRollover
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_listHotfixes);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ServerHotfixesRollover";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion
	}
}
