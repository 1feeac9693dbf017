// Stand-in for the enumerations of the SysaVo ChartFX charting library (a third-party
// WinForms chart control that no registry serves): the names and values that 025's Chart and
// LegendBoxBase and the console's charts (046) use.
using System;

namespace SysaVo.ChartFX
{
	public enum Gallery { None = 0, Lines = 1, Bar = 2, Area = 3, Scatter = 4, Pie = 5, Curve = 6, Step = 7, HighLowClose = 8, Surface = 9, Radar = 10, Cube = 11, Doughnut = 12, Pyramid = 13, Bubble = 14, OpenHighLowClose = 15, Candlestick = 16, Contour = 17, CurveArea = 18, Gantt = 19, StepArea = 20 }
	public enum MarkerShape { None = 0, Rect = 1, Circle = 2, Triangle = 3, Diamond = 5, Marble = 6, HorizontalLine = 7, VerticalLine = 8, Cross = 9, InvertedTriangle = 10, X = 11, Many = 12 }
	[Flags] public enum SmoothFlags { None = 0, Fill = 1, Border = 2, Text = 4, All = 7 }
	public enum BorderType { None = 0, Default = 1, Raised = 2, Sunken = 3, Color = 4, BlackLine3D = 5, Dark = 6, Light = 7 }
	public enum AxisPosition { Near = 0, Far = 1, Bottom = 0, Left = 0, Top = 1, Right = 1 }
	public enum AxisFormat { None = 0, Number = 1, Currency = 2, Scientific = 3, Percentage = 4, Date = 5, LongDate = 6, Time = 7, DateTime = 8 }
	public enum FileFormat { Binary = 0, BinaryTemplate = 1, XML = 2, Bitmap = 3, Metafile = 4, Text = 5 }
	public enum HitType { None = 0, Background = 1, Between = 2, Point = 3, Axis = 4, Title = 5, Legend = 6, LegendBox = 7, Other = 8 }
	[Flags] public enum ChartGrid { None = 0, Horz = 1, Vert = 2 }
	[Flags] public enum ChartType { }
	[Flags] public enum ChartTypeEx { LEGND = 4096 }
	[Flags] public enum ChartStyle { }
	[Flags] public enum ChartStyleEx { }
	[Flags] public enum AxesStyle { None = 0, Frame = 1, Box = 2 }
	public enum ImageMode { Stretch = 0, Tile = 1, Center = 2 }
	[Flags] public enum PersonalizedFlags { None = 0, Load = 1, Save = 2, Auto = 4 }
	[Flags] public enum FileMask { }
	public enum Scheme { Solid = 0, Background = 1, Pattern = 2 }
	public enum BorderEffect { None = 0, Raised = 1, Dark = 2, Light = 3 }
	public enum Stacked { No = 0, Normal = 1, Stacked100 = 2 }
	public enum Shadow { None = 0, Fixed = 1, Realistic = 2 }
	[Flags] public enum LabelAlign { Left = 0, Center = 2, Right = 4, Top = 0, VCenter = 64, Bottom = 128 }
	public enum DataStyle { None = 0 }
	[Flags] public enum ClearDataFlag { Values = 1, XValues = 2, IniValues = 4, Stripes = 8, ConstantLines = 16, Attributes = 64, Labels = 128, Titles = 256, Bars = 512, Extensions = 1024, Commands = 2048, AllData = 67108864 }
	[Flags] public enum PaintFlags { None = 0, Print = 2 }
	public enum RealTimeStyle { None = 0, LoopPos = 1, NoWaitArrow = 2 }
	public enum ToolAlignment { Near = 0, Center = 1, Far = 2, Spread = 3 }
	[Flags] public enum Docked { None = 0, Top = 1, Bottom = 2, Left = 4, Right = 8, Floating = 16, Horizontal = Top | Bottom, Vertical = Left | Right }
	public enum ToolBorder { None = 0, Default = 1, Raised = 2 }
	[Flags] public enum LegendBoxFlag { None = 0, ShowToolTips = 1, RTLReading = 2, UnitLeft = 4 }
	public enum DockArea { Chart = 0, Top = 1, Bottom = 2, Left = 3, Right = 4 }
	public enum ElementColor { Back = 0, Inside = 2, Loop = 6, Axis = 8, PointLabel = 9, Border = 10, LegendBack = 11, LegendText = 12, Grid = 13, Title = 14 }
	public enum MultiFlag { }
	public enum AttributeCode { }
}

namespace SysaVo.ChartFX.Base
{
	using System.Drawing;

	[Flags] public enum SetPropFlag { Layout = 1, Resize = 4096 }
	[Flags] public enum InternalFlags { }
	[Flags] public enum DataFlags { }
	[Flags] public enum PaintFlags2 { }
	[Flags] public enum PaintBar { Normal = 4, Print = 2, Background = 64, External = 32, PrintRectangle = 8, PrintPart = 16 }
	[Flags] public enum ObjFlags { Default = 0, Collection = 4, Shared = 16, Array = 32, Adornment = 64 }
	[Flags] public enum PersFlags { None = 0, KeepAdornments = 1, Xml = 2 }
	public enum RebuildMode { None = 0, Resize = 1, Fill = 3 }
	[Flags] public enum TitleFlag { None = 0, Drawn = 2, Main = 4, Attached = 32768 }
	[Flags] public enum LayoutFlag { None = 0, Full = 1 }
	[Flags] public enum LayoutFlags { None = 0, Resized = 1 }
	[Flags] public enum LayoutClientState { }
	public enum BarEvent { PrinterChange = 1, Attach = 2, Frame = 3, Dock = 4, BestSize = 5, ToolBorder = 6, DoubleBuffer = 7, ContextHit = 8, AppPaletteChange = 12, AllBars = 13 }
	[Flags] public enum BarFlags { None = 0, Overlapped = 1 }
	[Flags] public enum LegendBoxState { None = 0, PrepareGeometry = 1, Resize = 2 }
	public enum AdornmentElement { None = 0, Title = 1 }
	public enum AttachOperation { PixelToValue = 0, ValueToPixel = 1 }
	public enum SpecialCommand { Properties = 0 }
	[Flags] public enum ContainerFlags { None = 0, DesignMode = 1 }
	public enum ExtensionCategory { General = 0, Paint = 1, Mouse = 2, Keyboard = 3 }
	public enum IPaintXMethod { BeforeBack = 0, BeforeSeries = 1, AfterSeries = 2 }
	public enum IKeyboardXMethod { KeyDown = 0, KeyUp = 1, Focus = 2 }
	public enum GalleryAttribute { NumSeries = 1, Reset = 2 }
	public enum GetInfoStringFlag { None = 0 }
	public enum CommandID { FONT_DLG = 29440, MENU_SELECTION = 29441 }
	[Flags] public enum DT { Left = 0, Center = 2, Right = 4, Top = 0, VCenter = 64, Bottom = 128 }
}
