// Stand-in for the constructors of the SolvoTro.IxsaVex library classes whose rest 085 holds (Chart in
// Chart.cs, Symbol in GSCharting.cs): each creates the parts the class's members read.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolvoTro.IxsaVex.Charting
{
	public partial class Chart
	{
		/// <summary>A 600x400 line chart with its title, grid, legend and no series.</summary>
		public Chart()
		{
			propTemplate = new Template();
			propTemplate.Chart = this;
			propChartType = ChartType.Line2D;
			propSize = new Size(600, 400);
			propSmoothingMode = SmoothingMode.AntiAlias;
			propImageMapUrl = "";
			propTooltipText = "";
			propImageMapExtraString = "";
			propEnableWebHotSpots = true;
			propAutoSizeText = true;
			CreateBackground();
			CreateBorder();
			CreateTitle();
			CreateGrid();
			CreateLegend();
			propOleDBConnect = new OleDBConnect();
			propOleDBConnect.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
			propAnnotationList = new AnnotationCollection();
			propChartEventsToEnable = new ChartEventWrapper();
			propSeriesDrawingList = new SeriesDrawingCollection();
			propRunTimeProperties = new PropertyPageEnabler();
			chartTypeHelper = ChartTypeBase.CreateChartType(propChartType);
			chartTypeHelper.SetSupportData(propSeriesDrawingList, propGrid);
			chartTypeHelper.ActivateAxis(propSeriesDrawingList, propGrid);
			BestFitControlsInChart(propSize);
		}
	}

	public partial class Symbol
	{
		/// <summary>An outlined 8-pixel square, filled blue.</summary>
		public Symbol()
		{
			propOutline = new Line();
			propOutline.PropertyChangedEvent += new PropertyChangedEventHandler(PropertyChangedHandler);
			propOutlineEnabled = true;
			propBackground = new Background(BackgroundType.Simple, Color.RoyalBlue);
			propBackground.PropertyChangedEvent += new PropertyChangedEventHandler(PropertyChanged);
			propSymbolType = SymbolType.Shape;
			propSymbolShape = SymbolShape.Square;
			propSymbolPattern = SymbolPattern.PlusSign;
			propSymbolSize = 8;
			propPatternLineThickness = 1;
			propPatternLineColor = Color.Black;
			RecalcBoundingRect();
		}
	}
}
