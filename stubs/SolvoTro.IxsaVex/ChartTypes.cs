// Stand-in for the chart-type helpers of the SolvoTro.IxsaVex charting library: which axes a chart
// type uses, how its series reconcile, and the drawing objects (bars, pie slices, lines, areas,
// symbols) it builds for the grid, drawn with System.Drawing. 3D types draw as their 2D form.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using SolvoTro.IxsaVex.SeriesData;

namespace SolvoTro.IxsaVex.Charting
{
	public class ChartTypeBase
	{
		private enum Family { Pie, Legend, Scatter, Line, Area, Bar }

		private ChartType chartType;
		private Family family;
		private bool horizontal, stacked, floating, percent;
		private SeriesDrawingCollection seriesDrawingList;
		private Grid grid;

		private ChartTypeBase(ChartType chartType)
		{
			this.chartType = chartType;
			string name = OwnName(chartType);
			horizontal = name.EndsWith("Horizontal");
			stacked = name.IndexOf("Stacked") >= 0;
			floating = name.IndexOf("Floating") >= 0;
			percent = name.IndexOf("Percent") >= 0;
			if (chartType == ChartType.Pie2D || chartType == ChartType.Pie3D) { family = Family.Pie; }
			else if (chartType == ChartType.Legend) { family = Family.Legend; }
			else if (chartType == ChartType.Scatter2D || chartType == ChartType.Scatter3D || chartType == ChartType.Bubble2D) { family = Family.Scatter; }
			else if (name.StartsWith("Area")) { family = Family.Area; }
			else if (name.StartsWith("Bar") || chartType == ChartType.Volume2D || chartType == ChartType.Range2D
				|| chartType == ChartType.HighLow2D || chartType == ChartType.CandleStick2D) { family = Family.Bar; }
			else { family = Family.Line; }
		}

		/// <summary>The first declared name of the value: the aliases of other versions come after it.</summary>
		private static string OwnName(ChartType chartType)
		{
			foreach (FieldInfo field in typeof(ChartType).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if ((ChartType)field.GetValue(null) == chartType) { return field.Name; }
			}
			return chartType.ToString();
		}

		public static ChartTypeBase CreateChartType(ChartType chartType) { return new ChartTypeBase(chartType); }
		public ChartType GetChartType() { return chartType; }

		public MarkerType GetDefaultMarkerType()
		{
			switch (family)
			{
				case Family.Pie: return MarkerType.Pie;
				case Family.Scatter: return MarkerType.Scatter;
				case Family.Area: return MarkerType.Area;
				case Family.Line: return MarkerType.Line;
				default: return MarkerType.Bar;
			}
		}
		/// <summary>Pies take pie markers only; XY types mix any non-pie markers.</summary>
		public bool CanMarkerCoexist(MarkerType markerType)
		{
			if (markerType == MarkerType.CurChartType) { return true; }
			return family == Family.Pie ? markerType == MarkerType.Pie : markerType != MarkerType.Pie;
		}

		internal void SetSupportData(SeriesDrawingCollection seriesDrawingList, Grid grid)
		{
			this.seriesDrawingList = seriesDrawingList;
			this.grid = grid;
		}

		/// <summary>Switches on the axes the type plots against and sets their orientation.</summary>
		internal void ActivateAxis(SeriesDrawingCollection seriesDrawingList, Grid grid)
		{
			grid.DeactivateAllAxis();
			if (family == Family.Legend) { return; }
			if (family == Family.Pie)
			{
				grid.ActivateAxis(AxisTypes.Pie);
				return;
			}
			grid.ActivateAxis(AxisTypes.X);
			grid.ActivateAxis(AxisTypes.Y);
			grid.AxisX.IsVertical = horizontal;
			grid.AxisX.CategoriesTopDown = horizontal;
			grid.AxisY.IsVertical = !horizontal;
		}
		internal void ActivateOptionalAxis(SeriesDrawingCollection seriesDrawingList, Grid grid)
		{
			ActivateAxis(seriesDrawingList, grid);
		}
		internal void ActivateOptionalAxis()
		{
			if (grid != null) { ActivateAxis(seriesDrawingList, grid); }
		}

		/// <summary>A series reconciles when it has values for the type's value component.</summary>
		internal bool ReconcileSeriesData(SeriesDrawing seriesDrawing, int position)
		{
			Series s = seriesDrawing.GetSeries();
			seriesDrawing.MaxDataPoints = s == null ? 0 : s.DataPointCount(SeriesComponent.Y);
			return seriesDrawing.MaxDataPoints > 0;
		}
		/// <summary>Sets the drawing's marker type back to the chart type's own unless it can coexist.</summary>
		internal void ReconcileSeriesDrawingProperties(SeriesDrawing seriesDrawing)
		{
			if (!CanMarkerCoexist(seriesDrawing.MarkerType)) { seriesDrawing.MarkerType = MarkerType.CurChartType; }
		}
		internal void ReconcileDataForAll(SeriesDrawingCollection seriesDrawingList)
		{
			for (int i = 0; i < seriesDrawingList.Count; i++)
			{
				SeriesDrawing sd = (SeriesDrawing)seriesDrawingList[i];
				sd.IsReconciled = ReconcileSeriesData(sd, i);
			}
		}
		internal void ReconcileSeriesDrawingList(SeriesDrawingCollection seriesDrawingList)
		{
			ReconcileDataForAll(seriesDrawingList);
			foreach (SeriesDrawing sd in seriesDrawingList)
			{
				if (sd.IsReconciled) { ReconcileSeriesDrawingProperties(sd); }
			}
		}

		private static int PointCount(SeriesDrawingCollection list)
		{
			int n = 0;
			foreach (SeriesDrawing sd in list) { if (sd.IsReconciled) { n = Math.Max(n, sd.MaxDataPoints); } }
			return n;
		}
		private static bool HasX(SeriesDrawing sd) { return sd.GetSeries().DataPointCount(SeriesComponent.X) > 0; }

		/// <summary>
		/// The data range on an axis; true when the axis counts categories (then lo..hi are the first
		/// and last data point index).
		/// </summary>
		internal bool GetAxisRange(AxisBase axis, SeriesDrawingCollection list, int startDataPoint, int endDataPoint, out double lo, out double hi)
		{
			lo = 0d; hi = 1d;
			int count = PointCount(list);
			int start = startDataPoint < 0 ? 0 : startDataPoint;
			int end = endDataPoint < 0 || endDataPoint >= count ? count - 1 : endDataPoint;
			bool xAxis = axis.GetAxisType() == AxisTypes.X;
			bool xValues = list.Count > 0 && HasX((SeriesDrawing)list[0]);
			if (xAxis && family != Family.Scatter && !xValues)
			{
				lo = start; hi = Math.Max(start, end);
				return true;
			}
			SeriesComponent comp = xAxis ? SeriesComponent.X : SeriesComponent.Y;
			bool first = true;
			for (int i = start; i <= end; i++)
			{
				double sum = 0d;
				for (int k = 0; k < list.Count; k++)
				{
					SeriesDrawing sd = (SeriesDrawing)list[k];
					if (!sd.IsReconciled) { continue; }
					double v = sd.GetSeries().GetValue(comp, i);
					if (!xAxis && stacked) { sum += v; v = sum; }
					if (first || v < lo) { lo = v; }
					if (first || v > hi) { hi = v; }
					first = false;
				}
			}
			if (!xAxis && percent) { lo = 0d; hi = 100d; }
			return false;
		}

		internal void GenerateGridDrawingObjects(Grid grid, SeriesDrawingCollection list, Hashtable axisMap, ArrayList objList, int startDataPoint, int endDataPoint)
		{
			int count = PointCount(list);
			int start = startDataPoint < 0 ? 0 : startDataPoint;
			int end = endDataPoint < 0 || endDataPoint >= count ? count - 1 : endDataPoint;
			switch (family)
			{
				case Family.Pie: GeneratePie(grid, list, objList, start, end); break;
				case Family.Bar: GenerateBars(grid, list, objList, start, end); break;
				case Family.Scatter:
				case Family.Line:
				case Family.Area: GenerateXY(grid, list, objList, start, end); break;
			}
		}

		private void GeneratePie(Grid grid, SeriesDrawingCollection list, ArrayList objList, int start, int end)
		{
			if (list.Count == 0) { return; }
			SeriesDrawing sd = (SeriesDrawing)list[0];
			Series s = sd.GetSeries();
			double total = 0d;
			for (int i = start; i <= end; i++) { if (sd.IsDataPointVisible(i)) { total += Math.Abs(s.GetValue(SeriesComponent.Y, i)); } }
			if (total <= 0d) { return; }
			Rectangle r = grid.GetAxisRectangle();
			float diameter = Math.Min(r.Width, r.Height) * sd.PieSize / 100f;
			RectangleF pie = new RectangleF(r.Left + (r.Width - diameter) / 2f, r.Top + (r.Height - diameter) / 2f, diameter, diameter);
			float sign = grid.AxisPie.Direction == RotationDirection.Clockwise ? 1f : -1f;
			float angle = grid.AxisPie.StartAngle;
			for (int i = start; i <= end; i++)
			{
				if (!sd.IsDataPointVisible(i)) { continue; }
				float sweep = (float)(Math.Abs(s.GetValue(SeriesComponent.Y, i)) / total * 360d) * sign;
				objList.Add(new PieSlice(pie, angle, sweep, sd, i, chartType == ChartType.Pie3D));
				angle += sweep;
			}
		}

		private void GenerateBars(Grid grid, SeriesDrawingCollection list, ArrayList objList, int start, int end)
		{
			AxisBase cat = grid.AxisX, val = grid.AxisY;
			int drawn = 0;
			foreach (SeriesDrawing sd in list) { if (sd.IsReconciled) { drawn++; } }
			if (drawn == 0) { return; }
			bool xValues = HasX((SeriesDrawing)list[0]);
			float slot = xValues ? SlotFromXValues((SeriesDrawing)list[0], cat, start, end) : cat.SlotSize;
			float inner = slot * (100 - Math.Max(0, Math.Min(90, cat.BarGap))) / 100f;
			for (int i = start; i <= end; i++)
			{
				double baseValue = 0d, total = 0d;
				if (percent) { foreach (SeriesDrawing sd in list) { total += sd.GetSeries().GetValue(SeriesComponent.Y, i); } }
				int k = 0;
				for (int n = 0; n < list.Count; n++)
				{
					SeriesDrawing sd = (SeriesDrawing)list[n];
					if (!sd.IsReconciled || !sd.IsDataPointVisible(i)) { k++; continue; }
					Series s = sd.GetSeries();
					double v = s.GetValue(SeriesComponent.Y, i);
					if (percent && total != 0d) { v = v * 100d / total; }
					float centre = cat.TransformPoint(xValues ? s.GetValue(SeriesComponent.X, i) : i);
					float from, width;
					double v0, v1;
					if (stacked) { from = centre - inner / 2f; width = inner; v0 = baseValue; v1 = baseValue + v; baseValue = v1; }
					else { width = inner / drawn; from = centre - inner / 2f + width * k; v0 = 0d; v1 = v; }
					k++;
					if (floating && n == 0) { continue; }
					float a = val.TransformPoint(v0), b = val.TransformPoint(v1);
					RectangleF bar = horizontal ? RectangleF.FromLTRB(Math.Min(a, b), from, Math.Max(a, b), from + width)
						: RectangleF.FromLTRB(from, Math.Min(a, b), from + width, Math.Max(a, b));
					objList.Add(new BarObject(bar, sd, i));
				}
			}
		}

		private static float SlotFromXValues(SeriesDrawing sd, AxisBase axis, int start, int end)
		{
			Series s = sd.GetSeries();
			float slot = float.MaxValue;
			for (int i = start + 1; i <= end; i++)
			{
				slot = Math.Min(slot, Math.Abs(axis.TransformPoint(s.GetValue(SeriesComponent.X, i)) - axis.TransformPoint(s.GetValue(SeriesComponent.X, i - 1))));
			}
			return slot == float.MaxValue ? axis.AxisRectangle.Width / 2f : slot;
		}

		private void GenerateXY(Grid grid, SeriesDrawingCollection list, ArrayList objList, int start, int end)
		{
			foreach (SeriesDrawing sd in list)
			{
				if (!sd.IsReconciled) { continue; }
				Series s = sd.GetSeries();
				bool xValues = HasX(sd);
				ArrayList points = new ArrayList();
				for (int i = start; i <= end; i++)
				{
					if (!sd.IsDataPointVisible(i)) { continue; }
					points.Add(new PointF(grid.AxisX.TransformPoint(xValues ? s.GetValue(SeriesComponent.X, i) : i), grid.AxisY.TransformPoint(s.GetValue(SeriesComponent.Y, i))));
				}
				PointF[] pts = (PointF[])points.ToArray(typeof(PointF));
				if (family == Family.Scatter)
				{
					foreach (PointF p in pts) { objList.Add(new SymbolObject(sd.Symbol, p)); }
				}
				else if (pts.Length > 1)
				{
					objList.Add(new PolylineObject(pts, sd, family == Family.Area ? grid.AxisY.TransformPoint(0d) : float.NaN));
				}
			}
		}

		/// <summary>A pie slice's fill: the one set for the data point, else the palette colour of its index.</summary>
		internal static Background PieFill(SeriesDrawing sd, int dataPoint)
		{
			if (sd.GetDataPointMarkerFillSpecified(dataPoint)) { return sd.GetDataPointMarkerFill(dataPoint); }
			Background fill = new Background(BackgroundType.Simple, DefaultColors.GetColor(dataPoint));
			fill.Transparency = sd.MarkerFill.Transparency;
			return fill;
		}

		/// <summary>Fills a shape with the data point's fill and outlines it when the drawing asks.</summary>
		private static void FillAndOutline(Graphics g, GraphicsPath path, SeriesDrawing sd, Background fill)
		{
			fill.FillPath(g, path);
			if (sd.MarkerOutlineEnabled) { sd.MarkerOutline.PaintPath(g, path); }
		}

		private class BarObject : VisualGridObject
		{
			private SeriesDrawing sd;
			private int dataPoint;
			internal BarObject(RectangleF r, SeriesDrawing sd, int dataPoint) { bounds = r; this.sd = sd; this.dataPoint = dataPoint; }
			public override void Paint(PaintEventArgs e, Region gridClip, Region marginClip, Matrix chartTransform)
			{
				if (bounds.Width <= 0f || bounds.Height <= 0f) { return; }
				using (GraphicsPath path = new GraphicsPath()) { path.AddRectangle(bounds); FillAndOutline(e.Graphics, path, sd, sd.GetDataPointMarkerFill(dataPoint)); }
			}
			public override bool IsPointInObject(Point p, MarkerMouseEventArgs markerArgs)
			{
				if (!IsPointInObject(p)) { return false; }
				markerArgs.SeriesDrawing = sd; markerArgs.DataPoint = dataPoint;
				return true;
			}
		}

		private class PieSlice : VisualGridObject
		{
			private RectangleF pie;
			private float startAngle, sweep;
			private SeriesDrawing sd;
			private int dataPoint;
			private bool depth;
			internal PieSlice(RectangleF pie, float startAngle, float sweep, SeriesDrawing sd, int dataPoint, bool depth)
			{
				this.pie = pie; this.startAngle = startAngle; this.sweep = sweep; this.sd = sd; this.dataPoint = dataPoint; this.depth = depth;
				bounds = pie;
			}
			private RectangleF Exploded()
			{
				float explode = sd.GetDataPointExplode(dataPoint) * pie.Width / 200f;
				double mid = (startAngle + sweep / 2f) * Math.PI / 180d;
				RectangleF r = pie;
				r.Offset((float)(Math.Cos(mid) * explode), (float)(Math.Sin(mid) * explode));
				return r;
			}
			public override void Paint(PaintEventArgs e, Region gridClip, Region marginClip, Matrix chartTransform)
			{
				if (pie.Width <= 0f || Math.Abs(sweep) < 0.01f) { return; }
				RectangleF r = Exploded();
				if (depth)
				{
					RectangleF shadow = r;
					shadow.Offset(0f, r.Height / 20f);
					using (Brush b = new SolidBrush(DefaultColors.GetShadowColor(PieFill(sd, dataPoint).Color, 40)))
					{
						e.Graphics.FillPie(b, shadow.X, shadow.Y, shadow.Width, shadow.Height, startAngle, sweep);
					}
				}
				using (GraphicsPath path = new GraphicsPath()) { path.AddPie(r.X, r.Y, r.Width, r.Height, startAngle, sweep); FillAndOutline(e.Graphics, path, sd, PieFill(sd, dataPoint)); }
			}
			public override bool IsPointInObject(Point p, MarkerMouseEventArgs markerArgs)
			{
				using (GraphicsPath path = new GraphicsPath())
				{
					RectangleF r = Exploded();
					path.AddPie(r.X, r.Y, r.Width, r.Height, startAngle, sweep);
					if (!path.IsVisible(p)) { return false; }
				}
				markerArgs.SeriesDrawing = sd; markerArgs.DataPoint = dataPoint;
				return true;
			}
		}

		private class PolylineObject : VisualGridObject
		{
			private PointF[] points;
			private SeriesDrawing sd;
			private float areaBase;
			internal PolylineObject(PointF[] points, SeriesDrawing sd, float areaBase)
			{
				this.points = points; this.sd = sd; this.areaBase = areaBase;
				using (GraphicsPath path = new GraphicsPath()) { path.AddLines(points); bounds = path.GetBounds(); }
			}
			public override void Paint(PaintEventArgs e, Region gridClip, Region marginClip, Matrix chartTransform)
			{
				if (!float.IsNaN(areaBase))
				{
					using (GraphicsPath path = new GraphicsPath())
					{
						path.AddLine(points[0].X, areaBase, points[0].X, points[0].Y);
						path.AddLines(points);
						path.AddLine(points[points.Length - 1].X, points[points.Length - 1].Y, points[points.Length - 1].X, areaBase);
						path.CloseFigure();
						FillAndOutline(e.Graphics, path, sd, sd.MarkerFill);
					}
					return;
				}
				using (Pen pen = sd.MarkerLine.CreatePen()) { e.Graphics.DrawLines(pen, points); }
			}
		}

		private class SymbolObject : VisualGridObject
		{
			private Symbol symbol;
			internal SymbolObject(Symbol symbol, PointF centre)
			{
				this.symbol = symbol;
				float size = Math.Max(2, symbol.Size);
				bounds = new RectangleF(centre.X - size / 2f, centre.Y - size / 2f, size, size);
			}
			public override void Paint(PaintEventArgs e, Region gridClip, Region marginClip, Matrix chartTransform)
			{
				symbol.Paint(e, bounds);
			}
		}
	}
}
