/*
 * Hosts a time-series chart of one metric with a toolbar (print, copy, zoom, snapshot, display
 * mode, grid, scrolling), a time-zone selector, server and instance combo boxes, and yellow/red
 * threshold editors. Data enters through LoadChartData, which replaces the whole series, or
 * LoadChartPoint, which appends one point. Both write each sample into two series at the same
 * index: series 0 is drawn as a line, and series 1 is drawn as scatter markers coloured by
 * SetMarkerPointColor against two constant lines (index 0 yellow, index 1 red). Toolbar clicks are
 * mapped to ToolBarButtons by button position and dispatched through HandleAction, and state
 * changes are reported through ToolBarButtonStateChanged so a host can mirror them. X values are
 * OLE Automation dates held as GMT; axis labels, status text and exported rows convert them to the
 * zone chosen in the time-zone combo.
 */
namespace Obrotro.CMI.DWExtension.Controls
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Globalization;
	using System.IO;
	using System.Management;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;

	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.DWExtension.CmoTypes.Server;
	using Obrotro.CMI.DWExtension.Forms;
	using Obrotro.CMI.DWExtension.Localisation;
	using Obrotro.CMI.ReportCentre.Globalisation;
	using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
	using Obrotro.CMI.ReportCentre.Interface.ReportGenerator;
	using Obrotro.CMI.ReportCentre.ReportGenerator;
	using Obrotro.CMI.CmiLib.CustomControls.Explorer;
	using Obrotro.CpsSdk;
	using Obrotro.CpsSdk.Monitoring;
	using Obrotro.WinFormsControls;
	using Obrotro.WinFormsControls.Forms;

	using SysaVo.ChartFX;
	using GalretiaMessageBox = Obrotro.WinFormsControls.Forms.CtxMessageBox;
	using GalretiaButton = Obrotro.WinFormsControls.Forms.CtxButton;

	/// <summary><para>Contains a graph using Chart FX and a number of instruments/controls to control 
	/// that graph</para></summary>
	internal class ChartContainer : System.Windows.Forms.UserControl
	{
		/// <summary><para>Used to convert the time zone returned by the system to userfriendly text</para></summary>
		private class TimeZoneItem
		{
			/// <summary>
			/// Display text returned by ToString, which is what the combo box shows; m_TimeZone is
			/// this class's nested Local/Remote enum, not System.TimeZone.
			/// </summary>
			private string m_Name;
			private TimeZone m_TimeZone;
			/// <summary>
			/// Shared instances created lazily. The combo box holds these exact objects, so
			/// InternTimeZoneChanged and the TimeZoneCoordinates setter can find and compare items
			/// by reference.
			/// </summary>
			private static TimeZoneItem c_Local;
			private static TimeZoneItem c_Remote;

			/// <summary>
			/// Private, so only the two shared instances returned by Local and Remote ever exist.
			/// </summary>
			private TimeZoneItem(string s, TimeZone tz)
			{
				m_Name = s;
				m_TimeZone = tz;
			}

			/// <summary><para>Returns the name of this time zone</para></summary>
			public override String ToString()
			{
				return m_Name;
			}

			/// <summary><para>Indicates which time zone this is item represents</para></summary>
			public TimeZone TimeZone
			{
				get{ return m_TimeZone; }
			}

			/// <summary>
			/// Created on first access with the localised label, then returned unchanged on every
			/// later call so reference comparisons against the selected combo item stay valid.
			/// </summary>
			public static TimeZoneItem Local
			{
				get
				{
					if( c_Local == null )
						c_Local = new TimeZoneItem( LocalisedString.Load( "$LocalTimeZoneLabel" ), TimeZone.Local );
					return c_Local;
				}
			}

			/// <summary>
			/// Same lazy single instance as Local, labelled with the remote-zone string.
			/// </summary>
			public static TimeZoneItem Remote
			{
				get
				{
					if( c_Remote == null )
						c_Remote = new TimeZoneItem( LocalisedString.Load( "$RemoteTimeZoneLabel" ), TimeZone.Remote );
					return c_Remote;
				}
			}
		}
		
		/// <summary><para>Used as an argument to <see cref="ToolBarButtonStateHandler"/></para></summary>
		public class ToolBarButtonStateEventArgs : EventArgs
		{
			/// <summary>
			/// Which button changed, identified by its ToolBarButtons position value, and its new
			/// pushed or enabled state.
			/// </summary>
			private ToolBarButtons m_Button;
			private bool m_State;

			public ToolBarButtonStateEventArgs( ToolBarButtons button, bool state )
			{
				m_Button = button;
				m_State = state;
			}

			public ToolBarButtons Button{ get{ return m_Button; } }

			public bool State{ get{ return m_State; } }
		}

		/// <summary><para>Identifies the buttons on the chart tool bar by their position</para></summary>
		internal enum ToolBarButtons
		{
			/// <summary>
			/// Each value equals the button's index in u_ToolBar.Buttons as added in
			/// InitializeComponent, because u_ToolBar_ButtonClick casts IndexOf straight to this
			/// enum; reordering the buttons requires renumbering here. The spacer values match the
			/// separator buttons.
			/// </summary>
			Print = 0,
			Copy = 1,
			spacer2 = 2,
			ZoomIn = 3,
			ZoomOut = 4,
			RestoreScale = 5,
			spacer4 = 6,
			Snapshot = 7,
			spacer3 = 8,
			ShowPointsAndLines = 9,
			ShowPoints = 10,
			ShowLines = 11,
			ShowGrid = 12,
			spacer1 = 13,
			AutoScroll = 14,
			LeftScroll = 15,
			RightScroll = 16,
			spacer5 = 17,
			/// <summary>
			/// These two have no toolbar button; they are reached only when HandleAction is called
			/// directly with them.
			/// </summary>
			PrintPreview = 4094,
			PageSetUp = 4095
		}

		/// <summary><para>Handler for events concerning the state of speficic toolbar buttons</para></summary>
		public delegate void ToolBarButtonStateHandler( object source, ToolBarButtonStateEventArgs args );
		/// <summary><para>Handler for events concerning the chart statistics text</para></summary>
		public delegate void StatusTextUpdateHandler( object source, string text );

		/// <summary><para> Handler for events concerning the display of different servers</para></summary>
		public delegate void ServerChangedHandler( object source, Cmo server );
		/// <summary><para> Handler for events concerning the display of instance data</para></summary>
		public delegate void InstanceChangedHandler( object source, string instance );

		/// <summary>
		/// <para>Delegate used for passing data items onto the chart from threads other
		/// than that which created the chart</para>
		/// </summary>
		public delegate void LoadChartPointDelegate( DateTime dateTime, double data );

		/// <summary><para>Sets the point of reference for time: local or remote</para></summary>
		public enum TimeZone
		{
			/// <summary><para>Time is local to the management console</para></summary>
			Local,
			/// <summary><para>Time is local to the monitored server</para></summary>
			Remote
		};

		/// <summary>
		/// Divisor for Y-axis headroom: adding max / 20 raises a limit by 5%, so a red threshold of
		/// 80 gives an axis maximum of 84.
		/// </summary>
		private const double c_PercentageMulitple = 20.0;
		/// <summary>
		/// Divisor for a scroll-button step: each press moves the view by a quarter of the visible
		/// X range.
		/// </summary>
		private const double c_ScrollButtonDistance = 4.0;

		/// <summary><para> An event sent whenever a tool bar button changes state</para></summary>
		public event ToolBarButtonStateHandler ToolBarButtonStateChanged;
		/// <summary><para> An event sent whenever the status text changes</para></summary>
		public event StatusTextUpdateHandler StatusTextChanged;

		/// <summary><para> An event sent to remote components that the user wants to change the 
		/// server</para></summary>
		public event ServerChangedHandler ServerChanged;
		/// <summary><para> An event sent to remote components that the user wants to change the 
		/// instance</para></summary>
		public event InstanceChangedHandler InstanceChanged;

		/// <summary>
		/// Shown instead of u_Chart while data is loading or unavailable; ShowChart, ShowLoading
		/// and ShowUnavailable switch between the two.
		/// </summary>
		private LoadingChart			u_LoadingChartControl;
		private ToolBar					u_ToolBar;
		private ToolBarButton			u_CopyToolBarButton;
		private ToolBarButton			u_ZoomInToolBarButton;
		private ToolBarButton			u_PrintToolBarButton;
		private Chart					u_Chart;
		private ToolBarButton			u_ShowPointsLinesToolBarButton;
		private ToolBarButton			u_ShowLinesToolBarButton;
		private ToolBarButton			u_ShowPointsToolBarButton;
		private ToolBarButton			seperator1;
		private ToolBarButton			seperator2;
		private ToolBarButton			seperator3;
		private ToolBarButton			u_ShowGridToolBarButton;
		/// <summary>
		/// Two image lists with the same thirteen slots; the constructor swaps in the 16-colour one
		/// when low-resolution colour mode is on.
		/// </summary>
		private ImageList				u_ToolBarImageList;
		private ImageList				u_ToolBarImageList16Colors;
		/// <summary>
		/// Holds the two TimeZoneItem instances; its selection drives m_SelectedTimeZone through
		/// InternTimeZoneChanged.
		/// </summary>
		private ComboBox				u_TimeZone;
		/// <summary>
		/// All three dialogs share m_PrintDocument, so page settings chosen in page setup carry
		/// over to preview and print.
		/// </summary>
		private PrintDialog				m_PrintDialog;
		private PrintDocument			m_PrintDocument;
		private PrintPreviewDialog		m_PrintPreviewDialog;
		private PageSetupDialog			m_PageSetupDialog;
		private IContainer				components;
		/// <summary>
		/// Stays null until RemoteTimeZone is set. While it is null, EnableSnapshotState keeps the
		/// zone selector and snapshot button disabled and ReportGeneratorEnabled is false.
		/// </summary>
		private TimeZoneInformation		m_RemoteTimeZone;

		/// <summary>
		/// Stores the preference of using max service threshold values or current 
		/// service values as the threshold to determine the incremental direction 
		/// of the chart.
		/// </summary>
		private bool					m_Incremental;
		/// <summary>
		/// Set by the Framework setter from GeneratorFactory.IsLoaded; gates snapshot enabling and
		/// ReportGeneratorVisible.
		/// </summary>
		private bool					m_SnapshotAvailable;
		private ToolBarButton			u_SnapShotButton;
		private ToolBarButton			u_ZoomOutToolBarButton;
		private ToolBarButton			seperator4;
		private ToolBarButton			u_RestoreScaleButton;
		/// <summary>
		/// Shared point attributes assigned to individual series-1 points to colour each marker by
		/// its threshold band.
		/// </summary>
		private PointAttributes			m_GreenPoint;
		private PointAttributes			m_YellowPoint;
		private PointAttributes			m_RedPoint;
		private ToolBarButton			u_AutoScrollButton;
		private ToolBarButton			seperator5;
		private ComboBox				u_ServerComboBox;
		private Obrotro.WinFormsControls.Forms.TLabel	tLabel1;
		private Obrotro.WinFormsControls.Forms.TLabel	u_InstancesComboBoxLabel;
		private System.Windows.Forms.Panel				u_ServerInstancePanel;
		private System.Windows.Forms.Panel				u_ThresholdsPanel;
		private Obrotro.WinFormsControls.Forms.TLabel	tLabel4;
		private Obrotro.WinFormsControls.Forms.TLabel	tLabel5;
		private Button									u_UpdateThresholdsButton;
		private ComboBox								u_InstanceComboBox;
		private DateTimePicker							u_YellowDateTimePicker;
		private Panel									u_DividerPanel;

		/// <summary><para> Stores the preference whether to ignore the official combo box SelectedIndexChanged
		/// event or not.</para></summary>
		private bool m_IgnoreComboBoxEvents = false;
		/// <summary>
		/// Server whose data is shown; the server combo compares against it by
		/// GlobalObjectIdentifier, and SnapshotRequested builds the report selection from it.
		/// </summary>
		private Cmo m_CurrentServer;
		/// <summary>
		/// Instance last reported or loaded; the instance handler raises InstanceChanged only when
		/// the selection differs from this value.
		/// </summary>
		private string m_CurrentInstance;
		/// <summary>
		/// Thresholds last applied to the chart. The update button is enabled only while an editor
		/// value differs from these.
		/// </summary>
		private double m_LastRedThreshold;
		private double m_LastYellowThreshold;
		private ThresholdValueControl u_YellowThresholdUpDown;
		private ThresholdValueControl u_RedThresholdUpDown;
		private Obrotro.WinFormsControls.Forms.TLabel tLabel6;
		private Obrotro.WinFormsControls.Forms.TLabel tLabel3;
		private DateTimePicker u_RedDateTimePicker;
		private ToolBarButton u_ScrollLeftButton;
		private ToolBarButton u_ScrollRightButton;
		private ICmiFramework m_Framework;
		/// <summary>
		/// Remembers whether zoom in or zoom out was pushed when snapshot mode began, so leaving
		/// snapshot mode can switch that zoom mode back on.
		/// </summary>
		private ToolBarButton m_preSnashotButton;

		/// <summary><para>Sets whether to use local time or GMT time</para></summary>
		[ Description( "Determines if the graph is labelled in the time zone of the local server or that of the remote server." ), Category( "Appearance" ) ]
		public TimeZone TimeZoneCoordinates
		{
			// Maps the selected combo item back to the Local/Remote enum through
			// TimeZoneItem.TimeZone.
			get{ return ((TimeZoneItem)u_TimeZone.SelectedItem).TimeZone; }
			set
			{
				// Selecting one of the shared items raises SelectedIndexChanged, which updates
				// m_SelectedTimeZone through InternTimeZoneChanged.
				if( value == TimeZone.Local )
					u_TimeZone.SelectedItem = TimeZoneItem.Local;
				else
					u_TimeZone.SelectedItem = TimeZoneItem.Remote;
			}
		} 

		/// <summary>
		/// Initialises the graph.
		/// </summary>
		public ChartContainer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// On low-colour displays the toolbar uses the 16-colour image list, which has the same
			// image indices.
			if( ObrotroColors.LowResColorMode )
				u_ToolBar.ImageList = u_ToolBarImageList16Colors;

			// Fills the zone combo and sizes it to the wider label plus the scroll-bar width and 8
			// px padding; for example, labels of 60.3 and 75.1 px with a 17 px scroll bar give 76
			// + 17 + 8 = 101 px.
			if( !DesignMode )
			{
				u_TimeZone.Items.Add( TimeZoneItem.Local );
				u_TimeZone.Items.Add( TimeZoneItem.Remote );
				u_TimeZone.SelectedItem = TimeZoneItem.Local;
				Graphics gfx = CreateGraphics();
				SizeF local = gfx.MeasureString( TimeZoneItem.Local.ToString(), u_TimeZone.Font );
				SizeF remote = gfx.MeasureString( TimeZoneItem.Remote.ToString(), u_TimeZone.Font );
				float max = Math.Max( local.Width, remote.Width );
				u_TimeZone.Width = (int)( Math.Ceiling( max ) + SystemInformation.VerticalScrollBarWidth + 8.0 );
				gfx.Dispose();
			}
			// Placed after the width is set, because the position depends only on the toolbar and
			// the combo's height.
			PositionTimeZone();
			// Snapshot and zone selection start disabled; EnableSnapshotState turns them on once a
			// framework and a remote time zone are available.
			u_SnapShotButton.Enabled = false;
			u_TimeZone.Enabled = false;

			// The three marker attributes are bound to u_Chart and assigned per point in
			// SetMarkerPointColor.
			m_GreenPoint = new PointAttributes( u_Chart );
			m_YellowPoint = new PointAttributes( u_Chart );
			m_RedPoint = new PointAttributes( u_Chart );
		
			m_GreenPoint.Color = ObrotroColors.ConvertToStandardColor( Color.Green );
			m_YellowPoint.Color = ObrotroColors.ConvertToStandardColor( Color.Gold );
			m_RedPoint.Color = ObrotroColors.ConvertToStandardColor( Color.Red );

			// Lets the threshold editors accept any value up to the largest decimal.
			u_RedThresholdUpDown.Maximum = Decimal.MaxValue;
			u_YellowThresholdUpDown.Maximum = Decimal.MaxValue;

			//Subscribe to the graph display area changed event to enable/diable scrolling 
			//buttons accordingly
			u_Chart.GraphDispalyAreaChanged += new EventHandler(u_Chart_GraphDispalyAreaChanged);
		}

		/// <summary>
		/// Hides the server-instance panel and the thresholds panel, stretches the chart height so that
		/// it occupies the whole view.
		/// </summary>
		public void HideThresholdConfigurationPanels()
		{
			// Grows the chart by both panel heights and moves its top up to where the server panel
			// started, then gives the loading control the same bounds so the two still overlap
			// exactly.
			u_Chart.Height += (u_ServerInstancePanel.Height + u_ThresholdsPanel.Size.Height);
			u_Chart.Location = new Point(u_Chart.Location.X, u_ServerInstancePanel.Location.Y);
			u_LoadingChartControl.Height = u_Chart.Height;
			u_LoadingChartControl.Location = new Point(u_Chart.Location.X, u_Chart.Location.Y);

			u_ServerInstancePanel.Visible = false;
			u_ThresholdsPanel.Visible = false;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the server panel is enabled or disable.
		/// </summary>
		public bool ServerPanelEnabled
		{
			get
			{
				return u_ServerInstancePanel.Enabled;
			}
			set
			{
				u_ServerInstancePanel.Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the threasholds panel is enabled or disable.
		/// </summary>
		public bool ThresholdsPanelEnabled
		{
			get
			{
				return u_ThresholdsPanel.Enabled;
			}
			set
			{
				u_ThresholdsPanel.Enabled = value;
			}
		}

		/// <summary><para>Used to dynamically position the time zone information below the graph</para></summary>
		internal void PositionTimeZone()
		{
			// Puts the zone combo 2 px to the right of the last toolbar button and centres it
			// vertically. For example, a 28 px toolbar and a 21 px combo give y = 3 after integer
			// division. It is anchored Left|Top because OnLayout repositions it.
			ToolBarButton lastButton = u_ToolBar.Buttons[ u_ToolBar.Buttons.Count - 1 ];
			u_TimeZone.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			u_TimeZone.Location = new Point( lastButton.Rectangle.Right + 2, ( u_ToolBar.Height - u_TimeZone.Height ) / 2 );
		}

		/// <summary>
		/// Called whenever the container is disposed
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components such as the image lists are disposed only on an explicit
			// dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Designer code. The order passed to Buttons.AddRange defines the ToolBarButtons values.
		/// The chart gets series 0 as a line without markers and series 1 as scatter circles of
		/// size 2. X labels use a DateTime format with custom pattern "R", which
		/// u_Chart_GetAxisLabel parses back before relabelling.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartContainer));
			SysaVo.ChartFX.SeriesAttributes seriesAttributes1 = new SysaVo.ChartFX.SeriesAttributes();
			SysaVo.ChartFX.SeriesAttributes seriesAttributes2 = new SysaVo.ChartFX.SeriesAttributes();
			SysaVo.ChartFX.TitleDockable titleDockable1 = new SysaVo.ChartFX.TitleDockable();
			this.u_ToolBar = new System.Windows.Forms.ToolBar();
			this.u_PrintToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.u_CopyToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.seperator2 = new System.Windows.Forms.ToolBarButton();
			this.u_ZoomInToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.u_ZoomOutToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.u_RestoreScaleButton = new System.Windows.Forms.ToolBarButton();
			this.seperator4 = new System.Windows.Forms.ToolBarButton();
			this.u_SnapShotButton = new System.Windows.Forms.ToolBarButton();
			this.seperator3 = new System.Windows.Forms.ToolBarButton();
			this.u_ShowPointsLinesToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.u_ShowPointsToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.u_ShowLinesToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.u_ShowGridToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.seperator1 = new System.Windows.Forms.ToolBarButton();
			this.u_AutoScrollButton = new System.Windows.Forms.ToolBarButton();
			this.u_ScrollLeftButton = new System.Windows.Forms.ToolBarButton();
			this.u_ScrollRightButton = new System.Windows.Forms.ToolBarButton();
			this.seperator5 = new System.Windows.Forms.ToolBarButton();
			this.u_ToolBarImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_PrintDialog = new System.Windows.Forms.PrintDialog();
			this.m_PrintDocument = new System.Drawing.Printing.PrintDocument();
			this.m_PrintPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
			this.m_PageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.u_ToolBarImageList16Colors = new System.Windows.Forms.ImageList(this.components);
			this.u_TimeZone = new System.Windows.Forms.ComboBox();
			this.u_ServerComboBox = new System.Windows.Forms.ComboBox();
			this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_InstancesComboBoxLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_InstanceComboBox = new System.Windows.Forms.ComboBox();
			this.u_ServerInstancePanel = new System.Windows.Forms.Panel();
			this.u_DividerPanel = new System.Windows.Forms.Panel();
			this.u_ThresholdsPanel = new System.Windows.Forms.Panel();
			this.u_RedThresholdUpDown = new Obrotro.CMI.DWExtension.Controls.ThresholdValueControl();
			this.u_YellowThresholdUpDown = new Obrotro.CMI.DWExtension.Controls.ThresholdValueControl();
			this.tLabel3 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_RedDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.u_YellowDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.u_UpdateThresholdsButton = new System.Windows.Forms.Button();
			this.tLabel5 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.tLabel4 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.tLabel6 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_LoadingChartControl = new Obrotro.CMI.DWExtension.Controls.LoadingChart();
			this.u_Chart = new Chart();
			this.u_ServerInstancePanel.SuspendLayout();
			this.u_ThresholdsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.u_RedThresholdUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_YellowThresholdUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// u_ToolBar
			// 
            resources.ApplyResources(this.u_ToolBar, "u_ToolBar");
			this.u_ToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.u_PrintToolBarButton,
																						  this.u_CopyToolBarButton,
																						  this.seperator2,
																						  this.u_ZoomInToolBarButton,
																						  this.u_ZoomOutToolBarButton,
																						  this.u_RestoreScaleButton,
																						  this.seperator4,
																						  this.u_SnapShotButton,
																						  this.seperator3,
																						  this.u_ShowPointsLinesToolBarButton,
																						  this.u_ShowPointsToolBarButton,
																						  this.u_ShowLinesToolBarButton,
																						  this.u_ShowGridToolBarButton,
																						  this.seperator1,
																						  this.u_AutoScrollButton,
																						  this.u_ScrollLeftButton,
																						  this.u_ScrollRightButton,
																						  this.seperator5});
			this.u_ToolBar.ImageList = this.u_ToolBarImageList;
			this.u_ToolBar.Name = "u_ToolBar";
			this.u_ToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.u_ToolBar_ButtonClick);
			// 
			// u_PrintToolBarButton
			// 
            resources.ApplyResources(this.u_PrintToolBarButton, "u_PrintToolBarButton");
			// 
			// u_CopyToolBarButton
			// 
            resources.ApplyResources(this.u_CopyToolBarButton, "u_CopyToolBarButton");
			// 
			// seperator2
			// 
            resources.ApplyResources(this.seperator2, "seperator2");
			// 
			// u_ZoomInToolBarButton
			// 
            resources.ApplyResources(this.u_ZoomInToolBarButton, "u_ZoomInToolBarButton");
			// 
			// u_ZoomOutToolBarButton
			// 
            resources.ApplyResources(this.u_ZoomOutToolBarButton, "u_ZoomOutToolBarButton");
			// 
			// u_RestoreScaleButton
			// 
            resources.ApplyResources(this.u_RestoreScaleButton, "u_RestoreScaleButton");
			// 
			// seperator4
			// 
            resources.ApplyResources(this.seperator4, "seperator4");
			// 
			// u_SnapShotButton
			// 
            resources.ApplyResources(this.u_SnapShotButton, "u_SnapShotButton");
			// 
			// seperator3
			// 
            resources.ApplyResources(this.seperator3, "seperator3");
			// 
			// u_ShowPointsLinesToolBarButton
			// 
            resources.ApplyResources(this.u_ShowPointsLinesToolBarButton, "u_ShowPointsLinesToolBarButton");
			// 
			// u_ShowPointsToolBarButton
			// 
            resources.ApplyResources(this.u_ShowPointsToolBarButton, "u_ShowPointsToolBarButton");
			// 
			// u_ShowLinesToolBarButton
			// 
            resources.ApplyResources(this.u_ShowLinesToolBarButton, "u_ShowLinesToolBarButton");
			// 
			// u_ShowGridToolBarButton
			// 
            resources.ApplyResources(this.u_ShowGridToolBarButton, "u_ShowGridToolBarButton");
			// 
			// seperator1
			// 
            resources.ApplyResources(this.seperator1, "seperator1");
			// 
			// u_AutoScrollButton
			// 
            resources.ApplyResources(this.u_AutoScrollButton, "u_AutoScrollButton");
			// 
			// u_ScrollLeftButton
			// 
            resources.ApplyResources(this.u_ScrollLeftButton, "u_ScrollLeftButton");
			// 
			// u_ScrollRightButton
			// 
            resources.ApplyResources(this.u_ScrollRightButton, "u_ScrollRightButton");
			// 
			// seperator5
			// 
            resources.ApplyResources(this.seperator5, "seperator5");
			// 
			// u_ToolBarImageList
			// 			
			this.u_ToolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_ToolBarImageList.ImageStream")));
			this.u_ToolBarImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.u_ToolBarImageList.Images.SetKeyName(0, "");
			this.u_ToolBarImageList.Images.SetKeyName(1, "");
			this.u_ToolBarImageList.Images.SetKeyName(2, "");
			this.u_ToolBarImageList.Images.SetKeyName(3, "");
			this.u_ToolBarImageList.Images.SetKeyName(4, "");
			this.u_ToolBarImageList.Images.SetKeyName(5, "");
			this.u_ToolBarImageList.Images.SetKeyName(6, "");
			this.u_ToolBarImageList.Images.SetKeyName(7, "");
			this.u_ToolBarImageList.Images.SetKeyName(8, "");
			this.u_ToolBarImageList.Images.SetKeyName(9, "");
			this.u_ToolBarImageList.Images.SetKeyName(10, "");
			this.u_ToolBarImageList.Images.SetKeyName(11, "");
			this.u_ToolBarImageList.Images.SetKeyName(12, "");
			// 
			// m_PrintDialog
			// 
			this.m_PrintDialog.Document = this.m_PrintDocument;

			this.m_PrintDocument.PrintPage += new PrintPageEventHandler( this.m_PrintDocument_PrintPage );

			// 
			// m_PrintPreviewDialog
			// 
            resources.ApplyResources(this.m_PrintPreviewDialog, "m_PrintPreviewDialog");
			this.m_PrintPreviewDialog.Document = this.m_PrintDocument;
			this.m_PrintPreviewDialog.Name = "m_PrintPreviewDialog";
			// 
			// m_PageSetupDialog
			// 
			this.m_PageSetupDialog.Document = this.m_PrintDocument;
			// 
			// u_ToolBarImageList16Colors
			// 
			this.u_ToolBarImageList16Colors.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_ToolBarImageList16Colors.ImageStream")));
			this.u_ToolBarImageList16Colors.TransparentColor = System.Drawing.Color.Transparent;
			this.u_ToolBarImageList16Colors.Images.SetKeyName(0, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(1, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(2, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(3, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(4, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(5, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(6, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(7, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(8, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(9, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(10, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(11, "");
			this.u_ToolBarImageList16Colors.Images.SetKeyName(12, "");
			// 
			// u_TimeZone
			// 
			this.u_TimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.u_TimeZone, "u_TimeZone");
			this.u_TimeZone.Name = "u_TimeZone";
			this.u_TimeZone.SelectedIndexChanged += new System.EventHandler(this.InternTimeZoneChanged);
			// 
			// u_ServerComboBox
			// 
            resources.ApplyResources(this.u_ServerComboBox, "u_ServerComboBox");
			this.u_ServerComboBox.Name = "u_ServerComboBox";
			this.u_ServerComboBox.SelectedIndexChanged += new System.EventHandler(this.u_ServerComboBox_SelectedIndexChanged);
			// 
			// tLabel1
			// 
			this.tLabel1.AccessibleName = null;
			this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel1, "tLabel1");
			this.tLabel1.Name = "tLabel1";
			this.tLabel1.TruncatedToolTipText = null;
			this.tLabel1.UnTruncatedToolTipText = null;
			// 
			// u_InstancesComboBoxLabel
			// 
			this.u_InstancesComboBoxLabel.AccessibleName = null;
            resources.ApplyResources(this.u_InstancesComboBoxLabel, "u_InstancesComboBoxLabel");
			this.u_InstancesComboBoxLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_InstancesComboBoxLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_InstancesComboBoxLabel.Name = "u_InstancesComboBoxLabel";
			this.u_InstancesComboBoxLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.u_InstancesComboBoxLabel.TruncatedToolTipText = null;
			this.u_InstancesComboBoxLabel.UnTruncatedToolTipText = null;
			// 
			// u_InstanceComboBox
			// 
            resources.ApplyResources(this.u_InstanceComboBox, "u_InstanceComboBox");
			this.u_InstanceComboBox.Name = "u_InstanceComboBox";
			this.u_InstanceComboBox.SelectedIndexChanged += new System.EventHandler(this.u_InstanceComboBox_SelectedIndexChanged);
			// 
			// u_ServerInstancePanel
			// 
            resources.ApplyResources(this.u_ServerInstancePanel, "u_ServerInstancePanel");
			this.u_ServerInstancePanel.Controls.Add(this.u_DividerPanel);
			this.u_ServerInstancePanel.Controls.Add(this.u_ServerComboBox);
			this.u_ServerInstancePanel.Controls.Add(this.tLabel1);
			this.u_ServerInstancePanel.Controls.Add(this.u_InstancesComboBoxLabel);
			this.u_ServerInstancePanel.Controls.Add(this.u_InstanceComboBox);
			this.u_ServerInstancePanel.Name = "u_ServerInstancePanel";
			// 
			// u_DividerPanel
			// 
            resources.ApplyResources(this.u_DividerPanel, "u_DividerPanel");
			this.u_DividerPanel.Name = "u_DividerPanel";
			this.u_DividerPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.u_DividerPanel_Paint);
			// 
			// u_ThresholdsPanel
			// 
            resources.ApplyResources(this.u_ThresholdsPanel, "u_ThresholdsPanel");
			this.u_ThresholdsPanel.Controls.Add(this.u_RedThresholdUpDown);
			this.u_ThresholdsPanel.Controls.Add(this.u_YellowThresholdUpDown);
			this.u_ThresholdsPanel.Controls.Add(this.tLabel3);
			this.u_ThresholdsPanel.Controls.Add(this.u_RedDateTimePicker);
			this.u_ThresholdsPanel.Controls.Add(this.u_YellowDateTimePicker);
			this.u_ThresholdsPanel.Controls.Add(this.u_UpdateThresholdsButton);
			this.u_ThresholdsPanel.Controls.Add(this.tLabel5);
			this.u_ThresholdsPanel.Controls.Add(this.tLabel4);
			this.u_ThresholdsPanel.Controls.Add(this.tLabel6);
			this.u_ThresholdsPanel.Name = "u_ThresholdsPanel";
			// 
			// u_RedThresholdUpDown
			// 
            resources.ApplyResources(this.u_RedThresholdUpDown, "u_RedThresholdUpDown");
			this.u_RedThresholdUpDown.Maximum = new decimal(new int[] {
																		  -1,
																		  -1,
																		  -1,
																		  0});
			this.u_RedThresholdUpDown.Minimum = new decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  65536});
			this.u_RedThresholdUpDown.Name = "u_RedThresholdUpDown";
			this.u_RedThresholdUpDown.Value = new decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.u_RedThresholdUpDown.ValueChanged += new System.EventHandler(this.ThresholdUpDown_ValueChanged);
			this.u_RedThresholdUpDown.KeyPress += new KeyPressEventHandler(this.u_RedThresholdUpDown_KeyPress);
			// 
			// u_YellowThresholdUpDown
			// 
            resources.ApplyResources(this.u_YellowThresholdUpDown, "u_YellowThresholdUpDown");
			this.u_YellowThresholdUpDown.Maximum = new decimal(new int[] {
																			 -1,
																			 -1,
																			 -1,
																			 0});
			this.u_YellowThresholdUpDown.Minimum = new decimal(new int[] {
																			 0,
																			 0,
																			 0,
																			 65536});
			this.u_YellowThresholdUpDown.Name = "u_YellowThresholdUpDown";
			this.u_YellowThresholdUpDown.Value = new decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.u_YellowThresholdUpDown.ValueChanged += new System.EventHandler(this.ThresholdUpDown_ValueChanged);
			this.u_YellowThresholdUpDown.KeyPress += new KeyPressEventHandler(this.u_YellowThresholdUpDown_KeyPress);
			// 
			// tLabel3
			// 
			this.tLabel3.AccessibleName = null;
			this.tLabel3.BackColor = System.Drawing.SystemColors.Control;
			this.tLabel3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel3, "tLabel3");
			this.tLabel3.Name = "tLabel3";
			this.tLabel3.TruncatedToolTipText = null;
			this.tLabel3.UnTruncatedToolTipText = null;
			// 
			// u_RedDateTimePicker
			// 
            resources.ApplyResources(this.u_RedDateTimePicker, "u_RedDateTimePicker");
			this.u_RedDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.u_RedDateTimePicker.Name = "u_RedDateTimePicker";
			this.u_RedDateTimePicker.ShowUpDown = true;
			// 
			// u_YellowDateTimePicker
			// 
            resources.ApplyResources(this.u_YellowDateTimePicker, "u_YellowDateTimePicker");
			this.u_YellowDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.u_YellowDateTimePicker.Name = "u_YellowDateTimePicker";
			this.u_YellowDateTimePicker.ShowUpDown = true;
			// 
			// u_UpdateThresholdsButton
			// 
            resources.ApplyResources(this.u_UpdateThresholdsButton, "u_UpdateThresholdsButton");
			this.u_UpdateThresholdsButton.Name = "u_UpdateThresholdsButton";
			this.u_UpdateThresholdsButton.Click += new System.EventHandler(this.u_UpdateThresholdsButton_Click);
			// 
			// tLabel5
			// 
			this.tLabel5.AccessibleName = null;
			this.tLabel5.BackColor = System.Drawing.SystemColors.Control;
			this.tLabel5.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel5, "tLabel5");
			this.tLabel5.Name = "tLabel5";
			this.tLabel5.TruncatedToolTipText = null;
			this.tLabel5.UnTruncatedToolTipText = null;
			// 
			// tLabel4
			// 
			this.tLabel4.AccessibleName = null;
			this.tLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.tLabel4.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel4, "tLabel4");
			this.tLabel4.Name = "tLabel4";
			this.tLabel4.TruncatedToolTipText = null;
			this.tLabel4.UnTruncatedToolTipText = null;
			// 
			// tLabel6
			// 
			this.tLabel6.AccessibleName = null;
			this.tLabel6.BackColor = System.Drawing.SystemColors.Control;
			this.tLabel6.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel6, "tLabel6");
			this.tLabel6.Name = "tLabel6";
			this.tLabel6.TruncatedToolTipText = null;
			this.tLabel6.UnTruncatedToolTipText = null;
			// 
			// u_LoadingChartControl
			// 
            resources.ApplyResources(this.u_LoadingChartControl, "u_LoadingChartControl");
			this.u_LoadingChartControl.BackColor = System.Drawing.SystemColors.Window;
			this.u_LoadingChartControl.Border = System.Windows.Forms.Border3DStyle.Sunken;
			this.u_LoadingChartControl.ForeColor = System.Drawing.SystemColors.WindowText;
			this.u_LoadingChartControl.Name = "u_LoadingChartControl";
			this.u_LoadingChartControl.TabStop = false;
			// 
			// u_Chart
			// 
			this.u_Chart.AllowEdit = false;
            resources.ApplyResources(this.u_Chart, "u_Chart");
			this.u_Chart.AxisX.LabelsFormat.CustomFormat = "R";
			this.u_Chart.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.DateTime;
			this.u_Chart.AxisX.Notify = true;
			this.u_Chart.AxisX.Position = SysaVo.ChartFX.AxisPosition.Bottom;
			this.u_Chart.AxisX.TextColor = System.Drawing.SystemColors.ControlText;
			this.u_Chart.AxisY.TextColor = System.Drawing.SystemColors.ControlText;
			this.u_Chart.AxisY2.TextColor = System.Drawing.SystemColors.ControlText;
			this.u_Chart.BackColor = System.Drawing.SystemColors.Control;
			this.u_Chart.Border = false;
			this.u_Chart.BorderObject = new SysaVo.ChartFX.DefaultBorder( SysaVo.ChartFX.BorderType.BlackLine3D, System.Drawing.SystemColors.ControlLight );
			this.u_Chart.BottomGap = 60;
			this.u_Chart.CausesValidation = false;
			this.u_Chart.ChartZoomMode = Chart.ZoomMode.DragZoomIn;
			this.u_Chart.ContextMenus = false;
			this.u_Chart.Gallery = SysaVo.ChartFX.Gallery.Lines;
            this.u_Chart.Name = "u_Chart";
			this.u_Chart.RightGap = 40;
			seriesAttributes1.MarkerShape = SysaVo.ChartFX.MarkerShape.None;
			seriesAttributes1.MarkerSize = ((System.Int16)(3));
			seriesAttributes2.Gallery = SysaVo.ChartFX.Gallery.Scatter;
			seriesAttributes2.MarkerShape = SysaVo.ChartFX.MarkerShape.Circle;
			seriesAttributes2.MarkerSize = ((System.Int16)(2));
			this.u_Chart.Series.AddRange(new SysaVo.ChartFX.SeriesAttributes[] {
																					   seriesAttributes1,
																					   seriesAttributes2});
			this.u_Chart.ShowTips = false;
			this.u_Chart.SmoothFlags = SysaVo.ChartFX.SmoothFlags.None;
			this.u_Chart.TabStop = false;
			titleDockable1.Font = new System.Drawing.Font("Arial", 8F);
			titleDockable1.LineGap = 15;
			this.u_Chart.Titles.AddRange(new SysaVo.ChartFX.TitleDockable[] {
																					titleDockable1});
			this.u_Chart.GetAxisLabel += new SysaVo.ChartFX.AxisLabelEventHandler(this.u_Chart_GetAxisLabel);
			this.u_Chart.MouseMove += new SysaVo.ChartFX.MouseEventHandlerX(this.StatusUpdaterMouseMove);
			// 
			// ChartContainer
			// 
			this.Controls.Add(this.u_LoadingChartControl);
			this.Controls.Add(this.u_ThresholdsPanel);
			this.Controls.Add(this.u_Chart);
			this.Controls.Add(this.u_TimeZone);
			this.Controls.Add(this.u_ToolBar);
			this.Controls.Add(this.u_ServerInstancePanel);
			this.Name = "ChartContainer";
            resources.ApplyResources(this, "$this");
			this.u_ServerInstancePanel.ResumeLayout(false);
			this.u_ThresholdsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.u_RedThresholdUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_YellowThresholdUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Public interface

		/// <summary>
		/// <para>Sets the containter into the 'shown graph' state by having the graph visible, the 
		/// 'graph not available' hidden and enabling all the tool bar items which need to be available 
		/// for a succesful graph
		/// </para>
		/// </summary>
		public void ShowChart()
		{
			// The loading control is hidden before the chart is shown, so only one of the two is
			// visible.
			u_LoadingChartControl.Visible = false;
			u_Chart.Visible = true;
			EnableToolBar( true );

			// Flips the zoom-in button and applies the result. From an unpushed state the chart
			// starts in drag-zoom-in mode, but a second ShowChart call flips it off again.
			ToggleZoomInState();
		}

		/// <summary>
		/// Sets to graph into the 'loading' state by displaying the supplied <c>message</c>.
		/// </summary>
		/// <param name="message">Text of the message to show.</param>
		public void ShowLoading( string message )
		{
			// Disabling the toolbar first also disables the snapshot button and zone selector
			// through EnableSnapshotState(false).
			EnableToolBar( false );
			u_LoadingChartControl.Message = message;
			u_LoadingChartControl.ActivityBarVisible = true;
			u_LoadingChartControl.Visible = true;
			u_Chart.Visible = false;
		}

		/// <summary>
		/// Sets to graph into the 'unavailable' state by displaying the supplied <c>message</c>
		/// </summary>
		/// <param name="message">Text of the message to show.</param>
		public void ShowUnavailable( string message )
		{
			EnableToolBar( false );
			u_LoadingChartControl.Message = message;
			u_LoadingChartControl.ActivityBarVisible = false;
			u_LoadingChartControl.Visible = true;
			u_Chart.Visible = false;
			// When the server panel is shown, it is re-enabled so the user can pick another server
			// even though this one has no data.
			if( u_ServerInstancePanel.Visible )
			{
				ServerPanelEnabled = true;
			}
		}

		/// <summary><para>Exports the chart data to the specified file</para></summary>
		internal void ExportChartData( string fileName )
		{
			// The chart library writes tab-separated text to the file. The method then reads it
			// back, rebuilds every data row as local time, value, yellow and red joined by the
			// culture's list separator, and overwrites the same file with a title line, a header
			// line and those rows.
			Cursor oldCursor = Cursor.Current;
			// The culture's list separator, for example "," in en-US or ";" in many European
			// cultures, so spreadsheets split the columns.
			string listSeparator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				u_Chart.Export( FileFormat.Text, fileName );

				StreamReader oldFile = new StreamReader( fileName );
				StringBuilder newFileContents = new StringBuilder();

				string line;
				string timeOffset = null;
				// Lines with fewer than two tab-separated tokens are dropped, so only value rows
				// survive into the rewritten file.
				while( ( line = oldFile.ReadLine() ) != null )
				{
					string[] tokens = line.Split( '\t' );
					if( tokens != null && tokens.Length >= 2 )
					{
						// Parse the string as gods intended it to be (in its invariant 
						// cultural wisdom).
						string dateString = tokens[0];
						DateTime utcDate;
						// Under ja-JP the exported date text is parsed with en-US culture and
						// NoCurrentDateDefault; every other culture parses with the current
						// culture. Both paths then convert the parsed time to UTC.
						if (System.Globalization.CultureInfo.CurrentCulture.Name.Equals("ja-JP"))
						{
							IFormatProvider provider = new System.Globalization.CultureInfo("en-US", true);
							DateTime jaDate = DateTime.Parse(dateString, provider, System.Globalization.DateTimeStyles.NoCurrentDateDefault);
							utcDate = jaDate.ToUniversalTime();
						}
						else
						{
							utcDate = DateTime.Parse(dateString).ToUniversalTime();
						}

						// Convert it to the date as the user sees it (as opposed 
						// to the date as it appears in the graph, which is actually 
						// the date in the local remote server time zone) .
						DateTime localDate = m_SelectedTimeZone.GetLocalTimeFromGMT( utcDate );

						StringBuilder builder = new StringBuilder();
						// The offset is computed once, from the first row, and used only in the
						// time column header. Five and a half hours ahead with ":" as separator
						// gives "+05:30". If no data row exists, the header is built with a null
						// offset.
						if( timeOffset == null )
						{
							// Hackish but works.
							string timeSeparator = DateTimeFormatInfo.CurrentInfo.TimeSeparator;
							TimeSpan offSet = new TimeSpan( localDate.Ticks - utcDate.Ticks );
							timeOffset = String.Format("{0}{1:D2}{3}{2:D2}", offSet>=TimeSpan.Zero?"+":"", offSet.Hours, offSet.Minutes, timeSeparator);
						}
						builder.Append( localDate.ToString() );
						builder.Append( listSeparator );
						builder.Append( tokens[1] );
						builder.Append( listSeparator );
						// Both thresholds are repeated on every row from the constant lines: index
						// 0 is yellow, index 1 is red.
						builder.Append( u_Chart.ConstantLines[0].Value );
						builder.Append( listSeparator );
						builder.Append( u_Chart.ConstantLines[1].Value );
						builder.Append( "\n" );
						newFileContents.Append( builder.ToString() );
					}
				}
				string timeColumn = LocalisedString.Load("$TimeColumn", timeOffset);
				string metricColumn = LocalisedString.Load("$MetricValue");
				string yellowColumn = LocalisedString.Load("$YellowThreshold");
				string redColumn = LocalisedString.Load("$RedThreshold");

				string columns = timeColumn + listSeparator + metricColumn + listSeparator + yellowColumn + listSeparator + redColumn;

				string title = u_Chart.Titles[0].Text;

				// The reader is closed before the writer opens the same path, because the file is
				// overwritten in place.
				oldFile.Close();
				StreamWriter newFile = new StreamWriter( fileName );
				newFile.WriteLine(title);
				newFile.WriteLine(columns);
				newFile.Write( newFileContents.ToString() );
				newFile.Flush();
				newFile.Close();
			}
			catch( IOException except )
			{
				String caption = LocalisedString.Load("$UnableToWriteToFileCaption");
				GalretiaMessageBox.Show( except.Message, caption, GalretiaButton.OK, MessageBoxIcon.Error );
			}
			catch(UnauthorizedAccessException except)
			{
				String caption = LocalisedString.Load("$UnableToWriteToFileCaption");
				GalretiaMessageBox.Show(except.Message, caption, GalretiaButton.OK, MessageBoxIcon.Error);
			}
			catch( Exception )
			{
				String caption = LocalisedString.Load("$ErrorCaption");
				String message = LocalisedString.Load( "$UnableToWriteToFileMessage", fileName );
				GalretiaMessageBox.Show( message, caption, GalretiaButton.OK, MessageBoxIcon.Error );
			}
			finally
			{
				Cursor.Current = oldCursor;
			}
		}

		/// <summary>
		/// Loads the <c>xAxis</c> array into the X axis on the graph, and the <c>yAxis</c> array into the 
		/// Y axis on the graph, assuming they're of the same size.
		/// </summary>
		/// <param name="xAxis">Array of values of type <see cref="System.DateTime"/></param>
		/// <param name="yAxis">Array of values of type double.</param>
		/// <param name="settings">General calculation value.</param>
		public void LoadChartData(Array xAxis, Array yAxis, double yellow, double red, uint settings)
		{
			// Bit 0 of settings sets m_Incremental here, but SetMarkerPointColor and
			// AdjustYAxisForThresholds recompute it as red >= yellow, so the value left afterwards
			// comes from the thresholds.
			m_Incremental = ((settings & 1) != 0);
			u_Chart.ConstantLines[0].Value = yellow;
			u_Chart.ConstantLines[0].Color = ObrotroColors.ConvertToStandardColor( Color.Gold );
			u_Chart.ConstantLines[1].Value = red;
			u_Chart.ConstantLines[1].Color = ObrotroColors.ConvertToStandardColor( Color.Red );
			u_Chart.Series[0].Color = ObrotroColors.ConvertToStandardColor( Color.Blue );

			// Opens the value and X-value buffers for two series of xAxis.Length points each; both
			// series receive identical data.
			u_Chart.OpenData( COD.Values, 2, xAxis.Length );
			u_Chart.OpenData( COD.XValues, 2, xAxis.Length );

			IEnumerator xValues = xAxis.GetEnumerator();
			IEnumerator yValues = yAxis.GetEnumerator();
			int index = 0;

			ChartDataObj u_ChartValue = u_Chart.Value;
			ChartDataObj u_ChartXValue = u_Chart.XValue;
			// Stops at the end of the shorter array. X items must be strings whose first 14
			// characters hold year through second.
			while (xValues.MoveNext() && yValues.MoveNext())
			{
				double dateTime = ConvertDMTFDate( (string)xValues.Current ).ToOADate();
				double data		= (double)yValues.Current;

				u_ChartXValue[0, index] = dateTime;
				u_ChartValue[0, index] = data;
				u_ChartXValue[1, index] = dateTime;
				u_ChartValue[1, index] = data;

				// Colours the series-1 marker at this index by the band the value falls in.
				SetMarkerPointColor(index, data, red, yellow);
				index++;
			}
			u_Chart.CloseData( COD.XValues );
			u_Chart.CloseData( COD.Values );
			// Headroom is applied first, then the minimum is pinned to 0 and the maximum raised to
			// at least 0.1, so an all-zero series still has a visible range.
			AdjustYAxisForThresholds( yellow, red );
			u_Chart.AxisY.Min = 0.0;
            if (u_Chart.AxisY.Max < 0.1)
            {
                u_Chart.AxisY.Max = 0.1;
            }
			// Extends the X maximum 10% of the data span past the last point; a span from 100.0 to
			// 101.0 (one day) gives a maximum of 101.1. This reads the last and first points, so
			// at least one point is needed.
			double endMarker = u_Chart.XValue[ 0, u_Chart.NValues - 1 ];
			double startMarker = u_Chart.XValue[ 0, 0 ];
			double range = endMarker - startMarker;
			u_Chart.AxisX.Max = endMarker + ( ( ( range ) / 100 ) * 10.0 );
			// The print job is named after the parent form's caption, so the control must already
			// be on a form.
			m_PrintDocument.DocumentName = ParentForm.Text;
            u_Chart.SetMinMaxValues();
			AdjustRightLeftScrollState();
		}

        /// <summary>
        /// Same flow as the array overload, but for metric objects whose UtcTime is used directly.
        /// The direction comes from red &gt;= yellow rather than from a settings flag.
        /// </summary>
        public void LoadChartData(MetricValueCollection dataSet, double yellow, double red)
        {
            m_Incremental = red >= yellow;
            u_Chart.ConstantLines[0].Value = yellow;
            u_Chart.ConstantLines[0].Color = ObrotroColors.ConvertToStandardColor(Color.Gold);
            u_Chart.ConstantLines[1].Value = red;
            u_Chart.ConstantLines[1].Color = ObrotroColors.ConvertToStandardColor(Color.Red);
            u_Chart.Series[0].Color = ObrotroColors.ConvertToStandardColor(Color.Blue);

            u_Chart.OpenData(COD.Values, 2, dataSet.Count);
            u_Chart.OpenData(COD.XValues, 2, dataSet.Count);

            int index = 0;

            ChartDataObj u_ChartValue = u_Chart.Value;
            ChartDataObj u_ChartXValue = u_Chart.XValue;
            foreach (MetricValue metricValue in dataSet)
            {
                // UTC time converted to an OLE Automation date, the same X unit the axis labels
                // and scroll logic expect.
                double dateTime = metricValue.UtcTime.ToOADate();

                u_ChartXValue[0, index] = dateTime;
                u_ChartValue[0, index] = metricValue.Value;
                u_ChartXValue[1, index] = dateTime;
                u_ChartValue[1, index] = metricValue.Value;

                SetMarkerPointColor(index, metricValue.Value, red, yellow);
                index++;
            }
            u_Chart.CloseData(COD.XValues);
            u_Chart.CloseData(COD.Values);
            AdjustYAxisForThresholds(yellow, red);
            u_Chart.AxisY.Min = 0.0;
            if (u_Chart.AxisY.Max < 0.1)
            {
                u_Chart.AxisY.Max = 0.1;
            }
            // Pads the X maximum by 10% of the data span, as in the array overload.
            double endMarker = u_Chart.XValue[0, u_Chart.NValues - 1];
            double startMarker = u_Chart.XValue[0, 0];
            double range = endMarker - startMarker;
            u_Chart.AxisX.Max = endMarker + ((range / 100) * 10.0);
            m_PrintDocument.DocumentName = ParentForm.Text;
            u_Chart.SetMinMaxValues();
            AdjustRightLeftScrollState();
        }

        /// <summary>
        /// Loads the specified point into the graph if it is a time after any data 
        /// already in the graph. If the graph is auto scrolling then it is scrolled 
        /// so that the newly added point is at the far right.
        /// </summary>
        public void LoadChartPoint(DateTime date, double data)
        {
            // A point is appended only when the chart is empty or the point is strictly later than
            // the last X value; earlier or equal times are ignored.
            double doubleDate = date.ToOADate();
            if ((u_Chart.NValues == 0) || (doubleDate > u_Chart.XValue[0, u_Chart.NValues - 1]))
            {
                // The current view is saved before the append and written back when auto-scroll is
                // off, so the user's view does not move.
                double xMax = u_Chart.AxisX.Max;
                double xMin = u_Chart.AxisX.Min;
                // Append mode opens a one-point buffer, so index 0 below refers to the new point
                // in both series.
                u_Chart.OpenData(COD.Values + COD.Append, 2, 1);
                u_Chart.Value[0, 0] = data;
                u_Chart.XValue[0, 0] = doubleDate;
                u_Chart.Value[1, 0] = data;
                u_Chart.XValue[1, 0] = doubleDate;
                // The new point sits at NValues - 1 and is coloured against the current constant
                // lines, red at index 1 and yellow at index 0.
                SetMarkerPointColor(u_Chart.NValues - 1, data, u_Chart.ConstantLines[1].Value, u_Chart.ConstantLines[0].Value);

                u_Chart.CloseData(COD.Values + COD.Sections);

                // Auto-scroll slides the window right, keeping its width, so the new point sits
                // 10% of the range from the right edge. View 10..20 with a point at 21 gives
                // 12..22. The window never moves left.
                if (u_AutoScrollButton.Pushed)
                {
                    double range = xMax - xMin;
                    double newMax = doubleDate + ((range / 100) * 10.0);
                    if (newMax > u_Chart.AxisX.Max)
                    {
                        u_Chart.AxisX.Max = newMax;
                        u_Chart.AxisX.Min = newMax - range;
                    }
                }
                else
                {
                    u_Chart.AxisX.Max = xMax;
                    u_Chart.AxisX.Min = xMin;
                }
                // When following new data or fully zoomed out, the Y axis grows to include an
                // outlier plus 10%. A view of 0..100 with a value of 150 gets a maximum of 150 +
                // 15 = 165.
                if (u_AutoScrollButton.Pushed || u_Chart.IsFullSize())
                {
                    if (data < u_Chart.AxisY.Min)
                    {
                        u_Chart.AxisY.Min = data - ((u_Chart.AxisY.Max - data) / 100) * 10.0;
                    }
                    else if (data > u_Chart.AxisY.Max)
                    {
                        u_Chart.AxisY.Max = data + ((data - u_Chart.AxisY.Min) / 100) * 10.0;
                    }
                }

                u_Chart.UpdateMinMaxValues();
                AdjustRightLeftScrollState();
            }
        }

		/// <summary><para>Converts the DateTime value returned from a WMI query to a DateTime type</para></summary>
		private DateTime ConvertDMTFDate( string dmtfDate )
		{
			// Reads fixed positions from a WMI DMTF string: yyyyMMddHHmmss in the first 14
			// characters. Anything after them is ignored. A shorter or non-numeric string makes
			// Substring or ToInt32 throw.
			return new DateTime( Convert.ToInt32( dmtfDate.Substring( 0, 4 ) ), //Year
				Convert.ToInt32( dmtfDate.Substring( 4, 2 ) ),					//Month
				Convert.ToInt32( dmtfDate.Substring( 6, 2 ) ),					//Day
				Convert.ToInt32( dmtfDate.Substring( 8, 2 ) ),					//Hour
				Convert.ToInt32( dmtfDate.Substring( 10, 2 ) ),					//Minute
				Convert.ToInt32( dmtfDate.Substring( 12, 2 ) ) );				//Second
		}

		#endregion

		#region Private methods

		private void u_ToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// The clicked button's index is cast to ToolBarButtons, so this relies on the enum
			// matching the AddRange order. The button's pushed state is reported after the action
			// has run.
			ToolBarButtons button = (ToolBarButtons)u_ToolBar.Buttons.IndexOf( e.Button );
			HandleAction( button );
			OnToolBarButtonStateChanged(button, e.Button.Pushed);
		}

		/// <summary>
		/// Entry point for both the toolbar and external callers such as menus. Separator values
		/// and unknown values fall through and do nothing.
		/// </summary>
		internal void HandleAction( ToolBarButtons button )
		{
			switch( button )
			{
				case ToolBarButtons.Copy: Copy(); break;
				case ToolBarButtons.ZoomIn: ZoomIn(); break;
				case ToolBarButtons.ZoomOut: ZoomOut(); break;
				case ToolBarButtons.RestoreScale: RestoreScale(); break;
				case ToolBarButtons.Snapshot: Snapshot(); break;
				case ToolBarButtons.ShowPointsAndLines: ShowPointsAndLinesToggle(); break;
				case ToolBarButtons.ShowPoints: ShowPointsToggle(); break;
				case ToolBarButtons.ShowLines: ShowLinesToggle(); break;
				case ToolBarButtons.ShowGrid: ShowGrid(); break;
				case ToolBarButtons.PrintPreview: PrintPreviewClick(); break;
				case ToolBarButtons.PageSetUp: PageSetupClick(); break;
				case ToolBarButtons.Print: PrintClick(); break;
				case ToolBarButtons.AutoScroll: AutoScrollButtonClick(); break;
				case ToolBarButtons.LeftScroll: ScrollLeft(); break;
				case ToolBarButtons.RightScroll: ScrollRight(); break;
			}
		}

		private void ResetGraphMode()
		{
			// Turns zooming off only when neither zoom button is pushed, so releasing one mode
			// does not cancel the other.
			if ( !u_ZoomInToolBarButton.Pushed
				&& !u_ZoomOutToolBarButton.Pushed)
			{
				u_Chart.ChartZoomMode = Chart.ZoomMode.NoZoom;
			}
		}
		/// <summary>
		/// Broadcasts both zoom button states so external menu items stay in step with the toolbar.
		/// </summary>
		private void ResetZoomMenus()
		{
			OnToolBarButtonStateChanged(ToolBarButtons.ZoomIn, u_ZoomInToolBarButton.Pushed);
			OnToolBarButtonStateChanged(ToolBarButtons.ZoomOut, u_ZoomOutToolBarButton.Pushed);

		}

		/// <summary>
		/// Used by external callers: flips the button itself, then runs the same logic a toolbar
		/// click runs.
		/// </summary>
		public void ToggleZoomInState()
		{
			u_ZoomInToolBarButton.Pushed = !u_ZoomInToolBarButton.Pushed;
			ZoomIn();
		}
		private void ZoomIn()
		{
			// Zoom in is exclusive with zoom out, snapshot and auto-scroll. The snapshot mouse
			// handlers are removed; removing a delegate that was never added has no effect.
			if( u_ZoomInToolBarButton.Pushed )
			{
				u_AutoScrollButton.Pushed = false;
				OnToolBarButtonStateChanged(ToolBarButtons.AutoScroll, false);
				//Apply cursor appropriate to the chart – OODT 2371
				u_Chart.SetChartAreaCursor(u_Chart.ZoomInCursor);
				u_ZoomOutToolBarButton.Pushed = false;
				u_SnapShotButton.Pushed = false;
				u_Chart.ChartZoomMode = Chart.ZoomMode.DragZoomIn;
				
				u_Chart.MouseUp -= new MouseEventHandlerX( this.CreateSnapshot ); 
				u_Chart.MouseMove -= new MouseEventHandlerX(this.CreateSnapshotMouseMove);
			}
			else
			{
				// Released: the default cursor comes back, and drag zoom is switched off unless
				// zoom out is still pushed.
				u_Chart.SetChartAreaCursor(null);
				u_Chart.RestoreCurrentCursor();
				ResetGraphMode();
			}
			AdjustRightLeftScrollState();
			ResetZoomMenus();
		}

		public void ToggleZoomOutState()
		{
			u_ZoomOutToolBarButton.Pushed = !u_ZoomOutToolBarButton.Pushed;
			ZoomOut();
		}
		private void ZoomOut()
		{
			// Mirrors ZoomIn but uses click-to-zoom-out mode and the zoom-out cursor.
			if( u_ZoomOutToolBarButton.Pushed )
			{
				u_AutoScrollButton.Pushed = false;
				OnToolBarButtonStateChanged(ToolBarButtons.AutoScroll, false);
				
				//Apply cursor appropriate to the chart.
				u_Chart.SetChartAreaCursor(u_Chart.ZoomOutCursor);
				u_ZoomInToolBarButton.Pushed = false;
				u_SnapShotButton.Pushed = false;
				u_Chart.ChartZoomMode = Chart.ZoomMode.ClickZoomOut;
				u_Chart.MouseUp -= new MouseEventHandlerX( this.CreateSnapshot );
				u_Chart.MouseMove -= new MouseEventHandlerX(this.CreateSnapshotMouseMove);
			}
			else
			{
				u_Chart.SetChartAreaCursor(null);
				u_Chart.RestoreCurrentCursor();
				ResetGraphMode();
			}
			AdjustRightLeftScrollState();
			ResetZoomMenus();
		}

		public void ToggleSnapshotState()
		{
			u_SnapShotButton.Pushed = !u_SnapShotButton.Pushed;
			Snapshot();
		}
		private void Snapshot()
		{
			// Entering snapshot mode records the active zoom button, turns zoom off so the cross
			// cursor stays, unpushes both zoom buttons and attaches the click and move handlers.
			if( u_SnapShotButton.Pushed )
			{
				// Set the pre-snapshot button, track the pre-snapshot button is ZoomIn Or ZoomOut button
				if (u_ZoomInToolBarButton.Pushed)
				{
					m_preSnashotButton = u_ZoomInToolBarButton;
				}
				else if (u_ZoomOutToolBarButton.Pushed)
				{
					m_preSnashotButton = u_ZoomOutToolBarButton;
				}

				// Disable the zoom in/zoom out feature so that the cursor stays a 
				// crosshair while a snapshot time is being selected.
				u_Chart.ChartZoomMode = Chart.ZoomMode.NoZoom;

				u_Chart.SetChartAreaCursor(Cursors.Cross);
				u_ZoomInToolBarButton.Pushed = false;
				u_ZoomOutToolBarButton.Pushed = false;
				u_Chart.MouseUp += new MouseEventHandlerX( this.CreateSnapshot ); 
				u_Chart.MouseMove += new MouseEventHandlerX(this.CreateSnapshotMouseMove);
			}
			else
			{
				// Leaving snapshot mode detaches the handlers and restores the cursor. The
				// recorded zoom button was unpushed on entry, so toggling it pushes it again and
				// reapplies that zoom mode.
				u_Chart.MouseUp -= new MouseEventHandlerX( this.CreateSnapshot );
				u_Chart.MouseMove -= new MouseEventHandlerX(this.CreateSnapshotMouseMove);
				u_Chart.SetChartAreaCursor(null);
				u_Chart.RestoreCurrentCursor();

				// Reset the zoom in/zoom out featrue.
				if (m_preSnashotButton == u_ZoomInToolBarButton)
				{
					ToggleZoomInState();
				}
				else if (m_preSnashotButton == u_ZoomOutToolBarButton)
				{
					ToggleZoomOutState();
				}
				// Cleared so a later snapshot starts without a remembered zoom mode.
				m_preSnashotButton = null;
			}
			ResetZoomMenus();
		}

		private void Copy()
		{
			// Exports the chart as a metafile with a wait cursor shown; the cursor is then set to
			// Default rather than to its previous value.
			Cursor.Current = Cursors.WaitCursor;
			u_Chart.Export( FileFormat.Metafile );
			Cursor.Current = Cursors.Default;
		}

		private void RestoreScale()
		{
			// Auto-scroll is turned off before cancelling the zoom, so the restored full view is
			// not immediately shifted by incoming points.
			u_AutoScrollButton.Pushed = false;
			OnToolBarButtonStateChanged(ToolBarButtons.AutoScroll, false);
			u_Chart.CancelZoom();
			AdjustRightLeftScrollState();
		}

		private void ShowPointsAndLinesToggle()
		{
			// The three display buttons act as radio buttons: clicking the one already pushed does
			// nothing, so one of them stays pushed. Both series visible means points and lines.
			if ( !u_ShowPointsLinesToolBarButton.Pushed )
			{
				// We're not already showing points and lines
				// mimicking radio button,  it can't be toggled twice
				u_ShowPointsLinesToolBarButton.Pushed = true;
				u_ShowPointsToolBarButton.Pushed = false;
				u_ShowLinesToolBarButton.Pushed = false;
				u_Chart.Series[ 0 ].Visible = true;
				u_Chart.Series[ 1 ].Visible = true;
			}
		}

		private void ShowPointsToggle()
		{
			// Points only: the line series 0 is hidden and the marker series 1 is shown.
			if ( !u_ShowPointsToolBarButton.Pushed )
			{
				// Wasn't showing points only
				u_ShowPointsLinesToolBarButton.Pushed = false;
				u_ShowPointsToolBarButton.Pushed = true;
				u_ShowLinesToolBarButton.Pushed = false;
				u_Chart.Series[ 0 ].Visible = false;
				u_Chart.Series[ 1 ].Visible = true;
			}
		}

		private void ShowLinesToggle()
		{
			// Lines only: series 0 is shown and the markers of series 1 are hidden.
			if ( !u_ShowLinesToolBarButton.Pushed )
			{
				// Wasn't showing lines only
				u_ShowPointsLinesToolBarButton.Pushed = false;
				u_ShowPointsToolBarButton.Pushed = false;
				u_ShowLinesToolBarButton.Pushed = true;
				u_Chart.Series[ 0 ].Visible = true;
				u_Chart.Series[ 1 ].Visible = false;
			}
		}

		private void ShowGrid()
		{
            // Toggles gridlines on both axes together, light grey when on. The button is then
            // synced to the X-axis state, which matters when the call came through HandleAction
            // rather than a click.
            u_Chart.AxisX.Gridlines = !u_Chart.AxisX.Gridlines;
			u_Chart.AxisY.Gridlines = !u_Chart.AxisY.Gridlines;
			if ( u_Chart.AxisX.Gridlines )
			{
                u_Chart.AxisX.Grid.Color = ObrotroColors.ConvertToStandardColor( Color.LightGray );
				u_Chart.AxisY.Grid.Color = u_Chart.AxisX.Grid.Color;
			}
			else
			{
				u_Chart.AxisX.Grid.Color = SystemColors.ControlText;
				u_Chart.AxisY.Grid.Color = SystemColors.ControlText;
			}

			if ( u_ShowGridToolBarButton.Pushed != u_Chart.AxisX.Gridlines )
			{
				u_ShowGridToolBarButton.Pushed = u_Chart.AxisX.Gridlines;
			}
			
		}

		public void ToggleAutoScrollState()
		{
			u_AutoScrollButton.Pushed = !u_AutoScrollButton.Pushed;
			AutoScrollButtonClick();
		}

		/// <summary>
		/// Auto-scroll is cancelled, then the view shifts left by a quarter of its width, stopping
		/// at the first point. View 40..60 with the first point at 30 becomes 35..55; with the
		/// first point at 38 it becomes 38..58.
		/// </summary>
		public void ScrollLeft()
		{
			if ( u_AutoScrollButton.Pushed )
			{
				u_AutoScrollButton.Pushed = false;
				OnToolBarButtonStateChanged(ToolBarButtons.AutoScroll, false);
			}
			double range = u_Chart.AxisX.Max - u_Chart.AxisX.Min;
			double distance = range / c_ScrollButtonDistance;
			double minimumValue = u_Chart.XValue[0, 0];
			if( u_Chart.AxisX.Min - distance < minimumValue )
			{
				u_Chart.AxisX.Min = minimumValue;
				u_Chart.AxisX.Max = minimumValue + range;
			}
			else
			{
				u_Chart.AxisX.Min -= distance;
				u_Chart.AxisX.Max -= distance;
			}
			u_Chart.UpdateMinMaxValues();
			AdjustRightLeftScrollState();
		}

		/// <summary>
		/// Same as ScrollLeft but to the right, clamped so the view ends at the last point. View
		/// 40..60 with the last point at 62 becomes 42..62.
		/// </summary>
		public void ScrollRight()
		{
			if ( u_AutoScrollButton.Pushed )
			{
				u_AutoScrollButton.Pushed = false;
				OnToolBarButtonStateChanged(ToolBarButtons.AutoScroll, false);
			}
			double range = u_Chart.AxisX.Max - u_Chart.AxisX.Min;
			double distance = range / c_ScrollButtonDistance;
			double maximumValue = u_Chart.XValue[0, u_Chart.NValues - 1];
			if( u_Chart.AxisX.Max + distance > maximumValue )
			{
				u_Chart.AxisX.Max = maximumValue;
				u_Chart.AxisX.Min = maximumValue - range;
			}
			else
			{
				u_Chart.AxisX.Min += distance;
				u_Chart.AxisX.Max += distance;
			}
			u_Chart.UpdateMinMaxValues();
			AdjustRightLeftScrollState();
		}

		/// <summary>
		/// Left scrolling is enabled while the view starts after the first point, right scrolling
		/// while it ends before the last point. LoadChartData pads the maximum past the last point,
		/// so right scrolling starts disabled.
		/// </summary>
		private void AdjustRightLeftScrollState()
		{
			bool enableLeftScroll = u_Chart.AxisX.Min > u_Chart.XValue[0, 0];
			u_ScrollLeftButton.Enabled = enableLeftScroll;
			OnToolBarButtonStateChanged(ToolBarButtons.LeftScroll, enableLeftScroll );
			bool enableRightScroll = u_Chart.AxisX.Max < u_Chart.XValue[0, u_Chart.NValues - 1 ];
			u_ScrollRightButton.Enabled = enableRightScroll;
			OnToolBarButtonStateChanged(ToolBarButtons.RightScroll, enableRightScroll );
		}


		/// <summary><para>Event handler to reposition scrolling buttons prefering availability 
		/// to detecting user actions over maximising window space when autoscroll is on</para></summary>
		private void u_Chart_GraphDispalyAreaChanged(object sender, EventArgs args)
		{
			// Any change of the displayed area refreshes the scroll buttons and turns auto-scroll
			// off, so a manual view change is not overridden by the next appended point.
			AdjustRightLeftScrollState();
			if ( u_AutoScrollButton.Pushed )
			{
				u_AutoScrollButton.Pushed = false;
				OnToolBarButtonStateChanged(ToolBarButtons.AutoScroll, false);
			}
		}

		/// <summary><para>Whether or not  all the charts tool bar buttons are enabled or not</para></summary>
		private void EnableToolBar( bool enable )
		{
			// Every button gets the same state, then EnableSnapshotState overrides the snapshot
			// button and the zone combo.
			u_ToolBar.Enabled = enable;
			foreach( ToolBarButton button in u_ToolBar.Buttons )
				button.Enabled = enable;

			EnableSnapshotState( enable );
		}

		private void EnableSnapshotState(bool enable)
		{

			// On enable, changes are made only when snapshots are available. Without a remote
			// zone, Local is forced and both controls are disabled; with one, both are enabled.
			// When snapshots are unavailable the controls keep what EnableToolBar set, and the
			// Framework setter hides them.
			if( enable == true )
			{
				if( m_SnapshotAvailable == true )
				{
					u_TimeZone.Enabled = true;
					if( m_RemoteTimeZone == null )
					{
						u_TimeZone.SelectedItem = TimeZoneItem.Local;
						u_TimeZone.Enabled = false;
						u_SnapShotButton.Enabled = false;
					}
					else
					{
						u_TimeZone.Enabled = true;
						u_SnapShotButton.Enabled = true;
					}
				}
			}
			else
			{
				u_TimeZone.Enabled = false;
				u_SnapShotButton.Enabled = false;				
			}
		}

		private void PrintPreviewClick()
		{
			// The preview opens only when at least one printer is installed; otherwise the user is
			// offered the add-printer wizard. Dialog errors are swallowed.
			if( PrinterSettings.InstalledPrinters.Count > 0 )
			{
				try
				{
					m_PrintPreviewDialog.ShowDialog( ParentForm );
				}
				catch (Exception)
				{}

			}
			else
			{
				DisplayNoPrintersInstalledDialog();
			}
		}
		
		private void PageSetupClick()
		{
			if( PrinterSettings.InstalledPrinters.Count > 0 )
			{
				try
				{
					m_PageSetupDialog.ShowDialog( ParentForm );
				}
				catch (Exception)
				{}
				
			}
			else
			{
				DisplayNoPrintersInstalledDialog();
			}
		}

		private void PrintClick()
		{
			try
			{
				// The document prints only when the dialog returns OK; any error from the dialog
				// or printing is swallowed.
				DialogResult result = m_PrintDialog.ShowDialog( ParentForm );
				if(result == DialogResult.OK)
				{
					m_PrintDocument.Print();
				}
			}
			catch (Exception)
			{}
		}

		private void DisplayNoPrintersInstalledDialog()
		{
            // Asks whether to add a printer. On Yes, the Windows Add Printer wizard is started
            // through rundll32 and shell32, and a failure to start it is ignored.
            DialogResult result =
                MessageBox.Show(ParentForm, LocalisedString.Load( "$NoPrintersInstalledMessage" ), ParentForm.Text,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question);
			if( result == DialogResult.Yes )
			{
				try
				{
					ProcessStartInfo command = new ProcessStartInfo("rundll32.exe", "shell32.dll,SHHelpShortcuts_RunDLL AddPrinter" );
					Process.Start( command );

				}
				catch (Exception)
				{}
			}
		}
		/// <summary>
		/// Renders a separate print chart at 85% of the margin bounds, exports it as a metafile to
		/// memory, loads that as a bitmap and draws it unscaled at the top-left margin. Margins of
		/// 650 x 900 give 552 x 765. Any failure leaves the page blank.
		/// </summary>
		private void m_PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			/* Summary: Print the u_Chart chart with white background.
			* We don't try to show all the children information in 
			* the print page, becasue:
			* 1) The purpose of the print is to give the administrator some 
			* bird's eyes view of the data.
			* 2) Simple and clear charecter of print document.
			*/

			SysaVo.ChartFX.Chart printChart = null;
			MemoryStream	printImageStream = null;
			Bitmap			printImage = null;
			Size printSize;
			Rectangle margin = e.MarginBounds;

			printSize = new Size((int)(margin.Width * 0.85), 
				                 (int)(e.MarginBounds.Height * 0.85));

			try
			{
				// Create a new chart for printing with the same zoom regions
				printChart = this.CreatePrintingChart(printSize);

				// Export the print chart in an in-memory stream

				printImageStream = new MemoryStream();
				printChart.Export(FileFormat.Metafile, printImageStream);
				printImage = new Bitmap(printImageStream);

				// draw the realtime image on the graph at the left bottom corner
				e.Graphics.DrawImageUnscaled(printImage, 
											e.MarginBounds.X, 
											e.MarginBounds.Y );
				


			}
			catch (Exception)
			{
			}
			finally
			{
				// The stream, bitmap and temporary chart are released in finally whether or not
				// drawing succeeded.
				if (printImageStream != null)
				{
					printImageStream.Close();
					printImageStream = null;
				}
				if(printImage != null)
				{
					printImage.Dispose();
					printImage = null;
				}
				if(printChart != null)
				{
					printChart.Dispose();
					printChart = null;
				}
			}
		}

		/// <summary>
		/// Builds an off-screen copy with a white background. It copies appearance, both series'
		/// data, the per-point marker colours of series 1 and the current visible window of both
		/// axes, so the printout matches what is on screen. The caller disposes it.
		/// </summary>
		private SysaVo.ChartFX.Chart CreatePrintingChart(Size size)
		{
			// Copy all the dynamic duplicated attributes
			SysaVo.ChartFX.Chart printChart = new SysaVo.ChartFX.Chart();
			printChart.AxisX.Grid.Color = this.u_Chart.AxisX.Grid.Color;
			printChart.AxisX.LabelAngle = this.u_Chart.AxisX.LabelAngle;
			printChart.AxisX.LabelsFormat.Format = this.u_Chart.AxisX.LabelsFormat.Format;
			printChart.AxisX.LabelsFormat.CustomFormat = this.u_Chart.AxisX.LabelsFormat.CustomFormat ;
			printChart.AxisX.Notify = this.u_Chart.AxisX.Notify;
			printChart.GetAxisLabel += new AxisLabelEventHandler(this.u_Chart_GetAxisLabel);

			printChart.AxisY.Grid.Color = this.u_Chart.AxisY.Grid.Color;

			printChart.BackColor = Color.White;
			printChart.BackgroundImage = null;
			printChart.Border = false;
			printChart.Font = this.u_Chart.Font;
			printChart.Gallery = this.u_Chart.Gallery;

			printChart.LineWidth = this.u_Chart.LineWidth;
			printChart.Location = new System.Drawing.Point(0, 0);
			printChart.Name = "print";
			printChart.RightGap = this.u_Chart.RightGap;
			printChart.Size = size;
			printChart.SmoothFlags = SmoothFlags.All;
			printChart.TabIndex = 0;

			printChart.ConstantLines[0].Value = this.u_Chart.ConstantLines[0].Value;
			printChart.ConstantLines[0].Color = this.u_Chart.ConstantLines[0].Color;
			printChart.ConstantLines[1].Value = this.u_Chart.ConstantLines[1].Value;
			printChart.ConstantLines[1].Color = this.u_Chart.ConstantLines[1].Color;

			printChart.Series[0].LineWidth = this.u_Chart.Series[0].LineWidth;
			printChart.Series[0].Color = this.u_Chart.Series[0].Color;
			printChart.Series[0].Gallery = this.u_Chart.Series[0].Gallery;
			printChart.Series[0].MarkerShape = this.u_Chart.Series[0].MarkerShape;

			printChart.Series[1].Gallery = this.u_Chart.Series[1].Gallery;
			printChart.Series[1].MarkerShape = this.u_Chart.Series[1].MarkerShape;
			printChart.Series[1].MarkerStep = this.u_Chart.Series[1].MarkerStep;
			printChart.Series[1].MarkerSize = this.u_Chart.Series[1].MarkerSize;

			// Copy value and XValue
			printChart.OpenData(COD.Values, this.u_Chart.NSeries, this.u_Chart.NValues);
			printChart.OpenData(COD.XValues, this.u_Chart.NSeries, this.u_Chart.NValues);
			int i;
			for(i=0; i<this.u_Chart.NValues; i++)
			{
				double xValue = this.u_Chart.XValue[0, i];
				double value = this.u_Chart.Value[0, i];
				printChart.XValue[0, i] = xValue;
				printChart.Value[0, i] = value;
				printChart.XValue[1, i] = xValue;
				printChart.Value[1, i] = value;

				// Copies each marker's attributes so the printed points keep their green, yellow
				// or red band colour.
				printChart.Point[1, i] = u_Chart.Point[1, i];
			}
			printChart.CloseData(COD.XValues);
			printChart.CloseData(COD.Values);
			printChart.Scrollable = false;

			// Reset the series
			// For some reason, the attributes in the 
			// Chart.Series collection does not work
			// So I need to make these extra settings
			double xMin, xMax;
			// The visible scroll window, not the full data range, becomes the print chart's axis
			// limits.
			this.u_Chart.AxisX.GetScrollView(out xMin, out xMax);

			double yMin, yMax;
			this.u_Chart.AxisY.GetScrollView(out yMin, out yMax);


			printChart.Series[0].Visible = this.u_Chart.Series[0].Visible;
			printChart.Series[1].Visible = this.u_Chart.Series[1].Visible;
			printChart.AxisX.Gridlines = this.u_Chart.AxisX.Gridlines;
			printChart.AxisY.Gridlines = this.u_Chart.AxisY.Gridlines;
			printChart.Titles[0].Text = this.u_Chart.Titles[0].Text;		
			printChart.AxisX.Title = this.u_Chart.AxisX.Title;

			printChart.AxisX.Max = xMax;
			printChart.AxisX.Min = xMin;
			printChart.AxisY.Max = yMax;
			printChart.AxisY.Min = yMin;
			printChart.AxisX.PixPerUnit = 0;
			printChart.AxisY.PixPerUnit = 0;

			return printChart;
		}

		/// <summary>
		/// Each label produced with the "R" pattern is parsed back as GMT, converted to the
		/// selected zone and rewritten as short date, long time and UTC offset through a localised
		/// format. Labels that do not parse become empty. The print chart uses this same handler.
		/// </summary>
		private void u_Chart_GetAxisLabel(object sender, AxisLabelEventArgs e)
		{
			try
			{
				DateTime gmtTime = DateTime.ParseExact( e.Label, e.Axis.LabelsFormat.CustomFormat, null );
				DateTime localTime = m_SelectedTimeZone.GetLocalTimeFromGMT( gmtTime );
				TimeSpan offSet = localTime - gmtTime;
				string timeOffset = "";
				String timeSeparator = DateTimeFormatInfo.CurrentInfo.TimeSeparator;
				// Offset text such as "+01:00": the sign, two-digit hours, the culture's time
				// separator, then two-digit minutes.
				timeOffset = String.Format("{0}{1:D2}{3}{2:D2}", offSet>=TimeSpan.Zero?"+":"", offSet.Hours, offSet.Minutes, timeSeparator);
				e.Label = LocalisedString.Load("$DateLabelFormat", 
						localTime.ToString( "d" ), 
						localTime.ToString( "T" ),
						timeOffset);				
			}

			catch(System.FormatException)
			{
				e.Label = "";
			}

		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TimeZoneInformation RemoteTimeZone
		{
			get{ return m_RemoteTimeZone; }
			// Snapshot state is re-evaluated at once only while the toolbar is enabled; otherwise
			// the next EnableToolBar(true) applies it.
			set{ m_RemoteTimeZone = value; if( u_ToolBar.Enabled == true ){ EnableSnapshotState( true ); } }
		}

		public event EventHandler TimeZoneChanged;

		protected virtual void OnTimeZoneChanged( EventArgs args )
		{
			// Listeners are told about the zone change, and ReportGeneratorEnabledChanged is
			// raised as well.
			if( TimeZoneChanged != null )
			{
				TimeZoneChanged( this, args );
			}
			OnReportGeneratorEnabledChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Zone used to turn GMT chart values into displayed times for labels, status text and
		/// export; it starts as the local zone.
		/// </summary>
		TimeZoneInformation m_SelectedTimeZone = TimeZoneInformation.LocalTimeZone;

		private void InternTimeZoneChanged( object sender, EventArgs e )
		{
			// Reference comparison against the shared Local item. Any other selection uses the
			// remote zone supplied through RemoteTimeZone.
			if( u_TimeZone.SelectedItem == TimeZoneItem.Local )
				m_SelectedTimeZone = TimeZoneInformation.LocalTimeZone;
			else
				m_SelectedTimeZone = m_RemoteTimeZone;
			OnTimeZoneChanged( EventArgs.Empty );
			// Set again after the change so the axis labels pass through u_Chart_GetAxisLabel with
			// the new zone.
			u_Chart.AxisX.Notify = true;
		}

		private void CreateSnapshot( object sender, MouseEventArgsX args )
		{
			// Handled is left false so the chart still processes the mouse-up itself.
			args.Handled = false;
			// Only a left click inside the plot area counts. The pixel is converted to a GMT time,
			// and snapshot mode ends only if SnapshotRequested returns true; a time after the data
			// keeps the mode active for another try.
			if(args.Button == MouseButtons.Left &&
				u_Chart.PointInsideChartArea(new Point(args.X, args.Y)))
			{
				DateTime selectedGMTDateTime = DateTime.FromOADate( u_Chart.AxisX.PixelToValue( args.X ) );
				if( this.SnapshotRequested( selectedGMTDateTime ) )
				{
					ToggleSnapshotState();
				}
			}
		}

		private void CreateSnapshotMouseMove(object sender, MouseEventArgsX args)
		{
			// While the left button is held, the cursor becomes No outside the plot area and is
			// restored on returning inside.
			if( u_Chart.LeftMouseButtonPressed() )
			{
				if( !u_Chart.PointInsideChartArea( new Point( args.X, args.Y ) ) )
				{
					u_Chart.SetCursor( Cursors.No );
				}
				else
				{
					if( u_Chart.Cursor == Cursors.No )
					{
						u_Chart.RestoreCurrentCursor();
					}
				}

			}
		}

		public bool ReportGeneratorVisible
		{
			get
			{
				return m_SnapshotAvailable;
			}
		}

		public bool ReportGeneratorEnabled
		{
			// Enabled once a remote time zone has been supplied.
			get { return (m_RemoteTimeZone != null); }
		}

		public event EventHandler ReportGeneratorEnabledChanged;

		protected virtual void OnReportGeneratorEnabledChanged(EventArgs args)
		{
			if( ReportGeneratorEnabledChanged != null )
			{
				ReportGeneratorEnabledChanged( this, args );
			}
		}
		public ICmiFramework Framework
		{
			set
			{
				// There is no getter. Assigning a framework decides whether snapshot reports are
				// possible and shows or hides the zone combo and snapshot button together.
				m_Framework = value;
				m_SnapshotAvailable = GeneratorFactory.IsLoaded( m_Framework );
				u_TimeZone.Visible = u_SnapShotButton.Visible = m_SnapshotAvailable;
			}
		}

		public DateTime MinDateTimeGMT
		{
			get
			{
				// Time of the first point of series 0; this reads the data buffer, so at least one
				// point must be loaded.
				return DateTime.FromOADate( u_Chart.XValue[ 0, 0 ] );
			}
		}

		public DateTime MaxDateTimeGMT
		{
			get
			{
				return DateTime.FromOADate( u_Chart.XValue[ 0, u_Chart.NValues - 1 ] );
			}
		}

		/// <summary><para>Generates and shows a snapshot report of the current server at the selected time</para></summary>
		private bool SnapshotRequested( DateTime selectedUTCTime )
		{
			// Only times after the last point are rejected, with an error box and a false result;
			// earlier times are not checked here.
			if( selectedUTCTime > MaxDateTimeGMT )
			{
				String errorMessage = LocalisedString.Load( "$SnapshotDateOutOfRange" );
				String errorCaption = LocalisedString.Load( "$ErrorCaption" );
				m_Framework.ShowErrorMessageBox( errorMessage, errorCaption, String.Empty );
				return false;
			}

			Cursor oldCursor = Cursor;
			Cursor = Cursors.WaitCursor;

			try
			{
				// Builds a single-server selection, sets the Server, ReportTime (GMT plus remote
				// zone) and RemoteTZ parameters, runs the job and shows the progress window in the
				// zone the user chose.
				IReportGenerator snapShot = GeneratorFactory.CreateInstance( m_Framework, "ServerSnapshot.ServerSnapshot" );

				ObjectSingleSelection selection = new ObjectSingleSelection();
				SelectedObject selectedServer = new SelectedObject();
				selectedServer.FullID = new System.Collections.Specialized.StringCollection();
				System.Collections.Specialized.StringCollection serverPath = m_CurrentServer.ConstructServerPath();
				StringBuilder sb = new StringBuilder();
				// Joins the server path with "/" and then drops the trailing slash, so a path A,
				// B, C becomes "A/B/C".
				foreach( string objectId in serverPath )
				{
					sb.Append( objectId + "/" );
				}

				string fullName = sb.ToString();
				selectedServer.FullName = fullName.Substring( 0, fullName.Length - 1 );
				selectedServer.Name = m_CurrentServer.Name;
				selectedServer.LocalisedName = m_CurrentServer.CboType.LocalisedName;
				selectedServer.TypeName = m_CurrentServer.CboType.Name;
				selection.FilteredSelection = selection.Selection = new SelectedObject[] { selectedServer };

				snapShot[ "Server" ] = selection;
				LocalisedDateTime reportTime = new LocalisedDateTime();
				reportTime.ValueGMT = selectedUTCTime;
				reportTime.TimeZone = RemoteTimeZone;
				snapShot[ "ReportTime" ] = reportTime;
				snapShot[ "RemoteTZ" ] = RemoteTimeZone;

				IJob job = snapShot.Run();

				SnapshotActivity result = new SnapshotActivity( job, m_CurrentServer.Name );
				if( TimeZoneCoordinates == TimeZone.Remote )
				{
					result.TimeZone = RemoteTimeZone;
				}
				else
				{
					result.TimeZone = TimeZoneInformation.LocalTimeZone;
				}
				result.DateTimeGMT = selectedUTCTime;

				result.Show();
			}
			catch(Exception e)
			{
				// Errors are only traced. The method still returns true, so snapshot mode ends
				// even when the report failed.
				DwTrace.WriteLine("Error generating snapshot report!");
                DwTrace.Exception(e);
			}
			finally
			{
				Cursor = oldCursor;
			}

			return true;
		}

		// All additional time zone positioning code needs to take place 
		// here, because it needs to happen *after* the tool bar button 
		// layout is complete.
		protected override void OnLayout( LayoutEventArgs levent )
		{
			// The toolbar has laid out its buttons by now, so the combo can be placed after the
			// last one.
			base.OnLayout( levent );
			PositionTimeZone();
		}

		private void AutoScrollButtonClick()
		{
			// On press, the view keeps its width and re-centres so the last point sits mid-window:
			// view 10..20 with the last point at 30 becomes 25..35. Releasing the button changes
			// nothing.
			if( u_AutoScrollButton.Pushed )
			{
				double range = u_Chart.AxisX.Max - u_Chart.AxisX.Min;
				double endMarker = u_Chart.XValue[ 0, u_Chart.NValues - 1 ];
				u_Chart.AxisX.Max = endMarker + ( range / 2 );
				u_Chart.AxisX.Min = u_Chart.AxisX.Max - range;
				u_Chart.UpdateMinMaxValues();
				AdjustRightLeftScrollState();
			}

		}

		public string ChartTitle
		{
			// The same title text heads exported files and the printed chart.
			get{ return u_Chart.Titles[ 0 ].Text; }
			set{ u_Chart.Titles[ 0 ].Text = value; } 
		}

		public Cmo Server
		{
			// Setting this only changes the stored server, not the combo selection.
			get { return m_CurrentServer; }
			set { m_CurrentServer = value; }
		}

		/// <summary><para>Converts the specified point into a string which represents the date and the 
		/// value for that point. The point's coordinates are converted to date/values using the ax
		/// corresponding axes</para></summary>
		private string ConvertPointToString( Point p )
		{
			// Converts a pixel to a GMT time and a Y value. The time is shown in the selected zone
			// with its offset, and Y is formatted with "F" (fixed-point), all through a localised
			// format string.
			DateTime gmtTime = DateTime.FromOADate( u_Chart.AxisX.PixelToValue( p.X ) );
			DateTime localTime = m_SelectedTimeZone.GetLocalTimeFromGMT( gmtTime );
			TimeSpan offSet = localTime - gmtTime;
			string timeOffset = string.Empty;
			String timeSeparator = DateTimeFormatInfo.CurrentInfo.TimeSeparator;
			timeOffset = String.Format("{0}{1:D2}{3}{2:D2}", offSet>=TimeSpan.Zero?"+":"", offSet.Hours, offSet.Minutes, timeSeparator);
			double doubleY = u_Chart.AxisY.PixelToValue( p.Y );

			String mouseLocationFormat = LocalisedString.Load( "$MouseLocationFormat" );
			return String.Format( mouseLocationFormat, localTime, timeOffset, doubleY.ToString( "F" ) );
		}

		/// <summary><para>Event handler to update the status text whenever the mouse is moved within the chart</para></summary>
		private void StatusUpdaterMouseMove(object sender, MouseEventArgsX e)
		{

			string text = string.Empty;
			Point mousePosition = new Point( e.X, e.Y );
			Point dragOrigin = u_Chart.GetDragOrigin();
			// While a drag is in progress and the mouse is within the chart, the text reads
			// "origin -> current". Otherwise it shows the point under the mouse, or an empty
			// string outside the plot area so the host clears its status.
			if( dragOrigin != Point.Empty && u_Chart.ClientRectangle.Contains( mousePosition ) )
			{
				string from = ConvertPointToString( mousePosition );
				string to = ConvertPointToString( dragOrigin );
				text = to + " -> " +  from;
			}
			else
			{
				if( u_Chart.PointInsideChartArea( mousePosition ) )
				{
					text = ConvertPointToString( mousePosition );
				}
			}
			if( StatusTextChanged != null )
				StatusTextChanged( this, text );
		}

		/// <summary><para>Fired whenever a toolbar button changes state</para></summary>
		private void OnToolBarButtonStateChanged( ToolBarButtons button, bool state )
		{
			// Raised only when someone is subscribed; every state change is forwarded unfiltered.
			if( ToolBarButtonStateChanged != null )
				ToolBarButtonStateChanged( this, new ToolBarButtonStateEventArgs( button, state ) );
		}

		private void u_UpdateThresholdsButton_Click(object sender, EventArgs e)
		{
			// Disabling the button and recording the values as last applied keep the button off
			// until an editor changes again.
			u_UpdateThresholdsButton.Enabled = false;
			m_LastYellowThreshold = YellowThreshold;
			m_LastRedThreshold = RedThreshold;
			u_Chart.ConstantLines[0].Value = YellowThreshold;
			u_Chart.ConstantLines[1].Value = RedThreshold;
			// Every marker is recoloured against the new thresholds, because the bands can change
			// for points already on the chart.
			for (int i=0; i < u_Chart.NValues; i++)
			{
				SetMarkerPointColor(i, u_Chart.Value[0, i], RedThreshold, YellowThreshold);
			}
			AdjustYAxisForThresholdChanges( YellowThreshold, RedThreshold );
		}

		private void AdjustYAxisForThresholdChanges( double yellow, double red )
		{
			// The decisive threshold is red when red >= yellow, otherwise yellow. If the axis does
			// not reach it, the maximum becomes threshold + 5%. Otherwise the maximum shrinks to
			// 5% above the larger of the visible data and the threshold, but only when that is
			// lower. Example: red 80, yellow 50, axis 200, visible peak 120 gives 126.
			m_Incremental = red >= yellow;
			double max = m_Incremental ? red : yellow;


			if( u_Chart.AxisY.Max <= max )
			{
				u_Chart.AxisY.Max = max + ( max / c_PercentageMulitple );
			}
			else
			{
				double maxValue = Math.Max( FindMaxVisibleYAxisValue(), max );
				maxValue += maxValue / c_PercentageMulitple;
				if( maxValue < u_Chart.AxisY.Max )
				{
					u_Chart.AxisY.Max = maxValue;
					
				}
			}
		}

		private double FindMaxVisibleYAxisValue()
		{
			// Starting from 0 means an all-negative visible range reports 0.
			double result = 0;

			// Indices bracketing the visible X window: the first point at or after AxisX.Min and
			// the last at or before AxisX.Max.
			int left = FindIndex( u_Chart.AxisX.Min, true );
			int right = FindIndex( u_Chart.AxisX.Max, false );

			for( int i = left; i <= right; ++i )
			{
				double value = u_Chart.Value[ 0, i ];
				if( result < value )
				{
					result = value;
				}
			}

			return result;
		}

		/// <summary>
		/// Does a binary search for suitable index in the chart for given target time.
		/// </summary>
		/// <param name="target">Target time in GMT which value to use for searching index.</param>
		/// <param name="lowerValue">Indicates what to do with the exact match. If <c>true</c>, then
		/// given target's index value will be returned. If <c>false</c> then either next or previous
		/// index value will be returned.</param>
		/// <returns></returns>
		private int FindIndex( double target, bool lowerValue )
		{
			int xMax = u_Chart.NValues;

            // Targets outside the data clamp to the first or last index.
            if (target <= u_Chart.XValue[0, 0])
            {
                return 0;
            }
			if( target >= u_Chart.XValue[ 0, xMax - 1 ] )
			{
				return xMax - 1;
			}

			int xMin = 0;
			int middle;
			do
			{
				// Binary search for the pair of neighbours around the target. For X values
				// 1,2,3,4,5 and target 2.5, the first middle is index 2 (value 3) with left value
				// 2, so lowerValue true returns 2 and false returns 1. An exact hit on the middle
				// returns it.
				middle = xMin + ( xMax - xMin ) / 2;
				double middleXValue = u_Chart.XValue[ 0, middle ];
				if( target == middleXValue )
				{
					return middle;
				}
				if( middle > 0 )
				{
					double leftXValue = u_Chart.XValue[ 0, middle - 1 ];
					if( leftXValue <= target && middleXValue > target )
					{
						if( !lowerValue )
						{
							return middle - 1;
						}
						else
						{
							return middle;
						}
					}
				}
				if( middle < u_Chart.NValues - 1 )
				{
					double rightXValue = u_Chart.XValue[ 0, middle + 1 ];
					if( middleXValue < target && rightXValue >= target )
					{
						if( !lowerValue )
						{
							return middle;
						}
						else
						{
							return middle + 1;
						}
					}
				}

				// Narrows toward the side containing the target; xMin moves to middle rather than
				// past it.
				if( target < middleXValue )
				{
					xMax = middle;
				}
				else
				{
					xMin = middle;
				}
			}
			while( middle > 0 && middle < u_Chart.NValues - 1 );
			// If the loop ends at either edge, false returns the last index and true returns the
			// first.
			if( !lowerValue )
			{
				return u_Chart.NValues - 1;
			}
			else
			{
				return 0;
			}
		}

		private void AdjustYAxisForThresholds(double yellow, double red)
		{
			// Ensures the decisive threshold is visible. If the axis does not reach it, the
			// maximum becomes threshold + 5%; otherwise the existing maximum grows by 5%. Yellow
			// 50 and red 80 with a maximum of 60 give 84; with a maximum of 100 they give 105.
			m_Incremental = red >= yellow;
			if( m_Incremental )
			{
				if (u_Chart.AxisY.Max <= red)
				{
					u_Chart.AxisY.Max = red + (red / c_PercentageMulitple);
				}
				else
				{
					u_Chart.AxisY.Max += (u_Chart.AxisY.Max / c_PercentageMulitple);
				}
			}
			else
			{
				if (u_Chart.AxisY.Max <= yellow)
				{
					u_Chart.AxisY.Max = yellow + (yellow / c_PercentageMulitple);
				}
				else
				{
					u_Chart.AxisY.Max += (u_Chart.AxisY.Max / c_PercentageMulitple);
				}
			}
		}

		private void SetMarkerPointColor(int index, double data, double red, double yellow)
		{
			// Also sets m_Incremental, which IncrementalThresholds then reports. Rising direction
			// (red >= yellow): yellow 50, red 80 makes 49.9 green, 50 yellow and 80 red.
			m_Incremental = red >= yellow;
			if( m_Incremental )
			{
				if (data < yellow)
				{
					u_Chart.Point[1, index] = m_GreenPoint;
				}
				else if (data < red)
				{
					u_Chart.Point[1, index] = m_YellowPoint;
				}
				else
				{
					u_Chart.Point[1, index] = m_RedPoint;
				}
			}
			else
			{
				// Falling direction uses inclusive limits: yellow 50, red 20 makes 20 red, 35
				// yellow and 51 green.
				if (data <= red)
				{
					u_Chart.Point[1, index] = m_RedPoint;
				}
				else if (data <= yellow)
				{
					u_Chart.Point[1, index] = m_YellowPoint;
				}
				else
				{
					u_Chart.Point[1, index] = m_GreenPoint;
				}
			}
		}

		public void LoadServerComboBox( CollectionOfICmo servers, Cmo selectedServer )
		{
			// Create a new list with all the servers and sort it.
			// First we have to convert the CollectionOfICmo to a ArrayList (or alike) for sorting purposes.
			ArrayList serversList = new ArrayList(servers.Count);
			
			Cmo server;
			foreach (ICmo item in servers)
			{
				server = (Cmo)item;
				serversList.Add(server);
			}
			serversList.Sort(new LogicalComparer());

			// Adding to the serverComboBox the sorted list of servers
			u_ServerComboBox.Items.AddRange( serversList.ToArray() );
			// Events are suppressed while selecting, so loading the list does not raise
			// ServerChanged.
			m_IgnoreComboBoxEvents = true;
			u_ServerComboBox.SelectedItem = selectedServer;
			m_IgnoreComboBoxEvents = false;
			m_CurrentServer = selectedServer;
			// With a single server there is nothing to choose, so the combo is disabled.
			if (serversList.Count == 1)
			{
				u_ServerComboBox.Enabled = false;
			}
		}

		public string LoadInstancesComboBox( Obrotro.CpsSdk.StringCollection instances, string selectedInstance )
		{
			// No instances: the combo is cleared, it and its label are hidden, and null is
			// returned.
			if( instances == null || instances.Count == 0 )
			{
				m_IgnoreComboBoxEvents = true;
				u_InstanceComboBox.Items.Clear();
				u_InstanceComboBox.Visible = false;
				u_InstancesComboBoxLabel.Visible = false;
				m_IgnoreComboBoxEvents = false;
				return null;
			}
			// Sorted with the default comparer, then added to the combo.
			ArrayList instancesList = new ArrayList(instances );
			instancesList.Sort();
			u_InstanceComboBox.Items.AddRange( instancesList.ToArray() ); 

			
			// Select the correct instance in the instance combo box.
			m_IgnoreComboBoxEvents = true;
			// Selects the requested instance when present, otherwise the first item, with change
			// events suppressed.
			if( selectedInstance != null )
			{
				int instanceIndex = u_InstanceComboBox.Items.IndexOf( selectedInstance );
				if( instanceIndex > -1 )
				{
					u_InstanceComboBox.SelectedIndex = instanceIndex;
				}
				else
				{
					u_InstanceComboBox.SelectedIndex = 0;
				}
			}
			else
			{
				u_InstanceComboBox.SelectedIndex = 0;
			}
			m_IgnoreComboBoxEvents = false;
			u_InstanceComboBox.Visible = true;
			u_InstanceComboBox.Enabled = true;
			u_InstancesComboBoxLabel.Visible = true;
			// The selected item becomes the current instance and is returned to the caller.
			m_CurrentInstance = (string)u_InstanceComboBox.Items[ u_InstanceComboBox.SelectedIndex ];
			return m_CurrentInstance;
		}

		#endregion

		private void u_ServerComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Reacts only to user changes with a subscriber present, and raises ServerChanged only
			// when the newly selected server has a different GlobalObjectIdentifier.
			if( m_IgnoreComboBoxEvents == false && ServerChanged != null )
			{
				Cmo cmo = (Cmo)u_ServerComboBox.Items[ u_ServerComboBox.SelectedIndex ];
				if( cmo.GlobalObjectIdentifier != m_CurrentServer.GlobalObjectIdentifier )
				{
					m_CurrentServer = cmo;
					ServerChanged( this, cmo );
				}
			}
		}

		private void u_InstanceComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same pattern as the server combo: InstanceChanged is raised only for a user change
			// to a different instance.
			if( m_IgnoreComboBoxEvents == false && InstanceChanged != null )
			{
				string selectedInstance = (string)u_InstanceComboBox.Items[ u_InstanceComboBox.SelectedIndex ];
				if( selectedInstance != m_CurrentInstance )
				{
					m_CurrentInstance = selectedInstance;
					InstanceChanged( this, selectedInstance );
				}
			}
		}

		private void u_DividerPanel_Paint( object sender, PaintEventArgs e )
		{
			Pen darkLine = null;
			Pen lightLine = null;
			try
			{
				// A dark line on row 0 over a light line on row 1 draws an etched divider across
				// the panel width; both pens are disposed in finally.
				darkLine = new Pen( ControlPaint.ContrastControlDark );
				e.Graphics.DrawLine( darkLine, 0, 0, u_DividerPanel.Width, 0 );
				lightLine = new Pen( SystemColors.ControlLightLight );
				e.Graphics.DrawLine( lightLine, 0, 1, u_DividerPanel.Width, 1 );
			}
			finally
			{
				if( darkLine != null )
				{
					darkLine.Dispose();
					darkLine = null;
				}
				if( lightLine != null )
				{
					lightLine.Dispose();
					lightLine = null;
				}
			}
			
		}

		private void ThresholdUpDown_ValueChanged(object sender, EventArgs e)
		{
			AdjustUpdateThresholdsButtonEnabledState();
		}

		private void AdjustUpdateThresholdsButtonEnabledState()
		{
			// The button is enabled while either editor differs from the last applied threshold.
			u_UpdateThresholdsButton.Enabled = !( ( m_LastYellowThreshold == YellowThreshold ) && ( m_LastRedThreshold == RedThreshold ) );
		}

		/// <summary>
		/// Gets or sets the value of RedThreshold up-down control as per user preference.
		/// </summary>
		public double RedThreshold
		{
			get { return (double)u_RedThresholdUpDown.Value; }
			set 
			{
				// The last-applied value is set before the editor, so the ValueChanged handler
				// sees them equal and the update button stays disabled for programmatic changes.
				m_LastRedThreshold = value;
				u_RedThresholdUpDown.Value = (decimal)value; 
			}
		}

		/// <summary>
		/// Gets the value, as decimal, of RedThreshold up-down control as per user preference.
		/// </summary>
		public decimal RedThresholdDecimal
		{
			get { return u_RedThresholdUpDown.Value; }
		}

		/// <summary>
		/// Gets or sets the value of YellowThreshold up-down control as per user preference.
		/// </summary>
		public double YellowThreshold
		{
			get { return (double)u_YellowThresholdUpDown.Value; }
			set 
			{
				// Same order as RedThreshold, for the same reason.
				m_LastYellowThreshold = value;
				u_YellowThresholdUpDown.Value = (decimal)value; 
			}
		}

		/// <summary>
		/// Gets the value, as decimal, of YellowThreshold up-down control as per user preferenece.
		/// </summary>
		public decimal YellowThresholdDecimal
		{
			get { return u_YellowThresholdUpDown.Value; }
		}

		/// <summary>
		/// Gets or sets RedThreshold time picker as per user preference
		/// </summary>
		public DateTime RedThresholdTime
		{
			get { return u_RedDateTimePicker.Value; }
			set { u_RedDateTimePicker.Value = value; }
		}

		/// <summary>
		/// Gest or sets YellowThreshold time picker as per user preference
		/// </summary>
		public DateTime YellowThresholdTime
		{
			get { return u_YellowDateTimePicker.Value; }
			set { u_YellowDateTimePicker.Value = value; }
		}

		/// <summary>
		/// Gets the preference of using max service threshold values or current 
		/// service values as the threshold to determine the incremental direction 
		/// of the chart.
		/// </summary>
		public bool IncrementalThresholds
		{
			get { return m_Incremental; }
		}

		/// <summary>
		/// Gets the current X and Y axis max and min values.
		/// </summary>
		/// <returns>A string containing the current x and y axis max and min string.</returns>
		public string GetMinMaxAxisString()
		{
			// Debug-style text of the current axis limits. X values are OLE Automation dates. The
			// "#.#" pattern prints 0 as an empty string and 0.5 as ".5".
			return string.Format("(minX, maxX, minY, maxY) {0}, {1}, {2}, {3}", 
				u_Chart.AxisX.Min.ToString("#.#"),
				u_Chart.AxisX.Max.ToString("#.#"),
				u_Chart.AxisY.Min.ToString("#.#"),
				u_Chart.AxisY.Max.ToString("#.#"));
		}

		private void u_YellowThresholdUpDown_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Re-evaluates the update button on each key press as well as on ValueChanged.
			AdjustUpdateThresholdsButtonEnabledState();
		}

		private void u_RedThresholdUpDown_KeyPress(object sender, KeyPressEventArgs e)
		{
			AdjustUpdateThresholdsButtonEnabledState();
		}
				
	}
}
