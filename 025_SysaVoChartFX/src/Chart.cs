/*
 * Implements a Windows Forms chart control that owns its data, axes, series and point attributes,
 * titles, legends, bars and adornments, and draws them through a dockable frame. Property setters
 * store a value and then call OnSetProp with a bit mask. Depending on the bits, OnSetProp passes
 * pending layout bits to the drawing surface and docked bars, only invalidates them, relayouts, or
 * notifies FrameHost; BeginUpdate holds all of this back until EndUpdate. Painting runs from the
 * frame's PaintClient into PaintChart and PaintContent, which draw background, walls, axes, two
 * series passes, titles and legends, with extension hooks before, between and after.
 * SerializeState both writes and reads binary or XML state, section by section, gated by a file
 * mask and a build number; OnDeserialization then reconnects the loaded parts, and ClearData
 * releases groups of owned objects chosen by flag bits.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Security;
using System.Collections;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using SysaVo.ChartFX.Base;
using SysaVo.ChartFX.Borders;
using SysaVo.ChartFX.Design;
using SysaVo.ChartFX.Extensions;

using ToolBar = SysaVo.ChartFX.Base.ToolBar;

namespace SysaVo.ChartFX
{
	[
	DefaultProperty("Gallery"),
	LicenseProvider(typeof(RegistryLicenseProvider)),
	Designer("SysaVo.ChartFX.Designer.ClientDesigner,ChartFX.Designer, Version=6.0.839.0")
	]
	public class Chart : UserControl, ISerializable, IDeserializationCallback, IFrameClient, IFrameAmbient, IAdornmentHost, IContainerX, IProvidesDisplayInfo, IChartData, IMouseListener
	{
		/// <summary>
		/// Layout defaults. DefaultAngleX and DefaultAngleY are also the designer DefaultValue of
		/// the AngleX and AngleY properties.
		/// </summary>
		internal const int DefaultLegendWidth	= 40;
		internal const int DefaultMargin		= 50;
		internal const int DefaultAngleX		= 30;
		internal const int DefaultAngleY		= 30;
		internal const int DefaultTickLength	= 30;
		internal const int DefaultLabelOffset	= 14;

		public const double		Hidden					= 1E+108;
		internal const int		DefaultLabelGap			= 15;
		/// <summary>
		/// Its value, 20, is also the highest gallery number that SetGalleryValue and the Gallery
		/// getter accept as is.
		/// </summary>
		internal const Gallery	DefaultGallery			= (Gallery)20;

		/// <summary>
		/// PrimaryData holds the chart's own values. ActiveData is the same object unless
		/// IChartData.DualData has swapped in a clone. Painting, text export and the label lists
		/// work from ActiveData, while NSeries, NValues, GetChartState and the Value properties
		/// read PrimaryData.
		/// </summary>
		internal ChartData			PrimaryData;
		internal ChartData			ActiveData;
		internal DataSourceSettings	SourceSettings;
		/// <summary>
		/// Margins read and written by Gaps and the four single-gap properties, and persisted as
		/// four ints in the general section.
		/// </summary>
		internal RECT				Gaps2;
		internal int				ViewDepth;
		internal ChartTypeEx		ChartTypeFlags;
		internal ChartStyle			StyleFlags;
		internal ChartStyleEx		StyleExFlags;
		internal bool				ZoomEnabled;
		internal int				WallWidthValue;
		internal Font				PointFontValue;
		internal I3DX				Settings3D;
		internal Color				BackColorValue;
		internal Color				InsideColorValue;
		internal Color				PageColorValue;
		internal ChartPalette		PaletteStore;
		internal AxesStyle			AxesStyleValue;
		internal Line				LoopLine;
		internal string				PointLabelMaskValue;
		internal Image				BackgroundImageValue;
		internal ImageMode			ImageModeValue;
		/// <summary>
		/// Bits whose use the code shows: 65536 marks a font set through Font, 131072 is Dirty,
		/// 1048576 is set by BeginUpdate and blocks OnSetProp, 2097152 is read by ClearData as
		/// typing mode, 4194304 blocks the surface repaint in OnSetProp, and 8388608 is set while
		/// state is being read.
		/// </summary>
		internal InternalFlags		InternalState;
		internal string				PersonalizedNameValue;
		internal PersonalizedFlags	PersonalizedFlagsValue;
		internal string				TipMaskValue;
		internal FileMask			FileMaskValue;
		internal FileMask			TemplateMaskValue;
		internal int				PointLabelOffsetX;
		internal int				PointLabelOffsetY;
		internal CultureInfo		CultureValue;
		/// <summary>
		/// Resources and DefaultResourceSet are shared by every instance and built once in the
		/// static constructor. StringResources is per control: LookupString creates it for
		/// EffectiveCulture, and it is dropped when Culture changes or the control is disposed.
		/// </summary>
		internal static ResourceManager	Resources;
		internal static ResourceSet		DefaultResourceSet;
		internal ResourceSet		StringResources;
		internal ChartDisplay		ChartState;
		internal PaintContext		PaintState;
		internal IAdornment			InsideBackAdornment;
		internal Axis				AxisYItem;
		internal Axis				AxisXItem;
		internal AxisCollection		AxisList;
		internal GlobalAttributes	GlobalSettings;
		internal IGalleryType[]		GalleryTypes;
		internal SeriesAttributesCollection	SeriesStore;
		internal PointAttributesCollection	PointStore;
		internal StripeCollection		StripeStore;
		internal ConstantLineCollection	ConstantLineStore;
		internal TitleCollection		TitleStore;
		internal ExtensionManager		ExtensionHost;
		internal ChartSurface		ChartSurface;
		internal FrameHost			FrameHost;
		internal Printer			PrinterValue;
		internal Font				BaseFont;
		internal LabelList			SeriesLegend;
		internal LabelList			SeriesKeyLegend;
		internal LegendBox			LegendBoxValue;
		internal LegendBox			SerLegBoxValue;
		internal UserLegendBox		UserLegendValue;
		internal DataEditor			DataEditorValue;
		internal DockableFrame		DockFrame;
		internal CommandBar			CommandBarValue;
		internal ToolBar			ToolBarValue;
		internal ToolBar			MenuBarValue;
		/// <summary>
		/// Shared by every chart whose palette was never replaced, because InitializeDefaults
		/// stores this same instance in PaletteStore.
		/// </summary>
		internal static ChartPalette	DefaultPalette;
		/// <summary>
		/// Per-key text overrides filled by SetMessageText; LookupString consults them before the
		/// resource set. Created on first use, and persisted as the StringTable block in binary
		/// files.
		/// </summary>
		internal Hashtable			MessageTable;
		private Container			components;

		/// <summary>
		/// Filled by LicenseManager.Validate in the public constructor. Paint code reads its Name,
		/// State and Flags, and SerializeState reads its LicenseKey.
		/// </summary>
		internal LicenseData		LicenseInfo				= null;

		/// <summary>
		/// Builds the resource base name from this class's namespace. For "SysaVo.ChartFX",
		/// Substring from the first dot gives ".ChartFX", so the name is "Res.ChartFX" before
		/// GetQualifiedResourceName adds its prefix.
		/// </summary>
		static Chart()
		{
			// The null check keeps the resource manager from being rebuilt. DefaultPalette below
			// is replaced on every run of this constructor.
			if( Resources == null )
			{
				string s = typeof(Chart).Namespace;
				Resources = CreateResourceManager( "Res" + s.Substring( s.IndexOf('.') ), null );
				// Loads the invariant-culture set, creating it if needed and allowing fallback to
				// parent cultures, and shares it with ChartObjectBase.
				DefaultResourceSet = Resources.GetResourceSet( CultureInfo.InvariantCulture, true, true );
				ChartObjectBase.DefaultResourceSet = DefaultResourceSet;
			}

			DefaultPalette = new ChartPalette( "Default.Windows" );
		}

		public Chart()
		{
			// LicenseManager.Validate throws LicenseException when the provider grants no license,
			// so construction stops before any other state exists.
			LicenseInfo		= (LicenseData)LicenseManager.Validate( typeof(Chart), this );
			// DockFrame and ChartState must exist before InitializeDefaults runs: AxisCollection
			// is given ChartState, and the BorderObject setter at its end goes through DockFrame.
			DockFrame		= new DockableFrame(this);
			ChartState		= new ChartDisplay(this);
			InitializeComponent();
			InitializeDefaults();
		}

		internal void InitializeDefaults()
		{
			// 16383 sets every bit from 1 through 8192, so by default SerializeState handles the
			// sections those bits gate but not the 16384 license key, 32768 or 65536 sections. 35
			// sets bits 1, 2 and 32, which covers the general settings and the palette.
			FileMaskValue		= (FileMask)16383;
			TemplateMaskValue	= (FileMask)35;

			// OnDeserialization later takes AxisList[0] as the Y axis and AxisList[2] as the X
			// axis, and reassigns these fields from the loaded collection.
			AxisYItem			= new Axis(true);
			AxisXItem			= new Axis(false);
			AxisXItem.InitState	= 1;
			AxisYItem.InitState	= 1;

			AxisList			= new AxisCollection( ChartState, AxisXItem, AxisYItem );

			GlobalSettings		= new GlobalAttributes(this);
			// SmoothFlags 7 and Postback match the DefaultValue declared on the SmoothFlags
			// property. ResetAttribute and ClearData later write into this same GlobalSettings
			// object.
			GlobalSettings.m_nSmoothFlags	= (SmoothFlags)7;
			GlobalSettings.m_bPostback		= true;

			WallWidthValue		= 4;
			PaletteStore		= DefaultPalette;
			// These three words are also the defaults SerializeState uses for Style, TypeEx and
			// StyleEx, so a fresh chart writes them as default values.
			StyleFlags			= (ChartStyle)2139095035;
			ChartTypeFlags		= (ChartTypeEx)8322;
			StyleExFlags		= (ChartStyleEx)16;
			PointLabelMaskValue	= null;
			PersonalizedFlagsValue	= (PersonalizedFlags)4;
			ViewDepth			= 50;
			Settings3D			= new Settings3D();
			// Both references point at one ChartData until DualData is turned on.
			ActiveData			= PrimaryData = new ChartData(this);
			AxesStyleValue		= (AxesStyle)3;
			CultureValue		= null;
			BaseFont			= ChartHelpers.GetDefaultFont();

			// ChartSurface is still null here, so the OnSetProp call made by the BackColor setter
			// skips every surface update.
			this.BackColor		= BackColorValue;

			// Opaque and AllPaintingInWmPaint suppress background erasing. OnPaint hands the whole
			// client rectangle to DockFrame.PaintFrame instead.
			SetStyle( ControlStyles.AllPaintingInWmPaint
				| ControlStyles.Selectable
				| ControlStyles.ResizeRedraw
				| ControlStyles.Opaque
				| ControlStyles.UserPaint, true );

			// The surface is a child control. ClearData removes it with the frame and adds it back
			// when not in typing mode.
			ChartSurface = new ChartSurface(this);
			Controls.Add( ChartSurface );

			PerformLayout();

			// Border type 1 is also what ResetBorderObject restores and what
			// ShouldSerializeBorderObject treats as the default.
			BorderObject = new DefaultBorder( (BorderType)1 );
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// This sets two bits at once. The 1048576 bit makes every later OnSetProp return
				// immediately. The 2097152 bit is read by ClearData as typing mode, so the
				// ClearData call below disposes AxisList instead of clearing labels, and does not
				// add ChartSurface back.
				InternalState	|= (InternalFlags)3145728;
				if( StringResources != null )
				{
					StringResources.Dispose();
					StringResources = null;
				}

				// The second argument is true only while the 65536 bit is clear, that is, while
				// BaseFont came from GetDefaultFont rather than from the Font setter.
				ChartHelpers.ReleaseFont( ref BaseFont, (InternalState & (InternalFlags)65536) == 0 );

				if( GlobalSettings != null )
					((IDisposable)GlobalSettings).Dispose();

				if( DockFrame != null )
					DockFrame.ReleaseTips();

				if( InsideBackAdornment != null )
				{
					InsideBackAdornment.Dispose();
					InsideBackAdornment = null;
				}

				// ClearData widens 67108864 to every flag bit, so this releases data, stripes,
				// constant lines, attributes, titles, legends, bars and extensions in one call.
				ClearData( (ClearDataFlag)67108864 );
				if( PointFontValue != null )
				{
					PointFontValue.Dispose();
					PointFontValue = null;
				}
				ChartHelpers.DeleteImage( BackgroundImageValue );

				if( Settings3D != null )
					Settings3D.Dispose();

				GalleryTypes = null;

				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		internal string LicenseName
		{
			get { return LicenseInfo.Name; }
		}

		/// <summary>
		/// The setter releases the old font, stores the new one and sets the 65536 bit that marks a
		/// font from the caller. Null restores a default font and clears the bit.
		/// ShouldSerializeFont reports the same bit.
		/// </summary>
		public override Font Font
		{
			get { return BaseFont; }
			set
			{
				ChartHelpers.ReleaseFont( ref BaseFont, (InternalState & (InternalFlags)65536) == 0 );
				if( value != null )
				{
					BaseFont = value;
					InternalState |= (InternalFlags)65536;
				}
				else
				{
					BaseFont = ChartHelpers.GetDefaultFont();
					InternalState &= ~(InternalFlags)65536;
				}
				OnSetProp( (SetPropFlag)1053679 );
			}
		}

		protected void InitializeComponent()
		{
			components = new Container();
		}

		protected override void OnHandleCreated(EventArgs args)
		{
			// Runs one resize pass if no resize has yet set LayoutFlags.Resized, so the frame has
			// a layout before its first paint.
			if( (DockFrame.LayoutState & LayoutFlags.Resized) == 0 )
				OnResize( args );

			base.OnHandleCreated( args );
		}

		protected override void OnHandleDestroyed(EventArgs args)
		{
			// Personalized settings are saved only when PersonalizedFlags has bit 2, the chart is
			// Dirty (bit 131072) and the control is not hosted in a designer.
			if( ((int)PersonalizedFlagsValue & 2) != 0 && (InternalState & (InternalFlags)131072) != 0 && !DesignMode )
				FrameHost.SavePersonalized( this, true );

			base.OnHandleDestroyed( args );
		}

		protected override void OnResize(EventArgs args)
		{
			// Marking the frame as resized also keeps OnHandleCreated from running another resize
			// pass.
			DockFrame.LayoutState |= LayoutFlags.Resized;
			RelayoutAndInvalidate( false );
		}

		protected override void OnPaint(PaintEventArgs args)
		{
			// The frame draws the whole client area, bars and chart surface included. The Opaque
			// style set in InitializeDefaults means nothing is erased before this.
			Rectangle rect = ClientRectangle;
			DockFrame.PaintFrame( args.Graphics, ref rect );
		}

		internal void OnParentBackColorChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged( e );
			DockFrame.SetVisible( Visible );
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Invalidating on a parent colour change keeps PageColor current, because PageColor
			// falls back to Parent.BackColor.
			if( Parent != null )
				Parent.BackColorChanged += new EventHandler( OnParentBackColorChanged );

			Invalidate();
		}

		internal bool IsDesignMode
		{
			get { return DesignMode; }
		}

		internal Color ResolvedBackColor
		{
			// Palette element 0 resolved against BackColorValue. This is the same value the
			// BackColor getter returns, used by the frame and adornment callbacks.
			get { return PaletteStore.GetElementColor( (ElementColor)0, BackColorValue ); }
		}

		#region Painting

		/// <summary>
		/// Frame entry point for drawing the chart. It builds a PaintContext and publishes it in
		/// PaintState, so that GetSeriesAttributesAt and other helpers see the active context. When
		/// bar has bit 4 it paints background layers, the background fill itself only with bit 64.
		/// It then calls PaintContent and restores the context.
		/// </summary>
		internal void PaintChart(PaintBar bar, IGraphicsEx gx, ref Rectangle rect)
		{
			ChartState.m_wPaint = bar;
			int lastPoint;
			PaintContext paint = new PaintContext( this, false, true );
			paint.m_gx = gx;
			PaintState = paint;

			if( ((int)bar & 4) != 0 )
			{
				IAdornment back = DockFrame.CurrentBackAdornment;

				// Extension paint hook 0 runs before any background. Hooks 1 and 2 run from
				// PaintBeforeSeries and PaintAfterSeries.
				if( ExtensionHost != null )
					ExtensionHost.Invoke( (ExtensionCategory)1, (IPaintXMethod)0, new object[] { gx, (Rectangle)ChartState.m_rcControl, ChartState.m_bPrint, ChartState.m_nLogX, ChartState.m_nLogY } );

				if( ((int)bar & 64) != 0 )
					paint.PaintBackground( gx, back, GetChartState() == (ValueFlags)0, DockFrame.PaintOptions );

				if( BackgroundImageValue != null )
				{
					// A copy is passed, so DrawImage cannot change the rectangle later handed to
					// PaintContent.
					Rectangle imageRect = rect;
					ChartHelpers.DrawImage( gx, ref imageRect, BackgroundImageValue, ImageModeValue, InsideColor, 0f );
				}
			}

			PaintContent( paint, gx, ref rect, out lastPoint );
			paint.Restore();
		}

		/// <summary>
		/// Draws the plot and reports, through PaintResult, whether the visible window touches the
		/// first and the last point. lastPoint is the index just past the last visible point, or 0
		/// when no axes are drawn. The license name or the status text, the PostPaint event and any
		/// watermark are handled here too.
		/// </summary>
		internal PaintResult PaintContent(PaintContext paint, IGraphicsEx gx, ref Rectangle rect, out int lastPoint)
		{
			PaintResult		result		= 0;
			PaintFlags2		axisFlags	= 0;
			string			message		= LicenseInfo.Name;
			bool			painted		= false;
			bool			began;

			lastPoint = 0;

			// A collapsed plot rectangle ends painting at once and reports both ends reached; no
			// event is raised and m_px3D.BeginPaint is never called.
			if( ChartState.m_rcChart.right <= ChartState.m_rcChart.left || ChartState.m_rcChart.bottom <= ChartState.m_rcChart.top )
				return PaintResult.AtStart | PaintResult.AtEnd;

			bool is3D = paint.IsType( (ChartType)256 );
			paint.m_px3D.BeginPaint( gx );
			ChartHelpers.SetSmoothing( gx, GlobalSettings.m_nSmoothFlags );

			// Non-zero means no points or no series, state still loading, or a license state; all
			// of these take the status-message branch below.
			ValueFlags state = GetChartState();
			bool hasAxes = ((int)ChartState.m_dwTypeProp & 4096) != 0;

			// BeginPaint runs only for normal state, and began records this so that EndPaint is
			// paired with it.
			if( (int)state == 0 )
				began = paint.BeginPaint( hasAxes );
			else
				began = false;

			WHEventArgs args = new WHEventArgs( gx.Graphics, ChartState.m_rcControl.Width, ChartState.m_rcControl.Height );
			// If a PrePaint handler sets Handled, the chart body is skipped, but PostPaint, the
			// license name line, the watermark and m_px3D.EndPaint still run.
			OnPrePaint( args );

			if( !args.Handled )
			{
				if( (int)state != 0 )
				{
					result = PaintResult.AtStart | PaintResult.AtEnd;
					// The status text goes through LookupString, so SetMessageText can replace it.
					// It is formatted with CultureValue when GetStatusMessage supplies an
					// argument. message is then cleared so the bottom line below is not drawn.
					if( CanShowMessage( gx ) )
					{
						string arg;
						string key = ChartState.GetStatusMessage( state, out arg );
						message = LookupString( key );
						if( arg != null )
							message = string.Format( CultureValue, message, arg );

						paint.PaintMessage( gx, BaseFont, message );
						message = null;
					}
				}
				else
				{
					axisFlags = PaintBeforeSeries( paint, gx, is3D, hasAxes );
					painted = true;

					if( !hasAxes )
					{
						// Without axes only a legend is drawn. Series key labels win when present,
						// otherwise the series labels are used. Both ends are reported reached.
						LabelList labels = ( SeriesKeyLegend != null && SeriesKeyLegend.Count != 0 ) ? SeriesKeyLegend : SeriesLegend;
						paint.PaintLegend( gx, labels );
						result = PaintResult.AtStart | PaintResult.AtEnd;
					}
					else
					{
						paint.PaintMarkers( gx );

						// The loop marker is drawn on screen only (never when printing) and only
						// when bit 1 of LoopFlags is set. LoopPos 0 means the last point,
						// otherwise LoopPos - 1 is used: with 12 points, LoopPos 0 gives 11 and
						// LoopPos 5 gives 4.
						if( !ChartState.m_bPrint && ((int)ActiveData.LoopFlags & 1) != 0 )
						{
							int pos = ActiveData.LoopPos != 0 ? ActiveData.LoopPos - 1 : ActiveData.NumPoints - 1;
							// Drawn only when pos lies in the visible window from ScrollPos up to
							// ScrollPos + NumMark - 1. With ScrollPos 10 and NumMark 5, positions
							// 10 to 14 qualify.
							if( pos >= ChartState.m_nScrollPos && pos - ChartState.m_nScrollPos < ChartState.m_nNumMark )
							{
								paint.m_nCurVal = pos;
								paint.m_nCurSer = 0;
								paint.m_xyIndex = paint.GetMarkerPos( paint.m_nIndex, paint.m_nCurSer, paint.m_nCurVal, out paint.m_dXValue );
								// Without the 1024 bit of m_dwTypeProp the line is moved by half
								// of m_xyDist in the direction m_iXsig gives.
								if( ((int)ChartState.m_dwTypeProp & 1024) == 0 )
									paint.m_xyIndex += ChartState.m_iXsig * ChartState.m_xyDist / 2;

								Pen pen = paint.CreatePen( LoopLine, (ElementColor)6 );
								// On horizontal charts the category axis runs vertically, so the
								// marker is drawn as a horizontal limit line.
								if( ChartState.m_bHorizontal )
									ChartState.ShowHorzLimit( (PaintMarkBase)paint, gx, pen, paint.m_xyIndex, false );
								else
									ChartState.ShowVertLimit( (PaintMarkBase)paint, gx, pen, paint.m_xyIndex, false );
								pen.Dispose();
							}
						}

						// AtStart means nothing is scrolled off the front, and AtEnd means the
						// window ends exactly at the last point. With 15 points, ScrollPos 10 and
						// NumMark 5, only AtEnd is set and lastPoint is 15. With ScrollPos 0 and
						// NumMark 15, both are set.
						if( ChartState.m_nScrollPos == 0 )
							result |= PaintResult.AtStart;

						if( ChartState.m_nNumMark + ChartState.m_nScrollPos == ActiveData.NumPoints )
							result |= PaintResult.AtEnd;

						lastPoint = ChartState.m_nNumMark + ChartState.m_nScrollPos;
					}
				}
			}

			// The second pass runs only when PaintBeforeSeries ran, that is, for normal state
			// without a handled PrePaint.
			if( painted )
				PaintAfterSeries( paint, gx, is3D, hasAxes, axisFlags );

			if( began )
				paint.EndPaint();

			OnPostPaint( args );

			// Unless the status branch cleared it, message still holds LicenseInfo.Name. It is
			// drawn in black, centred in a strip one default-font height tall along the bottom of
			// the control rectangle. CurrentObject is cleared around the call and restored
			// afterwards.
			if( message != null )
			{
				Font font = ChartHelpers.GetDefaultFont();
				Brush brush = new SolidBrush( Color.Black );
				Rectangle textRect = (Rectangle)ChartState.m_rcControl;
				int height = font.Height;
				textRect.Y = textRect.Bottom - height;
				textRect.Height = height;
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				object current = gx.CurrentObject;
				gx.CurrentObject = null;
				gx.DrawString( message, font, brush, textRect, format );
				gx.CurrentObject = current;
				brush.Dispose();
				font.Dispose();
			}

			if( (LicenseInfo.Flags & (ValueFlags)268435456) != 0 )
				ChartState.DrawWatermark( gx, 0f );

			// Clearing PaintState sends later GetSeriesAttributesAt calls back to
			// GlobalSettings.MultiFlags.
			PaintState = null;
			paint.m_px3D.EndPaint( gx );
			return result;
		}

		/// <summary>
		/// Paints everything behind the series plus the first series pass. It returns the flags
		/// AxisList.PaintAxes produced, so PaintAfterSeries can tell whether axes need a second
		/// pass. Without axes, or with TypeEx bit 512, only titles and the extension hook run and 0
		/// is returned.
		/// </summary>
		private PaintFlags2 PaintBeforeSeries(PaintContext paint, IGraphicsEx gx, bool is3D, bool hasAxes)
		{
			PaintFlags2 flags;
			Rectangle[] rects = ChartState.GetPlotRects();

			if( hasAxes && !paint.IsTypeEx( (ChartTypeEx)512 ) )
			{
				// 3D charts get walls WallWidthValue thick. 2D charts get the back part of the
				// frame here; the front part is drawn in PaintAfterSeries.
				if( is3D )
					paint.PaintWalls3D( gx, AxesStyleValue, WallWidthValue );
				else
					paint.PaintFrame( gx, AxesStyleValue, true, InsideBackAdornment );

				if( StripeStore != null )
					StripeStore.Paint( paint, gx );

				flags = AxisList.PaintAxes( paint, gx, rects, (PaintFlags2)32775 );

				// Series key labels along the depth axis are painted only for clustered 3D charts,
				// and before the first series pass.
				if( is3D && paint.IsType( (ChartType)131072 ) )
					PaintPointLabels( paint, gx );

				// true marks the first of two passes for series and constant lines;
				// PaintAfterSeries makes the second with false.
				paint.PaintSeries( gx, is3D, true );

				if( ConstantLineStore != null )
					ConstantLineStore.Paint( paint, gx, true );
			}
			else
				flags = 0;

			// Titles are painted even without axes, using the same plot rectangles given to the
			// axes.
			if( TitleStore != null )
				TitleStore.Paint( paint, gx, rects );

			if( ExtensionHost != null )
				ExtensionHost.Invoke( (ExtensionCategory)1, (IPaintXMethod)1, new object[] { gx, (Rectangle)ChartState.m_rcControl, ChartState.m_bPrint, ChartState.m_nLogX, ChartState.m_nLogY } );

			return flags;
		}

		/// <summary>
		/// Completes what PaintBeforeSeries began: the second series and constant-line passes, a
		/// second axis pass when the first reported bit 16384, and the front of the 2D frame.
		/// Extension hook 2 runs in every case.
		/// </summary>
		private void PaintAfterSeries(PaintContext paint, IGraphicsEx gx, bool is3D, bool hasAxes, PaintFlags2 flags)
		{
			if( hasAxes )
			{
				paint.PaintSeries( gx, is3D, false );

				if( ConstantLineStore != null )
					ConstantLineStore.Paint( paint, gx, false );

				if( (flags & (PaintFlags2)16384) != 0 )
				{
					Rectangle[] rects = ChartState.GetPlotRects();
					AxisList.PaintAxes( paint, gx, rects, flags );
				}

				if( !is3D )
					paint.PaintFrame( gx, AxesStyleValue, false, InsideBackAdornment );
			}

			if( ExtensionHost != null )
				ExtensionHost.Invoke( (ExtensionCategory)1, (IPaintXMethod)2, new object[] { gx, (Rectangle)ChartState.m_rcControl, ChartState.m_bPrint, ChartState.m_nLogX, ChartState.m_nLogY } );
		}

		/// <summary>
		/// Returns true in every case, so a non-zero state always draws its status text.
		/// </summary>
		private bool CanShowMessage(IGraphicsEx gx)
		{
			return true;
		}

		/// <summary>
		/// Used by the PointFont and PointLabelFont getters, so a null stored font reads as the
		/// chart's base font.
		/// </summary>
		internal Font ResolveFont(Font font)
		{
			if( font == null )
				return BaseFont;

			return font;
		}

		/// <summary>
		/// Writes the series key labels along the depth axis of a clustered 3D chart. It does
		/// nothing when there are no key labels or the chart is not clustered. Each label is
		/// projected from a 3D position through m_px3D, using the X axis label font and element
		/// colour 8.
		/// </summary>
		internal void PaintPointLabels(PaintContext paint, IGraphicsEx gx)
		{
			if( SeriesKeyLegend == null || SeriesKeyLegend.Count == 0 || !paint.IsType( (ChartType)131072 ) )
				return;

			Point3D pos = new Point3D();
			Point pt;
			int i, offset;
			StringFormat format = new StringFormat();
			Font font = AxisXItem.LabelFont;
			Brush brush = new SolidBrush( ChartState.GetElementColor( (ElementColor)8, Color.Empty ) );

			// Labels start beside the chart at the outer face of the wall. When m_x3DSig is
			// negative that is the right edge plus the wall width in printer units, otherwise the
			// left edge minus it. They sit at the bottom edge, half a depth step in.
			offset = ChartState.XScrToPrn( WallWidthValue );
			pos.x = ChartState.m_x3DSig < 0 ? ChartState.m_rcChart.right + offset : ChartState.m_rcChart.left - offset;
			pos.y = ChartState.m_rcChart.bottom;
			pos.z = ChartState.m_zDist / 2;

			// Text is aligned to the far side when the 3D view flag is on and the depth and
			// horizontal directions share a sign, so it runs away from the wall on either side.
			if( paint.m_b3DViewVal && ChartState.m_zSig == ChartState.m_x3DSig )
				format.Alignment = StringAlignment.Far;
			else
				format.Alignment = StringAlignment.Near;

			// Only visible series get a label, and only they advance z. With m_zDist 20 and series
			// 0 and 2 visible, the labels sit at z 10 and 30. Visibility comes from the per-series
			// attributes only when multi flag 4194304 is enabled, otherwise from DefaultSeries.
			for( i = 0; i < ActiveData.NumSeries; i++ )
			{
				if( GetSeriesAttributes( paint, i, (MultiFlag)4194304 ).Visible )
				{
					string text = SeriesKeyLegend[i];
					pt = paint.m_px3D.Proyect( ref pos );
					gx.DrawString( text, font, brush, pt.X, pt.Y, format );
					pos.z = pos.z + ChartState.m_zDist;
				}
			}

			brush.Dispose();
		}

		/// <summary>
		/// Renders the client area into a temporary graphics object, keeping the current print
		/// setting. MarkerToPixel and UpdateSizeNow call it before reading ChartState.
		/// </summary>
		internal void RenderToGraphics()
		{
			IGraphicsEx gx = ChartHelpers.CreateGraphicsEx( this );
			RenderClient( gx, ChartState.m_bPrint );
			gx.Dispose();
		}

		internal void RenderRegion(IGraphicsEx gx, bool print, ref Rectangle rect)
		{
			ChartState.Render( gx, print, ref rect, 0 );
		}

		internal void RenderClient(IGraphicsEx gx, bool print)
		{
			Rectangle rect = ChartSurface.ClientRectangle;
			ChartState.Render( gx, print, ref rect, 0 );
		}

		#endregion

		/// <summary>
		/// Central change notification for property setters; it does nothing while BeginUpdate's
		/// 1048576 bit is set. Bits in the low four are added to ChartState.PendingFlags and force
		/// bit 16. Bit 16 updates the surface and sends BarEvent 3 to the bars selected by bits
		/// 256, 128, 512 and 64, with argument 1 when bit 32 is set. Without bit 16, those bits
		/// only invalidate the matching bars.
		/// </summary>
		protected internal void OnSetProp(SetPropFlag osp)
		{
			if( (InternalState & (InternalFlags)1048576) != 0 )
				return;

			bool attributes = ((int)osp & 32) != 0;

			if( ((int)osp & 15) != 0 )
			{
				// Worked case: LeftGap passes 49, which is 32 + 16 + 1. Bit 1 joins PendingFlags,
				// the bit-16 path updates the surface with attributes true, and no bar is touched
				// because bits 64 to 512 are clear.
				ChartState.PendingFlags = (SetPropFlag)((int)ChartState.PendingFlags | ((int)osp & 15));
				osp = (SetPropFlag)((int)osp | 16);
			}

			if( ((int)osp & 16) != 0 )
			{
				int arg = attributes ? 1 : 0;
				if( ChartSurface != null )
					ChartSurface.UpdateSurface( attributes );

				if( ((int)osp & 256) != 0 && LegendBoxValue != null )
					((IBarClient)LegendBoxValue).BarEvent( (BarEvent)3, arg );

				if( ((int)osp & 128) != 0 && SerLegBoxValue != null )
					((IBarClient)SerLegBoxValue).BarEvent( (BarEvent)3, arg );

				if( ((int)osp & 512) != 0 && UserLegendValue != null )
					((IBarClient)UserLegendValue).BarEvent( (BarEvent)3, arg );

				if( ((int)osp & 64) != 0 && DataEditorValue != null )
					((IBarClient)DataEditorValue).BarEvent( (BarEvent)3, arg );
			}
			else
			{
				// InternalState bit 4194304 suppresses only this surface repaint.
				if( attributes && ChartSurface != null && (InternalState & (InternalFlags)4194304) == 0 )
					ChartSurface.Invalidate();

				// Bit 32 together with 1048576 sends BarEvent 13 through the frame instead of
				// invalidating the individual bars.
				if( attributes && ((int)osp & 1048576) != 0 )
				{
					if( DockFrame != null )
						DockFrame.SendBarEvent( (BarEvent)13, null );
				}
				else
				{
					if( ((int)osp & 256) != 0 && LegendBoxValue != null )
						LegendBoxValue.Invalidate();

					if( ((int)osp & 128) != 0 && SerLegBoxValue != null )
						SerLegBoxValue.Invalidate();

					if( ((int)osp & 512) != 0 && UserLegendValue != null )
						UserLegendValue.Invalidate();

					if( ((int)osp & 64) != 0 && DataEditorValue != null )
						DataEditorValue.Invalidate();

					if( ((int)osp & 1024) != 0 && ToolBarValue != null )
						ToolBarValue.Invalidate();

					if( ((int)osp & 2048) != 0 && MenuBarValue != null )
						MenuBarValue.Invalidate();
				}

				if( ((int)osp & 8192) != 0 )
					Invalidate();
			}

			// Bit 4096 adds a full relayout on top of whichever branch ran.
			if( ((int)osp & 4096) != 0 )
				RelayoutAndInvalidate( false );

			// 507904 covers bits 16384, 32768, 65536, 131072 and 262144; any of them notifies
			// FrameHost with the whole mask.
			if( ((int)osp & 507904) != 0 && FrameHost != null )
				FrameHost.NotifyChange( osp );
		}

		/// <summary>
		/// Like HasStyle and HasStyleEx, this returns true when any bit of flag is set, not only
		/// when all are.
		/// </summary>
		internal bool HasTypeEx(ChartTypeEx flag)
		{
			return ((int)ChartTypeFlags & (int)flag) != 0;
		}

		internal bool HasStyle(ChartStyle flag)
		{
			return ((int)StyleFlags & (int)flag) != 0;
		}

		internal bool HasStyleEx(ChartStyleEx flag)
		{
			return ((int)StyleExFlags & (int)flag) != 0;
		}

		/// <summary>
		/// A paint context answers for itself. Outside painting, GlobalSettings.MultiFlags decides.
		/// </summary>
		internal bool IsMultiFlagSet(PaintMarkBase paint, MultiFlag flag)
		{
			if( paint != null )
				return paint.IsMulti( flag );

			return ((int)GlobalSettings.MultiFlags & (int)flag) != 0;
		}

		/// <summary>
		/// Per-series attributes are returned only when the store exists, flag is 0 or enabled, and
		/// series is not -1. Otherwise the shared DefaultSeries is returned with Index set to
		/// series, so that object reflects only the latest such call.
		/// </summary>
		internal SeriesAttributes GetSeriesAttributes(PaintMarkBase paint, int series, MultiFlag flag)
		{
			if( SeriesStore != null && ( (int)flag == 0 || IsMultiFlagSet( paint, flag ) ) && series != -1 )
				return SeriesStore.GetItem( series );

			GlobalSettings.DefaultSeries.Index = series;
			return GlobalSettings.DefaultSeries;
		}

		internal SeriesAttributes GetSeriesAttributesAt(int series, MultiFlag flag)
		{
			return GetSeriesAttributes( PaintState, series, flag );
		}

		/// <summary>
		/// With multi flag 524288 enabled, each series uses the axis its YAxis value names.
		/// Otherwise every series uses GlobalSettings.m_axis, which OnDeserialization points at the
		/// Y axis.
		/// </summary>
		internal Axis GetAxisFor(PaintMarkBase paint, int series)
		{
			if( IsMultiFlagSet( paint, (MultiFlag)524288 ) )
				return AxisList.GetAxis( (int)SeriesStore.GetItem( series ).YAxis );

			return (Axis)GlobalSettings.m_axis;
		}

		internal void TrimSeries(DataFlags flags)
		{
			// Acts only with data flag 16 and a non-empty store, passing the last valid series
			// index of ActiveData.
			if( (flags & (DataFlags)16) != 0 && SeriesStore != null && SeriesStore.Count != 0 )
				SeriesStore.Trim( ActiveData.NumSeries - 1 );
		}

		/// <summary>
		/// Maps a numeric gallery code to a Gallery. Values up to 20 are used as is. 29484 to 29503
		/// map to 1 to 20: 29484 gives 1 and 29490 gives 7. Anything else is looked up among
		/// extension galleries, falling back to 2 when none is found. A series of -1 changes only
		/// the global gallery; otherwise the series attribute is set first. FrameHost is notified
		/// when SetGallery returns false.
		/// </summary>
		internal void SetGalleryValue(int series, int value)
		{
			IGalleryType type = null;
			Gallery gallery;

			if( value <= 20 )
				gallery = (Gallery)value;
			else if( value >= 29484 && value <= 29503 )
				gallery = (Gallery)(value - 29484 + 1);
			else
			{
				if( ExtensionHost != null )
				{
					int index;
					type = ExtensionHost.GetGallery( value, out index );
				}

				if( type == null )
					gallery = (Gallery)2;
				else
					gallery = (Gallery)value;
			}

			if( series != -1 )
				Series[series].SetAttribute( (AttributeCode)20, gallery );

			if( !GlobalSettings.SetGallery( series, gallery, type, true, false ) && FrameHost != null )
				FrameHost.NotifyChange( (SetPropFlag)32768 );
		}

		internal void RelayoutAndInvalidate(bool relayout)
		{
			// Invalidate(true) also repaints child controls such as ChartSurface. relayout becomes
			// LayoutFlag 1.
			DockFrame.RecalcLayout( null, (LayoutFlag)(relayout ? 1 : 0) );
			Invalidate( true );
		}

		#region Localization

		/// <summary>
		/// Prefixes the namespace of DataFlags, so "CfxStrings" becomes that namespace followed by
		/// ".CfxStrings".
		/// </summary>
		internal static string GetQualifiedResourceName(string name)
		{
			return typeof(DataFlags).Namespace + "." + name;
		}

		internal static ResourceManager CreateResourceManager(string name, Type type)
		{
			// The resources are read from the executing assembly; type is passed through unchanged
			// and may be null.
			return new ResourceManager( GetQualifiedResourceName( name ), Assembly.GetExecutingAssembly(), type );
		}

		/// <summary>
		/// Falls back to CurrentUICulture for resource lookup, whereas the public Culture property
		/// falls back to CurrentCulture.
		/// </summary>
		internal CultureInfo EffectiveCulture
		{
			get
			{
				if( CultureValue == null )
					return CultureInfo.CurrentUICulture;

				return CultureValue;
			}
		}

		internal ResourceSet GetResourceSetFor(string name, Type type)
		{
			ResourceManager manager = CreateResourceManager( name, type );
			return manager.GetResourceSet( EffectiveCulture, true, true );
		}

		internal void EnsureStringResources()
		{
			if( StringResources == null )
				StringResources = GetResourceSetFor( "CfxStrings", null );
		}

		/// <summary>
		/// Keys set through SetMessageText win over resources; a stored null counts as absent, so
		/// SetMessageText(key, null) restores the resource text. The resource set is loaded once
		/// for EffectiveCulture and kept until Culture changes.
		/// </summary>
		internal string LookupString(string key)
		{
			if( MessageTable != null )
			{
				string message = (string)MessageTable[key];
				if( message != null )
					return message;
			}

			if( StringResources == null )
				EnsureStringResources();

			return StringResources.GetString( key );
		}

		#endregion

		/// <summary>
		/// Returns 67108864 when PrimaryData has no points or no series, or while the 8388608
		/// loading bit is set. Otherwise it returns the license state. PaintContent treats any
		/// non-zero result as a status to show instead of data.
		/// </summary>
		internal ValueFlags GetChartState()
		{
			if( PrimaryData.NumPoints == 0 || PrimaryData.NumSeries == 0 || (InternalState & (InternalFlags)8388608) != 0 )
				return (ValueFlags)67108864;

			return LicenseInfo.State;
		}

		#region IAdornmentHost and IProvidesDisplayInfo

		/// <summary>
		/// Only adornment element 1 is backed by a title: the one stored for DockArea 1 with
		/// TitleFlag 4. Every other element returns null.
		/// </summary>
		private Title FindTitleFor(AdornmentElement element)
		{
			if( TitleStore == null )
				return null;

			if( element != (AdornmentElement)1 )
				return null;

			return TitleStore.FindTitle( (DockArea)1, (TitleFlag)4 );
		}

		IDisplayInfo IProvidesDisplayInfo.GetDisplayInfo(object obj)
		{
			// Connects obj to ChartState before handing ChartState back as its display
			// information.
			ChartHelpers.SetDisplay( obj, ChartState );
			return ChartState;
		}

		bool IAdornmentHost.GetElementInfo(IGraphicsEx gx, AdornmentElement element, ref Size size)
		{
			// Returns false when no title backs the element, so the adornment reserves no space
			// for it.
			Title title = FindTitleFor( element );
			if( title == null )
				return false;

			size = title.Measure( gx, true );
			return true;
		}

		void IAdornmentHost.DrawElement(IGraphicsEx gx, AdornmentElement element, ref Rectangle rect)
		{
			// With no graphics, only state bit 32768 is set on the title. Otherwise the title is
			// drawn and bit 2 is set. In both cases the frame attaches the title.
			Title title = FindTitleFor( element );
			if( title != null )
			{
				if( gx == null )
					title.StateFlags = (TitleFlag)((int)title.StateFlags | 32768);
				else
				{
					title.Draw( null, gx, null, ref rect, true );
					title.StateFlags = (TitleFlag)((int)title.StateFlags | 2);
				}
				DockFrame.AttachTitle( title );
			}
		}

		void IAdornmentHost.PaintBackground(ref PaintInfo info, ref Rectangle rect, ToolBorder border)
		{
			// Border 1 paints only the resolved back colour, with no adornment; other borders use
			// the frame's current back adornment.
			IAdornment adornment = border == (ToolBorder)1 ? null : DockFrame.CurrentBackAdornment;
			ChartHelpers.PaintBackground( ref info, ref rect, adornment, ResolvedBackColor );
		}

		void IAdornmentHost.OnAdornmentDirty(bool relayout, bool full)
		{
			// A relayout request relayouts, passing full on. Otherwise Refresh repaints at once
			// without a new layout.
			if( relayout )
			{
				RelayoutAndInvalidate( full );
				return;
			}
			Refresh();
		}

		void IAdornmentHost.RecalcLayout(bool relayout)
		{
			RelayoutAndInvalidate( relayout );
		}

		IFrameAmbient IAdornmentHost.FrameAmbient
		{
			get { return this; }
		}

		#endregion

		#region ISerializable and IDeserializationCallback

		/// <summary>
		/// The frame, ChartState and defaults are built here as in the public constructor. The
		/// stored state comes from SerializeState, and OnDeserialization finishes the wiring.
		/// </summary>
		protected Chart(SerializationInfo info, StreamingContext context)
		{
			SerializationReader reader = new SerializationReader( info, context );

			DockFrame = new DockableFrame(this);
			ChartState = new ChartDisplay(this);
			InitializeComponent();
			InitializeDefaults();
			// Reading through SerializeState sets the 8388608 loading bit; OnDeserialization
			// clears it once the whole object graph has been restored.
			SerializeState( false, reader, true );
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationWriter writer = new SerializationWriter( info, context );
			// Writes with the same routine the deserialization constructor reads with, so both
			// sides go through identical sections.
			SerializeState( true, writer, true );
		}

		/// <summary>
		/// Runs after the object graph is read, and also from LoadFromPersist with a null sender.
		/// It reconnects every loaded part to ChartState and takes the X and Y axes again from
		/// AxisList. It restores 3D and bar visibility from the loaded type mask. Last, it clears
		/// the loading bit, so GetChartState stops reporting an empty state.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			ChartState.RestoreState();

			ChartHelpers.SetDisplay( AxisList, ChartState );
			ChartHelpers.SetDisplay( TitleStore, ChartState );
			ChartHelpers.SetDisplay( ConstantLineStore, ChartState );
			ChartHelpers.SetDisplay( StripeStore, ChartState );
			ChartHelpers.SetDisplay( SeriesLegend, ChartState );
			ChartHelpers.SetDisplay( SeriesKeyLegend, ChartState );
			ChartHelpers.SetDisplay( SeriesStore, ChartState );
			ChartHelpers.SetDisplay( PointStore, ChartState );
			ChartHelpers.SetDisplay( LoopLine, ChartState );
			ChartHelpers.SetDisplay( PrinterValue, ChartState );

			// Index 0 is the Y axis and index 2 the X axis; AxisY2 reads index 1.
			AxisYItem	= AxisList[0];
			AxisXItem	= AxisList[2];
			GlobalSettings.m_axis	= AxisYItem;

			AxisXItem.InitState	= 1;
			AxisYItem.InitState	= 1;
			AxisXItem.Attached	= true;
			AxisYItem.Attached	= true;

			// Show3D follows bit 256 of the loaded type mask, the same bit the Chart3D property
			// reads.
			Settings3D.Show3D	= ((int)GlobalSettings.m_dwTypeMask & 256) != 0;
			if( LoopLine != null )
				LoopLine.ColorElement = (ElementColor)6;

			if( ExtensionHost != null )
				ExtensionHost.SetHost( this );

			// The series and point legend boxes share the LegendBox type, so PointLegend tells
			// them apart after loading. Each bar's visibility follows its own bit in the type
			// mask.
			if( SerLegBoxValue != null )
			{
				SerLegBoxValue.PointLegend = false;
				ToolBarManager.SetVisible( this, true, GlobalSettings.IsType( (ChartType)1073741824 ), SerLegBoxValue, (ChartType)1073741824 );
			}

			if( LegendBoxValue != null )
			{
				LegendBoxValue.PointLegend = true;
				ToolBarManager.SetVisible( this, true, GlobalSettings.IsType( (ChartType)4096 ), LegendBoxValue, (ChartType)4096 );
			}

			if( UserLegendValue != null )
				ToolBarManager.SetVisible( this, true, GlobalSettings.IsType( (ChartType)16384 ), UserLegendValue, (ChartType)16384 );

			if( DataEditorValue != null )
				ToolBarManager.SetVisible( this, true, GlobalSettings.IsType( (ChartType)262144 ), DataEditorValue, (ChartType)262144 );

			// A stored gallery above 20 comes from an extension, so FrameHost is told with bit
			// 32768, as SetGalleryValue does.
			if( (int)GlobalSettings.m_nGallery > 20 && FrameHost != null )
				FrameHost.NotifyChange( (SetPropFlag)32768 );

			PerformLayout();
			UpdateAdornmentStyle();
			// 1053695 sets every bit from 1 to 512, plus 4096 and 1048576, so the update includes
			// a relayout.
			OnSetProp( (SetPropFlag)1053695 );
			AxisList.UpdateLinks();
			InternalState &= ~(InternalFlags)8388608;
		}

		/// <summary>
		/// Reads when bSerialize is false and writes when true, using the same calls in the same
		/// order, so both directions must stay symmetric section by section. A failed Start returns
		/// without any change. Binary streams carry a build number, readable from 4 to 14, and the
		/// file mask. XML streams use the mask the caller put in ps.FileMask. FileMask bits and the
		/// build number then decide which sections run.
		/// </summary>
		internal void SerializeState( bool bSerialize, IPersistBase ps, bool bInternal )
		{
			int		nBldMinor		= 14;
			bool	bXML			= ((int)ps.Flags & 2) != 0;

			if( !ps.Start( ChartState, "CFX6", (PersFlags)0 ) )
				return;

			// While reading, IgnoreLayout is raised and the 8388608 bit makes GetChartState report
			// empty. While writing, the primary data's label lists are swapped in so the file
			// holds PrimaryData's legends; they are swapped back at the end.
			if( !bSerialize )
			{
				DockFrame.IgnoreLayout += 1;
				InternalState |= (InternalFlags)8388608;
			}
			else
				SwapLabels( ActiveData, PrimaryData );

			FileMask fm = (FileMask)ps.FileMask;

			if( !bXML )
			{
				// nBldMinor is written as 14. On read it becomes the file's build number and gates
				// later sections: TemplateMask needs 5, ImageMode 7, Culture 10, and HtmlTag and
				// Visible 13. Outside 4 to 14 the method returns after undoing the IgnoreLayout
				// increment.
				ps.Serialize( "_Build", ref nBldMinor, nBldMinor );
				if( nBldMinor < 4 || nBldMinor > 14 )
				{
					if( !bSerialize )
						DockFrame.IgnoreLayout -= 1;
					return;
				}

				fm = (FileMask)ps.Serialize( "FileMask", fm, fm );

				// On read, the file's own mask replaces the caller's, so the sections that follow
				// match what the file holds.
				if( !bSerialize )
					ps.FileMask = (int)fm;

				if( bSerialize )
				{
					// Before writing, bits 224 are cleared and bit 32 is set, so every binary file
					// written here carries that marker in its flags word.
					InternalState &= ~(InternalFlags)224;
					InternalState |= (InternalFlags)32;
				}

				InternalFlags iFlags = (InternalFlags)ps.Serialize( "InternalFlags", InternalState, InternalState );

				if( !bSerialize )
				{
					// The file's bits 224 are copied into ps.Flags. InternalState takes its low 16
					// bits from the file and keeps its own bits 16 to 30 (mask 2147418112), so the
					// font and loading bits survive. For example, stored 0x00020021 and current
					// 0x00810000 give 0x00810021.
					ps.Flags |= (PersFlags)((int)iFlags & 224);
					InternalState = ( iFlags & (InternalFlags)65535 ) | ( InternalState & (InternalFlags)2147418112 );
				}
			}

			ps.FileVersion = nBldMinor;

			if( ((int)fm & 16384) != 0 && !bXML )
			{
				string sLic = LicenseInfo.LicenseKey;
				// The license key is written only to binary files whose mask has bit 16384, which
				// the default FileMask of 16383 does not include.
				ps.Serialize( "License", ref sLic, "" );
			}

			// Bit 1 gates the general appearance block, including gaps, colours, 3D settings,
			// styles, masks, font, string table and culture.
			if( ((int)fm & 1) != 0 )
			{
				if( nBldMinor >= 5 )
					TemplateMaskValue = (FileMask)ps.Serialize( "TemplateMask", TemplateMaskValue, (FileMask)35 );

				ps.Serialize( "LeftGap"		, ref Gaps2.left	, 0 );
				ps.Serialize( "TopGap"		, ref Gaps2.top		, 0 );
				ps.Serialize( "RightGap"	, ref Gaps2.right	, 0 );
				ps.Serialize( "BottomGap"	, ref Gaps2.bottom	, 0 );

				ps.Serialize( "WallWidth"		, ref WallWidthValue	, 4 );
				ps.Serialize( "BackColor"		, ref BackColorValue	, Color.Empty );
				ps.Serialize( "InsideColor"		, ref InsideColorValue	, Color.Empty );
				ps.Serialize( "PageColor"		, ref PageColorValue	, Color.Empty );
				InsideBackAdornment	= (IAdornment)ps.Serialize( "InsideBackObject", InsideBackAdornment, (string)null, (ObjFlags)72 );
				Settings3D			= (I3DX)ps.Serialize( "3D", Settings3D, "CDef3DX", (ObjFlags)16 );
				StyleExFlags		= (ChartStyleEx)ps.Serialize( "StyleEx", StyleExFlags, (ChartStyleEx)16 );
				AxesStyleValue		= (AxesStyle)ps.Serialize( "AxesStyle", AxesStyleValue, (AxesStyle)3 );

				// XML stores five behaviour bits of StyleFlags as separate named values, plus bit
				// 128 of ChartTypeFlags as CrossHairs. Binary stores both words whole.
				if( bXML )
				{
					uint style = (uint)StyleFlags;
					style = ChartHelpers.SerializeFlag( ps, "AllowDrag"		, style, 4u			, false	, true );
					style = ChartHelpers.SerializeFlag( ps, "AllowEdit"		, style, 1048576u	, true	, true );
					style = ChartHelpers.SerializeFlag( ps, "ContextMenus"	, style, 2u			, true	, true );
					style = ChartHelpers.SerializeFlag( ps, "Scrollable"	, style, 8388608u	, false	, true );
					style = ChartHelpers.SerializeFlag( ps, "ShowTips"		, style, 1u			, true	, true );
					StyleFlags = (ChartStyle)style;
					ChartTypeFlags = (ChartTypeEx)ChartHelpers.SerializeFlag( ps, "CrossHairs", (uint)ChartTypeFlags, 128u, false, false );
				}
				else
				{
					StyleFlags			= (ChartStyle)ps.Serialize( "Style", StyleFlags, (ChartStyle)2139095035 );
					ChartTypeFlags		= (ChartTypeEx)ps.Serialize( "TypeEx", ChartTypeFlags, (ChartTypeEx)8322 );
				}

				ps.Serialize( "TipMask"			, ref TipMaskValue			, (string)null );
				ps.Serialize( "PointLabelMask"	, ref PointLabelMaskValue	, (string)null );
				PersonalizedFlagsValue	= (PersonalizedFlags)ps.Serialize( "PersonalizedFlags", PersonalizedFlagsValue, (PersonalizedFlags)4 );
				ps.Serialize( "PersonalizedName", ref PersonalizedNameValue, (string)null );
				// On read, the loaded font is assigned to BaseFont directly rather than through
				// the Font setter.
				Font fontDef	= (Font)ps.SerializeAsFont( "Font", Font, (ObjFlags)0 );
				if( !bSerialize )
					BaseFont	= fontDef;

				if( !bXML )
				{
					// A leading flag records whether MessageTable exists. Entries are written as
					// Key and Value pairs followed by an empty Key. Reading loops until an empty
					// or null key and passes each pair to SetMessageText.
					bool	b	= MessageTable != null;
					ps.Serialize( "StringTable", ref b, false );
					if( b )
					{
						string message;
						string key;
						if( bSerialize )
						{
							foreach( string k in MessageTable.Keys )
							{
								message		= k;
								ps.Serialize( "Key", ref message, string.Empty );
								message		= (string)MessageTable[k];
								ps.Serialize( "Value", ref message, string.Empty );
							}
							message		= string.Empty;
							ps.Serialize( "Key", ref message, string.Empty );
						}
						else
						{
							message		= string.Empty;
							key			= string.Empty;
							for(;;)
							{
								ps.Serialize( "Key", ref key, string.Empty );
								if( null == key || key.Length == 0 )
									break;

								ps.Serialize( "Value", ref message, string.Empty );
								SetMessageText( key, message );
							}
						}
					}
				}

				if( nBldMinor >= 10 )
					ChartHelpers.SerializeCulture( ps, bSerialize, ref CultureValue );
			}

			// Chart values are persisted only in binary form. On read, ActiveData is reset to the
			// loaded PrimaryData, which ends any dual-data state.
			if( ((int)fm & 256) != 0 && !bXML )
			{
				PrimaryData		= (ChartData)ps.Serialize( "ChartData", PrimaryData, "ChartData", (ObjFlags)0 );
				if( !bSerialize )
					ActiveData	= PrimaryData;
			}

			((IPersistable)AxisList).Serialize( bSerialize, ps );

			if( ((int)fm & 1) != 0 )
			{
				GalleryTypes	= (IGalleryType[])ps.Serialize( "GalleryObj", GalleryTypes, (string)null, (ObjFlags)32 );
				GlobalSettings	= (GlobalAttributes)ps.Serialize( "GlobalAttributes", GlobalSettings, "GlobalAttributes", (ObjFlags)16 );
			}

			if( ((int)fm & 16) != 0 )
			{
				// On read, an empty collection bound to GlobalSettings is created first, but only
				// when the source holds a "series" (or below, "point") entry.
				if( !bSerialize && null == SeriesStore && ps.CanSerialize( "series" ) )
					SeriesStore = new SeriesAttributesCollection( GlobalSettings );

				SeriesStore = (SeriesAttributesCollection)ps.Serialize( "Series", SeriesStore, "SeriesAttributesCollection", (ObjFlags)4 );

				if( !bSerialize && null == PointStore && ps.CanSerialize( "point" ) )
					PointStore = new PointAttributesCollection( GlobalSettings );

				PointStore = (PointAttributesCollection)ps.Serialize( "Point", PointStore, "PointAttributesCollection", (ObjFlags)4 );
			}

			if( ((int)fm & 8) != 0 )
				TitleStore = (TitleCollection)ps.Serialize( "Titles", TitleStore, "TitleCollection", (ObjFlags)4 );

			if( ((int)fm & 512) != 0 )
			{
				ConstantLineStore	= (ConstantLineCollection)ps.Serialize( "ConstantLines", ConstantLineStore, "ConstantLineCollection", (ObjFlags)4 );
				StripeStore			= (StripeCollection)ps.Serialize( "Stripes", StripeStore, "StripeCollection", (ObjFlags)4 );
				LoopLine			= (Line)ps.Serialize( "LoopPos", LoopLine, "Line", (ObjFlags)0 );
			}

			if( ((int)fm & 64) != 0 )
			{
				// In XML, the X axis label lists are read here only when still empty, and they are
				// never written in this block.
				if( bXML )
				{
					if( null == AxisXItem.LabelsList )
						AxisXItem.LabelsList	= (LabelList)ps.Serialize( "Legend", null, "LabelList", (ObjFlags)4 );
					if( null == AxisXItem.KeyLabelsList )
						AxisXItem.KeyLabelsList	= (LabelList)ps.Serialize( "KeyLeg", null, "LabelList", (ObjFlags)4 );
				}
				SeriesLegend		= (LabelList)ps.Serialize( "SerLeg", SeriesLegend, "LabelList", (ObjFlags)4 );
				SeriesKeyLegend		= (LabelList)ps.Serialize( "KeySer", SeriesKeyLegend, "LabelList", (ObjFlags)4 );
			}

			if( ((int)fm & 32) != 0 )
			{
				// On read in binary, a new ChartPalette is passed instead of the current one,
				// which may be the shared DefaultPalette. XML keeps only the palette name,
				// defaulting to "Default.Windows".
				if( !bXML )
				{
					if( !bSerialize )
						PaletteStore	= new ChartPalette();

					PaletteStore = (ChartPalette)ps.Serialize( "Palette", PaletteStore, "Palette", (ObjFlags)0 );
				}
				else
				{
					string str = PaletteStore.Name;
					ps.Serialize( "Palette", ref str, "Default.Windows" );
					if( !bSerialize )
						PaletteStore = new ChartPalette( str );
				}
			}

			if( ((int)fm & 4096) != 0 )
				PrinterValue	= (Printer)ps.Serialize( "Printer", PrinterValue, "Printer", (ObjFlags)0 );

			if( ((int)fm & 8192) != 0 )
			{
				ps.Serialize( "BackgroundImage", ref BackgroundImageValue, (ObjFlags)0 );
				if( nBldMinor >= 7 )
					ImageModeValue	= (ImageMode)ps.Serialize( "ImageMode", ImageModeValue, (ImageMode)0 );
			}

			if( ((int)fm & 2048) != 0 )
			{
				// Before loading, existing extensions are detached and disposed through
				// ClearData(1024).
				if( !bSerialize )
					ClearData( (ClearDataFlag)1024 );

				ExtensionHost = (ExtensionManager)ps.Serialize( "Extensions", ExtensionHost, "ExtensionManager", (ObjFlags)0 );
			}

			if( ((int)fm & 1024) != 0 )
			{
				if( bXML )
				{
					ToolBarManager.SerializeBox( this, ps, bSerialize, "SerLegBoxObj", SerLegBoxValue, (ChartType)1073741824 );
					ToolBarManager.SerializeBox( this, ps, bSerialize, "LegendBoxObj", LegendBoxValue, (ChartType)4096 );
					ToolBarManager.SerializeBox( this, ps, bSerialize, "UserLegendBoxObj", UserLegendValue, (ChartType)16384 );
					ToolBarManager.SerializeBox( this, ps, bSerialize, "DataEditorObj", DataEditorValue, (ChartType)262144 );

					if( bSerialize )
					{
						ps.Serialize( "BorderObject", DockFrame.CurrentAdornment, (string)null, (ObjFlags)64 );
						ps.Serialize( "BackObject"  , DockFrame.CurrentBackAdornment, (string)null, (ObjFlags)64 );
					}
					else
					{
						IAdornment adorn = (IAdornment)ps.Serialize( "BorderObject", null, (string)null, (ObjFlags)64 );
						// A loaded adornment is applied when present, or when ps.Flags bit 1 is
						// clear. XML Import sets that bit, so importing an XML file without a
						// border keeps the current one.
						if( null != adorn || ((int)ps.Flags & 1) == 0 )
							DockFrame.Adornment = adorn;

						adorn = (IAdornment)ps.Serialize( "BackObject", DockFrame.CurrentBackAdornment, (string)null, (ObjFlags)64 );
						if( null != adorn || ((int)ps.Flags & 1) == 0 )
							DockFrame.BackAdornment = adorn;
					}
				}
				else
				{
					// Binary reading first releases every bar and the frame contents through
					// ClearData(512). It then loads the command bar, rebuilds commands from it,
					// and finally loads the frame itself.
					if( !bSerialize )
						ClearData( (ClearDataFlag)512 );

					CommandBarValue = (CommandBar)ps.Serialize( "CommandBar", CommandBarValue, (string)null, (ObjFlags)0 );

					if( !bSerialize && null != CommandBarValue )
						ToolBarManager.CreateCommands( this, true );

					DockFrame = (DockableFrame)ps.Serialize( "Frame", DockFrame, "DockableFrame", (ObjFlags)0 );
				}
			}

			if( ((int)fm & 32768) != 0 )
			{
				string sData = null;
				bool bVisible = false;
				int iData = 0;

				ps.Serialize( "ImgMap", ref iData, 0 );
				ps.Serialize( "PostBackURL", ref sData, (string)null );
				ps.Serialize( "URLTarget", ref sData, (string)null );
				ps.Serialize( "URLParamMask", ref sData, (string)null );
				ps.Serialize( "URLOptions", ref iData, 0 );
				if( nBldMinor >= 13 )
				{
					ps.Serialize( "HtmlTag", ref sData, (string)null );
					ps.Serialize( "Visible", ref bVisible, true );
				}
			}

			if( ((int)fm & 65536) != 0 )
				DataStyle = (DataStyle)ps.Serialize( "DataStyle", DataStyle, (DataStyle)0 );

			// The layout counter drops back, and the surface is told that state has been loaded;
			// the relayout itself comes later from OnDeserialization.
			if( !bSerialize )
			{
				DockFrame.IgnoreLayout -= 1;
				ChartSurface.OnStateLoaded();
			}

			if( bSerialize )
				SwapLabels( PrimaryData, ActiveData );

			ps.End();
		}

		/// <summary>
		/// Drops the per-series or per-point collection when its CheckAttr reports the attribute.
		/// When both are gone, MultiFlags is cleared, so a global value set right after applies to
		/// every series and point.
		/// </summary>
		internal void ResetAttribute( AttributeCode iat )
		{
			if( null != SeriesStore && SeriesStore.CheckAttr( iat ) )
				SeriesStore = null;

			if( null != PointStore && PointStore.CheckAttr( iat ) )
				PointStore = null;

			if( null == PointStore && null == SeriesStore )
				GlobalSettings.MultiFlags = (MultiFlag)0;
		}

		#endregion

		#region Properties

		[
		Category("Appearance"), SfxDescription("Chart.Gallery"),
		DefaultValue((Gallery)2),
		RefreshProperties(RefreshProperties.All)
		]
		public Gallery Gallery
		{
			// Extension galleries, above 20, are reported as gallery 2.
			get { return ((int)GlobalSettings.m_nGallery <= 20) ? GlobalSettings.m_nGallery : (Gallery)2; }
			set
			{
				GlobalSettings.SetGallery( -1, value, null, false, false );
				// In the designer, the series count becomes a multiple of what the gallery needs.
				// With the gallery needing 3 series and 2 present, 2 % 3 is 2, so 3 series are
				// made. With 2 needed and 4 present, 4 is kept. At runtime only InternalState bit
				// 256 is set.
				if( DesignMode )
				{
					int	i;
					int iSeries = GlobalSettings.m_pGalleryType.GetNumSeries((int)value);

					if( (PrimaryData.NumSeries % iSeries) != 0 )
						i = iSeries;
					else
						i = PrimaryData.NumSeries;

					if( 1 == i && 0 == PrimaryData.NumSeries )
						i = 0;

					PrimaryData.NewSeriesCount( i, PrimaryData.NumPoints, (RebuildMode)3 );
				}
				else
					InternalState |= (InternalFlags)256;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"), SfxDescription("Chart.GalleryObj"),
		Browsable(true),
		TypeConverter(typeof(ExpandableObjectConverter))
		]
		public object GalleryObj
		{
			get { return GlobalSettings.m_pGalleryType; }
			set
			{
				// A boxed Gallery value goes through the Gallery setter; other objects are used
				// only if they implement IGalleryType.
				if( typeof(Gallery).IsInstanceOfType(value) )
					Gallery = (Gallery)value;
				else
				{
					IGalleryType obj = value as IGalleryType;
					if( null != obj )
					{
						int iIndex;
						int iGallery = Extensions.GetGalleryIndex( obj );
						// When GetGalleryIndex gives 0, the index comes from
						// ExtensionHost.GetGalleryType instead. ExtensionHost is non-null here
						// because the Extensions getter has just created it if it was missing.
						if( 0 == iGallery )
							iGallery = ExtensionHost.GetGalleryType( obj, out iIndex );
						else
							iIndex = 0;

						GlobalSettings.SetGalleryEx( (Gallery)iGallery, iIndex, obj, value as IGalleryTypeEx );
						if( FrameHost != null )
							FrameHost.NotifyChange( (SetPropFlag)507904 );

						OnSetProp( (SetPropFlag)1557503 );
					}
				}
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public ChartType TypeMask
		{
			get { return GlobalSettings.m_dwTypeMask; }
			set
			{
				// Resetting attribute 0 can drop the per-series and per-point stores before the
				// new mask is applied.
				ResetAttribute( (AttributeCode)0 );
				GlobalSettings.m_dwTypeMask = value;
				OnSetProp( (SetPropFlag)1557503 );
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ChartTypeEx TypeEx
		{
			get { return ChartTypeFlags; }
			set
			{
				// Bit 2 controls double buffering of both the control and the surface, and the
				// bars are told through BarEvent 7. The change is applied only when the bit
				// actually flips.
				if( ( ((int)ChartTypeFlags ^ (int)value) & 2 ) != 0 )
				{
					bool f = ((int)value & 2) != 0;
					ChartSurface.SetControlStyle( ControlStyles.DoubleBuffer, f );
					SetStyle( ControlStyles.DoubleBuffer, f );
					DockFrame.SendBarEvent( (BarEvent)7, f );
				}

				SetPropFlag f2 = (SetPropFlag)32;
				// Turning on bit 65536 skips the OnSetProp call; every other change raises 32.
				if( ((int)value & 65536) != 0 && ((int)ChartTypeFlags & 65536) == 0 )
					f2 = (SetPropFlag)0;

				ChartTypeFlags = value;

				if( (int)f2 != 0 )
					OnSetProp( f2 );
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ChartStyle Style
		{
			get { return StyleFlags; }
			// Any style change sends 1557488, which includes relayout (4096) and surface update
			// (16).
			set { StyleFlags = value; OnSetProp( (SetPropFlag)1557488 ); }
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ChartStyleEx StyleEx
		{
			get { return StyleExFlags; }
			set { StyleExFlags = value; OnSetProp( (SetPropFlag)32 ); }
		}

		[
		NotifyParentProperty(true),
		SfxDescription("Chart.NSeries"),
		DefaultValue(2),
		Category("Data")
		]
		public int NSeries
		{
			get { return PrimaryData.NumSeries; }
			set
			{
				// In the designer the data is rebuilt with the new series count and repainted at
				// once. At runtime only the requested and current counts are set, and NValues
				// follows the same pattern.
				if( DesignMode )
				{
					PrimaryData.NewSeriesCount( value, PrimaryData.NumPoints, (RebuildMode)1 );
					Update();
				}
				else
					PrimaryData.RequestedSeries = PrimaryData.NumSeries = value;
			}
		}

		[
		SfxDescription("Chart.NValues"),
		DefaultValue(5),
		NotifyParentProperty(true),
		Category("Data")
		]
		public int NValues
		{
			get { return PrimaryData.NumPoints; }
			set
			{
				if( DesignMode )
				{
					PrimaryData.NewSeriesCount( PrimaryData.NumSeries, value, (RebuildMode)1 );
					Update();
				}
				else
					PrimaryData.RequestedPoints = PrimaryData.NumPoints = value;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Category("Appearance"), SfxDescription("Chart.Gaps")
		]
		public Rectangle Gaps
		{
			// The Width and Height slots of the returned Rectangle carry the right and bottom
			// gaps, not sizes.
			get
			{
				return new Rectangle(
					Gaps2.left,
					Gaps2.top,
					Gaps2.right,
					Gaps2.bottom );
			}
			set
			{
				Gaps2.SetRect( value.Left, value.Top, value.Width, value.Height );
				OnSetProp( (SetPropFlag)63 );
			}
		}

		[
		DefaultValue(0),
		SfxDescription("Chart.LeftGap"),
		Browsable(false),
		Category("Appearance")
		]
		public int LeftGap
		{
			get { return Gaps2.left; }
			// Each single-gap setter passes 48 plus its own low bit: 1 for left, 2 for top, 4 for
			// right and 8 for bottom. Gaps and ResetGaps pass all four as 63.
			set { Gaps2.left = value; OnSetProp( (SetPropFlag)49 ); }
		}

		[
		SfxDescription("Chart.TopGap"),
		Category("Appearance"),
		Browsable(false),
		DefaultValue(0)
		]
		public int TopGap
		{
			get { return Gaps2.top; }
			set { Gaps2.top = value; OnSetProp( (SetPropFlag)50 ); }
		}

		[
		DefaultValue(0),
		Category("Appearance"),
		SfxDescription("Chart.RightGap"),
		Browsable(false)
		]
		public int RightGap
		{
			get { return Gaps2.right; }
			set { Gaps2.right = value; OnSetProp( (SetPropFlag)52 ); }
		}

		[
		DefaultValue(0),
		Browsable(false),
		Category("Appearance"),
		SfxDescription("Chart.BottomGap")
		]
		public int BottomGap
		{
			get { return Gaps2.bottom; }
			set { Gaps2.bottom = value; OnSetProp( (SetPropFlag)56 ); }
		}

		[
		DefaultValue((Scheme)0),
		SfxDescription("Chart.Scheme"),
		Category("Markers")
		]
		public Scheme Scheme
		{
			get { return GlobalSettings.m_nScheme; }
			set
			{
				// Global marker setters call ResetAttribute with their attribute code first, so
				// existing per-series and per-point overrides of that attribute can be discarded.
				ResetAttribute( (AttributeCode)11 );
				GlobalSettings.m_nScheme = value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		Category("Markers"),
		DefaultValue((BorderEffect)3),
		SfxDescription("Chart.BorderEffect")
		]
		public BorderEffect BorderEffect
		{
			get { return GlobalSettings.m_nBorderEffect; }
			set
			{
				ResetAttribute( (AttributeCode)12 );
				GlobalSettings.m_nBorderEffect = value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		DefaultValue((Stacked)0),
		Category("Markers"),
		SfxDescription("Chart.Stacked")
		]
		public Stacked Stacked
		{
			get { return GlobalSettings.m_nStacked; }
			set
			{
				ResetAttribute( (AttributeCode)18 );
				GlobalSettings.m_nStacked = value;
				// Stacking changes the value range, so this calls RecalcScale, which refreshes
				// stacked values and rescales, instead of a plain repaint.
				RecalcScale();
			}
		}

		[
		SfxDescription("Chart.Border"),
		Category("Markers"),
		DefaultValue(true)
		]
		public bool Border
		{
			// Inverted flag: the type bit 67108864 set means no border.
			get { return !GlobalSettings.IsType( (ChartType)67108864 ); }
			set
			{
				ResetAttribute( (AttributeCode)23 );
				GlobalSettings.SetTypeFlag( (ChartType)67108864, !value );
				OnSetProp( (SetPropFlag)1049568 );
			}
		}

		[
		Category("Markers"),
		SfxDescription("Chart.BorderColor")
		]
		public Color BorderColor
		{
			// The getter resolves through palette element 10, while ShouldSerializeBorderColor
			// checks the raw stored colour against Color.Empty.
			get { return PaletteStore.GetElementColor( (ElementColor)10, GlobalSettings.m_Border.Color ); }
			set
			{
				ResetAttribute( (AttributeCode)8 );
				GlobalSettings.m_Border.Color = value;
				OnSetProp( (SetPropFlag)1049568 );
			}
		}

		[
		SfxDescription("Chart.LineWidth"),
		Category("Markers"),
		DefaultValue(1)
		]
		public int LineWidth
		{
			get { return GlobalSettings.m_Border.Width; }
			set
			{
				ResetAttribute( (AttributeCode)6 );
				GlobalSettings.m_Border.Width = value;
				OnSetProp( (SetPropFlag)1049568 );
			}
		}

		[
		Category("Markers"),
		DefaultValue(DashStyle.Solid),
		SfxDescription("Chart.LineStyle")
		]
		public DashStyle LineStyle
		{
			get { return GlobalSettings.m_Border.DashStyle; }
			set
			{
				ResetAttribute( (AttributeCode)7 );
				GlobalSettings.m_Border.DashStyle = value;
				OnSetProp( (SetPropFlag)1049568 );
			}
		}

		[
		DefaultValue(4),
		Category("Appearance3D"), SfxDescription("Chart.WallWidth")
		]
		public int WallWidth
		{
			get { return WallWidthValue; }
			set { WallWidthValue = value; OnSetProp( (SetPropFlag)47 ); }
		}

		[
		Category("Appearance3D"),
		DefaultValue(false),
		SfxDescription("Chart.View3D")
		]
		public bool View3D
		{
			get { return Settings3D.Show3DView; }
			set
			{
				// Turning the view on also turns on Chart3D; turning it off leaves Chart3D
				// unchanged.
				Settings3D.Show3DView = value;
				if( value )
					Chart3D = true;
				else
					OnSetProp( (SetPropFlag)65599 );
			}
		}

		[
		Category("Appearance3D"),
		DefaultValue((Shadow)1),
		SfxDescription("Chart.View3DLight")
		]
		public Shadow View3DLight
		{
			get { return Settings3D.Shadow; }
			set { Settings3D.Shadow = value; OnSetProp( (SetPropFlag)32 ); }
		}

		[
		DefaultValue(0),
		Category("Appearance3D"), SfxDescription("Chart.Perspective")
		]
		public int Perspective
		{
			get { return Settings3D.Perspective; }
			set { Settings3D.Perspective = value; OnSetProp( (SetPropFlag)48 ); }
		}

		[
		DefaultValue(DefaultAngleX),
		Category("Appearance3D"), SfxDescription("Chart.AngleX")
		]
		public int AngleX
		{
			get { return Settings3D.AngleX; }
			set { Settings3D.AngleX = value; OnSetProp( (SetPropFlag)48 ); }
		}

		[
		Category("Appearance3D"), SfxDescription("Chart.AngleY"),
		DefaultValue(DefaultAngleY)
		]
		public int AngleY
		{
			get { return Settings3D.AngleY; }
			set { Settings3D.AngleY = value; OnSetProp( (SetPropFlag)48 ); }
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public Color PageColor
		{
			get
			{
				// An explicit colour wins. Otherwise the parent's BackColor is used, or white
				// without a parent or when reading the parent throws SecurityException.
				if( PageColorValue != Color.Empty ) return PageColorValue;
				try
				{
					return Parent != null ? Parent.BackColor : Color.White;
				}
				catch(SecurityException)
				{
					return Color.White;
				}
			}
			set { PageColorValue = value; OnSetProp( (SetPropFlag)32 ); }
		}

		[
		Category("Appearance"), SfxDescription("Chart.BackColor")
		]
		public override Color BackColor
		{
			get { return PaletteStore.GetElementColor( (ElementColor)0, BackColorValue ); }
			set
			{
				// base.BackColor is set as well. The getter returns the palette-resolved value, so
				// an Empty colour reads as palette element 0.
				base.BackColor = value;
				BackColorValue = value;
				OnSetProp( (SetPropFlag)1060832 );
			}
		}

		[
		Category("Appearance"), SfxDescription("Chart.InsideColor")
		]
		public Color InsideColor
		{
			get { return PaletteStore.GetElementColor( (ElementColor)2, InsideColorValue ); }
			set { InsideColorValue = value; OnSetProp( (SetPropFlag)32 ); }
		}

		[
		EditorBrowsable(EditorBrowsableState.Never),
		Obsolete("Use BackColor instead"),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Color RGBBk { get { return this.BackColor; } set { this.BackColor = value; } }

		[
		EditorBrowsable(EditorBrowsableState.Never),
		Obsolete("Use InsideColor instead"),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Color RGB2DBk { get { return this.InsideColor; } set { this.InsideColor = value; } }

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		Obsolete("Use InsideColor instead"),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public Color RGB3DBk { get { return this.InsideColor; } set { this.InsideColor = value; } }

		[
		Browsable(true),
		Category("Appearance"), SfxDescription("Chart.Palette"),
		DefaultValue("Default.Windows"),
		Editor("SysaVo.ChartFX.Designer.ExternalEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor))
		]
		public string Palette
		{
			get { return PaletteStore.Name; }
			set
			{
				// A new palette is built from the name, and the bars are told through BarEvent 12
				// to pick up the new colours.
				PaletteStore = new ChartPalette( value );
				OnSetProp( (SetPropFlag)1060832 );
				if( DockFrame != null )
					DockFrame.SendBarEvent( (BarEvent)12, null );
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool Dirty
		{
			// OnHandleDestroyed reads this bit before saving personalized settings.
			get { return ( InternalState & (InternalFlags)131072 ) != 0; }
			set { if( value ) InternalState |= (InternalFlags)131072; else InternalState &= ~(InternalFlags)131072; }
		}

		[
		Category("Behavior"), SfxDescription("Chart.PersonalizedName"),
		DefaultValue((string)null)
		]
		public string PersonalizedName
		{
			get { return PersonalizedNameValue; }
			set { PersonalizedNameValue = value; }
		}

		[
		SfxDescription("Chart.PersonalizedFlags"),
		Category("Behavior"),
		DefaultValue((PersonalizedFlags)4),
		Editor("SysaVo.ChartFX.Designer.ExternalEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor)),
		FlagEditorGroup(0)
		]
		public PersonalizedFlags PersonalizedFlags
		{
			get { return PersonalizedFlagsValue; }
			set { PersonalizedFlagsValue = value; }
		}

		[
		Category("Appearance"), SfxDescription("Chart.AxesStyle"),
		DefaultValue((AxesStyle)3)
		]
		public AxesStyle AxesStyle
		{
			get { return AxesStyleValue; }
			set { AxesStyleValue = value; OnSetProp( (SetPropFlag)32 ); }
		}

		[
		SfxDescription("Chart.Chart3D"),
		Category("Appearance3D"),
		DefaultValue(false)
		]
		public bool Chart3D
		{
			// Reads bit 256 of the type mask; the setter keeps Settings3D.Show3D and that bit in
			// step.
			get { return ((int)GlobalSettings.m_dwTypeMask & 256) != 0; }
			set
			{
				Settings3D.Show3D = value;
				GlobalSettings.SetTypeFlag( (ChartType)256, value );
				OnSetProp( (SetPropFlag)1115119 );
			}
		}

		[
		Category("Markers"), SfxDescription("Chart.MarkerShape"),
		DefaultValue((MarkerShape)12)
		]
		public MarkerShape MarkerShape
		{
			get { return GlobalSettings.m_nMarkerShape; }
			set
			{
				ResetAttribute( (AttributeCode)2 );
				GlobalSettings.m_nMarkerShape = value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		Category("Markers"), SfxDescription("Chart.MarkerSize"),
		DefaultValue((short)3)
		]
		public short MarkerSize
		{
			get { return GlobalSettings.m_nMarkerSize; }
			set
			{
				ResetAttribute( (AttributeCode)3 );
				GlobalSettings.m_nMarkerSize = value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		Category("Markers"), SfxDescription("Chart.MarkerStep"),
		DefaultValue((short)1)
		]
		public short MarkerStep
		{
			get { return GlobalSettings.m_nMarkerStep; }
			set
			{
				ResetAttribute( (AttributeCode)17 );
				GlobalSettings.m_nMarkerStep = value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		DefaultValue((short)75),
		Category("Markers"), SfxDescription("Chart.Volume")
		]
		public short Volume
		{
			get { return GlobalSettings.m_nVolume; }
			set
			{
				ResetAttribute( (AttributeCode)5 );
				// Clamped to the range 0 to 100: 150 is stored as 100 and -5 as 0.
				GlobalSettings.m_nVolume = Math.Max( (short)0, Math.Min( value, (short)100 ) );
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		Category("Markers"), SfxDescription("Chart.CylSides"),
		DefaultValue((short)0)
		]
		public short CylSides
		{
			get { return GlobalSettings.m_nCylSides; }
			set
			{
				// Only 0 or a magnitude above 3 is accepted. 2 and -3 are ignored without error,
				// while 4 and -4 are stored.
				if( value == 0 || Math.Abs(value) > 3 )
				{
					ResetAttribute( (AttributeCode)1 );
					GlobalSettings.m_nCylSides = value;
					OnSetProp( (SetPropFlag)32 );
				}
			}
		}

		[
		DefaultValue((SmoothFlags)7),
		Category("Appearance"), SfxDescription("Chart.SmoothFlags"),
		Editor("SysaVo.ChartFX.Designer.ExternalEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor)),
		FlagEditorGroup(0)
		]
		public SmoothFlags SmoothFlags
		{
			get { return GlobalSettings.m_nSmoothFlags; }
			set
			{
				ResetAttribute( (AttributeCode)16 );
				GlobalSettings.m_nSmoothFlags = value;
				OnSetProp( (SetPropFlag)1049568 );
			}
		}

		[
		Category("Appearance"),
		DefaultValue(false),
		SfxDescription("Chart.PointLabels")
		]
		public bool PointLabels
		{
			get { return GlobalSettings.IsType( (ChartType)2097152 ); }
			set
			{
				ResetAttribute( (AttributeCode)24 );
				GlobalSettings.SetTypeFlag( (ChartType)2097152, value );
				OnSetProp( (SetPropFlag)16416 );
			}
		}

		[
		FlagEditorGroup(17),
		Category("Appearance"), SfxDescription("Chart.PointLabelAlign"),
		DefaultValue((LabelAlign)66),
		Editor("SysaVo.ChartFX.Designer.ExternalEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor))
		]
		public LabelAlign PointLabelAlign
		{
			get { return (LabelAlign)GlobalSettings.m_wLabelAlign; }
			set
			{
				ResetAttribute( (AttributeCode)9 );
				GlobalSettings.m_wLabelAlign = (DT)value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public Point PointLabelOffset
		{
			get { return new Point( PointLabelOffsetX, PointLabelOffsetY ); }
			set { PointLabelOffsetX = value.X; PointLabelOffsetY = value.Y; OnSetProp( (SetPropFlag)32 ); }
		}

		[
		Category("Appearance"), SfxDescription("Chart.PointLabelAngle"),
		DefaultValue((short)0)
		]
		public short PointLabelAngle
		{
			get { return GlobalSettings.m_nLabelAngle; }
			set
			{
				ResetAttribute( (AttributeCode)10 );
				GlobalSettings.m_nLabelAngle = value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Color PointLabelColor
		{
			// The stored colour is resolved through ChartState element 9, so Color.Empty reads as
			// that element's colour.
			get { return ChartState.GetElementColor( (ElementColor)9, GlobalSettings.m_clrLabel ); }
			set { ResetAttribute( (AttributeCode)26 ); GlobalSettings.m_clrLabel = value; OnSetProp( (SetPropFlag)32 ); }
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public Font PointLabelFont
		{
			get { return ResolveFont( GlobalSettings.m_fontLabel ); }
			set
			{
				ResetAttribute( (AttributeCode)27 );
				// The old label font is released with false before the new one is stored; null
				// makes the getter fall back to the base font.
				ChartHelpers.ReleaseFont( ref GlobalSettings.m_fontLabel, false );
				GlobalSettings.m_fontLabel = value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Font PointFont
		{
			get { return ResolveFont( PointFontValue ); }
			set
			{
				ChartHelpers.ReleaseFont( ref PointFontValue, false );
				PointFontValue = value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		SfxDescription("Chart.Grid"),
		Category("Appearance"),
		DefaultValue((ChartGrid)0),
		Editor("SysaVo.ChartFX.Designer.ExternalEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor)),
		FlagEditorGroup(0),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ChartGrid Grid
		{
			get
			{
				ChartGrid eGrid = (ChartGrid)0;

				// Bit 1 maps to the Y axis gridlines and bit 2 to the X axis gridlines.
				if( AxisYItem.Gridlines ) eGrid |= (ChartGrid)1;
				if( AxisXItem.Gridlines ) eGrid |= (ChartGrid)2;

				return eGrid;
			}
			set
			{
				AxisYItem.Gridlines = ((int)value & 1) != 0;
				AxisXItem.Gridlines = ((int)value & 2) != 0;
			}
		}

		[
		Category("Appearance"), SfxDescription("Chart.BackgroundImage"),
		DefaultValue((string)null)
		]
		public override Image BackgroundImage
		{
			get { return BackgroundImageValue; }
			set
			{
				// The previous image is released before the new one is stored, so the caller must
				// not keep using an image it replaced.
				ChartHelpers.DeleteImage( BackgroundImageValue );
				BackgroundImageValue = value;
				OnSetProp( (SetPropFlag)32 );
			}
		}

		[
		Obsolete("Use BackgroundImage instead"),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public Image BkPicture
		{
			get { return this.BackgroundImage; }
			set { this.BackgroundImage = value; }
		}

		[
		DefaultValue((ImageMode)0),
		SfxDescription("Chart.ImageMode"),
		Category("Appearance")
		]
		public ImageMode ImageMode
		{
			get { return ImageModeValue; }
			set { ImageModeValue = value; OnSetProp( (SetPropFlag)32 ); }
		}

		[
		Category("Appearance3D"), SfxDescription("Chart.View3DDepth"),
		DefaultValue(50)
		]
		public int View3DDepth
		{
			get { return ViewDepth; }
			set { ViewDepth = value; OnSetProp( (SetPropFlag)48 ); }
		}

		[
		Category("Appearance"), SfxDescription("Chart.PointLabelMask"),
		DefaultValue((string)null),
		Browsable(false)
		]
		public string PointLabelMask
		{
			get { return PointLabelMaskValue; }
			set { PointLabelMaskValue = value; OnSetProp( (SetPropFlag)32 ); }
		}

		[
		Category("Appearance3D"), SfxDescription("Chart.Cluster"),
		DefaultValue(false)
		]
		public bool Cluster
		{
			get { return GlobalSettings.IsType( (ChartType)131072 ); }
			set
			{
				GlobalSettings.SetTypeFlag( (ChartType)131072, value );
				OnSetProp( (SetPropFlag)16432 );
			}
		}

		[
		SfxDescription("Chart.MultipleColors"),
		Category("Markers"),
		DefaultValue(false)
		]
		public bool MultipleColors
		{
			get { return GlobalSettings.IsType( (ChartType)65536 ); }
			set
			{
				GlobalSettings.SetTypeFlag( (ChartType)65536, value );
				OnSetProp( (SetPropFlag)1049568 );
			}
		}

		[
		Category("Behavior"), SfxDescription("Chart.Scrollable"),
		DefaultValue(false)
		]
		public bool Scrollable
		{
			// Unlike the AllowDrag, AllowEdit, ShowTips and ContextMenus setters below, this one
			// calls OnSetProp.
			get { return ((int)StyleFlags & 8388608) != 0; }
			set
			{
				if( value )
					StyleFlags = (ChartStyle)((int)StyleFlags | 8388608);
				else
					StyleFlags = (ChartStyle)((int)StyleFlags & ~8388608);

				OnSetProp( (SetPropFlag)1049584 );
			}
		}

		[
		SfxDescription("Chart.AllowDrag"),
		Category("Behavior"),
		DefaultValue(false)
		]
		public bool AllowDrag
		{
			// This and the next three setters change StyleFlags without calling OnSetProp.
			get { return ((int)StyleFlags & 4) != 0; }
			set { if( value ) StyleFlags = (ChartStyle)((int)StyleFlags | 4); else StyleFlags = (ChartStyle)((int)StyleFlags & ~4); }
		}

		[
		SfxDescription("Chart.AllowEdit"),
		Category("Behavior"),
		DefaultValue(true)
		]
		public bool AllowEdit
		{
			get { return ((int)StyleFlags & 1048576) != 0; }
			set { if( value ) StyleFlags = (ChartStyle)((int)StyleFlags | 1048576); else StyleFlags = (ChartStyle)((int)StyleFlags & ~1048576); }
		}

		[
		Category("Behavior"), SfxDescription("Chart.ShowTips"),
		DefaultValue(true)
		]
		public bool ShowTips
		{
			get { return ((int)StyleFlags & 1) != 0; }
			set { if( value ) StyleFlags = (ChartStyle)((int)StyleFlags | 1); else StyleFlags = (ChartStyle)((int)StyleFlags & ~1); }
		}

		[
		SfxDescription("Chart.ContextMenus"),
		Category("Behavior"),
		DefaultValue(true)
		]
		public bool ContextMenus
		{
			get { return ((int)StyleFlags & 2) != 0; }
			set { if( value ) StyleFlags = (ChartStyle)((int)StyleFlags | 2); else StyleFlags = (ChartStyle)((int)StyleFlags & ~2); }
		}

		[
		Category("Behavior"), SfxDescription("Chart.CrossHairs"),
		DefaultValue(false)
		]
		public bool CrossHairs
		{
			// Inverted bit: crosshairs are on while bit 128 of ChartTypeFlags is clear.
			get { return ((int)ChartTypeFlags & 128) == 0; }
			set { if( value ) ChartTypeFlags = (ChartTypeEx)((int)ChartTypeFlags & ~128); else ChartTypeFlags = (ChartTypeEx)((int)ChartTypeFlags | 128); }
		}

		[
		Category("Tools"), SfxDescription("Chart.ToolBar"),
		DefaultValue(false)
		]
		public bool ToolBar
		{
			get { return ToolBarManager.GetVisible( ToolBarValue ); }
			// The third argument is true for ToolBar and MenuBar but follows value for the legend
			// boxes and the data editor.
			set { ToolBarManager.SetVisible( this, value, true, ToolBarValue, (ChartType)1024 ); }
		}

		[
		Category("Tools"), SfxDescription("Chart.MenuBar"),
		DefaultValue(false)
		]
		public bool MenuBar
		{
			get { return ToolBarManager.GetVisible( MenuBarValue ); }
			set { ToolBarManager.SetVisible( this, value, true, MenuBarValue, (ChartType)4194304 ); }
		}

		[
		Category("Tools"), SfxDescription("Chart.LegendBox"),
		DefaultValue(false)
		]
		public bool LegendBox
		{
			get { return ToolBarManager.GetVisible( LegendBoxValue ); }
			set { ToolBarManager.SetVisible( this, value, value, LegendBoxValue, (ChartType)4096 ); }
		}

		[
		Category("Tools"), SfxDescription("Chart.SerLegBox"),
		DefaultValue(false)
		]
		public bool SerLegBox
		{
			get { return ToolBarManager.GetVisible( SerLegBoxValue ); }
			set { ToolBarManager.SetVisible( this, value, value, SerLegBoxValue, (ChartType)1073741824 ); }
		}

		[
		Category("Tools"), SfxDescription("Chart.UserLegendBox"),
		Browsable(false), DefaultValue(false)
		]
		public bool UserLegendBox
		{
			get { return ToolBarManager.GetVisible( UserLegendValue ); }
			set { ToolBarManager.SetVisible( this, value, value, UserLegendValue, (ChartType)16384 ); }
		}

		[
		Category("Tools"), SfxDescription("Chart.DataEditor"),
		DefaultValue(false)
		]
		public bool DataEditor
		{
			get { return ToolBarManager.GetVisible( DataEditorValue ); }
			set { ToolBarManager.SetVisible( this, value, value, DataEditorValue, (ChartType)262144 ); }
		}

		[
		DefaultValue((string)null),
		Category("Behavior"), SfxDescription("Chart.TipMask")
		]
		public string TipMask
		{
			get { return TipMaskValue; }
			set { TipMaskValue = value; }
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public FileMask FileMask
		{
			get { return FileMaskValue; }
			set { FileMaskValue = value; }
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public FileMask TemplateMask
		{
			get { return TemplateMaskValue; }
			set { TemplateMaskValue = value; }
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public DataTypeCollection DataType
		{
			get { return this.DataSourceSettings.DataType; }
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public DataSourceSettings DataSourceSettings
		{
			get
			{
				// Created on first use. The DataSource getter does not create it and returns null
				// instead.
				if( SourceSettings == null )
					SourceSettings = new DataSourceSettings(this);

				return SourceSettings;
			}
		}

		[
		Browsable(false),
		Obsolete("Use Value instead"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public ChartDataObj ValueEx { get { return PrimaryData.ValuesObj; } }

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ChartDataObj Value { get { return PrimaryData.ValuesObj; } }

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ChartDataObj XValue
		{
			get
			{
				// Throws ArgumentException unless the data was opened with X values; IniValue
				// follows the same rule.
				if( !PrimaryData.XValuesInfo.HasData )
					throw new ArgumentException("OpenData call with COD.XValues required");

				return PrimaryData.XValuesObj;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public ChartDataObj IniValue
		{
			get
			{
				if( !PrimaryData.IniValuesInfo.HasData )
					throw new ArgumentException("OpenData call with COD.IniValues required");

				return PrimaryData.IniValuesObj;
			}
		}

		[
		SfxDescription("Chart.DesignTimeData"),
		Category("Data"),
		Editor(typeof(FileNameEditor), typeof(UITypeEditor)),
		DefaultValue((string)null),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public string DesignTimeData
		{
			get { return PrimaryData.DesignData; }
			set
			{
				PrimaryData.DesignData = value;
				if( DesignMode )
				{
					// In the designer, the two low DataState bits are cleared and the chart is
					// updated.
					PrimaryData.DataState &= ~(DataFlags)3;
					OnSetProp( (SetPropFlag)1053664 );
				}
			}
		}

		[
		Category("Data"),
		DefaultValue((string)null),
		TypeConverter("System.Windows.Forms.Design.DataSourceConverter"),
		SfxDescription("Chart.DataSource")
		]
		public object DataSource
		{
			get { return SourceSettings == null ? null : SourceSettings.DataSource; }
			set { this.DataSourceSettings.DataSource = value; }
		}

		[
		DefaultValue((DataStyle)0),
		Browsable(false)
		]
		public DataStyle DataStyle
		{
			get { return this.DataSourceSettings.DataStyle; }
			set { this.DataSourceSettings.DataStyle = value; }
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor("SysaVo.ChartFX.Designer.CfxCollectionEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor)),
		Category("Appearance"), SfxDescription("Chart.Series")
		]
		public SeriesAttributesCollection Series
		{
			get
			{
				// Created on first use. In the designer, the entry for the last series is read and
				// discarded, so only the indexer's side effect matters.
				if( SeriesStore == null )
					SeriesStore = new SeriesAttributesCollection( GlobalSettings );

				if( DesignMode )
				{
					int iCount = ActiveData.NumSeries;
					if( iCount > 0 )
					{
						object allocated = SeriesStore[ ActiveData.NumSeries - 1 ];
					}
				}
				return SeriesStore;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public PointAttributesCollection Point
		{
			get
			{
				if( PointStore == null )
					PointStore = new PointAttributesCollection( GlobalSettings );

				return PointStore;
			}
		}

		[
		Editor("SysaVo.ChartFX.Designer.CfxCollectionEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor)),
		Category("Elements"), SfxDescription("Chart.Stripes"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public StripeCollection Stripes
		{
			get
			{
				// Stripes, ConstantLines and Titles are each created on first use and connected to
				// ChartState right away.
				if( StripeStore == null )
				{
					StripeStore = new StripeCollection();
					ChartHelpers.SetDisplay( StripeStore, ChartState );
				}

				return StripeStore;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never),
		Obsolete("Use Stripes instead")
		]
		public StripeCollection Stripe { get { return this.Stripes; } }

		[
		SfxDescription("Chart.ConstantLines"),
		Category("Elements"),
		Editor("SysaVo.ChartFX.Designer.CfxCollectionEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public ConstantLineCollection ConstantLines
		{
			get
			{
				if( ConstantLineStore == null )
				{
					ConstantLineStore = new ConstantLineCollection();
					ChartHelpers.SetDisplay( ConstantLineStore, ChartState );
				}

				return ConstantLineStore;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never),
		Obsolete("Use ConstantLines instead")
		]
		public ConstantLineCollection ConstantLine { get { return this.ConstantLines; } }

		[
		Editor("SysaVo.ChartFX.Designer.CfxCollectionEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor)),
		Category("Elements"), SfxDescription("Chart.Titles"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public TitleCollection Titles
		{
			get
			{
				if( TitleStore == null )
				{
					TitleStore = new TitleCollection();
					ChartHelpers.SetDisplay( TitleStore, ChartState );
				}

				return TitleStore;
			}
		}

		[
		Obsolete("Use Titles instead"),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public TitleCollection Title { get { return this.Titles; } }

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public AxisCollection Axis { get { return AxisList; } }

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NoDocCollection
		]
		public CommandBar Commands
		{
			get
			{
				// The command bar is built on first access through ToolBarManager.CreateCommands.
				if( CommandBarValue == null )
					ToolBarManager.CreateCommands( this, false );

				return CommandBarValue;
			}
		}

		[
		Browsable(false),
		NoDocCollection,
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ToolBar ToolBarObj
		{
			get
			{
				// A missing bar is created through SetVisible with false as the third argument
				// before the field is returned; the menu bar and the box properties below follow
				// the same pattern.
				if( ToolBarValue == null )
					ToolBarManager.SetVisible( this, true, false, ToolBarValue, (ChartType)1024 );

				return ToolBarValue;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public ToolBar MenuBarObj
		{
			get
			{
				if( MenuBarValue == null )
					ToolBarManager.SetVisible( this, true, false, MenuBarValue, (ChartType)4194304 );

				return MenuBarValue;
			}
		}

		[
		Category("Axes"), SfxDescription("Chart.AxisX"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public Axis AxisX { get { return AxisXItem; } }

		[
		Category("Axes"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		SfxDescription("Chart.AxisY")
		]
		public Axis AxisY { get { return AxisYItem; } }

		[
		Category("Axes"),
		Browsable(false),
		SfxDescription("Chart.AxisY2"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DefaultValue((string)null)
		]
		public Axis AxisY2 { get { return AxisList.GetAxis(1); } }

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public LabelList Legend { get { return AxisXItem.Label; } }

		#endregion

		#region IChartData

		/// <summary>
		/// Data exposes the working copy, and RawData always exposes PrimaryData.
		/// </summary>
		IData IChartData.Data { get { return ActiveData; } }
		IData IChartData.RawData { get { return PrimaryData; } }

		/// <summary>
		/// Saves the four label lists now in use into save and installs load's lists; nothing
		/// happens when both are the same object. Calling it with the pair reversed restores the
		/// earlier lists.
		/// </summary>
		private void SwapLabels( ChartData save, ChartData load )
		{
			if( save != load )
			{
				save.SerLeg		= SeriesLegend;
				save.SerKey		= SeriesKeyLegend;
				save.Legend		= AxisXItem.LabelsList;
				save.KeyLegend	= AxisXItem.KeyLabelsList;

				SeriesLegend			= load.SerLeg;
				SeriesKeyLegend			= load.SerKey;
				AxisXItem.LabelsList	= load.Legend;
				AxisXItem.KeyLabelsList	= load.KeyLegend;
			}
		}

		bool IChartData.DualData
		{
			get { return ActiveData != PrimaryData; }

			set
			{
				// Turning on clones the active data, stores the current lists into PrimaryData and
				// installs the clone's lists.
				if( value )
				{
					ActiveData = ActiveData.Clone();
					SwapLabels( PrimaryData, ActiveData );
				}
				else
				{
					// Turning off brings back PrimaryData's lists, then clears the stored list
					// references on both data objects.
					SwapLabels( ActiveData, PrimaryData );
					PrimaryData.SerLeg = null;
					PrimaryData.SerKey = null;
					PrimaryData.Legend = null;
					PrimaryData.KeyLegend = null;
					ActiveData.SerLeg = null;
					ActiveData.SerKey = null;
					ActiveData.Legend = null;
					ActiveData.KeyLegend = null;
					ActiveData = PrimaryData;
				}
				OnSetProp( (SetPropFlag)1053679 );
			}
		}

		ILabelList IChartData.GetLegendList(bool primary)
		{
			// The current list is stored on ActiveData before it is returned: primary asks for the
			// key legend, otherwise the legend. GetSerLegList works the same way for series lists.
			if( primary )
			{
				ActiveData.KeyLegend = KeyLeg;
				return ActiveData.KeyLegend;
			}
			ActiveData.Legend = Legend;
			return ActiveData.Legend;
		}

		ILabelList IChartData.GetSerLegList(bool primary)
		{
			if( primary )
			{
				ActiveData.SerKey = SerKey;
				return ActiveData.SerKey;
			}
			ActiveData.SerLeg = SerLeg;
			return ActiveData.SerLeg;
		}

		IAxisBase IChartData.GetAxis(int i)
		{
			return AxisList[i];
		}

		#endregion IChartData

		#region Internal data access

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public LabelList KeyLeg { get { return AxisXItem.KeyLabel; } }

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public LabelList SerLeg
		{
			get
			{
				// Created on first use with ChartState; SerKey and YLeg follow the same pattern.
				if( SeriesLegend == null )
					SeriesLegend = new LabelList( ChartState );

				return SeriesLegend;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public LabelList SerKey
		{
			get
			{
				if( SeriesKeyLegend == null )
					SeriesKeyLegend = new LabelList( ChartState );

				return SeriesKeyLegend;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public LabelList YLeg
		{
			get
			{
				if( AxisYItem.LabelsList == null )
					AxisYItem.LabelsList = new LabelList( ChartState );

				return AxisYItem.LabelsList;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Tools"), SfxDescription("Chart.LegendBoxObj")
		]
		public LegendBox LegendBoxObj
		{
			get
			{
				if( LegendBoxValue == null )
					ToolBarManager.SetVisible( this, true, false, LegendBoxValue, (ChartType)4096 );

				return LegendBoxValue;
			}
		}

		[
		Category("Tools"), SfxDescription("Chart.SerLegBoxObj"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public LegendBox SerLegBoxObj
		{
			get
			{
				if( SerLegBoxValue == null )
					ToolBarManager.SetVisible( this, true, false, SerLegBoxValue, (ChartType)1073741824 );

				return SerLegBoxValue;
			}
		}

		[
		Browsable(false),
		NoDocCollection,
		SfxDescription("Chart.UserLegendBoxObj"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public UserLegendBox UserLegendBoxObj
		{
			get
			{
				if( UserLegendValue == null )
					ToolBarManager.SetVisible( this, true, false, UserLegendValue, (ChartType)16384 );

				return UserLegendValue;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NoDocCollection,
		Category("Tools"), SfxDescription("Chart.DataEditorObj")
		]
		public DataEditor DataEditorObj
		{
			get
			{
				if( DataEditorValue == null )
					ToolBarManager.SetVisible( this, true, false, DataEditorValue, (ChartType)262144 );

				return DataEditorValue;
			}
		}

		#endregion

		#region Adornments

		internal void SetBorderAdornment( IAdornment pAdornment, bool bAlwaysUpdateTemplate )
		{
			DockFrame.Adornment = pAdornment;
			if( pAdornment != null )
				pAdornment.Host = this;

			UpdateAdornmentStyle();
		}

		/// <summary>
		/// Double buffering is used only when TypeEx bit 2 is set and the border adornment is null
		/// or has flag 16.
		/// </summary>
		private void UpdateAdornmentStyle()
		{
			bool bControlBack;

			if( ((int)ChartTypeFlags & 2) == 0 )
				bControlBack = false;
			else
			{
				IAdornment pAdorn = DockFrame.Adornment;
				bControlBack = pAdorn == null || ((int)pAdorn.Flags & 16) != 0;
			}

			SetStyle( ControlStyles.DoubleBuffer, bControlBack );
		}

		[
		TypeConverter(typeof(ExpandableObjectConverter)),
		Category("Appearance"), SfxDescription("Chart.BorderObject"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Editor("SysaVo.ChartFX.Designer.ExternalEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor))
		]
		public IAdornment BorderObject { get { return DockFrame.CurrentAdornment; } set { SetBorderAdornment( value, true ); } }

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExtensionManager Extensions
		{
			get
			{
				if( ExtensionHost == null )
					ExtensionHost = new ExtensionManager(this);

				return ExtensionHost;
			}
		}

		internal void SetBackAdornment( IAdornment image, bool bAlwaysUpdateTemplate )
		{
			DockFrame.BackAdornment = image;
			if( image != null )
				image.Host = this;

			OnSetProp( (SetPropFlag)1057760 );
		}

		internal void EnsureDefaultBackground()
		{
			// Used by the BackObject getter in the designer. ShouldSerializeBackObject excludes
			// this DefaultBackground type by name, so the created object is not persisted.
			if( DockFrame.CurrentBackAdornment == null )
				SetBackAdornment( new DefaultBackground(), true );
		}

		[
		Category("Appearance"), SfxDescription("Chart.BackObject"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Editor("SysaVo.ChartFX.Designer.ExternalEditor,ChartFX.Designer, Version=6.0.839.0", typeof(UITypeEditor)),
		TypeConverter(typeof(ExpandableObjectConverter))
		]
		public IAdornment BackObject
		{
			get
			{
				if( IsDesignMode )
					EnsureDefaultBackground();

				return DockFrame.CurrentBackAdornment;
			}
			set { SetBackAdornment( value, true ); }
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public IAdornment InsideBackObject { get { return InsideBackAdornment; } set { InsideBackAdornment = value; OnSetProp( (SetPropFlag)32 ); } }

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public bool Zoom
		{
			get { return ZoomEnabled; }
			set
			{
				// Turning zoom off also calls ZoomOff on every axis before the repaint.
				if( value )
				{
					ZoomEnabled = true;
					OnSetProp( (SetPropFlag)16384 );
				}
				else
				{
					foreach( Axis axis in AxisList )
						if( axis != null )
							axis.ZoomOff();

					ZoomEnabled = false;
					OnSetProp( (SetPropFlag)16432 );
				}
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Printer Printer
		{
			get
			{
				if( PrinterValue == null )
					PrinterValue = new Printer(this);
				return PrinterValue;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public CultureInfo Culture
		{
			get
			{
				// The setter drops the cached string resources, so LookupString reloads them in
				// the new culture. An existing command bar is re-initialised from the
				// "Tools.Commands" resources.
				if( null == CultureValue )
					return CultureInfo.CurrentCulture;
				return CultureValue;
			}
			set
			{
				CultureValue = value;
				if( StringResources != null )
				{
					StringResources.Dispose();
					StringResources = null;
				}

				if( CommandBarValue != null )
				{
					ResourceSet set = GetResourceSetFor( "Tools.Commands", null );
					((ICommandBar)CommandBarValue).Init( set, -1, -1, -1, -1 );
				}

				OnSetProp( (SetPropFlag)1049568 );
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public RealTimeSettings RealTimeSettings
		{
			get
			{
				// Created on first use and attached to PrimaryData, not to ActiveData.
				if( PrimaryData.RealTime == null )
					PrimaryData.RealTime = new RealTimeSettings( PrimaryData );

				return PrimaryData.RealTime;
			}
		}

		[
		Obsolete("Use RealTimeSettings.Style instead"),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public RealTimeStyle RealTimeStyle
		{
			get { return this.RealTimeSettings.Style; }
			set { this.RealTimeSettings.Style = value; }
		}

		[
		Obsolete("Use RealTimeSettings.BufferSize instead"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public int MaxValues
		{
			get { return this.RealTimeSettings.BufferSize; }
			set { this.RealTimeSettings.BufferSize = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Refreshes stacked totals before rescaling, so Stacked changes take effect.
		/// </summary>
		public void RecalcScale()
		{
			PrimaryData.RefreshStackedValues();
			OnSetProp( (SetPropFlag)48 );
		}

		/// <summary>
		/// BeginUpdate sets the single bit that makes OnSetProp return. Calls do not nest: one
		/// EndUpdate clears the bit and sends the broad update 1561599, which includes relayout.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void BeginUpdate()
		{
			InternalState |= (InternalFlags)1048576;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void EndUpdate()
		{
			InternalState &= ~(InternalFlags)1048576;
			OnSetProp( (SetPropFlag)1561599 );
		}

		[EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use OpenData instead")]
		public void OpenDataEx( COD cod, int n1, int n2 )
		{
			OpenData( cod, n1, n2 );
		}

		/// <summary>
		/// The low four bits of cod select the target: 1, 5 and 6 go to PrimaryData. 4 and 2 tell
		/// stripes and constant lines that n1 items are ready, passing n1 - 1 (3 gives
		/// DataReady(2)). Other values are ignored.
		/// </summary>
		public void OpenData( COD cod, int n1, int n2 )
		{
			switch( (int)(cod & (COD)15) )
			{
				case 1:
				case 5:
				case 6:
					PrimaryData.OpenData( cod, n1, n2 );
				break;

				case 4:
					Stripes.DataReady( n1 - 1 );
				break;

				case 2:
					ConstantLines.DataReady( n1 - 1 );
				break;
			}
		}

		public void CloseData( COD cod )
		{
			// Only data codes 1, 5 and 6 need closing; stripe and constant-line codes are ignored
			// here.
			switch( (int)(cod & (COD)15) )
			{
				case 1:
				case 5:
				case 6:
					PrimaryData.CloseData( cod );
				break;
			}
		}

		/// <summary>
		/// Releases the object groups selected by flag bits. 67108864 widens to every bit. Bits 7
		/// clear data and, outside typing mode, reset axis scales; 8 clears stripes, 16 constant
		/// lines, 64 attributes, 256 titles, 128 legends, 512 bars and frame, 2048 (without 512)
		/// the command bar, and 1024 extensions. The frame's IgnoreLayout counter brackets the
		/// work.
		/// </summary>
		public void ClearData( ClearDataFlag clearDataFlag )
		{
			bool bTypingMode = ( InternalState & (InternalFlags)2097152 ) != 0;

			if( ((int)clearDataFlag & 67108864) != 0 )
				clearDataFlag |= (ClearDataFlag)int.MaxValue;

			if( DockFrame != null )
				DockFrame.IgnoreLayout += 1;

			if( ((int)clearDataFlag & 7) != 0 )
			{
				if( ActiveData != null )
					ActiveData.ClearData( clearDataFlag );

				// In typing mode (InternalState bit 2097152, set during Dispose) the scales are
				// kept.
				if( !bTypingMode )
					foreach( Axis axis in AxisList )
						if( null != axis )
							axis.ResetScale();
			}

			if( ((int)clearDataFlag & 8) != 0 && StripeStore != null )
			{
				((IDisposable)StripeStore).Dispose();
				StripeStore.Clear();
				StripeStore = null;
			}

			if( ((int)clearDataFlag & 16) != 0 && ConstantLineStore != null )
			{
				((IDisposable)ConstantLineStore).Dispose();
				ConstantLineStore.Clear();
				ConstantLineStore = null;
			}

			if( ((int)clearDataFlag & 64) != 0 )
			{
				if( SeriesStore != null )
				{
					((IDisposable)SeriesStore).Dispose();
					SeriesStore.Clear();
					SeriesStore = null;
				}

				if( PointStore != null )
				{
					((IDisposable)PointStore).Dispose();
					PointStore.Clear();
					PointStore = null;
				}

				// With both attribute stores gone, multi flags are cleared so attribute lookups
				// fall back to DefaultSeries.
				if( null != GlobalSettings )
					GlobalSettings.MultiFlags = (MultiFlag)0;
			}

			if( ((int)clearDataFlag & 256) != 0 && TitleStore != null )
			{
				((IDisposable)TitleStore).Dispose();
				TitleStore.Clear();
				TitleStore = null;
			}

			if( ((int)clearDataFlag & 128) != 0 )
			{
				if( SeriesLegend != null )
				{
					SeriesLegend.Clear();
					SeriesLegend = null;
				}

				if( SeriesKeyLegend != null )
				{
					SeriesKeyLegend.Clear();
					SeriesKeyLegend = null;
				}

				// In typing mode the axis collection itself is disposed; otherwise only each
				// axis's labels are cleared.
				if( bTypingMode )
					((IDisposable)AxisList).Dispose();
				else
					foreach( Axis axis in AxisList )
						if( null != axis )
							axis.ClearLabels();
			}

			if( ((int)clearDataFlag & 512) != 0 )
			{
				ToolBarValue = null;
				MenuBarValue = null;

				if( DataEditorValue != null )
				{
					((IDisposable)DataEditorValue).Dispose();
					DataEditorValue		= null;
				}

				if( SerLegBoxValue != null )
				{
					((IDisposable)SerLegBoxValue).Dispose();
					SerLegBoxValue		= null;
				}

				if( LegendBoxValue != null )
				{
					((IDisposable)LegendBoxValue).Dispose();
					LegendBoxValue		= null;
				}

				if( UserLegendValue != null )
				{
					((IDisposable)UserLegendValue).Dispose();
					UserLegendValue		= null;
				}

				if( CommandBarValue != null )
				{
					CommandBarValue.Dispose();
					CommandBarValue		= null;
				}

				// The frame is cleared of its contents, and the surface is added back as a child
				// afterwards unless in typing mode.
				if( DockFrame != null )
					DockFrame.ClearFrame( bTypingMode, ChartSurface );

				if( FrameHost != null )
				{
					FrameHost.Release();
					FrameHost = null;
				}

				if( !bTypingMode )
					Controls.Add( ChartSurface );
			}
			else if( ((int)clearDataFlag & 2048) != 0 )
			{
				if( CommandBarValue != null )
				{
					CommandBarValue.Dispose();
					CommandBarValue = null;
				}

				ToolBarManager.CreateCommands( this, false );

				if( ToolBarValue != null )
					ToolBarValue.Commands = CommandBarValue;

				if( MenuBarValue != null )
					MenuBarValue.Commands = CommandBarValue;
			}

			if( ExtensionHost != null && ((int)clearDataFlag & 1024) != 0 )
			{
				// Extensions are detached from the chart before disposal and then removed from the
				// manager.
				ExtensionHost.SetHost( null );
				foreach( object o in ExtensionHost )
				{
					IDisposable disposable = o as IDisposable;
					if( disposable != null )
						disposable.Dispose();
				}
				ExtensionHost.RemoveAll( false );
			}

			// Only the outermost call updates the chart. A ClearData made while SerializeState
			// holds IgnoreLayout at 1 returns it to 1, so no OnSetProp runs until loading ends.
			if( DockFrame != null )
			{
				DockFrame.IgnoreLayout -= 1;
				if( DockFrame.IgnoreLayout == 0 )
					OnSetProp( (SetPropFlag)1053680 );
			}
		}

		/// <summary>
		/// Stored values take precedence in LookupString; a null value reverts that key to the
		/// resource text.
		/// </summary>
		public void SetMessageText(string key, string message)
		{
			if( MessageTable == null )
				MessageTable = new Hashtable();

			MessageTable[key] = message;
		}

		public string GetInfoString( string mask, int series, int point, bool inPoint )
		{
			// inPoint selects hit type 3 rather than 2. No paint context is passed, so per-series
			// attributes follow GlobalSettings.MultiFlags.
			return ChartState.GetInfoString( (PaintMarkBase)null, mask, inPoint ? (HitType)3 : (HitType)2, series, point, (GetInfoStringFlag)0, null );
		}

		/// <summary>
		/// With a stream, the bitmap is saved as BMP, disposed, and null is returned. Without one,
		/// the caller receives the bitmap and must dispose it.
		/// </summary>
		private Bitmap ExportBitmap( Stream s )
		{
			Bitmap bitmap = DockFrame.GetBitmap( this.Size );
			if( s != null )
			{
				bitmap.Save( s, ImageFormat.Bmp );
				bitmap.Dispose();
				bitmap = null;
			}

			return bitmap;
		}

		/// <summary>
		/// The metafile takes its reference device from the surface's graphics. As with
		/// ExportBitmap, a stream gets the data and null is returned; otherwise the caller owns the
		/// metafile.
		/// </summary>
		private Metafile ExportMetafile( Stream s )
		{
			Graphics g = ChartSurface.CreateGraphics();
			Size sz = this.Size;
			IntPtr hdc = g.GetHdc();
			Metafile metafile;

			if( s == null )
				metafile = new Metafile( hdc, EmfType.EmfPlusDual );
			else
				metafile = new Metafile( s, hdc, EmfType.EmfPlusDual );

			g.ReleaseHdc( hdc );
			DockFrame.DrawToImage( metafile, sz );
			g.Dispose();

			if( s != null )
			{
				metafile.Dispose();
				metafile = null;
			}

			return metafile;
		}

		/// <summary>
		/// Writes tab-separated text. When X values exist and StyleEx bit 16 is set, each series
		/// gets an X column and a value column. For example, with point labels and two series the
		/// header is tab, tab, S1, tab, tab, S2, so each name sits over its value column. Hidden
		/// values leave an empty cell.
		/// </summary>
		private void ExportText( Stream s, Encoding encoding )
		{
			if( ActiveData == null )
				return;

			double fValue;
			int i, j, nSeries, nPoints;
			bool bXPoints;
			LabelList serLeg, yLeg;
			bool bSerLeg, bYLeg;
			TextWriter tw = new StreamWriter( s, encoding );

			bXPoints = ActiveData.XValuesInfo.HasData && HasStyleEx( (ChartStyleEx)16 );
			// Series names fall back to the key labels, and row labels to the X axis key labels,
			// when the first list is missing or empty.
			serLeg = ( SeriesLegend != null && SeriesLegend.Count != 0 ) ? SeriesLegend : SeriesKeyLegend;
			yLeg = ( AxisXItem.LabelsList != null && AxisXItem.LabelsList.Count != 0 ) ? AxisXItem.LabelsList : AxisXItem.KeyLabelsList;

			bSerLeg = ( serLeg != null && serLeg.Count != 0 );
			bYLeg = ( yLeg != null && yLeg.Count != 0 );

			nSeries = ActiveData.NumSeries;
			nPoints = ActiveData.NumPoints;

			if( bSerLeg )
			{
				if( bYLeg )
					tw.Write( '\t' );

				for( i = 0; i < nSeries; i++ )
				{
					if( bXPoints )
						tw.Write( '\t' );

					tw.Write( serLeg[i] );
					if( i + 1 < nSeries )
						tw.Write( '\t' );
				}
				tw.WriteLine();
			}

			ValueFormat objFmt = AxisXItem.GetValueFormat( true );

			for( j = 0; j < nPoints; j++ )
			{
				if( bYLeg )
				{
					tw.Write( yLeg[j] );
					tw.Write( '\t' );
				}

				for( i = 0; i < nSeries; i++ )
				{
					if( bXPoints )
					{
						fValue = ((IDataArray)ActiveData.XValues)[i, j];
						if( !ChartData.IsHidden( fValue ) )
							tw.Write( objFmt.FormatNumber( fValue ) );

						tw.Write( '\t' );
					}

					fValue = ((IDataArray)ActiveData.Values)[i, j];
					if( !ChartData.IsHidden( fValue ) )
						tw.Write( GetAxisFor( null, i ).GetValueFormat( true ).FormatNumber( fValue ) );

					if( i + 1 < nSeries )
						tw.Write( '\t' );
				}
				tw.WriteLine();
			}

			tw.Flush();
		}

		/// <summary>
		/// The mask is given to the writer first because SerializeState reads it from ps.
		/// </summary>
		internal void SaveToPersist( IPersistBase ps, FileMask fm )
		{
			ps.FileMask = (int)fm;
			SerializeState( true, ps, false );
		}

		/// <summary>
		/// Loading ends with the same rewiring the runtime deserializer runs.
		/// </summary>
		internal void LoadFromPersist( IPersistBase ps )
		{
			SerializeState( false, ps, false );
			((IDeserializationCallback)this).OnDeserialization( null );
		}

		public void Export( FileFormat format, string fileName )
		{
			// File.Create replaces any existing file of that name.
			Stream s = File.Create( fileName );

			Export( format, s );
			s.Close();
		}

		public void Import( FileFormat format, string fileName )
		{
			Stream s = File.Open( fileName, FileMode.Open, FileAccess.Read );

			Import( format, s );
			s.Close();
		}

		/// <summary>
		/// Binary and XML go through SaveToPersist. A binary template writes only
		/// TemplateMaskValue's sections. Bitmap, metafile and text are drawn or written straight to
		/// the stream. Any other value throws InvalidEnumArgumentException.
		/// </summary>
		public virtual void Export( FileFormat format, Stream stream )
		{
			IPersistBase ps;
			FileMask fm = FileMaskValue;

			switch( format )
			{
				case FileFormat.Binary:
					ps = new BinaryFileWriter( stream );
				break;

				case FileFormat.BinaryTemplate:
					ps = new BinaryFileWriter( stream );
					fm = TemplateMaskValue;
				break;

				case FileFormat.XML:
					ps = new XmlFileWriter( stream, CultureValue );
				break;

				case FileFormat.Bitmap:
					ExportBitmap( stream );
				return;

				case FileFormat.Metafile:
					ExportMetafile( stream );
				return;

				case FileFormat.Text:
					ExportText( stream, Encoding.Unicode );
				return;

				default:
					throw new InvalidEnumArgumentException( "format", (int)format, typeof(FileFormat) );
			}

			SaveToPersist( ps, fm );
		}

		public void Import( FileFormat format, Stream stream )
		{
			IPersistBase ps;

			switch( format )
			{
				case FileFormat.Binary:
				case FileFormat.BinaryTemplate:
					ps = new BinaryFileReader( stream );
				break;

				case FileFormat.XML:
					// XML readers get the FileMaskValue mask and flag bit 1, which keeps current
					// adornments when the file has none. Binary readers take their mask from the
					// file itself.
					ps = new XmlFileReader( stream, this, CultureValue );
					ps.Flags |= (PersFlags)1;
					ps.FileMask = (int)FileMaskValue;
				break;

				case FileFormat.Text:
					TextReader sr = new StreamReader( stream );
					// Text is imported by assigning a TextProvider over the reader to DataSource;
					// the source is set back to null once the reader is closed.
					this.DataSource = new TextProvider( sr );
					sr.Close();
					this.DataSource = null;
				return;

				default:
					throw new InvalidEnumArgumentException( string.Format( "Import: Invalid format value ({0})", format.ToString() ) );
			}

			LoadFromPersist( ps );
		}

		public void Export( Stream stream )
		{
			Export( FileFormat.Binary, stream );
		}

		public void Import( Stream stream )
		{
			Import( FileFormat.Binary, stream );
		}

		/// <summary>
		/// Copies the chart to the clipboard as a bitmap, an enhanced metafile or Unicode text.
		/// Other formats throw InvalidEnumArgumentException.
		/// </summary>
		public void Export( FileFormat format )
		{
			switch( format )
			{
				case FileFormat.Bitmap:
					Bitmap img = ExportBitmap( null );
					// The data object is copied to the clipboard with the true argument, which is
					// why the bitmap can be disposed on the next line.
					Clipboard.SetDataObject( new DataObject( DataFormats.Bitmap, img ), true );
					img.Dispose();
				break;

				case FileFormat.Metafile:
					Metafile meta = ExportMetafile( null );
					ChartHelpers.SetClipboardHandle( this, 14, meta.GetHenhmetafile() );
				break;

				case FileFormat.Text:
					MemoryStream ms = new MemoryStream();
					ExportText( ms, new UnicodeEncoding( false, false ) );
					char[] chars = Encoding.Unicode.GetChars( ms.GetBuffer() );
					StringBuilder sb = new StringBuilder( chars.Length );
					sb.Append( chars );
					Clipboard.SetDataObject( new DataObject( DataFormats.UnicodeText, sb ), true );
					ms.Close();
				break;

				default:
					throw new InvalidEnumArgumentException( string.Format( "Export: Format not supported for the Clipboard ({0})", format.ToString() ) );
			}
		}

		public void Import( FileFormat format )
		{
			// Importing from the clipboard throws for every format.
			throw new InvalidEnumArgumentException( string.Format( "Import: Invalid format value ({0})", format.ToString() ) );
		}

		/// <summary>
		/// Renders once so ChartState is current, then runs one marker computation without drawing
		/// and projects the 3D marker point to the screen. Negative series or point values are
		/// raised to 0. A chart without axes returns Point.Empty.
		/// </summary>
		public Point MarkerToPixel( int series, int point )
		{
			PaintContext info;

			RenderToGraphics();

			if( ((int)ChartState.m_dwTypeProp & 4096) == 0 )
				return System.Drawing.Point.Empty;

			info = new PaintContext( this, true, true );
			info.m_gx = new GraphicsEx( (Graphics)null );
			info.BeginPaint( true );

			info.m_nCurSer = Math.Max( series, 0 );
			info.m_nCurVal = Math.Max( point, 0 );
			info.BeginLoop();
			// Clustered charts place series along depth (m_nCluster), others side by side
			// (m_nSide).
			if( info.IsType( (ChartType)131072 ) )
			{
				info.m_nSide	= 0;
				info.m_nCluster	= info.m_nCurSer;
			}
			else
			{
				info.m_nSide	= info.m_nCurSer;
				info.m_nCluster	= 0;
			}

			info.m_bPaint = false;
			int iOutOfPlot, iOutOfPlot2;
			info.ComputeMarker( out iOutOfPlot, out iOutOfPlot2 );

			Point p = info.m_px3D.Proyect( ref info.m_p3DMarker );
			info.EndPaint();

			return p;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public object HitTestEx( int x, int y, out object objExtra )
		{
			objExtra = null;

			Point pt = new Point( x, y );
			Control child = null;
			try
			{
				child = GetChildAtPoint( pt );
			}
			catch(SecurityException)
			{
			}
			if( child == null )
				return null;

			Rectangle relrect = RectangleToClient( child.RectangleToScreen( child.ClientRectangle ) );

			x -= relrect.Left;
			y -= relrect.Top;

			IHitTest hit = child as IHitTest;
			if( hit != null )
				return hit.HitTest( x, y, ref objExtra );

			return child;
		}

		/// <summary>
		/// A HitTestItem from the surface yields its series and point, with objOut null. Anything
		/// else yields -1 for both and is returned in objOut. The hit type comes from the surface's
		/// result in both cases.
		/// </summary>
		public HitType HitTest( int x, int y, out int series, out int point, out object objOut )
		{
			object objExtra = null;
			IUIObject uiOut = ChartSurface.WndHitTest( x, y, ref objExtra );

			HitTestItem clientHit = uiOut as HitTestItem;
			if( clientHit == null )
			{
				series = point = -1;
				objOut = uiOut;
			}
			else
			{
				series = clientHit.Series;
				point  = clientHit.Point;
				objOut = null;
			}
			return uiOut.HitType;
		}

		#endregion

		#region IFrameAmbient

		Color IFrameAmbient.GetElementColor( ElementColor cItem, Color clrCurrent )
		{
			// Negative items index the palette directly: -1 gives colour 0 and -3 gives colour 2.
			// Item 0 is the resolved background.
			if( (int)cItem < 0 )
				return PaletteStore.GetPaletteColor( -(int)cItem - 1 );

			if( cItem == (ElementColor)0 )
				return ResolvedBackColor;

			return PaletteStore.GetElementColor( cItem, clrCurrent );
		}

		#endregion IFrameAmbient

		#region IFrameClient

		void IFrameClient.LayoutClient( BarLayoutEventArgs args, LayoutClientState code )
		{
			// Code 0 requests the four low layout bits, code 1 moves the surface to the laid-out
			// rectangle, code 2 also renders that region (printing when the args have flag 4), and
			// code 3 only refreshes the surface.
			switch( (int)code )
			{
				case 0:
					OnSetProp( (SetPropFlag)31 );
				break;

				case 1:
					ChartSurface.SetBounds( args.m_rect.X, args.m_rect.Y, args.m_rect.Width, args.m_rect.Height );
					ChartSurface.UpdateSurface( false );
				break;

				case 2:
					ChartSurface.UpdateSurface( false );
					RenderRegion( args.m_gx, ((int)args.m_flags & 4) != 0, ref args.m_rect );
				break;

				case 3:
					ChartSurface.UpdateSurface( false );
				break;
			}
		}

		IBar IFrameClient.CreateKnownBar( int iType )
		{
			return ToolBarManager.CreateKnownBar( this, (ChartType)iType );
		}

		void IFrameClient.GetAdornmentInfo( ref AdornmentInfo pai )
		{
			pai.clrBack			= ResolvedBackColor;
			pai.adornmentBack	= DockFrame.CurrentBackAdornment;
			pai.clrExternal		= PageColor;
			pai.host			= this;
			pai.toolBorder		= (ToolBorder)0;
		}

		IDisplayInfo IFrameClient.DisplayInfo
		{
			get { return ChartState; }
		}

		void IFrameClient.PaintClient( PaintBar bar, IGraphicsEx gx, ref Rectangle rect )
		{
			// Drawing is clipped to rect and the clip is reset afterwards.
			gx.Graphics.SetClip( rect );
			PaintChart( bar, gx, ref rect );
			gx.Graphics.ResetClip();
		}

		void IFrameClient.Invalidate()
		{
			Invalidate();
		}

		#endregion IFrameClient

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		[
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		#region IContainerX

		Graphics IContainerX.CreateGraphics()
		{
			// Returns null when the surface has not been created.
			if( ChartSurface != null )
				return ChartSurface.CreateGraphics();

			return null;
		}

		void IContainerX.Invalidate( Rectangle rect )
		{
			// An empty rectangle means the whole surface.
			if( rect.IsEmpty )
				ChartSurface.Invalidate();
			else
				ChartSurface.Invalidate( rect );
		}

		object IContainerX.Window
		{
			get { return ChartSurface; }
		}

		void IContainerX.NavigateToUrl( string url, string target, bool post )
		{
		}

		Font IContainerX.DefaultFont()
		{
			return BaseFont;
		}

		Color[] IContainerX.GetPaletteColors()
		{
			return PaletteStore.Colors;
		}

		void IContainerX.SolveAttach( AttachOperation operation, ref int x, ref int y, ref double xValue, ref double yValue )
		{
			// Operation 0 turns pixels into axis values and operation 1 turns values into pixels.
			// On horizontal charts the X axis runs along y and the Y axis along x, so the
			// coordinates are swapped.
			switch( (int)operation )
			{
				case 0:
					if( ChartState.m_bHorizontal )
					{
						xValue = AxisXItem.PixelToValue( y );
						yValue = AxisYItem.PixelToValue( x );
					}
					else
					{
						xValue = AxisXItem.PixelToValue( x );
						yValue = AxisYItem.PixelToValue( y );
					}
				break;

				case 1:
					if( ChartState.m_bHorizontal )
					{
						y = AxisXItem.ValueToPixel( xValue );
						x = AxisYItem.ValueToPixel( yValue );
					}
					else
					{
						x = AxisXItem.ValueToPixel( xValue );
						y = AxisYItem.ValueToPixel( yValue );
					}
				break;
			}
		}

		void IContainerX.AddBar( IBarClient client, bool visible )
		{
			// A bar already in this frame is not added again. PostAdd is skipped while
			// BeginUpdate's bit is set.
			if( client.Bar != null && (object)((IBar)client.Bar).Frame == (object)DockFrame )
				return;

			BarClientAdapter adapter = new BarClientAdapter( client );
			ToolBarManager.AddBar( this, adapter, visible );
			if( ( InternalState & (InternalFlags)1048576 ) == 0 )
				DockFrame.PostAdd( adapter );
		}

		void IContainerX.RemoveBar( IBarClient client )
		{
			IBarImpl bar = client.Bar;
			if( bar != null )
				DockFrame.RemoveBar( bar );
		}

		int IContainerX.GetSpecialCommand( SpecialCommand command )
		{
			if( command == (SpecialCommand)0 )
				return 29481;

			return 0;
		}

		ContainerFlags IContainerX.Flags
		{
			get
			{
				ContainerFlags flags = (ContainerFlags)0;
				if( DesignMode )
					flags |= (ContainerFlags)1;

				return flags;
			}
		}

		IPersistBase IContainerX.CreateBinaryReader( Stream stream )
		{
			return new BinaryFileReader( stream );
		}

		IPersistBase IContainerX.CreateBinaryWriter( Stream stream )
		{
			return new BinaryFileWriter( stream );
		}

		ILicense IContainerX.License
		{
			get { return LicenseInfo; }
		}

		#endregion IContainerX

		#region ShouldSerialize and Reset

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBorderColor()
		{
			return GlobalSettings.m_Border.Color != Color.Empty;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBackColor()
		{
			return BackColorValue != Color.Empty;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBackColor()
		{
			this.BackColor = Color.Empty;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeInsideColor()
		{
			return InsideColorValue != Color.Empty;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetInsideColor()
		{
			InsideColor = Color.Empty;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBorderObject()
		{
			if( DockFrame.CurrentAdornment == null )
				return false;

			DefaultBorder border = DockFrame.CurrentAdornment as DefaultBorder;
			if( border == null )
				return true;

			// Only the default type-1 border without colour or opposite setting is left out of
			// serialization.
			return border.Type != (BorderType)1 || border.ShouldSerializeColor() || border.InternalOpposite;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBackObject()
		{
			IAdornment back = DockFrame.CurrentBackAdornment;
			if( back == null )
				return false;

			// The default background is matched by full type name, so a subclass of it is still
			// serialized.
			if( back.GetType().FullName == "SysaVo.ChartFX.Borders.DefaultBackground" )
				return false;

			return true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBorderObject()
		{
			BorderObject = new DefaultBorder( (BorderType)1 );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetGalleryObj()
		{
			GlobalSettings.m_pGalleryType.GetAttr( GlobalSettings.m_nGalleryIndex, (GalleryAttribute)2, 0, (PaintMarkBase)null );
			OnSetProp( (SetPropFlag)48 );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFont()
		{
			return ( InternalState & (InternalFlags)65536 ) != 0;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ResetFont()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetGaps()
		{
			Gaps2.SetRect( 0, 0, 0, 0 );
			OnSetProp( (SetPropFlag)63 );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeSeries()
		{
			// Series attributes are persisted only when per-series values are enabled and at least
			// one entry reports changes.
			if( SeriesStore == null || (int)GlobalSettings.MultiFlags == 0 )
				return false;

			foreach( SeriesAttributes attributes in SeriesStore )
			{
				if( attributes.HasChanges() )
					return true;
			}
			return false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSeries()
		{
			// The store is dropped and the series labels are cleared, but multi flags are left as
			// they are.
			SeriesStore = null;
			if( SeriesLegend != null )
				SeriesLegend.Clear();
		}

		#endregion

		#region Extra GDI+

		/// <summary>
		/// Draws the whole frame onto a caller's Graphics, always adding paint flag 32. With paint
		/// flag 2, the rectangle is converted from page to device units, the graphics switches to
		/// pixel units, and the DPI goes into ChartState with bar flag 2. The DPI fields are reset
		/// to 0 afterwards.
		/// </summary>
		new public void Paint( Graphics g, Rectangle r, PaintFlags paintFlags )
		{
			IGraphicsEx gx = new GraphicsEx( g );
			PaintBar flags = (PaintBar)paintFlags;
			flags |= (PaintBar)32;

			if( ((int)paintFlags & 2) != 0 )
			{
				Point[] points = new Point[2];
				points[0] = new Point( r.X, r.Y );
				points[1] = new Point( r.Right, r.Bottom );
				g.TransformPoints( CoordinateSpace.Device, CoordinateSpace.Page, points );
				r.X = points[0].X;
				r.Y = points[0].Y;
				r.Width = points[1].X - points[0].X;
				r.Height = points[1].Y - points[0].Y;
				g.PageUnit = GraphicsUnit.Pixel;
				ChartState.m_nLogX = (int)g.DpiX;
				ChartState.m_nLogY = (int)g.DpiY;
				if( ChartState.m_nLogX != 0 || ChartState.m_nLogY != 0 )
					flags |= (PaintBar)2;
			}

			DockFrame.PaintTo( gx, ref r, flags );
			ChartState.m_nLogX = ChartState.m_nLogY = 0;
		}

		#endregion Extra GDI+

		public void UpdateSizeNow()
		{
			RenderToGraphics();
		}

		#region Input

		public new bool Focus()
		{
			// A SecurityException raised while focusing is reported as failure rather than thrown.
			try
			{
				return base.Focus();
			}
			catch(SecurityException)
			{
				return false;
			}
		}

		protected internal new void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
		}

		protected internal new void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// Extension keyboard hook 2 gets true on focus and false on loss. When it returns
			// true, the base event is not raised.
			if( ExtensionHost != null && ExtensionHost.Invoke( (ExtensionCategory)3, (IKeyboardXMethod)2, new object[] { true } ) )
				return;
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if( ExtensionHost != null && ExtensionHost.Invoke( (ExtensionCategory)3, (IKeyboardXMethod)2, new object[] { false } ) )
				return;
			base.OnLostFocus(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			// One wheel notch is 120 units and moves the view by one point; integer division
			// ignores partial notches, so a delta of 60 does nothing. On vertical charts wheeling
			// up scrolls back.
			if( ChartState.m_bHorizontal )
				AxisXItem.SetViewStart( AxisXItem.ViewStart + e.Delta / 120 );
			else
				AxisXItem.SetViewStart( AxisXItem.ViewStart - e.Delta / 120 );
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Extensions can consume the key first. After the base handler, a Handled key is
			// ignored.
			if( ExtensionHost != null && ExtensionHost.Invoke( (ExtensionCategory)3, (IKeyboardXMethod)0, new object[] { e } ) )
				return;
			base.OnKeyDown(e);

			int dx = 0, dy = 0;
			if( e.Handled )
				return;
			switch( e.KeyCode )
			{
				case Keys.Down:
					dy = -1;
				break;
				case Keys.Right:
					dx = 1;
				break;
				case Keys.Up:
					dy = 1;
				break;
				case Keys.Left:
					dx = -1;
				break;
				case Keys.PageDown:
					// Paging moves by the visible count divided by the scroll step: 10 visible
					// points with step 2 moves 5.
					dx = (int)(ChartState.m_nNumMark / Math.Abs(AxisXItem.ScrollStep));
				break;
				case Keys.PageUp:
					dx = -(int)(ChartState.m_nNumMark / Math.Abs(AxisXItem.ScrollStep));
				break;
				case Keys.Home:
					dx = -AxisXItem.ViewStart;
				break;
				case Keys.End:
					dx = AxisXItem.ScrollMax - AxisXItem.ViewStart;
				break;
			}
			// Horizontal charts swap the axes, so arrow keys keep their on-screen direction.
			if( ChartState.m_bHorizontal )
				ChartHelpers.Swap( ref dx, ref dy );

			if( dx != 0 )
				AxisXItem.SetViewStart( AxisXItem.ViewStart + dx );

			if( dy != 0 )
				AxisYItem.SetViewStart( AxisYItem.ViewStart + dy );
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if( ExtensionHost != null && ExtensionHost.Invoke( (ExtensionCategory)3, (IKeyboardXMethod)1, new object[] { e } ) )
				return;
			base.OnKeyUp(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Declaring the arrow and paging keys as input keys lets them reach OnKeyDown instead
			// of moving focus.
			bool b = base.IsInputKey(keyData);
			if( b )
				return true;
			switch( keyData )
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.PageDown:
				case Keys.PageUp:
				case Keys.End:
				case Keys.Home:
					return true;
			}
			return false;
		}

		void IMouseListener.OnMouseDown(MouseEventArgsX e)
		{
			// Only a single click raises MouseDown; a multi-click raises DoubleClick instead.
			if( e.Clicks == 1 )
				OnMouseDown(e);
			else
				OnDoubleClick(e);
		}

		void IMouseListener.OnMouseUp(MouseEventArgsX e)
		{
			OnMouseUp(e);
		}

		void IMouseListener.OnMouseMove(MouseEventArgsX e)
		{
			OnMouseMove(e);
		}

		#endregion Input

		#region Events

		public event WHEventHandler PrePaint;
		public event WHEventHandler PostPaint;
		public event AxisLabelEventHandler GetAxisLabel;
		public event PointLabelEventHandler GetPointLabel;
		public event PaintMarkerEventHandler PrePaintMarker;
		public event PaintMarkerEventHandler PaintMarker;
		public event ProcessUrlEventHandler ProcessUrl;
		/// <summary>
		/// These events hide Control's own events of the same names; the OnXxx methods below raise
		/// these versions.
		/// </summary>
		new public event MouseEventHandlerX DoubleClick;
		new public event MouseEventHandlerX MouseDown;
		new public event MouseEventHandlerX MouseUp;
		new public event MouseEventHandlerX MouseMove;
		public event AxisEventHandler UserScroll;
		public event CommandUIEventHandler InternalCommand;
		public event CommandUIEventHandler UserCommand;
		public event ChangedByUserEventHandler ChangedByUser;
		public event GetTipEventHandler GetTip;
		public event PointLabelEventHandler DataChangedByUser;

		#endregion

		#region Redistributed onxxx events

		/// <summary>
		/// Each OnXxx method raises its event only when a handler is attached and passes this chart
		/// as the sender.
		/// </summary>
		protected internal virtual void OnPrePaint( WHEventArgs e )
		{
			if( PrePaint != null )
				PrePaint(this, e);
		}

		protected internal virtual void OnPostPaint( WHEventArgs e )
		{
			if( PostPaint != null )
				PostPaint(this, e);
		}

		protected internal virtual void OnGetAxisLabel( AxisLabelEventArgs e )
		{
			if( GetAxisLabel != null )
				GetAxisLabel(this, e);
		}

		protected internal virtual void OnGetPointLabel( PointLabelEventArgs e )
		{
			if( GetPointLabel != null )
				GetPointLabel(this, e);
		}

		protected internal virtual void OnPrePaintMarker( PaintMarkerEventArgs e )
		{
			if( PrePaintMarker != null )
				PrePaintMarker(this, e);
		}

		protected internal virtual void OnPaintMarker( PaintMarkerEventArgs e )
		{
			if( PaintMarker != null )
				PaintMarker(this, e);
		}

		protected internal virtual void OnProcessUrl( string url, string frame )
		{
			if( ProcessUrl != null )
				ProcessUrl(this, new ProcessUrlEventArgs(url, frame));
		}

		protected internal virtual void OnDoubleClick( MouseEventArgsX args )
		{
			if( DoubleClick != null )
				DoubleClick(this, args);
		}

		protected internal virtual void OnMouseDown( MouseEventArgsX args )
		{
			if( MouseDown != null )
				MouseDown(this, args);
		}

		protected internal virtual void OnMouseUp( MouseEventArgsX args )
		{
			if( MouseUp != null )
				MouseUp(this, args);
		}

		protected internal virtual void OnMouseMove( MouseEventArgsX args )
		{
			if( MouseMove != null )
				MouseMove(this, args);
		}

		protected internal virtual void OnUserScroll( AxisEventArgs e )
		{
			if( UserScroll != null )
				UserScroll(this, e);
		}

		protected internal virtual void OnInternalCommand( CommandUIEventArgs e )
		{
			if( InternalCommand != null )
				InternalCommand(this, e);
		}

		protected internal virtual void OnUserCommand( CommandUIEventArgs e )
		{
			if( UserCommand != null )
				UserCommand(this, e);
		}

		protected internal virtual void OnChangedByUser( ChangedByUserEventArgs e )
		{
			if( ChangedByUser != null )
				ChangedByUser(this, e);
		}

		protected internal virtual void OnDataChangedByUser( PointLabelEventArgs e )
		{
			if( DataChangedByUser != null )
				DataChangedByUser(this, e);
		}

		protected internal virtual void OnGetTip( GetTipEventArgs e )
		{
			if( GetTip != null )
				GetTip(this, e);
		}

		#endregion

		/// <summary>
		/// Returned by PaintContent: AtStart and AtEnd tell whether the visible window reaches the
		/// first and the last point.
		/// </summary>
		[Flags]
		internal enum PaintResult
		{
			AtStart		= 1,
			AtEnd		= 2,
			Skipped		= 4,
		}

		private enum LayoutStateFlags
		{
			Deferred	= 16,
		}
	}
}
