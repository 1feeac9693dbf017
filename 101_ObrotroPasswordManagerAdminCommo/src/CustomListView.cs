/*
 * Extends the WinForms ListView with four features: a message shown while the list is empty, sort
 * arrows in the column headers, column sorting through a replaceable comparer, and an option that
 * stops double clicks from toggling check boxes. A Label or LinkLabel child is shown or hidden
 * after each background erase, depending on whether the list has items. Sorting is on whenever
 * Sorting is not None: ListComparer becomes the ListViewItemSorter, ColumnClicked moves the
 * comparer to a column and re-sorts, and ShowColumnSortingStatus draws header images from the
 * header image list. Double-click suppression runs in two steps inside WndProc: a reflected
 * NM_DBLCLK sets a flag, and the next LVM_HITTEST is answered with -1 without reaching the base
 * control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
	public class CustomListView : ListView
	{
		/// <summary>
		/// Win32 message and style values; WM_REFLECT + WM_NOTIFY is the code of notifications that
		/// WinForms reflects back to the control that sent them.
		/// </summary>
		private const int WM_GETDLGCODE = 135; 
		private const int DLGC_WANTALLKEYS = 4; 
		private const int WS_HSCROLL = 1048576; 
		private const int WS_VSCROLL = 2097152; 
		private const int GWL_STYLE = -16; 
		private const int WM_SETFOCUS = 7; 
		private const int WM_KILLFOCUS = 8; 
		private const int WM_USER = 1024; 
		private const int WM_REFLECT = 8192; 
		private const int LVM_HITTEST = (Win32.LVM_FIRST + 18); 
		private const int NM_DBLCLK = ( -3); 
		private const int LVS_EX_INFOTIP = 1024; 
		private const int LVM_SETEXTENDEDLISTVIEWSTYLE = ((Win32.LVM_FIRST+54)); 
		private const int LVM_SETCOLUMNORDERARRAY = ((Win32.LVM_FIRST+58)); 
		private const int HDN_FIRST = ( -300); 
		private const int HDN_ITEMCHANGEDA = (HDN_FIRST-1); 
		private const int HDN_ITEMCHANGEDW = (HDN_FIRST-21); 
		private const int WM_NOTIFY = 78; 
		private const int WM_ERASEBKGND = 20; 

		[DllImport("user32",CharSet=CharSet.Auto)]
		static extern long GetSystemMetrics(long nIndex);
		
		[DllImport("user32",CharSet=CharSet.Auto)]
		static extern int GetWindowLong(IntPtr hwnd, int nIndex);
		
		[DllImport("user32.dll")]
		static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
		
		[DllImport("User32.dll")]
		static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int[] columOrderArray);

		/// <summary>
		/// Holds images for the header sort arrows. Index 1 is drawn for Ascending and index 0 for
		/// Descending.
		/// </summary>
		ImageList m_headerImageList;
		System.Drawing.Rectangle m_LastFocusRectangle = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Last column passed to ShowColumnSortingStatus, or -1 if there is none. OnCreateControl
		/// re-applies it together with m_SortOrder.
		/// </summary>
		int m_SortColumnIndex = -1;
		int [] m_ColumnMapping = null;
		System.Windows.Forms.SortOrder m_SortOrder;
		/// <summary>
		/// Set once the last column has been narrowed for the vertical scroll bar. Nothing in this
		/// class clears it, so the narrowing happens at most once per instance.
		/// </summary>
		bool isResized;
		Label labelNoItem;
		LinkLabel linkNoItem;
		bool showLinkLabel = false;
		ICustomListViewComparer m_listComparer;
		SortOrder sorting = SortOrder.None;
		bool showSortingStatus = true;
		bool m_doubleClickDoesCheck = true;
		/// <summary>
		/// Raised by a reflected double click when checking is disabled, and consumed by the next
		/// LVM_HITTEST in WndProc.
		/// </summary>
		bool m_inDoubleClickCheckHack = false;
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageList HeaderImageList
		{
			get{ return m_headerImageList; }
			set
			{ 
				// Changing the list re-attaches it to the native header control, when there is
				// one.
				m_headerImageList = value;
				SetHeaderImageHandle();
			}
		}

		private struct POINTAPI 
		{
			public int x;
			public int y;
		}

		private struct NMHDR
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
		}
		
		private struct LVHITTESTINFO 
		{
			public POINTAPI pt;
			public int flags;
			public int iItem;
			public int iSubItem;
		}
		
		/// <summary>
		/// Reads the NMHDR straight from the LParam pointer, and only when DoubleClickDoesCheck is
		/// false and CheckBoxes is on.
		/// </summary>
		private void OnWmReflectNotify(ref Message m)
		{
			unsafe
			{
				// Detect double clicks on the check box if the
				// flag to not perform a check has been set.
				if(!DoubleClickDoesCheck && CheckBoxes)
				{
					NMHDR* nmhdr = (NMHDR*)(void*)m.LParam;
					if(nmhdr->code == NM_DBLCLK)
					{
						m_inDoubleClickCheckHack = true;
					}
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{		
			// Keeps the empty-list label as wide as the control. labelNoItem already exists here
			// because the constructor runs InitializeComponent first.
			labelNoItem.Width = this.Width; 
			if( IsVerticalScrollBarVisible( this ) && !isResized && Columns.Count > 0 )
			{
				BeginUpdate(); 
				ColumnHeader column = Columns[   Columns.Count - 1 ];
				// Shrinks the last column by the scroll bar width, for example from 200 to 183
				// pixels with a 17-pixel bar.
				column.Width = column.Width - SystemInformation.VerticalScrollBarWidth;
				isResized = true;
				EndUpdate();
				this.Refresh();
				System.Windows.Forms.ListViewItem dummyItem = new System.Windows.Forms.ListViewItem(); 
				Items.Add(dummyItem); 
				Items.Remove(dummyItem); 
			}
			base.OnResize(e);
		}		

		internal static bool IsVerticalScrollBarVisible( Control ctrl )
		{
			// Checking IsHandleCreated first prevents reading Handle, which would create the
			// window.
			if( !ctrl.IsHandleCreated )
			{
				return false;
			}
			
			// Tests the WS_VSCROLL bit of the window style.
			return (GetWindowLong( ctrl.Handle , GWL_STYLE) & WS_VSCROLL) != 0 ;
		}

		internal static bool IsHorizontalScrollBarVisible( Control ctrl )
		{
			if( !ctrl.IsHandleCreated )
			{
				return false; 
			}
			
			return (GetWindowLong( ctrl.Handle , GWL_STYLE ) & WS_HSCROLL) != 0;
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomListView));
			this.labelNoItem = new System.Windows.Forms.Label();
			this.linkNoItem = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// labelNoItem
			resources.ApplyResources(this.labelNoItem, "labelNoItem");
			this.labelNoItem.Name = "labelNoItem";
			// linkNoItem
			resources.ApplyResources(this.linkNoItem, "linkNoItem");
			this.linkNoItem.Name = "linkNoItem";
			this.linkNoItem.TabStop = true;
			this.linkNoItem.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNoItem_LinkClicked);
			this.Controls.Add(this.linkNoItem);
			this.Controls.Add(this.labelNoItem);
			this.FullRowSelect = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void linkNoItem_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.OnLinkClicked();
		}

		public event EventHandler LinkClicked;
		protected virtual void OnLinkClicked()
		{
			if(this.LinkClicked != null)
				this.LinkClicked(this, new EventArgs());
		}

		private bool IsSortingEnabled
		{
			get
			{
				return ( Sorting != SortOrder.None );
			}
		}

		public SortOrder Sorting
		{
			get
			{
				return sorting;
			}
			set
			{
				// Stores the new value before enabling or disabling, because EnableSorting reads
				// ListComparer, which builds its default comparer from the stored Sorting.
				sorting = value;
				if( value == SortOrder.None)
				{
					// Disable Sorting
					DisableSorting();
				}
				else
				{
					// Enable Sorting
					EnableSorting();
				}
			}
		}

		void EnableSorting()
		{
			// Through the ListComparer getter this may create a CustomListViewComparer, which
			// starts on column 0 in the current Sorting direction.
			ShowColumnSortingStatus( ListComparer.Column , ListComparer.SortOrder );
		}
		
		void DisableSorting()
		{
			// Clears ListViewItemSorter too. Reading ListComparer later creates a new default
			// comparer.
			ListComparer = null;
		}
		
		[Browsable(true)]
		[Localizable(true)]
		[Description("Gets or sets text to display when there are no items present in list view.")]
		public string NoItemText
		{
			get
			{
				return labelNoItem.Text;
			}
			set
			{
				labelNoItem.Text = value;
			}
		}

		[Description("Gets or sets text for link to display when there are no items present in list view.")]
		[Localizable(true)]
		[Browsable(true)]
		public string NoItemLinkText
		{
			get
			{
				return this.linkNoItem.Text;
			}
			set
			{
				this.linkNoItem.Text = value;
			}
		}

		[Browsable(true)]
		[Description("Show link label insted of text label when the list view is empty")]
		public bool ShowLinkLabel
		{
			get
			{
				return this.showLinkLabel;
			}
			set
			{
				this.showLinkLabel = value;
				// These visibilities hold only until the next WM_ERASEBKGND, when WndProc hides
				// the unused label and shows the other one only if the list is empty.
				this.linkNoItem.Visible = value;
				this.labelNoItem.Visible = !value;
				
			}
		}

		[Browsable(true)]
		[Description("Gets or sets whether to display sorting status.")]
		public bool ShowSortingStatus
		{
			get
			{
				return showSortingStatus;
			}
			set
			{
				showSortingStatus = value;
			}
		}

		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Gets or sets whether double clicking list view item will toggle the check.")]
		public bool DoubleClickDoesCheck
		{
			get
			{
				return m_doubleClickDoesCheck;
			}
			set
			{
				m_doubleClickDoesCheck = value;
			}
		}

		private class Win32
		{
			public const int LVCF_FMT = 0x0001;
			public const int LVCF_IMAGE = 0x0010;
			public const int LVCFMT_IMAGE = 0x0800;
			public const int LVCFMT_BITMAP_ON_RIGHT = 0x1000;
			public const int LVM_FIRST = 0x1000;
			public const int LVM_SETIMAGELIST = LVM_FIRST + 3;
			public const int LVM_GETCOLUMNW = (LVM_FIRST + 95);
            public const int LVM_SETCOLUMNW = (LVM_FIRST + 96);
			public const int HDM_FIRST = 0x1200;
			public const int HDM_SETIMAGELIST = HDM_FIRST + 8;

			[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
			public struct LVCOLUMN
			{	//from CommCtrl.h
				public int mask;
				public int fmt;
				public int cx;
			[MarshalAs(UnmanagedType.LPTStr)]
				public string text;
				public int textMax;
				public int subItem; // iSubItem
				public int iImage; // iImage
				public int iOrder; // iOrder
			}

			[DllImport("User32.dll", CharSet=CharSet.Auto)]
			public static extern int SendMessage(
				IntPtr hWnd, // handle to destination window 
				int msg, // message 
				int wParam, // first message parameter 
				ref LVCOLUMN lvc
				);

			[DllImport("User32.dll", CharSet=CharSet.Auto, SetLastError=true)]
			public static extern IntPtr SendMessage(
				IntPtr hWnd, // Handle of the window that processes the message 
				int msg, // Message being sent 
				IntPtr wParam, // First message parameter 
				IntPtr lParam // Second message parameter 
				);

			[DllImport("user32.dll")]
			private static extern int SendMessage(IntPtr hWnd, uint Msg, uint wParam, ref LVHITTESTINFO lParam);
		}

		public CustomListView()
		{
			InitializeComponent();

			ResultPaneListView nonSortableResultPaneListView = new ResultPaneListView();
			// Takes copies of the images from another list view's header image list. The copy
			// keeps ImageList defaults for size and color depth.
			m_headerImageList = GetCopyImageList( nonSortableResultPaneListView.HeaderImageList );
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			//Enable Infotip.
			SendMessage(this.Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, LVS_EX_INFOTIP, LVS_EX_INFOTIP);

			// Column order and sort arrows are re-sent here because they live in the native
			// control and need a handle.
			if( IsSortingEnabled )
			{
				SendColumnMapping( m_ColumnMapping );
				if( m_SortColumnIndex != -1 )
				{
					ShowColumnSortingStatus( m_SortColumnIndex , m_SortOrder );
				}
			}
		}

		private void SendColumnMapping( int[] columnMapping )
		{
			// A null mapping changes nothing and keeps the stored one.
			if( columnMapping != null )
			{
				m_ColumnMapping = columnMapping;
				SendMessage( this.Handle , LVM_SETCOLUMNORDERARRAY , columnMapping.Length  , columnMapping);
			}
		}
		
		private int[] GetColumnMapping(  )
		{
			return m_ColumnMapping;
		}

		[SecurityPermission( SecurityAction.LinkDemand , UnmanagedCode=true ) ]
		protected override void WndProc(ref Message m)
		{
			switch( m.Msg )
			{
				case LVM_HITTEST:
					// Returning -1 without calling base makes this hit test report no item. The
					// flag is cleared first, so only one hit test per double click is affected.
					if (m_inDoubleClickCheckHack)
					{
						m_inDoubleClickCheckHack = false;
						m.Result = (IntPtr)(-1);
						return;
					}
					break;

				case WM_REFLECT + WM_NOTIFY:	// WM_REFLECT+WM_NOTIFY
					OnWmReflectNotify(ref m);
					break;

				default:
					break;
			}

			// The base control must handle the message before the empty-list label is placed over
			// the newly erased background.
			base.WndProc (ref m);       

			if (m.Msg == WM_ERASEBKGND)
			{

				if( showLinkLabel )
				{
					labelNoItem.Visible = false;
					ShowLabel( linkNoItem );				
				}
				else
				{
					linkNoItem.Visible = false;
					ShowLabel( labelNoItem );
				}
			}
			
			// Image-list and header-change handling runs only while sorting is on.
			if( IsSortingEnabled )
			{
				// When the list view receives a new image list, the header image list is attached
				// again.
				if( m.Msg == Win32.LVM_SETIMAGELIST )
					OnImageListChanged(new EventArgs());
				if( m.Msg == WM_NOTIFY )
				{
					// Both the ANSI and Unicode forms of HDN_ITEMCHANGED raise
					// ColumnHeaderChanged.
					NMHDR nmhdr = (NMHDR)m.GetLParam(typeof(NMHDR));
					if( nmhdr.code == HDN_ITEMCHANGEDA || nmhdr.code == HDN_ITEMCHANGEDW )
						OnColumnHeaderChanged(new EventArgs());
				}
			}
		}

		void ShowLabel(Label label)
		{
			// The label is visible only when there are no items.
			label.Visible = Items == null || Items.Count <= 0; 
			if( label.Visible ) 
			{ 
				// A disabled list gets SystemColors.Control behind the label instead of BackColor.
				label.BackColor = Enabled ? BackColor : SystemColors.Control; 
				if( HeaderStyle == ColumnHeaderStyle.None || View != View.Details ) 
				{ 
					label.Location = new Point( 0 , 0 ); 
				} 
				else 
				{ 
					// With a visible header in Details view the label moves down by
					// HorizontalScrollBarHeight + 5, for example 17 + 5 = 22 pixels.
					label.Location = new Point( 0 , SystemInformation.HorizontalScrollBarHeight + 5 ); 
				} 
			}
		}

		void SetHeaderImageHandle()
		{
			if( m_headerImageList != null )
			{
				// LVM_FIRST + 31 is LVM_GETHEADER. It returns the header control's handle, or zero
				// if there is none.
				IntPtr headerHandle = Win32.SendMessage( Handle, Win32.LVM_FIRST + 31, IntPtr.Zero, IntPtr.Zero );
				if( headerHandle != IntPtr.Zero )
					Win32.SendMessage( headerHandle, Win32.HDM_SETIMAGELIST, IntPtr.Zero, m_headerImageList.Handle );
			}
		}

		ImageList GetCopyImageList(ImageList imageList)
		{
			ImageList imgList = new ImageList();
			foreach( System.Drawing.Image img in imageList.Images )
				imgList.Images.Add( img );
			return imgList;
		}

		void SetHeaderImageIndex( int columnIndex , int imageIndex , bool alignRight )
		{
			// An imageIndex of -1 always passes this check whenever a list is set.
			if( m_headerImageList != null && m_headerImageList.Images.Count > imageIndex )
			{
				Win32.LVCOLUMN lvc = new Win32.LVCOLUMN();
				lvc.mask = Win32.LVCF_FMT;
				// Reads the column's current format so that the existing alignment flags are kept.
				Win32.SendMessage( Handle , Win32.LVM_GETCOLUMNW , columnIndex , ref lvc );
				// The mask is set again so that the write below touches only the format, plus the
				// image when one is given.
				lvc.mask = Win32.LVCF_FMT;
				if( imageIndex != -1 )
				{
					lvc.mask |= Win32.LVCF_IMAGE; 
					lvc.iImage = imageIndex; 
					lvc.fmt |= Win32.LVCFMT_IMAGE; 
					if( alignRight )
						lvc.fmt |= Win32.LVCFMT_BITMAP_ON_RIGHT;
				}
				else
				{
					// Removing LVCFMT_IMAGE hides the header image and leaves the other format
					// bits as they were.
					lvc.fmt = lvc.fmt & ~Win32.LVCFMT_IMAGE;
				}		
				Win32.SendMessage( Handle , Win32.LVM_SETCOLUMNW , columnIndex , ref lvc );
			}
		}

		public void ShowColumnSortingStatus( int column , SortOrder sortOrder )
		{
			if( ShowSortingStatus )
			{
				m_SortColumnIndex = column;
				m_SortOrder = sortOrder;
				// Every other column loses its image. For example, with three columns and column 1
				// Descending, columns 0 and 2 are cleared and column 1 gets image 0 on the right.
				for( int i = 0 ; i < Columns.Count ; i++ )
				{
					if( i != column )
					{
						SetHeaderImageIndex( i , -1 , false );
					}
					else
					{
						switch( sortOrder )
						{
							case SortOrder.Ascending:
								SetHeaderImageIndex( column , 1 , true );
								break; 
							case SortOrder.Descending:
								SetHeaderImageIndex( column , 0 , true );
								break;
							default:
								SetHeaderImageIndex( i , -1 , false );
								break;
						}
					}
				}
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			// The header image list is attached before base.OnHandleCreated runs, so it is in
			// place before any handlers of the HandleCreated event run.
			if( IsSortingEnabled )
			{
				SetHeaderImageHandle();
			}
			base.OnHandleCreated(e);
		}
		private event EventHandler ImageListChanged;
		protected virtual void OnImageListChanged(EventArgs args)
		{
			SetHeaderImageHandle();
			if( this.ImageListChanged != null )
				this.ImageListChanged( this , args );
		}

		public event EventHandler ColumnHeaderChanged;
		protected virtual void OnColumnHeaderChanged(EventArgs args)
		{
			if( this.ColumnHeaderChanged != null )
				this.ColumnHeaderChanged( this , args );
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ICustomListViewComparer ListComparer
		{
			get 
			{
				// Lazily creates a default comparer in the current Sorting direction. Assigning it
				// through the setter also installs it as ListViewItemSorter.
				if( m_listComparer == null )
				{
					ListComparer = new CustomListViewComparer( Sorting );
				}
				return m_listComparer; 
			}
			set
			{
				m_listComparer = value;
				ListViewItemSorter = value;
			}
		}

		public void ColumnClicked( ColumnClickEventArgs e )
		{
			if( e != null && IsSortingEnabled )
			{
				// With CustomListViewComparer, setting Column flips the order when the column is
				// unchanged and resets it to Ascending otherwise. A fresh comparer clicked on
				// column 0 therefore sorts Descending.
				ListComparer.Column = e.Column;
				Sort();
				ShowColumnSortingStatus( e.Column , ListComparer.SortOrder );
			}
		}

		public void ColumnClicked(ColumnClickEventArgs e, SortOrder sortOrder)
		{
			if (e != null && IsSortingEnabled)
			{
				// With CustomListViewComparer, the Column setter below flips the order again on
				// the same column, so the net order equals sortOrder. For example, Descending is
				// set to Ascending here and flipped back to Descending there. A different column
				// always ends Ascending.
				ListComparer.SortOrder = (sortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
				ListComparer.Column = e.Column;
				Sort();
				ShowColumnSortingStatus(e.Column, ListComparer.SortOrder);
			}
		}

		public ListViewItem IsItemExists(string itemText, bool ignoreCase)
		{
			// Linear search that returns the first item whose Text matches under a
			// culture-sensitive compare, or null if none does.
			foreach (ListViewItem item in Items)
			{
				if (String.Compare(item.Text, itemText, ignoreCase) == 0)
				{
					return item;
				}
			}

			return null;
		}
	}
}
