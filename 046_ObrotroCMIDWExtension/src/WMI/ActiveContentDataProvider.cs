using System;
using System.Management;

using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Controls;
using Server = Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.WMI
{
    /// <summary>
	/// Summary description for ActiveContentWMI.
	/// </summary>
	internal class ActiveContentDataProvider
	{
		/// <summary>
		/// One provider feeds one bar (left or right) of one control. It keeps at most one
		/// asynchronous WMI read outstanding at a time.
		/// </summary>
		double m_ScaleFactor;

		double m_UnscaledMetricValue;
		long m_UpdateInterval;
		long m_UpdateTime;

        ServerActiveContentControl m_Control;
        bool m_Stopped;

		// These are used to prevent an infinite series of errors from the reading thread.
		bool m_ReadNewValue = true;

		ManagementOperationObserver m_MetricValueObserver = new ManagementOperationObserver();

		/// <summary>
		/// Order is object, counter, instance, as passed to GetMetricValue.
		/// </summary>
		object[] m_Params = new object [3];

		CollectionOfIActiveContentControl m_Collection;

		Server.Cmo	m_Server;

		// This is here so that we can notice when
		// we read a value very quickly after a WMI error
		// and hence ignore it.
		bool m_ServerDown;

		/// <summary>
		/// Ticks are 100 ns, so 300,000,000 ticks is 30 seconds.
		/// </summary>
		const long ErrorRefreshInterval = 300000000; // 30 seconds.
		/// <summary>
		/// Number of failures swallowed after a disconnect before an error is shown.
		/// </summary>
		const int ErrorReconnectAttempts = 10;

        bool m_LeftBar = false;

		// This is the number of times to try and reconnect to the server if
		// the server drops out then comes back with a different
		// MAC address, e.g virtual servers.
		int m_ReconnectAttemps = 0;

        public ActiveContentDataProvider(Server.Cmo server, ServerActiveContentControl control, ActiveContentBarSettings settings, bool left)
		{
			m_Control = control;
			m_ScaleFactor = settings.ScaleFactor;

			m_LeftBar = left;

			// Seconds converted to ticks, e.g. 5 s becomes 50,000,000.
			m_UpdateInterval = settings.RefreshInterval * 10000000;	// 1 sec = 10 million in .net

			m_Server = server;

			m_MetricValueObserver.ObjectReady += new ObjectReadyEventHandler(ReadMetricValueAsyncReply);
			m_MetricValueObserver.Completed += new CompletedEventHandler(ReadMetricValueAsyncCompleted);

			m_Collection = new CollectionOfIActiveContentControl();

			m_Params[0] = settings.MetricCounter.Object;
			m_Params[1] = settings.MetricCounter.Counter;
			m_Params[2] = settings.MetricCounter.Instance;

			m_Collection.Add(control);

			// Make sure we read a value.
			m_ReadNewValue = true;
			m_UpdateTime = 0;

			// Handle the server disconnection.
			server.AlarmChanged += new Server.Cmo.AlarmChangedEventHandler(AlarmStateEventReceiver);

			// If the server is already disconnected, replay the disconnect transition so the bar
			// shows the server-down text and the retry budget is set.
			m_ServerDown = (server.AlarmState == AlarmState.WMI_DISCONNECT);
			if (m_ServerDown)
			{
				AlarmStateEventReceiver(this, new AlarmStateChangedEventArgs(AlarmState.OFF, AlarmState.WMI_DISCONNECT, server));
			}

			m_Control.ActiveContentHost.RefreshControls(m_Collection);
		}

		~ActiveContentDataProvider()
		{
			m_Server.AlarmChanged -= new Server.Cmo.AlarmChangedEventHandler(AlarmStateEventReceiver);
		}

		public bool UpdateConfiguration(ActiveContentBarSettings settings)
		{
			bool retVal = false;

			if (m_ScaleFactor != settings.ScaleFactor)
			{
				m_ScaleFactor = settings.ScaleFactor;

				// Height is a percentage of MaxBarHeight: value 50, scale 1, max 200 gives 100. A
				// double too large for int turns negative when cast, so a negative result is shown
				// as a full bar.
				int barHeight = (int) Math.Round(m_UnscaledMetricValue * 
					m_ScaleFactor * (m_Control.MaxBarHeight / 100.0));

				if (barHeight < 0)
				{
					barHeight = m_Control.MaxBarHeight;
				}

                if (m_LeftBar)
                {
                    m_Control.LhsBarHeight = barHeight;
                }
                else
                {
                    m_Control.RhsBarHeight = barHeight;
                }

				retVal = true;
			}

			// Moves the pending due time by the change in interval, e.g. going from 5 s to 10 s
			// pushes the next read 5 s later.
			if (m_UpdateInterval != settings.RefreshInterval * 10000000)
			{
				m_UpdateTime -= m_UpdateInterval;
				m_UpdateInterval = settings.RefreshInterval * 10000000;
				m_UpdateTime += m_UpdateInterval;
			}

			return retVal;
		}

		public void Read(long timeNow)
		{
			// Clearing m_ReadNewValue here, and setting it again only in the reply or error paths,
			// keeps reads from overlapping.
			if (!m_Stopped && !m_ServerDown && m_ReadNewValue && (m_UpdateTime < timeNow))
			{
				m_ReadNewValue = false;
				m_UpdateTime = timeNow + m_UpdateInterval;
				ReadMetricValueAsync();
			}
		}

		private void ReadMetricValueAsync()
		{
			// Shares the server lock with the disconnect handler, which clears m_Server.WMI.
			lock (m_Server)
			{
				if (!m_Stopped && !m_ServerDown)
				{
					try
					{
						m_Server.WMI.GetMetricValue(m_MetricValueObserver, m_Params);
					}
					catch (Exception e)
					{
						// While the reconnect budget lasts, failures are hidden and the read is
						// retried 30 s later.
						if (m_ReconnectAttemps <= 0)
						{
							HandleException(e);
						}
						else
						{
							// Wait a little longer for the next value
							// to be loaded.
							m_UpdateTime = DateTime.Now.Ticks + ErrorRefreshInterval;
							--m_ReconnectAttemps;
							m_ReadNewValue = true;
						}
					}
				}
			}
		}

		public void Stop()
		{
			m_Stopped = true;
			m_Server.AlarmChanged -= new Server.Cmo.AlarmChangedEventHandler(AlarmStateEventReceiver);
		}

		private void ReadMetricValueAsyncCompleted(object sender, CompletedEventArgs e)
		{
			if (e.Status != ManagementStatus.NoError)
			{
				m_ReadNewValue = true;
			}
		}

		public bool Stopped
		{
			get {return m_Stopped;}
		}

		public void RequestRefresh()
		{
			// Set the m_UpdateTime - refresh time.
			//
			// This is used in the preview control to force the control to update
			// with the most recent Obrotro data when the updateinterval or
			// scalefactors are adjusted.
			//
			// You do not need to Stop the thread to acheive this - since it has no effect.
			// This keeps the preview control in realtime on writes.
			m_UpdateTime = 0;
		}

		private void ReadMetricValueAsyncReply(object sender, ObjectReadyEventArgs e)
		{
			// Set first so polling can go on even if parsing the reply below throws.
			m_ReadNewValue = true;

			try
			{
				uint ret = (uint) e.NewObject["ReturnValue"];
				if (ret == 0)
				{
					// A good reply ends the reconnect grace period.
					m_ReconnectAttemps = 0;

					m_UnscaledMetricValue = (double) e.NewObject["MetricValue"];
					// Negative readings are clamped to zero.
					if (m_UnscaledMetricValue < 0)
					{
						m_UnscaledMetricValue = 0;
					}

					int barHeight = (int) Math.Round(m_UnscaledMetricValue * m_ScaleFactor
						* (m_Control.MaxBarHeight / 100.0));

					if (barHeight < 0)
					{
						barHeight = m_Control.MaxBarHeight;
					}

                    if (m_LeftBar)
                    {
                        m_Control.LeftMetricValue = m_UnscaledMetricValue;
                        m_Control.LhsBarHeight = barHeight;
                    }
                    else
                    {
                        m_Control.RightMetricValue = m_UnscaledMetricValue;
                        m_Control.RhsBarHeight = barHeight;
                    }

					m_Control.ActiveContentHost.RefreshControls(m_Collection);
				}
				else
				{
					if (ret == 0x80000024)
					{
						// This code resets the reconnect attempts
						// so that the error is shown immediately.
						m_ReconnectAttemps = 0;
					}

					if (m_ReconnectAttemps <= 0)
					{
						string nextMessage;
						string message;
						
						// nextMessage receives the main text and message receives the detail line.
						// This matches the text-then-tooltip order passed to SetLeftError and
						// SetRightError.
						WMIBase.StateMessage(WMIBase.State.ImaError,
												ret,
												"",
												m_Server.Name,
												out nextMessage,
												out message);

                        if (m_LeftBar)
                        {
                            m_Control.SetLeftError(WMIBase.State.ImaError, ret, nextMessage, message);
                        }
                        else
                        {
                            m_Control.SetRightError(WMIBase.State.ImaError, ret, nextMessage, message);
                        }

						m_Control.ActiveContentHost.RefreshControls(m_Collection);
					}
					else
					{
						// Wait a little longer for the next value
						// to be loaded.
						m_UpdateTime = DateTime.Now.Ticks + ErrorRefreshInterval;
						--m_ReconnectAttemps;
					}

				}
			}
			catch (Exception ex)
			{
				// Same grace-period rule as a failed request.
				if (m_ReconnectAttemps <= 0)
				{
					HandleException(ex);
				}
				else
				{
					// Wait a little longer for the next value
					// to be loaded.
					m_UpdateTime = DateTime.Now.Ticks + ErrorRefreshInterval;
					--m_ReconnectAttemps;
				}
			}
		}

		private void AlarmStateEventReceiver(object sender, AlarmStateChangedEventArgs e)
		{
			// Coming back from a disconnect shows the waiting state and holds off the first read
			// for 30 s.
			if (e.Previous == AlarmState.WMI_DISCONNECT)
			{
                if (m_LeftBar)
                {
                    m_Control.SetLeftError(WMIBase.State.ConnectedWaiting, 0, "", "");
                }
                else
                {
                    m_Control.SetRightError(WMIBase.State.ConnectedWaiting, 0, "", "");
                }

				// Update the timer ASAP
				// allows time for the server reconnect.
				m_UpdateTime = DateTime.Now.Ticks + ErrorRefreshInterval;
				m_ReadNewValue = true;
				m_ServerDown = false;
			}
			else if (e.Current == AlarmState.WMI_DISCONNECT)
			{
				string message = LocalisedString.Load("$ServerDownCmoDescription");
				
                  if (m_LeftBar)
                  {
				      m_Control.SetLeftError(WMIBase.State.ServerDown, 0, message, null);
                  }
                  else
                  {
                      m_Control.SetRightError(WMIBase.State.ServerDown, 0, message, null);
                  }
                  // Taken under the server lock so that ReadMetricValueAsync cannot begin a call
                  // while WMI is being dropped.
                  lock (m_Server)
				{
					// The m_ReconnectAttempts allows us to connect to a
					// restarted server in which the physical ID has changed
					// under the MAC address.
					m_ReconnectAttemps = ErrorReconnectAttempts;

					m_ServerDown = true;
					m_Server.WMI = null;
				}
			}
		}

		/// <summary>
		/// Drops the connection and re-enables polling. COM errors show the waiting state; all
		/// other states show a localised message and tooltip.
		/// </summary>
		private void HandleException(Exception ex)
		{
			uint nativeErrorCode = 0;
			string nativeErrorDescription = "";
			WMIBase.State state = WMIBase.State.UnknownError;
			WMIBase.DecodeException(ex, ref state, ref nativeErrorCode, ref nativeErrorDescription);

			m_ReadNewValue = true;
			m_Server.WMI = null;

			if (state == WMIBase.State.ComError)
			{
                  if (m_LeftBar)
                  {
				      m_Control.SetLeftError(WMIBase.State.ConnectedWaiting, 0, "", "");
                  }
                  else
                  {
                      m_Control.SetRightError(WMIBase.State.ConnectedWaiting, 0, "", "");
                  }

				// Check to see if the server was forcibly
				// removed.
				if ((nativeErrorCode == 0x80010108) && !m_ServerDown)
				{
					m_UpdateTime = 0;
					return;
				}
			}
			else
			{
				string message;
				string toolTip;

				WMIBase.StateMessage(state,
										nativeErrorCode,
										nativeErrorDescription,
										m_Server.Name,
										out message,
										out toolTip);

                  if (m_LeftBar)
                  {
                      m_Control.SetLeftError(state, nativeErrorCode, message, toolTip);
                  }
                  else
                  {
                      m_Control.SetRightError(state, nativeErrorCode, message, toolTip);
                  }
				m_Control.ActiveContentHost.RefreshControls(m_Collection);
			}
		}
	}
}
