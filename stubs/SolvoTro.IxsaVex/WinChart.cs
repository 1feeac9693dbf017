// Stand-in for the Windows Forms chart control of the SolvoTro.IxsaVex charting library
// (IxsaVexWinChart): the control hosts one Chart, keeps the chart's size equal to its own, paints it
// and passes mouse events on.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolvoTro.IxsaVex.Charting
{
	[ToolboxItem(true)]
	public class IxsaVexWinChart : UserControl
	{
		private Chart chart = new Chart();
		private bool autoSizeChartObjects = true;
		private ContextMenu alternateContextMenu;
		private Size lastSize;

		public IxsaVexWinChart()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			chart.ChartChangedEvent += new Chart.ChartChangedEventHandler(ChartChanged);
			lastSize = Size;
			chart.Size = Size;
			chart.AutoInvalidate = true;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Chart Chart { get { return chart; } }
		/// <summary>When on, a new control size scales the title, legend, grid and annotations with it.</summary>
		public bool AutoSizeChartObjects { get { return autoSizeChartObjects; } set { autoSizeChartObjects = value; } }
		/// <summary>A context menu shown instead of the chart's own.</summary>
		public ContextMenu AlternateContextMenu { get { return alternateContextMenu; } set { alternateContextMenu = value; ContextMenu = value; } }

		private void ChartChanged(object sender, ChartChangedEventArgs e)
		{
			if (e.Invalidate) { Invalidate(e.InvalidateRect); }
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (chart == null) { return; }
			if (autoSizeChartObjects && lastSize.Width > 0 && lastSize.Height > 0) { chart.ResizeAndRepositionChartObjects(lastSize, Size); }
			chart.Size = Size;
			lastSize = Size;
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			chart.Paint(e, true);
			base.OnPaint(e);
		}
		protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); chart.ctrlEvent_MouseDown(this, e); }
		protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); chart.ctrlEvent_MouseMove(this, e); }
		protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); chart.ctrlEvent_MouseUp(this, e); }
		protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); chart.ctrlEvent_MouseWheel(this, e); }
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			Point p = PointToClient(Control.MousePosition);
			chart.ctrlEvent_MouseHover(this, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
		}
	}
}
