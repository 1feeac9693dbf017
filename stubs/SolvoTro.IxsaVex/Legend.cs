// Stand-in for the Legend chart object of the SolvoTro.IxsaVex charting library: one row per series
// (per data point for pies) with a colour box and the name, drawn with System.Drawing.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SolvoTro.IxsaVex.SeriesData;

namespace SolvoTro.IxsaVex.Charting
{
	public class Legend : VisualChartObject
	{
		private bool autoTextColor = true;
		private LegendBoxAlignment boxAlignment = LegendBoxAlignment.Near;
		private LegendBoxMode boxMode = LegendBoxMode.PaintRectangle;
		private Size boxSize = new Size(15, 15);
		private bool displayHorizontal;
		private int numberOfColumns = 1;
		private int marginLeft = 5, marginRight = 5, marginTop = 5, marginBottom = 5;
		private TextPainter textFormat = new TextPainter();
		/// <summary>The entries built by ReconcileLegend: name and colour.</summary>
		private ArrayList names = new ArrayList(), colors = new ArrayList();

		public Legend()
		{
			textFormat.PropertyChangedEvent += new PropertyChangedEventHandler(PropertyChangedHandler);
		}

		/// <summary>When on, entry text takes the entry's colour instead of TextFormat.Color.</summary>
		public bool AutoTextColor { get { return autoTextColor; } set { autoTextColor = value; FireChangedEvent(); } }
		public LegendBoxAlignment BoxAlignment { get { return boxAlignment; } set { boxAlignment = value; FireChangedEvent(); } }
		public LegendBoxMode BoxMode { get { return boxMode; } set { boxMode = value; FireChangedEvent(); } }
		public Size BoxSize { get { return boxSize; } set { boxSize = value; FireChangedEvent(); } }
		public bool DisplayHorizontal { get { return displayHorizontal; } set { displayHorizontal = value; FireChangedEvent(); } }
		public int NumberOfColumns { get { return numberOfColumns; } set { numberOfColumns = Math.Max(1, value); FireChangedEvent(); } }
		public int MarginLeft { get { return marginLeft; } set { marginLeft = value; FireChangedEvent(); } }
		public int MarginRight { get { return marginRight; } set { marginRight = value; FireChangedEvent(); } }
		public int MarginTop { get { return marginTop; } set { marginTop = value; FireChangedEvent(); } }
		public int MarginBottom { get { return marginBottom; } set { marginBottom = value; FireChangedEvent(); } }
		public TextPainter TextFormat { get { return textFormat; } }

		internal void ReconcileLegend(SeriesDrawingCollection seriesDrawingList, ChartTypeBase chartTypeHelper)
		{
			names.Clear();
			colors.Clear();
			bool pie = chartTypeHelper.GetDefaultMarkerType() == MarkerType.Pie;
			foreach (SeriesDrawing sd in seriesDrawingList)
			{
				if (!sd.IsReconciled) { continue; }
				if (pie)
				{
					for (int i = 0; i < sd.MaxDataPoints; i++)
					{
						names.Add((i + 1).ToString());
						colors.Add(ChartTypeBase.PieFill(sd, i).Color);
					}
					break;
				}
				names.Add(sd.SeriesName);
				colors.Add(sd.GetMarkersPrimaryColor());
			}
		}

		/// <summary>Entries run down (or across when horizontal) in NumberOfColumns columns.</summary>
		public override void Paint(PaintEventArgs e)
		{
			if (!IsVisible) { return; }
			base.Paint(e);
			Graphics g = e.Graphics;
			int border = Border.GetBorderExtent();
			float rowHeight = Math.Max(boxSize.Height, textFormat.Font.GetHeight(g));
			int columns = displayHorizontal ? Math.Max(1, names.Count) : numberOfColumns;
			float columnWidth = (Size.Width - 2 * border) / (float)columns;
			for (int i = 0; i < names.Count; i++)
			{
				int col = i % columns, row = i / columns;
				float x = Location.X + border + col * columnWidth + marginLeft;
				float y = Location.Y + border + marginTop + row * (marginTop + rowHeight);
				float textX = x + boxSize.Width + marginLeft;
				float boxX = x;
				if (boxAlignment == LegendBoxAlignment.Far)
				{
					boxX = x + columnWidth - marginLeft - marginRight - boxSize.Width;
					textX = x;
				}
				Color c = (Color)colors[i];
				using (Brush b = new SolidBrush(c)) { g.FillRectangle(b, boxX, y + (rowHeight - boxSize.Height) / 2f, boxSize.Width, boxSize.Height); }
				Color saved = textFormat.Color;
				if (autoTextColor) { textFormat.Color = c; }
				RectangleF textRect = new RectangleF(textX, y, Math.Max(1f, columnWidth - boxSize.Width - marginLeft * 2 - marginRight), rowHeight);
				textFormat.DrawText(g, (string)names[i], textRect);
				if (autoTextColor) { textFormat.Color = saved; }
			}
		}
		public override string ToString() { return "<Legend Entries=\"" + names.Count + "\">"; }
	}
}
