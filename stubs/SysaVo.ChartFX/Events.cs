// Stand-in for the event arguments and handlers of the SysaVo ChartFX charting library that
// 025's Chart raises and the console's charts (046) handle.
using System;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	public delegate void WHEventHandler(object sender, WHEventArgs e);
	public delegate void AxisLabelEventHandler(object sender, AxisLabelEventArgs e);
	public delegate void PointLabelEventHandler(object sender, PointLabelEventArgs e);
	public delegate void PaintMarkerEventHandler(object sender, PaintMarkerEventArgs e);
	public delegate void ProcessUrlEventHandler(object sender, ProcessUrlEventArgs e);
	public delegate void MouseEventHandlerX(object sender, MouseEventArgsX e);
	public delegate void AxisEventHandler(object sender, AxisEventArgs e);
	public delegate void CommandUIEventHandler(object sender, CommandUIEventArgs e);
	public delegate void ChangedByUserEventHandler(object sender, ChangedByUserEventArgs e);
	public delegate void GetTipEventHandler(object sender, GetTipEventArgs e);
	public delegate void CommandEventHandler(object sender, CommandsEventArgs e);

	public class WHEventArgs : EventArgs
	{
		public WHEventArgs(Graphics graphics, int width, int height) { Graphics = graphics; Width = width; Height = height; }
		public Graphics Graphics { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public bool Handled { get; set; }
	}

	public class AxisLabelEventArgs : EventArgs
	{
		public AxisLabelEventArgs(Axis axis, double value, string label) { Axis = axis; Value = value; Label = label; }
		public Axis Axis { get; private set; }
		public double Value { get; private set; }
		public string Label { get; set; }
	}

	public class PointLabelEventArgs : EventArgs
	{
		public PointLabelEventArgs(int series, int point, string text) { Series = series; Point = point; Text = text; }
		public int Series { get; private set; }
		public int Point { get; private set; }
		public string Text { get; set; }
	}

	public class PaintMarkerEventArgs : EventArgs
	{
		public PaintMarkerEventArgs(Graphics graphics, int series, int point) { Graphics = graphics; Series = series; Point = point; }
		public Graphics Graphics { get; private set; }
		public int Series { get; private set; }
		public int Point { get; private set; }
		public bool Handled { get; set; }
	}

	public class ProcessUrlEventArgs : EventArgs
	{
		public ProcessUrlEventArgs(string url, string frame) { Url = url; Frame = frame; }
		public string Url { get; private set; }
		public string Frame { get; private set; }
	}

	public class MouseEventArgsX : MouseEventArgs
	{
		public MouseEventArgsX(MouseButtons button, int clicks, int x, int y, int delta, HitType hitType, int series, int point)
			: base(button, clicks, x, y, delta)
		{
			HitType = hitType; Series = series; Point = point;
		}
		public HitType HitType { get; private set; }
		public int Series { get; private set; }
		public int Point { get; private set; }
		public bool Handled { get; set; }
	}

	public class AxisEventArgs : EventArgs
	{
		public AxisEventArgs(Axis axis) { Axis = axis; }
		public Axis Axis { get; private set; }
	}

	public class CommandUIEventArgs : EventArgs
	{
		public CommandUIEventArgs(int command, object target) { Command = command; Target = target; }
		public int Command { get; private set; }
		public object Target { get; private set; }
		public bool Handled { get; set; }
	}

	public class ChangedByUserEventArgs : EventArgs
	{
		public ChangedByUserEventArgs(string property) { Property = property; }
		public string Property { get; private set; }
	}

	public class GetTipEventArgs : EventArgs
	{
		public GetTipEventArgs(string text) { Text = text; }
		public string Text { get; set; }
	}

	public class CommandsEventArgs : EventArgs
	{
		public int nID;
		public int nID2;
		public CommandsEventArgs(int id, int id2) { nID = id; nID2 = id2; }
	}

	/// <summary>A hit on a marker (HitType Point) or between markers.</summary>
	public class HitTestItem : IUIObject
	{
		public HitTestItem(HitType hitType, int series, int point) { HitType = hitType; Series = series; Point = point; }
		public HitType HitType { get; private set; }
		public int Series { get; private set; }
		public int Point { get; private set; }
	}

	/// <summary>A hit on an area of the chart other than a marker.</summary>
	public class HitArea : IUIObject
	{
		public HitArea(HitType hitType) { HitType = hitType; }
		public HitType HitType { get; private set; }
	}
}
