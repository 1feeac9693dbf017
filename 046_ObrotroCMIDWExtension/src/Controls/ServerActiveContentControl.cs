/*
 * Shows one or two bar-graph metrics for a server and tracks, for each bar, whether it holds a
 * valid value, is waiting, is not monitored or has failed. Callers push data in through
 * LeftMetricValue and RightMetricValue, which mark a bar valid. They can also call
 * SetLeftError/SetRightError or their V2 forms, which zero the bar and map a WMI state or a raw
 * error code to a bar state and description. ToolTipText and Paint read that per-bar state: the
 * tooltip builds one line per bar, and Paint overlays a status icon on any bar not in NoError.
 * UpdateControl reapplies changed settings and hands the rest to the extension's
 * ActiveContentManager.
 */
using System;
using System.Drawing;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.WMI;
using Obrotro.WinFormsControls;

namespace Obrotro.CMI.DWExtension.Controls
{
	/// <summary>
	/// This class is responsible for the active content
	/// bars of a server.
	/// </summary>
	internal class ServerActiveContentControl : BaseBarGraphActiveContentControl
	{
		/// <summary>
		/// Per-bar display state. Waiting is the first member, so both state fields start as
		/// Waiting until a value or an error is set, and a new control shows the connecting tooltip
		/// and the waiting icon.
		/// </summary>
		private enum State
		{
			Waiting,
			Error,
			NotMonitored,
			NoError
		}

		/// <summary>
		/// Codes compared against the errorCode argument: SetBarError checks ImaErrorNotMonitored
		/// for an ImaError state, and SetBarErrorV2 checks the other four.
		/// </summary>
		private const uint ImaErrorNotMonitored			= 0x80000024;
		private const uint ErrorImaAccessDenied			= 0x80000016;
		private const uint ErrorNoRouteToHost			= 0x800706BA;
		private const uint ErrorNotInitialised			= 0x801700B4;
		private const uint ErrorNotMonitored			= 0x801700B5;

		private Cmo					m_Server;                // Used to know whose metrics we are displaying.
		private DWCmiExtension		m_Extension;

		private double				m_LeftMetricValue;       // The actual metric value to display
		private double				m_RightMetricValue;      // The actual metric value to display

		private MetricValueFormat.FormatType
									m_LeftToolTipFormat;     // Format of metric value when we display tool tip (as a string)
		private MetricValueFormat.FormatType
									m_RightToolTipFormat;    // Format of metric value when we display tool tip (as a string)

		private string				m_LeftCounterDisplayName;// Text to display for metric when displaying tool tip 
		private string				m_RightCounterDisplayName;// Text to display for metric when displaying tool tip
		
		private State				m_LeftBarState;          // State of Left bar
		private State				m_RightBarState;         // State of Right bar

		private string				m_LeftErrorDescription;  // Text to display when there's an error with the bar
		private string				m_RightErrorDescription; // Text to display when there's an error with the bar

		public ServerActiveContentControl(ActiveContentSettings settings, 
											IActiveContentHost host, 
											Cmo server, 
											DWCmiExtension extension)
		{
			m_Server		= server;
			m_Extension		= extension;

			LhsBarColor			= settings.LhsBarSettings.BarColor;
			// Bars start at zero height until a metric or error sets them.
			this.LhsBarHeight	= 0;

			m_LeftCounterDisplayName    = settings.LhsBarSettings.DisplayName;
			m_LeftToolTipFormat			= settings.LhsBarSettings.FormatType;

			// A Bars value of 2 selects the two-bar layout; any other count gives a single bar and
			// leaves the right-hand fields unset, so later code checks BarGraphType before it
			// touches them.
			if (settings.Bars == 2)
			{
				BarGraphType				= BarGraphTypes.RightAndLeft;
				RhsBarColor					= settings.RhsBarSettings.BarColor;
				this.RhsBarHeight			= 0;

				m_RightCounterDisplayName	= settings.RhsBarSettings.DisplayName;
				m_RightToolTipFormat		= settings.RhsBarSettings.FormatType;
			}

			else
			{
				BarGraphType = BarGraphTypes.Single;
			}
              
			ActiveContentHost = host;
		}
		
		#region IBarGraphActiveContentControl and base class overrides
		// BaseBarGraphActiveContentControl overrides

		/// <summary>
		/// This will update the size or color of the model.
		/// This control does not need to store color/size.
		/// It just asks the model to do it.
		/// </summary>
		public override bool UpdateControl(object settings)
		{
			// Returns true when either bar colour changed or when the ActiveContentManager reports
			// a change for either side; the manager call gets true for the left bar and false for
			// the right.
			bool retVal  = false;
			ActiveContentSettings acs = ActiveContentSettings.Convert(settings);

			// Process the left Hand Side
			if (LhsBarColor != acs.LhsBarSettings.BarColor)
			{
				LhsBarColor= acs.LhsBarSettings.BarColor;
				retVal = true;
			}

			m_LeftCounterDisplayName = acs.LhsBarSettings.DisplayName;

			// The |= keeps a true from the colour check even if the manager returns false.
			retVal |= m_Extension.ActiveContentManager.UpdateActiveContentControl(this, acs.LhsBarSettings, true);

			// Process the right Hand Side
			if (BarGraphType == BarGraphTypes.RightAndLeft)
			{
				// The right side is only processed for a control built with two bars.
				if(RhsBarColor != acs.RhsBarSettings.BarColor)
				{
					RhsBarColor = acs.RhsBarSettings.BarColor;
					retVal = true;
				}

				m_RightCounterDisplayName = acs.RhsBarSettings.DisplayName;

				retVal |= m_Extension.ActiveContentManager.UpdateActiveContentControl(this, acs.RhsBarSettings, false);
			}

			return retVal;
		}

		public override bool UnbindControl(ICmiExtension iCmiExtension)
		{
			// Unregisters this control from the extension's ActiveContentManager; the passed
			// extension is not used and the result is always true.
			m_Extension.ActiveContentManager.UnregisterActiveContentControl(this);
			return true;
		}

		public override string ToolTipText
		{
			get
			{
				// Builds one line per bar: the left line first, then, for two-bar controls, a
				// newline and the right line, each chosen by that bar's state.
				string s = "";

				// Now we need to construct the string!
				// Do Left hand side bar first
				//
				switch(m_LeftBarState)
				{
				case State.NoError :
					// NoError formats the latest value with the bar's display name, using the
					// format type taken from the settings at construction.
					s = MetricValueFormat.Format(m_LeftToolTipFormat, 
						m_LeftCounterDisplayName, 
						m_LeftMetricValue);
					break;

				case State.Error :                    
					s = LocalisedString.Load("$ActiveContentErrorToolTip",
						m_LeftCounterDisplayName,
						m_LeftErrorDescription);
					break;

				case State.NotMonitored :
					// Servers at CpsVersion.Ohio or later get a different not-monitored message.
					if ( m_Server.CpsServerVersion >= CpsVersion.Ohio)
					{
						s = LocalisedString.Load("$ActiveContentNotMonitoredOhioToolTip",
							m_LeftCounterDisplayName);
					}
					else
					{
						s = LocalisedString.Load("$ActiveContentNotMonitoredToolTip",
							m_LeftCounterDisplayName);	
					}
					break;

				case State.Waiting :
					s = LocalisedString.Load("$ActiveContentConnectingToolTip",
						m_LeftCounterDisplayName);
					break;

				}

				// Now do Right hand Side bar
				//
				if(BarGraphType == BarGraphTypes.RightAndLeft)
				{

					s += System.Environment.NewLine;

					// The right line follows the same state rules as the left, using the
					// right-hand name, value and description.
					switch(m_RightBarState)
					{
					case State.NoError :
						s += MetricValueFormat.Format(m_RightToolTipFormat, 
							m_RightCounterDisplayName, 
							m_RightMetricValue);
						break;

					case State.Error :
						s += LocalisedString.Load("$ActiveContentErrorToolTip",
							m_RightCounterDisplayName,
							m_RightErrorDescription);
						break;

					case State.NotMonitored :
						if ( m_Server.CpsServerVersion >= CpsVersion.Ohio)
						{
							s += LocalisedString.Load("$ActiveContentNotMonitoredOhioToolTip",
								m_RightCounterDisplayName);
						}
						else
						{
							s += LocalisedString.Load("$ActiveContentNotMonitoredToolTip",
								m_RightCounterDisplayName);
						}
						break;

					case State.Waiting :
						s += LocalisedString.Load("$ActiveContentConnectingToolTip",
							m_RightCounterDisplayName);	
						break;
					}
				}

				return s;
			}
		}

		/// <summary>
		/// Called specifically to allow for an image to be drawn in the case of an error
		/// This is done instead of standard text drawing because of lack of space
		/// </summary>
		public override void Paint(Rectangle bounds, Graphics g)
		{
			// Use base class to draw bar(s)
			//
			base.Paint(bounds, g);
				
			// Images need to be the correct color
			//
			System.Drawing.Image img;

			// After the base draws the bars, each bar not in NoError gets a status icon drawn
			// unscaled at bounds.X and a y of 16. The icon set, LEFT/RIGHT or CENTER, follows the
			// layout.
			if (BarGraphType == BarGraphTypes.RightAndLeft)
			{
				if (m_LeftBarState != State.NoError)
				{
					DWIconLibrary.IconId id = DWIconLibrary.IconId.ERROR_LEFT;

					switch (m_LeftBarState)
					{
						case State.Error :
							id = DWIconLibrary.IconId.ERROR_LEFT;
							break;

						case State.Waiting :
							id = DWIconLibrary.IconId.WAITING_LEFT;
							break;

						case State.NotMonitored :
							id = DWIconLibrary.IconId.NOTMONITORED_LEFT;
							break;

						default:
							return;
					}

					// The image is fetched for the current low-resolution colour mode.
					img = DWIconLibrary.GetSmallImage(id, ObrotroColors.LowResColorMode);
					g.DrawImageUnscaled(img, bounds.X, 16);
				}

				if(m_RightBarState != State.NoError)
				{
					DWIconLibrary.IconId id = DWIconLibrary.IconId.ERROR_RIGHT;

					switch (m_RightBarState)
					{
						case State.Error :
							id = DWIconLibrary.IconId.ERROR_RIGHT;
							break;

						case State.Waiting :
							id = DWIconLibrary.IconId.WAITING_RIGHT;
							break;

						case State.NotMonitored :
							id = DWIconLibrary.IconId.NOTMONITORED_RIGHT;
							break;

						default:
							return;
					}

					img = DWIconLibrary.GetSmallImage(id, ObrotroColors.LowResColorMode);				
					g.DrawImageUnscaled(img, bounds.X, 16);
				}
			} 

			else 
			{
				// The single-bar layout uses CENTER icons and is driven only by the left bar's
				// state.
				if (m_LeftBarState != State.NoError)
				{
					DWIconLibrary.IconId id = DWIconLibrary.IconId.ERROR_CENTER;

					switch (m_LeftBarState)
					{
						case State.Error :
							id = DWIconLibrary.IconId.ERROR_CENTER;
							break;

						case State.Waiting :
							id = DWIconLibrary.IconId.WAITING_CENTER;
							break;

						case State.NotMonitored :
							id = DWIconLibrary.IconId.NOTMONITORED_CENTER;
							break;

						default:
							return;
					}

					img = DWIconLibrary.GetSmallImage(id, ObrotroColors.LowResColorMode);
					g.DrawImageUnscaled(img, bounds.X, 16);
				}
			}							
		}
		#endregion		

		
		#region Internal Methods
		internal double LeftMetricValue
		{
			get { return m_LeftMetricValue; }
			set 
			{
				// Storing a value marks the bar NoError, which clears any Waiting, Error or
				// NotMonitored state; the bar height is not changed here.
				m_LeftBarState = State.NoError;
				m_LeftMetricValue = value;
			}
		}

		internal double RightMetricValue
		{
			get { return m_RightMetricValue; }
			set 
			{
				m_RightBarState = State.NoError;
				m_RightMetricValue = value;
			}
		}


		internal Cmo Server
		{
			get {return m_Server;}
		}


		/// <summary>
		/// Zeroes the stored value and bar height before mapping the WMI state, so the bar does not
		/// keep showing the previous reading.
		/// </summary>
		internal void SetLeftError(WMIBase.State wmiState, uint errorCode, string message, string details)
		{
			m_LeftMetricValue = 0;
			LhsBarHeight = 0;
			SetBarError(true, wmiState, errorCode, message, details);
		}

		internal void SetRightError(WMIBase.State wmiState, uint errorCode, string message, string details)
		{
			m_RightMetricValue = 0;
			RhsBarHeight = 0;
			SetBarError(false, wmiState, errorCode, message, details);
		}


		/// <summary>
		/// Maps a WMIBase state to the bar state. Unconnected and MetricsValid give NoError, with
		/// the value already zeroed by the caller. ConnectedWaiting gives Waiting, and the listed
		/// failure states give Error with a description. ImaError gives NotMonitored only for
		/// ImaErrorNotMonitored, and Error for any other code. Any other state leaves the bar state
		/// unchanged.
		/// </summary>
		private void SetBarError(bool left, WMIBase.State wmiState, uint errorCode, string message, string details)
		{

			switch(wmiState)
			{
				case WMIBase.State.Unconnected:
				case WMIBase.State.MetricsValid:
					if(left)
					{
						m_LeftBarState = State.NoError;
					}
					else
					{
						m_RightBarState = State.NoError;
					}
					break;

				case WMIBase.State.ConnectedWaiting:
					if(left)
					{
						m_LeftBarState = State.Waiting;
					}
					else
					{
						m_RightBarState = State.Waiting;
					}
					break;

				case WMIBase.State.UnknownError:
				case WMIBase.State.InvalidNamespace:
				case WMIBase.State.AccessDenied:
				case WMIBase.State.WmiDataError:
				case WMIBase.State.ComError:
				case WMIBase.State.ServerDown:
					SetBarErrorDescription(left, message, details);
					break;

				case WMIBase.State.ImaError:
					if(errorCode == ImaErrorNotMonitored)
					{
						if(left)
						{
							m_LeftBarState = State.NotMonitored;
						}
						else
						{
							m_RightBarState = State.NotMonitored;
						}
					}
					else
					{
						SetBarErrorDescription(left, message, details);
					}
					break;

				default:
					break;

			}			
		}


		/// <summary>
		/// Sets Error and stores the tooltip description. With non-empty details, message and
		/// details are combined through the $ActiveContentErrorDescription string; with null or
		/// empty details, the message is used alone.
		/// </summary>
		private void SetBarErrorDescription(bool left, string message, string details)
		{
			if(left)
			{
				m_LeftBarState = State.Error;
				if(details != null && details.Length > 0)
				{
					m_LeftErrorDescription = LocalisedString.Load("$ActiveContentErrorDescription",
						message,
						details);

				}
				else
				{
					m_LeftErrorDescription = message;
				}
			}
			else
			{
				m_RightBarState = State.Error;
				if(details != null && details.Length > 0)
				{
					m_RightErrorDescription = LocalisedString.Load("$ActiveContentErrorDescription",
						message,
						details);

				}
				else
				{
					m_RightErrorDescription = message;
				}
			}
		}


		/// <summary>
		/// Takes only a raw error code, with no WMI state, and lets SetBarErrorV2 choose both the
		/// state and the text.
		/// </summary>
		internal void SetLeftErrorV2(uint errorCode)	
		{
			m_LeftMetricValue = 0;
			LhsBarHeight = 0;
			SetBarErrorV2(true, errorCode);
		}

		internal void SetRightErrorV2(uint errorCode)
		{		
			m_RightMetricValue = 0;
			RhsBarHeight = 0;
			SetBarErrorV2(false, errorCode);
		}

		/// <summary>
		/// Maps a raw error code to a state and description, starting from Error with an empty
		/// description. Known codes get a fixed localised message, and ErrorNotMonitored switches
		/// to NotMonitored. Any other code is written in uppercase hex with no prefix, so 255
		/// becomes "FF" inside the $ErrorDetailCode text.
		/// </summary>
		private void SetBarErrorV2(bool left, uint errorCode)
		{
			State state = State.Error;
			string errorDescription = "";
			string serverName = m_Server.Name;

			switch (errorCode)
			{
				case ErrorImaAccessDenied:
					errorDescription = LocalisedString.Load("$ImaAccessDeniedError", serverName);
					break;

				case ErrorNoRouteToHost:
					errorDescription = LocalisedString.Load("$StateServerDown", serverName);
					break;

				case ErrorNotMonitored:
					state = State.NotMonitored;
					// Do not set description
					break;

				case ErrorNotInitialised:
					errorDescription = LocalisedString.Load("$NoMetricDataAvailable");
					break;

				default:
					string stateMessage	= LocalisedString.Load("$StateImaError", serverName);
					string detail		= LocalisedString.Load("$ErrorDetailCode", errorCode.ToString("X"));
					errorDescription	= LocalisedString.Load("$ActiveContentErrorDescription",
						stateMessage,
						detail);
					break;

			}


			if (left)
			{
				m_LeftBarState = state;

				// An empty description, as in the NotMonitored case, leaves the previous
				// description in place; the NotMonitored tooltip does not use it.
				if (errorDescription != "")
				{
					m_LeftErrorDescription = errorDescription;
				}
			}
			else
			{
				m_RightBarState = state;

				if (errorDescription != "")
				{
					m_RightErrorDescription = errorDescription;
				}
			}
		}

        /// <summary>
        /// Hides the base property to clamp heights. Any value below 0 or above MaxBarHeight is
        /// stored as MaxBarHeight, so with a MaxBarHeight of 40 a value of 55 becomes 40.
        /// Assignments made through this type go through this setter.
        /// </summary>
        public int LhsBarHeight
        {
            get
            {
                return base.LhsBarHeight;
            }
            set
            {
                if (value < 0 || value > this.MaxBarHeight)
                {
                    base.LhsBarHeight = this.MaxBarHeight;
                }
                else
                {
                    base.LhsBarHeight = value;
                }
            }
        }

        /// <summary>
        /// Applies the same clamping as LhsBarHeight to the right bar.
        /// </summary>
        public int RhsBarHeight
        {
            get
            {
                return base.RhsBarHeight;
            }
            set
            {
                if (value < 0 || value > this.MaxBarHeight)
                {
                    base.RhsBarHeight = this.MaxBarHeight;
                }
                else
                {
                    base.RhsBarHeight = value;
                }
            }
        }
        #endregion

	}        
}
