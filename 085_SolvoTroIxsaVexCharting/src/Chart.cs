using System;
using System.IO;
using System.Runtime;
using System.Runtime.Remoting;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Xml;
using SolvoTro.IxsaVex.SeriesData;

namespace SolvoTro.IxsaVex.Charting 
{
	/// <summary>
	/// Chart is the main class that handles the plotting and charting of data.
	/// </summary>
	[CLSCompliant(true)]
	[TypeConverter(typeof(ChartConverter))]
	[Description("What type of description needs to go here?"), Browsable(true)]
	public partial class Chart
	{
		#region delegates and events

		public delegate void ChartReadTemplateEventHandler(object sender, EventArgs e);
		public delegate void ChartChangedEventHandler(object sender, ChartChangedEventArgs e);
		public delegate void ChartMouseEventHandler(object sender, ChartMouseEventArgs e);
		public delegate void ChartMarkerEventHandler(object sender, MarkerMouseEventArgs e);
		/// <summary>
		/// PrePaint and PostPaint handlers receive only the PaintEventArgs. Paint raises PrePaint
		/// after the background and border are drawn, and PostPaint after every chart object and
		/// any selection graphics, both with the graphics clipped to the chart rectangle.
		/// </summary>
		public delegate void PostPaintEventHandler(PaintEventArgs e);
		public delegate void PrePaintEventHandler(PaintEventArgs e);

		#endregion

		#region private data
		internal Template propTemplate;
		internal ChartType propChartType;
		internal Background propBackground;
		internal OleDBConnect propOleDBConnect;
		internal Border propBorder;
		internal Title propTitle;
		internal Grid propGrid;
		internal Legend propLegend;
		internal AnnotationCollection propAnnotationList;
		internal ChartEventWrapper propChartEventsToEnable;
		internal SeriesDrawingCollection propSeriesDrawingList;
		/// <summary>
		/// Used only for the whole-chart AREA entry of the image map. The URL and tooltip are
		/// attribute-encoded when written; the extra string is inserted as it stands.
		/// </summary>
		internal string propImageMapUrl;
		internal string propTooltipText;
		internal string propImageMapExtraString;
		internal bool propEnableWebHotSpots;
		internal bool propAutoSizeText;
		internal PropertyPageEnabler propRunTimeProperties;
		/// <summary>
		/// Gate for PropertyChangedHandler: while false, change notifications from child objects
		/// are dropped. Bulk operations save the value, clear it and restore it, so a burst of
		/// component changes ends in a single recalculation instead of one per change.
		/// </summary>
		internal bool propAutoInvalidate;
		/// <summary>
		/// The Size setter keeps this at least 200 by 200. Layout, clipping, export bitmaps,
		/// image-map coordinates and mouse clamping all derive their rectangles from it.
		/// </summary>
		internal System.Drawing.Size propSize;
		internal SmoothingMode propSmoothingMode;
		/// <summary>
		/// Created from propChartType by ChartTypeBase.CreateChartType and handed to each
		/// SeriesDrawing. Adding series, reconciling data and RecalcLayout call into it directly,
		/// so it must exist before any of them run.
		/// </summary>
		internal ChartTypeBase chartTypeHelper;
		/// <summary>
		/// Cursor most recently returned by the selected object's GetCursor during a mouse move. It
		/// is reapplied to Cursor.Current during dragging and resizing so the pointer shape holds
		/// for the whole gesture.
		/// </summary>
		internal Cursor theCursor;
		//
		private VisualChartObject selectedObject;
		/// <summary>
		/// Margin in pixels added around a selected object's rectangle when invalidating, so
		/// selection graphics drawn just outside the object are repainted too.
		/// </summary>
		private int selectionWidth = 5;
		/// <summary>
		/// Mouse gesture state. It is None between gestures, Drag while the selected object follows
		/// the pointer and Size while one of its handles is pulled; DragBegin and ResizeBegin set
		/// it, and DragEnd and ResizeEnd clear it.
		/// </summary>
		private enum DragOp
		{
			None,
			Drag,
			Size,
		}
		private DragOp dragOp                 = DragOp.None;
		private SizeHandle resizeHandle       = SizeHandle.None;
		/// <summary>
		/// Point that stays fixed during a resize. ResizeBegin takes it from the side or corner of
		/// the object's rectangle that lies opposite the grabbed handle.
		/// </summary>
		private Point resizeAnchorPoint       = new Point();
		/// <summary>
		/// Object bounds from the previous drag or resize step. They serve as the old region to
		/// invalidate and as the starting location and size for the next resize step.
		/// </summary>
		private Rectangle lastKnownRectangle  = new Rectangle();
		/// <summary>
		/// Distance from the selected object's location to the pointer at drag start, so the object
		/// keeps its position relative to the pointer instead of jumping its corner to it.
		/// </summary>
		private Size dragOffset               = new Size();
		/// <summary>
		/// Kind of mouse event in progress. Each ctrlEvent_ handler sets it first and resets it to
		/// None at the end, and ProcessMouseEvent and both Fire*MouseEvent methods read this field
		/// rather than their type argument.
		/// </summary>
		private EventType eventType           = EventType.None;
		internal string imageMapText = "";

		#endregion

		#region public properties
		
		/// <summary>
		/// Read-only: no setter exists, and the designer reaches it only through TemplateEditor.
		/// </summary>
		[Description("Press the button to see template options."), Browsable(true), ReadOnly(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Editor(typeof(TemplateEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Template Template
		{
			get { return propTemplate; }
		}
		
		//----------------------------------------------------------------------
		[Description("Determines the chart type."), Browsable(true), Category("Appearance"), NotifyParentProperty(true)]
		public ChartType ChartType
		{
			get { return propChartType; }
			// Assigning the type always rebuilds the chart-type helper and re-reconciles all
			// series through ChartTypeChanged, even when the new value equals the old one.
			set 
			{ 
				propChartType = value; 
				ChartTypeChanged();
			}
		}
		/// <summary>
		/// Designer serialization hook found by name: the chart type is persisted only when it
		/// differs from Line2D.
		/// </summary>
		private bool ShouldSerializeChartType() 
		{
			return (propChartType != ChartType.Line2D); 
		}
		//----------------------------------------------------------------------
		[Description("Expand to see background properties."), Browsable(true), Category("Appearance"), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public Background Background
		{
			get { return propBackground; }
		}
		//----------------------------------------------------------------------
		[Description("Expand to see Ole DB connection properties."),  Browsable(true), Category("Data"), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public OleDBConnect OleDBConnect
		{
			get { return propOleDBConnect; }
		}
		//----------------------------------------------------------------------
		[Browsable(true), Category("Appearance"), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public Border Border
		{
			get { return propBorder; }
		}
		//----------------------------------------------------------------------
		[Description("Expand to see title properties."), Browsable(true), ReadOnly(true), Category("Chart Objects"), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public Title ChartTitle
		{
			get { return  propTitle; }
		}
		//----------------------------------------------------------------------
		[Description("Expand to see Grid properties."), Browsable(true), Category("Chart Objects"), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public Grid Grid
		{
			get { return propGrid; }
		}
		//----------------------------------------------------------------------
		[Description("Expand to see Legend properties."), Browsable(true), Category("Chart Objects"), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public Legend Legend
		{
			get { return  propLegend; }
		}
		//----------------------------------------------------------------------
		[Description("Press the button to pop up the annotation list dialog."), Editor(typeof(AnnotationListEditor), typeof(System.Drawing.Design.UITypeEditor)), Browsable(true), Category("Chart Objects"), DefaultValue(0), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public AnnotationCollection AnnotationList
		{
			get { return propAnnotationList; }
		}
		//----------------------------------------------------------------------
		[Description("Expand to see possible Chart events."), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty), NotifyParentProperty(true)]
		public ChartEventWrapper ChartEventsToEnable
		{
			get { return propChartEventsToEnable; }
		}
		//----------------------------------------------------------------------
		[Description("Press the button to pop up the SeriesDrawingList dialog."), Editor(typeof(SeriesDrawingListEditor), typeof(System.Drawing.Design.UITypeEditor)), Browsable(true), Category("Data"), DefaultValue(0), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public SeriesDrawingCollection SeriesDrawingList
		{
			get { return propSeriesDrawingList; }
		}
		//----------------------------------------------------------------------
		[Description("Indicates the URL to load when the chart is clicked on."), Browsable(true), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string ImageMapUrl
		{
			get { return propImageMapUrl; } 
			set { propImageMapUrl = value; }
		}
		//----------------------------------------------------------------------
		[Description("Indicates the text to display in the popup tooltip."), Browsable(true), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TooltipText
		{ 
			get { return propTooltipText; } 
			set { propTooltipText = value; } 
		}
		//----------------------------------------------------------------------
		[Description("Specifies an extra string to embed in the chart's image map entry."), Browsable(true), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string ImageMapExtraString
		{ 
			get { return propImageMapExtraString; } 
			set { propImageMapExtraString = value; } 
		}
		//----------------------------------------------------------------------
		[Description("Specifies whether or not to enable hot spots for web images."), Browsable(true), DefaultValue(true), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool EnableWebHotSpots
		{ 
			get { return propEnableWebHotSpots; } 
			set { propEnableWebHotSpots = value; } 
		}
		//----------------------------------------------------------------------
		[Description("Toggles all the element level AutoSizeText properties."), Browsable(true), DefaultValue(true), RefreshProperties(RefreshProperties.All), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool AutoSizeText
		{ 
			get { return propAutoSizeText; } 
			// Pushes the flag to the title and to every annotation currently in the list.
			// Annotations added later keep their own setting, and the legend and grid are not
			// touched.
			set 
			{ 
				propAutoSizeText = value; 
				this.ChartTitle.AutoSizeText = propAutoSizeText;
				foreach(Annotation annotation in this.propAnnotationList)
				{ 
					annotation.AutoSizeText = propAutoSizeText; 
				}
			} 
		}
		//----------------------------------------------------------------------
		[Description("Expand to see run-time property options."), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty), NotifyParentProperty(true)]
		public PropertyPageEnabler RunTimeProperties
		{
			get { return propRunTimeProperties; }
		}
		//----------------------------------------------------------------------
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoInvalidate
		{
			get { return propAutoInvalidate; }
			set { propAutoInvalidate = value; }
		}
		//----------------------------------------------------------------------
		[Browsable(false)]
		public Size Size
		{ 
			get { return propSize; } 
			// Each dimension is raised to at least 200 independently. For example, assigning 150
			// by 500 stores 200 by 500.
			set
			{ 
				propSize = value; 
				if (propSize.Height < 200)
				{ 
					propSize.Height = 200; 
				}
				if (propSize.Width < 200)
				{ 
					propSize.Width = 200; 
				}
			} 
		}
		//----------------------------------------------------------------------
		[Description("Modifies smoothing mode (anti-aliasing) of lines and curves of chart."), Browsable(false), DefaultValue(SmoothingMode.AntiAlias), ReadOnly(false), NotifyParentProperty(true)]
		public SmoothingMode SmoothingMode
		{ 
			get { return propSmoothingMode; } 
			// Paint assigns this value to Graphics.SmoothingMode, which does not accept Invalid,
			// so Invalid is stored as None.
			set 
			{ 
				if (value == SmoothingMode.Invalid)
				{ 
					value = SmoothingMode.None; 
				}
				this.propSmoothingMode = value; 
			} 
		}
		#endregion

		#region public events

		/// <summary>
		/// Raised only at the end of ReadChartProperties; ReadTemplate does not raise it.
		/// </summary>
		[Browsable(false)]
		public event ChartReadTemplateEventHandler ChartReadTemplateEvent;
		/// <summary>
		/// Raised from FireChartChangedEvent with Invalidate always true. The rectangle is either
		/// the whole chart or the inflated bounds of an object being selected, dragged or resized.
		/// </summary>
		[Browsable(false)]
		public event ChartChangedEventHandler ChartChangedEvent;
		/// <summary>
		/// Each chart mouse event fires only when its matching Enable flag in ChartEventsToEnable
		/// is set. The click event fires on both button down and button up, told apart by the
		/// ButtonState in the arguments.
		/// </summary>
		[Browsable(false)]
		public event ChartMouseEventHandler MouseClickChartEvent;
		[Browsable(false)]
		public event ChartMouseEventHandler MouseMoveChartEvent;
		[Browsable(false)]
		public event ChartMouseEventHandler MouseHoverChartEvent;
		[Browsable(false)]
		public event ChartMouseEventHandler MouseWheelChartEvent;
		/// <summary>
		/// Marker events follow the marker Enable flags and fire only when the Grid reports the
		/// pointer inside it.
		/// </summary>
		[Browsable(false)]
		public event ChartMarkerEventHandler MouseClickMarkerEvent;
		[Browsable(false)]
		public event ChartMarkerEventHandler MouseMoveMarkerEvent;
		[Browsable(false)]
		public event ChartMarkerEventHandler MouseHoverMarkerEvent;
		[Browsable(false)]
		public event ChartMarkerEventHandler MouseWheelMarkerEvent;
		[Browsable(false)]
		public event PostPaintEventHandler OnPostPaintEvent;
		[Browsable(false)]
		public event PrePaintEventHandler OnPrePaintEvent;
		
		#endregion
		
		//destructor
		~Chart() 
		{ 
			// Detaches PropertyChangedHandler from the child objects during finalization.
			UnregisterForEvents();
		}

		#region member functions (public)
		
		/// <summary>
		/// Removing a newly built delegate works because delegates compare equal by target and
		/// method. Only annotations still in the list are detached, and each call removes at most
		/// one subscription per object.
		/// </summary>
		protected void UnregisterForEvents()
		{
			propBackground.PropertyChangedEvent          -= new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
			propBorder.PropertyChangedEvent              -= new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
			propGrid.PropertyChangedEvent                -= new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
			propLegend.PropertyChangedEvent              -= new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
			propTitle.PropertyChangedEvent               -= new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
			propOleDBConnect.PropertyChangedEvent        -= new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
			foreach(Annotation annotation in AnnotationList)
			{
				annotation.PropertyChangedEvent          -= new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
			}
		}
		//file handling functions
		public void WriteTemplate(string filename, TemplateFlags flags)
		{ 
			// Produces an indented document holding a comment and a single 'chart' element filled
			// by SerializeToTemplate. Any exception, including one from creating the file, is
			// caught and dropped, so the caller receives no failure signal.
			try
			{ 
				XmlTextWriter writer = new XmlTextWriter(filename, null);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteComment("SolvoTro Chart Template");
				this.SerializeToTemplate(writer, flags, "chart");
				writer.WriteEndDocument();
				
				writer.Flush();
                writer.Close();
			}
			catch(Exception )
			{ 
				
			}
		}
		//----------------------------------------------------------------------
		public void WriteTemplate(Stream stream, TemplateFlags flags)
		{ 
			try
			{ 
				// Unlike the filename overload, the writer is flushed but not closed, which leaves
				// the caller's stream open and positioned after the document.
				XmlTextWriter writer = new XmlTextWriter(stream, null);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteComment("SolvoTro Chart Template");
				this.SerializeToTemplate(writer, flags, "chart");
				writer.WriteEndDocument();
				
				writer.Flush();
			}
			catch(Exception )
			{ 
				
			}
		}
		//----------------------------------------------------------------------
		public void ReadTemplate(string filename, TemplateFlags flags)
		{
			// Notifications stay off while the template overwrites many properties, so none of
			// them triggers its own layout pass; the saved value is restored after the try block.
			bool saveAutoInvalidate = this.AutoInvalidate;
			this.AutoInvalidate = false;
						
			try
			{
				XmlTextReader reader = new XmlTextReader(filename);
				// With no resolver, external references such as DTDs are not fetched while
				// reading.
				reader.XmlResolver = null;
				
				// SerializeFromTemplate writes the chart type straight into propChartType,
				// bypassing the ChartType setter and therefore ChartTypeChanged, so the helper is
				// rebuilt by hand below.
				this.SerializeFromTemplate(reader, flags, "chart");
				
				reader.Close();
				
				// set the chart type helper
				chartTypeHelper = null;
				// Order matters: the helper needs its support data before activating axes, and
				// each series must hold the new helper before its data is reconciled.
				chartTypeHelper = ChartTypeBase.CreateChartType(propChartType);
				this.chartTypeHelper.SetSupportData(this.SeriesDrawingList, this.Grid);
				this.chartTypeHelper.ActivateAxis(this.SeriesDrawingList, this.Grid);
				foreach (SeriesDrawing seriesDrawing in this.SeriesDrawingList)
				{ 
					seriesDrawing.SetChartTypeHelper(chartTypeHelper);
				}
				ReconcileDataAndRecalcForCodeGen();
			}
			catch(Exception)
			{ 
			}
				
			// Runs whether or not reading succeeded, so the chart always ends with its previous
			// AutoInvalidate value and a fresh reconcile and layout.
			this.AutoInvalidate = saveAutoInvalidate;
			this.ReconcileDataAndRecalc();
		}
		//----------------------------------------------------------------------
		protected void SerializeToTemplate(XmlTextWriter writer, TemplateFlags flags, string elementName)
		{
			try
			{
				// Element order here is the exact order SerializeFromTemplate expects. Adding,
				// removing or reordering a child means changing both methods together.
				writer.WriteStartElement(elementName);
				
				writer.WriteElementString("chartType", this.ChartType.ToString());
				writer.WriteElementString("width", this.Size.Width.ToString());
				writer.WriteElementString("height", this.Size.Height.ToString());
				writer.WriteElementString("imageMapUrl", this.ImageMapUrl);
				writer.WriteElementString("tooltipText", this.TooltipText);

				this.Background.SerializeToTemplate(writer, flags, "chartBackground");
				this.Border.SerializeToTemplate(writer, flags, "chartBorder");
				this.SeriesDrawingList.SerializeToTemplate(writer, flags, "seriesDrawingList");
				this.Grid.SerializeToTemplate(writer, flags, "grid");
				this.ChartTitle.SerializeToTemplate(writer, flags, "chartTitle");
				this.Legend.SerializeToTemplate(writer, flags, "legend");
				this.AnnotationList.SerializeToTemplate(writer, flags, "annotationList");
				
				writer.WriteEndElement();
			}
			catch(Exception )
			{ 
			}
		}
		//----------------------------------------------------------------------
		protected void SerializeFromTemplate(XmlTextReader reader, TemplateFlags flags, string elementName)
		{
			try
			{
				// ReadElementString and ReadStartElement require each named element to appear
				// next, in order; a missing or misplaced element throws, and the catch below stops
				// reading at that point with earlier values already applied.
				reader.ReadStartElement(elementName);
				
				// Parsing ignores case, so 'line2d' and 'Line2D' give the same value.
				this.propChartType = (ChartType)Enum.Parse(typeof(ChartType), reader.ReadElementString("chartType"), true);
				int width = Convert.ToInt32(reader.ReadElementString("width"));
				int height = Convert.ToInt32(reader.ReadElementString("height"));
				// Goes through the Size setter, so a stored width or height under 200 comes back
				// as 200.
				this.Size = new Size(width, height);
				this.ImageMapUrl = reader.ReadElementString("imageMapUrl");
				this.TooltipText = reader.ReadElementString("tooltipText");

				this.Background.SerializeFromTemplate(reader, flags, "chartBackground");
				this.Border.SerializeFromTemplate(reader, flags, "chartBorder");
				this.SeriesDrawingList.SerializeFromTemplate(reader, flags, "seriesDrawingList");
				this.Grid.SerializeFromTemplate(reader, flags, "grid");
				this.ChartTitle.SerializeFromTemplate(reader, flags, "chartTitle");
				this.Legend.SerializeFromTemplate(reader, flags, "legend");
				this.AnnotationList.SerializeFromTemplate(reader, flags, "annotationList");
				
				reader.ReadEndElement();
			}
			catch(Exception )
			{ 
			}
		}
		//----------------------------------------------------------------------
		public void ReadProperties(XmlNode node, TemplateFlags flags)
		{
			try
			{
				// A missing element leaves the current value untouched, so a properties file may
				// hold any subset of settings. Any exception is caught, and everything applied
				// before it stays in effect.
				if (XmlHelper.DoesElementExist(node, "chartType"))
				{ 
					this.propChartType = (ChartType)Enum.Parse(typeof(ChartType), XmlHelper.ReadElementString(node, "chartType"), true);
				}
				
				// set the chartTypeHelper ... this needs to be early in reading due to the names.
				this.chartTypeHelper = null;
				this.chartTypeHelper = ChartTypeBase.CreateChartType(this.propChartType);

				// The flag chooses whether axes are activated before the child properties are read
				// or after, at the point further down; exactly one of the two ActivateAxis calls
				// runs per read.
				if (flags.ReconcileAxisBeforeReadingProperties)
				{
					this.chartTypeHelper.ActivateAxis(this.SeriesDrawingList, this.Grid);
				}
				
				if (!flags.IgnoreChartSize)
				{
					// Starts from the current size so either dimension may be absent. For example,
					// with a current size of 400 by 300 and only a width of 640 in the node, the
					// result is 640 by 300.
					int width = this.Size.Width, height = this.Size.Height;
					if (XmlHelper.DoesElementExist(node, "width"))
					{ 
						width = XmlHelper.ReadElementInt(node, "width");
					}
					if (XmlHelper.DoesElementExist(node, "height"))
					{ 
						height = XmlHelper.ReadElementInt(node, "height");
					}
					this.Size = new Size(width, height);
				}
				
				if (XmlHelper.DoesElementExist(node, "imageMapUrl"))
				{ 
					this.ImageMapUrl = XmlHelper.ReadElementString(node, "imageMapUrl");
				}
				if (XmlHelper.DoesElementExist(node, "tooltipText"))
				{ 
					this.TooltipText = XmlHelper.ReadElementString(node, "tooltipText");
				}

				// Child sections are located by name rather than position, so their order in the
				// file does not matter here. Annotations are not read by this method.
				if (XmlHelper.DoesElementExist(node, "chartBackground"))
				{ 
					this.Background.ReadProperties(XmlHelper.GetChildNode(node, "chartBackground"), flags);
				}
				if (XmlHelper.DoesElementExist(node, "chartBorder"))
				{ 
					this.Border.ReadProperties(XmlHelper.GetChildNode(node, "chartBorder"), flags);
				}
				if (XmlHelper.DoesElementExist(node, "chartTitle"))
				{ 
					this.ChartTitle.ReadProperties(XmlHelper.GetChildNode(node, "chartTitle"), flags);
				}
				if (XmlHelper.DoesElementExist(node, "legend"))
				{ 
					this.Legend.ReadProperties(XmlHelper.GetChildNode(node, "legend"), flags);
				}
				if (XmlHelper.DoesElementExist(node, "grid"))
				{ 
					this.Grid.ReadProperties(XmlHelper.GetChildNode(node, "grid"), flags);
				}
				if (XmlHelper.DoesElementExist(node, "seriesDrawingList"))
				{ 
					this.SeriesDrawingList.ReadProperties(XmlHelper.GetChildNode(node, "seriesDrawingList"), flags);
				}

				// Support data is set after the series list and grid have been read, so the helper
				// sees the loaded objects.
				this.chartTypeHelper.SetSupportData(this.SeriesDrawingList, this.Grid);
				if (!flags.ReconcileAxisBeforeReadingProperties)
				{
					this.chartTypeHelper.ActivateAxis(this.SeriesDrawingList, this.Grid);
				}
				
				// set it on all of the series drawings
				foreach (SeriesDrawing seriesDrawing in this.SeriesDrawingList)
				{ 
					// Every series, including ones just created by reading, is given the helper
					// before the final reconcile.
					seriesDrawing.SetChartTypeHelper(this.chartTypeHelper);
				}
				ReconcileDataAndRecalcForCodeGen();
			}
			catch(Exception )
			{ 
			}
		}
		//----------------------------------------------------------------------
		public void ReadChartProperties(string filename, TemplateFlags flags)
		{
			// A null flags argument is replaced with a default TemplateFlags, because
			// ReadProperties reads members of flags.
			TemplateFlags newFlags = flags;

			if (flags == null)
			{ 
				newFlags = new TemplateFlags();
			}

			bool saveAutoInvalidate = this.AutoInvalidate;
			this.AutoInvalidate = false;

			XmlTextReader reader = null;
			XmlDocument doc = new XmlDocument();
			Exception loadError = null;
			try
			{ 
				reader = new XmlTextReader(filename);
				reader.XmlResolver = null;
				// ReadProperties catches its own errors, so an exception stored here mostly comes
				// from opening or parsing the file.
				doc.Load(reader);
				XmlElement nodeList = doc.DocumentElement;
				this.ReadProperties(nodeList, newFlags);
			}
			catch(Exception ex)
			{ 
				loadError = ex;
			}
			finally
			{ 
				doc = null;
				// The reader is closed on both success and failure.
				if(reader != null) { reader.Close(); }
			}
			// Restored before the recalculation so that later component changes are reported
			// again.
			this.AutoInvalidate = saveAutoInvalidate;

			this.ReconcileDataAndRecalc();
			// The event fires whether or not the file was read; a load failure is then passed on
			// to the caller.
			this.FireChartReadTemplateEvent();
			// The stored exception is rethrown only after AutoInvalidate has been restored, the
			// layout recalculated and the read event raised.
			if (loadError != null)
				throw loadError;
		}
		//----------------------------------------------------------------------
		public XmlElement WriteProperties(XmlDocument doc, TemplateFlags flags, string nodeName)
		{
			// Builds an element named nodeName, adding chart-level values and one child per
			// component; a component returning null is skipped. Annotations are not written,
			// matching ReadProperties.
			XmlElement root = doc.CreateElement(nodeName);
			
			try
			{
				// IgnoreDefaultValue can leave out a value equal to its default, so a properties
				// file records only what differs.
				if (!XmlHelper.IgnoreDefaultValue(flags, this, "ChartType"))
				{ 
					XmlHelper.WriteElementString(doc, root, "chartType", this.ChartType.ToString());
				}
				// Width and height are written together or not at all, depending on
				// IgnoreChartSize.
				if (!flags.IgnoreChartSize)
				{ 
					XmlHelper.WriteElementString(doc, root, "width", this.Size.Width.ToString());
					XmlHelper.WriteElementString(doc, root, "height", this.Size.Height.ToString());
				}
				if (!XmlHelper.IgnoreDefaultValue(flags, this, "ImageMapUrl"))
				{
					XmlHelper.WriteElementString(doc, root, "imageMapUrl", this.ImageMapUrl);
				}
				if (!XmlHelper.IgnoreDefaultValue(flags, this, "TooltipText"))
				{ 
					XmlHelper.WriteElementString(doc, root, "tooltipText", this.TooltipText);
				}

				XmlNode child = this.Background.WriteProperties(doc, flags, "chartBackground");
				if (child != null) 
				{ 
					root.AppendChild(child); 
				}
				child = this.Border.WriteProperties(doc, flags, "chartBorder");
				if (child != null) 
				{ 
					root.AppendChild(child); 
				}
				child = this.ChartTitle.WriteProperties(doc, flags, "chartTitle");
				if (child != null) 
				{ 
					root.AppendChild(child); 
				}
				child = this.Legend.WriteProperties(doc, flags, "legend");
				if (child != null) 
				{ 
					root.AppendChild(child); 
				}
				child = this.Grid.WriteProperties(doc, flags, "grid");
				if (child != null) 
				{ 
					root.AppendChild(child); 
				}
				child = this.SeriesDrawingList.WriteProperties(doc, flags, "seriesDrawingList");
				if (child != null) 
				{ 
					root.AppendChild(child); 
				}
			}
			catch(Exception )
			{ 
			}
			
			// An element with no children becomes null. Callers must check for null, and
			// WriteChartProperties writes no file in that case.
			if (!root.HasChildNodes) { root = null; }
			return root;
		}
		//----------------------------------------------------------------------
		public void WriteChartProperties(string filename, TemplateFlags flags)
		{ 
			TemplateFlags newFlags = flags;

			if (flags == null)
			{ 
				newFlags = new TemplateFlags();
			}

			try
			{
				XmlDocument doc = new XmlDocument();
				XmlElement chartNode = this.WriteProperties(doc, newFlags, "chart");
				// When nothing qualifies for writing, the file is neither created nor overwritten.
				if (chartNode != null)
				{ 
					doc.AppendChild(chartNode);

					XmlTextWriter writer = new XmlTextWriter(filename, null);
					writer.Formatting = Formatting.Indented;
					writer.WriteStartDocument();
					writer.WriteComment("SolvoTro Chart Properties");
            
					doc.WriteTo(writer);
            
					writer.WriteEndDocument();
					writer.Flush();
					writer.Close();
				}
			}
			catch(Exception )
			{ 
			}
		}
		//----------------------------------------------------------------------
		public string WriteImageMapString()
		{ 
			// Uses 'ChartImageMap' as the MAP name.
			return WriteImageMapString("ChartImageMap");
		}
		//----------------------------------------------------------------------
		public string WriteImageMapString(string ImageMapName)
		{ 
			// Builds an HTML MAP block: the components' own AREA entries first, then one RECT
			// covering the whole chart. For a 400 by 300 chart the last entry carries COORDS "0,0
			// 400,300", and areas listed earlier take precedence in browsers over this catch-all.
			string text = "";
			text = "";
			text += System.Environment.NewLine;
			text += "<";
			text += "MAP NAME=";
			text += "\"";
			// ImageMapName must not be null because its Length is read. An empty name falls back
			// to 'chartmap'.
			if (ImageMapName.Length > 0)
			{
				text += ImageMapName.ToString();
			}
			else
			{ 
				text += "chartmap";
			}
			text += "\"";
			text += ">";
			// Title, annotations, legend and grid each add their own entries, in that order.
			text += propTitle.WriteImageMapString();
			text += propAnnotationList.WriteImageMapString();
			text += propLegend.WriteImageMapString();
			text += propGrid.WriteImageMapString();

			// now write out the image map information for the entire chart object
			text += System.Environment.NewLine;
			text += "<";
			text += "AREA SHAPE=";
			text += "RECT";
			text += " ";
			text += "COORDS=";
			text += "\"";
			Point topLeft = new Point(0, 0);
			Point bottomRight = new Point(this.Size.Width, this.Size.Height);
			StringBuilder stringBuilder = new StringBuilder();
			text += stringBuilder.AppendFormat("{0},{1} {2},{3}", topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y).ToString();
			
			text += "\"";
			text += " ";
			text += "HREF=";
			text += "\"";
			// HtmlAttributeEncode escapes characters such as quotes and ampersands, so the URL and
			// tooltip cannot end the attribute early.
			text += HttpUtility.HtmlAttributeEncode(ImageMapUrl);
			text += "\"";
			text += " ";
			text += "ALT=";
			text += "\"";
			text += HttpUtility.HtmlAttributeEncode(TooltipText);
			text += "\"";
			// Inserted unencoded directly before the closing '>', so whatever it holds becomes
			// part of the AREA tag.
			text += ImageMapExtraString;
			text += ">";

			text += System.Environment.NewLine;
			text += "</";
			text += "MAP";
			text += ">";
			text += System.Environment.NewLine;
			
			return text;
		}
		//----------------------------------------------------------------------
		internal void RenderImageMap(HtmlTextWriter output, string ImageMapName)
		{ 
			// Writes the same markup as WriteImageMapString straight to the page writer, but only
			// when EnableWebHotSpots is true; otherwise nothing is emitted.
			if (!this.propEnableWebHotSpots)
			{ 
				return;
			}
			output.Write(output.NewLine);
			output.Write('<');
			output.Write("MAP NAME=");
			output.Write('\"');
			if (ImageMapName.Length > 0)
			{
				output.Write(ImageMapName.ToString());
			}
			else
			{ 
				output.Write("chartmap");
			}
			output.Write('\"');
			output.Write('>'); 
			
			// Components write their entries directly to the output, in the same order the string
			// version uses.
			this.propTitle.WriteImageMapInfo(output); 
			this.propAnnotationList.WriteImageMapInfo(output); 
			this.propLegend.WriteImageMapInfo(output); 
			this.propGrid.WriteImageMapInfo(output); 

			// now write out the image map information for the entire chart object
			output.Write(output.NewLine);
			output.Write('<');
			output.Write("AREA SHAPE=");
			output.Write("RECT");
			output.Write(' ');
			output.Write("COORDS=");
			output.Write('\"');
			Point topLeft = new Point(0, 0);
			Point bottomRight = new Point(this.Size.Width, this.Size.Height);
			StringBuilder stringBuilder = new StringBuilder();
			string imageMapLocation = stringBuilder.AppendFormat("{0},{1} {2},{3}", topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y).ToString();
			output.Write(imageMapLocation);
			
			output.Write('\"');
			output.Write(' ');
			output.Write("HREF=");
			output.Write('\"');
			output.Write(HttpUtility.HtmlAttributeEncode(ImageMapUrl));
			output.Write('\"');
			output.Write(' ');
			output.Write("ALT=");
			output.Write('\"');
			output.Write(HttpUtility.HtmlAttributeEncode(TooltipText));
			output.Write('\"');
			output.Write(this.ImageMapExtraString);
			output.Write('>');

			output.Write(output.NewLine);
			output.Write("</");
			output.Write("MAP");
			output.Write('>');
			output.Write(output.NewLine);
		}
		//----------------------------------------------------------------------
		private void CreateTitle()
		{
			// Creates the title if absent and always subscribes it to PropertyChangedHandler. Each
			// call adds another subscription, so calling it twice makes the handler run twice for
			// every change. The four methods below follow the same rule.
			if (propTitle == null)
			{ 
				propTitle = new Title();
			}
			propTitle.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
		}
		//----------------------------------------------------------------------
		private void CreateLegend()
		{
			if (propLegend == null)
			{ 
				propLegend = new Legend();
			}
			propLegend.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
		}
		//----------------------------------------------------------------------
		private void CreateGrid()
		{
			if (propGrid == null)
			{ 
				propGrid = new Grid();
			}
			propGrid.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
		}
		//----------------------------------------------------------------------
		private void CreateBackground()
		{
			if (propBackground == null)
			{ 
				propBackground = new Background();
			}
			propBackground.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
		}
		//----------------------------------------------------------------------
		private void CreateBorder()
		{
			if (propBorder == null)
			{ 
				propBorder = new Border();
			}
			propBorder.PropertyChangedEvent += new PropertyObject.PropertyChangedEventHandler(this.PropertyChangedHandler);
		}
	
		//----------------------------------------------------------------------
		public void BestFitControlsInChart(Size s)
		{
			// Places the title, legend and grid at fixed fractions of the new size using integer
			// division. For 600 by 400: title at (200,12) sized 200 by 40, legend at (462,100)
			// sized 120 by 212, grid at (18,60) sized 420 by 320.
			this.Size = s;
			
			// The Size setter may have raised s to 200, so positions are computed from this.Size
			// rather than from s.
			this.ChartTitle.Location = new Point(this.Size.Width / 2 - this.Size.Width / 6, this.Size.Height * 3 / 100);
			this.ChartTitle.Size = new Size(this.Size.Width / 3, this.Size.Height / 10);
			this.Legend.Location = new Point(this.Size.Width * 77 / 100, this.Size.Height * 25 / 100);
			this.Legend.Size = new Size(this.Size.Width / 5, this.Size.Height * 53 / 100);
			this.Grid.Location = new Point(this.Size.Width * 3 / 100, this.Size.Height * 15 / 100);
			this.Grid.Size = new Size(this.Size.Width * 7 / 10, this.Size.Height * 80 / 100);
				
			this.RecalcLayout();
		}
		//----------------------------------------------------------------------
		public void ResizeAndRepositionChartObjects(Size oldSize, Size newSize)
		{
			// Each object scales its own bounds from oldSize to newSize; the chart's Size itself
			// is not changed here.
			this.ChartTitle.ResizeAndRepositionProportionally(oldSize, newSize);
			this.Legend.ResizeAndRepositionProportionally(oldSize, newSize);
			this.Grid.ResizeAndRepositionProportionally(oldSize, newSize);
			
			foreach(Annotation annotation in propAnnotationList)
			{ 
				annotation.ResizeAndRepositionProportionally(oldSize, newSize);
			}

			RecalcLayout();
		}
		//----------------------------------------------------------------------
		public void PropertyChangedHandler(object sender, PropertyEventArgs e)
		{
			// Returns early while AutoInvalidate is false, which is how bulk operations suppress
			// repaint storms. Only the first matching case runs: a layout request, then a
			// rectangle invalidation, then a whole-chart invalidation.
			if (!this.AutoInvalidate) 
			{ 
				return; 
			}
			
			// RecalcLayout fires its own whole-chart change event, so no further event is raised
			// here.
			if (e.RecalcLayout)
			{ 
				this.RecalcLayout(); 
				return;
			}
			if (e.Invalidate)
			{
				// An all-zero rectangle means 'whole chart'. For example, on a 400 by 300 chart an
				// empty InvalidateRect becomes (0,0,400,300), while (10,20,50,30) is passed on
				// unchanged.
				if ((e.InvalidateRect.X == 0) && 
					(e.InvalidateRect.Y == 0) &&
					(e.InvalidateRect.Width == 0) && 
					(e.InvalidateRect.Height == 0) )
				{
					FireChartChangedEvent(new Rectangle(0, 0, this.Size.Width, this.Size.Height));
				}
				else
				{ 
					FireChartChangedEvent(e.InvalidateRect);
				}
				return;
			}
			if (e.InvalidateChart) 
			{ 
				FireChartChangedEvent(new Rectangle(0, 0, this.Size.Width, this.Size.Height));
				return;
			}
		}
		//----------------------------------------------------------------------
		public int GetSeriesCount()
		{
			return propSeriesDrawingList.Count;
		}
		//----------------------------------------------------------------------
		public int AddSeries(Series series)
		{
			// Wraps the series in a new SeriesDrawing and returns its index in the list.
			SeriesDrawing seriesDrawing = new SeriesDrawing(series);
			return AddSeriesDrawingIntoList(seriesDrawing);
		}

		//----------------------------------------------------------------------
		internal int AddSeries()
		{
			SeriesDrawing seriesDrawing = new SeriesDrawing();
			return AddSeriesDrawingIntoList(seriesDrawing);
		}

		//----------------------------------------------------------------------
		private int AddSeriesDrawingIntoList(SeriesDrawing seriesDrawing)
		{
			// AddWithDefaultColor returns the new index. The helper is attached before
			// reconciliation, and the index lets the helper treat the series by its position.
			int newPosition = propSeriesDrawingList.AddWithDefaultColor(seriesDrawing);
			seriesDrawing.SetChartTypeHelper(this.chartTypeHelper);
			// Drawing properties are reconciled only when the data fit the current chart type;
			// otherwise the series stays in the list marked as not reconciled.
			seriesDrawing.IsReconciled = this.chartTypeHelper.ReconcileSeriesData(seriesDrawing, newPosition);
			if (seriesDrawing.IsReconciled)
			{ 
				this.chartTypeHelper.ReconcileSeriesDrawingProperties(seriesDrawing);
			}
			return newPosition;
		}

		//----------------------------------------------------------------------
		public void RemoveAllSeries()
		{ 
			// Only empties the list; no reconcile or layout follows, so callers that need a
			// refreshed display call RecalcLayout or ReconcileDataAndRecalc themselves.
			this.SeriesDrawingList.RemoveRange(0, this.SeriesDrawingList.Count);
		}
		//----------------------------------------------------------------------
		public SeriesDrawing GetSeriesDrawing(int index)
		{ 
			// Out-of-range indexes return null instead of throwing; for example, index Count or -1
			// gives null.
			if(index >= 0 && index < SeriesDrawingList.Count)
			{ 
				return (SeriesDrawing)SeriesDrawingList[index]; 
			}
			return null;
		}

		//----------------------------------------------------------------------
		public Annotation GetAnnotation(int index)
		{ 
			if(index >= 0 && index < AnnotationList.Count)
			{ 
				return (Annotation)AnnotationList[index]; 
			}
			return null;
		}
		//----------------------------------------------------------------------
		internal AxisX GetXAxis()
		{
			// Casts whatever Grid returns for the axis type. A null passes through the cast as
			// null, and an object of another type throws InvalidCastException. The axis getters
			// below work the same way.
			return (AxisX)Grid.GetAxis(AxisTypes.X);
		}
		//----------------------------------------------------------------------
		internal AxisY GetYAxis()
		{
			return (AxisY)Grid.GetAxis(AxisTypes.Y);
		}
		//----------------------------------------------------------------------
		internal AxisXPrime GetXPrimeAxis()
		{
			return (AxisXPrime)Grid.GetAxis(AxisTypes.XPrime);
		}
		//----------------------------------------------------------------------
		internal AxisYPrime GetYPrimeAxis()
		{ 
			return (AxisYPrime)Grid.GetAxis(AxisTypes.YPrime);
		}
		//----------------------------------------------------------------------
		internal AxisRadial GetRadialAxis()
		{ 
			return (AxisRadial)Grid.GetAxis(AxisTypes.Radius);
		}
		//----------------------------------------------------------------------
		internal AxisAngular GetAngularAxis()
		{ 
			return (AxisAngular)Grid.GetAxis(AxisTypes.Angle);
		}
		//----------------------------------------------------------------------
		internal AxisPie GetPieAxis()
		{ 
			return (AxisPie)Grid.GetAxis(AxisTypes.Pie);
		}
		//----------------------------------------------------------------------
		internal void ChartTypeChanged()
		{ 
			// Replaces the helper for the new type, activates its axes, gives it to every series
			// and then reconciles everything, with notifications held off throughout. An exception
			// skips the rest of the sequence and is dropped.
			try
			{ 
				bool saveAutoInvalidate = this.AutoInvalidate;
				this.AutoInvalidate = false;

				// set the correct helper chart type
				chartTypeHelper = null;
				chartTypeHelper = ChartTypeBase.CreateChartType(propChartType);
				this.chartTypeHelper.SetSupportData(this.SeriesDrawingList, this.Grid);
				this.chartTypeHelper.ActivateAxis(this.SeriesDrawingList, this.Grid);
                
				// set the correct helper on all of the series drawing objects
				foreach (SeriesDrawing seriesDrawing in this.SeriesDrawingList)
				{ 
					seriesDrawing.SetChartTypeHelper(chartTypeHelper);
				}

				// now reconcile the data and recalculate
				ReconcileAndRecalcAll();
				this.AutoInvalidate = saveAutoInvalidate;
			}
			catch(Exception)
			{ 
			}
		}

		//----------------------------------------------------------------------
		public void ReconcileAndRecalcAll()
		{ 
			try
			{ 
				bool saveAutoInvalidate = this.AutoInvalidate;
				this.AutoInvalidate = false;
				// Reconciles the whole series list against the active chart type and activates
				// optional axes before the layout pass.
				ReconcileAllDataForActiveChartType();

				// set the markers to no markers other than the first series
				if (ChartType.Pie2D == chartTypeHelper.GetChartType() || ChartType.Pie3D == chartTypeHelper.GetChartType())
				{ 
					// For pie types, every series from index 1 onward is set to MarkerType.Line
					// while series 0 keeps its marker; with three series, indexes 1 and 2 change.
					for (int i = 1; i < this.SeriesDrawingList.Count; i++)
					{ 
						this.GetSeriesDrawing(i).MarkerType = MarkerType.Line;
					}
				}

				RecalcLayout();
				this.AutoInvalidate = saveAutoInvalidate;
			}
			catch(Exception)
			{ 
			}
		}
		//----------------------------------------------------------------------
		public void ReconcileDataAndRecalc()
		{ 
			try
			{ 
				bool saveAutoInvalidate = this.AutoInvalidate;
				this.AutoInvalidate = false;
				// Reconciles data for all series and switches optional axes on to match, then lays
				// out; notifications are off so the only event is the one RecalcLayout raises.
				chartTypeHelper.ReconcileDataForAll(this.SeriesDrawingList);
				chartTypeHelper.ActivateOptionalAxis(this.SeriesDrawingList, this.Grid);
				RecalcLayout();
				this.AutoInvalidate = saveAutoInvalidate;
			}
			catch(Exception)
			{ 
			}
		}
		//----------------------------------------------------------------------
		public void ReconcileDataAndRecalcForCodeGen()
		{ 
			try
			{ 
				// mark all the series as reconciled before reconciling the data
				foreach (SeriesDrawing series in this.SeriesDrawingList)
				{ 
					// Every series is flagged as reconciled, so the following reconcile runs with
					// all series counted as valid.
					series.IsReconciled = true;
				}
				ReconcileDataAndRecalc();
			}
			catch(Exception)
			{ 
			}
		}
		//----------------------------------------------------------------------
		protected void ReconcileAllDataForActiveChartType()
		{ 
			// Kept separate from ReconcileDataAndRecalc: this path reconciles the series list as a
			// whole, while that one reconciles data for each series.
			chartTypeHelper.ReconcileSeriesDrawingList(this.SeriesDrawingList);
			chartTypeHelper.ActivateOptionalAxis(this.SeriesDrawingList, this.Grid);
		}

		//----------------------------------------------------------------------
		public void RecalcLayout()
		{
			// Axes are fitted to the data first, then the coordinate system is prepared, then grid
			// drawing objects and the legend are generated, each step using the result of the one
			// before. Notifications stay off during these steps, and one whole-chart change event
			// is fired at the end.
			bool saveAutoInvalidate = this.AutoInvalidate;
			this.AutoInvalidate = false;
			Grid.ReconcileActiveAxisToData(SeriesDrawingList, chartTypeHelper);
			Grid.PrepareActiveAxisCoordinateSystem();
			Grid.GenerateGridDrawingObjects(propSeriesDrawingList, chartTypeHelper);
			this.Legend.ReconcileLegend(SeriesDrawingList, chartTypeHelper);
			FireChartChangedEvent(new Rectangle(0, 0, this.Size.Width, this.Size.Height));
			this.AutoInvalidate = saveAutoInvalidate;
		}
		//----------------------------------------------------------------------
		public void Paint(PaintEventArgs e, bool drawSelection)
		{
			// Sets the chart's smoothing mode and clips drawing to the chart rectangle; the
			// caller's clip is saved and restored at the end, but the smoothing mode is left as
			// set.
			e.Graphics.SmoothingMode = this.propSmoothingMode;
			Region savedClip = e.Graphics.Clip;
			Rectangle clipRegion = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
			e.Graphics.SetClip(clipRegion);

			// Background and border are drawn first so pre-paint handlers draw on top of them but
			// beneath the chart objects.
			PaintBackground(e);
			PaintBorder(e);
			if (OnPrePaintEvent != null) { OnPrePaintEvent(e); }
			PaintVisualChartObjects(e);
			// Selection handles appear only when drawSelection is true; export and print pass
			// false.
			if (IsVisualObjectSelected() && drawSelection) 
			{ 
				selectedObject.PaintSelectionGraphics(e); 
			}
			if (OnPostPaintEvent != null) { OnPostPaintEvent(e); }

			e.Graphics.SetClip(savedClip, CombineMode.Replace);
		}
		//----------------------------------------------------------------------
		public void Export(Graphics g, string fileName, ImageFormat imageFormat)
		{
			// The bitmap is the chart's size and takes its resolution from g; the chart is painted
			// without selection graphics and saved in the requested format.
			Rectangle r = new Rectangle(new Point(0, 0), this.Size);
			Bitmap bmp = new Bitmap(r.Width, r.Height, g);
			Graphics gr = Graphics.FromImage(bmp);
			PaintEventArgs eventArgs = new PaintEventArgs(gr, r);
			Paint(eventArgs, false);
			bmp.Save(fileName, imageFormat);
		}
		//----------------------------------------------------------------------
		public void Export(Graphics g, Stream s, ImageFormat imageFormat)
		{
			Rectangle r = new Rectangle(new Point(0, 0), this.Size);
			Bitmap bmp = new Bitmap(r.Width, r.Height, g);
			Graphics gr = Graphics.FromImage(bmp);
			PaintEventArgs eventArgs = new PaintEventArgs(gr, r);
			Paint(eventArgs, false);
			bmp.Save(s, imageFormat);
		}
		//----------------------------------------------------------------------
		public void ExportToClipboard(Graphics g)
		{
			Rectangle r = new Rectangle(new Point(0, 0), this.Size);
			Bitmap bmp = new Bitmap(r.Width, r.Height, g);
			Graphics gr = Graphics.FromImage(bmp);
			PaintEventArgs eventArgs = new PaintEventArgs(gr, r);
			Paint(eventArgs, false);
			// Passing true keeps the image on the clipboard after the application exits.
			Clipboard.SetDataObject(bmp, true);
		}
		//----------------------------------------------------------------------
		public void Print(PrintPageEventArgs ppea, Point point)
		{
			Graphics g = ppea.Graphics;
			// Shifts the origin to point for this page only; the previous transform is put back
			// afterward.
			Matrix oldTransform = g.Transform;
			g.TranslateTransform(point.X, point.Y);
			this.Print(ppea);
			g.Transform = oldTransform;
		}
		//----------------------------------------------------------------------
		public void Print(PrintPageEventArgs ppea)
		{
			Graphics g = ppea.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// Page units are set to points, so each chart unit prints as one point.
			g.PageUnit = GraphicsUnit.Point;
			Rectangle r = new Rectangle(new Point(0, 0), this.Size);
			PaintEventArgs pea = new PaintEventArgs(g, r);
			Paint(pea, false);
		}
		//----------------------------------------------------------------------
		internal void PaintBackground(PaintEventArgs e)
		{
			// save the smoothing mode
			SmoothingMode saveSmoothingMode = e.Graphics.SmoothingMode;
			e.Graphics.SmoothingMode = SmoothingMode.None;

			// The fill area is inset by the border extent on every side. For a 400 by 300 chart
			// with an extent of 3, the fill covers (3,3) to (397,297), a 394 by 294 rectangle.
			RectangleF paintRectangle = new RectangleF(new PointF(0, 0), this.Size);
			if (propBorder != null)
			{ 
				int borderExtent = propBorder.GetBorderExtent();
				paintRectangle.Inflate(-borderExtent, -borderExtent);
			}
			propBackground.FillRect(e, paintRectangle);
			e.Graphics.SmoothingMode = saveSmoothingMode;
		}
		//----------------------------------------------------------------------
		private void PaintBorder(PaintEventArgs e)
		{
			// Uses the same inset rectangle as the background with smoothing off, then restores
			// the caller's smoothing mode.
			SmoothingMode saveSmoothingMode = e.Graphics.SmoothingMode;
			e.Graphics.SmoothingMode = SmoothingMode.None;
			// hold the points that make up the border rectangle
			RectangleF borderRectangle = new RectangleF(new PointF(0, 0), this.Size);
            
			if (propBorder != null)
			{ 
				// shrink the border by borderExtend so it doesn't overlap other background rectangles
				int borderExtent = propBorder.GetBorderExtent();
				borderRectangle.Inflate(-borderExtent, -borderExtent);
			}
			propBorder.Paint(e, borderRectangle.Location, borderRectangle.Size);
			e.Graphics.SmoothingMode = saveSmoothingMode;
		}
		//----------------------------------------------------------------------
		private void PaintVisualChartObjects(PaintEventArgs e)
		{
			try
			{ 
				// The grid is painted first, then legend and title, then annotations in list
				// order, so later annotations appear on top. An exception stops painting the
				// remaining objects for this pass.
				propGrid.Paint(e);
				Legend.Paint(e);
				ChartTitle.Paint(e);

				foreach(Annotation annotation in propAnnotationList)
				{ 
					annotation.Paint(e);
				}
			}
			catch(Exception)
			{ 
			}
		}
		//----------------------------------------------------------------------
		private void FireChartChangedEvent(Rectangle rect)
		{
			// Nothing happens when no handler is attached; every raised event carries Invalidate
			// set to true.
			if(ChartChangedEvent != null)
			{
				ChartChangedEventArgs cea = new ChartChangedEventArgs();
				cea.Invalidate = true;
				cea.InvalidateRect = rect;
				ChartChangedEvent(this, cea);
			}
		}

		public object GetRegValue(string valName)
		{
			try
			{
				// Reads a value under the local machine hive. OpenSubKey returns null for a
				// missing key, which leads to an exception here that is caught, so a missing key
				// or value and denied access all yield null.
				Microsoft.Win32.RegistryKey hkLocalMachine = Microsoft.Win32.Registry.LocalMachine;
				hkLocalMachine = hkLocalMachine.OpenSubKey(@"SOFTWARE\SolvoTro Technologies\IxsaVex\1.0");
				return hkLocalMachine.GetValue(valName);
			}
			catch(Exception)
			{ 
				return null;
			}
		}
		//----------------------------------------------------------------------
		public void QuickLayout(QuickLayoutType quickLayoutType)
		{ 
			// Fills a QuickLayoutData with fractions of the chart size for each named arrangement
			// and applies it through the overload below.
			QuickLayoutData qld = new QuickLayoutData();

			switch(quickLayoutType)
			{ 
				case QuickLayoutType.LayoutGridLeftTitleTopLegendBottom:
					// Fractions are relative to the chart size; with 400 by 300, GridX 0.05 and
					// GridWidth 0.70 put the grid at x 20 with width 280.
					qld.GridWidth = 0.70f;
					qld.GridHeight = 0.75f;
					qld.GridX = 0.05f;
					qld.GridY = 0.2f;

					qld.LegendWidth = 0.15f;
					qld.LegendHeight = 0.55f;
					qld.LegendX = 0.8f;
					qld.LegendY = 0.3f;
						
					qld.TitleWidth = 0.33f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.33f;
					qld.TitleY = 0.05f;
					qld.name = "LayoutGridLeftTitleTopLegendBottom";
					break;
				case QuickLayoutType.LayoutGridRightTitleTopLegendLeft:
					qld.GridWidth = 0.70f;
					qld.GridHeight = 0.75f;
					qld.GridX = 0.25f;
					qld.GridY = 0.2f;

					qld.LegendWidth = 0.15f;
					qld.LegendHeight = 0.55f;
					qld.LegendX = 0.05f;
					qld.LegendY = 0.3f;
						
					qld.TitleWidth = 0.33f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.33f;
					qld.TitleY = 0.05f;
					qld.name = "LayoutGridRightTitleTopLegendLeft";
					break;
				case QuickLayoutType.LayoutGridLeftTitleBottomLegendRight:
					qld.GridWidth = 0.70f;
					qld.GridHeight = 0.75f;
					qld.GridX = 0.05f;
					qld.GridY = 0.05f;

					qld.LegendWidth = 0.15f;
					qld.LegendHeight = 0.55f;
					qld.LegendX = 0.8f;
					qld.LegendY = 0.15f;
						
					qld.TitleWidth = 0.33f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.33f;
					qld.TitleY = 0.85f;					
					qld.name = "LayoutGridLeftTitleBottomLegendRight";
					break;
				case QuickLayoutType.LayoutGridRightTitleBottomLegendLeft:
					qld.GridWidth = 0.70f;
					qld.GridHeight = 0.75f;
					qld.GridX = 0.25f;
					qld.GridY = 0.05f;

					qld.LegendWidth = 0.15f;
					qld.LegendHeight = 0.55f;
					qld.LegendX = 0.05f;
					qld.LegendY = 0.15f;
						
					qld.TitleWidth = 0.33f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.33f;
					qld.TitleY = 0.85f;
					qld.name = "LayoutGridRightTitleBottomLegendLeft";
					break;

				case QuickLayoutType.LayoutGridMiddleTitleTopLegendBottom:
					qld.GridWidth = 0.9f;
					qld.GridHeight = 0.6f;
					qld.GridX = 0.05f;
					qld.GridY = 0.2f;

					qld.LegendWidth = 0.9f;
					qld.LegendHeight = 0.1f;
					qld.LegendX = 0.05f;
					qld.LegendY = 0.85f;
						
					qld.TitleWidth = 0.9f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.05f;
					qld.TitleY = 0.05f;
					qld.name = "LayoutGridMiddleTitleTopLegendBottom";
					break;
				case QuickLayoutType.LayoutGridMiddleTitleBottomLegendTop:
					qld.GridWidth = 0.9f;
					qld.GridHeight = 0.6f;
					qld.GridX = 0.05f;
					qld.GridY = 0.2f;

					qld.LegendWidth = 0.9f;
					qld.LegendHeight = 0.1f;
					qld.LegendX = 0.05f;
					qld.LegendY = 0.05f;
						
					qld.TitleWidth = 0.9f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.05f;
					qld.TitleY = 0.85f;				
					qld.name = "LayoutGridMiddleTitleBottomLegendTop";				
					break;
				case QuickLayoutType.LayoutGridBottomTitleTopLegendMiddle:
					qld.GridWidth = 0.9f;
					qld.GridHeight = 0.6f;
					qld.GridX = 0.05f;
					qld.GridY = 0.35f;

					qld.LegendWidth = 0.9f;
					qld.LegendHeight = 0.1f;
					qld.LegendX = 0.05f;
					qld.LegendY = 0.2f;
						
					qld.TitleWidth = 0.9f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.05f;
					qld.TitleY = 0.05f;
					qld.name = "LayoutGridBottomTitleTopLegendMiddle";
					break;
				case QuickLayoutType.LayoutGridBottomTitleMiddleLegendTop:
					qld.GridWidth = 0.9f;
					qld.GridHeight = 0.6f;
					qld.GridX = 0.05f;
					qld.GridY = 0.35f;

					qld.LegendWidth = 0.9f;
					qld.LegendHeight = 0.1f;
					qld.LegendX = 0.05f;
					qld.LegendY = 0.05f;
						
					qld.TitleWidth = 0.9f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.05f;
					qld.TitleY = 0.2f;
					qld.name = "LayoutGridBottomTitleMiddleLegendTop";
					break;
				case QuickLayoutType.LayoutGridTopTitleMiddleLegendBottom:
					qld.GridWidth = 0.9f;
					qld.GridHeight = 0.6f;
					qld.GridX = 0.05f;
					qld.GridY = 0.05f;

					qld.LegendWidth = 0.9f;
					qld.LegendHeight = 0.1f;
					qld.LegendX = 0.05f;
					qld.LegendY = 0.85f;
						
					qld.TitleWidth = 0.9f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.05f;
					qld.TitleY = 0.7f;
					qld.name = "LayoutGridTopTitleMiddleLegendBottom";
					break;
				case QuickLayoutType.LayoutGridTopTitleBottomLegendMiddle:
					qld.GridWidth = 0.9f;
					qld.GridHeight = 0.6f;
					qld.GridX = 0.05f;
					qld.GridY = 0.05f;

					qld.LegendWidth = 0.9f;
					qld.LegendHeight = 0.1f;
					qld.LegendX = 0.05f;
					qld.LegendY = 0.7f;
						
					qld.TitleWidth = 0.9f;
					qld.TitleHeight = 0.10f;
					qld.TitleX = 0.05f;
					qld.TitleY = 0.85f;
					qld.name = "LayoutGridTopTitleBottomLegendMiddle";
					break;
				// An unlisted layout value changes nothing and skips the layout pass.
				default:
					return;
			}
			QuickLayout(qld);
		}
		//----------------------------------------------------------------------
		public void QuickLayout(QuickLayoutData quickLayoutData)
		{ 
			// Horizontal fractions (X and widths) are multiplied by Size.Width and vertical ones
			// by Size.Height. For a 400 by 300 chart, TitleX 0.33 and TitleY 0.05 give a title
			// location of (132,15) after truncation to int.
			float chartHeight = (float)this.Size.Width;
			float chartWidth = (float)this.Size.Height;

			if (chartHeight > 0 && chartWidth > 0)
			{ 
				this.ChartTitle.Location = new Point( (int)(quickLayoutData.TitleX * chartHeight), (int)(quickLayoutData.TitleY * chartWidth));
				this.ChartTitle.Size = new Size( (int)(quickLayoutData.TitleWidth * chartHeight), (int)(quickLayoutData.TitleHeight * chartWidth));
         
				this.Legend.Location = new Point( (int)(quickLayoutData.LegendX * chartHeight), (int)(quickLayoutData.LegendY * chartWidth));
				this.Legend.Size = new Size( (int)(quickLayoutData.LegendWidth * chartHeight), (int)(quickLayoutData.LegendHeight * chartWidth));

				this.Grid.Location = new Point( (int)(quickLayoutData.GridX * chartHeight), (int)(quickLayoutData.GridY * chartWidth));
				this.Grid.Size = new Size( (int)(quickLayoutData.GridWidth * chartHeight), (int)(quickLayoutData.GridHeight * chartWidth));

			}
			// Runs even when positions were skipped, so the layout is refreshed either way.
			RecalcLayout();
		}

		//----------------------------------------------------------------------
		public override string ToString()
		{ 
			// Produces a single-line tag-like summary followed by each component's own ToString;
			// it is not valid XML and is not read back by any loader.
			string text = "<Chart> ";
			text += "ChartType=" + "\"" + this.ChartType + "\"" + ">";
			text += "Size=" + "\"" + this.Size + "\"" + ">";
			text += "ImageMapUrl=" + "\"" + this.ImageMapUrl + "\"" + ">";
			text += "TooltipText=" + "\"" + this.TooltipText + "\"" + ">";
			text += this.Background.ToString();
			text += this.Border.ToString();
			text += this.ChartTitle.ToString();
			text += this.Grid.ToString();
			text += this.Legend.ToString();
			text += this.AnnotationList.ToString();
			text += " </Chart>";
			return text;
		}
		
		#endregion

		#region other WinForms methods

		//----------------------------------------------------------------------
		public void DisplayChartPropertyWindow(System.Windows.Forms.UserControl owner)
		{ 
			// Notifications are forced on while the modal dialog is open, so each edit fires
			// ChartChangedEvent right away; the previous value returns after the dialog closes.
			bool saveAutoInvalidate = this.AutoInvalidate;
			this.AutoInvalidate = true;
			ChartProperties cp = new ChartProperties(owner);
			cp.ShowDialog(owner);
			this.AutoInvalidate = saveAutoInvalidate;
		}

		//----------------------------------------------------------------------
		public void DisplayChartPropertySheet(bool enableAllPages)
		{ 
			bool saveAutoInvalidate = this.AutoInvalidate;
			this.AutoInvalidate = true;

			// Pages are added in a fixed order, each included when its RunTimeProperties flag or
			// enableAllPages is true.
			IxsaVexPropertySheet propertySheet = new IxsaVexPropertySheet();

			if (this.propRunTimeProperties.DisplaySeriesPage || enableAllPages)
			{
				SeriesPage seriesPage = new SeriesPage();
				seriesPage.InitPage(this, propertySheet);
				propertySheet.AddPage(seriesPage);
				// A page becomes the start page only if it was added; when StartingPropertyPage
				// names an excluded page, no start page is set.
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.Series)
				{ 
					propertySheet.SetStartPage(seriesPage);
				}
			}

			if (this.propRunTimeProperties.DisplayAxisPage || enableAllPages)
			{
				AxisPage axisPage = new AxisPage();
				axisPage.InitPage(this, propertySheet);
				propertySheet.AddPage(axisPage);
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.Axis)
				{ 
					propertySheet.SetStartPage(axisPage);
				}
			}

			if (this.propRunTimeProperties.DisplayLegendPage || enableAllPages)
			{
				LegendPage legendPage = new LegendPage();
				legendPage.InitPage(this, propertySheet);
				propertySheet.AddPage(legendPage);
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.Legend)
				{ 
					propertySheet.SetStartPage(legendPage);
				}
			}

			if (this.propRunTimeProperties.DisplayTitlePage || enableAllPages)
			{
				TitlePage titlePage = new TitlePage();
				titlePage.InitPage(this, propertySheet);
				propertySheet.AddPage(titlePage);
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.Title)
				{ 
					propertySheet.SetStartPage(titlePage);
				}
			}

			if (this.propRunTimeProperties.DisplayGalleryPage || enableAllPages)
			{
				GalleryPage galleryPage = new GalleryPage();
				galleryPage.InitPage(this, propertySheet);
				propertySheet.AddPage(galleryPage);
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.Gallery)
				{ 
					propertySheet.SetStartPage(galleryPage);
				}
			}

			if (this.propRunTimeProperties.Display3DPage || enableAllPages)
			{
				ThreeDPage threeDPage = new ThreeDPage();
				threeDPage.InitPage(this, propertySheet);
				propertySheet.AddPage(threeDPage);
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.ThreeD)
				{ 
					propertySheet.SetStartPage(threeDPage);
				}
			}

			if (this.propRunTimeProperties.DisplaySystemPage || enableAllPages)
			{
				SystemPage systemPage = new SystemPage();
				systemPage.InitPage(this, propertySheet);
				propertySheet.AddPage(systemPage);
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.System)
				{ 
					propertySheet.SetStartPage(systemPage);
				}
			}

			if (this.propRunTimeProperties.DisplayAnnotationPage || enableAllPages)
			{
				AnnotationPage annotationPage = new AnnotationPage();
				annotationPage.InitPage(this, propertySheet);
				propertySheet.AddPage(annotationPage);
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.Annotation)
				{ 
					propertySheet.SetStartPage(annotationPage);
				}
			}
			
			if (this.propRunTimeProperties.DisplayQuickLayoutPage || enableAllPages)
			{
				QuickLayoutPage quickLayoutPage = new QuickLayoutPage();
				quickLayoutPage.InitPage(this, propertySheet);
				propertySheet.AddPage(quickLayoutPage);
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.QuickLayout)
				{ 
					propertySheet.SetStartPage(quickLayoutPage);
				}
			}
			if (this.propRunTimeProperties.DisplayAboutPage || enableAllPages)
			{
				AboutPage aboutPage = new AboutPage();
				aboutPage.InitPage(this, propertySheet);
				propertySheet.AddPage(aboutPage);
				if (this.propRunTimeProperties.StartingPropertyPage == PropertyPage.About)
				{ 
					propertySheet.SetStartPage(aboutPage);
				}
			}
			// Modal; AutoInvalidate stays true until the sheet closes.
			propertySheet.ShowDialog();
			this.AutoInvalidate = saveAutoInvalidate;
		}
		#endregion

		#region private and internal member functions
		
		private void FireChartReadTemplateEvent() 
		{ 
			// Raised with empty event arguments and the chart as sender.
			EventArgs ea = new System.EventArgs();
			if (ChartReadTemplateEvent != null)
			{ 
				ChartReadTemplateEvent(this, ea);
			}
		}

		//----------------------------------------------------------------------
		// mouse related routines for dynamic rubber band re-sizing and dragging
		private bool SelectChartObjectHelper(VisualChartObject obj, MouseEventArgs e, Point p)
		{
			// Selects obj when it is selectable and accepts the click. A different previously
			// selected object is unselected first, so its old region is repainted without handles.
			// The new region is inflated by selectionWidth; for example, bounds (10,10,100,50)
			// become (5,5,110,60).
			if (obj.IsSelectable && obj.SelectObject(e, p))
			{
				if (!Object.ReferenceEquals(obj, selectedObject))
				{
					UnselectChartObject();
				}
				selectedObject = obj;
				Rectangle r = selectedObject.Rectangle;
				r.Inflate(selectionWidth, selectionWidth);
				FireChartChangedEvent(r);
				return true;
			}
			return false;
		}
		//----------------------------------------------------------------------
		private void SelectChartObject(MouseEventArgs e, Point p)
		{
			VisualChartObject localSelectedObject = null;

			// Hit-testing runs in the reverse of paint order, annotations from last to first, then
			// title, legend and grid, so the object drawn on top wins.
			for (int i = AnnotationList.Count - 1; i >= 0; i--)
			{
				localSelectedObject = (VisualChartObject)AnnotationList[i];
				if (SelectChartObjectHelper(localSelectedObject, e, p))
				{ 
					return;
				}
			}
			// If nothing accepts the click, the current selection is left as it is; the caller
			// decides whether to unselect.
			if (SelectChartObjectHelper(ChartTitle, e, p))
			{ 
				return;
			}
			if (SelectChartObjectHelper(Legend, e, p))
			{ 
				return;
			}
			if (SelectChartObjectHelper(Grid, e, p))
			{ 
				return;
			}
		}
		//----------------------------------------------------------------------
		private void UnselectChartObject()
		{
			// selectedObject is cleared before the event so that a repaint started by the event
			// draws no selection graphics for the object.
			if (IsVisualObjectSelected())
			{
				selectedObject.UnselectObject();
				Rectangle r = selectedObject.Rectangle;
				r.Inflate(selectionWidth, selectionWidth);
				selectedObject = null;  // got to be first
				FireChartChangedEvent(r);
			}
		}
		//----------------------------------------------------------------------
		private bool InResizeOp()
		{
			return dragOp == DragOp.Size;
		}
		//----------------------------------------------------------------------
		private void KeepPointInChart(ref Point p)
		{
			// Clamps the point into the chart rectangle; for a 400 by 300 chart, (-5,350) becomes
			// (0,300).
			p.X = Math.Min(p.X, this.Size.Width);
			p.X = Math.Max(p.X, 0);
			p.Y = Math.Min(p.Y, this.Size.Height);
			p.Y = Math.Max(p.Y, 0);
		}
		//----------------------------------------------------------------------
		private void ResizeBegin(SizeHandle s)
		{
			// Does nothing without a selection. The anchor is the corner opposite the grabbed
			// handle; for bounds (50,40,100,60), UpperLeft, Top and Left anchor at (150,100), and
			// Right, LowerRight and Bottom at (50,40).
			if (selectedObject != null)
			{
				Cursor.Current = theCursor;
				resizeHandle = s;
				lastKnownRectangle = selectedObject.Rectangle;
				switch (resizeHandle)
				{
					case SizeHandle.UpperLeft:
					case SizeHandle.Top:
					case SizeHandle.Left:
						resizeAnchorPoint.X = lastKnownRectangle.X + lastKnownRectangle.Width;
						resizeAnchorPoint.Y = lastKnownRectangle.Y + lastKnownRectangle.Height;
						break;
					case SizeHandle.UpperRight:
						resizeAnchorPoint.X = lastKnownRectangle.X;
						resizeAnchorPoint.Y = lastKnownRectangle.Y + lastKnownRectangle.Height;
						break;
					case SizeHandle.Right:
					case SizeHandle.LowerRight:
					case SizeHandle.Bottom:
						resizeAnchorPoint.X = lastKnownRectangle.X;
						resizeAnchorPoint.Y = lastKnownRectangle.Y;
						break;
					case SizeHandle.LowerLeft:
						resizeAnchorPoint.X = lastKnownRectangle.X + lastKnownRectangle.Width;
						resizeAnchorPoint.Y = lastKnownRectangle.Y;
						break;
				}
				dragOp = DragOp.Size;
				selectedObject.ResizeBegin(s);
			}
		}
		//----------------------------------------------------------------------
		private void Resize(Point p)
		{
			if (selectedObject != null)
			{
				// The pointer is clamped to the chart first, so a resize never extends past the
				// chart's edges.
				KeepPointInChart(ref p);

				Point location = new Point(lastKnownRectangle.Location.X, lastKnownRectangle.Location.Y);
				Size size = new Size(lastKnownRectangle.Size.Width, lastKnownRectangle.Size.Height);
				switch (resizeHandle)
				{
					case SizeHandle.UpperLeft:
						// Size is held at 20 or more, and the moving edge may not pass within 20
						// of the anchor. With the anchor at (150,100) and the pointer at (140,95),
						// the result is location (130,80) and size 20 by 20, so the object's right
						// and bottom edges stay on the anchor.
						location.X = Math.Min(p.X, resizeAnchorPoint.X - 20);
						location.Y = Math.Min(p.Y, resizeAnchorPoint.Y - 20);
						size.Width = Math.Max(20, resizeAnchorPoint.X - p.X);
						size.Height = Math.Max(20, resizeAnchorPoint.Y - p.Y);
						break;
					case SizeHandle.UpperRight:
						location.Y = Math.Min(p.Y, resizeAnchorPoint.Y - 20);
						size.Width = Math.Max(20, p.X - resizeAnchorPoint.X);
						size.Height = Math.Max(20, resizeAnchorPoint.Y - p.Y);
						break;
					case SizeHandle.LowerRight:
						size.Width = Math.Max(20, p.X - resizeAnchorPoint.X);
						size.Height = Math.Max(20, p.Y - resizeAnchorPoint.Y);
						break;
					case SizeHandle.LowerLeft:
						location.X = Math.Min(p.X, resizeAnchorPoint.X - 20);
						size.Width = Math.Max(20, resizeAnchorPoint.X - p.X);
						size.Height = Math.Max(20, p.Y - resizeAnchorPoint.Y);
						break;
					case SizeHandle.Top:
						location.Y = Math.Min(p.Y, resizeAnchorPoint.Y - 20);
						size.Height = Math.Max(20, resizeAnchorPoint.Y - p.Y);
						break;
					case SizeHandle.Left:
						location.X = Math.Min(p.X, resizeAnchorPoint.X - 20);
						size.Width = Math.Max(20, resizeAnchorPoint.X - p.X);
						break;
					case SizeHandle.Right:
						size.Width = Math.Max(20, p.X - resizeAnchorPoint.X);
						break;
					case SizeHandle.Bottom:
						size.Height = Math.Max(20, p.Y - resizeAnchorPoint.Y);
						break;
				}
				selectedObject.Location = location;
				selectedObject.Size = size;

				// The old bounds and then the new bounds are invalidated, each inflated by the
				// selection margin plus the border extent so handles and borders are cleared and
				// redrawn.
				Rectangle r = lastKnownRectangle;
				int width = selectionWidth + selectedObject.Border.GetBorderExtent();
				r.Inflate(width, width);
				FireChartChangedEvent(r);
				lastKnownRectangle = selectedObject.Rectangle;
				r = lastKnownRectangle;
				width = selectionWidth + selectedObject.Border.GetBorderExtent();
				r.Inflate(width, width);
				FireChartChangedEvent(r);

				selectedObject.Resize(p);
				// The grid's drawing objects depend on its size, so a grid resize triggers a
				// layout pass; the same happens for any object when custom paint handlers are
				// attached.
				if ((selectedObject is Grid) || (OnPostPaintEvent != null) || (OnPrePaintEvent != null))
				{
					RecalcLayout();
				}
				Cursor.Current = theCursor;
			}
		}
		//----------------------------------------------------------------------
		private void ResizeEnd(Point p)
		{
			// The mode is cleared before the final Resize so that the last pointer position is
			// applied once more and the object's ResizeEnd follows.
			dragOp = DragOp.None;
			Resize(p);
			if (selectedObject != null)
			{
				selectedObject.ResizeEnd(p);
			}
		}
		//----------------------------------------------------------------------
		private bool InDragOp()
		{
			return dragOp == DragOp.Drag;
		}
		//----------------------------------------------------------------------
		private void DragBegin(Point p)
		{
			Cursor.Current = this.theCursor;
			dragOp = DragOp.Drag;
			lastKnownRectangle = selectedObject.Rectangle;
			// The pointer's offset from the object is recorded; with the object at (50,40) and a
			// press at (70,55) the offset is (20,15), so a later move to (120,100) places it at
			// (100,85).
			dragOffset.Width = p.X - selectedObject.Location.X;
			dragOffset.Height = p.Y - selectedObject.Location.Y;
			if (selectedObject != null)
			{
				selectedObject.DragBegin(p);
			}
		}
		//----------------------------------------------------------------------
		private void Drag(Point p)
		{
			Cursor.Current = this.theCursor;
			if (selectedObject != null)
			{
				KeepPointInChart(ref p);

				// Invalidates the area the object leaves, moves it by the stored offset, then
				// invalidates the area it enters.
				Rectangle r = selectedObject.Rectangle;
				int width = selectionWidth + selectedObject.Border.GetBorderExtent();
				r.Inflate(width, width);
				FireChartChangedEvent(r);
				Point point = new Point(p.X - dragOffset.Width, p.Y - dragOffset.Height);
				selectedObject.Location = point;
				selectedObject.Drag(p);
				r = selectedObject.Rectangle;
				width = selectionWidth + selectedObject.Border.GetBorderExtent();
				r.Inflate(width, width);
				FireChartChangedEvent(r);
				// A drag triggers a layout pass only when custom paint handlers are attached.
				if ((OnPostPaintEvent != null) || (OnPrePaintEvent != null))
				{
					RecalcLayout();
				}
			}
		}
		//----------------------------------------------------------------------
		private void DragEnd(Point p)
		{
			dragOp = DragOp.None;
			if (selectedObject != null)
			{
				selectedObject.DragEnd(p);
			}
		}
		//----------------------------------------------------------------------
		private bool IsVisualObjectSelected()
		{
			return (selectedObject != null);
		}

		//----------------------------------------------------------------------
		internal void ctrlEvent_MouseDown(object sender, MouseEventArgs e)
		{
			// The event field is set first because ProcessMouseEvent and the Fire methods read it.
			this.eventType = EventType.MouseClick;

			Point p = new Point(e.X, e.Y);
			// Mouse events are raised before selection changes, so handlers see the chart as it
			// was at the moment of the press.
			ProcessMouseEvent(e, p, eventType, ButtonState.Down);

			// If the event was not used then check to see if we are doing a drag/resize operation
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{ 
				// Handles of an already selected resizable object are checked before any
				// reselection, so grabbing a handle that lies outside the object still starts a
				// resize.
				if (IsVisualObjectSelected() && selectedObject.IsResizable)
				{
					SizeHandle s = selectedObject.IsPointInSizingHandle(p);
					if (SizeHandle.None != s)
					{
						ResizeBegin(s);
						return;
					}
				}
				// When the press lands outside the current selection and on no other object, the
				// old selection remains set and is cleared in the else branch below.
				SelectChartObject(e, p);
				if (IsVisualObjectSelected())
				{
					if (selectedObject.IsPointInObject(p))
					{
						// An object that wants the mouse event keeps the press for itself, and no
						// drag begins.
						if (!selectedObject.WantsMouseEvent(e, p))
						{
							DragBegin(p);
						}
					}
					else
					{
						UnselectChartObject();
					}
				}
			}
			eventType = EventType.None;
		}
		//----------------------------------------------------------------------
		internal void ctrlEvent_MouseMove(object sender, MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			this.eventType = EventType.MouseMove;
			// An active resize or drag takes precedence; only between gestures does hovering over
			// the selected object update the cursor.
			if (InResizeOp())
			{
				Resize(p);
			}
			else if (InDragOp())
			{
				Drag(p);
			}
			else if (IsVisualObjectSelected() && selectedObject.IsPointInObject(p))
			{
				theCursor = selectedObject.GetCursor(p);
				if (theCursor != null)
				{
					Cursor.Current = theCursor;
				}
				else
				{
					Cursor.Current = Cursors.Default;
				}
			}
			// Mouse-move events are raised after any drag or resize step, with no button state.
			ProcessMouseEvent(e, p, eventType, ButtonState.None);
			eventType = EventType.None;
		}
		//----------------------------------------------------------------------
		internal void ctrlEvent_MouseUp(object sender, MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			// Button release is reported as a click as well, carrying ButtonState.Up, after any
			// gesture has been ended.
			this.eventType = EventType.MouseClick;
			if (InResizeOp())
			{
				ResizeEnd(p);
			}
			else if (InDragOp())
			{
				DragEnd(p);
			}
			ProcessMouseEvent(e, p, eventType, ButtonState.Up);
			eventType = EventType.None;
		}
		//----------------------------------------------------------------------
		internal void ctrlEvent_MouseHover(object sender, MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			// Hover and wheel events only raise the optional events; they never change selection
			// or gestures.
			this.eventType = EventType.MouseHover;
			ProcessMouseEvent(e, p, eventType, ButtonState.None);
			eventType = EventType.None;
		}
		//----------------------------------------------------------------------
		internal void ctrlEvent_MouseWheel(object sender, MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			this.eventType = EventType.MouseWheel;
			ProcessMouseEvent(e, p, eventType, ButtonState.None);
			eventType = EventType.None;
		}

		//----------------------------------------------------------------------
		private void ProcessMouseEvent(System.Windows.Forms.MouseEventArgs e, Point p, EventType type, ButtonState buttonState)
		{
			// The chart event and the marker event are decided independently, so a single mouse
			// action can raise both.
			if ((EventType.MouseClick == eventType && propChartEventsToEnable.EnableChartMouseClickEvent) || 
				(EventType.MouseHover == eventType && propChartEventsToEnable.EnableChartMouseHoverEvent) || 
				(EventType.MouseMove  == eventType && propChartEventsToEnable.EnableChartMouseMoveEvent) ||
				(EventType.MouseWheel == eventType && propChartEventsToEnable.EnableChartMouseWheelEvent))  
			{ 
				VisualChartObject localSelectedObject = null;
				bool overChartObject = false;
				ChartMouseEventArgs cmea = new ChartMouseEventArgs(type, buttonState, p, e.Button, e.Clicks, e.Delta);

				// Hit-testing follows the same top-down order as selection; the first object
				// reporting a hit ends the search, and the event arguments are passed along to
				// each test.
				for (int i = AnnotationList.Count - 1; i >= 0; i--)
				{
					localSelectedObject = (VisualChartObject)AnnotationList[i];
					if (localSelectedObject.IsPointInObject(p, cmea))
					{ 
						overChartObject = true;
						break;
					}
				}
				if (!overChartObject && ChartTitle.IsPointInObject(p, cmea))
				{ 
					overChartObject = true;
				}
				if (!overChartObject && Legend.IsPointInObject(p, cmea))
				{ 
					overChartObject = true;
				}
				if (!overChartObject && Grid.IsPointInObject(p, cmea))
				{ 
					overChartObject = true;
				}
				
				// if the mouse event occurred outside all chart objects, the chart itself is the sender type
				if (!overChartObject)
				{ 
					// When no object reports a hit, the sender is cleared and the sender type
					// becomes the chart's own type.
					cmea.Sender = null;
					cmea.SenderType = GetType();
				}

				FireChartMouseEvent(cmea);
			}
			if ((EventType.MouseClick == eventType && propChartEventsToEnable.EnableMarkerMouseClickEvent) || 
				(EventType.MouseHover == eventType && propChartEventsToEnable.EnableMarkerMouseHoverEvent) || 
				(EventType.MouseMove  == eventType && propChartEventsToEnable.EnableMarkerMouseMoveEvent) ||
				(EventType.MouseWheel == eventType && propChartEventsToEnable.EnableMarkerMouseWheelEvent))  
			{
				bool overGrid = false;
				MarkerMouseEventArgs mmea = new MarkerMouseEventArgs(type, buttonState, p, e.Button, e.Clicks, e.Delta);
				// Only the grid is tested for markers, and the marker event is raised only when it
				// reports a hit.
				if (!overGrid && Grid.IsPointInObject(p, mmea))
				{ 
					overGrid = true;
				}
				if (overGrid)
				{ 
					FireMarkerMouseEvent(mmea);
				}
			}
		}
		//----------------------------------------------------------------------
		private void FireChartMouseEvent(ChartMouseEventArgs eventArgs)
		{ 
			// Chooses the event from the eventType field; with None, nothing is raised.
			switch(this.eventType)
			{ 
				case EventType.MouseClick:
					if (MouseClickChartEvent != null)
					{ 
						MouseClickChartEvent(this, eventArgs);
					}
					break;
				case EventType.MouseHover:
					if (MouseHoverChartEvent != null)
					{ 
						MouseHoverChartEvent(this, eventArgs);
					}
					break;
				case EventType.MouseMove:
					if (MouseMoveChartEvent != null)
					{ 
						MouseMoveChartEvent(this, eventArgs);
					}
					break;
				case EventType.MouseWheel:
					if (MouseWheelChartEvent != null)
					{ 
						MouseWheelChartEvent(this, eventArgs);
					}
					break;
			}
		}
		//----------------------------------------------------------------------
		private void FireMarkerMouseEvent(MarkerMouseEventArgs eventArgs)
		{ 
			// Dispatches on the eventType field in the same way as FireChartMouseEvent, but raises
			// the marker events instead.
			switch(this.eventType)
			{ 
				case EventType.MouseClick:
					if (MouseClickMarkerEvent != null)
					{ 
						MouseClickMarkerEvent(this, eventArgs);
					}
					break;
				case EventType.MouseHover:
					if (MouseHoverMarkerEvent != null)
					{ 
						MouseHoverMarkerEvent(this, eventArgs);
					}
					break;
				case EventType.MouseMove:
					if (MouseMoveMarkerEvent != null)
					{ 
						MouseMoveMarkerEvent(this, eventArgs);
					}
					break;
				case EventType.MouseWheel:
					if (MouseWheelMarkerEvent != null)
					{ 
						MouseWheelMarkerEvent(this, eventArgs);
					}
					break;
			}
		}

		#endregion

	}
}
