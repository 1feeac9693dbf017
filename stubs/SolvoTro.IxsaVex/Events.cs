// Stand-in for the event argument and event-switch types of the SolvoTro.IxsaVex charting library:
// chart and marker mouse events, chart-changed events and the axis values under the pointer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>The axis values at a point of the grid.</summary>
	public class EventAxisValues
	{
		public double XValue, YValue, RadValue, AngValue;
	}

	/// <summary>A mouse event on the chart: where it happened and which object it hit.</summary>
	public class ChartMouseEventArgs : EventArgs
	{
		public EventType EventType;
		public ButtonState ButtonState;
		public Point Point, GridPoint;
		public MouseButtons Button;
		public int Clicks, Delta;
		public object Sender;
		public Type SenderType;
		public EventAxisValues AxisValues = new EventAxisValues();

		public ChartMouseEventArgs() { }
		public ChartMouseEventArgs(EventType type, ButtonState buttonState, Point p, MouseButtons button, int clicks, int delta)
		{
			EventType = type; ButtonState = buttonState; Point = p; Button = button; Clicks = clicks; Delta = delta;
		}
	}

	/// <summary>A mouse event on a marker of a series.</summary>
	public class MarkerMouseEventArgs : ChartMouseEventArgs
	{
		public SeriesDrawing SeriesDrawing;
		public int DataPoint = -1;

		public MarkerMouseEventArgs() { }
		public MarkerMouseEventArgs(EventType type, ButtonState buttonState, Point p, MouseButtons button, int clicks, int delta)
			: base(type, buttonState, p, button, clicks, delta) { }
	}

	/// <summary>Tells the chart's host which area to repaint.</summary>
	public class ChartChangedEventArgs : EventArgs
	{
		public bool Invalidate;
		public Rectangle InvalidateRect;
	}

	/// <summary>Which chart and marker mouse events the chart raises.</summary>
	public class ChartEventWrapper
	{
		public bool EnableChartMouseClickEvent, EnableChartMouseHoverEvent, EnableChartMouseMoveEvent, EnableChartMouseWheelEvent;
		public bool EnableMarkerMouseClickEvent, EnableMarkerMouseHoverEvent, EnableMarkerMouseMoveEvent, EnableMarkerMouseWheelEvent;
	}

	/// <summary>The chart's OLE DB data source settings (named by the chart and the field editor only).</summary>
	public class OleDBConnect : PropertyObject
	{
	}
}
