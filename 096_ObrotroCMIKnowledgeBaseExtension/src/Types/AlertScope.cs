using System;
using System.Threading;
using System.Collections;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.SMA;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
	/// <summary>
	/// Per-farm holder of the SMA connection info, alert prototypes, database, alert configuration
	/// and alerts. A listener thread turns SMA configuration events into the events below.
	/// </summary>
	public class AlertScope : IDisposable
	{
		#region Local data

		private const int SUBSCRIBE_DELAY = 100;	/* Initial delay before starting listener when in subscribe mode. */
		private const int TIMEOUT = 30000;	/* Listener wait for event timeout. */
		private const int SLEEP_INC = 5000;		/* Increment for delay between retries. */
		private const int MAX_SLEEP_TIME = 120000;	/* Max delay between retries. */

		private CMIExtension m_extension;
		private SMACommsInfo m_smaCommsInfo;
		private CompanyDatabase m_companyDb;
		private AlertsConfig m_alertsConfig;
		private AdminInfo m_adminInfo;
		/// <summary>
		/// Keyed by AlertTypeGUID. Add throws on a duplicate, so only one of the initialise methods
		/// may run on an instance.
		/// </summary>
		Hashtable m_smaAlertPrototypes = new Hashtable();
		Alerts m_alerts;

		private bool m_terminateUpdates;
		private bool m_isSubscribed;

		/// <summary>
		/// Event used for signalling completion of initialisation
		/// </summary>
		private ManualResetEvent m_ResetEvent;
		private DiscoveryState m_discoveryState;
		#endregion Local data

		#region internal and private properties

		internal DiscoveryState DiscoveryState
		{
			get	{ return m_discoveryState; }
		}


		public CompanyDatabase CompanyDatabase
		{
			get { return m_companyDb; }
		}


		public AlertsConfig AlertsConfig
		{
			get { return m_alertsConfig; }
		}


		public SMACommsInfo SMACommsInfo
		{
			get { return m_smaCommsInfo; }
		}

		#endregion internal and private properties

		#region external properties and methods

		public CmoTypes.Farm.Cmo Farm
		{
			get { return m_smaCommsInfo.Farm; }
		}
	

		/// <summary>
		/// Extension object.
		/// </summary>
		public CMIExtension CMIExtension
		{
			get { return m_extension; }
		}


		/// <summary>
		/// Whether SMA is currently avaliable: running and WMI available.
		/// </summary>
		public bool IsSmaAvailable
		{
			get { return m_smaCommsInfo.IsSmaAvailable; }
		}


		/// <summary>
		/// Whether SMA has even been checked whether to see if it exists.
		/// </summary>
		public bool WasSmaChecked
		{
			get { return m_smaCommsInfo.WasSmaChecked; }
		}


		internal AdminInfo AdministratorInformation
		{
			get { return m_adminInfo; }
		}


		/// <summary>
		/// Alert prototypes as currently held by this alert scope. Known by their Alert Type GUIDs.
		/// </summary>
		public Hashtable SmaAlertPrototypes
		{
			get { return m_smaAlertPrototypes; }
		}


		/// <summary>
		/// Handles and interface with SMA, handling Alert Raising, Clearing and hiding.
		/// </summary>
		public Alerts Alerts
		{
			get { return m_alerts; }
		}


		/// <summary>
		/// Whether we have already exited discovery this pass with 
		/// an error and whether we have error information.
		/// </summary>
		public ErrorInformation DiscoveryErrorInformation
		{
			get { return m_smaCommsInfo.DiscoveryErrorInformation; }
		}
		#endregion external properties and methods

		#region Delegate event handling

		#region SMA Configuration

		/// <summary>
		/// Handlers of these events run on the configuration listener thread, not on the caller's
		/// thread.
		/// </summary>
		public event SmaEnabledEventHandler SmaEnabledUpdate;
		protected virtual void OnSmaEnabledUpdate(SmaEnabledEventArgs args) 
		{
			if (SmaEnabledUpdate != null) SmaEnabledUpdate(this, args);
		}


		public event AlertEnabledEventHandler AlertEnabledUpdate;
		protected virtual void OnAlertEnabledUpdate(AlertEnabledEventArgs args) 
		{
			if (AlertEnabledUpdate != null) AlertEnabledUpdate(this, args);
		}


		public event VariableChangedEventHandler VariableChangedUpdate;
		protected virtual void OnVariableChangedUpdate(VariableChangedEventArgs args) 
		{
			if (VariableChangedUpdate != null) VariableChangedUpdate(this, args);
		}

		public event ConnectionChangedEventHandler ConnectionChangedUpdate;
		protected virtual void OnConnectionChangedUpdate(ConnectionChangedEventArgs args) 
		{
			if (ConnectionChangedUpdate != null) ConnectionChangedUpdate(this, args);
		}


		public event EventHandler ObdaChangedUpdate;
		protected virtual void OnObdaChangedUpdate(EventArgs args) 
		{
			if (ObdaChangedUpdate!= null) ObdaChangedUpdate(this, args);
		}


		#endregion SMA Configuration
		#endregion Delegate methods

		public AlertScope(CMIExtension extension, CmoTypes.Farm.Cmo farmCmo, DiscoveryState discoveryState)
		{
			m_extension = extension;
			
			m_smaCommsInfo = new SMACommsInfo(farmCmo);

			m_discoveryState = discoveryState;

			// Gives the farm Cmo a back-reference to this scope.
			farmCmo.AlertScope = this;
		}


		#region Initialise Methods

		/// <summary>
		/// Initialise the spawned alert scope object.
		/// </summary>
		public void InitialiseWithoutListeners()
		{
			//copy generic alert prototypes into our local instance
			foreach (SmaAlertPrototypeCmo genericProtoCmo in this.CMIExtension.AllSmaAlertPrototypes)
			{
				// Each farm gets its own clone, so status and farm can be set without changing the
				// extension-wide prototype. All start Disabled because no listener runs in this
				// mode.
				SmaAlertPrototypeCmo alertPrototypeCmo = (SmaAlertPrototypeCmo)genericProtoCmo.Clone();
				alertPrototypeCmo.Status = AlertPrototypeStatus.Disabled;
				alertPrototypeCmo.Farm = this.Farm;
				SmaAlertPrototypes.Add(alertPrototypeCmo.AlertTypeGUID, alertPrototypeCmo);
			}
		}


		/// <summary>
		/// Set up alert specific objects.
		/// </summary>
		public void InitialiseListeners(ManualResetEvent resetEvent)
		{
			// When SMA is unavailable nothing is set up, and database, configuration and alerts
			// stay null.
			if (IsSmaAvailable)
			{
				try
				{
					//Verify whether we have administrator rights
					m_adminInfo = new AdminInfo(m_smaCommsInfo.Farm.CurrentConnectionServer.Name);
					bool haveAdminPrivilege = false;
					if (m_adminInfo != null)
					{
						// Without the maintenance mode privilege, every prototype is marked as not
						// editable.
						haveAdminPrivilege = m_adminInfo.HasPrivilege(MetaFrameCOM.MetaFrameAdminPrivilege.mfAdminPrivilegeHasMaintenanceMode);
					}

					//copy generic alert prototypes into our local instance
					foreach (SmaAlertPrototypeCmo genericProtoCmo in this.CMIExtension.AllSmaAlertPrototypes)
					{
						SmaAlertPrototypeCmo alertPrototypeCmo = (SmaAlertPrototypeCmo)genericProtoCmo.Clone();
						alertPrototypeCmo.Farm = this.Farm;

						//disable those that we haven't got the correct privileges for
						if (haveAdminPrivilege == false)
						{
							alertPrototypeCmo.Status = AlertPrototypeStatus.CannotEditAdministratorPermissions;
						}

						SmaAlertPrototypes.Add(alertPrototypeCmo.AlertTypeGUID, alertPrototypeCmo);
					}


					m_companyDb = new CompanyDatabase(this);
					m_alertsConfig = new AlertsConfig(this);
					// The Alerts constructor starts its own listener thread. It throws
					// SmaException when no ISma can be got, which disables the scope below.
					m_alerts = new Alerts(this);

					m_companyDb.DatabaseConfigurationChanged += new EventHandler(DbConfigurationChanged);

					// Must be stored before the configuration thread starts, because the thread
					// reads it first.
					m_ResetEvent = resetEvent;


					#region setup configuration update listener
					Thread subscribeThread = new Thread(new ThreadStart(SubscribeToConfigurationUpdates));
					subscribeThread.Start();
					#endregion setup configuration update listener
				
				}
				catch (SmaException)	//SMA has just stopped between the check and now
				{
					// Any SmaException raised above, including one from a constructor, drops
					// everything set up so far.
					DisableAlertScope();
				}
				catch (Exception)
				{
					//ignore unknown errors from this point
				}
			}
		}

		#endregion Initialise Methods

		#region Public Methods

		/// <summary>
		/// Stops the update and rollover subscription thread.
		/// </summary>
		public void StopListeners()
		{
			m_terminateUpdates = true;
			if (m_alerts!= null)
			{
				m_alerts.StopListeners();
			}
		}
		#endregion Public Methods

		#region Private Methods

		private void SubscribeToConfigurationUpdates()
		{
			ISmaConfigEvents iConfigEvents = null;
	   
			m_isSubscribed = false;

			/* Don't subscribe straight away; wait for the admin channel to start, so it may respond. */
			Thread.Sleep(SUBSCRIBE_DELAY);

			// Wait for Alert Manager intialization
			if (m_ResetEvent != null)
			{
				// Blocks until the reset event is signalled, with no timeout.
				m_ResetEvent.WaitOne();
			}

			int sleepDurationMillis = 0;
			while (!m_terminateUpdates)
			{
				try
				{
					#region sleep if the last attempt at subscribing has failed
					if (sleepDurationMillis > 0)
					{
						Thread.Sleep(sleepDurationMillis);

						if (m_terminateUpdates)
						{
							break;
						}
					}
					#endregion sleep if the last attempt at subscribing has failed

					#region subscribe if not already subscribed
					if (!m_isSubscribed)
					{
						try
						{
							//Get the appropriate sma and subscribe
							iConfigEvents = m_smaCommsInfo.GetISmaConfigEventsForServer();
							if (iConfigEvents == null)
							{
								throw new SmaException();
							}

							iConfigEvents.Subscribe(7);

							m_isSubscribed = true;
						}
						catch (Exception)
						{
							//an error has occurred and we cannot subscribe; increment the sleep duration and try again
							if (sleepDurationMillis < MAX_SLEEP_TIME)
							{
								sleepDurationMillis += SLEEP_INC;
							}
						}
					}
					#endregion subscribe if not already subscribed

					if (m_isSubscribed)
					{
						#region if subscribed then wait for and process alert events.
						//block and wait for updates
						ConfigEvent[] eventData = iConfigEvents.WaitForEvents(TIMEOUT);

						//check whether we should terminate updates
						if (m_terminateUpdates)
						{
							// Uses continue, not break, so the loop condition ends the loop and
							// Unsubscribe still runs.
							continue;
						}

						//reset the sleep delay
						sleepDurationMillis = 0;

						if (eventData != null)
						{
							foreach (ConfigEvent e in eventData)
							{
								// Each event has its own try, so a bad cast or a failing handler
								// skips only that event, not the rest of the batch.
								try
								{
									switch (e.Type)
									{
										case ConfigEventType.SmaEnableChange:
											SmaEnableChange enableChange = (SmaEnableChange) e.Data;
											// Only EnabledTypeYes counts as enabled. Any other
											// value is reported as disabled.
											this.OnSmaEnabledUpdate(new SmaEnabledEventArgs(enableChange.Enabled == EnabledType.EnabledTypeYes));
											break;

										case ConfigEventType.AlertTypeChange:
											AlertTypeChange alertTypeChange = (AlertTypeChange) e.Data;
											// A TypeGuid that is not a valid GUID string throws
											// here, and only this event is skipped.
											this.OnAlertEnabledUpdate(new AlertEnabledEventArgs(new Guid(alertTypeChange.TypeGuid), alertTypeChange.Enabled == EnabledType.EnabledTypeYes));
											break;

										case ConfigEventType.VariableChange:
											VariableChange variableChange = (VariableChange) e.Data;
											this.OnVariableChangedUpdate(new VariableChangedEventArgs(variableChange.Name, variableChange.Value));
											break;

										case ConfigEventType.KbConnectionStringChange:
											KbConnectionStringChange databaseChange = (KbConnectionStringChange) e.Data;
											this.OnConnectionChangedUpdate(new ConnectionChangedEventArgs(databaseChange.ConnectionString));
											break;

										case ConfigEventType.KbObdaChange:							
											if (m_adminInfo != null)
											{
												// Admin info is refreshed before the farm is
												// reported changed and before prototype status is
												// worked out again.
												m_adminInfo.Refresh();
											}
											m_extension.DiscoveryManager.NoteCmoChanged(this.Farm, NotificationFlags.PropertiesChanged);

											bool haveAdminPrivilege = false;
											if (m_adminInfo != null)
											{
												haveAdminPrivilege = m_adminInfo.HasPrivilege(MetaFrameCOM.MetaFrameAdminPrivilege.mfAdminPrivilegeHasMaintenanceMode);
											}

											// Alerts need to be refreshed due to permissions change.
											foreach (SmaAlertPrototypeCmo genericProtoCmo in m_extension.AllSmaAlertPrototypes)
											{
												// Copy status to refreshed list
												SmaAlertPrototypeCmo alertPrototypeCmo = (SmaAlertPrototypeCmo)SmaAlertPrototypes[genericProtoCmo.AlertTypeGUID];
												if (haveAdminPrivilege)
												{
													// With the privilege, the extension-wide status
													// replaces any status held locally.
													alertPrototypeCmo.Status = genericProtoCmo.Status;
												}
												else
												{
													alertPrototypeCmo.Status = AlertPrototypeStatus.CannotEditAdministratorPermissions;
												}
												// Refresh tasl and rollover enabled states
												alertPrototypeCmo.UpdateTasksAndRollovers();
											}

											// Obda changed so report it
											OnObdaChangedUpdate(EventArgs.Empty);

											// re-subscribe due to possible unload of alert listeners
											m_isSubscribed = false;
											// Clearing both flags makes both listener threads
											// subscribe again. The alert listener then treats its
											// next batch as a full resync.
											m_alerts.IsSubscribed = false;

											break;
									}
								}
								catch (Exception)
								{
								}
							}
						}
						#endregion if subscribed then wait for and process alert events.
					}
				}
				catch (Exception)
				{
					//max number of retries exceeded - keep sleeping
					m_isSubscribed = false;
					if (sleepDurationMillis < MAX_SLEEP_TIME)
					{
						sleepDurationMillis += SLEEP_INC;
					}
				}
			}

			try
			{
				iConfigEvents.Unsubscribe();
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Disable all Alert Scope fetures due to and error.
		/// </summary>
		private void DisableAlertScope()
		{
			// Stops the configuration listener if it is running, and drops every member so nothing
			// further is set up.
			m_terminateUpdates = true;

			m_extension = null;
			m_smaCommsInfo = null;
			m_adminInfo = null;
			m_smaAlertPrototypes.Clear();			
			m_companyDb = null;
			m_alertsConfig = null;
			m_alerts = null;
		}

		#endregion Private Methods

        /// <summary>
        /// Tells the extension that the knowledge tasks and rollovers of this farm have been updated.
        /// </summary>
        private void DbConfigurationChanged(Object sender, EventArgs args)
		{
			// Runs on whichever thread raises the database event.
			m_extension.NotifyKnowledgeTasksAndRolloversUpdated(this.Farm.Name);
		}


		public void Dispose()
		{
			m_terminateUpdates = true;

			// Removing with a new delegate instance works, because delegates compare equal by
			// target and method. It is removed before the database is disposed.
			if (m_companyDb != null)
			{
				m_companyDb.DatabaseConfigurationChanged -= new EventHandler(DbConfigurationChanged);
				m_companyDb.Dispose();
			}
			m_companyDb = null;
			// These members may be null when InitialiseListeners did not complete, so each is
			// checked before use.
			if (m_alerts != null) m_alerts.Dispose();
			m_alerts = null;
			if (m_alertsConfig != null) m_alertsConfig.Dispose();
			m_alertsConfig = null;
			if (m_smaCommsInfo != null) m_smaCommsInfo.Dispose();
			m_smaCommsInfo = null;
			m_adminInfo = null;
			m_extension = null;
			m_smaAlertPrototypes.Clear();
		}
	}


	public class SmaEnabledEventArgs : EventArgs
	{
		#region local data
		private bool m_smaEnabled;
		#endregion local data
		#region Public methods
		public bool SmaEnabled
		{
			get { return m_smaEnabled; }
		}
		#endregion Public methods

		public SmaEnabledEventArgs(bool smaEnabled)
		{
			m_smaEnabled = smaEnabled;
		}
	}


	public class AlertEnabledEventArgs : EventArgs
	{
		#region local data
		private Guid m_alertType;
		private bool m_enabled;
		#endregion local data
		#region Public properties
		public Guid AlertType
		{
			get { return m_alertType; }
		}


		public bool Enabled
		{
			get { return m_enabled; }
		}
		#endregion Public properties

		public AlertEnabledEventArgs(Guid alertType, bool enabled)
		{
			m_alertType = alertType;
			m_enabled = enabled;
		}
	}


	public class VariableChangedEventArgs : EventArgs
	{
		#region local data
		private String m_name;
		private String m_val;
		#endregion local data
		#region Public properties
		public String Name
		{
			get { return m_name; }
		}


		public String Value
		{
			get { return m_val; }
		}
		#endregion Public properties

		public VariableChangedEventArgs(String name, String val)
		{
			m_name = name;
			m_val = val;
		}
	}


	public class ConnectionChangedEventArgs : EventArgs
	{
		#region local data
		private String m_connection;
		#endregion local data
		#region Public properties
		public String ConnectionString
		{
			get { return m_connection; }
		}
		#endregion Public properties

		public ConnectionChangedEventArgs(String connection)
		{
			m_connection = connection;
		}
	}
}
