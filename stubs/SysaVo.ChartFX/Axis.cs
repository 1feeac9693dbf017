// Stand-in for the axes of the SysaVo ChartFX charting library: scale from the data or from
// Min/Max, pixel/value conversion over the plot rectangle, label formats and the axis painting
// with ticks, labels, gridlines and titles.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	public class ValueFormat
	{
		public AxisFormat Format { get; set; }
		public string CustomFormat { get; set; }
		public int Decimals { get; set; } = -1;
		internal CultureInfo Culture;

		/// <summary>Date formats read the value as an OLE Automation date.</summary>
		public string FormatNumber(double value)
		{
			IFormatProvider culture = Culture ?? CultureInfo.CurrentCulture;
			switch( Format )
			{
				case AxisFormat.Date: case AxisFormat.LongDate: case AxisFormat.Time: case AxisFormat.DateTime:
					string pattern = !string.IsNullOrEmpty(CustomFormat) ? CustomFormat
						: Format == AxisFormat.Date ? "d" : Format == AxisFormat.LongDate ? "D" : Format == AxisFormat.Time ? "T" : "g";
					return DateTime.FromOADate(value).ToString(pattern, culture);
				case AxisFormat.Currency: return value.ToString(Decimals >= 0 ? "C" + Decimals : "C", culture);
				case AxisFormat.Scientific: return value.ToString("E", culture);
				case AxisFormat.Percentage: return value.ToString(Decimals >= 0 ? "P" + Decimals : "P", culture);
				default:
					if( !string.IsNullOrEmpty(CustomFormat) )
						return value.ToString(CustomFormat, culture);
					return Decimals >= 0 ? value.ToString("F" + Decimals, culture) : value.ToString("G", culture);
			}
		}
	}

	public class Axis : IAxisBase, IRequiresDisplayInfo, IPersistable
	{
		internal ChartDisplay Display;
		internal readonly bool IsY;
		private double m_min, m_max;
		private bool m_minSet, m_maxSet;
		private int m_viewStart;

		public int InitState;
		public bool Attached;
		public LabelList LabelsList;
		public LabelList KeyLabelsList;

		public Axis(bool isY)
		{
			IsY = isY;
			Visible = true;
			Grid = new Line();
			LabelsFormat = new ValueFormat();
			Title = new Title();
			ScrollStep = 1;
		}

		public bool Visible { get; set; }
		public bool Gridlines { get; set; }
		public Line Grid { get; private set; }
		public Color TextColor { get; set; }
		public Title Title { get; set; }
		/// <summary>Pixels per unit of the scale, kept for the caller; this stand-in always fits the scale to the plot area, as 0 asks.</summary>
		public double PixPerUnit { get; set; }
		public ValueFormat LabelsFormat { get; private set; }
		public bool Notify { get; set; }
		public AxisPosition Position { get; set; }
		public short LabelAngle { get; set; }
		public Font Font { get; set; }
		public double ScrollStep { get; set; }
		public Font LabelFont { get { return Font ?? ( Display != null ? Display.Owner.Font : ChartHelpers.DefaultFont() ); } }

		public LabelList Label { get { if( LabelsList == null ) LabelsList = new LabelList(Display); return LabelsList; } }
		public LabelList KeyLabel { get { if( KeyLabelsList == null ) KeyLabelsList = new LabelList(Display); return KeyLabelsList; } }

		/// <summary>Without a set Min, Y starts at zero or the lowest value below it, and X at
		/// the first X value (or point 0).</summary>
		public double Min
		{
			get { if( m_minSet ) return m_min; double min, max; DataRange(out min, out max); return min; }
			set { m_min = value; m_minSet = true; Changed(); }
		}

		public double Max
		{
			get { if( m_maxSet ) return m_max; double min, max; DataRange(out min, out max); return max; }
			set { m_max = value; m_maxSet = true; Changed(); }
		}

		private void Changed()
		{
			if( Display != null )
				Display.SetProp((SetPropFlag)48);
		}

		private void DataRange(out double min, out double max)
		{
			min = double.MaxValue; max = double.MinValue;
			ChartData data = Display != null ? Display.Owner.ActiveData : null;
			if( data != null )
			{
				bool useX = !IsY && data.XValuesInfo.HasData;
				for( int i = 0; i < data.NumSeries; i++ )
				{
					if( IsY && Display.Owner.GetAxisFor(null, i) != this )
						continue;
					for( int j = 0; j < data.NumPoints; j++ )
					{
						double v = IsY ? data.ValuesObj.Cells[i, j] : useX ? data.XValuesObj.Cells[i, j] : j;
						if( ChartData.IsHidden(v) )
							continue;
						min = Math.Min(min, v); max = Math.Max(max, v);
					}
				}
			}
			if( min > max ) { min = 0; max = IsY ? 100 : Math.Max(0, ( data != null ? data.NumPoints : 1 ) - 1); }
			if( IsY ) min = Math.Min(min, 0);
			if( max <= min ) max = min + 1;
		}

		public void GetScrollView(out double min, out double max)
		{
			min = Min; max = Max;
		}

		private Rectangle Plot { get { return Display != null ? (Rectangle)Display.m_rcChart : Rectangle.Empty; } }

		/// <summary>Y grows upwards from the bottom of the plot rectangle, X rightwards from its left.</summary>
		public double PixelToValue(int pixel)
		{
			Rectangle rc = Plot;
			double min = Min, max = Max;
			if( IsY )
				return rc.Height <= 0 ? min : min + ( rc.Bottom - pixel ) * ( max - min ) / rc.Height;
			return rc.Width <= 0 ? min : min + ( pixel - rc.Left ) * ( max - min ) / rc.Width;
		}

		public int ValueToPixel(double value)
		{
			Rectangle rc = Plot;
			double min = Min, max = Max;
			double f = max == min ? 0 : ( value - min ) / ( max - min );
			if( IsY )
				return rc.Bottom - (int)Math.Round(f * rc.Height);
			return rc.Left + (int)Math.Round(f * rc.Width);
		}

		public int ViewStart { get { return m_viewStart; } }

		public int ScrollMax
		{
			get { return Display == null ? 0 : Math.Max(0, Display.Owner.ActiveData.NumPoints - Math.Max(1, Display.m_nNumMark)); }
		}

		/// <summary>Clamped to 0..ScrollMax; the X axis moves the chart's first visible point.</summary>
		public void SetViewStart(int start)
		{
			start = Math.Max(0, Math.Min(start, ScrollMax));
			if( start == m_viewStart )
				return;
			m_viewStart = start;
			if( Display != null )
			{
				if( !IsY )
					Display.m_nScrollPos = start;
				Display.Owner.OnUserScroll(new AxisEventArgs(this));
				Display.SetProp((SetPropFlag)48);
			}
		}

		public ValueFormat GetValueFormat(bool forData)
		{
			LabelsFormat.Culture = Display != null ? Display.Owner.Culture : null;
			return LabelsFormat;
		}

		public void ClearLabels()
		{
			if( LabelsList != null ) LabelsList.Clear();
			if( KeyLabelsList != null ) KeyLabelsList.Clear();
		}

		public void ResetScale()
		{
			m_minSet = m_maxSet = false;
		}

		public void ZoomOff()
		{
			m_viewStart = 0;
			if( Display != null && !IsY )
				Display.m_nScrollPos = 0;
		}

		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info) { Display = (ChartDisplay)info; }

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			ps.Serialize("Min", ref m_min, 0.0);
			ps.Serialize("MinSet", ref m_minSet, false);
			ps.Serialize("Max", ref m_max, 0.0);
			ps.Serialize("MaxSet", ref m_maxSet, false);
			bool b = Gridlines; ps.Serialize("Gridlines", ref b, false); Gridlines = b;
			b = Notify; ps.Serialize("Notify", ref b, false); Notify = b;
			b = Visible; ps.Serialize("Visible", ref b, true); Visible = b;
			Color c = TextColor; ps.Serialize("TextColor", ref c, Color.Empty); TextColor = c;
			string s = Title.Text; ps.Serialize("Title", ref s, (string)null); Title.Text = s;
			s = LabelsFormat.CustomFormat; ps.Serialize("CustomFormat", ref s, (string)null); LabelsFormat.CustomFormat = s;
			LabelsFormat.Format = (AxisFormat)ps.Serialize("Format", LabelsFormat.Format, AxisFormat.None);
			((IPersistable)Grid).Serialize(save, ps);
		}

		/// <summary>Tick values: about one per 50 pixels, on a 1-2-5 step; categorical X axes tick
		/// every point that fits.</summary>
		internal double[] GetTicks(int length)
		{
			double min = Min, max = Max;
			int count = Math.Max(2, length / 50);
			double raw = ( max - min ) / count;
			double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double step = raw / mag < 1.5 ? mag : raw / mag < 3.5 ? 2 * mag : raw / mag < 7.5 ? 5 * mag : 10 * mag;
			ArrayList ticks = new ArrayList();
			for( double v = Math.Ceiling(min / step) * step; v <= max + step * 1e-9; v += step )
				ticks.Add(v);
			return (double[])ticks.ToArray(typeof(double));
		}

		internal string GetLabel(double value, int point)
		{
			string text;
			if( point >= 0 && LabelsList != null && LabelsList[point] != null )
				text = LabelsList[point];
			else
				text = GetValueFormat(false).FormatNumber(value);
			if( Notify && Display != null )
			{
				AxisLabelEventArgs e = new AxisLabelEventArgs(this, value, text);
				Display.Owner.OnGetAxisLabel(e);
				text = e.Label;
			}
			return text;
		}

		internal void Paint(PaintContext paint, IGraphicsEx gx, Rectangle rc)
		{
			if( !Visible )
				return;
			Graphics g = gx.Graphics;
			Color text = Display.GetElementColor((ElementColor)8, TextColor);
			using( Pen axisPen = new Pen(text) )
			using( Pen gridPen = new Pen(Grid.Color.IsEmpty ? Color.LightGray : Grid.Color, Math.Max(1, Grid.Width)) )
			using( Brush brush = new SolidBrush(text) )
			{
				Font font = LabelFont;
				bool secondary = this != Display.Owner.AxisY && IsY;
				if( IsY )
				{
					int x = secondary ? rc.Right : rc.Left;
					g.DrawLine(axisPen, x, rc.Top, x, rc.Bottom);
					StringFormat format = new StringFormat();
					format.Alignment = secondary ? StringAlignment.Near : StringAlignment.Far;
					format.LineAlignment = StringAlignment.Center;
					foreach( double v in GetTicks(rc.Height) )
					{
						int y = ValueToPixel(v);
						if( Gridlines && !secondary )
							g.DrawLine(gridPen, rc.Left, y, rc.Right, y);
						g.DrawLine(axisPen, x - 3, y, x + 3, y);
						string label = GetLabel(v, -1);
						if( !string.IsNullOrEmpty(label) )
							gx.DrawString(label, font, brush, secondary ? x + 5 : x - 5, y, format);
					}
				}
				else
				{
					g.DrawLine(axisPen, rc.Left, rc.Bottom, rc.Right, rc.Bottom);
					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Center;
					ChartData data = Display.Owner.ActiveData;
					if( data.XValuesInfo.HasData )
					{
						foreach( double v in GetTicks(rc.Width) )
						{
							int x = ValueToPixel(v);
							if( Gridlines )
								g.DrawLine(gridPen, x, rc.Top, x, rc.Bottom);
							g.DrawLine(axisPen, x, rc.Bottom, x, rc.Bottom + 3);
							PaintLabel(gx, GetLabel(v, -1), font, brush, x, rc.Bottom + 4, format);
						}
					}
					else
					{
						int n = data.NumPoints, each = Math.Max(1, n * 60 / Math.Max(1, rc.Width));
						for( int j = 0; j < n; j += each )
						{
							int x = ValueToPixel(j);
							if( Gridlines )
								g.DrawLine(gridPen, x, rc.Top, x, rc.Bottom);
							PaintLabel(gx, GetLabel(j + 1, j), font, brush, x, rc.Bottom + 4, format);
						}
					}
				}
				if( !string.IsNullOrEmpty(Title.Text) )
				{
					Rectangle tr = IsY ? new Rectangle(secondary ? rc.Right + 40 : rc.Left - 60, rc.Top, 20, rc.Height)
						: new Rectangle(rc.Left, rc.Bottom + 2 * font.Height + 4, rc.Width, font.Height + 4);
					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Center;
					if( IsY ) format.FormatFlags = StringFormatFlags.DirectionVertical;
					gx.DrawString(Title.Text, Title.Font ?? font, brush, tr, format);
				}
			}
		}

		private void PaintLabel(IGraphicsEx gx, string label, Font font, Brush brush, int x, int y, StringFormat format)
		{
			if( string.IsNullOrEmpty(label) )
				return;
			if( LabelAngle == 0 )
			{
				gx.DrawString(label, font, brush, x, y, format);
				return;
			}
			Graphics g = gx.Graphics;
			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			g.TranslateTransform(x, y);
			g.RotateTransform(-LabelAngle);
			StringFormat far = new StringFormat();
			far.Alignment = StringAlignment.Far;
			g.DrawString(label, font, brush, 0, 0, far);
			g.Restore(state);
		}
	}

	/// <summary>Index 0 is the Y axis, 1 the secondary Y axis (made when first asked for), 2 the X axis.</summary>
	public class AxisCollection : IEnumerable, IDisposable, IPersistable, IRequiresDisplayInfo
	{
		private readonly Axis[] m_axes = new Axis[3];
		private ChartDisplay m_display;

		public AxisCollection(ChartDisplay display, Axis x, Axis y)
		{
			m_display = display;
			m_axes[0] = y;
			m_axes[2] = x;
			UpdateLinks();
		}

		public Axis this[int index] { get { return GetAxis(index); } }

		public Axis GetAxis(int index)
		{
			if( index == 1 && m_axes[1] == null )
			{
				m_axes[1] = new Axis(true);
				m_axes[1].Visible = false;
				UpdateLinks();
			}
			return m_axes[index];
		}

		public void UpdateLinks()
		{
			foreach( Axis axis in m_axes )
				if( axis != null )
					((IRequiresDisplayInfo)axis).SetDisplayInfo(m_display);
		}

		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info) { m_display = (ChartDisplay)info; UpdateLinks(); }

		public IEnumerator GetEnumerator() { return m_axes.GetEnumerator(); }

		public PaintFlags2 PaintAxes(PaintContext paint, IGraphicsEx gx, Rectangle[] rects, PaintFlags2 flags)
		{
			foreach( Axis axis in m_axes )
				if( axis != null && axis.Attached | axis.InitState != 0 | axis == m_axes[1] )
					axis.Paint(paint, gx, rects[0]);
			// Axes are drawn once, under the series, so no second pass is asked for.
			return (PaintFlags2)((int)flags & ~16384);
		}

		void IDisposable.Dispose()
		{
			foreach( Axis axis in m_axes )
				if( axis != null )
					axis.ClearLabels();
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			for( int i = 0; i < 3; i++ )
			{
				bool has = m_axes[i] != null;
				ps.Serialize("Axis" + i, ref has, i != 1);
				if( has )
				{
					if( m_axes[i] == null ) m_axes[i] = new Axis(i != 2);
					((IPersistable)m_axes[i]).Serialize(save, ps);
				}
			}
		}
	}
}
