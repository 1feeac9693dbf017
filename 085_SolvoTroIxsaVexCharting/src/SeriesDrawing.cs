using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Web.UI;
using System.Xml;

namespace SolvoTro.IxsaVex.Charting {
	/// <summary>
	/// Holds the drawing properties used to display a single series on a chart.
	/// </summary>
	[DescriptionAttribute("Expand to see Series properties."), 
		CLSCompliant(true),
		Browsable(true),
		TypeConverter(typeof(SolvoTro.IxsaVex.Charting.SeriesDrawingConverter))]
	public class SeriesDrawing : PropertyObject {
		///////////////////////////////////////////////////////////////////////
		// Constructors
		///////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Default constructor --- constructs a Series with 5 random points
		/// 
		/// </summary>
		public SeriesDrawing() {
			// Create a series for the drawing
			SolvoTro.IxsaVex.SeriesData.Series createSeries = new SolvoTro.IxsaVex.SeriesData.Series();
			
			// Initial values for strings
			propSeriesName = "Series Name";

			series = createSeries;

			// Lets fill up the series with random data, just to spice things up
			System.Threading.Thread.Sleep(10);

			// The parameterless Random seeds from the system tick count. The pause before it makes
			// it less likely that two placeholder series built back to back get identical
			// high/low/open/close values.
			Random r = new Random();
			createSeries.RandomizeComponent (SolvoTro.IxsaVex.SeriesData.SeriesComponent.Y, 5, 1, 100);
			createSeries.RandomizeComponent (SolvoTro.IxsaVex.SeriesData.SeriesComponent.X, 5, 1, 100);
			createSeries.RandomizeComponent (SolvoTro.IxsaVex.SeriesData.SeriesComponent.Z, 5, 1, 100);
			createSeries.RandomizeComponent (SolvoTro.IxsaVex.SeriesData.SeriesComponent.Angle, 5, 1, 360);
			createSeries.RandomizeComponent (SolvoTro.IxsaVex.SeriesData.SeriesComponent.Radius, 5, 1, 100);
			RandomizeHighLowOpenClose(createSeries, 5, r);

			CommonConstructor ();
		}


		/// <summary>
		/// A constructor taking in a Series for the drawing
		/// 
		/// </summary>
		public SeriesDrawing (SolvoTro.IxsaVex.SeriesData.Series InSeries) {
			// InSeries is not checked. If it is null, SeriesName must be set before it is read,
			// because the getter falls back to GetSeries().SeriesName.
			series = InSeries;
			CommonConstructor ();
			
		}
		/// <summary>
		/// Fills the High, Low, Open and Close components of the series with random values
		/// 
		/// </summary>
		protected void RandomizeHighLowOpenClose (SolvoTro.IxsaVex.SeriesData.Series InSeries, int totalPoints, Random r) {
			// Lets fill up the series with random data, just to spice things up
			for (int i=0; i<totalPoints;i++) {
				// Next(1, 100) excludes its upper bound, so values run 1..99. Next(low, high) is
				// also exclusive, so open and close fall in low..high-1, or equal low when both
				// draws match. For example, draws of 70 and 30 give high 70, low 30, and open and
				// close in 30..69.
				int val1 = r.Next (1, 100); 
				int val2 = r.Next (1, 100); 
				int high = Math.Max (val1, val2);
				int low = Math.Min (val1, val2);
				int open = r.Next (low, high);
				int close = r.Next (low, high);
				InSeries.SetValue (SolvoTro.IxsaVex.SeriesData.SeriesComponent.High, i, high);
				InSeries.SetValue (SolvoTro.IxsaVex.SeriesData.SeriesComponent.Low, i, low);
				InSeries.SetValue (SolvoTro.IxsaVex.SeriesData.SeriesComponent.Open, i, open);
				InSeries.SetValue (SolvoTro.IxsaVex.SeriesData.SeriesComponent.Close, i, close);
			}
		}
		/// <summary>
		/// The common constructor implements all the common setup for constructors
		/// 
		/// </summary>
		protected void CommonConstructor () {
			// Symbol and MarkerLabelProperties are created only here, so every constructor must
			// call this before they are used. MarkerOutline, MarkerLine and MarkerFill come from
			// field initializers, which have already run, so their events can be hooked directly.
			// Every child change is re-raised through PropertyChangedHandler.
			symbol = new Symbol();
			symbol.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler (PropertyChangedHandler);

			propMarkerLabelProperties = new TextPainterMarkerLabel();
			propMarkerLabelProperties.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler (PropertyChangedHandler);
			propMarkerOutline.PropertyChangedEvent += new PropertyChangedEventHandler (PropertyChangedHandler);
			propMarkerLine.PropertyChangedEvent += new PropertyChangedEventHandler (PropertyChangedHandler);
			propMarkerFill.PropertyChangedEvent += new PropertyChangedEventHandler (PropertyChangedHandler);
		}
		/// <summary>
		/// The destructor.
		/// </summary>
		~SeriesDrawing () {
			// Each removal builds a new delegate for the same instance and method. Delegate
			// equality makes it remove the matching handler added in CommonConstructor.
			symbol.PropertyChangedEvent -= new PropertyObject.PropertyChangedEventHandler (PropertyChangedHandler);
			propMarkerLabelProperties.PropertyChangedEvent -= new PropertyObject.PropertyChangedEventHandler (PropertyChangedHandler);
			propMarkerOutline.PropertyChangedEvent -= new PropertyChangedEventHandler (PropertyChangedHandler);
			propMarkerLine.PropertyChangedEvent -= new PropertyChangedEventHandler (PropertyChangedHandler);
			propMarkerFill.PropertyChangedEvent -= new PropertyChangedEventHandler (PropertyChangedHandler);
		}

		///////////////////////////////////////////////////////////////////////
		// Properties
		///////////////////////////////////////////////////////////////////////
      
		/// <summary>
		/// Used for line marker and symbol marker outlines
		/// </summary>
		[ReadOnly(true), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		Browsable(true), 
		NotifyParentProperty(true), 
		DescriptionAttribute("Expand to see line properties used to draw marker outlines.")]
		public Line MarkerOutline {
			get { return propMarkerOutline; }
		}
		internal Line propMarkerOutline = new Line();

		/// <summary>
		/// Turns marker outlines on/off
		/// </summary>
		[DefaultValue(false),
		Browsable(true),
		NotifyParentProperty (true),
		DescriptionAttribute ("Set to true to turn marker outlines on.")]
		public bool MarkerOutlineEnabled {
			get { return propMarkerOutlineEnabled; }
			set {
				propMarkerOutlineEnabled = value;
				FireChangedEvent();
			}
		}
		internal bool propMarkerOutlineEnabled = false;

		/// <summary>
		/// Used for line markers and symbol markers
		/// </summary>
		[ReadOnly(true), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		Browsable(true), 
		NotifyParentProperty(true), 
		DescriptionAttribute("Expand to see line properties used to draw line markers.")]
		public Line MarkerLine {
			get { return propMarkerLine; }
		}
		internal Line propMarkerLine = new Line();

		/// <summary>
		/// Used for bar markers and symbol markers
		/// </summary>
		[ReadOnly(true), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		Browsable(true), 
		NotifyParentProperty(true), 
		DescriptionAttribute("Expand to see marker fill properties.")]
		public Background MarkerFill {
			get { return propMarkerFill; }
		}
		internal Background propMarkerFill = new Background();

		/// <summary>
		/// Used for marker labels
		/// </summary>
		[ReadOnly(true), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		Browsable(true), 
		NotifyParentProperty(true), 
		DescriptionAttribute("Expand to see marker label text properties.")]
		public TextPainterMarkerLabel MarkerLabelProperties {
			get {
				return propMarkerLabelProperties;
			}
		}
		internal TextPainterMarkerLabel propMarkerLabelProperties;

		/// <summary>
		/// This property indicates the gap that should be maintained between a marker and the marker label
		/// </summary>
		[DefaultValue (5),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Specifies the gap between the marker and the marker label.")]
		public int MarkerLabelGap {
			get { return propMarkerLabelGap; }
			set {
				propMarkerLabelGap = value;
				FireChangedEvent();
			}
		}
		internal int propMarkerLabelGap = 5;
 
		/// <summary>
		/// Turns Marker labels on/off
		/// </summary>
		[DefaultValue(false),
		Browsable(true),
		NotifyParentProperty (true),
		DescriptionAttribute ("Set to true to turn marker labels on.")]
		public bool MarkerLabelsOn {
			get { return propMarkerLabelsOn; }
			set {
				propMarkerLabelsOn = value;
				FireChangedEvent();
			}
		}
		internal bool propMarkerLabelsOn = false;
        

		/// <summary>
		/// The color to use when High/Low/Open/Close chart has close > open
		/// </summary>
		[Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("High/Low/Open/Close chart color to paint rectangle when close is higher then the open.")]
		public System.Drawing.Color ColorCloseHigher {
			get { return colorCloseHigher; }
			set {
				colorCloseHigher = value;
				FireChangedEvent();
			}
		}
		private System.Drawing.Color colorCloseHigher = Color.White;

		/// <summary>
		/// Serializer should call this to determine whethet to serialize this value
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeColorCloseHigher() {
			// Color equality also compares known-colour identity. A white rebuilt from an ARGB
			// integer, as both template readers do, is not equal to Color.White and is still
			// reported for serialization.
			if (Color.White == colorCloseHigher) {
				return false;
			} else {
				return true;
			}
		}
		/// <summary>
		/// Designer should call this to reset to default
		/// </summary>
		public void ResetColorCloseHigher() {
			// Resetting does not fire a changed event, unlike the property setter.
			colorCloseHigher = Color.White;
		}


		/// <summary>
		/// The color to use when High/Low/Open/Close chart has open > close
		/// </summary>
		[Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("High/Low/Open/Close chart color to paint rectangle when close is lower then the open.")]
     
		public System.Drawing.Color ColorCloseLower {
			get { return colorCloseLower; }
			set {
				colorCloseLower = value;
				FireChangedEvent();
			}
		}
		private System.Drawing.Color colorCloseLower = Color.Red;

		/// <summary>
		/// Serializer should call this to determine whethet to serialize this value
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeColorCloseLower() {
			// The same known-colour comparison applies here, so a red read back from a template is
			// still reported for serialization.
			if (Color.Red == colorCloseLower) {
				return false;
			} else {
				return true;
			}
		}
		/// <summary>
		/// Designer should call this to reset to default
		/// </summary>
		public void ResetColorCloseLower() {
			colorCloseLower = Color.Red;
		}

		/// <summary>
		/// This property controls the width of the high tick on HighLow and CandleStick charts
		/// </summary>
		[DefaultValue(4),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("This number specifies the width of the High tick.")]
		public int TickWidthHigh {
			get { return propTickWidthHigh; }
			set {
				propTickWidthHigh = value;
				FireChangedEvent();
			}
		}
		internal int propTickWidthHigh = 4;

		/// <summary>
		/// This property controls the width of the Low tick on HighLow and CandleStick charts
		/// </summary>
		[DefaultValue(4),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("This number specifies the width of the Low tick.")]
		public int TickWidthLow {
			get { return propTickWidthLow; }
			set {
				propTickWidthLow = value;
				FireChangedEvent();
			}
		}
		internal int propTickWidthLow = 4;
        
		/// <summary>
		/// This property controls the width of the Open tick on HighLow and CandleStick charts
		/// </summary>
		[DefaultValue(4),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("This number specifies the width of the Open tick.")]
		public int TickWidthOpen {
			get { return propTickWidthOpen; }
			set {
				propTickWidthOpen = value;
				FireChangedEvent();
			}
		}
		internal int propTickWidthOpen = 4;
        
		/// <summary>
		/// This property controls the width of the Close tick on HighLow and CandleStick charts
		/// </summary>
		[DefaultValue(4),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("This number specifies the width of the Close tick.")]
		public int TickWidthClose {
			get { return propTickWidthClose; }
			set {
				propTickWidthClose = value;
				FireChangedEvent();
			}
		}
		internal int propTickWidthClose = 4;

		/// <summary>
		/// This property controls the width of the box of a candle stick 
		/// </summary>
		[DefaultValue(10),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Controls the width of the box on a candlestick marker.")]
		public int CandleStickBoxWidth {
			get { return propCandleStickBoxWidth; }
			set {
				propCandleStickBoxWidth = value;
				FireRecalcLayoutEvent();
			}
		}
        
		internal int propCandleStickBoxWidth = 10;

		/// <summary>
		/// Option to turn symbols on/off
		/// </summary>
		[DefaultValue(false),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Turn symbols on and off.")]
		public bool SymbolsOn {
			get { return symbolsOn; }
			set {
				symbolsOn = value;
				FireChangedEvent();
			}
		}
		private bool symbolsOn = false;
        
		/// <summary>
		/// Option to turn lines on/off
		/// </summary>
		[DefaultValue(false),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Turn lines on and off.")]
		public bool LinesOn {
			get { return linesOn; }
			set {
				linesOn = value;
				FireChangedEvent();
			}
		}
		private bool linesOn = false;

		/// <summary>
		/// Option to turn sticks on/off
		/// </summary>
		[DefaultValue(false),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Turn sticks on and off.")]
		public bool SticksOn {
			get { return sticksOn; }
			set {
				sticksOn = value;
				FireChangedEvent();
			}
		}
		private bool sticksOn = false;


		/// <summary>
		/// This property specifies the marker type.  Line, Bar, Scatter, Area, CandleStick, Stick, Marker, Polar, or HighLow 
		/// </summary>
		[DefaultValue(MarkerType.CurChartType),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Specifies the marker type to use when displaying the datapoints for a series.")]
		public MarkerType MarkerType {
			get {
				return markerType; 
			}
			set {
				// The new value is stored in every branch. Series data and drawing properties are
				// reconciled only when a helper is attached and accepts this marker. Otherwise
				// IsReconciled is cleared.
				if(chartTypeHelper != null) {
					if(chartTypeHelper.CanMarkerCoexist(value))
					{	
						markerType = value;
						isReconciled = chartTypeHelper.ReconcileSeriesData(this, -1);
						chartTypeHelper.ReconcileSeriesDrawingProperties(this);
					}
					else
					{
						markerType = value;
						isReconciled = false;
					}
					// Optional axes are re-evaluated whenever a helper is attached, whichever
					// branch ran.
					chartTypeHelper.ActivateOptionalAxis();

				} else {
					markerType = value;
					isReconciled = false;
				}
				FireRecalcLayoutEvent();
			}
		}
		private MarkerType markerType = MarkerType.CurChartType;
        
		/// <summary>
		/// Expand to see symbol properties.  
		/// </summary>
		[ReadOnly(true), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		Browsable(true), 
		NotifyParentProperty(true), 
		DescriptionAttribute("Expand to see symbol properties.")]
		public Symbol Symbol {
			get { return symbol; }
		}
		private Symbol symbol = null;
        

		/// <summary>
		/// This property tells the chart whether to map this series to the X prime axis
		/// </summary>
		[DefaultValue(false),
		Browsable(true), 
		NotifyParentProperty(true), 
		DescriptionAttribute("Map Series to X Prime axis.")]
		public bool MapToXPrime {
			get {
				return mapToXPrime;
			}
			set {
				mapToXPrime = value;
				if(chartTypeHelper!=null) {
					chartTypeHelper.ActivateOptionalAxis();
				}
				FireRecalcLayoutEvent();
			}
		}
		private bool mapToXPrime = false;

		/// <summary>
		/// This property tells the chart whether to map this series to the Y prime axis
		/// </summary>
		[DefaultValue(false),
		Browsable(true), 
		NotifyParentProperty(true), 
		DescriptionAttribute("Map Series to Y Prime axis.")]
		public bool MapToYPrime {
			get {
				return mapToYPrime;
			}
			set {
				mapToYPrime = value;
				if(chartTypeHelper!=null) {
					chartTypeHelper.ActivateOptionalAxis();
				}
				FireRecalcLayoutEvent();
			}
		}
		private bool mapToYPrime = false;
      
		/// <summary>
		/// This string shows up in the legend and in other places as the name for this Series
		/// </summary>
		[Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Display name for the series.  Typically shows in the legend.")]
		public string SeriesName {
			get {
				// A null propSeriesName falls back to the name stored on the series. The default
				// constructor sets a name, so the fallback applies only when a series was passed
				// in without a name being set, or the name was set to null.
				return propSeriesName != null ? propSeriesName : GetSeries().SeriesName; 
			}
			set {
				propSeriesName = value;
				FireChangedEvent();
			}
		}
		internal string propSeriesName = null;

		/// <summary>
		/// This property contains the MaxDataPoints
		/// </summary>
		[Browsable(false), 
		DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public int MaxDataPoints {
			get {
				return maxDataPoints;
			}
			set {
				// This value is not serialized and fires no event. CalcDataPointRange uses it as
				// the point count, so its default of 0 makes the whole-series range empty.
				maxDataPoints = value;
			}
		}
		private int maxDataPoints = 0;

		/// <summary>
		/// This property is set to if this SeriesDrawing is reconciled or not with its referenced series
		/// </summary>
		[Browsable(false), 
		DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
			public bool IsReconciled {
			get {
				return isReconciled;
			}
			set {
				isReconciled = value;
			}
		}
        
		private bool isReconciled = false;

		/// <summary>
		/// This property determines how large the drawn pie chart will be.  It is specified as a percentage of the smaller dimension of the grid area.
		/// </summary>
		[DefaultValue(80),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("This property determines how large the pie chart will draw within the grid area")]
		public int PieSize {
			get { return propPieSize; }
			set {
				propPieSize = value;
				// Only zero is raised to 1; negative values are stored unchanged. Values above 100
				// become 100.
				if (propPieSize == 0) {
					propPieSize = 1;
				} else if (propPieSize > 100) {
					propPieSize = 100;
				}
				FireRecalcLayoutEvent(); 
			}
		}
		private int propPieSize = 80;
        
		/// <summary>
		/// This sets whether the pie chart is a doughnut or not.  It specifies what percentage of the pie is missing in the center, i.e. 100 means no doughnut, 50 means the donut is twice as thick.
		/// </summary>
		[DefaultValue(100),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Defines the thickness of the donut.  100% means the pie chart does not have a hole.")]
		public int DoughnutThickness {
			get { return propDoughnutThickness; }
			set {
				propDoughnutThickness = value;
				// The value is kept within 1..100: zero or a negative value becomes 1, and
				// anything above 100 becomes 100.
				if (propDoughnutThickness <= 0) {
					propDoughnutThickness = 1;
				} else if (propDoughnutThickness > 100) {
					propDoughnutThickness = 100;
				}
				FireRecalcLayoutEvent();   
			}
		}
		private int propDoughnutThickness = 100;
        
		/// <summary>
		/// This property signifies how large an an exploded pie piece will be relative to radius
		/// </summary>
		[DefaultValue(0),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Determines how far an exploded pie will be removed from center as a percentage of the Pie's radius.")]
		public int PieExplodePercent {
			get { return propExplodePercent; }
			set {
				propExplodePercent = value;
				// The value is kept within 0..100. GetDataPointExplode returns this series-wide
				// value for points without an override. Per-point values from SetDataPointExplode
				// are not clamped.
				if (propExplodePercent <= 0) {
					propExplodePercent = 0;
				} else if (propExplodePercent > 100) {
					propExplodePercent = 100;
				}
				FireRecalcLayoutEvent();
			}
		}
		private int propExplodePercent = 0;
        
		/// <summary>
		/// This property tells whether pie wedge percentages should be drawn, actual values, or neither
		/// </summary>
		[DefaultValue(PieUnits.Percent),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Pie units can be expressed as percent or as the datapoint value.")]
		public PieUnits PieUnits {
			get { return propPieUnits; }
			set { 
				propPieUnits = value; 
				FireRecalcLayoutEvent(); 
			}
		}
		private PieUnits propPieUnits = PieUnits.Percent;
        
		/// <summary>
		/// This property specifies whether the pie marker label should be drawn inside of the pie or outside of the pie
		/// </summary>
		[DefaultValue(SolvoTro.IxsaVex.Charting.PieLabelLocation.Inside),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Pie labels can be inside the or outside the pie wedges.")]
		public PieLabelLocation PieLabelLocation {
			get { return propPieLabelLocation; }
			set { 
				propPieLabelLocation = value; 
				FireRecalcLayoutEvent(); 
			}
		}
		private PieLabelLocation propPieLabelLocation = PieLabelLocation.Inside;
        
		/// <summary>
		/// This property specifies the length of the line that draws from the pie wedge to the label if the label is outside the pie
		/// </summary>
		[DefaultValue(10),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("This property specifies the length of the line that draws from the pie wedge to the label if the label is outside the pie")]
		public int PieLabelLineLength {
			get { return propPieLabelLineLength; }
			set { 
				propPieLabelLineLength = value; 
				FireRecalcLayoutEvent(); 
			}
		}
		private int propPieLabelLineLength = 10;
        
		/// <summary>
		/// This specifies when to switch from axis aligned to radically aligned labels for outside pie markers
		/// </summary>
		[DefaultValue(4),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Determines if an outside pie marker label should be rotated such that it extends radially from the pie wedge.")]
		public int PieLabelThreshold {
			get { return propPieLabelThreshold; }
			set { 
				propPieLabelThreshold = value; 
				FireRecalcLayoutEvent(); 
			}
		}
		private int propPieLabelThreshold = 4;
        
		/// <summary>
		/// When drawing a 3D Pie, this determines the viewing angle.  Specify how many degrees back from vertical you want the thickness to appear
		/// </summary>
		[DefaultValue(30),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Specifies how many degrees to rotate a 3D Pie back from vertical.")]
		public int Pie3DRotation {
			get { return propPie3DRotation; }
			set {
				propPie3DRotation = value;
				// The value is kept within 0..89: negative values become 0, and 89 or more becomes
				// 89.
				if (propPie3DRotation < 0) {
					propPie3DRotation = 0;
				} else if (propPie3DRotation >= 89) {
					propPie3DRotation = 89;
				}
				FireRecalcLayoutEvent(); 
			}
		}
		private int propPie3DRotation = 30;
        
		/// <summary>
		/// When drawing a 3d Pie, use this to specify how thick you want the pie to look
		/// </summary>
		[DefaultValue(30),
		Browsable(true), 
		NotifyParentProperty (true), 
		DescriptionAttribute ("Specifies how thick a 3D Pie chart should be.")]
		public int Pie3DThickness {
			get { return propPie3DThickness; }
			set {
				propPie3DThickness = value;
				// The value is kept within 1..100.
				if (propPie3DThickness < 1) {
					propPie3DThickness = 1;
				} else if (propPie3DThickness > 100) {
					propPie3DThickness = 100;
				}
				FireRecalcLayoutEvent(); 
			}
		}
       
		private int propPie3DThickness = 30;
		/// <summary>
		/// Every datapoint may have an associated image map url.  This is the common url used for all
		/// datapoints of this series.
		/// </summary>
		[DefaultValue(""),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Visible),
		Browsable(true), 
		NotifyParentProperty (true),
		DescriptionAttribute("Indicates the URL to load when a marker in this series is clicked on.")]
		public string ImageMapUrl {
			get { return propImageMapUrl; }
			set {
				// Unlike most setters here, neither image map string fires an event when it is
				// set.
				propImageMapUrl = value;
			}
		}
		internal string propImageMapUrl = "";
        

		/// <summary>
		/// Every datapoint may have an associated extra imagemap string that can be set to anything.  This is the common string used for all
		/// datapoints of this series.
		/// </summary>
		[DefaultValue(""),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Visible),
		Browsable(true), 
		NotifyParentProperty (true),
		DescriptionAttribute("Specifies an extra string to embed in the image map for elements of this series.")]
		public string ImageMapExtraString{
			get { return propImageMapExtraString; }
			set {
				propImageMapExtraString = value;
			}
		}
		internal string propImageMapExtraString = "";
        

		/// <summary>
		/// This returns the number of Trends added to this series
		/// </summary>
		[Browsable(false), 
		DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
			public int TrendCount {
			get {
				return trendList.Count;
			}
		}

		internal SolvoTro.IxsaVex.SeriesData.Series series = null;
		internal Hashtable dataPointBackgroundMap = new Hashtable();
		internal Hashtable hiddenDataPointMap = new Hashtable();
		internal Hashtable dataPointExplodeMap = new Hashtable();
		internal Hashtable markerLabelOverrideMap = new Hashtable();
		internal Hashtable markerUrlOverrideMap = new Hashtable();
		internal Hashtable markerExtraStringOverrideMap = new Hashtable();
		internal ChartTypeBase chartTypeHelper = null;
		internal ArrayList trendList = new ArrayList();

		/// <summary>
		/// Remove all datapoint marker fill objects
		/// </summary>
		public void RemoveAllDataPointMarkerFill () {
			dataPointBackgroundMap.Clear();
		}

		/// <summary>
		/// Return all hidden datapoints back to showne
		/// </summary>
		public void RemoveAllHiddenDataPoint () {
			hiddenDataPointMap.Clear();
		}

		/// <summary>
		/// Remove all datapoint explodes.  (Pie only)
		/// </summary>
		public void RemoveAllDataPointExplodes () {
			dataPointExplodeMap.Clear();
		}

		/// <summary>
		/// Remove all marker label overrides
		/// </summary>
		public void RemoveAllMarkerLabelOverrides () {
			markerLabelOverrideMap.Clear();
		}

		/// <summary>
		/// Remove all custom marker url overrides
		/// </summary>
		public void RemoveAllMarkerUrlOverrides () {
			markerUrlOverrideMap.Clear();
		}

		/// <summary>
		/// Remove all custom marker extra string overrides
		/// </summary>
		public void RemoveAllMarkerExtraStringOverrides () {
			markerExtraStringOverrideMap.Clear();
		}

		/// <summary>
		/// This method adds trend objects to the series drawing
		/// </summary>
		/// <param name="trend">Specifies the trend object to add to the series</param>
		/// <returns>the index for where the trend was placed</returns>
		public int AddTrend (TrendBase trend) {
			trend.SetSeriesDrawing (this);
			// ArrayList.Add returns the index of the new item, which equals the count before
			// adding. The trend is attached to this drawing before it is stored.
			int trendListCount = trendList.Add (trend);
			return trendListCount;
		}

		/// <summary>
		/// This method removes an existing Trend from the series at the specified index
		/// </summary>
		/// <param name="index">Specifies the trend to removed based on an index</param>
		public void RemoveTrend (int index) {
			try {
				// A negative index makes RemoveAt throw, and the catch ignores it, so any
				// out-of-range index leaves the list unchanged. Trends after the removed one shift
				// down by one index.
				if (index < trendList.Count) {
					trendList.RemoveAt(index);
				}
			}
			catch {
			}
		}

		/// <summary>
		/// This method removes all Trend objects for the series
		/// </summary>
		public void RemoveAllTrends () {
			trendList.RemoveRange (0, trendList.Count);
		}

		/// <summary>
		/// This method returns the trend object at the given index, or null if there is none
		/// </summary>
		public TrendBase GetTrend (int index) {
			if (index >= 0 &&
				index < trendList.Count) {
				return (TrendBase)trendList[index];
			}
			return null;
		}

		/// <summary>
		/// This method causes individual trend objects to recalculate if they are not
		/// up to date with changes to the Series
		/// </summary>
		/// <param name="startDataPoint">Specifies the starting datapoint into the series</param>
		/// <param name="endDataPoint">Specifies the ending datapoint into the series</param>
		/// <param name="xAxisMode">Specifies the mode of the X axis</param>
		internal void VerifyTrendObjCalulations (int startDataPoint, int endDataPoint, AxisMode xAxisMode) {

			// Loop through all trend objects calcuating the ones that need recalculating
			foreach (TrendBase trendObj in trendList) {
				// Only trends whose IsCalculated is false are recalculated. The others keep their
				// previous results whatever range is passed.
				if (!trendObj.IsCalculated) {
					trendObj.CalculateTrend(startDataPoint, endDataPoint, xAxisMode);
				}
			}
		}

		/// <summary>
		/// This method iterates over all the trend objects in a series and gets a DrawingObject that needs
		/// to be drawn.
		/// </summary>
		/// <param name="visObjList">This is the visObjList to add the trend drawing objects to</param>
		/// <param name="X">This is the X axis</param>
		/// <param name="Y">This is the Y axis</param>
		internal void GenerateTrendDrawingObjects (ArrayList visObjList, AxisX X, AxisY Y) {
			foreach (TrendBase trendObj in trendList) {
				trendObj.GenerateDrawingObjects(visObjList, X, Y);
			}
		}



		/// <summary>
		/// This method returns an Object for a given datapoint marker label
		/// </summary>
		/// <param name="dataPoint">Specifies the datapoint</param>
		public object GetUserMarkerLabel (int dataPoint) {
			object markerLabelObj = null;
			// Keys are boxed ints, which Hashtable matches by value. A null result means no
			// override, but a stored null is returned the same way.
			if (markerLabelOverrideMap.Contains (dataPoint)) {
				markerLabelObj = markerLabelOverrideMap[dataPoint];
			}
			return markerLabelObj;
		}

		/// <summary>
		/// This method sets an Object for a given datapoint marker label
		/// </summary>
		/// <param name="dataPoint">Specifies the datapoint</param>
		public void SetUserMarkerLabel (int dataPoint, object obj) {
			// Hashtable.Add throws ArgumentException when the point already has an entry. To
			// replace an override, clear the map first. The same applies to the URL, extra string,
			// fill and explode setters.
			markerLabelOverrideMap.Add (dataPoint, obj);
		}

		/// <summary>
		/// This method returns an Object for a given datapoint marker url
		/// </summary>
		/// <param name="dataPoint">Specifies the datapoint</param>
		public object GetUserMarkerUrl (int dataPoint) {
			object markerUrlObj = null;
			if (markerUrlOverrideMap.Contains (dataPoint)) {
				markerUrlObj = markerUrlOverrideMap[dataPoint];
			}
			return markerUrlObj;
		}

		/// <summary>
		/// This method sets an Object for a given datapoint marker url
		/// </summary>
		/// <param name="dataPoint">Specifies the datapoint</param>
		public void SetUserMarkerUrl (int dataPoint, object obj) {
			markerUrlOverrideMap.Add (dataPoint, obj);
		}

		/// <summary>
		/// This method returns an Object for a given datapoint marker ExtraString
		/// </summary>
		/// <param name="dataPoint">Specifies the datapoint</param>
		public object GetUserMarkerExtraString (int dataPoint) {
			object markerExtraStringObj = null;
			if (markerExtraStringOverrideMap.Contains (dataPoint)) {
				markerExtraStringObj = markerExtraStringOverrideMap[dataPoint];
			}
			return markerExtraStringObj;
		}

		/// <summary>
		/// This method sets an Object for a given datapoint marker extrastring
		/// </summary>
		/// <param name="dataPoint">Specifies the datapoint</param>
		public void SetUserMarkerExtraString (int dataPoint, object obj) {
			markerExtraStringOverrideMap.Add (dataPoint, obj);
		}

		/// <summary>
		/// This method returns it Series
		/// </summary>
		public SolvoTro.IxsaVex.SeriesData.Series GetSeries () {
			return series;
		}

		/// <summary>
		/// This method set the ChartTypeHelper
		/// </summary>
		internal void SetChartTypeHelper (ChartTypeBase chartTypeBase) {
			chartTypeHelper = null;
			chartTypeHelper = chartTypeBase;
		}

 		/// <summary>
		/// This method returns the color to use for a shaded datapoint marker
		/// </summary>
		internal Color GetDataPointColor (int dataPoint, bool shaded) {
			Color markerColor = GetDataPointColor(dataPoint);
			// We are using a form of the marker gradient to shade this marker
			if (shaded) {
				// Shading always uses the series MarkerFill.Shade3DAmount, even when the point has
				// its own fill.
				markerColor = DefaultColors.GetShadowColor(markerColor, MarkerFill.Shade3DAmount);
			}
			return markerColor;
		}
            
		/// <summary>
		/// This method returns the color to use for the given datapoint
		/// </summary>
		/// <param name="dataPoint">Specify zero based datapoint, use -1 to request the markersPrimaryColor</param>
		/// <returns></returns>
		internal Color GetDataPointColor (int dataPoint) {
			Color theColor;

			// This is the color alpha value to be used later
			int colorAlpha = 255;

			// Determine what type of marker this series is drawing
			// If the markerStyle is CurChartType look to the chartTypeHelper
			MarkerType curMarkerType = this.MarkerType;
			// CurChartType is resolved through chartTypeHelper, so SetChartTypeHelper must have
			// been called first. With no helper this throws NullReferenceException.
			if (curMarkerType == MarkerType.CurChartType) {
				curMarkerType = chartTypeHelper.GetDefaultMarkerType();
			}
			
			switch (curMarkerType) {
					/////////////////////
					// Bar, Area, Pie, Bubble Chart Marker Colors
					// These have a MarkerFill by default
					/////////////////////
				case SolvoTro.IxsaVex.Charting.MarkerType.Bar:
				case SolvoTro.IxsaVex.Charting.MarkerType.Area:
				case SolvoTro.IxsaVex.Charting.MarkerType.Pie:
				case SolvoTro.IxsaVex.Charting.MarkerType.Bubble:
					// The branch is chosen by the series-wide MarkerFill type, even when a point
					// has its own Background. From that Background only the matching colour and
					// its Transparency are used. A dataPoint of -1 never matches an override and
					// yields the series colour.
					switch (MarkerFill.BackgroundType) {
						case BackgroundType.Simple:
							theColor = MarkerFill.Color;
							// Transparency is a percentage converted to an alpha with integer
							// arithmetic. 0 gives 255, 25 gives 75*255/100 = 191, and 100 gives 0.
							// Color.FromArgb at the end throws if the result falls outside 0..255,
							// so Transparency must stay within 0..100.
							colorAlpha = (100 - MarkerFill.Transparency) * 255/100;
							if (dataPoint >=0 && dataPointBackgroundMap.Contains (dataPoint)) {
								theColor = ((Background)this.dataPointBackgroundMap[dataPoint]).Color;
								colorAlpha = Convert.ToInt32 ( (100 - ((Background)this.dataPointBackgroundMap[dataPoint]).Transparency) * 255/100);
							}
							break;
						case BackgroundType.Pattern:
							theColor = MarkerFill.PatternForegroundColor;
							colorAlpha = (100 - MarkerFill.Transparency) * 255/100;
							if (dataPoint >=0 && dataPointBackgroundMap.Contains (dataPoint)) {
								theColor = ((Background)this.dataPointBackgroundMap[dataPoint]).PatternForegroundColor;
								colorAlpha = Convert.ToInt32 ( (100 - ((Background)this.dataPointBackgroundMap[dataPoint]).Transparency) * 255/100);
							}
							break;
						case BackgroundType.Gradient:
							theColor = MarkerFill.GradientEndColor;
							colorAlpha = (100 - MarkerFill.Transparency) * 255/100;
							if (dataPoint >=0 && dataPointBackgroundMap.Contains (dataPoint)) {
								theColor = ((Background)this.dataPointBackgroundMap[dataPoint]).GradientEndColor;
								colorAlpha = Convert.ToInt32 ( (100 - ((Background)this.dataPointBackgroundMap[dataPoint]).Transparency) * 255/100);
							}
							break;
						case BackgroundType.Image:
						case BackgroundType.Texture:
							// Image and texture fills have no single colour. Black is returned at
							// full opacity because colorAlpha keeps its starting value of 255.
							theColor = Color.Black;
							break;
						default:
							theColor = Color.Black;
							break;
					}
					break;
					/////////////////////
					// Line, Scatter, Stick, Range, HighLow, CandleStick, and Polar chart Marker Colors
					// These have generally do not have a MarkerFill, just outline and lines
					/////////////////////
				case SolvoTro.IxsaVex.Charting.MarkerType.Line:
				case SolvoTro.IxsaVex.Charting.MarkerType.Scatter:
				case SolvoTro.IxsaVex.Charting.MarkerType.Stick:
				case SolvoTro.IxsaVex.Charting.MarkerType.Range:
				case SolvoTro.IxsaVex.Charting.MarkerType.HighLow:
				case SolvoTro.IxsaVex.Charting.MarkerType.CandleStick:
				case SolvoTro.IxsaVex.Charting.MarkerType.Polar:
				default:
					// Line-style markers take MarkerLine.Color with alpha 255. Per-point fill
					// overrides and fill transparency do not affect them.
					theColor = MarkerLine.Color;
					break;
			}

			// Reset the alpha using the precalculated value
			theColor = Color.FromArgb (colorAlpha, theColor.R, theColor.G, theColor.B);
			return theColor;
		}

		/// <summary>
		/// This method returns the primary color for this series
		/// </summary>
		public System.Drawing.Color GetMarkersPrimaryColor () {
			return GetDataPointColor(-1);
		}

		/// <summary>
		/// This method sets the color to use for datapoint -1.  It sets both MarkerFill.Color and MarkerLine.Color
		/// </summary>
		internal void SetMarkersPrimaryColor (System.Drawing.Color newColor) {
			// Setting both colours makes GetMarkersPrimaryColor return newColor's RGB for Simple
			// fills and for line-style markers. Pattern and Gradient fills still report their own
			// foreground and end colours, and the alpha still comes from Transparency.
			this.MarkerFill.Color = newColor;
			this.MarkerLine.Color = newColor;
		}


		/// <summary>
		/// Returns whether the given datapoint has a datapoint marker fill object defined or not.
		/// </summary>
		/// <param name="dataPoint">Specifies the datapoint to look up</param>
		/// <returns>whether there is a datapoint marker fill object for the given datapoint</returns>
		internal bool GetDataPointMarkerFillSpecified (int dataPoint) {
			return dataPointBackgroundMap.Contains (dataPoint);
		}

		/// <summary>
		/// This method returns the marker fill style for any datapoint.
		/// It will return the default fill Background for any datapoints that don't
		/// have custom Background datapoint objects assigned.
		/// </summary>
		/// <param name="dataPoint">This specifies the datapoint</param>
		/// <returns></returns>
		public Background GetDataPointMarkerFill (int dataPoint) {
			// Set the default return value
			Background returnBg = MarkerFill;

			// See if the dataPointBackgroundMap has a special Background to use for this datapoint
			if (dataPointBackgroundMap.Contains (dataPoint)) {
				returnBg = (Background)dataPointBackgroundMap[dataPoint];
			}
			return returnBg;
		}

		/// <summary>
		/// This method assigns a explicit background object for a given datapoint.  It will override
		/// any default background for the datapoint.
		/// </summary>
		public void SetDataPointMarkerFill (int dataPoint, Background dpBackground) {
			dataPointBackgroundMap.Add (dataPoint, dpBackground);
		}

		/// <summary>
		/// This method returns the explode percent for the overriden explode
		/// for this data point.  If no overridden explode exists, return to
		/// the current series explode percent.
		/// </summary>
		/// <param name="dataPoint">The datapoint to get the explode for</param>
		public int GetDataPointExplode (int dataPoint) {
			// Set the default return value
			int explodePercent = propExplodePercent;

			// See if the dataPointExplodeMap has a special explode percent to use for this datapoint
			if (dataPointExplodeMap.Contains (dataPoint)) {
				// The unboxing cast matches because SetDataPointExplode stores an int.
				explodePercent = (int)(dataPointExplodeMap[dataPoint]);
			}
			return explodePercent;
		}

		/// <summary>
		/// This method assigns a explicit explode percent for a given datapoint.  It will override
		/// any default explode percent for the datapoint.
		/// </summary>
		public void SetDataPointExplode (int dataPoint, int explodePercent) {
			dataPointExplodeMap.Add (dataPoint, explodePercent);
		}

		/// <summary>
		/// This method returns whether the datapoint is hidden (false) or visible (true)
		/// </summary>
		/// <param name="dataPoint">The datapoint number to inspect</param>
		/// <returns>Whether the given datapoint is hidden (false) or visible (true)</returns>
		public bool IsDataPointVisible (int dataPoint) {
			bool visible = true;
			if (hiddenDataPointMap.Contains(dataPoint)) {
				visible = false;
			}
			return visible;
		}

		/// <summary>
		/// This method hides the given datapoint if it is not already hidden.
		/// </summary>
		/// <param name="dataPoint">The datapoint to hide</param>
		public void HideDataPoint (int dataPoint) {
			// The check keeps Hashtable.Add from throwing for a point that is already hidden. Only
			// the key's presence matters; the stored true is never read.
			if (!hiddenDataPointMap.Contains(dataPoint)) {
				hiddenDataPointMap.Add (dataPoint, true);
			}
		}

		/// <summary>
		/// This method shows the given datapoint if it is currently hidden.
		/// </summary>
		/// <param name="dataPoint">The datapoint to show</param>
		public void ShowDataPoint (int dataPoint) {
			if (hiddenDataPointMap.Contains(dataPoint)) {
				hiddenDataPointMap.Remove(dataPoint);
			}
		}


		/// <summary>
		/// Property changed event handler, bubbles up the event
		/// </summary>
		protected  void PropertyChangedHandler(object sender, PropertyEventArgs e) {
			// Change events from child objects are re-raised from this object with the original
			// arguments.
			FirePropertyChangedEvent(e);
		}

		/// <summary>
		/// A negative or reversed request selects the whole series, 0 to MaxDataPoints - 1.
		/// Otherwise end is clamped to the last point. For example, 2..10 with MaxDataPoints 6
		/// gives start 2, end 5 and totalPoints 4. With MaxDataPoints 0 the whole-series case gives
		/// end -1 and totalPoints 0. A start past the last point gives a zero or negative total, so
		/// loops from start to end run no iterations.
		/// </summary>
		internal void CalcDataPointRange (int startDataPoint, int endDataPoint, out int start, out int end, out int totalPoints) {
			start = 0;
			end = 0;
			if ((startDataPoint < 0) || (endDataPoint < 0) || (endDataPoint < startDataPoint) )  {
				start = 0;
				end = MaxDataPoints - 1;
			} else {
				start = startDataPoint;
				end = Math.Min ( endDataPoint, MaxDataPoints - 1);
			}
			totalPoints = end - start + 1;
		}

		internal double standardErrorX = 0.0;
		internal double standardDevErrorX = 0.0;
		internal double standardErrorY = 0.0;
		internal double standardDevErrorY = 0.0;

		internal void ClearAllErrorValues () {
			standardDevErrorX = 0.0;
			standardDevErrorY = 0.0;
			standardErrorX = 0.0;
			standardErrorY = 0.0;
		}

		/// <summary>
		/// The standard error is the standard deviation divided by the square root of the visible
		/// sample count; a deviation of 4 over 16 visible points gives 1.0. The deviation is
		/// regenerated first because the division below reads standardDevErrorX or
		/// standardDevErrorY. Any component other than X is stored in the Y slot.
		/// </summary>
		internal void GenerateStandardError (SolvoTro.IxsaVex.SeriesData.SeriesComponent comp, ChartTypeBase chartTypeHelper, int startDataPoint, int endDataPoint) {
			int curPoint = 0;
			int endPoint = 0;
			int samplePoints = 0;

			int firstDataPoint = startDataPoint;
			int totalDataPoints = endDataPoint;

			int totalPoints = 0;
			CalcDataPointRange(firstDataPoint, totalDataPoints, out curPoint, out endPoint, out totalPoints);

			// Make sure we have standard dev values generated.
			GenerateStandardDeviationError (comp, chartTypeHelper, startDataPoint, endDataPoint);

			// This is where we need to figure out how many data points the user is looking at so we can calc our new flag.
			for (int i=curPoint; i<=endPoint; i++) {
				// Hidden points are excluded from the count, matching the sample used for the
				// deviation.
				if (this.IsDataPointVisible (i))
					samplePoints ++;
			}

			// With no visible points, including an empty range, 0 is stored instead of dividing by
			// zero.
			if (samplePoints > 0) {
				if (comp == SolvoTro.IxsaVex.SeriesData.SeriesComponent.X) {
					standardErrorX = standardDevErrorX/Math.Sqrt (samplePoints);
				} else {
					standardErrorY = standardDevErrorY/Math.Sqrt (samplePoints);
				}
			} else {
				if (comp == SolvoTro.IxsaVex.SeriesData.SeriesComponent.X) {
					standardErrorX = 0.0;
				} else {
					standardErrorY = 0.0;
				}
			}
		}

		/// <summary>
		/// This is the sample standard deviation of the visible points in the range, dividing by n
		/// - 1. For example, values 2, 4, 6 give mean 4, squared deviations 4, 0, 4, a sum of 8,
		/// 8/2 = 4, and a result of 2. With fewer than two visible points the result is 0. Any
		/// component other than X is stored in the Y slot.
		/// </summary>
		internal void GenerateStandardDeviationError (SolvoTro.IxsaVex.SeriesData.SeriesComponent comp, ChartTypeBase chartTypeHelper, 
			int startDataPoint, int endDataPoint) {
			int curPoint = 0;
			int endPoint = 0;

			int totalPoints = 0;
			CalcDataPointRange(startDataPoint, endDataPoint, out curPoint, out endPoint, out totalPoints);

			double runAccum = 0.0;
			double aveAccum = 0.0;
			double devAccum = 0.0;

			int samplePoints = 0;

			ArrayList varianceAccum = new ArrayList();
			try {
				// Get average for all points from start to end
				for (int i=curPoint; i<=endPoint; i++) {
					if (IsDataPointVisible (i)) {
						runAccum += GetSeries().GetValue(comp, i);
						samplePoints++;
						// The (double) unboxing casts below require GetValue to return double; a
						// value of any other type would throw InvalidCastException there.
						varianceAccum.Add(GetSeries().GetValue(comp, i));
					}
				}

				// Get average of this series
				if (samplePoints > 1) {
					aveAccum = runAccum/samplePoints;

					// Now calculate the deviations
					runAccum = 0.0;
					// We need to get an array going
					for (int i=0; i<varianceAccum.Count;i++) {
						varianceAccum[i] = Math.Pow((double)varianceAccum[i]-aveAccum,2);
						runAccum += (double)(varianceAccum[i]);
					}
					// devAccum is assigned only here or in the else branch, so if anything in the
					// try throws, the stored deviation is 0.
					devAccum = Math.Sqrt(runAccum/(samplePoints-1));
				} else {
					devAccum = 0.0;
					aveAccum = 0.0;
				}
			}
			catch (Exception){
			}

			if (comp == SolvoTro.IxsaVex.SeriesData.SeriesComponent.X) {
				standardDevErrorX = devAccum;
			} else {
				standardDevErrorY = devAccum;
			}
		}

		internal double GetStandardDeviationErrorX () {
			return standardDevErrorX;
		}
		internal double GetStandardDeviationErrorY () {
			return standardDevErrorY;
		}
		internal double GetStandardErrorX () {
			return standardErrorX;
		}
		internal double GetStandardErrorY () {
			return standardErrorY;
		}

		/// <summary>
		/// Elements are written in a fixed order that SerializeFromElement reads back by position.
		/// The catch swallows any failure. An exception midway, for example from
		/// SeriesName.ToString() when both this name and the series' name are null, silently drops
		/// every element after that point.
		/// </summary>
		protected override void SerializeToElement(XmlTextWriter writer, TemplateFlags flags) {
			try {
				writer.WriteElementString("mapToXPrime", MapToXPrime.ToString());
				writer.WriteElementString("mapToYPrime", MapToYPrime.ToString());
				writer.WriteElementString("markerOutlineEnabled", MarkerOutlineEnabled.ToString());
				
				writer.WriteElementString("markerLabelGap", MarkerLabelGap.ToString());
				writer.WriteElementString("markerLabelsOn", MarkerLabelsOn.ToString());

				writer.WriteElementString("colorCloseHigher", ColorCloseHigher.ToArgb().ToString());
				writer.WriteElementString("colorCloseLower", ColorCloseLower.ToArgb().ToString());

				writer.WriteElementString("tickWidthHigh", TickWidthHigh.ToString());
				writer.WriteElementString("tickWidthLow", TickWidthLow.ToString());
				writer.WriteElementString("tickWidthOpen", TickWidthOpen.ToString());
				writer.WriteElementString("tickWidthClose", TickWidthClose.ToString());
				
				writer.WriteElementString("candleStickBoxWidth", CandleStickBoxWidth.ToString());
                
				writer.WriteElementString("symbolsOn", SymbolsOn.ToString());
				writer.WriteElementString("linesOn", LinesOn.ToString());
				writer.WriteElementString("sticksOn", SticksOn.ToString());

				writer.WriteElementString("seriesName", SeriesName.ToString());

				writer.WriteElementString("pieSize", PieSize.ToString());
				writer.WriteElementString("doughnutThickness", DoughnutThickness.ToString());
				writer.WriteElementString("pieExplodePercent", PieExplodePercent.ToString());
				writer.WriteElementString("pieLabelLineLength", PieLabelLineLength.ToString());
				writer.WriteElementString("pieLabelThreshold", PieLabelThreshold.ToString());
				writer.WriteElementString("pieUnits", PieUnits.ToString());
				writer.WriteElementString("pieLabelLocation", PieLabelLocation.ToString());
				writer.WriteElementString("pie3DRotation", Pie3DRotation.ToString());
				writer.WriteElementString("pie3DThickness", Pie3DThickness.ToString());

				writer.WriteElementString("markerType", MarkerType.ToString());

				// WRITE OUT EACH OBJECT
				MarkerOutline.SerializeToTemplate(writer, flags, "markerOutline");
				MarkerLine.SerializeToTemplate(writer, flags, "markerLine");
				MarkerFill.SerializeToTemplate(writer, flags, "markerFill");
				// The element name "markerLableProperties" must be identical in all four write and
				// read methods, or saved templates no longer restore these label settings.
				MarkerLabelProperties.SerializeToTemplate(writer, flags, "markerLableProperties");
				this.Symbol.SerializeToTemplate(writer, flags, "symbol");
			}
			catch (Exception) {
			}
		}
		/// <summary>
		/// Each ReadElementString call expects the next element to carry the given name. This
		/// sequence must therefore match SerializeToElement exactly, in both order and spelling.
		/// Inserting or reordering one element on either side breaks every read after it. Any
		/// failure is swallowed, so the properties already read stay applied and the rest keep
		/// their current values.
		/// </summary>
		protected override void SerializeFromElement(XmlTextReader reader, TemplateFlags flags) {
			try 
			{			
				MapToXPrime = Convert.ToBoolean(reader.ReadElementString("mapToXPrime"));
				MapToYPrime = Convert.ToBoolean(reader.ReadElementString("mapToYPrime"));
				MarkerOutlineEnabled = Convert.ToBoolean(reader.ReadElementString("markerOutlineEnabled"));
				
				MarkerLabelGap = Convert.ToInt32(reader.ReadElementString("markerLabelGap"));
				MarkerLabelsOn = Convert.ToBoolean(reader.ReadElementString("markerLabelsOn"));

				ColorCloseHigher = Color.FromArgb(Convert.ToInt32(reader.ReadElementString("colorCloseHigher")));
				ColorCloseLower = Color.FromArgb(Convert.ToInt32(reader.ReadElementString("colorCloseLower")));

				TickWidthHigh = Convert.ToInt32(reader.ReadElementString("tickWidthHigh"));
				TickWidthLow = Convert.ToInt32(reader.ReadElementString("tickWidthLow"));
				TickWidthOpen = Convert.ToInt32(reader.ReadElementString("tickWidthOpen"));
				TickWidthClose = Convert.ToInt32(reader.ReadElementString("tickWidthClose"));
				
				CandleStickBoxWidth = Convert.ToInt32(reader.ReadElementString("candleStickBoxWidth"));
                
				SymbolsOn = Convert.ToBoolean(reader.ReadElementString("symbolsOn"));
				LinesOn = Convert.ToBoolean(reader.ReadElementString("linesOn"));
				SticksOn = Convert.ToBoolean(reader.ReadElementString("sticksOn"));

				SeriesName = reader.ReadElementString("seriesName");

				PieSize = Convert.ToInt32(reader.ReadElementString("pieSize"));
				DoughnutThickness = Convert.ToInt32(reader.ReadElementString("doughnutThickness"));
				PieExplodePercent = Convert.ToInt32(reader.ReadElementString("pieExplodePercent"));
				PieLabelLineLength = Convert.ToInt32(reader.ReadElementString("pieLabelLineLength"));
				PieLabelThreshold = Convert.ToInt32(reader.ReadElementString("pieLabelThreshold"));
				PieUnits = (PieUnits) Enum.Parse (typeof (PieUnits), reader.ReadElementString("pieUnits"), true);
				PieLabelLocation = (PieLabelLocation) Enum.Parse (typeof (PieLabelLocation), reader.ReadElementString("pieLabelLocation"), true);
				Pie3DRotation = Convert.ToInt32(reader.ReadElementString("pie3DRotation"));
				Pie3DThickness = Convert.ToInt32(reader.ReadElementString("pie3DThickness"));

				// In this format markerType is applied after the other simple properties, so its
				// setter's reconcile calls run after they have been set.
				MarkerType = (MarkerType) Enum.Parse (typeof (MarkerType), reader.ReadElementString("markerType"), true);

				// READ IN EACH OBJECT
				MarkerOutline.SerializeFromTemplate(reader, flags, "markerOutline");
				MarkerLine.SerializeFromTemplate(reader, flags, "markerLine");
				MarkerFill.SerializeFromTemplate(reader, flags, "markerFill");
				MarkerLabelProperties.SerializeFromTemplate(reader, flags, "markerLableProperties");
				this.Symbol.SerializeFromTemplate(reader, flags, "symbol");
			}
			catch (Exception) {
			}
		}


		/// <summary>
		/// This method is used by the TemplateLoader to serialize the properties of the Object to XML
		/// </summary>
		protected override void WriteToXmlNode(System.Xml.XmlDocument doc, TemplateFlags flags, System.Xml.XmlElement element) {

			// Simple properties are written only when XmlHelper.IgnoreDefaultValue returns false
			// for them. Child objects are appended only when WriteProperties returns a node.
			// Element names here must match the names ReadFromXmlNode looks for.
			try {
				// WriteElementString (First write the properties)
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"MarkerType")) {
					XmlHelper.WriteElementString(doc,element,"markerType",MarkerType.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"MapToXPrime")) {
					XmlHelper.WriteElementString(doc,element,"mapToXPrime",MapToXPrime.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"MapToYPrime")) {
					XmlHelper.WriteElementString(doc,element,"mapToYPrime",MapToYPrime.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"MarkerOutlineEnabled")) {
					XmlHelper.WriteElementString(doc,element,"markerOutlineEnabled",MarkerOutlineEnabled.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"MarkerLabelGap")) {
					XmlHelper.WriteElementString(doc,element,"markerLabelGap",MarkerLabelGap.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"MarkerLabelsOn")) {
					XmlHelper.WriteElementString(doc,element,"markerLabelsOn",MarkerLabelsOn.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"ColorCloseHigher")) {
					XmlHelper.WriteElementString(doc,element,"colorCloseHigher",ColorCloseHigher.ToArgb().ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"ColorCloseLower")) {
					XmlHelper.WriteElementString(doc,element,"colorCloseLower",ColorCloseLower.ToArgb().ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"TickWidthHigh")) {
					XmlHelper.WriteElementString(doc,element,"tickWidthHigh",TickWidthHigh.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"TickWidthLow")) {
					XmlHelper.WriteElementString(doc,element,"tickWidthLow",TickWidthLow.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"TickWidthOpen")) {
					XmlHelper.WriteElementString(doc,element,"tickWidthOpen",TickWidthOpen.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"TickWidthClose")) {
					XmlHelper.WriteElementString(doc,element,"tickWidthClose",TickWidthClose.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"CandleStickBoxWidth")) {
					XmlHelper.WriteElementString(doc,element,"candleStickBoxWidth",CandleStickBoxWidth.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"SymbolsOn")) {
					XmlHelper.WriteElementString(doc,element,"symbolsOn",SymbolsOn.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"LinesOn")) {
					XmlHelper.WriteElementString(doc,element,"linesOn",LinesOn.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"SticksOn")) {
					XmlHelper.WriteElementString(doc,element,"sticksOn",SticksOn.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"SticksOn")) {
					XmlHelper.WriteElementString(doc,element,"sticksOn",SticksOn.ToString());
				}
				// IgnoreSeriesName is honoured both when writing and when reading, so a template
				// saved without the name leaves the target's name untouched.
				if (!flags.IgnoreSeriesName && !XmlHelper.IgnoreDefaultValue(flags,this,"SeriesName")) {
					XmlHelper.WriteElementString(doc,element,"seriesName",SeriesName);
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"PieSize")) {
					XmlHelper.WriteElementString(doc,element,"pieSize",PieSize.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"DoughnutThickness")) {
					XmlHelper.WriteElementString(doc,element,"doughnutThickness",DoughnutThickness.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"PieExplodePercent")) {
					XmlHelper.WriteElementString(doc,element,"pieExplodePercent",PieExplodePercent.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"PieLabelLineLength")) {
					XmlHelper.WriteElementString(doc,element,"pieLabelLineLength",PieLabelLineLength.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"PieLabelThreshold")) {
					XmlHelper.WriteElementString(doc,element,"pieLabelThreshold",PieLabelThreshold.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"PieUnits")) {
					XmlHelper.WriteElementString(doc,element,"pieUnits",PieUnits.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"PieLabelLocation")) {
					XmlHelper.WriteElementString(doc,element,"pieLabelLocation",PieLabelLocation.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"Pie3DRotation")) {
					XmlHelper.WriteElementString(doc,element,"pie3DRotation",Pie3DRotation.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"Pie3DThickness")) {
					XmlHelper.WriteElementString(doc,element,"pie3DThickness",Pie3DThickness.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags,this,"Pie3DThickness")) {
					XmlHelper.WriteElementString(doc,element,"pie3DThickness",Pie3DThickness.ToString());
				}
                
				// Now write complex properties to child nodes
				XmlNode child = MarkerOutline.WriteProperties(doc, flags, "markerOutline");
				if (child != null) {
					element.AppendChild(child);
				}
				child = MarkerLine.WriteProperties(doc, flags, "markerLine");
				if (child != null) {
					element.AppendChild(child);
				}
				child = MarkerFill.WriteProperties(doc, flags, "markerFill");
				if (child != null) {
					element.AppendChild(child);
				}
				child = MarkerLabelProperties.WriteProperties(doc, flags, "markerLableProperties");
				if (child != null) {
					element.AppendChild(child);
				}
				child = this.Symbol.WriteProperties(doc, flags, "symbol");
				if (child != null) {
					element.AppendChild(child);
				}

				// Write out trend properties
				if (!flags.IgnoreTrends && TrendCount > 0) {
					XmlElement trendsElem = doc.CreateElement("trends");
					XmlElement trendElem;
					element.AppendChild(trendsElem);
					for (int i=0; i<TrendCount; i++) {
						TrendBase trendObj = GetTrend (i);
						if (trendObj != null) {
							trendElem = trendObj.WriteProperties (doc, flags, "trend");
							if (trendElem != null) {
								trendsElem.AppendChild (trendElem);
							}
						}
					}
				}
			}
			catch (Exception) {
			}
		}
    

		/// <summary>
		/// This method is called by the TemplateLoaded after the Object has been read from the XML Template file.  This
		/// will populate the Object back to its previous state.
		/// </summary>
		/// <param name="node">The XmlNode containing the serialized properties</param>
		protected override void ReadFromXmlNode(XmlNode node, TemplateFlags flags) {
			// Every element is optional here because WriteToXmlNode omits properties that
			// XmlHelper.IgnoreDefaultValue reports as skippable. A missing element leaves the
			// current value in place. markerType is read first, so the values that follow are
			// applied after its setter has run the chart type helper's reconcile calls.
			try {
				// We read simple properties before complex objects
				if (XmlHelper.DoesElementExist(node, "markerType")) {
					// Enum.Parse ignores case but throws on an unknown name. The catch then
					// abandons every remaining property, child object and trend.
					MarkerType = (MarkerType) Enum.Parse (typeof (MarkerType), XmlHelper.ReadElementString(node,"markerType"), true);
				}
				if (XmlHelper.DoesElementExist(node, "mapToXPrime")) {
					MapToXPrime = XmlHelper.ReadElementBoolean(node,"mapToXPrime");
				}
				if (XmlHelper.DoesElementExist(node, "mapToYPrime")) {
					MapToYPrime = XmlHelper.ReadElementBoolean(node,"mapToYPrime");
				}
				if (XmlHelper.DoesElementExist(node, "markerOutlineEnabled")) {
					MarkerOutlineEnabled = XmlHelper.ReadElementBoolean(node,"markerOutlineEnabled");
				}
				if (XmlHelper.DoesElementExist(node, "markerLabelGap")) {
					MarkerLabelGap = XmlHelper.ReadElementInt(node,"markerLabelGap");
				}
				if (XmlHelper.DoesElementExist(node, "markerLabelsOn")) {
					MarkerLabelsOn = XmlHelper.ReadElementBoolean(node,"markerLabelsOn");
				}
				if (XmlHelper.DoesElementExist(node, "colorCloseHigher")) {
					ColorCloseHigher = XmlHelper.ReadElementColor(node,"colorCloseHigher");
				}
				if (XmlHelper.DoesElementExist(node, "colorCloseLower")) {
					ColorCloseLower = XmlHelper.ReadElementColor(node,"colorCloseLower");
				}
				if (XmlHelper.DoesElementExist(node, "tickWidthHigh")) {
					TickWidthHigh = XmlHelper.ReadElementInt(node,"tickWidthHigh");
				}
				if (XmlHelper.DoesElementExist(node, "tickWidthLow")) {
					TickWidthLow = XmlHelper.ReadElementInt(node,"tickWidthLow");
				}
				if (XmlHelper.DoesElementExist(node, "tickWidthOpen")) {
					TickWidthOpen = XmlHelper.ReadElementInt(node,"tickWidthOpen");
				}
				if (XmlHelper.DoesElementExist(node, "tickWidthClose")) {
					TickWidthClose = XmlHelper.ReadElementInt(node,"tickWidthClose");
				}
				if (XmlHelper.DoesElementExist(node, "candleStickBoxWidth")) {
					CandleStickBoxWidth = XmlHelper.ReadElementInt(node,"candleStickBoxWidth");
				}
				if (XmlHelper.DoesElementExist(node, "symbolsOn")) {
					SymbolsOn = XmlHelper.ReadElementBoolean(node,"symbolsOn");
				}
				if (XmlHelper.DoesElementExist(node, "linesOn")) {
					LinesOn = XmlHelper.ReadElementBoolean(node,"linesOn");
				}
				if (XmlHelper.DoesElementExist(node, "sticksOn")) {
					SticksOn = XmlHelper.ReadElementBoolean(node,"sticksOn");
				}
				if (!flags.IgnoreSeriesName && XmlHelper.DoesElementExist(node, "seriesName")) {
					SeriesName = XmlHelper.ReadElementString(node,"seriesName");
				}
				if (XmlHelper.DoesElementExist(node, "pieSize")) {
					PieSize = XmlHelper.ReadElementInt(node,"pieSize");
				}
				if (XmlHelper.DoesElementExist(node, "doughnutThickness")) {
					DoughnutThickness = XmlHelper.ReadElementInt(node,"doughnutThickness");
				}
				if (XmlHelper.DoesElementExist(node, "pieExplodePercent")) {
					PieExplodePercent = XmlHelper.ReadElementInt(node,"pieExplodePercent");
				}
				if (XmlHelper.DoesElementExist(node, "pieLabelLineLength")) {
					PieLabelLineLength = XmlHelper.ReadElementInt(node,"pieLabelLineLength");
				}
				if (XmlHelper.DoesElementExist(node, "pieLabelThreshold")) {
					PieLabelThreshold = XmlHelper.ReadElementInt(node,"pieLabelThreshold");
				}
				if (XmlHelper.DoesElementExist(node, "pieUnits")) {
					PieUnits = (PieUnits) Enum.Parse (typeof (PieUnits), XmlHelper.ReadElementString(node,"pieUnits"), true);
				}
				if (XmlHelper.DoesElementExist(node, "pieLabelLocation")) {
					PieLabelLocation = (PieLabelLocation) Enum.Parse (typeof (PieLabelLocation), XmlHelper.ReadElementString(node,"pieLabelLocation"), true);
				}
				if (XmlHelper.DoesElementExist(node, "pie3DRotation")) {
					Pie3DRotation = XmlHelper.ReadElementInt(node,"pie3DRotation");
				}
				if (XmlHelper.DoesElementExist(node, "pie3DThickness")) {
					Pie3DThickness = XmlHelper.ReadElementInt(node,"pie3DThickness");
				}

				// Now do the child nodes
				if (XmlHelper.DoesElementExist(node, "markerOutline")) {
					MarkerOutline.ReadProperties(XmlHelper.GetChildNode(node,"markerOutline"), flags);
				}
				if (XmlHelper.DoesElementExist(node, "markerLine")) {
					MarkerLine.ReadProperties(XmlHelper.GetChildNode(node,"markerLine"), flags);
				}
				if (XmlHelper.DoesElementExist(node, "markerFill")) {
					MarkerFill.ReadProperties(XmlHelper.GetChildNode(node,"markerFill"), flags);
				}
				if (XmlHelper.DoesElementExist(node, "markerLableProperties")) {
					MarkerLabelProperties.ReadProperties(XmlHelper.GetChildNode(node,"markerLableProperties"), flags);
				}
				if (XmlHelper.DoesElementExist(node, "symbol")) {
					this.Symbol.ReadProperties(XmlHelper.GetChildNode(node,"symbol"), flags);
				}

				// Read in the trend properties
				if (!flags.IgnoreTrends) {
					XmlNode trendsNode = XmlHelper.GetChildNode(node,"trends");
					if (trendsNode != null) {
						XmlNodeList trendNodeList = trendsNode.SelectNodes("trend");
						for (int i=0; i<trendNodeList.Count; i++) {
							XmlNode trendNode = trendNodeList[i];
							TrendBase newTrendObj = TrendBase.CreateTrendFromXML(trendNode, flags); 
							if (newTrendObj != null) {
								AddTrend (newTrendObj);
							}
						}
					}
				}
			}
			catch (Exception) {
			}
		}


		/// <summary>
		/// This overriden ToString method returns the series name
		/// </summary>
		/// <returns>Series Name</returns>
		public override string ToString() {
			// This returns SeriesName, so it uses the same fallback to the series' name and can
			// return null.
			return SeriesName;
		}
	}
}
