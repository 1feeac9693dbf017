// Stand-in for the data side of the SolvoTro.IxsaVex charting library: the Series value store
// (SolvoTro.IxsaVex.SeriesData), the series-drawing and annotation collections, default colours,
// trend lines, limit lines, error bars and the 3D cage settings.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using SolvoTro.IxsaVex.Charting;
using SolvoTro.IxsaVex.Exceptions;

namespace SolvoTro.IxsaVex.SeriesData
{
	/// <summary>Values per component and data point; the Label component holds text.</summary>
	public class Series
	{
		private Hashtable components = new Hashtable();
		private string seriesName = "Series";

		public string SeriesName { get { return seriesName; } set { seriesName = value; } }

		private ArrayList Component(SeriesComponent comp)
		{
			ArrayList list = (ArrayList)components[comp];
			if (list == null) { list = new ArrayList(); components[comp] = list; }
			return list;
		}
		private void Store(SeriesComponent comp, int dataPoint, object value)
		{
			ArrayList list = Component(comp);
			while (list.Count <= dataPoint) { list.Add(null); }
			list[dataPoint] = value;
		}
		/// <summary>Stores text as given and any other value as a number; a value that is neither throws SeriesDataException.</summary>
		public void SetValue(SeriesComponent comp, int dataPoint, object value)
		{
			if (value is string) { Store(comp, dataPoint, value); return; }
			try { Store(comp, dataPoint, Convert.ToDouble(value)); }
			catch (InvalidCastException e) { throw new SeriesDataException(dataPoint, e); }
		}

		/// <summary>The value at a data point; an unset point reads 0.</summary>
		public double GetValue(SeriesComponent comp, int dataPoint)
		{
			ArrayList list = Component(comp);
			if (dataPoint < 0 || dataPoint >= list.Count || list[dataPoint] == null) { return 0d; }
			object value = list[dataPoint];
			return value is string ? 0d : (double)value;
		}
		/// <summary>The text of a data point: the Label text, else the formatted value.</summary>
		public string GetString(SeriesComponent comp, int dataPoint, string format)
		{
			ArrayList list = Component(comp);
			if (dataPoint < 0 || dataPoint >= list.Count || list[dataPoint] == null) { return ""; }
			object value = list[dataPoint];
			return value is string ? (string)value : ((double)value).ToString(format);
		}
		public int DataPointCount(SeriesComponent comp) { return Component(comp).Count; }

		/// <summary>The smallest and largest value of count points from start (0 and 0 when none).</summary>
		public void FindMinMaxValues(SeriesComponent comp, int start, int count, out double min, out double max)
		{
			min = 0d; max = 0d;
			int end = Math.Min(start + count, DataPointCount(comp));
			for (int i = start; i < end; i++)
			{
				double v = GetValue(comp, i);
				if (i == start || v < min) { min = v; }
				if (i == start || v > max) { max = v; }
			}
		}

		public void RandomizeComponent(SeriesComponent comp, int totalPoints, int min, int max)
		{
			Random r = new Random();
			for (int i = 0; i < totalPoints; i++) { SetValue(comp, i, (double)r.Next(min, max)); }
		}
	}
}

namespace SolvoTro.IxsaVex.Charting
{
	using SolvoTro.IxsaVex.SeriesData;

	/// <summary>The palette new series take their colours from, and shade helpers.</summary>
	public class DefaultColors
	{
		private static readonly Color[] palette = { Color.RoyalBlue, Color.Firebrick, Color.ForestGreen, Color.Goldenrod, Color.MediumPurple, Color.DarkOrange, Color.Teal, Color.SlateGray };
		internal static Color GetColor(int index) { return palette[index % palette.Length]; }
		public static Color GetShadowColor(Color c, int amount = 30)
		{
			int k = Math.Max(0, 100 - Math.Max(0, amount));
			return Color.FromArgb(c.A, c.R * k / 100, c.G * k / 100, c.B * k / 100);
		}
		public static Color GetLighterColor(Color c, int amount = 30)
		{
			return Color.FromArgb(c.A, c.R + (255 - c.R) * amount / 100, c.G + (255 - c.G) * amount / 100, c.B + (255 - c.B) * amount / 100);
		}
	}

	/// <summary>The chart's series drawings, in plotting order.</summary>
	public class SeriesDrawingCollection : ArrayList
	{
		/// <summary>Adds a drawing, giving its fill and line the palette colour of its position.</summary>
		public int AddWithDefaultColor(SeriesDrawing seriesDrawing)
		{
			Color c = DefaultColors.GetColor(Count);
			seriesDrawing.MarkerFill.Color = c;
			seriesDrawing.MarkerLine.Color = c;
			return Add(seriesDrawing);
		}
		public void SerializeToTemplate(XmlTextWriter writer, TemplateFlags flags, string elementName)
		{
			writer.WriteStartElement(elementName);
			foreach (SeriesDrawing sd in this) { sd.SerializeToTemplate(writer, flags, "seriesDrawing"); }
			writer.WriteEndElement();
		}
		public void SerializeFromTemplate(XmlTextReader reader, TemplateFlags flags, string elementName)
		{
			if (reader.IsStartElement(elementName) && reader.IsEmptyElement) { reader.Read(); return; }
			reader.ReadStartElement(elementName);
			for (int i = 0; reader.IsStartElement("seriesDrawing"); i++)
			{
				if (i >= Count) { AddWithDefaultColor(new SeriesDrawing()); }
				((SeriesDrawing)this[i]).SerializeFromTemplate(reader, flags, "seriesDrawing");
			}
			reader.ReadEndElement();
		}
		public XmlElement WriteProperties(XmlDocument doc, TemplateFlags flags, string nodeName)
		{
			XmlElement element = doc.CreateElement(nodeName);
			foreach (SeriesDrawing sd in this)
			{
				XmlElement child = sd.WriteProperties(doc, flags, "seriesDrawing");
				if (child != null) { element.AppendChild(child); }
			}
			return element.HasChildNodes ? element : null;
		}
		/// <summary>Reads the n-th seriesDrawing element into the n-th drawing present.</summary>
		public void ReadProperties(XmlNode node, TemplateFlags flags)
		{
			int i = 0;
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == "seriesDrawing" && i < Count) { ((SeriesDrawing)this[i++]).ReadProperties(child, flags); }
			}
		}
	}

	/// <summary>The chart's annotations.</summary>
	public class AnnotationCollection : ArrayList
	{
		public void SerializeToTemplate(XmlTextWriter writer, TemplateFlags flags, string elementName)
		{
			writer.WriteStartElement(elementName);
			foreach (Annotation a in this) { a.SerializeToTemplate(writer, flags, "annotation"); }
			writer.WriteEndElement();
		}
		public void SerializeFromTemplate(XmlTextReader reader, TemplateFlags flags, string elementName)
		{
			if (reader.IsStartElement(elementName) && reader.IsEmptyElement) { reader.Read(); return; }
			reader.ReadStartElement(elementName);
			while (reader.IsStartElement("annotation"))
			{
				Annotation a = new Annotation();
				a.SerializeFromTemplate(reader, flags, "annotation");
				Add(a);
			}
			reader.ReadEndElement();
		}
		public string WriteImageMapString()
		{
			string text = "";
			foreach (Annotation a in this) { text += a.WriteImageMapString(); }
			return text;
		}
		public void WriteImageMapInfo(System.Web.UI.HtmlTextWriter output) { output.Write(WriteImageMapString()); }
		public override string ToString() { return "<AnnotationList Count=\"" + Count + "\">"; }
	}

	/// <summary>A line drawn in grid coordinates (trend and limit lines).</summary>
	internal class GridLineObject : VisualGridObject
	{
		private PointF from, to;
		private Line line;
		internal GridLineObject(PointF from, PointF to, Line line)
		{
			this.from = from; this.to = to; this.line = line;
			bounds = RectangleF.FromLTRB(Math.Min(from.X, to.X) - 2, Math.Min(from.Y, to.Y) - 2, Math.Max(from.X, to.X) + 2, Math.Max(from.Y, to.Y) + 2);
		}
		public override void Paint(PaintEventArgs e, Region gridClip, Region marginClip, Matrix chartTransform)
		{
			using (Pen pen = line.CreatePen()) { e.Graphics.DrawLine(pen, from, to); }
		}
	}

	/// <summary>A trend computed from a series and drawn over the grid.</summary>
	public abstract class TrendBase : PropertyObject
	{
		protected SeriesDrawing seriesDrawing;
		protected SeriesComponent component;
		private Line lineProperties = new Line();
		internal bool IsCalculated;

		protected TrendBase(SeriesComponent component) { this.component = component; }
		public Line LineProperties { get { return lineProperties; } }

		internal void SetSeriesDrawing(SeriesDrawing sd) { seriesDrawing = sd; IsCalculated = false; }
		internal abstract void CalculateTrend(int startDataPoint, int endDataPoint, AxisMode xAxisMode);
		internal abstract void GenerateDrawingObjects(ArrayList visObjList, AxisX x, AxisY y);

		/// <summary>Builds a trend from its template element; only the polynomial trend is written.</summary>
		public static TrendBase CreateTrendFromXML(XmlNode node, TemplateFlags flags)
		{
			int order = XmlHelper.DoesElementExist(node, "order") ? XmlHelper.ReadElementInt(node, "order") : 1;
			return new TrendVariableOrderPolynomial(SeriesComponent.Y, order);
		}
	}

	/// <summary>A least-squares polynomial fit of the component against X.</summary>
	public class TrendVariableOrderPolynomial : TrendBase
	{
		private int order;
		private double[] coefficients = new double[0];
		private double minX, maxX;

		public TrendVariableOrderPolynomial(SeriesComponent component, int order) : base(component) { this.order = Math.Max(1, order); }

		internal override void CalculateTrend(int startDataPoint, int endDataPoint, AxisMode xAxisMode)
		{
			Series s = seriesDrawing.GetSeries();
			int count = s.DataPointCount(component);
			int start = startDataPoint < 0 ? 0 : startDataPoint;
			int end = endDataPoint < 0 || endDataPoint >= count ? count - 1 : endDataPoint;
			int n = order + 1;
			double[,] a = new double[n, n + 1];
			minX = double.MaxValue; maxX = double.MinValue;
			for (int i = start; i <= end; i++)
			{
				double x = s.DataPointCount(SeriesComponent.X) > i ? s.GetValue(SeriesComponent.X, i) : i;
				double y = s.GetValue(component, i);
				minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
				for (int r = 0; r < n; r++)
				{
					for (int c = 0; c < n; c++) { a[r, c] += Math.Pow(x, r + c); }
					a[r, n] += y * Math.Pow(x, r);
				}
			}
			coefficients = Solve(a, n);
			IsCalculated = coefficients != null;
			if (coefficients == null) { coefficients = new double[0]; }
		}

		/// <summary>Gaussian elimination with partial pivoting; null when the system is singular.</summary>
		private static double[] Solve(double[,] a, int n)
		{
			for (int col = 0; col < n; col++)
			{
				int pivot = col;
				for (int r = col + 1; r < n; r++) { if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) { pivot = r; } }
				if (Math.Abs(a[pivot, col]) < 1e-12) { return null; }
				for (int c = 0; c <= n; c++) { double t = a[col, c]; a[col, c] = a[pivot, c]; a[pivot, c] = t; }
				for (int r = 0; r < n; r++)
				{
					if (r == col) { continue; }
					double f = a[r, col] / a[col, col];
					for (int c = col; c <= n; c++) { a[r, c] -= f * a[col, c]; }
				}
			}
			double[] result = new double[n];
			for (int i = 0; i < n; i++) { result[i] = a[i, n] / a[i, i]; }
			return result;
		}

		internal double Evaluate(double x)
		{
			double y = 0d;
			for (int i = coefficients.Length - 1; i >= 0; i--) { y = y * x + coefficients[i]; }
			return y;
		}

		internal override void GenerateDrawingObjects(ArrayList visObjList, AxisX x, AxisY y)
		{
			if (coefficients.Length == 0 || x == null || y == null) { return; }
			const int steps = 20;
			for (int i = 0; i < steps; i++)
			{
				double x0 = minX + (maxX - minX) * i / steps, x1 = minX + (maxX - minX) * (i + 1) / steps;
				visObjList.Add(new GridLineObject(new PointF(x.TransformPoint(x0), y.TransformPoint(Evaluate(x0))), new PointF(x.TransformPoint(x1), y.TransformPoint(Evaluate(x1))), LineProperties));
			}
		}
	}

	/// <summary>Horizontal limit lines at given Y values.</summary>
	public class LimitLine : PropertyObject
	{
		private ArrayList values = new ArrayList();
		private Line line = new Line();

		public Line LineProperties { get { return line; } }
		public void AddLimit(double value) { values.Add(value); FireRecalcLayoutEvent(); }

		internal void GenerateDrawingObjects(ArrayList trendList, ArrayList clipList, AxisX x, AxisY y)
		{
			if (x == null || y == null || !y.IsActive) { return; }
			foreach (double v in values)
			{
				trendList.Add(new GridLineObject(new PointF(x.AxisRectangle.Left, y.TransformPoint(v)), new PointF(x.AxisRectangle.Right, y.TransformPoint(v)), line));
			}
		}
	}

	/// <summary>Error bar settings of one direction.</summary>
	public class ErrorBar : PropertyObject
	{
		private ErrorBarType type = ErrorBarType.None;
		internal Axis2DLinear primary, prime;

		internal ErrorBar(Axis2DLinear primary, Axis2DLinear prime) { this.primary = primary; this.prime = prime; }
		public ErrorBarType ErrorBarType { get { return type; } set { type = value; FireRecalcLayoutEvent(); } }
		public bool IsEnabled() { return type != ErrorBarType.None; }
	}
	public class ErrorBarX : ErrorBar { public ErrorBarX(Axis2DLinear x, Axis2DLinear xPrime) : base(x, xPrime) { } }
	public class ErrorBarY : ErrorBar { public ErrorBarY(Axis2DLinear y, Axis2DLinear yPrime) : base(y, yPrime) { } }

	/// <summary>One wall of the 3D cage.</summary>
	public class Wall : PropertyObject
	{
		private Background exteriorBackground = new Background(BackgroundType.Simple, Color.LightGray);
		private Background interiorBackground = new Background(BackgroundType.Simple, Color.White);
		private bool isVisible;
		public Background ExteriorBackground { get { return exteriorBackground; } }
		public Background InteriorBackground { get { return interiorBackground; } }
		public bool IsVisible { get { return isVisible; } set { isVisible = value; FireChangedEvent(); } }
	}

	/// <summary>The walls, outline and rotation of a 3D chart's box.</summary>
	public class Cage : PropertyObject
	{
		private Wall back = new Wall(), bottom = new Wall(), front = new Wall(), left = new Wall(), right = new Wall(), top = new Wall();
		private Line outline = new Line();
		private Rotation rotation = new Rotation();
		private int wallThickness = 8;

		public Wall WallBack { get { return back; } }
		public Wall WallBottom { get { return bottom; } }
		public Wall WallFront { get { return front; } }
		public Wall WallLeft { get { return left; } }
		public Wall WallRight { get { return right; } }
		public Wall WallTop { get { return top; } }
		public Line Outline { get { return outline; } }
		public Rotation Rotation { get { return rotation; } }
		public int WallThickness { get { return wallThickness; } set { wallThickness = value; FireRecalcLayoutEvent(); } }
		public override string ToString() { return "<Cage WallThickness=\"" + wallThickness + "\">"; }
	}
}
