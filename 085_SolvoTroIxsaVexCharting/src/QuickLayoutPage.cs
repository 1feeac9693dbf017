/*
 * Tab page listing ten preset chart layouts as owner-drawn rows, each with a preview image and a
 * caption. Each preset holds the title, legend and grid rectangles as fractions of the chart's
 * size. InitPage must run before any selection, because it supplies the chart and property sheet
 * that the selection handler writes to and refreshes. Picking a row scales the fractions to the
 * chart's current pixel size, then asks the sheet to update its other pages.
 */
namespace SolvoTro.IxsaVex.Charting
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using System.Reflection;

	public class QuickLayoutPage : TabPage, IPropertyPage
	{
		/// <summary>
		/// Sets both the row height (imageSize + 10) and the caption's left offset (imageSize +
		/// 30), so the preview and the text never overlap.
		/// </summary>
		internal int imageSize = 150;
		internal Chart chart = null;
		internal IxsaVexPropertySheet propSheet;
		private System.Windows.Forms.ListBox layoutList;
		private System.ComponentModel.Container components = null;

		public QuickLayoutPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = "Quick Layout";
		}

		/// <summary>
		/// Must be called before the user can select a row; until then chart and propSheet are
		/// null.
		/// </summary>
		internal void InitPage(Chart c, IxsaVexPropertySheet sheet)
		{
			chart = c;
			propSheet = sheet;
			FillLayoutList();
		}

		#region Fill Layout List
		/// <summary>
		/// Clears the list first, so calling this again rebuilds the ten presets rather than adding
		/// duplicates. All values are fractions of the chart's width or height. For example, the
		/// first preset's grid runs from 0.05 to 0.75 across and from 0.2 to 0.95 down.
		/// </summary>
		internal void FillLayoutList()
		{
			layoutList.Items.Clear();
			
			QuickLayoutData gl = new QuickLayoutData();
			gl.GridWidth = 0.7f;
			gl.GridHeight = 0.75f;
			gl.GridX = 0.05f;
			gl.GridY = 0.2f;

			gl.LegendWidth = 0.15f;
			gl.LegendHeight = 0.55f;
			gl.LegendX = 0.8f;
			gl.LegendY = 0.3f;

			gl.TitleWidth = 0.33f;
			gl.TitleHeight = 0.10f;
			gl.TitleX = 0.33f;
			gl.TitleY = 0.05f;
			// name also forms the embedded-resource name of the preview image, and
			// propertyPageName is the caption drawn in the row.
			gl.name = "LayoutGridLeftTitleTopLegendBottom";
			gl.propertyPageName = "Chart Layout: Grid at Left, Title at Top, Legend at Bottom";
			layoutList.Items.Add(new LayoutItem(gl));
			
			QuickLayoutData gr = new QuickLayoutData();
			gr.GridWidth = 0.7f;
			gr.GridHeight = 0.75f;
			gr.GridX = 0.25f;
			gr.GridY = 0.2f;

			gr.LegendWidth = 0.15f;
			gr.LegendHeight = 0.55f;
			gr.LegendX = 0.05f;
			gr.LegendY = 0.3f;

			gr.TitleWidth = 0.33f;
			gr.TitleHeight = 0.10f;
			gr.TitleX = 0.33f;
			gr.TitleY = 0.05f;
			gr.name = "LayoutGridRightTitleTopLegendLeft";
			gr.propertyPageName = "Chart Layout: Grid at Right, Title at Top, Legend at Left";
			layoutList.Items.Add(new LayoutItem(gr));

			QuickLayoutData gbl = new QuickLayoutData();
			gbl.GridWidth = 0.7f;
			gbl.GridHeight = 0.75f;
			gbl.GridX = 0.05f;
			gbl.GridY = 0.05f;

			gbl.LegendWidth = 0.15f;
			gbl.LegendHeight = 0.55f;
			gbl.LegendX = 0.8f;
			gbl.LegendY = 0.15f;

			gbl.TitleWidth = 0.33f;
			gbl.TitleHeight = 0.10f;
			gbl.TitleX = 0.33f;
			gbl.TitleY = 0.85f;
			gbl.name = "LayoutGridLeftTitleBottomLegendRight";
			gbl.propertyPageName = "Chart Layout: Grid at Left, Title at Bottom, Legend at Right";
			layoutList.Items.Add(new LayoutItem(gbl));

			QuickLayoutData gbr = new QuickLayoutData();
			gbr.GridWidth = 0.7f;
			gbr.GridHeight = 0.75f;
			gbr.GridX = 0.25f;
			gbr.GridY = 0.05f;

			gbr.LegendWidth = 0.15f;
			gbr.LegendHeight = 0.55f;
			gbr.LegendX = 0.05f;
			gbr.LegendY = 0.15f;

			gbr.TitleWidth = 0.33f;
			gbr.TitleHeight = 0.10f;
			gbr.TitleX = 0.33f;
			gbr.TitleY = 0.85f;
			gbr.name = "LayoutGridRightTitleBottomLegendLeft";
			gbr.propertyPageName = "Chart Layout: Grid at Right, Title at Bottom, Legend at Left";
			layoutList.Items.Add(new LayoutItem(gbr));

			// The middle presets widen all three areas to 0.9 and stack them vertically, varying
			// only their Y offsets.
			QuickLayoutData gmtmb = new QuickLayoutData();
			gmtmb.GridWidth = 0.9f;
			gmtmb.GridHeight = 0.6f;
			gmtmb.GridX = 0.05f;
			gmtmb.GridY = 0.2f;
			gmtmb.LegendWidth = 0.9f;
			gmtmb.LegendHeight = 0.1f;
			gmtmb.LegendX = 0.05f;
			gmtmb.LegendY = 0.85f;

			gmtmb.TitleWidth = 0.9f;
			gmtmb.TitleHeight = 0.1f;
			gmtmb.TitleX = 0.05f;
			gmtmb.TitleY = 0.05f;
			gmtmb.name = "LayoutGridMiddleTitleTopLegendBottom";
			gmtmb.propertyPageName = "Chart Layout: Grid at Middle, Title at Top, Legend at Bottom";
			layoutList.Items.Add(new LayoutItem(gmtmb));
			
			QuickLayoutData gmtbm = new QuickLayoutData();
			gmtbm.GridWidth = 0.9f;
			gmtbm.GridHeight = 0.6f;
			gmtbm.GridX = 0.05f;
			gmtbm.GridY = 0.2f;
			gmtbm.LegendWidth = 0.9f;
			gmtbm.LegendHeight = 0.1f;
			gmtbm.LegendX = 0.05f;
			gmtbm.LegendY = 0.05f;

			gmtbm.TitleWidth = 0.9f;
			gmtbm.TitleHeight = 0.1f;
			gmtbm.TitleX = 0.05f;
			gmtbm.TitleY = 0.85f;
			gmtbm.name = "LayoutGridMiddleTitleBottomLegendTop";
			gmtbm.propertyPageName = "Chart Layout: Grid at Middle, Title at Bottom, Legend at Top";
			layoutList.Items.Add(new LayoutItem(gmtbm));
			
			QuickLayoutData gblt = new QuickLayoutData();
			gblt.GridWidth = 0.9f;
			gblt.GridHeight = 0.6f;
			gblt.GridX = 0.05f;
			gblt.GridY = 0.35f;
			gblt.LegendWidth = 0.9f;
			gblt.LegendHeight = 0.1f;
			gblt.LegendX = 0.05f;
			gblt.LegendY = 0.2f;

			gblt.TitleWidth = 0.9f;
			gblt.TitleHeight = 0.1f;
			gblt.TitleX = 0.05f;
			gblt.TitleY = 0.05f;
			gblt.name = "LayoutGridBottomTitleTopLegendMiddle";
			gblt.propertyPageName = "Chart Layout: Grid at Bottom, Title at Top, Legend at Middle";
			layoutList.Items.Add(new LayoutItem(gblt));

			QuickLayoutData gblm = new QuickLayoutData();
			gblm.GridWidth = 0.9f;
			gblm.GridHeight = 0.6f;
			gblm.GridX = 0.05f;
			gblm.GridY = 0.35f;
			gblm.LegendWidth = 0.9f;
			gblm.LegendHeight = 0.1f;
			gblm.LegendX = 0.05f;
			gblm.LegendY = 0.05f;

			gblm.TitleWidth = 0.9f;
			gblm.TitleHeight = 0.1f;
			gblm.TitleX = 0.05f;
			gblm.TitleY = 0.2f;
			gblm.name = "LayoutGridBottomTitleMiddleLegendTop";
			gblm.propertyPageName = "Chart Layout: Grid at Bottom, Title at Middle, Legend at Top";
			layoutList.Items.Add(new LayoutItem(gblm));
			
			QuickLayoutData gtbl = new QuickLayoutData();
			gtbl.GridWidth = 0.9f;
			gtbl.GridHeight = 0.6f;
			gtbl.GridX = 0.05f;
			gtbl.GridY = 0.05f;
			gtbl.LegendWidth = 0.9f;
			gtbl.LegendHeight = 0.1f;
			gtbl.LegendX = 0.05f;
			gtbl.LegendY = 0.85f;

			gtbl.TitleWidth = 0.9f;
			gtbl.TitleHeight = 0.1f;
			gtbl.TitleX = 0.05f;
			gtbl.TitleY = 0.7f;
			gtbl.name = "LayoutGridTopTitleMiddleLegendBottom";
			gtbl.propertyPageName = "Chart Layout: Grid at Top, Title at Middle, Legend at Bottom";
			layoutList.Items.Add(new LayoutItem(gtbl));

			QuickLayoutData gtml = new QuickLayoutData();
			gtml.GridWidth = 0.9f;
			gtml.GridHeight = 0.6f;
			gtml.GridX = 0.05f;
			gtml.GridY = 0.05f;
			gtml.LegendWidth = 0.9f;
			gtml.LegendHeight = 0.1f;
			gtml.LegendX = 0.05f;
			gtml.LegendY = 0.7f;

			gtml.TitleWidth = 0.9f;
			gtml.TitleHeight = 0.1f;
			gtml.TitleX = 0.05f;
			gtml.TitleY = 0.85f;
			gtml.name = "LayoutGridTopTitleBottomLegendMiddle";
			gtml.propertyPageName = "Chart Layout: Grid at Top, Title at Bottom, Legend at Middle";
			layoutList.Items.Add(new LayoutItem(gtml));
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose, not during
			// finalization.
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
			this.layoutList = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// layoutList
			// 
			this.layoutList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.layoutList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.layoutList.Location = new System.Drawing.Point(86, 11);
			this.layoutList.Name = "layoutList";
			this.layoutList.Size = new System.Drawing.Size(328, 408);
			this.layoutList.TabIndex = 1;
			this.layoutList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.layoutList_MeasureItem);
			this.layoutList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.layoutList_DrawItem);
			this.layoutList.SelectedIndexChanged += new System.EventHandler(this.layoutList_SelectedIndexChanged);
			// 
			// QuickLayoutPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.layoutList});
			this.Name = "QuickLayoutPage";
			this.Size = new System.Drawing.Size(500, 430);
			this.ResumeLayout(false);

		}
		#endregion

		#region Layout List Methods
		/// <summary>
		/// Draws one row: a background whose look depends on selection, the caption to the right of
		/// the preview, and the preview image. A focus rectangle and a dark-gray outline are always
		/// drawn. With imageSize 150 and a row 400 wide, the caption box starts 180 px in and is
		/// 220 px wide, and the image area starts at (10, 5).
		/// </summary>
		private void layoutList_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			LayoutItem item = (LayoutItem) layoutList.Items[e.Index];
			Rectangle rect = new Rectangle(e.Bounds.X,e.Bounds.Y,e.Bounds.Width,e.Bounds.Height);
			string messageText = item.layoutInfo.propertyPageName;
			StringFormat strFmt = new StringFormat();
			strFmt.Alignment = StringAlignment.Near;
			strFmt.LineAlignment = StringAlignment.Center;
			Rectangle textRectangle = new Rectangle(rect.X + imageSize + 30, rect.Y, rect.Width - imageSize - 30, rect.Height);
			Rectangle imageArea = new Rectangle(rect.X + 10, rect.Y + 5, imageSize + 10,rect.Height - 10);

			if((e.State & DrawItemState.Selected) == 0)
			{
				Brush labelBackgroundBrush = new SolidBrush(Color.Gainsboro);
				Brush labelBrush = new SolidBrush(Color.Black);

				e.Graphics.FillRectangle(labelBackgroundBrush, rect);
				e.Graphics.DrawString(messageText, new Font("Arial",9), labelBrush,textRectangle,strFmt);
				// Pending drawing is flushed so the background and caption are finished before the
				// bitmap is painted over the image area.
				e.Graphics.Flush(FlushIntention.Sync);
				item.DrawImage(e.Graphics,imageArea);
				labelBackgroundBrush.Dispose();
				labelBrush.Dispose();
			}
			
			
			// The selected style uses a light-yellow fill, a bold caption and a black border in
			// place of the gray fill.
			if((e.State & DrawItemState.Selected) != 0)
			{
				Brush labelSelectedBackgroundBrush = new SolidBrush(Color.LightYellow);
				Brush labelSelectedBrush = new SolidBrush(Color.Black);
				Pen labelSelectedPen = new Pen(Color.Black,1);
				e.Graphics.FillRectangle(labelSelectedBackgroundBrush, rect);
				e.Graphics.DrawString(messageText,new Font("Arial",9,FontStyle.Bold),labelSelectedBrush,textRectangle,strFmt);
				e.Graphics.DrawRectangle(labelSelectedPen,rect);
				e.Graphics.Flush(FlushIntention.Sync);
				item.DrawImage(e.Graphics,imageArea);
				labelSelectedBackgroundBrush.Dispose();
				labelSelectedBrush.Dispose();
				labelSelectedPen.Dispose();
			}
			e.DrawFocusRectangle();
			Pen outlinePen = new Pen(Color.DarkGray,1);
			e.Graphics.DrawRectangle(outlinePen, rect);
			outlinePen.Dispose();
		}

		/// <summary>
		/// The list is owner-draw-variable, so this sets every row to 160 px when imageSize is 150.
		/// </summary>
		private void layoutList_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			e.ItemHeight = imageSize + 10;
		}

		private void layoutList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// An index of -1, such as after the list is cleared, changes nothing on the chart.
			if(layoutList.SelectedIndex < 0)
				return;
			LayoutItem item = (LayoutItem) layoutList.Items[layoutList.SelectedIndex];
            // Fractions become pixels by multiplying by the chart's current size and truncating to
            // int. With a 600x400 chart, the first preset's grid is placed at (30, 80) with size
            // 420x300.
            float pixelWidth = (float)chart.Size.Width;
            float pixelHeight = (float)chart.Size.Height;

            chart.ChartTitle.Location = new System.Drawing.Point((int)(item.layoutInfo.TitleX * pixelWidth), (int)(item.layoutInfo.TitleY * pixelHeight));
            chart.ChartTitle.Size = new System.Drawing.Size((int)(item.layoutInfo.TitleWidth * pixelWidth), (int)(item.layoutInfo.TitleHeight * pixelHeight));

            chart.Legend.Location = new System.Drawing.Point((int)(item.layoutInfo.LegendX * pixelWidth), (int)(item.layoutInfo.LegendY * pixelHeight));
            chart.Legend.Size = new System.Drawing.Size((int)(item.layoutInfo.LegendWidth * pixelWidth), (int)(item.layoutInfo.LegendHeight * pixelHeight));

			chart.Grid.Location = new System.Drawing.Point((int)(item.layoutInfo.GridX * pixelWidth),(int)(item.layoutInfo.GridY * pixelHeight));
			chart.Grid.Size = new Size((int)(item.layoutInfo.GridWidth * pixelWidth),(int)(item.layoutInfo.GridHeight * pixelHeight));
			// Lets the sheet's other pages reflect the new positions and sizes.
			propSheet.UpdatePages();
		}
		#endregion

		/// <summary>
		/// Required by IPropertyPage; this page has no chart-dependent state to refresh, so the
		/// body is empty.
		/// </summary>
		public void UpdatePage()
		{

		}
	}

	#region Layout Item Class
	/// <summary>
	/// Pairs one preset with its preview bitmap, which is loaded the first time the row is drawn.
	/// </summary>
	internal class LayoutItem
	{
		internal QuickLayoutData layoutInfo;
		internal Bitmap bitmap = null;
		public LayoutItem(QuickLayoutData info)
		{
			layoutInfo = info;
		}
		internal void DrawImage(Graphics g, Rectangle rect)
		{
			// The bitmap is read once and cached. If the resource is missing, it stays null, the
			// lookup is repeated on every draw, and no image appears. For the first preset the
			// name ends in "LayoutImages.LayoutGridLeftTitleTopLegendBottom.Png".
			if(bitmap == null)
			{
				string resourceName = "SolvoTro.IxsaVex.Charting.Charting.PropertyDialogs.LayoutImages.";
				resourceName += layoutInfo.name;
				resourceName += ".Png";
				Assembly myAssembly = Assembly.GetExecutingAssembly();
				System.IO.Stream resourceStream = myAssembly.GetManifestResourceStream(resourceName);
				if(resourceStream != null)
				{
					bitmap = new Bitmap(resourceStream);
				}
			}
			if(bitmap != null)
				g.DrawImage(bitmap,new Point(rect.X,rect.Y));
			g.Flush(FlushIntention.Sync);
		}
	}
	#endregion
}
