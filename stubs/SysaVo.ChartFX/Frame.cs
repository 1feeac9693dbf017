// Stand-in for the frame side of the SysaVo ChartFX charting library: the dockable frame that
// lays out the chart surface and the docked bars (legend boxes, tool bar, data editor), the
// surface control that paints and forwards the mouse, the border adornments, the commands,
// the printer settings and the extension list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	public abstract class AdornmentBase : IAdornment, IPersistable
	{
		public IAdornmentHost Host { get; set; }
		public virtual int Flags { get { return 16; } }
		public virtual int Width { get { return 0; } }
		public abstract void Paint(Graphics g, Rectangle rect, Color back);
		public void Dispose() { Host = null; }
		public virtual void Serialize(bool save, IPersistBase ps) { }
	}

	/// <summary>A docked bar: the frame's slot for one bar client.</summary>
	public class BarClientAdapter : IBarImpl, IBar, IBarClient
	{
		internal readonly IBarClient Client;
		internal DockableFrame Owner;
		internal Rectangle Bounds;
		private Docked m_docked = Docked.Right;
		private int m_width = 120, m_height = 60;
		private bool m_visible = true, m_autoSize = true;

		public BarClientAdapter(IBarClient client) { Client = client; }

		public bool DrawingArea { get; set; }
		public bool Compact { get; set; }
		public ToolBorder ToolBorder { get; set; }
		public int ExternalGap { get; set; }
		public Rectangle PaintRectangle { get { return Bounds; } }
		public Rectangle DisplayRectangle { get { return Bounds; } }
		public object Control { get { return Owner != null ? Owner.Chart.ChartSurface : null; } }
		public object TitleCollection { get; } = new TitleCollection();
		public Graphics CreateGraphics() { return Owner.Chart.CreateGraphics(); }
		public void RecalcFrameLayout(bool relayout) { if( Owner != null ) Owner.Chart.RelayoutAndInvalidate(relayout); }
		public BarFlags Flags { get; set; }
		public object Frame { get { return Owner; } }

		public Docked Docked { get { return m_docked; } set { m_docked = value; RecalcFrameLayout(true); } }
		public bool AutoSize { get { return m_autoSize; } set { m_autoSize = value; } }
		public int Width { get { return m_width; } set { m_width = value; m_autoSize = false; RecalcFrameLayout(true); } }
		public int Height { get { return m_height; } set { m_height = value; m_autoSize = false; RecalcFrameLayout(true); } }
		public bool Visible { get { return m_visible; } set { m_visible = value; RecalcFrameLayout(true); } }
		public IBarImpl Bar { get { return this; } }
		public int BarEvent(BarEvent code, object arg) { return Client.BarEvent(code, arg); }
		public bool PaintClient(PaintBar bar, ref PaintInfo info) { return Client.PaintClient(bar, ref info); }
		public bool ShowToolTips() { return Client.ShowToolTips(); }
		public bool GetToolTipText(Point pt, ref string tip) { return Client.GetToolTipText(pt, ref tip); }
		public object HitTest(bool clip, int x, int y, ref object info, ref HitType code) { return Client.HitTest(clip, x, y, ref info, ref code); }
		public void GetCompactDisplay(Docked dockPos, ref Rectangle rect, ref Size matchSize, ref Size size) { Client.GetCompactDisplay(dockPos, ref rect, ref matchSize, ref size); }
		public void Invalidate() { if( Owner != null ) Owner.Chart.Invalidate(true); }

		/// <summary>Room the bar takes along its docked side: its own size, or the best size it asks for.</summary>
		internal Size Measure(IGraphicsEx gx, Size available)
		{
			if( !m_autoSize )
				return new Size(m_width, m_height);
			BarBestSize best = new BarBestSize();
			best.gx = gx; best.sizeAvail = available; best.nDockPos = m_docked; best.nCurrDockPos = m_docked;
			Client.BarEvent(Base.BarEvent.BestSize, best);
			return best.size.IsEmpty ? new Size(m_width, m_height) : best.size;
		}
	}

	/// <summary>The tool bar and menu bar: the chart's commands drawn as a row of captions.</summary>
	public class ToolBar : IBarClient, IDisposable
	{
		private BarClientAdapter m_bar;
		public CommandBar Commands;
		public ToolBar(CommandBar commands) { Commands = commands; }
		public Docked Docked { get { return m_bar.Docked; } set { m_bar.Docked = value; } }
		public bool AutoSize { get { return m_bar.AutoSize; } set { m_bar.AutoSize = value; } }
		public int Width { get { return m_bar.Width; } set { m_bar.Width = value; } }
		public int Height { get { return m_bar.Height; } set { m_bar.Height = value; } }
		public bool Visible { get { return m_bar.Visible; } set { m_bar.Visible = value; } }
		public IBarImpl Bar { get { return m_bar; } }
		public int BarEvent(BarEvent code, object arg)
		{
			if( code == Base.BarEvent.Attach ) { m_bar = (BarClientAdapter)arg; m_bar.Docked = Docked.Top; m_bar.AutoSize = false; m_bar.Height = 24; }
			return 0;
		}
		public bool PaintClient(PaintBar bar, ref PaintInfo info)
		{
			int x = info.rClient.Left + 4;
			Font font = ChartHelpers.DefaultFont();
			foreach( string caption in Commands.Captions )
			{
				info.gx.Graphics.DrawString(caption, font, SystemBrushes.ControlText, x, info.rClient.Top + 4);
				x += (int)info.gx.MeasureString(caption, font).Width + 8;
			}
			return true;
		}
		public bool ShowToolTips() { return false; }
		public bool GetToolTipText(Point pt, ref string tip) { return false; }
		public object HitTest(bool clip, int x, int y, ref object info, ref HitType code) { code = HitType.Other; return this; }
		public void GetCompactDisplay(Docked dockPos, ref Rectangle rect, ref Size matchSize, ref Size size) { }
		public void Invalidate() { if( m_bar != null ) m_bar.Invalidate(); }
		public void Dispose() { }
	}

	public static class ToolBarManager
	{
		public static bool GetVisible(object bar)
		{
			IBarClient client = bar as IBarClient;
			return client != null && client.Bar != null && client.Visible;
		}

		/// <summary>Creates the bar for the type bit when missing, shows or hides it, and with
		/// setType records it in the chart's type mask.</summary>
		public static void SetVisible(Chart chart, bool visible, bool setType, object bar, ChartType which)
		{
			IBarClient client = bar as IBarClient;
			if( client == null )
			{
				if( !visible && setType )
				{
					chart.GlobalSettings.SetTypeFlag(which, false);
					return;
				}
				client = (IBarClient)CreateKnownBar(chart, which);
			}
			if( client.Bar == null )
				((IContainerX)chart).AddBar(client, visible);
			else
				client.Visible = visible;
			if( setType )
				chart.GlobalSettings.SetTypeFlag(which, visible);
			chart.RelayoutAndInvalidate(true);
		}

		public static IBar CreateKnownBar(Chart chart, ChartType which)
		{
			switch( (int)which )
			{
				case 1024: CreateCommands(chart, false); return Attach(chart, chart.ToolBarValue = new ToolBar(chart.CommandBarValue));
				case 4194304: CreateCommands(chart, false); return Attach(chart, chart.MenuBarValue = new ToolBar(chart.CommandBarValue));
				case 4096: return Attach(chart, chart.LegendBoxValue = new LegendBox(true));
				case 1073741824: return Attach(chart, chart.SerLegBoxValue = new LegendBox(false));
				case 16384: return Attach(chart, chart.UserLegendValue = new UserLegendBox());
				case 262144: return Attach(chart, chart.DataEditorValue = new DataEditor());
				default: throw new ArgumentOutOfRangeException("which");
			}
		}

		private static IBar Attach(Chart chart, IBarClient client)
		{
			ChartHelpers.SetDisplay(client, chart.ChartState);
			((IContainerX)chart).AddBar(client, false);
			return (IBar)client.Bar;
		}

		public static void AddBar(Chart chart, BarClientAdapter adapter, bool visible)
		{
			adapter.Owner = chart.DockFrame;
			adapter.Visible = visible;
			chart.DockFrame.Bars.Add(adapter);
			ChartHelpers.SetDisplay(adapter.Client, chart.ChartState);
			adapter.Client.BarEvent(BarEvent.Attach, adapter);
		}

		public static void CreateCommands(Chart chart, bool loaded)
		{
			if( chart.CommandBarValue == null )
				chart.CommandBarValue = new CommandBar(chart);
			if( !loaded )
				((ICommandBar)chart.CommandBarValue).Init(chart.GetResourceSetFor("Tools.Commands", null), -1, -1, -1, -1);
		}

		public static void SerializeBox(Chart chart, IPersistBase ps, bool save, string name, object box, ChartType which)
		{
			bool visible = GetVisible(box);
			ps.Serialize(name, ref visible, false);
			if( !save && visible != GetVisible(box) )
				SetVisible(chart, visible, true, box, which);
			IPersistable persist = box as IPersistable;
			if( persist == null && !save && visible )
				persist = GetBox(chart, which) as IPersistable;
			if( persist != null && visible )
				persist.Serialize(save, ps);
		}

		private static object GetBox(Chart chart, ChartType which)
		{
			switch( (int)which )
			{
				case 4096: return chart.LegendBoxValue;
				case 1073741824: return chart.SerLegBoxValue;
				case 16384: return chart.UserLegendValue;
				default: return chart.DataEditorValue;
			}
		}
	}

	/// <summary>Personalized settings are the chart saved under its PersonalizedName in the user's
	/// application data.</summary>
	public class FrameHost
	{
		internal SetPropFlag Changes;

		public void NotifyChange(SetPropFlag flags) { Changes |= flags; }
		public void Release() { Changes = 0; }

		public static void SavePersonalized(Chart chart, bool onClose)
		{
			string name = chart.PersonalizedName ?? chart.Name;
			if( string.IsNullOrEmpty(name) )
				return;
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ChartFX");
			Directory.CreateDirectory(dir);
			using( Stream s = File.Create(Path.Combine(dir, name + ".cfx")) )
				chart.Export(FileFormat.BinaryTemplate, s);
		}
	}
}

namespace SysaVo.ChartFX
{
	public class DefaultBorder : AdornmentBase
	{
		private Color m_color;
		public DefaultBorder(BorderType type) { Type = type; }
		public DefaultBorder(BorderType type, Color color) { Type = type; m_color = color; }
		public BorderType Type { get; set; }
		public Color Color { get { return m_color; } set { m_color = value; } }
		public bool InternalOpposite { get; set; }
		public bool ShouldSerializeColor() { return !m_color.IsEmpty; }
		public override int Width { get { return Type == BorderType.None ? 0 : Type == BorderType.BlackLine3D || Type == BorderType.Raised || Type == BorderType.Sunken ? 2 : 1; } }

		/// <summary>Fills with the back color, then draws the border type inside the rectangle.</summary>
		public override void Paint(Graphics g, Rectangle rect, Color back)
		{
			using( Brush brush = new SolidBrush(back.IsEmpty ? SystemColors.Window : back) )
				g.FillRectangle(brush, rect);
			Rectangle r = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			switch( Type )
			{
				case BorderType.None: break;
				case BorderType.Raised: ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Raised); break;
				case BorderType.Sunken: ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Sunken); break;
				case BorderType.BlackLine3D:
					using( Pen dark = new Pen(Color.Black) )
					using( Pen light = new Pen(m_color.IsEmpty ? SystemColors.ControlLight : m_color) )
					{
						g.DrawRectangle(dark, r);
						g.DrawLine(light, r.Left + 1, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
						g.DrawLine(light, r.Right - 1, r.Top + 1, r.Right - 1, r.Bottom - 1);
					}
					break;
				default:
					using( Pen pen = new Pen(m_color.IsEmpty ? SystemColors.ControlDark : m_color) )
						g.DrawRectangle(pen, r);
					break;
			}
		}

		public override void Serialize(bool save, IPersistBase ps)
		{
			Type = (BorderType)ps.Serialize("Type", Type, BorderType.Default);
			ps.Serialize("Color", ref m_color, Color.Empty);
		}
	}

	/// <summary>The chart's frame: a border adornment around the chart surface and the docked bars.</summary>
	public class DockableFrame : IPersistable
	{
		internal readonly Chart Chart;
		internal readonly List<BarClientAdapter> Bars = new List<BarClientAdapter>();
		public IAdornment Adornment;
		public IAdornment BackAdornment;
		public int IgnoreLayout;
		public LayoutFlags LayoutState;
		public object PaintOptions;
		private Rectangle m_client;

		public DockableFrame(Chart chart) { Chart = chart; }

		public IAdornment CurrentAdornment { get { return Adornment; } }
		public IAdornment CurrentBackAdornment { get { return BackAdornment; } }

		public void AttachTitle(Title title) { title.StateFlags |= TitleFlag.Attached; }

		/// <summary>Places the bars along their sides inside the border, and the chart surface in
		/// what is left.</summary>
		public void RecalcLayout(object gx, LayoutFlag flags)
		{
			if( IgnoreLayout > 0 || Chart.ChartSurface == null )
				return;
			Rectangle rect = Chart.ClientRectangle;
			int border = Adornment != null ? Adornment.Width : 0;
			rect.Inflate(-border, -border);
			using( Graphics g = Chart.CreateGraphics() )
			{
				IGraphicsEx gex = new GraphicsEx(g);
				foreach( BarClientAdapter bar in Bars )
				{
					if( !bar.Visible )
						continue;
					Size size = bar.Measure(gex, rect.Size);
					switch( bar.Docked & ~Docked.Floating )
					{
						case Docked.Top: bar.Bounds = new Rectangle(rect.Left, rect.Top, rect.Width, size.Height); rect.Y += size.Height; rect.Height -= size.Height; break;
						case Docked.Bottom: bar.Bounds = new Rectangle(rect.Left, rect.Bottom - size.Height, rect.Width, size.Height); rect.Height -= size.Height; break;
						case Docked.Left: bar.Bounds = new Rectangle(rect.Left, rect.Top, size.Width, rect.Height); rect.X += size.Width; rect.Width -= size.Width; break;
						default: bar.Bounds = new Rectangle(rect.Right - size.Width, rect.Top, size.Width, rect.Height); rect.Width -= size.Width; break;
					}
				}
			}
			m_client = rect;
			BarLayoutEventArgs args = new BarLayoutEventArgs();
			args.m_rect = rect;
			((IFrameClient)Chart).LayoutClient(args, (LayoutClientState)1);
		}

		/// <summary>Paints the border and the bars; the chart surface paints itself.</summary>
		public void PaintFrame(Graphics g, ref Rectangle rect)
		{
			AdornmentInfo info = new AdornmentInfo();
			((IFrameClient)Chart).GetAdornmentInfo(ref info);
			if( Adornment != null )
				Adornment.Paint(g, rect, info.clrBack);
			else
				using( Brush brush = new SolidBrush(info.clrBack.IsEmpty ? SystemColors.Window : info.clrBack) )
					g.FillRectangle(brush, rect);
			IGraphicsEx gx = new GraphicsEx(g);
			foreach( BarClientAdapter bar in Bars )
				if( bar.Visible && !bar.Bounds.IsEmpty )
				{
					PaintInfo paint = new PaintInfo();
					paint.gx = gx; paint.rClient = bar.Bounds; paint.rMain = m_client;
					bar.PaintClient(PaintBar.Normal, ref paint);
				}
		}

		/// <summary>Paints the whole chart (frame, bars and chart) into a Graphics other than the screen.</summary>
		public void PaintTo(IGraphicsEx gx, ref Rectangle rect, PaintBar flags)
		{
			Rectangle whole = rect;
			PaintFrame(gx.Graphics, ref whole);
			int border = Adornment != null ? Adornment.Width : 0;
			Rectangle inner = Rectangle.Inflate(rect, -border, -border);
			inner.Offset(m_client.Left - border - Chart.ClientRectangle.Left, 0);
			Rectangle chart = new Rectangle(rect.Left + m_client.Left, rect.Top + m_client.Top, m_client.Width > 0 ? m_client.Width : inner.Width, m_client.Height > 0 ? m_client.Height : inner.Height);
			GraphicsStateSave(gx, chart, ( flags & PaintBar.Print ) != 0);
		}

		private void GraphicsStateSave(IGraphicsEx gx, Rectangle chart, bool print)
		{
			System.Drawing.Drawing2D.GraphicsState state = gx.Graphics.Save();
			gx.Graphics.TranslateTransform(chart.Left, chart.Top);
			Rectangle local = new Rectangle(0, 0, chart.Width, chart.Height);
			Chart.ChartState.Render(gx, print, ref local, 0);
			gx.Graphics.Restore(state);
		}

		public Bitmap GetBitmap(Size size)
		{
			Bitmap bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			using( Graphics g = Graphics.FromImage(bitmap) )
			{
				Rectangle rect = new Rectangle(Point.Empty, size);
				PaintTo(new GraphicsEx(g), ref rect, 0);
			}
			return bitmap;
		}

		public void DrawToImage(Image image, Size size)
		{
			using( Graphics g = Graphics.FromImage(image) )
			{
				Rectangle rect = new Rectangle(Point.Empty, size);
				PaintTo(new GraphicsEx(g), ref rect, 0);
			}
		}

		public void PostAdd(BarClientAdapter adapter) { RecalcLayout(null, LayoutFlag.Full); }

		public void RemoveBar(IBarImpl bar)
		{
			Bars.Remove((BarClientAdapter)bar);
			RecalcLayout(null, LayoutFlag.Full);
		}

		public void SendBarEvent(BarEvent code, object arg)
		{
			foreach( BarClientAdapter bar in Bars.ToArray() )
				bar.BarEvent(code, arg);
		}

		public void SetVisible(bool visible) { if( visible ) RecalcLayout(null, LayoutFlag.None); }

		public void ReleaseTips() { }

		/// <summary>Drops every bar and the surface from the chart's controls.</summary>
		public void ClearFrame(bool disposing, ChartSurface surface)
		{
			Bars.Clear();
			Chart.Controls.Remove(surface);
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			Adornment = (IAdornment)ps.Serialize("Border", Adornment, "DefaultBorder", ObjFlags.Adornment);
		}
	}

	/// <summary>The child control the chart draws on; it forwards the mouse to the chart with the
	/// hit point.</summary>
	public class ChartSurface : Control, IHitTest
	{
		private readonly Chart m_chart;

		public ChartSurface(Chart chart)
		{
			m_chart = chart;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public void UpdateSurface(bool attributes) { Invalidate(); }
		public void SetControlStyle(ControlStyles style, bool value) { SetStyle(style, value); }
		public void OnStateLoaded() { Invalidate(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			IGraphicsEx gx = new GraphicsEx(e.Graphics);
			m_chart.RenderClient(gx, false);
		}

		/// <summary>A marker within its size plus 3 pixels is a Point hit; elsewhere in the plot
		/// area Between, outside it Background.</summary>
		public IUIObject WndHitTest(int x, int y, ref object extra)
		{
			ChartDisplay display = m_chart.ChartState;
			Rectangle rc = (Rectangle)display.m_rcChart;
			if( !rc.Contains(x, y) )
				return new HitArea(HitType.Background);
			ChartData data = m_chart.ActiveData;
			for( int s = 0; s < data.NumSeries; s++ )
			{
				SeriesAttributes attr = m_chart.GetSeriesAttributesAt(s, (MultiFlag)4194304);
				if( !attr.Visible )
					continue;
				Axis axis = m_chart.GetAxisFor(null, s);
				for( int j = display.m_nScrollPos; j < data.NumPoints; j++ )
				{
					double v = data.ValuesObj.Cells[s, j];
					if( ChartData.IsHidden(v) )
						continue;
					double xv = data.XValuesInfo.HasData ? data.XValuesObj.Cells[s, j] : j;
					int px = m_chart.AxisX.ValueToPixel(xv), py = axis.ValueToPixel(v);
					int r = m_chart.GetSeriesAttributesAt(s, 0).MarkerSize + 3;
					if( Math.Abs(px - x) <= r && Math.Abs(py - y) <= r )
						return new HitTestItem(HitType.Point, s, j);
				}
			}
			return new HitArea(HitType.Between);
		}

		object IHitTest.HitTest(int x, int y, ref object extra) { return WndHitTest(x, y, ref extra); }

		private MouseEventArgsX Translate(MouseEventArgs e)
		{
			object extra = null;
			IUIObject hit = WndHitTest(e.X, e.Y, ref extra);
			HitTestItem item = hit as HitTestItem;
			return new MouseEventArgsX(e.Button, e.Clicks, e.X, e.Y, e.Delta, hit.HitType, item != null ? item.Series : -1, item != null ? item.Point : -1);
		}

		protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); ((IMouseListener)m_chart).OnMouseDown(Translate(e)); }
		protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); ((IMouseListener)m_chart).OnMouseUp(Translate(e)); }
		protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); ((IMouseListener)m_chart).OnMouseMove(Translate(e)); }
	}

	/// <summary>The chart's commands, with their captions from the Tools.Commands resources.</summary>
	public class CommandBar : ICommandBar, IPersistable, IDisposable
	{
		private readonly Chart m_chart;
		internal readonly List<string> Captions = new List<string>();

		public CommandBar(Chart chart) { m_chart = chart; }

		void ICommandBar.Init(ResourceSet resources, int a, int b, int c, int d)
		{
			Captions.Clear();
			if( resources == null )
				return;
			List<string> keys = new List<string>();
			foreach( System.Collections.DictionaryEntry entry in resources )
				keys.Add((string)entry.Key);
			keys.Sort(StringComparer.Ordinal);
			foreach( string key in keys )
				Captions.Add(resources.GetString(key));
		}

		/// <summary>Raises InternalCommand; true when no handler took the command.</summary>
		public bool Issue(CommandsEventArgs e, HitType hit, object target)
		{
			CommandUIEventArgs args = new CommandUIEventArgs(e.nID, target);
			m_chart.OnInternalCommand(args);
			return !args.Handled;
		}

		public void Fire(object sender, CommandsEventArgs e)
		{
			m_chart.OnUserCommand(new CommandUIEventArgs(e.nID, sender));
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			int n = Captions.Count;
			ps.Serialize("Count", ref n, 0);
			for( int i = 0; i < n; i++ )
			{
				string s = save ? Captions[i] : null;
				ps.Serialize("Caption", ref s, (string)null);
				if( !save ) Captions.Add(s);
			}
		}

		public void Dispose() { Captions.Clear(); }
	}

	public class Printer : IPersistable
	{
		private readonly Chart m_chart;
		public Printer(Chart chart) { m_chart = chart; }
		public bool Landscape { get; set; }
		public bool Compress { get; set; }

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			bool b = Landscape; ps.Serialize("Landscape", ref b, false); Landscape = b;
			b = Compress; ps.Serialize("Compress", ref b, false); Compress = b;
		}
	}
}

namespace SysaVo.ChartFX.Extensions
{
	/// <summary>An extension hears the chart's paint and keyboard calls.</summary>
	public interface IChartExtension
	{
		void SetHost(Chart chart);
		bool Invoke(ExtensionCategory category, int method, object[] args);
	}

	public class ExtensionManager : IEnumerable, IPersistable
	{
		private Chart m_chart;
		private readonly List<object> m_items = new List<object>();

		public ExtensionManager(Chart chart) { m_chart = chart; }

		public int Add(object extension)
		{
			m_items.Add(extension);
			IChartExtension x = extension as IChartExtension;
			if( x != null ) x.SetHost(m_chart);
			return m_items.Count - 1;
		}

		/// <summary>True when an extension handled the call.</summary>
		public bool Invoke(ExtensionCategory category, Enum method, object[] args)
		{
			bool handled = false;
			foreach( object o in m_items )
			{
				IChartExtension x = o as IChartExtension;
				if( x != null )
					handled |= x.Invoke(category, Convert.ToInt32(method), args);
			}
			return handled;
		}

		/// <summary>Extension galleries are numbered after the built-in 20, in the order added.</summary>
		public IGalleryType GetGallery(int value, out int index)
		{
			index = 0;
			int n = 21;
			foreach( object o in m_items )
				if( o is IGalleryType )
				{
					if( n == value )
						return (IGalleryType)o;
					n++;
				}
			return null;
		}

		public int GetGalleryIndex(IGalleryType type)
		{
			int n = 21;
			foreach( object o in m_items )
				if( o is IGalleryType )
				{
					if( o == type )
						return n;
					n++;
				}
			return 0;
		}

		public int GetGalleryType(IGalleryType type, out int index)
		{
			index = 0;
			Add(type);
			return GetGalleryIndex(type);
		}

		public void SetHost(Chart chart)
		{
			m_chart = chart;
			foreach( object o in m_items )
			{
				IChartExtension x = o as IChartExtension;
				if( x != null ) x.SetHost(chart);
			}
		}

		public void RemoveAll(bool dispose) { m_items.Clear(); }
		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			int n = m_items.Count;
			ps.Serialize("Count", ref n, 0);
			for( int i = 0; i < n; i++ )
			{
				string type = save ? m_items[i].GetType().AssemblyQualifiedName : null;
				ps.Serialize("Type", ref type, (string)null);
				object item = save ? m_items[i] : Activator.CreateInstance(Type.GetType(type, true));
				IPersistable p = item as IPersistable;
				if( p != null ) p.Serialize(save, ps);
				if( !save ) Add(item);
			}
		}
	}
}
