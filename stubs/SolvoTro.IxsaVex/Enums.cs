// Stand-in for the enumerations of the SolvoTro.IxsaVex charting library that 085 does not hold
// (chart types, axes, borders, markers, legend and pie options), with the members its callers name.
// 082 calls several values under the names of other versions of the library; each such name is an
// alias of the same value, declared after the value's own name.
namespace SolvoTro.IxsaVex.Charting
{
	public enum ChartType
	{
		Line2D, Line3D, Area2D, Area3D, AreaStacked2D, AreaStacked3D, AreaStackedFloating2D, AreaStackedPercent2D, AreaStackedPercent3D,
		Bar2D, Bar2DHorizontal, BarSimple3D, BarSimple3DHorizontal, BarStacked2D, BarStacked2DHorizontal, BarStacked3D, BarStacked3DHorizontal,
		BarStackedFloating2D, BarStackedFloating2DHorizontal, BarStackedFloating3D, BarStackedFloating3DHorizontal,
		BarStackedPercent2D, BarStackedPercent2DHorizontal, BarStackedPercent3D, BarStackedPercent3DHorizontal,
		BarZCluster3D, BarZCluster3DHorizontal, Bubble2D, CandleStick2D, HighLow2D, Pie2D, Pie3D, Polar2D, Range2D,
		Scatter2D, Scatter3D, Surface3D, Volume2D,
		/// <summary>No plot: the chart shows its legend only.</summary>
		Legend,
		PieChart = Pie2D, The3DPie = Pie3D, Bar = Bar2D, BarHorizontal = BarStackedFloating2DHorizontal, BigStack = Bar2DHorizontal,
		Scatter = Scatter2D
	}

	public enum AxisTypes { X, Y, XPrime, YPrime, Radius, Angle, Pie, X3D, Y3D, Z3D }
	public enum AxisMode
	{
		Linear, Automatic,
		Default = Linear, On = Linear, UseNone = Linear, InvisibleFixedScale2D = Linear, InvisibleFixedScale3D = Linear,
		Logical = Automatic, Normal = Automatic, Auto = Automatic, AutoScale = Automatic, ValueSpecified2D = Automatic, ValueSpecified3D = Automatic
	}
	public enum AxisPositionType { Near, Far, Left = Near, START = Near, Min = Near, AtMinimum = Near, Zero = Near }
	public enum AxisScaleType { Linear }
	public enum TickDrawStyle { Outside, Inside, Both, Downward = Outside, LabelsAndTicks = Outside }
	public enum TickMode { Auto, Manual, Value = Manual }
	public enum RotationDirection { Clockwise, CounterClockwise, ANTICLOCKWISE = CounterClockwise }
	public enum PolarAxisPositionType { Right, Top, Left, Bottom, RIGHT = Right }
	public enum BorderType { NoBorder, Simple, Texture, Line = Simple, SingleLine = Simple, SINGLE_LINE = Simple, Frame = Simple, DropShadowLowered = Simple }
	public enum EdgeEffectType { NoEdgeEffect, DropShadow, GradientDropShadow, Raised, Lowered, Fade }
	public enum BackgroundType { Simple, Gradient, Image, Texture, Pattern, BG_SOLID = Simple }
	public enum GradientType
	{
		HorizontalLeftRight, HorizontalRightLeft, HorizontalMiddleOut, HorizontalEdgesIn, VerticalTopDown, VerticalBottomUp, VerticalMiddleOut,
		VerticalEdgesIn, DiagonalTopLeftDownStartAt, DiagonalTopLeftDownEndAt, DiagonalTopLeftDownMiddleOut, DiagonalTopLeftDownEdgesIn,
		DiagonalBottomLeftUpStartAt, DiagonalBottomLeftUpEndAt, DiagonalBottomLeftUpMiddleOut, DiagonalBottomLeftUpEdgesIn,
		CornerFromTopLeft, CornerFromTopRight, CornerFromBottomLeft, CornerFromBottomRight, RadiallyCenterOut, RadiallyEdgesIn, ThreeDBubble
	}
	public enum LegendBoxAlignment { Near, Far, Left = Near, LEFT = Near, Right = Far }
	public enum LegendBoxMode { PaintRectangle, Color = PaintRectangle }
	public enum MarkerType { CurChartType, Line, Scatter, Bar, Area, Pie, Bubble, HighLow, CandleStick, Range, Polar, Stick }
	public enum SymbolType { Shape, Pattern }
	public enum SymbolShape { Square, Circle, Diamond, Triangle, UpsideDownTriangle, Sphere }
	public enum SymbolPattern { PlusSign, X, PlusFilledCircle, PlusFilledDiamond, XFilledSquared }
	public enum PieUnits { Percent, PercentOfCircle = Percent }
	public enum PieLabelLocation { Inside, Outside }
	public enum ErrorBarType { None, Standard, StandardDeviation }
	public enum SizeHandle { None, UpperLeft, Top, UpperRight, Right, LowerRight, Bottom, LowerLeft, Left }
	public enum EventType { None, MouseClick, MouseMove, MouseHover, MouseWheel }
	public enum ButtonState { None, Down, Up }
	public enum ContextMenuItem { None, Both }
	public enum PropertyPage { Series, Axis, Legend, Title, Gallery, ThreeD, System, Annotation, QuickLayout, About }
	public enum QuickLayoutType
	{
		LayoutGridLeftTitleTopLegendBottom, LayoutGridRightTitleTopLegendLeft, LayoutGridLeftTitleBottomLegendRight, LayoutGridRightTitleBottomLegendLeft,
		LayoutGridMiddleTitleTopLegendBottom, LayoutGridMiddleTitleBottomLegendTop, LayoutGridBottomTitleTopLegendMiddle, LayoutGridBottomTitleMiddleLegendTop,
		LayoutGridTopTitleMiddleLegendBottom, LayoutGridTopTitleBottomLegendMiddle
	}
}

namespace SolvoTro.IxsaVex.SeriesData
{
	/// <summary>
	/// The value kinds a series holds per data point; Label holds text for axis labels. Y is the value
	/// a chart type plots (along X in horizontal bars, which another version calls X1).
	/// </summary>
	public enum SeriesComponent
	{
		X, Y, Z, Angle, Radius, High, Low, Open, Close, Label,
		XOrdinal = X, YOrdinal = Y, Value = Y, MARKER_VALUE = Y, X1 = Y, None = Label
	}
}
