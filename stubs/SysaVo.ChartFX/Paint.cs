// Stand-in for the layout and painting core of the SysaVo ChartFX charting library: the
// display state (ChartDisplay) that lays out the plot rectangle, the paint context that draws
// series, markers, frame and messages with System.Drawing, the Graphics wrapper, the palette,
// the 3D settings and the helper routines 025's Chart and LegendBoxBase call.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	public struct RECT
	{
		public int left, top, right, bottom;
		public int Width { get { return right - left; } }
		public int Height { get { return bottom - top; } }
		public void SetRect(int l, int t, int r, int b) { left = l; top = t; right = r; bottom = b; }
		public static explicit operator Rectangle(RECT r) { return Rectangle.FromLTRB(r.left, r.top, r.right, r.bottom); }
		public static explicit operator RECT(Rectangle r) { RECT x = new RECT(); x.SetRect(r.Left, r.Top, r.Right, r.Bottom); return x; }
	}

	public struct Point3D
	{
		public int x, y, z;
	}

	/// <summary>Projects chart points to the screen: depth shifts a point right and up by the
	/// 3D angles; a 2D chart has no depth and projects unchanged.</summary>
	public class Projector
	{
		private double m_dx, m_dy;
		public void Setup(bool is3D, int angleX, int angleY)
		{
			m_dx = is3D ? Math.Cos(angleY * Math.PI / 180) * 0.5 : 0;
			m_dy = is3D ? Math.Sin(angleX * Math.PI / 180) * 0.5 : 0;
		}
		public void BeginPaint(IGraphicsEx gx) { }
		public void EndPaint(IGraphicsEx gx) { }
		public Point Proyect(ref Point3D p)
		{
			return new Point(p.x + (int)( p.z * m_dx ), p.y - (int)( p.z * m_dy ));
		}
	}

	public class GraphicsEx : IGraphicsEx
	{
		private readonly Graphics m_graphics;
		public GraphicsEx(Graphics graphics) { m_graphics = graphics; }
		public Graphics Graphics { get { return m_graphics; } }
		public object CurrentObject { get; set; }
		public void DrawString(string text, Font font, Brush brush, Rectangle rect, StringFormat format) { m_graphics.DrawString(text, font, brush, rect, format); }
		public void DrawString(string text, Font font, Brush brush, float x, float y, StringFormat format) { m_graphics.DrawString(text, font, brush, x, y, format); }
		public SizeF MeasureString(string text, Font font) { return m_graphics.MeasureString(text, font); }
		public int GetFontHeight(Font font) { return (int)Math.Ceiling(font.GetHeight(m_graphics)); }
		public void Dispose() { if( m_graphics != null ) m_graphics.Dispose(); }
	}

	/// <summary>Draws text aligned in a rectangle, from DT alignment flags.</summary>
	public class DrawText : IDisposable
	{
		private readonly Brush m_brush;
		private readonly StringFormat m_format = new StringFormat();
		public DrawText(Color color, StringAlignment horizontal, StringAlignment vertical)
		{
			m_brush = new SolidBrush(color);
			m_format.Alignment = horizontal;
			m_format.LineAlignment = vertical;
		}
		public static DrawText FromDT(Color color, DT dt)
		{
			return new DrawText(color, ( dt & DT.Right ) != 0 ? StringAlignment.Far : ( dt & DT.Center ) != 0 ? StringAlignment.Center : StringAlignment.Near,
				( dt & DT.VCenter ) != 0 ? StringAlignment.Center : ( dt & DT.Bottom ) != 0 ? StringAlignment.Far : StringAlignment.Near);
		}
		public void DrawString(IGraphicsEx gx, Font font, string text, ref Rectangle rect) { gx.DrawString(text, font, m_brush, rect, m_format); }
		public void Dispose() { m_brush.Dispose(); m_format.Dispose(); }
	}

	/// <summary>The chart as its tool bars see it.</summary>
	public class ChartLink
	{
		private readonly Chart m_chart;
		internal ChartLink(Chart chart) { m_chart = chart; }
		public bool ContextMenus { get { return m_chart.ContextMenus; } }
		public CommandBar Commands { get { return m_chart.Commands; } }
		public CultureInfo Culture { get { return m_chart.Culture; } }
		public CultureInfo FormatCulture { get { return m_chart.Culture; } }
		public GlobalAttributes Settings { get { return m_chart.GlobalSettings; } }
		public ChartData Data { get { return m_chart.ActiveData; } }
		public Font LabelFont { get { return m_chart.PointFont; } }
		public bool HasChartTypeEx(ChartTypeEx flag) { return m_chart.HasTypeEx(flag); }
		/// <summary>Brings layout and scales up to date before a bar measures itself.</summary>
		public void EnterReader(IGraphicsEx gx, bool print) { Rectangle r = Rectangle.Empty; EnterReader(gx, print, ref r); }
		public void EnterReader(IGraphicsEx gx, bool print, ref Rectangle rect)
		{
			Rectangle r = rect.IsEmpty ? m_chart.ChartSurface.ClientRectangle : rect;
			m_chart.ChartState.Layout(gx, print, r);
		}
	}

	public class ChartObjectBase
	{
		internal static ResourceSet DefaultResourceSet;
	}
}

namespace SysaVo.ChartFX
{
	/// <summary>Layout and scale state of one chart: the control and plot rectangles, the visible
	/// points, and the element colors.</summary>
	public class ChartDisplay : IDisplayInfo
	{
		internal readonly Chart Owner;
		public readonly ChartLink Chart;
		public RECT m_rcControl, m_rcChart;
		public bool m_bPrint, m_bHorizontal;
		public int m_nLogX, m_nLogY;
		public int m_dwTypeProp;
		public int m_nScrollPos, m_nNumMark;
		public int m_iXsig = 1, m_xyDist, m_x3DSig = 1, m_zDist, m_zSig = 1;
		public PaintBar m_wPaint;
		public SetPropFlag PendingFlags;

		public ChartDisplay(Chart chart)
		{
			Owner = chart;
			Chart = new ChartLink(chart);
		}

		public Color GetElementColor(ElementColor item, Color current)
		{
			return ((IFrameAmbient)Owner).GetElementColor(item, current);
		}

		public void SetProp(SetPropFlag flags) { Owner.OnSetProp(flags); }

		/// <summary>Screen pixels to printer units; on screen (no printer DPI) they are the same.</summary>
		public int XScrToPrn(int value)
		{
			return m_nLogX == 0 ? value : value * m_nLogX / 96;
		}

		public Rectangle[] GetPlotRects() { return new Rectangle[] { (Rectangle)m_rcChart }; }

		/// <summary>Plot rectangle: the control less the gaps, the titles and room for the axis labels.
		/// Galleries without axes (pie, doughnut, pyramid) clear type bit 4096.</summary>
		public void Layout(IGraphicsEx gx, bool print, Rectangle rect)
		{
			m_bPrint = print;
			m_rcControl = (RECT)rect;
			Gallery gallery = Owner.Gallery;
			bool axes = gallery != Gallery.Pie && gallery != Gallery.Doughnut && gallery != Gallery.Pyramid;
			m_dwTypeProp = ( axes ? 4096 : 0 ) | ( Owner.ActiveData.XValuesInfo.HasData ? 1024 : 0 );
			PendingFlags = 0;

			Font font = Owner.Font;
			int h = font.Height;
			int top = h / 2, bottom = h + 8, left = 8, right = 12;
			if( Owner.TitleStore != null && gx != null && gx.Graphics != null )
			{
				top += Owner.TitleStore.Extent(gx, DockArea.Top);
				bottom += Owner.TitleStore.Extent(gx, DockArea.Bottom);
			}
			if( axes )
			{
				left += h * 5;
				if( !string.IsNullOrEmpty(Owner.AxisX.Title.Text) ) bottom += h + 4;
				if( !string.IsNullOrEmpty(Owner.AxisY.Title.Text) ) left += h + 4;
				if( Owner.AxisList.GetAxis(1).Visible ) right += h * 5;
			}
			Rectangle chart = Rectangle.FromLTRB(rect.Left + left + Owner.LeftGap, rect.Top + top + Owner.TopGap,
				rect.Right - right - Owner.RightGap, rect.Bottom - bottom - Owner.BottomGap);
			m_rcChart = (RECT)chart;
			int points = Owner.ActiveData.NumPoints;
			m_nNumMark = Math.Max(0, points - m_nScrollPos);
			m_xyDist = points > 1 ? chart.Width / ( points - 1 ) : chart.Width;
			m_zDist = Owner.Chart3D ? Owner.View3DDepth / 2 : 0;
		}

		/// <summary>Lays out and paints the chart into rect.</summary>
		public void Render(IGraphicsEx gx, bool print, ref Rectangle rect, int flags)
		{
			Layout(gx, print, rect);
			if( gx != null && gx.Graphics != null )
				((IFrameClient)Owner).PaintClient(PaintBar.Normal | PaintBar.Background, gx, ref rect);
		}

		public void RestoreState()
		{
			m_nScrollPos = 0;
			PendingFlags = (SetPropFlag)15;
		}

		/// <summary>Resource key (in CfxStrings) of the message shown instead of the chart.</summary>
		internal string GetStatusMessage(ValueFlags state, out string arg)
		{
			arg = null;
			if( state == (ValueFlags)67108864 )
				return "NoData";
			arg = Owner.LicenseName;
			return "NotLicensed";
		}

		public void ShowHorzLimit(PaintMarkBase paint, IGraphicsEx gx, Pen pen, int y, bool full)
		{
			gx.Graphics.DrawLine(pen, m_rcChart.left, y, m_rcChart.right, y);
		}

		public void ShowVertLimit(PaintMarkBase paint, IGraphicsEx gx, Pen pen, int x, bool full)
		{
			gx.Graphics.DrawLine(pen, x, m_rcChart.top, x, m_rcChart.bottom);
		}

		/// <summary>The license name, large and faint, across the plot area.</summary>
		public void DrawWatermark(IGraphicsEx gx, float angle)
		{
			string text = Owner.LicenseName;
			if( string.IsNullOrEmpty(text) )
				return;
			using( Font font = new Font(FontFamily.GenericSansSerif, 18f, FontStyle.Bold) )
			using( Brush brush = new SolidBrush(Color.FromArgb(64, Color.Gray)) )
			{
				StringFormat format = new StringFormat();
				format.Alignment = format.LineAlignment = StringAlignment.Center;
				gx.DrawString(text, font, brush, (Rectangle)m_rcChart, format);
			}
		}

		/// <summary>Fills a tip mask: %s series name, %l point label, %v value, %x X value, %n point number.</summary>
		public string GetInfoString(PaintMarkBase paint, string mask, HitType hit, int series, int point, GetInfoStringFlag flags, object extra)
		{
			ChartData data = Owner.ActiveData;
			if( string.IsNullOrEmpty(mask) )
				mask = hit == HitType.Point ? "%s %l: %v" : "%s";
			string name = Owner.SerLeg[series] ?? "Series " + ( series + 1 );
			string label = point >= 0 ? Owner.Legend[point] ?? ( point + 1 ).ToString(Owner.Culture) : "";
			string value = "", x = "";
			if( point >= 0 && series >= 0 && series < data.NumSeries && point < data.NumPoints )
			{
				value = Owner.GetAxisFor(null, series).GetValueFormat(true).FormatNumber(data.ValuesObj.Cells[series, point]);
				if( data.XValuesInfo.HasData )
					x = Owner.AxisX.GetValueFormat(true).FormatNumber(data.XValuesObj.Cells[series, point]);
			}
			return mask.Replace("%s", name).Replace("%l", label).Replace("%v", value).Replace("%x", x).Replace("%n", ( point + 1 ).ToString(Owner.Culture));
		}
	}

	public class PaintMarkBase
	{
		internal Chart Chart;
		internal MultiFlag Multi;
		public virtual bool IsMulti(MultiFlag flag) { return ((int)Multi & (int)flag) != 0; }
	}

	public class PaintContext : PaintMarkBase
	{
		public IGraphicsEx m_gx;
		public readonly Projector m_px3D = new Projector();
		public int m_nCurVal, m_nCurSer, m_xyIndex, m_nIndex, m_nCluster, m_nSide;
		public double m_dXValue;
		public bool m_b3DViewVal, m_bPaint = true;
		public Point3D m_p3DMarker;
		public CultureInfo m_cultureInfo;
		private readonly ChartDisplay m_display;
		private readonly bool m_measureOnly;

		public PaintContext(Chart chart, bool measureOnly, bool useSettings)
		{
			Chart = chart;
			m_display = chart.ChartState;
			m_measureOnly = measureOnly;
			Multi = chart.GlobalSettings.MultiFlags;
			m_cultureInfo = chart.Culture;
			m_b3DViewVal = chart.View3D;
			m_px3D.Setup(chart.Chart3D, chart.AngleX, chart.AngleY);
		}

		public bool IsType(ChartType flag) { return Chart.GlobalSettings.IsType(flag); }
		public bool IsTypeEx(ChartTypeEx flag) { return Chart.HasTypeEx(flag); }

		public bool BeginPaint(bool hasAxes)
		{
			m_nIndex = 0;
			return true;
		}

		public void EndPaint() { m_nCurSer = m_nCurVal = 0; }
		public void Restore() { m_gx = null; }
		public void BeginLoop() { m_nIndex = m_nCurVal - m_display.m_nScrollPos; }

		public void PaintBackground(IGraphicsEx gx, IAdornment back, bool chartShown, object options)
		{
			Rectangle rect = (Rectangle)m_display.m_rcControl;
			Color color = Chart.ResolvedBackColor;
			if( back != null )
				back.Paint(gx.Graphics, rect, color);
			else
				using( Brush brush = new SolidBrush(color.IsEmpty ? Color.White : color) )
					gx.Graphics.FillRectangle(brush, rect);
		}

		public void PaintMessage(IGraphicsEx gx, Font font, string message)
		{
			StringFormat format = new StringFormat();
			format.Alignment = format.LineAlignment = StringAlignment.Center;
			using( Brush brush = new SolidBrush(Color.Black) )
				gx.DrawString(message ?? "", font, brush, (Rectangle)m_display.m_rcControl, format);
		}

		/// <summary>Inside area filled with InsideColor before the series, frame line after them.</summary>
		public void PaintFrame(IGraphicsEx gx, AxesStyle style, bool before, IAdornment inside)
		{
			Rectangle rc = (Rectangle)m_display.m_rcChart;
			if( before )
			{
				Color color = Chart.InsideColor;
				if( inside != null )
					inside.Paint(gx.Graphics, rc, color);
				else if( !color.IsEmpty )
					using( Brush brush = new SolidBrush(color) )
						gx.Graphics.FillRectangle(brush, rc);
			}
			else if( ((int)style & 1) != 0 )
				using( Pen pen = new Pen(m_display.GetElementColor((ElementColor)8, Color.Empty)) )
					gx.Graphics.DrawRectangle(pen, rc);
		}

		/// <summary>3D walls: the plot rectangle and its copy pushed back by the depth, joined.</summary>
		public void PaintWalls3D(IGraphicsEx gx, AxesStyle style, int wallWidth)
		{
			Rectangle rc = (Rectangle)m_display.m_rcChart;
			Point3D back = new Point3D { x = rc.Left, y = rc.Top, z = m_display.m_zDist };
			Point p = m_px3D.Proyect(ref back);
			Rectangle wall = new Rectangle(p.X, p.Y, rc.Width, rc.Height);
			using( Brush brush = new SolidBrush(Chart.InsideColor.IsEmpty ? Color.WhiteSmoke : Chart.InsideColor) )
				gx.Graphics.FillRectangle(brush, wall);
			using( Pen pen = new Pen(Color.Gray, Math.Max(1, wallWidth / 2)) )
			{
				gx.Graphics.DrawRectangle(pen, wall);
				gx.Graphics.DrawLine(pen, rc.Left, rc.Bottom, wall.Left, wall.Bottom);
				gx.Graphics.DrawLine(pen, rc.Right, rc.Bottom, wall.Right, wall.Bottom);
			}
		}

		/// <summary>Position along the X direction of a point: its X value when the data has them,
		/// its index otherwise.</summary>
		public int GetMarkerPos(int index, int series, int point, out double xValue)
		{
			ChartData data = Chart.ActiveData;
			xValue = data.XValuesInfo.HasData ? data.XValuesObj.Cells[series, point] : point;
			return Chart.AxisX.ValueToPixel(xValue);
		}

		public Pen CreatePen(Line line, ElementColor element)
		{
			Pen pen = new Pen(m_display.GetElementColor(element, line != null ? line.Color : Color.Empty), line != null ? Math.Max(1, line.Width) : 1);
			if( line != null )
				pen.DashStyle = line.DashStyle;
			return pen;
		}

		/// <summary>Screen position of the current point's marker into m_p3DMarker; the out values
		/// tell whether it lies left/right (-1/1) or below/above (-1/1) the plot area.</summary>
		public void ComputeMarker(out int outX, out int outY)
		{
			ChartData data = Chart.ActiveData;
			double x;
			int px = GetMarkerPos(m_nIndex, m_nCurSer, m_nCurVal, out x);
			int py = Chart.GetAxisFor(this, m_nCurSer).ValueToPixel(data.ValuesObj.Cells[m_nCurSer, m_nCurVal]);
			Rectangle rc = (Rectangle)m_display.m_rcChart;
			outX = px < rc.Left ? -1 : px > rc.Right ? 1 : 0;
			outY = py > rc.Bottom ? -1 : py < rc.Top ? 1 : 0;
			m_p3DMarker.x = px; m_p3DMarker.y = py; m_p3DMarker.z = m_nCluster * m_display.m_zDist;
		}

		/// <summary>Lines, areas and curves are drawn in the first pass; bars, scatter markers and
		/// the line markers in the second. Hidden values break a line.</summary>
		public void PaintSeries(IGraphicsEx gx, bool is3D, bool first)
		{
			ChartData data = Chart.ActiveData;
			Rectangle rc = (Rectangle)m_display.m_rcChart;
			Graphics g = gx.Graphics;
			GraphicsState state = g.Save();
			g.SetClip(Rectangle.Inflate(rc, 4, 4));
			int visible = 0;
			for( int s = 0; s < data.NumSeries; s++ )
				if( Chart.GetSeriesAttributes(this, s, (MultiFlag)4194304).Visible ) visible++;
			int slot = 0;
			for( int s = 0; s < data.NumSeries; s++ )
			{
				SeriesAttributes attr = Chart.GetSeriesAttributes(this, s, (MultiFlag)( -1 ));
				if( !attr.Visible )
					continue;
				m_nCurSer = s;
				Gallery gallery = attr.Gallery;
				Axis axis = Chart.GetAxisFor(this, s);
				Color color = attr.Color;
				bool lineLike = gallery == Gallery.Lines || gallery == Gallery.Curve || gallery == Gallery.Step || gallery == Gallery.Area;
				if( first && lineLike )
					PaintLine(g, data, s, axis, color, attr, gallery);
				if( !first )
				{
					if( gallery == Gallery.Bar )
						PaintBars(g, data, s, axis, color, slot, Math.Max(1, visible), rc);
					else if( attr.MarkerShape != MarkerShape.None && ( gallery == Gallery.Scatter || lineLike ) )
						PaintMarkerSet(g, data, s, axis, color, attr);
				}
				slot++;
			}
			g.Restore(state);
		}

		private void PaintLine(Graphics g, ChartData data, int s, Axis axis, Color color, SeriesAttributes attr, Gallery gallery)
		{
			using( Pen pen = new Pen(color, Math.Max(1, attr.LineWidth)) )
			{
				pen.DashStyle = attr.LineStyle;
				System.Collections.Generic.List<Point> run = new System.Collections.Generic.List<Point>();
				for( int j = m_display.m_nScrollPos; j <= data.NumPoints; j++ )
				{
					double v = j < data.NumPoints ? data.ValuesObj.Cells[s, j] : Chart.Hidden;
					if( ChartData.IsHidden(v) )
					{
						if( run.Count > 1 )
						{
							if( gallery == Gallery.Area )
							{
								int baseY = axis.ValueToPixel(Math.Max(axis.Min, 0));
								run.Add(new Point(run[run.Count - 1].X, baseY));
								run.Add(new Point(run[0].X, baseY));
								using( Brush brush = new SolidBrush(Color.FromArgb(160, color)) )
									g.FillPolygon(brush, run.ToArray());
							}
							else if( gallery == Gallery.Curve )
								g.DrawCurve(pen, run.ToArray());
							else
								g.DrawLines(pen, run.ToArray());
						}
						run.Clear();
						continue;
					}
					double x;
					Point p = new Point(GetMarkerPos(j, s, j, out x), axis.ValueToPixel(v));
					if( gallery == Gallery.Step && run.Count > 0 )
						run.Add(new Point(p.X, run[run.Count - 1].Y));
					run.Add(p);
				}
			}
		}

		private void PaintBars(Graphics g, ChartData data, int s, Axis axis, Color color, int slot, int slots, Rectangle rc)
		{
			int width = Math.Max(2, ( rc.Width / Math.Max(1, data.NumPoints) ) * 2 / 3 / slots);
			int zero = axis.ValueToPixel(Math.Max(axis.Min, Math.Min(0, axis.Max)));
			using( Brush brush = new SolidBrush(color) )
				for( int j = m_display.m_nScrollPos; j < data.NumPoints; j++ )
				{
					double v = data.ValuesObj.Cells[s, j], x;
					if( ChartData.IsHidden(v) )
						continue;
					int px = GetMarkerPos(j, s, j, out x) - width * slots / 2 + slot * width;
					int py = axis.ValueToPixel(v);
					g.FillRectangle(brush, px, Math.Min(py, zero), width, Math.Abs(zero - py));
				}
		}

		private void PaintMarkerSet(Graphics g, ChartData data, int s, Axis axis, Color color, SeriesAttributes attr)
		{
			int size = Math.Max(1, (int)attr.MarkerSize);
			int step = Math.Max(1, (int)attr.MarkerStep);
			for( int j = m_display.m_nScrollPos; j < data.NumPoints; j += step )
			{
				double v = data.ValuesObj.Cells[s, j], x;
				if( ChartData.IsHidden(v) )
					continue;
				PointAttributes point = Chart.PointStore != null ? Chart.PointStore[s, j] : null;
				Color c = point != null ? point.Color : color;
				int px = GetMarkerPos(j, s, j, out x), py = axis.ValueToPixel(v);
				PaintMarkerEventArgs e = new PaintMarkerEventArgs(g, s, j);
				Chart.OnPrePaintMarker(e);
				if( !e.Handled )
					DrawMarker(g, point != null ? point.MarkerShape : attr.MarkerShape, c, px, py, size);
				Chart.OnPaintMarker(e);
			}
		}

		internal static void DrawMarker(Graphics g, MarkerShape shape, Color color, int x, int y, int size)
		{
			Rectangle r = new Rectangle(x - size, y - size, size * 2, size * 2);
			using( Brush brush = new SolidBrush(color) )
			using( Pen pen = new Pen(color) )
				switch( shape )
				{
					case MarkerShape.None: break;
					case MarkerShape.Circle: case MarkerShape.Marble: g.FillEllipse(brush, r); break;
					case MarkerShape.Triangle: g.FillPolygon(brush, new Point[] { new Point(x, r.Top), new Point(r.Right, r.Bottom), new Point(r.Left, r.Bottom) }); break;
					case MarkerShape.InvertedTriangle: g.FillPolygon(brush, new Point[] { new Point(r.Left, r.Top), new Point(r.Right, r.Top), new Point(x, r.Bottom) }); break;
					case MarkerShape.Diamond: g.FillPolygon(brush, new Point[] { new Point(x, r.Top), new Point(r.Right, y), new Point(x, r.Bottom), new Point(r.Left, y) }); break;
					case MarkerShape.HorizontalLine: g.DrawLine(pen, r.Left, y, r.Right, y); break;
					case MarkerShape.VerticalLine: g.DrawLine(pen, x, r.Top, x, r.Bottom); break;
					case MarkerShape.Cross: g.DrawLine(pen, r.Left, y, r.Right, y); g.DrawLine(pen, x, r.Top, x, r.Bottom); break;
					case MarkerShape.X: g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom); g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top); break;
					default: g.FillRectangle(brush, r); break;
				}
		}

		/// <summary>Point labels (the values) over the markers when PointLabels is on.</summary>
		public void PaintMarkers(IGraphicsEx gx)
		{
			if( !Chart.PointLabels )
				return;
			ChartData data = Chart.ActiveData;
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Far;
			using( Brush brush = new SolidBrush(Chart.PointLabelColor.IsEmpty ? Color.Black : Chart.PointLabelColor) )
				for( int s = 0; s < data.NumSeries; s++ )
					for( int j = m_display.m_nScrollPos; j < data.NumPoints; j++ )
					{
						double v = data.ValuesObj.Cells[s, j], x;
						if( ChartData.IsHidden(v) )
							continue;
						Axis axis = Chart.GetAxisFor(this, s);
						PointLabelEventArgs e = new PointLabelEventArgs(s, j, axis.GetValueFormat(true).FormatNumber(v));
						Chart.OnGetPointLabel(e);
						gx.DrawString(e.Text, Chart.PointLabelFont, brush, GetMarkerPos(j, s, j, out x) + Chart.PointLabelOffset.X, axis.ValueToPixel(v) - 3 + Chart.PointLabelOffset.Y, format);
					}
		}

		/// <summary>Charts without axes: a pie of the first series, with the labels beside it.</summary>
		public void PaintLegend(IGraphicsEx gx, LabelList labels)
		{
			ChartData data = Chart.ActiveData;
			Rectangle rc = (Rectangle)m_display.m_rcChart;
			int d = Math.Min(rc.Width, rc.Height);
			Rectangle pie = new Rectangle(rc.Left + ( rc.Width - d ) / 2, rc.Top + ( rc.Height - d ) / 2, d, d);
			double total = 0;
			for( int j = 0; j < data.NumPoints; j++ )
				if( !ChartData.IsHidden(data.ValuesObj.Cells[0, j]) ) total += Math.Abs(data.ValuesObj.Cells[0, j]);
			if( total <= 0 || d <= 0 )
				return;
			float angle = 0;
			for( int j = 0; j < data.NumPoints; j++ )
			{
				double v = data.ValuesObj.Cells[0, j];
				if( ChartData.IsHidden(v) )
					continue;
				float sweep = (float)( Math.Abs(v) / total * 360 );
				using( Brush brush = new SolidBrush(Chart.PaletteStore.GetPaletteColor(j)) )
					gx.Graphics.FillPie(brush, pie, angle, sweep);
				angle += sweep;
			}
		}
	}

	/// <summary>3D settings; Show3D follows the chart's type bit 256.</summary>
	public class Settings3D : I3DX, IPersistable
	{
		public bool Show3D { get; set; }
		public bool Show3DView { get; set; }
		public Shadow Shadow { get; set; } = (Shadow)1;
		public int Perspective { get; set; }
		public int AngleX { get; set; } = 30;
		public int AngleY { get; set; } = 30;
		void IDisposable.Dispose() { }

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			bool b = Show3DView; ps.Serialize("View3D", ref b, false); Show3DView = b;
			int i = AngleX; ps.Serialize("AngleX", ref i, 30); AngleX = i;
			i = AngleY; ps.Serialize("AngleY", ref i, 30); AngleY = i;
			i = Perspective; ps.Serialize("Perspective", ref i, 0); Perspective = i;
		}
	}

	/// <summary>A named palette: series colors and the colors of chart elements left unset.
	/// "Default.Windows" takes the elements from the system colors.</summary>
	public class ChartPalette : IPersistable
	{
		private static readonly Color[] Series = { Color.FromArgb(0, 0, 255), Color.FromArgb(0, 128, 0), Color.FromArgb(255, 0, 0),
			Color.FromArgb(255, 165, 0), Color.FromArgb(128, 0, 128), Color.FromArgb(0, 128, 128), Color.FromArgb(128, 128, 0),
			Color.FromArgb(255, 0, 255), Color.FromArgb(0, 255, 255), Color.FromArgb(128, 0, 0), Color.FromArgb(0, 0, 128), Color.FromArgb(128, 128, 128) };

		public string Name;
		public Color[] Colors;

		public ChartPalette() : this("Default.Windows") { }
		public ChartPalette(string name) { Name = name ?? "Default.Windows"; Colors = (Color[])Series.Clone(); }

		public Color GetPaletteColor(int index) { return Colors[( index % Colors.Length + Colors.Length ) % Colors.Length]; }

		public Color GetElementColor(ElementColor item, Color current)
		{
			if( !current.IsEmpty )
				return current;
			bool system = Name.EndsWith(".Windows", StringComparison.OrdinalIgnoreCase);
			switch( item )
			{
				case ElementColor.Back: return system ? SystemColors.Window : Color.White;
				case ElementColor.Inside: return Color.Empty;
				case ElementColor.LegendBack: return Color.Empty;
				case ElementColor.Grid: return Color.LightGray;
				default: return system ? SystemColors.WindowText : Color.Black;
			}
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			ps.Serialize("Name", ref Name, "Default.Windows");
			int n = Colors.Length;
			ps.Serialize("Count", ref n, Series.Length);
			if( !save ) Colors = new Color[n];
			for( int i = 0; i < n; i++ )
				ps.Serialize("Color", ref Colors[i], Color.Empty);
		}
	}

	public static class ChartHelpers
	{
		private static Font s_defaultFont;

		public static Font GetDefaultFont() { return new Font("Microsoft Sans Serif", 8.25f); }
		public static Font DefaultFont() { if( s_defaultFont == null ) s_defaultFont = GetDefaultFont(); return s_defaultFont; }

		/// <summary>Disposes the font when this library owns it (owned true), and clears the reference.</summary>
		public static void ReleaseFont(ref Font font, bool owned)
		{
			if( font != null && owned && font != s_defaultFont )
				font.Dispose();
			font = null;
		}

		public static void CleanupFont(ref Font font, bool owned) { ReleaseFont(ref font, owned); }

		public static void DeleteImage(Image image) { }

		public static IGraphicsEx CreateGraphicsEx(Control control) { return new GraphicsEx(control.CreateGraphics()); }

		public static void DrawImage(IGraphicsEx gx, ref Rectangle rect, Image image, ImageMode mode, Color back, float alpha)
		{
			Graphics g = gx.Graphics;
			switch( mode )
			{
				case ImageMode.Tile:
					using( TextureBrush brush = new TextureBrush(image) )
						g.FillRectangle(brush, rect);
					break;
				case ImageMode.Center:
					g.DrawImage(image, rect.Left + ( rect.Width - image.Width ) / 2, rect.Top + ( rect.Height - image.Height ) / 2, image.Width, image.Height);
					break;
				default:
					g.DrawImage(image, rect);
					break;
			}
		}

		public static void PaintBackground(ref PaintInfo info, ref Rectangle rect, IAdornment adornment, Color back)
		{
			if( adornment != null )
				adornment.Paint(info.gx.Graphics, rect, back);
			else
				using( Brush brush = new SolidBrush(back.IsEmpty ? SystemColors.Window : back) )
					info.gx.Graphics.FillRectangle(brush, rect);
		}

		public static void SetDisplay(object target, ChartDisplay display)
		{
			IRequiresDisplayInfo requires = target as IRequiresDisplayInfo;
			if( requires != null )
				requires.SetDisplayInfo(display);
		}

		public static void SetSmoothing(IGraphicsEx gx, SmoothFlags flags)
		{
			if( gx.Graphics == null )
				return;
			gx.Graphics.SmoothingMode = ( flags & ( SmoothFlags.Border | SmoothFlags.Fill ) ) != 0 ? SmoothingMode.AntiAlias : SmoothingMode.None;
			gx.Graphics.TextRenderingHint = ( flags & SmoothFlags.Text ) != 0 ? System.Drawing.Text.TextRenderingHint.AntiAlias : System.Drawing.Text.TextRenderingHint.SystemDefault;
		}

		public static void ResetImageAttributes(IGraphicsEx gx, SmoothFlags flags) { if( gx != null ) SetSmoothing(gx, flags); }

		public static void Swap(ref int a, ref int b) { int t = a; a = b; b = t; }

		public static bool IsRTL(CultureInfo culture) { return culture != null && culture.TextInfo.IsRightToLeft; }

		/// <summary>One style bit as a named boolean; set tells the bit's value when the bit means "on".</summary>
		public static uint SerializeFlag(IPersistBase ps, string name, uint value, uint bit, bool def, bool set)
		{
			bool on = ( ( value & bit ) != 0 ) == set;
			ps.Serialize(name, ref on, def);
			return ( on == set ) ? value | bit : value & ~bit;
		}

		public static void SerializeCulture(IPersistBase ps, bool save, ref CultureInfo culture)
		{
			string name = culture != null ? culture.Name : null;
			ps.Serialize("Culture", ref name, (string)null);
			if( !save )
				culture = name == null ? null : CultureInfo.GetCultureInfo(name);
		}

		public static void SetClipboardHandle(Control owner, int format, IntPtr handle)
		{
			Clipboard.SetDataObject(new DataObject(DataFormats.EnhancedMetafile, new Metafile(handle, true)), true);
		}

		public static Font ShowFontDlg(Font font)
		{
			using( FontDialog dialog = new FontDialog() )
			{
				dialog.Font = font;
				return dialog.ShowDialog() == DialogResult.OK ? dialog.Font : font;
			}
		}

		/// <summary>Context menu of a bar: its font command, raised through handler.</summary>
		public static void ShowContextMenu(ChartLink chart, IBarImpl bar, Point pt, Rectangle rect, CommandEventHandler handler)
		{
			Control control = bar.Control as Control;
			if( control == null )
				return;
			ContextMenu menu = new ContextMenu();
			menu.MenuItems.Add(new MenuItem("Font...", delegate { handler(chart, new CommandsEventArgs((int)CommandID.FONT_DLG, 0)); }));
			menu.Show(control, pt);
		}

		public static void OnMenuSelect(IBarImpl bar, int item) { bar.RecalcFrameLayout(false); }
	}
}
