/*
 * Shows chart types as owner-drawn list rows, each with a thumbnail and a name, and lets radio
 * buttons narrow the list to one category. The chosen row's type is written back to the chart.
 * InitPage must run after construction and before the user can select anything, because the
 * selection handler reads the chart field. InitPage checks the "All Charts" button, whose handler
 * refills the list through FillGalleryList, and then selects the row that matches the chart's
 * current type. Each GalleryItem loads its thumbnail from an embedded resource the first time it
 * is drawn and keeps the bitmap.
 */
namespace SolvoTro.IxsaVex.Charting {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Collections;
	using System.Reflection;
	using System.ComponentModel;
	using System.Windows.Forms;

    public class GalleryPage : System.Windows.Forms.TabPage, IPropertyPage {
        private System.Windows.Forms.ListBox galleryList;
        private System.Windows.Forms.RadioButton allCharts;
        private System.Windows.Forms.RadioButton twoDCharts;
        private System.Windows.Forms.RadioButton threeDCharts;
        private System.Windows.Forms.RadioButton barCharts;
        private System.Windows.Forms.RadioButton areaCharts;
        private System.Windows.Forms.RadioButton lineCharts;
        private System.Windows.Forms.RadioButton miscCharts;

        internal IxsaVexPropertySheet propSheet;

        private System.ComponentModel.Container components = null;

        internal Chart chart = null;

        public GalleryPage() {
            InitializeComponent();
            this.Text = "Gallery";
        }

        internal void InitPage(Chart c, IxsaVexPropertySheet sheet) {
            this.chart = c;
            this.propSheet = sheet;
            // Radio buttons start unchecked, so on the first call this raises
            // allCharts_CheckedChanged and fills the list before the search below. If the button
            // is already checked, the event does not fire and the list keeps its current contents.
            this.allCharts.Checked = true;
            // If the chart's type is not among the listed rows, no row is selected. Setting
            // SelectedIndex raises SelectedIndexChanged, and that handler's inequality check
            // leaves the chart unchanged.
            for (int item = 0; item < galleryList.Items.Count; item++ )
            {
                GalleryItem list = (GalleryItem)galleryList.Items[item];
                if (chart.ChartType == list.chartType) {
                    galleryList.SelectedIndex = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Replaces every row with one GalleryItem per entry, in list order. Each entry must be a
        /// ChartType, or the foreach cast throws. Clearing the list drops the selection and the old
        /// items' cached bitmaps, so thumbnails load again when the new rows are drawn.
        /// </summary>
        internal void FillGalleryList(ArrayList chartTypeList) {
            galleryList.Items.Clear();
            foreach(ChartType type in chartTypeList) {
                galleryList.Items.Add(new GalleryItem(type));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if (disposing)
                if(components != null) 
                    components.Dispose();
            
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.galleryList = new System.Windows.Forms.ListBox();
			this.allCharts = new System.Windows.Forms.RadioButton();
			this.twoDCharts = new System.Windows.Forms.RadioButton();
			this.threeDCharts = new System.Windows.Forms.RadioButton();
			this.barCharts = new System.Windows.Forms.RadioButton();
			this.areaCharts = new System.Windows.Forms.RadioButton();
			this.lineCharts = new System.Windows.Forms.RadioButton();
			this.miscCharts = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// galleryList
			// 
			this.galleryList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.galleryList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.galleryList.Location = new System.Drawing.Point(8, 8);
			this.galleryList.Name = "galleryList";
			this.galleryList.Size = new System.Drawing.Size(328, 408);
			this.galleryList.TabIndex = 0;
			this.galleryList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.galleryList_MeasureItem);
			this.galleryList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.galleryList_DrawItem);
			this.galleryList.SelectedIndexChanged += new System.EventHandler(this.galleryList_SelectedIndexChanged);
			// 
			// allCharts
			// 
			this.allCharts.Location = new System.Drawing.Point(352, 96);
			this.allCharts.Name = "allCharts";
			this.allCharts.TabIndex = 1;
			this.allCharts.Text = "&All Charts";
			this.allCharts.CheckedChanged += new System.EventHandler(this.allCharts_CheckedChanged);
			// 
			// twoDCharts
			// 
			this.twoDCharts.Location = new System.Drawing.Point(352, 128);
			this.twoDCharts.Name = "twoDCharts";
			this.twoDCharts.TabIndex = 2;
			this.twoDCharts.Text = "&2D Charts";
			this.twoDCharts.CheckedChanged += new System.EventHandler(this.twoDCharts_CheckedChanged);
			// 
			// threeDCharts
			// 
			this.threeDCharts.Location = new System.Drawing.Point(352, 160);
			this.threeDCharts.Name = "threeDCharts";
			this.threeDCharts.TabIndex = 3;
			this.threeDCharts.Text = "&3D Charts";
			this.threeDCharts.CheckedChanged += new System.EventHandler(this.threeDCharts_CheckedChanged);
			// 
			// barCharts
			// 
			this.barCharts.Location = new System.Drawing.Point(352, 192);
			this.barCharts.Name = "barCharts";
			this.barCharts.TabIndex = 4;
			this.barCharts.Text = "&Bar Charts";
			this.barCharts.CheckedChanged += new System.EventHandler(this.barCharts_CheckedChanged);
			// 
			// areaCharts
			// 
			this.areaCharts.Location = new System.Drawing.Point(352, 224);
			this.areaCharts.Name = "areaCharts";
			this.areaCharts.TabIndex = 5;
			this.areaCharts.Text = "A&rea Charts";
			this.areaCharts.CheckedChanged += new System.EventHandler(this.areaCharts_CheckedChanged);
			// 
			// lineCharts
			// 
			this.lineCharts.Location = new System.Drawing.Point(352, 256);
			this.lineCharts.Name = "lineCharts";
			this.lineCharts.Size = new System.Drawing.Size(120, 24);
			this.lineCharts.TabIndex = 6;
			this.lineCharts.Text = "&Line Charts";
			this.lineCharts.CheckedChanged += new System.EventHandler(this.lineCharts_CheckedChanged);
			// 
			// miscCharts
			// 
			this.miscCharts.Location = new System.Drawing.Point(352, 288);
			this.miscCharts.Name = "miscCharts";
			this.miscCharts.Size = new System.Drawing.Size(144, 24);
			this.miscCharts.TabIndex = 7;
			this.miscCharts.Text = "&Miscellaneous Charts";
			this.miscCharts.CheckedChanged += new System.EventHandler(this.miscCharts_CheckedChanged);
			// 
			// GalleryPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.miscCharts,
																		  this.lineCharts,
																		  this.areaCharts,
																		  this.barCharts,
																		  this.threeDCharts,
																		  this.twoDCharts,
																		  this.allCharts,
																		  this.galleryList});
			this.Name = "GalleryPage";
			this.Size = new System.Drawing.Size(500, 430);
			this.ResumeLayout(false);

		}

        private void galleryList_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
            // An owner-drawn list can raise DrawItem with index -1, for example when it has no
            // items.
            if (e.Index < 0)
                return;

            GalleryItem item = (GalleryItem)galleryList.Items[e.Index];
            Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
            string txt = item.ToString();

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            // The text starts 100 px into the row and the image is inset 10 px across and 5 px
            // down. The image is drawn at its own size, so in a 90 px row (see MeasureItem) it
            // sits in the gap to the left of the text.
            Rectangle textRect = new Rectangle(rect.X + 100, rect.Y, rect.Width, rect.Height);
            Rectangle imgRect = new Rectangle(rect.X + 10, rect.Y + 5, rect.Width, rect.Height);
            Brush bgBrush = new SolidBrush(Color.Gainsboro);
            Brush textBrush = new SolidBrush(Color.Black);
            Font fnt = new Font("Arial", 9F);

            // fill item background
            e.Graphics.FillRectangle(bgBrush, rect);
            // draw string
            e.Graphics.DrawString(txt, fnt, textBrush, textRect, sf);

            // Waits until the queued background and text operations have completed before the
            // image is drawn on top.
            e.Graphics.Flush(FlushIntention.Sync);

            // draw image
            item.DrawImage(e.Graphics, imgRect);

            bgBrush.Dispose();
            textBrush.Dispose();

            // A selected row is painted again over the normal rendering, with a light yellow fill,
            // bold text, a black outline and the image drawn once more.
            if ((e.State & DrawItemState.Selected) != 0)
            {
                Brush selBgBrush = new SolidBrush(Color.LightYellow);
                Brush selTextBrush = new SolidBrush(Color.Black);
                Pen selPen = new Pen(Color.Black, 1);
                e.Graphics.FillRectangle(selBgBrush, rect);
                e.Graphics.DrawString(txt, new Font("Arial", 9F, FontStyle.Bold), selTextBrush, textRect, sf);
                e.Graphics.DrawRectangle(selPen, rect);
                e.Graphics.Flush(FlushIntention.Sync);
                // draw image
                item.DrawImage(e.Graphics, imgRect);
                selBgBrush.Dispose();
                selTextBrush.Dispose();
                selPen.Dispose();
            }

            // The focus rectangle and the dark gray border come after the selection drawing. The
            // border uses the same rectangle as the selection outline, so it covers that outline
            // and every row ends with the same border.
            e.DrawFocusRectangle();

            Pen borderPen = new Pen(Color.DarkGray, 1);
            e.Graphics.DrawRectangle(borderPen, rect);
            borderPen.Dispose();

        }

        /// <summary>
        /// With DrawMode.OwnerDrawVariable the list asks for each row's height; every row gets 90
        /// px, whatever its image size.
        /// </summary>
        private void galleryList_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e) {
            e.ItemHeight = 90;
        }

        private void galleryList_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Clearing the list in FillGalleryList can leave no selection, which raises this event
            // with index -1.
            if (galleryList.SelectedIndex < 0)
                return;
            GalleryItem item = (GalleryItem)galleryList.Items[galleryList.SelectedIndex];
            // The type is assigned only when it differs, so the selection InitPage makes to mirror
            // the chart does not write the chart back.
            if(chart.ChartType != item.chartType) {
                chart.ChartType = item.chartType;
            }
        }

        /// <summary>
        /// None of the category handlers checks whether its sender became checked or unchecked.
        /// Moving between buttons therefore refills the list once for the button losing its check
        /// and once for the one gaining it. These 38 types are split without overlap into bar (18),
        /// area (7), line (6) and misc (7), and also into 2D (21) and 3D (17). A new type belongs
        /// here and in one list from each split.
        /// </summary>
        private void allCharts_CheckedChanged(object sender, System.EventArgs e) {
            ArrayList al = new ArrayList();
            al.Add(ChartType.Area2D);
            al.Add(ChartType.Area3D);
            al.Add(ChartType.AreaStacked2D);
            al.Add(ChartType.AreaStacked3D);
            al.Add(ChartType.AreaStackedFloating2D);
            al.Add(ChartType.AreaStackedPercent2D);
            al.Add(ChartType.AreaStackedPercent3D);
            al.Add(ChartType.Bar2D);
            al.Add(ChartType.Bar2DHorizontal);
            al.Add(ChartType.BarSimple3D);
            al.Add(ChartType.BarSimple3DHorizontal);
            al.Add(ChartType.BarStacked2D);
            al.Add(ChartType.BarStacked2DHorizontal);
            al.Add(ChartType.BarStacked3D);
            al.Add(ChartType.BarStacked3DHorizontal);
            al.Add(ChartType.BarStackedFloating2D);
            al.Add(ChartType.BarStackedFloating2DHorizontal);
            al.Add(ChartType.BarStackedFloating3D);
            al.Add(ChartType.BarStackedFloating3DHorizontal);
            al.Add(ChartType.BarStackedPercent2D);
            al.Add(ChartType.BarStackedPercent2DHorizontal);
            al.Add(ChartType.BarStackedPercent3D);
            al.Add(ChartType.BarStackedPercent3DHorizontal);
            al.Add(ChartType.BarZCluster3D);
            al.Add(ChartType.BarZCluster3DHorizontal);
            al.Add(ChartType.Bubble2D);
            al.Add(ChartType.CandleStick2D);
            al.Add(ChartType.HighLow2D);
            al.Add(ChartType.Line2D);
            al.Add(ChartType.Line3D);
            al.Add(ChartType.Pie2D);
            al.Add(ChartType.Pie3D);
            al.Add(ChartType.Polar2D);
            al.Add(ChartType.Range2D);
            al.Add(ChartType.Scatter2D);
            al.Add(ChartType.Scatter3D);
            al.Add(ChartType.Surface3D);
            al.Add(ChartType.Volume2D);
            FillGalleryList(al);
        }

        private void twoDCharts_CheckedChanged(object sender, System.EventArgs e) {
            ArrayList al = new ArrayList();
            al.Add(ChartType.Area2D);
            al.Add(ChartType.AreaStacked2D);
            al.Add(ChartType.AreaStackedFloating2D);
            al.Add(ChartType.AreaStackedPercent2D);
            al.Add(ChartType.Bar2D);
            al.Add(ChartType.Bar2DHorizontal);
            al.Add(ChartType.BarStacked2D);
            al.Add(ChartType.BarStacked2DHorizontal);
            al.Add(ChartType.BarStackedFloating2D);
            al.Add(ChartType.BarStackedFloating2DHorizontal);
            al.Add(ChartType.BarStackedPercent2D);
            al.Add(ChartType.BarStackedPercent2DHorizontal);
            al.Add(ChartType.Bubble2D);
            al.Add(ChartType.CandleStick2D);
            al.Add(ChartType.HighLow2D);
            al.Add(ChartType.Line2D);
            al.Add(ChartType.Pie2D);
            al.Add(ChartType.Polar2D);
            al.Add(ChartType.Range2D);
            al.Add(ChartType.Scatter2D);
            al.Add(ChartType.Volume2D);
            FillGalleryList(al);
        }

        private void threeDCharts_CheckedChanged(object sender, System.EventArgs e) {
            ArrayList al = new ArrayList();
            al.Add(ChartType.Area3D);
            al.Add(ChartType.AreaStacked3D);
            al.Add(ChartType.AreaStackedPercent3D);
            al.Add(ChartType.BarSimple3D);
            al.Add(ChartType.BarSimple3DHorizontal);
            al.Add(ChartType.BarStacked3D);
            al.Add(ChartType.BarStacked3DHorizontal);
            al.Add(ChartType.BarStackedFloating3D);
            al.Add(ChartType.BarStackedFloating3DHorizontal);
            al.Add(ChartType.BarStackedPercent3D);
            al.Add(ChartType.BarStackedPercent3DHorizontal);
            al.Add(ChartType.BarZCluster3D);
            al.Add(ChartType.BarZCluster3DHorizontal);
            al.Add(ChartType.Line3D);
            al.Add(ChartType.Pie3D);
            al.Add(ChartType.Scatter3D);
            al.Add(ChartType.Surface3D);
            FillGalleryList(al);
        }

        private void barCharts_CheckedChanged(object sender, System.EventArgs e) {
            ArrayList al = new ArrayList();
            al.Add(ChartType.Bar2D);
            al.Add(ChartType.Bar2DHorizontal);
            al.Add(ChartType.BarSimple3D);
            al.Add(ChartType.BarSimple3DHorizontal);
            al.Add(ChartType.BarStacked2D);
            al.Add(ChartType.BarStacked2DHorizontal);
            al.Add(ChartType.BarStacked3D);
            al.Add(ChartType.BarStacked3DHorizontal);
            al.Add(ChartType.BarStackedFloating2D);
            al.Add(ChartType.BarStackedFloating2DHorizontal);
            al.Add(ChartType.BarStackedFloating3D);
            al.Add(ChartType.BarStackedFloating3DHorizontal);
            al.Add(ChartType.BarStackedPercent2D);
            al.Add(ChartType.BarStackedPercent2DHorizontal);
            al.Add(ChartType.BarStackedPercent3D);
            al.Add(ChartType.BarStackedPercent3DHorizontal);
            al.Add(ChartType.BarZCluster3D);
            al.Add(ChartType.BarZCluster3DHorizontal);
            FillGalleryList(al);
        }

        private void areaCharts_CheckedChanged(object sender, System.EventArgs e) {
            ArrayList al = new ArrayList();
            al.Add(ChartType.Area2D);
            al.Add(ChartType.Area3D);
            al.Add(ChartType.AreaStacked2D);
            al.Add(ChartType.AreaStacked3D);
            al.Add(ChartType.AreaStackedFloating2D);
            al.Add(ChartType.AreaStackedPercent2D);
            al.Add(ChartType.AreaStackedPercent3D);
            FillGalleryList(al);
        }

        private void lineCharts_CheckedChanged(object sender, System.EventArgs e) {
            ArrayList al = new ArrayList();
            al.Add(ChartType.CandleStick2D);
            al.Add(ChartType.HighLow2D);
            al.Add(ChartType.Line2D);
            al.Add(ChartType.Line3D);
            al.Add(ChartType.Range2D);
            al.Add(ChartType.Volume2D);
            FillGalleryList(al);
        }

        private void miscCharts_CheckedChanged(object sender, System.EventArgs e) {
            ArrayList al = new ArrayList();
            al.Add(ChartType.Bubble2D);
            al.Add(ChartType.Pie2D);
            al.Add(ChartType.Pie3D);
            al.Add(ChartType.Polar2D);
            al.Add(ChartType.Scatter2D);
            al.Add(ChartType.Scatter3D);
            al.Add(ChartType.Surface3D);
            FillGalleryList(al);
        }

        /// <summary>
        /// IxsaVexPropertySheet.UpdatePages calls this on every page; this page reads no chart
        /// state there, so the call has no effect.
        /// </summary>
        public void UpdatePage() {
        }
    }

    /// <summary>
    /// Pairs a ChartType with a thumbnail that is loaded on first use. ToString gives the enum
    /// name, which DrawItem uses as the row label.
    /// </summary>
    public class GalleryItem {
        internal ChartType chartType;
        internal Bitmap bitmap = null;

        public GalleryItem(ChartType ct) {
            chartType = ct;
        }

        internal void DrawImage(System.Drawing.Graphics g, Rectangle rect) {
            if (bitmap == null) {
                // The resource name is this prefix, then the enum name, then ".jpg"; for example,
                // Pie3D becomes "...GalleryImages.Pie3D.jpg".
                string imgName = "SolvoTro.IxsaVex.Charting.Charting.PropertyDialogs.GalleryImages.";
                imgName += chartType.ToString();
                imgName += ".jpg";
                System.IO.Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(imgName);
                // If no resource matches, bitmap stays null and nothing is drawn. The lookup then
                // runs again on every draw. The stream is not disposed, since GDI+ needs the
                // stream behind a Bitmap to stay open while the bitmap is used.
                if (s != null) {
                    bitmap = new Bitmap(s);
                }
            }
            if (bitmap != null) {
                // Only the rectangle's top-left corner is used; the bitmap is drawn at its own
                // size.
                g.DrawImage(bitmap, new Point(rect.X, rect.Y));
            }
            g.Flush(FlushIntention.Sync);
        }

        public override string ToString() {
            return chartType.ToString();
        }
    }
}
