/*
 * Hosts several content controls in one panel and lets the user pick which one is visible from a
 * drop-down list. AddPage places each control in the contents panel, adds its name to the list and
 * records it in a name-to-control table. Choosing a list entry looks that name up in the table,
 * hides the current page and shows the chosen one. Only one page is visible at a time, and
 * m_CurrentPage tracks which one it is.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.Forms.Controls
{
	/// <summary>
	/// This control is very similar to "View" in Explorer pane where users pick the view to display.
	/// Pages are added with AddPage(); their names populate the list of choices and
	/// the page chosen in the list is the one displayed.
	/// for example, 
	///		tmpPage = new System.Windows.Forms.Label();
	///		tmpPage.Text = "this is a test page.";
	///		myViewPicker.AddPage( "page_A", tmpPage );
	///		(so on and so forth...)
	/// </summary>
	public class ViewPickerPanel : System.Windows.Forms.UserControl
	{
		#region Designer Generated Code
		private Obrotro.WinFormsControls.Forms.ResultPaneComboBox u_ViewSelector;
		private System.Windows.Forms.Label u_ViewLabel;
	    /// <summary>
	    /// Protected so that derived panels can reach the area that holds the pages.
	    /// </summary>
	    protected System.Windows.Forms.Panel u_ContentsPanel;
        private System.Windows.Forms.Panel u_TopPanel;
		private System.Windows.Forms.Control m_CurrentPage;
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Maps each display name to its page. Keys come from AddPage and are matched against the
		/// text of the selected list item.
		/// </summary>
		private IDictionary m_Pages = new Hashtable();

        /// <summary>
        /// This is the base class for view picker panels.
        /// This class exists to be derived and fill out the pages it needs.
        /// </summary>
		public ViewPickerPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent because it copies the label text that the resources
			// load there.
			MaintainAccessibility();
		}

		private void MaintainAccessibility()
		{
			// required by UI level testing
			u_ViewSelector.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ViewLabel.Text);	//CR212442 RTM
		}

		/// <summary>
		/// adds a page to the end of the list
		/// </summary>
		/// <param name="locName">display name</param>
		/// <param name="page">contents</param>
		public void AddPage(string locName, Control page)
		{
			// The page is placed in the contents panel; visibility is managed here as well.
			this.u_ContentsPanel.Controls.Add( page );
			// A repeated name adds a second list entry but overwrites the table entry. Both
			// entries then show the later page, while the earlier control stays hidden in the
			// panel.
			this.u_ViewSelector.Items.Add( locName );
			m_Pages[ locName ] = page;
			// The first page added becomes visible at once. The list's selection is not set here,
			// so it stays empty until SetCurrentPage is called or the user makes a choice.
			if ( m_CurrentPage == null )
			{
				m_CurrentPage = page;
				page.Visible = true;
			}	
			else
				page.Visible = false;
		}

		/// <summary>
		/// sets the page with the specific index to be the current page
		/// </summary>
		/// <param name="index">page to display</param>
		protected void SetCurrentPage( int index )
		{
			// Changing the selected index raises SelectedIndexChanged, and that handler performs
			// the actual page switch.
			this.u_ViewSelector.SelectedIndex = index;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( ViewPickerPanel ) );
			u_ViewSelector = new Obrotro.WinFormsControls.Forms.ResultPaneComboBox();
			u_ViewLabel = new System.Windows.Forms.Label();
			u_ContentsPanel = new System.Windows.Forms.Panel();
			u_TopPanel = new System.Windows.Forms.Panel();
			u_TopPanel.SuspendLayout();
			SuspendLayout();
			// 
			// u_ViewSelector
			// 
			u_ViewSelector.AccessibleDescription = resources.GetString( "u_ViewSelector.AccessibleDescription" );
			u_ViewSelector.AccessibleName = resources.GetString( "u_ViewSelector.AccessibleName" );
			u_ViewSelector.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject( "u_ViewSelector.Anchor" );
			u_ViewSelector.BackgroundImage = (System.Drawing.Image)resources.GetObject( "u_ViewSelector.BackgroundImage" );
			u_ViewSelector.Dock = (System.Windows.Forms.DockStyle)resources.GetObject( "u_ViewSelector.Dock" );
			u_ViewSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			u_ViewSelector.Enabled = ( (bool)( resources.GetObject( "u_ViewSelector.Enabled" ) ) );
			u_ViewSelector.Font = (System.Drawing.Font)resources.GetObject( "u_ViewSelector.Font" );
			u_ViewSelector.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject( "u_ViewSelector.ImeMode" );
			u_ViewSelector.IntegralHeight = ( (bool)( resources.GetObject( "u_ViewSelector.IntegralHeight" ) ) );
			u_ViewSelector.ItemHeight = ( (int)( resources.GetObject( "u_ViewSelector.ItemHeight" ) ) );
			u_ViewSelector.Location = (System.Drawing.Point)resources.GetObject( "u_ViewSelector.Location" );
			u_ViewSelector.MaxDropDownItems = ( (int)( resources.GetObject( "u_ViewSelector.MaxDropDownItems" ) ) );
			u_ViewSelector.MaxLength = ( (int)( resources.GetObject( "u_ViewSelector.MaxLength" ) ) );
			u_ViewSelector.Name = "u_ViewSelector";
			u_ViewSelector.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject( "u_ViewSelector.RightToLeft" );
			u_ViewSelector.Size = (System.Drawing.Size)resources.GetObject( "u_ViewSelector.Size" );
			u_ViewSelector.TabIndex = ( (int)( resources.GetObject( "u_ViewSelector.TabIndex" ) ) );
			u_ViewSelector.Text = resources.GetString( "u_ViewSelector.Text" );
			u_ViewSelector.Visible = ( (bool)( resources.GetObject( "u_ViewSelector.Visible" ) ) );
			u_ViewSelector.SelectedIndexChanged += new System.EventHandler( this.u_ViewSelector_SelectedIndexChanged );
			// 
			// u_ViewLabel
			// 
			u_ViewLabel.AccessibleDescription = resources.GetString( "u_ViewLabel.AccessibleDescription" );
			u_ViewLabel.AccessibleName = resources.GetString( "u_ViewLabel.AccessibleName" );
			u_ViewLabel.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject( "u_ViewLabel.Anchor" );
			u_ViewLabel.AutoSize = ( (bool)( resources.GetObject( "u_ViewLabel.AutoSize" ) ) );
			u_ViewLabel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject( "u_ViewLabel.Dock" );
			u_ViewLabel.Enabled = ( (bool)( resources.GetObject( "u_ViewLabel.Enabled" ) ) );
			u_ViewLabel.Font = (System.Drawing.Font)resources.GetObject( "u_ViewLabel.Font" );
			u_ViewLabel.Image = (System.Drawing.Image)resources.GetObject( "u_ViewLabel.Image" );
			u_ViewLabel.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject( "u_ViewLabel.ImageAlign" );
			u_ViewLabel.ImageIndex = ( (int)( resources.GetObject( "u_ViewLabel.ImageIndex" ) ) );
			u_ViewLabel.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject( "u_ViewLabel.ImeMode" );
			u_ViewLabel.Location = (System.Drawing.Point)resources.GetObject( "u_ViewLabel.Location" );
			u_ViewLabel.Name = "u_ViewLabel";
			u_ViewLabel.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject( "u_ViewLabel.RightToLeft" );
			u_ViewLabel.Size = (System.Drawing.Size)resources.GetObject( "u_ViewLabel.Size" );
			u_ViewLabel.TabIndex = ( (int)( resources.GetObject( "u_ViewLabel.TabIndex" ) ) );
			u_ViewLabel.Text = resources.GetString( "u_ViewLabel.Text" );
			u_ViewLabel.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject( "u_ViewLabel.TextAlign" );
			u_ViewLabel.Visible = ( (bool)( resources.GetObject( "u_ViewLabel.Visible" ) ) );
			// 
			// u_ContentsPanel
			// 
			u_ContentsPanel.AccessibleDescription = resources.GetString( "u_ContentsPanel.AccessibleDescription" );
			u_ContentsPanel.AccessibleName = resources.GetString( "u_ContentsPanel.AccessibleName" );
			u_ContentsPanel.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject( "u_ContentsPanel.Anchor" );
			u_ContentsPanel.AutoScroll = ( (bool)( resources.GetObject( "u_ContentsPanel.AutoScroll" ) ) );
			u_ContentsPanel.AutoScrollMargin = (System.Drawing.Size)resources.GetObject( "u_ContentsPanel.AutoScrollMargin" );
			u_ContentsPanel.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject( "u_ContentsPanel.AutoScrollMinSize" );
			u_ContentsPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject( "u_ContentsPanel.BackgroundImage" );
			u_ContentsPanel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject( "u_ContentsPanel.Dock" );
			u_ContentsPanel.Enabled = ( (bool)( resources.GetObject( "u_ContentsPanel.Enabled" ) ) );
			u_ContentsPanel.Font = (System.Drawing.Font)resources.GetObject( "u_ContentsPanel.Font" );
			u_ContentsPanel.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject( "u_ContentsPanel.ImeMode" );
			u_ContentsPanel.Location = (System.Drawing.Point)resources.GetObject( "u_ContentsPanel.Location" );
			u_ContentsPanel.Name = "u_ContentsPanel";
			u_ContentsPanel.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject( "u_ContentsPanel.RightToLeft" );
			u_ContentsPanel.Size = (System.Drawing.Size)resources.GetObject( "u_ContentsPanel.Size" );
			u_ContentsPanel.TabIndex = ( (int)( resources.GetObject( "u_ContentsPanel.TabIndex" ) ) );
			u_ContentsPanel.Text = resources.GetString( "u_ContentsPanel.Text" );
			u_ContentsPanel.Visible = ( (bool)( resources.GetObject( "u_ContentsPanel.Visible" ) ) );
			// 
			// u_TopPanel
			// 
			u_TopPanel.AccessibleDescription = resources.GetString( "u_TopPanel.AccessibleDescription" );
			u_TopPanel.AccessibleName = resources.GetString( "u_TopPanel.AccessibleName" );
			u_TopPanel.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject( "u_TopPanel.Anchor" );
			u_TopPanel.AutoScroll = ( (bool)( resources.GetObject( "u_TopPanel.AutoScroll" ) ) );
			u_TopPanel.AutoScrollMargin = (System.Drawing.Size)resources.GetObject( "u_TopPanel.AutoScrollMargin" );
			u_TopPanel.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject( "u_TopPanel.AutoScrollMinSize" );
			u_TopPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject( "u_TopPanel.BackgroundImage" );
			u_TopPanel.Controls.Add( u_ViewSelector );
			u_TopPanel.Controls.Add( u_ViewLabel );
			u_TopPanel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject( "u_TopPanel.Dock" );
			u_TopPanel.Enabled = ( (bool)( resources.GetObject( "u_TopPanel.Enabled" ) ) );
			u_TopPanel.Font = (System.Drawing.Font)resources.GetObject( "u_TopPanel.Font" );
			u_TopPanel.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject( "u_TopPanel.ImeMode" );
			u_TopPanel.Location = (System.Drawing.Point)resources.GetObject( "u_TopPanel.Location" );
			u_TopPanel.Name = "u_TopPanel";
			u_TopPanel.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject( "u_TopPanel.RightToLeft" );
			u_TopPanel.Size = (System.Drawing.Size)resources.GetObject( "u_TopPanel.Size" );
			u_TopPanel.TabIndex = ( (int)( resources.GetObject( "u_TopPanel.TabIndex" ) ) );
			u_TopPanel.Text = resources.GetString( "u_TopPanel.Text" );
			u_TopPanel.Visible = ( (bool)( resources.GetObject( "u_TopPanel.Visible" ) ) );
			// 
			// ViewPickerPanel
			// 
			AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
			AccessibleName = resources.GetString( "$this.AccessibleName" );
			AutoScroll = ( (bool)( resources.GetObject( "$this.AutoScroll" ) ) );
			AutoScrollMargin = (System.Drawing.Size)resources.GetObject( "$this.AutoScrollMargin" );
			AutoScrollMinSize = (System.Drawing.Size)resources.GetObject( "$this.AutoScrollMinSize" );
			BackgroundImage = (System.Drawing.Image)resources.GetObject( "$this.BackgroundImage" );
			Controls.Add( u_ContentsPanel );
			Controls.Add( u_TopPanel );
			Enabled = ( (bool)( resources.GetObject( "$this.Enabled" ) ) );
			Font = (System.Drawing.Font)resources.GetObject( "$this.Font" );
			ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject( "$this.ImeMode" );
			Location = (System.Drawing.Point)resources.GetObject( "$this.Location" );
			Name = "ViewPickerPanel";
			RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject( "$this.RightToLeft" );
			Size = (System.Drawing.Size)resources.GetObject( "$this.Size" );
			u_TopPanel.ResumeLayout( false );
			ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// changes the page being displayed
		/// </summary>
		/// <param name="sender">sender of this event</param>
		/// <param name="e">parameters of this event</param>
		private void u_ViewSelector_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			// using the name to get the page
			string name = this.u_ViewSelector.SelectedItem.ToString();
			// A name with no table entry leaves the current page as it is.
			System.Windows.Forms.Control page = m_Pages[ name ] as System.Windows.Forms.Control;
			// obtain the new page and set it up as the current page
			if ( page != null )
			{
				// set the current page to be invisible
				if ( m_CurrentPage != null )
				{
					m_CurrentPage.Visible = false;
				}
				m_CurrentPage = page;
				// make the new page visible
				page.Visible = true;
			}
		}

	}
}
