// Stand-in for the legend bars of the SysaVo ChartFX charting library built on 025's
// LegendBoxBase: the point and series legend boxes, the user legend box and the data editor bar.
using System;
using System.Drawing;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	/// <summary>The series legend (PointLegend false: one item per series, with its marker) or the
	/// point legend (one item per point, scrolling with the chart).</summary>
	public class LegendBox : LegendBoxBase
	{
		public bool PointLegend;
		internal LabelList Items;

		public LegendBox() : this(false) { }
		public LegendBox(bool pointLegend) { PointLegend = pointLegend; labels = LabelList.CreateEmpty(); secondaryLabels = LabelList.CreateEmpty(); }

		private Chart Owner { get { return displayInfo.Owner; } }

		protected override int ScrollPos { get { return PointLegend ? displayInfo.m_nScrollPos : 0; } }
		protected override string LabelMask { get { return PointLegend ? "Point {0}" : "Series {0}"; } }
		protected override bool DrawMarkers { get { return !PointLegend || Owner.MultipleColors; } }
		protected override bool Scrolls { get { return PointLegend; } }

		protected override PaintMarkBase BeginPaint(IGraphicsEx gx)
		{
			PaintContext paint = new PaintContext(Owner, false, true);
			paint.m_gx = gx;
			paint.m_px3D.BeginPaint(gx);
			return paint;
		}

		protected override void EndPaint(PaintMarkBase pms) { if( pms != null ) ((PaintContext)pms).Restore(); }

		/// <summary>Stacked series pile up from the bottom, so their legend lists them last first.</summary>
		protected override bool IsInverted(PaintMarkBase pms) { return !PointLegend && Owner.Stacked != Stacked.No; }

		protected override bool SkipLabel(PaintMarkBase pms, int item, string text)
		{
			return !PointLegend && !Owner.GetSeriesAttributes(pms, item, (MultiFlag)4194304).Visible;
		}

		protected override void SelectItem(PaintMarkBase pms, int item)
		{
			PaintContext paint = (PaintContext)pms;
			if( PointLegend ) paint.m_nCurVal = item; else paint.m_nCurSer = item;
		}

		protected override void DrawMarker(PaintMarkBase pms, int x, int y, int height)
		{
			PaintContext paint = (PaintContext)pms;
			Color color = PointLegend ? Owner.PaletteStore.GetPaletteColor(paint.m_nCurVal) : Owner.GetSeriesAttributes(pms, paint.m_nCurSer, 0).Color;
			int size = Math.Max(2, height / 4);
			PaintContext.DrawMarker(paint.m_gx.Graphics, MarkerShape.Rect, color, x, y, size);
		}

		protected override void InitLabelList()
		{
			LabelList list = Items ?? ( PointLegend ? Owner.Legend : Owner.SerLeg );
			labels = list.Count != 0 || Items != null ? list : ( PointLegend ? Owner.KeyLeg : Owner.SerKey );
			secondaryLabels = LabelList.CreateEmpty();
		}

		protected override int GetNumItems(out int visibleItems)
		{
			ChartData data = Owner.ActiveData;
			int n = Items != null ? Items.Count : PointLegend ? data.NumPoints : data.NumSeries;
			visibleItems = n;
			if( !PointLegend && Items == null )
				for( int i = 0; i < n; i++ )
					if( !Owner.GetSeriesAttributes(null, i, (MultiFlag)4194304).Visible )
						visibleItems--;
			return n;
		}
	}

	/// <summary>A legend of the caller's own items (Items), without markers.</summary>
	public class UserLegendBox : LegendBox
	{
		public UserLegendBox() { Items = new LabelList(); }
		protected override bool DrawMarkers { get { return false; } }
	}

	/// <summary>A bar that shows the chart's values as a table, one row per series.</summary>
	public class DataEditor : IBarClient, IDisposable, IRequiresDisplayInfo
	{
		private BarClientAdapter m_bar;
		private ChartDisplay m_display;

		public Docked Docked { get { return m_bar.Docked; } set { m_bar.Docked = value; } }
		public bool AutoSize { get { return m_bar.AutoSize; } set { m_bar.AutoSize = value; } }
		public int Width { get { return m_bar.Width; } set { m_bar.Width = value; } }
		public int Height { get { return m_bar.Height; } set { m_bar.Height = value; } }
		public bool Visible { get { return m_bar.Visible; } set { m_bar.Visible = value; } }
		public IBarImpl Bar { get { return m_bar; } }

		public int BarEvent(BarEvent code, object arg)
		{
			if( code == Base.BarEvent.Attach )
			{
				m_bar = (BarClientAdapter)arg;
				m_bar.Docked = Docked.Bottom;
			}
			else if( code == Base.BarEvent.BestSize )
			{
				BarBestSize best = (BarBestSize)arg;
				best.size = new Size(best.sizeAvail.Width, ( m_display.Owner.ActiveData.NumSeries + 1 ) * ( ChartHelpers.DefaultFont().Height + 2 ));
			}
			return 0;
		}

		public bool PaintClient(PaintBar bar, ref PaintInfo info)
		{
			Chart chart = m_display.Owner;
			ChartData data = chart.ActiveData;
			Font font = ChartHelpers.DefaultFont();
			int row = font.Height + 2, col = Math.Max(40, info.rClient.Width / Math.Max(1, data.NumPoints + 1));
			for( int s = 0; s < data.NumSeries; s++ )
			{
				int y = info.rClient.Top + ( s + 1 ) * row;
				info.gx.Graphics.DrawString(chart.SerLeg[s] ?? "Series " + ( s + 1 ), font, SystemBrushes.ControlText, info.rClient.Left, y);
				for( int j = 0; j < data.NumPoints && ( j + 2 ) * col <= info.rClient.Width; j++ )
					if( !ChartData.IsHidden(data.ValuesObj.Cells[s, j]) )
						info.gx.Graphics.DrawString(chart.GetAxisFor(null, s).GetValueFormat(true).FormatNumber(data.ValuesObj.Cells[s, j]), font, SystemBrushes.ControlText, info.rClient.Left + ( j + 1 ) * col, y);
			}
			return true;
		}

		public bool ShowToolTips() { return false; }
		public bool GetToolTipText(Point pt, ref string tip) { return false; }
		public object HitTest(bool clip, int x, int y, ref object info, ref HitType code) { code = HitType.Other; return this; }
		public void GetCompactDisplay(Docked dockPos, ref Rectangle rect, ref Size matchSize, ref Size size) { }
		public void Invalidate() { if( m_bar != null ) m_bar.Invalidate(); }
		public void Dispose() { }
		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info) { m_display = (ChartDisplay)info; }
	}
}
