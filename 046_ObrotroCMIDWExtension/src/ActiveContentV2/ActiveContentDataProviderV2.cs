using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;


namespace Obrotro.CMI.DWExtension.ActiveContentV2
{
    /// <summary>
    /// Drives one metric collector for a farm. It feeds at most a left and a right counter to one
    /// control per server, keyed by server name.
    /// </summary>
    class ActiveContentDataProviderV2 : IDisposable
    {
        /// <summary>
        /// NotStarted means no collector is running. StartedNotDirty means it runs with the current
        /// servers and metrics. StartedDirty means it runs but the servers or metric ids have
        /// changed, so the next Start restarts it.
        /// </summary>
        enum ACProviderState
        {
            NotStarted,
            StartedNotDirty,
            StartedDirty
        }

        #region internal Construction

        internal ActiveContentDataProviderV2(Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farm, IActiveContentHost host, DWCmiExtension extension)
        {
            m_Farm = farm;
            m_Host = host;
            m_extension = extension;

            m_serverToControlMap = new ListDictionary();
            m_State = ACProviderState.NotStarted;
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            StopCollection();
        }

        #endregion

        #region internal properties

        /// <summary>
        /// The farm associated with this provider
        /// </summary>
        public Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo Farm
        {
            get
            {
                return m_Farm;
            }
        }

        /// <summary>
        /// The number of controls configured for this provider.
        /// </summary>
        public int ControlCount
        {
            get
            {
                return m_serverToControlMap.Count;
            }
        }

        /// <summary>
        /// The active content host associated with this provider.
        /// </summary>
        public IActiveContentHost Host
        {
            get
            {
                return m_Host;
            }
        }

        #endregion

        #region internal Configuration

        /// <summary>
        /// Add a server control to the provider.  If its already added this will replace 
        /// the old control with the new and also cause the collection to restart.
        /// </summary>
        /// <param name="control">the new control to add, or replace with</param>
        internal void AddServerControl(Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl control)
        {            
            String controlServer = control.Server.Name;

            // this covers the disconnect/connect event from CMI causing a redraw of the 
            // active content bars without changing the underlying control.
            if(m_serverToControlMap.Contains(controlServer))
            {
                // Same control again: nothing changes, and no second AlarmChanged subscription is
                // made.
                if(m_serverToControlMap[controlServer] ==  control)
                {
                    return;
                }
                else
                {
                    // Replacing a server's control keeps the set of servers the same, so the state
                    // is not marked dirty.
                    m_serverToControlMap.Remove(controlServer);
                }
            }
            else if (m_State == ACProviderState.StartedNotDirty)
            {
                // A new server changes the collected set. Only a running collection is marked for
                // restart; NotStarted stays as it is.
                m_State = ACProviderState.StartedDirty;
            }


            m_serverToControlMap.Add(controlServer, control);
            control.Server.AlarmChanged += new Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo.AlarmChangedEventHandler(AlarmStateEventReceiver);
        }

        /// <summary>
        /// Set the left metric on the provider.  This will cause the collection
        /// to restart if already running.  This just sets the metric ids and 
        /// settings, it does not configure the control.
        /// </summary>
        /// <param name="settings">The settings for the left content.</param>
        /// <param name="obj">the performance object name</param>
        /// <param name="counter">the counter name</param>
        /// <param name="instance">the counter instance</param>
        internal void SetLeftMetric(Obrotro.CMI.DWExtension.Types.ActiveContentBarSettings settings, string obj, string counter, string instance)
        {
           // Only a changed metric id marks the collection for restart. The settings are always
           // replaced but never restart collection on their own.
           if (m_LeftMetric == null || m_LeftMetric.Object != obj || m_LeftMetric.Counter != counter || m_LeftMetric.Instance != instance)
           {
               m_LeftMetric = new MetricId(obj, counter, instance);
               if (m_State == ACProviderState.StartedNotDirty)
               {
                   m_State = ACProviderState.StartedDirty;
               }
           }

           m_LeftSettings = settings;
        }

        /// <summary>
        /// Set the right metric on the provider.  This will cause the collection
        /// to restart if already running.  This just sets the metric ids and 
        /// settings, it does not configure the control.
        /// </summary>
        /// <param name="settings">The settings for the right content.</param>
        /// <param name="obj">the performance object name</param>
        /// <param name="counter">the counter name</param>
        /// <param name="instance">the counter instance</param>
        internal void SetRightMetric(Obrotro.CMI.DWExtension.Types.ActiveContentBarSettings settings, string obj, string counter, string instance)
        {
            if (m_RightMetric == null || m_RightMetric.Object != obj || m_RightMetric.Counter != counter || m_RightMetric.Instance != instance)
            {
                m_RightMetric = new MetricId(obj, counter, instance);
                if (m_State == ACProviderState.StartedNotDirty)
                {
                    m_State = ACProviderState.StartedDirty;
                }
            }

            m_RightSettings = settings;
        }

        /// <summary>
        /// Start the content provider.  Do not call this before the metrics and controls 
        /// are set, as exceptions will be thrown.
        /// </summary>
        internal void Start()
        {
            // Start on a running, unchanged provider does nothing. A dirty one is stopped and
            // rebuilt from the current controls and metrics.
            if (m_State == ACProviderState.StartedNotDirty)
            {
                return;
            }
            else if (m_State == ACProviderState.StartedDirty)
            {
                StopCollection();
            }
            
            // create the server collection
            Obrotro.CpsSdk.ServerCollection collection = new Obrotro.CpsSdk.ServerCollection();
            foreach(Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl control in m_serverToControlMap.Values)
            {
                Obrotro.CpsSdk.Server sdkServer = control.Server.SdkObject;
                collection.Add(sdkServer);
            }

            // collect the metrics
            try
            {
                m_Collector = collection.GetMetricCollector();
                if (m_LeftMetric != null)
                {
                    // Left is added before right. HandleUpdate relies on this order when it reads
                    // results by index.
                    m_Collector.Metrics.Add(m_LeftMetric);
                    // The collector interval comes only from the left settings, divided by 60 to
                    // give minutes. It is set only when a left metric exists, and the right
                    // settings' interval is never applied.
                    m_Collector.RefreshIntervalInMinutes = m_LeftSettings.RefreshInterval / 60;
                }
                if (m_RightMetric != null)
                {
                    m_Collector.Metrics.Add(m_RightMetric);
                }
                m_Collector.Start();
                m_Collector.Update += HandleUpdate;

                // The state becomes StartedNotDirty only when the collector started without
                // throwing.
                m_State = ACProviderState.StartedNotDirty;
            }
            catch(Exception ex)
            {
                m_extension.SDKErrorHandler.HandleSdkException(ex);

                // Handle Connection Exception
                if(ex is ConnectionException)
                {
                    // After a connection failure, every control is switched to an error display.
                    this.HandleConnectionException(ex as ConnectionException);
                }
            }
        }

        /// <summary>
        /// Remove the server control, if its the only control stop the collection.
        /// </summary>
        /// <param name="control"></param>
        internal void RemoveControl(Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl control)
        {
            // Removing an unknown name does nothing. The server's AlarmChanged subscription stays,
            // so AlarmStateEventReceiver ignores names that are no longer in the map.
            m_serverToControlMap.Remove(control.Server.Name);

            if (m_State == ACProviderState.StartedNotDirty)
            {
                m_State = ACProviderState.StartedDirty;
            }
            // With no controls left, the metric ids are cleared. The next SetLeftMetric and
            // SetRightMetric then always count as changes.
            if(m_serverToControlMap.Count == 0)
            {
                // there are no controls so stop collection and store none
                this.StopCollection();

                m_LeftMetric = null;
                m_RightMetric = null;
            }
        }

        /// <summary>
        /// Update the settings for this provider.  This could mean restarting the 
        /// data collection.
        /// </summary>
        /// <param name="bar"></param>
        /// <param name="left"></param>
        internal void UpdateSettings(Obrotro.CMI.DWExtension.Types.ActiveContentBarSettings bar, bool left)
        {
            if (left)
            {
                // Only a left interval change restarts collection, because the collector interval
                // is taken from the left settings. m_LeftSettings must already be set.
                bool restart = (m_LeftSettings.RefreshInterval != bar.RefreshInterval);
                m_LeftSettings = bar;
                if (restart) 
                {
                    StopCollection();
                    Start();
                }

                // Recalculate the value - updating the settings and refreshing the display.
                foreach(Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl control in m_serverToControlMap.Values)
                {
                    // -1 leaves the other side untouched. The stored value is rescaled with the
                    // new settings.
                    UpdateControlValue(control, control.LeftMetricValue, -1);
                }
            }
            else
            {
                m_RightSettings = bar;

                // Recalculate the value - updating the settings and refreshing the display.
                foreach (Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl control in m_serverToControlMap.Values)
                {
                    UpdateControlValue(control, -1, control.RightMetricValue);
                }
            }        
        }

        /// <summary>
        /// Returns the settings for this provider.
        /// </summary>
        public Obrotro.CMI.DWExtension.Types.ActiveContentSettings Settings
        {
            get
            {
                return new Obrotro.CMI.DWExtension.Types.ActiveContentSettings(m_LeftSettings, m_RightSettings);
            }
        }
        #endregion

        #region Event handling

        private void HandleUpdate(Object source, ServerMetricCollectorUpdateEventArgs args)
        {
            try
            {
                CollectionOfIActiveContentControl lstActiveContentControl = new CollectionOfIActiveContentControl();
                foreach (ServerMetricCollectorUpdate update in args.Updates)
                {
                    // refresh the active content bar
                    Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl control;
                    Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server;
                    try
                    {
                        // A lookup failure for any server abandons the whole batch. Controls
                        // already updated are not refreshed on the host.
                        server = (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo)m_Farm.DiscoveredObjectsLookup.GetCmo(update.ServerTypedKey);
                        control = (server == null) ? null : (Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl)m_serverToControlMap[server.Name];
                    }
                    catch(Exception ex)
                    {
                        // don't think really have a alternative right now.
                        m_extension.SDKErrorHandler.HandleSdkException(ex);
                        return;
                    }

                    // The server or its control may have been removed while collection runs.
                    if (control == null)
                    {
                        continue;
                    }

                    // Results come back in the order the metrics were added. Left is at index 0
                    // when present, and right is at the next index, which is 0 if there is no left
                    // metric.
                    short index = 0;
                    double lhValue = -1, rhValue = -1;

                    // do the left side
                    if (m_LeftMetric != null)
                    {
                        try
                        {
                            // there was a counter left metric, so get the read state, which is index 0.
                            uint readState = (uint)update.Metrics[index].ReadResult;

                            // A ReadResult of 0 means the value is valid. Any other code is passed
                            // to the control as that side's error, and the value stays -1 so the
                            // bar height is unchanged.
                            if (readState == 0)
                            {
                                lhValue = update.Metrics[index].Value;
                            }
                            else
                            {
                                control.SetLeftErrorV2(readState);
                            }

                            index++;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // this should never happen, something has gone badly wrong
                        }
                    }

                    // do the right side
                    if (m_RightMetric != null)
                    {
                        try
                        {
                            uint readState = (uint)update.Metrics[index].ReadResult;

                            if (readState == 0)
                            {
                                rhValue = update.Metrics[index].Value;
                            } 
                            else
                            {
                                control.SetRightErrorV2(readState);
                            }
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // this should never happen, something has gone badly wrong
                        }
                    }

                    // Add common code here.
                    this.UpdateControlValue(control, lhValue, rhValue);

                    lstActiveContentControl.Add(control);
                }
                // Refresh Controls to trigger redraw.
                m_Host.RefreshControls(lstActiveContentControl);
            }
            catch (Exception ex)
            {
                // Don't let exceptions back up through the native stack
                DwTrace.WriteLine("Error handling active content updates this may be related to CPR 141238, Please add reproduction steps!");
                DwTrace.Exception(ex);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// -1 means "leave this side unchanged", so a real reading of exactly -1 is never shown.
        /// Bar height is value × ScaleFactor × MaxBarHeight / 100, rounded. For example, 50 × 1 ×
        /// 40 / 100 gives 20.
        /// </summary>
        private void UpdateControlValue(Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl control, double lhValue, double rhValue)
        {
            if (lhValue != -1)
            {
                int barValue = (int)Math.Round(lhValue * m_LeftSettings.ScaleFactor * (control.MaxBarHeight / 100.0));
                // A negative result is drawn as a full bar.
                if (barValue < 0)
                {
                    barValue = control.MaxBarHeight; // overflow
                }

                control.LeftMetricValue = lhValue;
                control.LhsBarHeight = barValue;
            }

            if (rhValue != -1)
            {
                int barValue = (int)Math.Round(rhValue * m_RightSettings.ScaleFactor * (control.MaxBarHeight / 100.0));
                if (barValue < 0)
                {
                    barValue = control.MaxBarHeight; // overflow
                }

                control.RightMetricValue = rhValue;
                control.RhsBarHeight = barValue;
            }
        }

        /// <summary>
        /// The collector is released and the state reset only if Stop succeeds. If it throws, both
        /// are kept.
        /// </summary>
        private void StopCollection()
        {
            if (m_Collector != null)
            {
                try
                {
                    m_Collector.Stop();
                    m_Collector = null;

                    m_State = ACProviderState.NotStarted;

                }
                catch (Exception ex)
                {
                    m_extension.SDKErrorHandler.HandleSdkException(ex);
                }
            }
        }

        private void HandleConnectionException(ConnectionException ex)
        {
            foreach(Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl control in m_serverToControlMap.Values)
            {
                // The error is chosen from the inner exception's message text. The same text is
                // applied to every control.
                string error = ex.InnerException.Message;

                // When the message contains this code, every control shows the access-denied
                // state; any other message shows the COM error state.
                if (error.Contains("0x80000016"))
                {
                    string restartError = Localisation.LocalisedString.Load("$StateAccessDenied", control.Server.Name);
                    if (m_LeftMetric != null)
                    {
                        control.SetLeftError(Obrotro.CMI.DWExtension.WMI.WMIBase.State.AccessDenied, 0, restartError, error);
                    }
                    if (m_RightMetric != null)
                    {
                        control.SetRightError(Obrotro.CMI.DWExtension.WMI.WMIBase.State.AccessDenied, 0, restartError, error);
                    }
                }
                else
                {
                    string comError = Localisation.LocalisedString.Load("$StateComError", control.Server.Name);
                    if (m_LeftMetric != null)
                    {
                        control.SetLeftError(Obrotro.CMI.DWExtension.WMI.WMIBase.State.ComError, 0, comError, error);                        
                    }
                    if (m_RightMetric != null)
                    {
                        control.SetRightError(Obrotro.CMI.DWExtension.WMI.WMIBase.State.ComError, 0, comError, error);
                    }
                }
            }
        }

        void AlarmStateEventReceiver(object sender, Types.AlarmStateChangedEventArgs e)
        {
            if (!m_serverToControlMap.Contains(e.Server.Name))
            {
                return;
            }

            Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl control = (Obrotro.CMI.DWExtension.Controls.ServerActiveContentControl)m_serverToControlMap[e.Server.Name];
            
            // Previous is checked first. A server leaving ServerDown shows waiting until the next
            // collector update, and only a server entering ServerDown gets the down text.
            if (e.Previous == AlarmState.ServerDown)
            {
                if (m_LeftMetric != null)
                {
                    control.SetLeftError(Obrotro.CMI.DWExtension.WMI.WMIBase.State.ConnectedWaiting, 0, "", "");
                }
                if (m_RightMetric != null)
                {
                    control.SetRightError(Obrotro.CMI.DWExtension.WMI.WMIBase.State.ConnectedWaiting, 0, "", "");
                }
            }
            else if (e.Current == AlarmState.ServerDown)
            {
                string errorMessage = Localisation.LocalisedString.Load("$ServerDownCmoDescription");                
                if (m_LeftMetric != null)
                {
                    control.SetLeftError(Obrotro.CMI.DWExtension.WMI.WMIBase.State.ServerDown, 0, errorMessage, null);
                }
                if (m_RightMetric != null)
                {
                    control.SetRightError(Obrotro.CMI.DWExtension.WMI.WMIBase.State.ServerDown, 0, errorMessage, null);
                }
            }
        }

        #endregion

        #region Members

        private Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo m_Farm;
        private IActiveContentHost m_Host;

        /// <summary>
        /// Keyed by server name using the string's own equality, so names that differ only by case
        /// are separate entries.
        /// </summary>
        ListDictionary m_serverToControlMap;

        // currently only left and right are supported so storing the objects as members is simples and less
        // costly than an array
        MetricId m_LeftMetric;
        MetricId m_RightMetric;

        Obrotro.CMI.DWExtension.Types.ActiveContentBarSettings m_LeftSettings;
        Obrotro.CMI.DWExtension.Types.ActiveContentBarSettings m_RightSettings;

        ServerMetricCollector m_Collector;

        // provider state
        private ACProviderState m_State;

        DWCmiExtension m_extension;

        #endregion
    }
}
