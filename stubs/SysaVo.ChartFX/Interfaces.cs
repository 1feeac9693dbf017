// Stand-in for the interfaces of the SysaVo ChartFX charting library (frame, bars, adornments,
// data, persistence) that 025's Chart and LegendBoxBase implement or call, with the members
// they use.
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	public interface IAdornment : IDisposable
	{
		IAdornmentHost Host { get; set; }
		int Flags { get; }
		void Paint(Graphics g, Rectangle rect, Color back);
		/// <summary>Width of the border the adornment draws inside the rectangle.</summary>
		int Width { get; }
	}

	public interface IAdornmentHost
	{
		bool GetElementInfo(IGraphicsEx gx, AdornmentElement element, ref Size size);
		void DrawElement(IGraphicsEx gx, AdornmentElement element, ref Rectangle rect);
		void PaintBackground(ref PaintInfo info, ref Rectangle rect, ToolBorder border);
		void OnAdornmentDirty(bool relayout, bool full);
		void RecalcLayout(bool relayout);
		IFrameAmbient FrameAmbient { get; }
	}

	public interface IFrameAmbient
	{
		Color GetElementColor(ElementColor item, Color current);
	}

	public interface IGalleryType
	{
		int GetNumSeries(int gallery);
		object GetAttr(int index, GalleryAttribute attribute, int value, PaintMarkBase paint);
	}

	public interface IGalleryTypeEx : IGalleryType
	{
	}

	public interface ILabelList
	{
		int Count { get; }
		string this[int index] { get; set; }
	}

	public interface IAxisBase
	{
		double Min { get; set; }
		double Max { get; set; }
	}

	public interface IData
	{
		int NumSeries { get; }
		int NumPoints { get; }
	}

	public interface IDataArray
	{
		double this[int series, int point] { get; set; }
	}

	public interface ILicense
	{
		string Name { get; }
		string LicenseKey { get; }
	}
}

namespace SysaVo.ChartFX.Base
{
	public interface IGraphicsEx : IDisposable
	{
		Graphics Graphics { get; }
		object CurrentObject { get; set; }
		void DrawString(string text, Font font, Brush brush, Rectangle rect, StringFormat format);
		void DrawString(string text, Font font, Brush brush, float x, float y, StringFormat format);
		SizeF MeasureString(string text, Font font);
		int GetFontHeight(Font font);
	}

	public interface IDisplayInfo
	{
		Color GetElementColor(ElementColor item, Color current);
	}

	public interface IProvidesDisplayInfo
	{
		IDisplayInfo GetDisplayInfo(object obj);
	}

	public interface IRequiresDisplayInfo
	{
		void SetDisplayInfo(IDisplayInfo info);
	}

	public interface IPersistable
	{
		void Serialize(bool save, IPersistBase ps);
	}

	public interface IUIObjPaint
	{
		void GetPaintLocation(out object control, out Rectangle rect);
	}

	public interface IUIObject
	{
		HitType HitType { get; }
	}

	public interface IHitTest
	{
		object HitTest(int x, int y, ref object extra);
	}

	public interface IMouseListener
	{
		void OnMouseDown(MouseEventArgsX e);
		void OnMouseUp(MouseEventArgsX e);
		void OnMouseMove(MouseEventArgsX e);
	}

	public interface IChartData
	{
		IData Data { get; }
		IData RawData { get; }
		bool DualData { get; set; }
		ILabelList GetLegendList(bool primary);
		ILabelList GetSerLegList(bool primary);
		IAxisBase GetAxis(int i);
	}

	public interface IBar
	{
		BarFlags Flags { get; set; }
		object Frame { get; }
	}

	public interface IBarImpl
	{
		bool DrawingArea { get; set; }
		bool Compact { get; set; }
		ToolBorder ToolBorder { get; set; }
		int ExternalGap { get; set; }
		Rectangle PaintRectangle { get; }
		Rectangle DisplayRectangle { get; }
		object Control { get; }
		object TitleCollection { get; }
		Graphics CreateGraphics();
		void RecalcFrameLayout(bool relayout);
	}

	public interface IBarClient
	{
		Docked Docked { get; set; }
		bool AutoSize { get; set; }
		int Width { get; set; }
		int Height { get; set; }
		bool Visible { get; set; }
		IBarImpl Bar { get; }
		int BarEvent(BarEvent code, object arg);
		bool PaintClient(PaintBar bar, ref PaintInfo info);
		bool ShowToolTips();
		bool GetToolTipText(Point pt, ref string tip);
		object HitTest(bool clip, int x, int y, ref object info, ref HitType code);
		void GetCompactDisplay(Docked dockPos, ref Rectangle rect, ref Size matchSize, ref Size size);
		void Invalidate();
	}

	public interface IFrameClient
	{
		void LayoutClient(BarLayoutEventArgs args, LayoutClientState code);
		IBar CreateKnownBar(int type);
		void GetAdornmentInfo(ref AdornmentInfo info);
		IDisplayInfo DisplayInfo { get; }
		void PaintClient(PaintBar bar, IGraphicsEx gx, ref Rectangle rect);
		void Invalidate();
	}

	public interface IContainerX
	{
		Graphics CreateGraphics();
		void Invalidate(Rectangle rect);
		object Window { get; }
		void NavigateToUrl(string url, string target, bool post);
		Font DefaultFont();
		Color[] GetPaletteColors();
		void SolveAttach(AttachOperation operation, ref int x, ref int y, ref double xValue, ref double yValue);
		void AddBar(IBarClient client, bool visible);
		void RemoveBar(IBarClient client);
		int GetSpecialCommand(SpecialCommand command);
		ContainerFlags Flags { get; }
		IPersistBase CreateBinaryReader(Stream stream);
		IPersistBase CreateBinaryWriter(Stream stream);
		ILicense License { get; }
	}

	public interface ICommandBar
	{
		void Init(ResourceSet resources, int a, int b, int c, int d);
	}

	public interface I3DX : IDisposable
	{
		bool Show3D { get; set; }
		bool Show3DView { get; set; }
		Shadow Shadow { get; set; }
		int Perspective { get; set; }
		int AngleX { get; set; }
		int AngleY { get; set; }
	}

	public struct PaintInfo
	{
		public IGraphicsEx gx;
		public Rectangle rClient;
		public Rectangle rMain;
	}

	public struct AdornmentInfo
	{
		public Color clrBack;
		public IAdornment adornmentBack;
		public Color clrExternal;
		public IAdornmentHost host;
		public ToolBorder toolBorder;
	}

	public class BarLayoutEventArgs : EventArgs
	{
		public Rectangle m_rect;
		public IGraphicsEx m_gx;
		public PaintBar m_flags;
	}

	public class BarBestSize
	{
		public IGraphicsEx gx;
		public Size sizeAvail;
		public Size size;
		public bool bPrint;
		public Docked nDockPos;
		public Docked nCurrDockPos;
	}
}
