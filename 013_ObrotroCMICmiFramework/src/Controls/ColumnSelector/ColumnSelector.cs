/*
 * Modal dialog for choosing which columns are shown, in what order and at what width. It works
 * from three settings collections: every available column, the current selection and the defaults.
 * SortBySelected rebuilds the list view with the selected columns checked at the top and all other
 * columns unchecked below, and each row's Tag holds its config item. The buttons, check boxes and
 * width spinner change only the rows. OK then writes the checked rows back into the selected
 * collection in list order. The flags m_initialized, m_updatingUI and selectedItemChanging stop
 * check rules, prompts and UI refreshes from firing while the code itself is changing the list.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Globalization;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.CMI.CmiFramework.Controls;
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.CmiFramework.Controls.ColumnSelector
{
	public class ColumnSelector : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView u_listView;
		private System.Windows.Forms.ColumnHeader u_nameHeader;
		private System.Windows.Forms.ColumnHeader u_widthHeader;
		private System.Windows.Forms.Label u_infoLbl;
		private System.Windows.Forms.Button u_upBtn;
		private System.Windows.Forms.Button u_downBtn;
		private System.Windows.Forms.Button u_showBtn;
		private System.Windows.Forms.Button u_hideBtn;
		private System.Windows.Forms.Label u_widthLbl;
		private System.Windows.Forms.Button u_resetBtn;
		private System.Windows.Forms.Button u_okBtn;
		private System.Windows.Forms.Button u_cancelBtn;
		private Obrotro.WinFormsControls.Forms.IntegerUpDown u_intUpDown;
		/// <summary>
		/// Stays false until ColumnSelector_Load finishes. While it is false, ItemCheck and
		/// ItemChecked do nothing, so checks set while the list is first filled trigger no rules or
		/// prompts.
		/// </summary>
		private bool m_initialized = false; // initializing the variable only to remove the compiler warning
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private IColumnConfigSettings m_allCCIs;
		/// <summary>
		/// Also the collection that OK fills. When it is not null it is emptied and refilled in
		/// place, so the caller's object receives the result.
		/// </summary>
		private IColumnConfigSettings m_selectedCCIs;
		/// <summary>
		/// Source for Reset. The PropertyName of its first item identifies the row that must always
		/// stay checked.
		/// </summary>
		private IColumnConfigSettings m_defaultSettings;

		/// <summary>
		/// True only while UpdateUI runs for a selection change. It stops the spinner's
		/// ValueChanged from writing into the row while the spinner is being loaded from that row.
		/// </summary>
		private bool selectedItemChanging = false;
        /// <summary>
        /// Row whose PropertyName matches the first default setting. AddIColumnConfigItem sets it,
        /// and it cannot be unchecked or shown/hidden.
        /// </summary>
        private ListViewItem m_DefaultListViewItem = null;
        /// <summary>
        /// True while rows are rebuilt or swapped. UpdateUI then skips its refresh and the
        /// expensive-column prompt is suppressed.
        /// </summary>
        private bool m_updatingUI = false;

		public IColumnConfigSettings AllColumns
		{
			get { return m_allCCIs; }
			set
			{
				m_allCCIs = value;
				// Rebuilds the rows so they match the new column set against the current
				// selection.
				SortBySelected(m_selectedCCIs);
			}
		}

		public IColumnConfigSettings SelectedColumns
		{
			get { return m_selectedCCIs; }
			set
			{
				m_selectedCCIs = value;
				SortBySelected(m_selectedCCIs);
			}
		}

		public ColumnSelector()
		{
			// we want the variable initilized to false in both the cases
			m_initialized = false;
			
			InitializeComponent();
		}

		/// <summary>
		/// Any argument may be null. A null allCCIs gives an empty list, a null selectedCCIs lists
		/// every column unchecked, and a null defaultSettings makes Reset do nothing.
		/// </summary>
		public ColumnSelector(IColumnConfigSettings allCCIs, IColumnConfigSettings selectedCCIs, IColumnConfigSettings defaultSettings)
		{
			InitializeComponent();
			
			m_allCCIs = allCCIs;

			m_selectedCCIs = selectedCCIs;

			m_defaultSettings = defaultSettings;

			// Must come after InitializeComponent because it fills u_listView. m_initialized is
			// still false here, so the checks it sets pass through no rules.
			SortBySelected(m_selectedCCIs);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ColumnSelector ) );
			this.u_infoLbl = new System.Windows.Forms.Label();
			this.u_listView = new System.Windows.Forms.ListView();
			this.u_nameHeader = new System.Windows.Forms.ColumnHeader();
			this.u_widthHeader = new System.Windows.Forms.ColumnHeader();
			this.u_upBtn = new System.Windows.Forms.Button();
			this.u_downBtn = new System.Windows.Forms.Button();
			this.u_showBtn = new System.Windows.Forms.Button();
			this.u_hideBtn = new System.Windows.Forms.Button();
			this.u_widthLbl = new System.Windows.Forms.Label();
			this.u_okBtn = new System.Windows.Forms.Button();
			this.u_cancelBtn = new System.Windows.Forms.Button();
			this.u_intUpDown = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
			this.u_resetBtn = new System.Windows.Forms.Button();
			( (System.ComponentModel.ISupportInitialize)( this.u_intUpDown ) ).BeginInit();
			this.SuspendLayout();
			// 
			// u_infoLbl
			// 
			resources.ApplyResources( this.u_infoLbl, "u_infoLbl" );
			this.u_infoLbl.Name = "u_infoLbl";
			// 
			// u_listView
			// 
			resources.ApplyResources( this.u_listView, "u_listView" );
			this.u_listView.CheckBoxes = true;
			this.u_listView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
																																																								 this.u_nameHeader,
																																																								 this.u_widthHeader} );
			this.u_listView.HideSelection = false;
			this.u_listView.MultiSelect = false;
			this.u_listView.Name = "u_listView";
			this.u_listView.UseCompatibleStateImageBehavior = false;
			this.u_listView.View = System.Windows.Forms.View.Details;
			this.u_listView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler( this.u_listView_ItemChecked );
			this.u_listView.SelectedIndexChanged += new System.EventHandler( this.u_listView_SelectedIndexChanged );
			this.u_listView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler( this.u_listView_ItemCheck );
			this.u_listView.GotFocus += new System.EventHandler( this.u_listView_GotFocus );
			// 
			// u_nameHeader
			// 
			resources.ApplyResources( this.u_nameHeader, "u_nameHeader" );
			// 
			// u_widthHeader
			// 
			resources.ApplyResources( this.u_widthHeader, "u_widthHeader" );
			// 
			// u_upBtn
			// 
			resources.ApplyResources( this.u_upBtn, "u_upBtn" );
			this.u_upBtn.Name = "u_upBtn";
			this.u_upBtn.Click += new System.EventHandler( this.u_upBtn_Click );
			// 
			// u_downBtn
			// 
			resources.ApplyResources( this.u_downBtn, "u_downBtn" );
			this.u_downBtn.Name = "u_downBtn";
			this.u_downBtn.Click += new System.EventHandler( this.u_downBtn_Click );
			// 
			// u_showBtn
			// 
			resources.ApplyResources( this.u_showBtn, "u_showBtn" );
			this.u_showBtn.Name = "u_showBtn";
			this.u_showBtn.Click += new System.EventHandler( this.u_showBtn_Click );
			// 
			// u_hideBtn
			// 
			resources.ApplyResources( this.u_hideBtn, "u_hideBtn" );
			this.u_hideBtn.Name = "u_hideBtn";
			this.u_hideBtn.Click += new System.EventHandler( this.u_hideBtn_Click );
			// 
			// u_widthLbl
			// 
			resources.ApplyResources( this.u_widthLbl, "u_widthLbl" );
			this.u_widthLbl.Name = "u_widthLbl";
			// 
			// u_okBtn
			// 
			resources.ApplyResources( this.u_okBtn, "u_okBtn" );
			this.u_okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.u_okBtn.Name = "u_okBtn";
			this.u_okBtn.Click += new System.EventHandler( this.u_okBtn_Click );
			// 
			// u_cancelBtn
			// 
			resources.ApplyResources( this.u_cancelBtn, "u_cancelBtn" );
			this.u_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancelBtn.Name = "u_cancelBtn";
			// 
			// u_intUpDown
			// 
			resources.ApplyResources( this.u_intUpDown, "u_intUpDown" );
			this.u_intUpDown.CtxAccessibilityName = "";
			this.u_intUpDown.Maximum = new System.Decimal(new int[] {
																																				999,
																																				0,
																																				0,
																																				0});
			this.u_intUpDown.Name = "u_intUpDown";
			this.u_intUpDown.ValueChanged += new System.EventHandler( this.u_intUpDown_ValueChanged );
			// 
			// u_resetBtn
			// 
			resources.ApplyResources( this.u_resetBtn, "u_resetBtn" );
			this.u_resetBtn.Name = "u_resetBtn";
			this.u_resetBtn.Click += new System.EventHandler( this.u_resetBtn_Click );
			// 
			// ColumnSelector
			// 
			this.AcceptButton = this.u_okBtn;
			resources.ApplyResources( this, "$this" );
			this.CancelButton = this.u_cancelBtn;
			this.Controls.Add( this.u_resetBtn );
			this.Controls.Add( this.u_intUpDown );
			this.Controls.Add( this.u_cancelBtn );
			this.Controls.Add( this.u_okBtn );
			this.Controls.Add( this.u_widthLbl );
			this.Controls.Add( this.u_hideBtn );
			this.Controls.Add( this.u_showBtn );
			this.Controls.Add( this.u_downBtn );
			this.Controls.Add( this.u_upBtn );
			this.Controls.Add( this.u_listView );
			this.Controls.Add( this.u_infoLbl );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColumnSelector";
			this.ShowInTaskbar = false;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler( this.ColumnSelector_HelpRequested );
			this.Load += new System.EventHandler( this.ColumnSelector_Load );
			( (System.ComponentModel.ISupportInitialize)( this.u_intUpDown ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion

		#region Event Handlers
		private void u_listView_GotFocus( object sender, System.EventArgs e )
		{
			// If a focused item is a missing one - set focus to the first item
			if( u_listView.Items.Count > 0 && u_listView.SelectedItems.Count == 0 )
			{
				u_listView.Items[0].Selected = true;
				u_listView.Items[0].Focused = true;
			}
		}

		private void u_listView_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			selectedItemChanging = true;
			try
			{
				UpdateUI();
			}
			finally
			{
				// Cleared in finally so that a failure in UpdateUI cannot leave spinner edits
				// permanently ignored.
				selectedItemChanging = false;
			}
		}

		private void u_intUpDown_ValueChanged( object sender, System.EventArgs e )
		{
			if( !selectedItemChanging )
			{
				if( u_listView.SelectedItems.Count>0 )
				{
					// MultiSelect is false, so at most one row is updated.
					foreach( ListViewItem item in u_listView.SelectedItems )
					{
                        item.SubItems[1].Text = u_intUpDown.Value.ToString();
					}
				}
			}
		}

		private void u_upBtn_Click( object sender, System.EventArgs e )
		{
			// Example: with row 3 selected, rows 2 and 3 trade places and the selection follows
			// the moved row to index 2. Row 0 cannot move up.
			if( u_listView.SelectedIndices.Count>0 && u_listView.SelectedIndices[0]>0 )
			{
				ListViewItem listItem = u_listView.SelectedItems[0];
				int indx = u_listView.SelectedIndices[0];

                m_updatingUI = true;
				u_listView.BeginUpdate();

				ListViewItem aboveItem = u_listView.Items[indx-1];
				ListViewItem selectedItem = u_listView.Items[indx];

				// Both slots are first overwritten with blank items so each original item is
				// detached. WinForms does not let an item that already belongs to the list view be
				// assigned to another index.
				u_listView.Items[indx-1] = new ListViewItem();
				u_listView.Items[indx] = new ListViewItem();

				u_listView.Items[indx-1] = selectedItem;
				u_listView.Items[indx] = aboveItem;

				listItem.Selected = true;
				listItem.Focused = true;
				listItem.EnsureVisible();

				u_listView.EndUpdate();
				u_listView.Focus();
                m_updatingUI = false;
			}

			// Set focus to control that enabled
			if( u_upBtn.Enabled )
				u_upBtn.Focus();

			// Runs after m_updatingUI is cleared so the buttons and spinner are refreshed once,
			// for the row's new position.
			UpdateUI();
		}

		private void u_downBtn_Click( object sender, System.EventArgs e )
		{
			// Mirror of the up move; the upper bound keeps indx+1 inside the list.
			if( u_listView.SelectedIndices.Count>0 && u_listView.SelectedIndices[0]<u_listView.Items.Count-1 )
			{
				ListViewItem listItem = u_listView.SelectedItems[0];
				int indx = u_listView.SelectedIndices[0];

                m_updatingUI = true;
				u_listView.BeginUpdate();

				ListViewItem belowItem = u_listView.Items[indx+1];
				ListViewItem selectedItem = u_listView.Items[indx];

				u_listView.Items[indx+1] = new ListViewItem();
				u_listView.Items[indx] = new ListViewItem();

				u_listView.Items[indx+1] = selectedItem;
				u_listView.Items[indx] = belowItem;

				listItem.Selected = true;
				listItem.Focused = true;
				listItem.EnsureVisible();

				u_listView.EndUpdate();
				u_listView.Focus();
                m_updatingUI = false;
			}

			// Set focus to control that enabled
			if( u_downBtn.Enabled )
				u_downBtn.Focus();

			UpdateUI();
		}

		private void u_showBtn_Click( object sender, System.EventArgs e )
		{
			if( u_listView.SelectedItems.Count>0 )
			{
				foreach( ListViewItem item in u_listView.SelectedItems )
				{
					// Setting Checked raises ItemCheck, which may veto the change for an expensive
					// column, so a row can stay unchecked.
					item.Checked = true;
				}
			}
			UpdateUI();
		}

		private void u_hideBtn_Click( object sender, System.EventArgs e )
		{
			if( u_listView.SelectedItems.Count>0 )
			{
				foreach( ListViewItem item in u_listView.SelectedItems )
				{
					// For the default row or an AlwaysVisible column, ItemCheck forces the value
					// back to Checked.
					item.Checked = false;
				}
			}
			UpdateUI();
		}

		private void u_resetBtn_Click( object sender, System.EventArgs e )
		{
			ResetItems();
			UpdateUI();
			u_listView.Focus();
		}

		private void u_okBtn_Click( object sender, System.EventArgs e )
		{
			if( m_selectedCCIs == null )
			{
				m_selectedCCIs = new Obrotro.CMI.CmiLib.Types.ColumnConfigSettings();
			}
			else
			{
				// Existing contents are replaced rather than merged, and any sort on the
				// collection is reset with SortOrder.None.
				m_selectedCCIs.SetSorting(0, -1, SortOrder.None);
				m_selectedCCIs.Items.Clear();
			}

			int i = 0;
			IColumnConfigItem cci;
			// CheckedItems follows list order, so ColumnIndex is numbered by position among
			// checked rows only. Example: rows A✓, B, C✓ give A index 0 and C index 1.
			foreach( ListViewItem item in u_listView.CheckedItems )
			{
				cci = (IColumnConfigItem)( item.Tag );
				// Writes the width into the config object held in Tag itself, which is the same
				// instance added on the next line.
				cci.Width = Int32.Parse( item.SubItems[1].Text );
				cci.ColumnIndex = i;
				m_selectedCCIs.Items.Add( (IColumnConfigItem)item.Tag );
				i++;
			}
		}

		/// <summary>
		/// Runs before the check state changes, so each rule here overrides e.NewValue. The rules
		/// apply in order: AlwaysVisible, then the default row, then the expensive-data prompt.
		/// </summary>
		private void u_listView_ItemCheck( object sender, System.Windows.Forms.ItemCheckEventArgs e )
		{
			if( m_initialized )
			{
				// If this item is IColumnConfigItem2 and the property has AlwaysVisible set to true
				IColumnConfigItem2 CCI2 = u_listView.Items[ e.Index ].Tag as IColumnConfigItem2;
				if( CCI2 != null && CCI2.AlwaysVisible )
					e.NewValue = CheckState.Checked;

				// If this item is default item
				if( object.ReferenceEquals( m_DefaultListViewItem, u_listView.Items[ e.Index ] ) )
				{
					// Make sure it is always checked
					e.NewValue = CheckState.Checked;
				}

				// If this item has expensive data
				Obrotro.CMI.CmiInterface.Advanced.IExpensiveColumn expCol = u_listView.Items[ e.Index ].Tag as Obrotro.CMI.CmiInterface.Advanced.IExpensiveColumn;
				// Asked only when a row is being checked by the user. Programmatic checks during a
				// rebuild or swap pass silently, and answering anything but Yes leaves the row
				// unchecked.
				if( expCol != null && expCol.ExpensiveData && e.NewValue == CheckState.Checked && !m_updatingUI )
				{
					string title = CmiFramework._loc("$Dialog_Caption");
					string msg = LocalisedString.Load( "Framework_", "$Expensive_Data_Selected" );

					// Ask the user if they are sure
					CtxButton result = CtxMessageBox.Show( msg, title, CtxButton.Yes|CtxButton.No, CtxButton.No, MessageBoxIcon.Question );
					if( result != CtxButton.Yes ) 
					{
						e.NewValue = CheckState.Unchecked;
					}
				}
			}
		}

		private void u_listView_ItemChecked( object sender, System.Windows.Forms.ItemCheckedEventArgs e )
		{
			if( m_initialized )
			{
				// Select the clicked item
				u_listView.Items[e.Item.Index].Selected = true;
				u_listView.Items[e.Item.Index].Focused = true;
				UpdateUI();
			}
		}
		#endregion

		#region Private Methods

		private void ResetItems()
		{
			// Returns without touching the list if any of the three collections is missing.
			if( m_defaultSettings == null || m_selectedCCIs == null || m_allCCIs == null )
				return;

			IColumnConfigSettings resetCCIs = new Obrotro.CMI.CmiLib.Types.ColumnConfigSettings();
			foreach( IColumnConfigItem CCI in m_defaultSettings.Items )
			{
				if( CCI.Default )
				{
					// Clones are used so that OK, which writes Width and ColumnIndex into each
					// row's Tag, cannot alter the objects held in m_defaultSettings.
					resetCCIs.Items.Add( CCI.Clone() as IColumnConfigItem );
				}
			}

			// Set default description column to be selected and checked
			if( u_listView.Items.Count > 0 )
				u_listView.Items[0].Selected = true;

			// Default-flagged columns become the checked rows at the top, in the order they appear
			// in the defaults.
			SortBySelected( resetCCIs );

			foreach( IColumnConfigItem CCI in m_defaultSettings.Items )
			{
				if( !CCI.Default )
				{
					foreach( ListViewItem item in u_listView.Items )
					{
						if( !item.Checked && CCI.PropertyName == ( (IColumnConfigItem)item.Tag ).PropertyName )
						{
							// Unchecked rows take their default width, capped at the spinner
							// maximum. Example: a default of 1500 with a maximum of 999 becomes
							// "999".
							item.SubItems[1].Text = Math.Min( CCI.Width, Decimal.ToInt32( u_intUpDown.Maximum ) ).ToString();
						}
					}
				}
			}
		}

		/// <summary>
		/// Example: with all = A,B,C,D and selected = C,X,A, the rows become C✓, A✓, B, D. X is
		/// dropped because it is not in all. The C and A rows carry the selected collection's
		/// objects as Tag, not the objects from all.
		/// </summary>
		private void SortBySelected( IColumnConfigSettings selectedColumns )
		{
            m_updatingUI = true;
			u_listView.BeginUpdate();
			u_listView.Items.Clear();

			if( m_allCCIs != null )
			{
				if( selectedColumns != null )
				{
					foreach( IColumnConfigItem cci in selectedColumns.Items )
					{
						if( PropertyIsInCCIs( cci.PropertyName, m_allCCIs.Items ) )
						{
							AddIColumnConfigItem( cci, true );
						}
					}
					foreach( IColumnConfigItem cci in m_allCCIs.Items )
					{
						if( !PropertyIsInCCIs( cci.PropertyName, selectedColumns.Items ) )
							AddIColumnConfigItem( cci, false );
					}
				}
				else
				{
					foreach( IColumnConfigItem cci in m_allCCIs.Items )
						AddIColumnConfigItem( cci, false );
				}
			}
			u_listView.EndUpdate();
            m_updatingUI = false;
		}

		/// <summary>
		/// Matches on PropertyName with plain string equality and returns false for an empty
		/// collection.
		/// </summary>
		private bool PropertyIsInCCIs( string propertyName, CollectionOfIColumnConfigItem CCIs )
		{
			foreach( IColumnConfigItem cci in CCIs )
				if ( propertyName == cci.PropertyName )
					return true;

			return false;
		}

		private void AddIColumnConfigItem( IColumnConfigItem CCI, bool isChecked )
		{
			int width = CCI.Width;

			// Only the displayed text is capped; CCI.Width itself is left unchanged here.
			if ( width > u_intUpDown.Maximum )
				width = Decimal.ToInt32( u_intUpDown.Maximum );

			// An image index of -1 gives the row no image. Sub-item 1 holds the width text that
			// UpdateUI and OK parse.
			ListViewItem item = new ListViewItem( new string[] { CCI.PropertyName, width.ToString() }, -1 );

			item.Tag = CCI;
			item.Checked = isChecked;
			u_listView.Items.Add( item );

			if( m_defaultSettings != null && m_defaultSettings.Items.Count > 0 && CCI.PropertyName == m_defaultSettings.Items[0].PropertyName )
			{
				m_DefaultListViewItem = item;
			}
		}

		private void UpdateUI()
		{
			if( u_listView.SelectedItems.Count>0 )
			{
				// Make sure we are updating the UI in the SelectIndexChanged event, not the update we make during some key press
				// (other wise when you hold the down button the up/down buttons get confused)
				if( !m_updatingUI )
				{
					// Only the first selected row is used, since MultiSelect is false.
					if( u_listView.SelectedItems[0].SubItems.Count > 1 )
					{
						// Max width
						int currentWidth = Decimal.ToInt32( Decimal.Parse( u_listView.SelectedItems[0].SubItems[1].Text, NumberStyles.Integer ) );
						if ( currentWidth > u_intUpDown.Maximum )
							currentWidth = Decimal.ToInt32( u_intUpDown.Maximum );

						// Set the up down to selected value
						u_intUpDown.Value = currentWidth;

						// always visible columns cannot be hidden
						IColumnConfigItem2 cci2 = u_listView.SelectedItems[0].Tag as IColumnConfigItem2;
						bool alwaysVisibleColumn = ( cci2 != null && cci2.AlwaysVisible );

						// Set the enable state on the buttons
						u_showBtn.Enabled = ( u_listView.SelectedItems[0] != m_DefaultListViewItem && !u_listView.SelectedItems[0].Checked && !alwaysVisibleColumn );
						u_hideBtn.Enabled = ( u_listView.SelectedItems[0] != m_DefaultListViewItem && u_listView.SelectedItems[0].Checked && !alwaysVisibleColumn ); // Default item (description) needs to be always visible
						u_upBtn.Enabled = u_listView.SelectedItems[0].Index>0; // Move up enabled if not the first item
						u_downBtn.Enabled = u_listView.SelectedItems[0].Index<u_listView.Items.Count-1; // Move down enabled if not the last item
						// Width can only be edited for checked rows.
						u_intUpDown.Enabled = u_listView.SelectedItems[0].Checked; // Set width textbox enable state
					}
				}
			}
			else
			{
				// Set all to disabled
				u_intUpDown.Enabled = false;
				// With nothing selected, every control is disabled and the spinner is zeroed.
				u_intUpDown.Value = 0;
				u_showBtn.Enabled = false;
				u_hideBtn.Enabled = false;
				u_upBtn.Enabled = false;
				u_downBtn.Enabled = false;
			}
		}

		private void ColumnSelector_Load( object sender, System.EventArgs e )
		{
			// Select the first item
			if( u_listView.Items.Count > 0 )
			{
				u_listView.Items[0].Selected = true;
				u_listView.Items[0].Focused = true;
			}
			
			// Bypass Accessibility Mode On.
			if ( Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn )
			{
				// Gives the spinner the width label's text as its accessible name.
				u_intUpDown.CtxAccessibilityName = u_widthLbl.Text;
			}

			// Set last so that from here on every check change goes through the ItemCheck rules.
			m_initialized = true;
		}

		private void ColumnSelector_HelpRequested( object sender, System.Windows.Forms.HelpEventArgs hlpevent )
		{
			CmiFramework.ShowHelpTopic( null );
			// Marks F1 as handled after showing help so it is not processed further.
			hlpevent.Handled = true;
		}
		#endregion
	}
}
