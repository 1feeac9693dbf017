// Stand-in for the chart elements of the SysaVo ChartFX charting library: titles, constant
// lines and stripes, their collections, and their painting over the plot area.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	public class Title : IPersistable
	{
		public string Text { get; set; }
		public Font Font { get; set; }
		public Color TextColor { get; set; }
		public int LineGap { get; set; }
		public StringAlignment Alignment { get; set; } = StringAlignment.Center;
		public TitleFlag StateFlags;

		/// <summary>The text's size plus the line gap below it; an empty title takes no room.</summary>
		public Size Measure(IGraphicsEx gx, bool horizontal)
		{
			if( string.IsNullOrEmpty(Text) )
				return Size.Empty;
			Size size = gx.MeasureString(Text, Font ?? ChartHelpers.DefaultFont()).ToSize();
			size.Height += LineGap / 3;
			return horizontal ? size : new Size(size.Height, size.Width);
		}

		public void Draw(object display, IGraphicsEx gx, object target, ref Rectangle rect, bool horizontal)
		{
			if( string.IsNullOrEmpty(Text) )
				return;
			StringFormat format = new StringFormat();
			format.Alignment = Alignment;
			format.LineAlignment = StringAlignment.Center;
			if( !horizontal )
				format.FormatFlags = StringFormatFlags.DirectionVertical;
			using( Brush brush = new SolidBrush(TextColor.IsEmpty ? Color.Black : TextColor) )
				gx.DrawString(Text, Font ?? ChartHelpers.DefaultFont(), brush, rect, format);
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			string s = Text; ps.Serialize("Text", ref s, (string)null); Text = s;
			Color c = TextColor; ps.Serialize("TextColor", ref c, Color.Empty); TextColor = c;
			int gap = LineGap; ps.Serialize("LineGap", ref gap, 0); LineGap = gap;
			Font = (Font)ps.SerializeAsFont("Font", Font, ObjFlags.Default);
		}
	}

	/// <summary>A title docked on one side of the chart (top unless told otherwise).</summary>
	public class TitleDockable : Title
	{
		public DockArea Dock { get; set; } = DockArea.Top;
	}

	public class TitleCollection : CollectionBase, IDisposable, IPersistable, IRequiresDisplayInfo
	{
		internal ChartDisplay Display;

		public TitleDockable this[int index] { get { return (TitleDockable)List[index]; } }

		public int Add(TitleDockable title) { return List.Add(title); }

		public void AddRange(TitleDockable[] titles)
		{
			foreach( TitleDockable title in titles )
				List.Add(title);
			if( Display != null )
				Display.SetProp((SetPropFlag)4128);
		}

		/// <summary>The first title docked in the area; flag 4 asks for the main (first) one only.</summary>
		public Title FindTitle(DockArea area, TitleFlag flags)
		{
			foreach( TitleDockable title in List )
				if( title.Dock == area )
					return title;
			return null;
		}

		/// <summary>Room the titles of an area need, stacked.</summary>
		internal int Extent(IGraphicsEx gx, DockArea area)
		{
			int extent = 0;
			foreach( TitleDockable title in List )
				if( title.Dock == area )
				{
					Size size = title.Measure(gx, area == DockArea.Top || area == DockArea.Bottom);
					extent += area == DockArea.Top || area == DockArea.Bottom ? size.Height : size.Width;
				}
			return extent;
		}

		/// <summary>Titles stack outwards from the plot area into the margins the layout left.</summary>
		public void Paint(PaintContext paint, IGraphicsEx gx, Rectangle[] rects)
		{
			Rectangle control = (Rectangle)Display.m_rcControl;
			int top = control.Top + 2, bottom = control.Bottom - 2;
			foreach( TitleDockable title in List )
			{
				Size size = title.Measure(gx, true);
				if( size.IsEmpty || ( title.StateFlags & TitleFlag.Attached ) != 0 )
					continue;
				Rectangle rect;
				if( title.Dock == DockArea.Bottom )
				{
					bottom -= size.Height;
					rect = new Rectangle(control.Left, bottom, control.Width, size.Height);
				}
				else
				{
					rect = new Rectangle(control.Left, top, control.Width, size.Height);
					top += size.Height;
				}
				title.Draw(Display, gx, null, ref rect, true);
			}
		}

		void IDisposable.Dispose() { }
		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info) { Display = (ChartDisplay)info; }

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			int n = Count;
			ps.Serialize("Count", ref n, 0);
			for( int i = 0; i < n; i++ )
			{
				if( !save && i >= Count )
					List.Add(new TitleDockable());
				((IPersistable)this[i]).Serialize(save, ps);
			}
		}
	}

	/// <summary>A horizontal (Y axis) or vertical (X axis) line at a value.</summary>
	public class ConstantLine : Line
	{
		public double Value { get; set; }
		public string Text { get; set; }
		public Axis Axis { get; set; }
	}

	/// <summary>The items of an element collection; asking for one beyond the end adds items up to it.</summary>
	public abstract class ElementCollection<T> : IDisposable, IRequiresDisplayInfo, IEnumerable where T : new()
	{
		protected readonly List<T> m_items = new List<T>();
		internal ChartDisplay Display;

		public int Count { get { return m_items.Count; } }

		public T this[int index]
		{
			get
			{
				while( m_items.Count <= index )
					m_items.Add(new T());
				return m_items[index];
			}
		}

		/// <summary>OpenData(COD.ConstantLines or COD.Stripes, n) hands the last index, n - 1.</summary>
		public void DataReady(int last)
		{
			if( last >= 0 )
			{
				T item = this[last];
			}
			if( m_items.Count > last + 1 )
				m_items.RemoveRange(last + 1, m_items.Count - last - 1);
		}

		public void Clear() { m_items.Clear(); }
		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
		void IDisposable.Dispose() { }
		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info) { Display = (ChartDisplay)info; }
	}

	public class ConstantLineCollection : ElementCollection<ConstantLine>, IPersistable
	{
		/// <summary>Lines are drawn over the series (the second pass).</summary>
		public void Paint(PaintContext paint, IGraphicsEx gx, bool before)
		{
			if( before )
				return;
			Rectangle rc = (Rectangle)Display.m_rcChart;
			foreach( ConstantLine line in m_items )
			{
				Axis axis = line.Axis ?? Display.Owner.AxisY;
				using( Pen pen = new Pen(line.Color.IsEmpty ? Color.Red : line.Color, Math.Max(1, line.Width)) )
				{
					pen.DashStyle = line.DashStyle;
					int p = axis.ValueToPixel(line.Value);
					if( axis.IsY )
					{
						if( p >= rc.Top && p <= rc.Bottom )
							gx.Graphics.DrawLine(pen, rc.Left, p, rc.Right, p);
					}
					else if( p >= rc.Left && p <= rc.Right )
						gx.Graphics.DrawLine(pen, p, rc.Top, p, rc.Bottom);
				}
			}
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			int n = m_items.Count;
			ps.Serialize("Count", ref n, 0);
			for( int i = 0; i < n; i++ )
			{
				ConstantLine line = this[i];
				double v = line.Value; ps.Serialize("Value", ref v, 0.0); line.Value = v;
				((IPersistable)line).Serialize(save, ps);
			}
		}
	}

	/// <summary>A band between two values of an axis, filled under the series.</summary>
	public class Stripe
	{
		public double From { get; set; }
		public double To { get; set; }
		public Color Color { get; set; }
		public Axis Axis { get; set; }
	}

	public class StripeCollection : ElementCollection<Stripe>, IPersistable
	{
		public void Paint(PaintContext paint, IGraphicsEx gx)
		{
			Rectangle rc = (Rectangle)Display.m_rcChart;
			foreach( Stripe stripe in m_items )
			{
				Axis axis = stripe.Axis ?? Display.Owner.AxisY;
				int a = axis.ValueToPixel(stripe.From), b = axis.ValueToPixel(stripe.To);
				Rectangle band = axis.IsY ? Rectangle.FromLTRB(rc.Left, Math.Min(a, b), rc.Right, Math.Max(a, b))
					: Rectangle.FromLTRB(Math.Min(a, b), rc.Top, Math.Max(a, b), rc.Bottom);
				band.Intersect(rc);
				using( Brush brush = new SolidBrush(stripe.Color.IsEmpty ? Color.WhiteSmoke : stripe.Color) )
					gx.Graphics.FillRectangle(brush, band);
			}
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			int n = m_items.Count;
			ps.Serialize("Count", ref n, 0);
			for( int i = 0; i < n; i++ )
			{
				Stripe stripe = this[i];
				double v = stripe.From; ps.Serialize("From", ref v, 0.0); stripe.From = v;
				v = stripe.To; ps.Serialize("To", ref v, 0.0); stripe.To = v;
				Color c = stripe.Color; ps.Serialize("Color", ref c, Color.Empty); stripe.Color = c;
			}
		}
	}
}
