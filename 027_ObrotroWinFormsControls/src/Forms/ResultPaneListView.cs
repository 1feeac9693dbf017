using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// List view of the console's result pane. It offers the sort-arrow images for its column
	/// headers (0 ascending, 1 descending), raises ContextMenuShow on a right click, can hide
	/// its focus rectangle and can refuse selection.
	/// </summary>
	public class ResultPaneListView : ListView
	{
		public delegate void ContextMenuShowHandler(object sender, MouseEventArgs args);

		private ImageList m_headerImageList;
		private bool m_drawFocusRectangle = true;
		private bool m_isSelectable = true;

		/// <summary>Raised on a right click, with the point clicked, for the caller's menu.</summary>
		public event ContextMenuShowHandler ContextMenuShow;

		public ResultPaneListView()
		{
			m_headerImageList = new ImageList();
			m_headerImageList.ColorDepth = ColorDepth.Depth32Bit;
			m_headerImageList.ImageSize = new Size(16, 16);
			m_headerImageList.Images.Add(CreateSortArrow(true));
			m_headerImageList.Images.Add(CreateSortArrow(false));
		}

		/// <summary>The sort arrows for the column headers: 0 ascending, 1 descending.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageList HeaderImageList
		{
			get { return m_headerImageList; }
		}

		[DefaultValue(true)]
		public bool DrawFocusRectangle
		{
			get { return m_drawFocusRectangle; }
			set { m_drawFocusRectangle = value; Invalidate(); }
		}

		/// <summary>When false, any selection is taken away again at once.</summary>
		[DefaultValue(true)]
		public bool IsSelectable
		{
			get { return m_isSelectable; }
			set
			{
				m_isSelectable = value;
				if (!value)
				{
					SelectedItems.Clear();
				}
			}
		}

		protected override bool ShowFocusCues
		{
			get { return m_drawFocusRectangle && base.ShowFocusCues; }
		}

		protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
		{
			if (!m_isSelectable && e.IsSelected)
			{
				e.Item.Selected = false;
				return;
			}
			base.OnItemSelectionChanged(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right)
			{
				OnContextMenuShow(e);
			}
		}

		protected virtual void OnContextMenuShow(MouseEventArgs e)
		{
			if (ContextMenuShow != null)
			{
				ContextMenuShow(this, e);
			}
		}

		private static Bitmap CreateSortArrow(bool ascending)
		{
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				Point[] triangle = ascending
					? new Point[] { new Point(4, 10), new Point(12, 10), new Point(8, 5) }
					: new Point[] { new Point(4, 6), new Point(12, 6), new Point(8, 11) };
				g.FillPolygon(SystemBrushes.ControlDark, triangle);
			}
			return bitmap;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_headerImageList != null)
			{
				m_headerImageList.Dispose();
				m_headerImageList = null;
			}
			base.Dispose(disposing);
		}
	}
}
