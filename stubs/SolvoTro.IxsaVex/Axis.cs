// Stand-in for the axes of the SolvoTro.IxsaVex charting library: the axis base with its scale,
// ticks, labels and grid lines, the 2D value/category axes (X, Y and their prime twins), the polar,
// pie and 3D axes, and the grid's axis map. Axes draw with System.Drawing in grid-local coordinates.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SolvoTro.IxsaVex.SeriesData;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>The grid's axes by type.</summary>
	public class AxisList
	{
		private Hashtable map = new Hashtable();
		public Hashtable GetAxisMap() { return map; }
		public AxisBase this[AxisTypes type] { get { return (AxisBase)map[type]; } }
	}

	public abstract class AxisBase : PropertyObject
	{
		private bool isActive;
		private AxisMode axisMode = AxisMode.Automatic;
		private AxisPositionType axisPosition = AxisPositionType.Near;
		private AxisScaleType axisScale = AxisScaleType.Linear;
		private TickDrawStyle tickDrawStyle = TickDrawStyle.Outside;
		private TickMode tickMode = TickMode.Auto;
		private TextPainter labelProperties = new TextPainter();
		private Line gridLineProperties = new Line();
		private Line axisLine = new Line();
		private string labelFormatMask = "g";
		internal double majorTickInterval;
		private int majorTickCount = 5;
		private int minorTicks;
		private double maxAxisValueUser = double.NaN;
		private bool gridLinesOn;
		private int tickSize = 5;
		private int labelOffset = 3;
		private bool isGapAligned;
		private int barGap = 20;
		private Series labelSeries;
		private SortedList userLabels = new SortedList();

		/// <summary>Laid-out state: the grid-local rectangle, the value range and the orientation.</summary>
		internal Rectangle AxisRectangle;
		internal double Minimum, Maximum = 1d;
		internal bool IsVertical, IsCategory, CategoriesTopDown;

		protected AxisBase()
		{
			gridLineProperties.Color = Color.LightGray;
		}

		public bool IsActive { get { return isActive; } set { isActive = value; FireRecalcLayoutEvent(); } }
		public AxisMode AxisMode { get { return axisMode; } set { axisMode = value; FireRecalcLayoutEvent(); } }
		public AxisPositionType AxisPosition { get { return axisPosition; } set { axisPosition = value; FireRecalcLayoutEvent(); } }
		public AxisScaleType AxisScale { get { return axisScale; } set { axisScale = value; FireRecalcLayoutEvent(); } }
		public TickDrawStyle TickDrawStyle { get { return tickDrawStyle; } set { tickDrawStyle = value; FireChangedEvent(); } }
		public TickMode TickMode { get { return tickMode; } set { tickMode = value; FireRecalcLayoutEvent(); } }
		public TextPainter LabelProperties { get { return labelProperties; } }
		public Line GridLineProperties { get { return gridLineProperties; } }
		public string LabelFormatMask { get { return labelFormatMask; } set { labelFormatMask = value; FireChangedEvent(); } }
		public double MajorTickInterval { get { return majorTickInterval; } set { majorTickInterval = value; FireRecalcLayoutEvent(); } }
		public int MajorTickCount { get { return majorTickCount; } set { majorTickCount = value; FireRecalcLayoutEvent(); } }
		public int MinorTicks { get { return minorTicks; } set { minorTicks = value; FireRecalcLayoutEvent(); } }
		/// <summary>The top of the scale; unset (NaN) means it follows the data.</summary>
		public double MaxAxisValueUser { get { return maxAxisValueUser; } set { maxAxisValueUser = value; FireRecalcLayoutEvent(); } }
		public bool GridLinesOn { get { return gridLinesOn; } set { gridLinesOn = value; FireChangedEvent(); } }
		public int TickSize { get { return tickSize; } set { tickSize = value; FireRecalcLayoutEvent(); } }
		public int LabelOffset { get { return labelOffset; } set { labelOffset = value; FireRecalcLayoutEvent(); } }
		public bool IsGapAligned { get { return isGapAligned; } set { isGapAligned = value; FireRecalcLayoutEvent(); } }
		/// <summary>The gap between category slots, as a percentage of a slot.</summary>
		public int BarGap { get { return barGap; } set { barGap = value; FireRecalcLayoutEvent(); } }
		/// <summary>A series whose Label (or value) component names the categories.</summary>
		public Series LabelSeries { get { return labelSeries; } set { labelSeries = value; FireRecalcLayoutEvent(); } }

		/// <summary>Puts a label at a value; once any is set, ticks and labels go at the user labels only.</summary>
		public void SetUserLabel(double value, string label) { userLabels[value] = label; FireRecalcLayoutEvent(); }

		internal abstract AxisTypes GetAxisType();
		internal virtual bool DoesSeriesBelongToAxis(SeriesDrawing seriesDrawing) { return true; }

		internal void PrepareAxisCoordinateSystem(Rectangle axisRectangle) { AxisRectangle = axisRectangle; }

		/// <summary>Fits the scale to the data the chart type plots on this axis.</summary>
		internal void ReconcileAxisToData(SeriesDrawingCollection seriesDrawingList, ChartTypeBase chartTypeHelper, int startDataPoint, int endDataPoint)
		{
			double lo, hi;
			IsCategory = chartTypeHelper.GetAxisRange(this, seriesDrawingList, startDataPoint, endDataPoint, out lo, out hi);
			if (IsCategory)
			{
				Minimum = lo - 0.5; Maximum = hi + 0.5;
				return;
			}
			Minimum = Math.Min(0d, lo);
			Maximum = !double.IsNaN(maxAxisValueUser) ? maxAxisValueUser : hi;
			if (majorTickInterval > 0d && double.IsNaN(maxAxisValueUser)) { Maximum = Math.Ceiling(Maximum / majorTickInterval) * majorTickInterval; }
			if (Maximum <= Minimum) { Maximum = Minimum + 1d; }
		}

		/// <summary>Grid-local coordinate of a value along the axis.</summary>
		public float TransformPoint(double value)
		{
			double f = (value - Minimum) / (Maximum - Minimum);
			if (!IsVertical) { return (float)(AxisRectangle.Left + f * AxisRectangle.Width); }
			if (IsCategory && CategoriesTopDown) { return (float)(AxisRectangle.Top + f * AxisRectangle.Height); }
			return (float)(AxisRectangle.Bottom - f * AxisRectangle.Height);
		}
		internal double TransformToValue(Point p)
		{
			double f = IsVertical ? (IsCategory && CategoriesTopDown ? (p.Y - AxisRectangle.Top) : (AxisRectangle.Bottom - p.Y)) / (double)AxisRectangle.Height
				: (p.X - AxisRectangle.Left) / (double)AxisRectangle.Width;
			return Minimum + f * (Maximum - Minimum);
		}
		/// <summary>Width of one category slot in pixels.</summary>
		internal float SlotSize { get { return (float)((IsVertical ? AxisRectangle.Height : AxisRectangle.Width) / (Maximum - Minimum)); } }

		/// <summary>The major tick values and their labels.</summary>
		internal void GetMajorTicks(ArrayList values, ArrayList labels)
		{
			if (userLabels.Count > 0)
			{
				foreach (DictionaryEntry entry in userLabels) { values.Add((double)entry.Key); labels.Add((string)entry.Value); }
				return;
			}
			if (IsCategory)
			{
				for (int i = (int)Math.Ceiling(Minimum); i <= Maximum; i++)
				{
					values.Add((double)i);
					labels.Add(labelSeries != null ? labelSeries.GetString(SeriesComponent.Label, i, labelFormatMask) : (i + 1).ToString());
				}
				return;
			}
			double step = majorTickInterval > 0d ? majorTickInterval : (Maximum - Minimum) / Math.Max(1, majorTickCount);
			for (int i = 0; Minimum + i * step <= Maximum + step * 1e-9; i++)
			{
				double v = Minimum + i * step;
				values.Add(v);
				labels.Add(v.ToString(labelFormatMask));
			}
		}

		internal void GenerateDrawingObjects(ArrayList clipList, ArrayList axisList, Hashtable axisMap)
		{
			if (gridLinesOn) { clipList.Add(new AxisGridLines(this)); }
			axisList.Add(new AxisDrawing(this));
		}

		/// <summary>Grid lines across the plot at the major ticks.</summary>
		private class AxisGridLines : VisualGridObject
		{
			private AxisBase axis;
			internal AxisGridLines(AxisBase axis) { this.axis = axis; }
			public override void Paint(PaintEventArgs e, Region gridClip, Region marginClip, Matrix chartTransform)
			{
				ArrayList values = new ArrayList(), labels = new ArrayList();
				axis.GetMajorTicks(values, labels);
				Rectangle r = axis.AxisRectangle;
				using (Pen pen = axis.gridLineProperties.CreatePen())
				{
					foreach (double v in values)
					{
						float c = axis.TransformPoint(v);
						if (axis.IsVertical) { e.Graphics.DrawLine(pen, r.Left, c, r.Right, c); }
						else { e.Graphics.DrawLine(pen, c, r.Top, c, r.Bottom); }
					}
				}
			}
		}

		/// <summary>The axis line with its major and minor ticks and labels, outside the plot.</summary>
		private class AxisDrawing : VisualGridObject
		{
			private AxisBase axis;
			internal AxisDrawing(AxisBase axis)
			{
				this.axis = axis;
				Rectangle r = axis.AxisRectangle;
				bounds = axis.IsVertical ? RectangleF.FromLTRB(r.Left - 40, r.Top, r.Left, r.Bottom) : RectangleF.FromLTRB(r.Left, r.Bottom, r.Right, r.Bottom + 40);
			}
			public override void Paint(PaintEventArgs e, Region gridClip, Region marginClip, Matrix chartTransform)
			{
				Graphics g = e.Graphics;
				Region saved = g.Clip;
				g.ResetClip();
				Rectangle r = axis.AxisRectangle;
				ArrayList values = new ArrayList(), labels = new ArrayList();
				axis.GetMajorTicks(values, labels);
				int outside = axis.tickDrawStyle == TickDrawStyle.Inside ? 0 : axis.tickSize;
				int inside = axis.tickDrawStyle == TickDrawStyle.Outside ? 0 : axis.tickSize;
				using (Pen pen = axis.axisLine.CreatePen())
				{
					if (axis.IsVertical) { g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom); }
					else { g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom); }
					for (int i = 0; i < values.Count; i++)
					{
						double v = (double)values[i];
						float c = axis.TransformPoint(v);
						if (axis.IsVertical)
						{
							g.DrawLine(pen, r.Left - outside, c, r.Left + inside, c);
							axis.labelProperties.DrawText(g, (string)labels[i], new PointF(r.Left - outside - axis.labelOffset, c), StringAlignment.Far, StringAlignment.Center);
						}
						else
						{
							g.DrawLine(pen, c, r.Bottom - inside, c, r.Bottom + outside);
							axis.labelProperties.DrawText(g, (string)labels[i], new PointF(c, r.Bottom + outside + axis.labelOffset), StringAlignment.Center, StringAlignment.Near);
						}
						if (i + 1 < values.Count && axis.minorTicks > 0)
						{
							double next = (double)values[i + 1];
							for (int m = 1; m <= axis.minorTicks; m++)
							{
								float mc = axis.TransformPoint(v + (next - v) * m / (axis.minorTicks + 1));
								if (axis.IsVertical) { g.DrawLine(pen, r.Left - outside / 2, mc, r.Left, mc); }
								else { g.DrawLine(pen, mc, r.Bottom, mc, r.Bottom + outside / 2); }
							}
						}
					}
				}
				g.Clip = saved;
			}
		}
	}

	/// <summary>A straight axis, 2D or 3D.</summary>
	public abstract class AxisLinear : AxisBase
	{
	}

	/// <summary>A straight 2D axis.</summary>
	public abstract class Axis2DLinear : AxisLinear
	{
	}

	public class AxisX : Axis2DLinear { internal override AxisTypes GetAxisType() { return AxisTypes.X; } }
	public class AxisY : Axis2DLinear { internal override AxisTypes GetAxisType() { return AxisTypes.Y; } }
	public class AxisXPrime : Axis2DLinear
	{
		internal override AxisTypes GetAxisType() { return AxisTypes.XPrime; }
		internal override bool DoesSeriesBelongToAxis(SeriesDrawing seriesDrawing) { return false; }
	}
	public class AxisYPrime : Axis2DLinear
	{
		internal override AxisTypes GetAxisType() { return AxisTypes.YPrime; }
		internal override bool DoesSeriesBelongToAxis(SeriesDrawing seriesDrawing) { return false; }
	}
	public class AxisRadial : AxisBase { internal override AxisTypes GetAxisType() { return AxisTypes.Radius; } }
	public class AxisAngular : AxisBase { internal override AxisTypes GetAxisType() { return AxisTypes.Angle; } }
	public class Axis3DX : AxisLinear { internal override AxisTypes GetAxisType() { return AxisTypes.X3D; } }
	public class Axis3DY : AxisLinear { internal override AxisTypes GetAxisType() { return AxisTypes.Y3D; } }
	public class Axis3DZ : AxisLinear { internal override AxisTypes GetAxisType() { return AxisTypes.Z3D; } }

	/// <summary>The pie's angular axis: where the first slice starts and which way slices run.</summary>
	public class AxisPie : AxisBase
	{
		private RotationDirection direction = RotationDirection.Clockwise;
		private PolarAxisPositionType startPosition = PolarAxisPositionType.Right;

		internal override AxisTypes GetAxisType() { return AxisTypes.Pie; }
		public RotationDirection Direction { get { return direction; } set { direction = value; FireRecalcLayoutEvent(); } }
		public PolarAxisPositionType StartPosition { get { return startPosition; } set { startPosition = value; FireRecalcLayoutEvent(); } }

		/// <summary>The start angle in GDI+ degrees (clockwise from 3 o'clock).</summary>
		internal float StartAngle
		{
			get
			{
				switch (startPosition)
				{
					case PolarAxisPositionType.Bottom: return 90f;
					case PolarAxisPositionType.Left: return 180f;
					case PolarAxisPositionType.Top: return 270f;
					default: return 0f;
				}
			}
		}
	}
}
