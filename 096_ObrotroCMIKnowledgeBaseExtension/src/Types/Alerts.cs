using System;
using System.Threading;
using System.Collections;
using Obrotro.CMI.CmiInterface;
using Obrotro.SMA;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Alert;
using Alert = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Alert;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
	/// <summary>
	/// Keeps the alerts currently raised for one alert scope. A background thread subscribes to
	/// alert events, keeps the tables in step and passes raised and cleared alerts to the discovery
	/// state.
	/// </summary>
	public class Alerts : IDisposable
	{
		#region Local data
		private const int SUBSCRIBE_DELAY = 100;	/* Initial delay before starting listener when in subscribe mode. */
		private const int TIMEOUT = 30000;	/* Listener wait for event timeout. */
		private const int SLEEP_INC = 5000;		/* Increment for delay between retries. */
		private const int MAX_SLEEP_TIME = 120000;	/* Max delay between retries. */

		private AlertScope m_parentAlertScope;
		private ISma m_sma;
		/// <summary>
		/// Keyed by alert key. Several keys can map to the same merged singleton Cmo, so one Cmo
		/// may appear more than once among the values.
		/// </summary>
		private Hashtable m_alertKeyToAlertCmo = new Hashtable();
		/// <summary>
		/// Keyed by singleton key. Holds the first Cmo raised for that key, which later raises with
		/// the same key are merged into.
		/// </summary>
		private Hashtable m_singletons = new Hashtable();
		private bool m_terminateUpdates;
		private bool m_isSubscribed;
		#endregion Local data
		
		public Alerts(AlertScope parentAlertScope)
		{
			m_parentAlertScope = parentAlertScope;

			m_sma = this.AlertScope.SMACommsInfo.GetISma();
			if (m_sma == null)
			{
				throw new SmaException();
			}

			// The listener thread starts only after an ISma was obtained. Otherwise the
			// constructor throws SmaException and no thread runs.
			Thread subscribeThread = new Thread(new ThreadStart(SubscribeToUpdates));
			subscribeThread.Start();
		}


		public void Dispose()
		{
			// Only sets the flag. The listener stops after its current wait or retry sleep ends,
			// which can take up to TIMEOUT or the current backoff.
			m_terminateUpdates = true;
		}


		#region Public properties

		public AlertScope AlertScope
		{
			get { return m_parentAlertScope; }
		}


		public bool IsSubscribed
		{
			get { return m_isSubscribed; }
			// Only false is accepted. It makes the listener subscribe again on its next pass, and
			// only the listener sets the flag to true, after a successful Subscribe.
			set 
			{
				if (!value)
				{
					m_isSubscribed = false;
				}
			}
		}

		#endregion Public properties

		#region Public Methods and Properties

		/// <summary>
		/// ALert Cmos currently raised on the channel.
		/// </summary>
		public Alert.Cmo[] CurrentAlerts
		{
			get
			{
				// Returns a snapshot copy. A merged singleton appears once for each alert key it
				// holds.
				lock (m_alertKeyToAlertCmo.SyncRoot)
				{
					Alert.Cmo[] currentAlerts = new Alert.Cmo[m_alertKeyToAlertCmo.Count];
					m_alertKeyToAlertCmo.Values.CopyTo(currentAlerts, 0);
					return currentAlerts;
				}
			}
		}


		#region Public methods
		
		/// <summary>
		/// Resolve given alerts.
		/// </summary>
		/// <param name="alerts">Alerts to resolve.</param>
		public void ResolveAlerts(CollectionOfICmo alerts)
		{
			// Null or empty input makes no call to SMA.
			if (alerts != null && alerts.Count > 0)
			{
				int alertsCount = alerts.Count;
				AlertIdentifier[] alertIds = new AlertIdentifier[alertsCount];

				for (int i = 0; i < alertsCount; ++i)
				{
					alertIds[i] = new AlertIdentifier();
					Alert.Cmo alertCmo = alerts[i] as Alert.Cmo;
					// An alert with a zero ID or no server name still takes its slot, with the
					// identifier's default values.
					if (alertCmo.AlertID != 0 && alertCmo.ServerName != null)
					{
						alertIds[i].AlertId = alertCmo.AlertID;
						alertIds[i].ServerName = alertCmo.ServerName;
					}
				}

				m_sma.ResolveAlerts(alertIds);
			}
		}


		/// <summary>
		/// Whether ReleaseCappedAlerts is supported.
		/// </summary>
		public bool ReleaseCappedAlertsSupported
		{
			get 
			{
				ISma2 sma = m_sma as ISma2;
				// True only when the SMA object also implements ISma2.
				return sma == null ? false : true;
			}
		}


		/// <summary>
		/// Release all alerts capped by the given alert.
		/// </summary>
		/// <param name="alert">The capping alert.</param>
		public void ReleaseCappedAlerts(Alert.Cmo alert)
		{
			ISma2 sma = m_sma as ISma2;
			if (sma != null)
			{
				// Does nothing when ISma2 is not supported.
				sma.ReleaseCappedAlerts(alert.ServerName, alert.AlertID);
			}
		}


		/// <summary>
		/// Stops the update and rollover subscription thread.
		/// </summary>
		public void StopListeners()
		{
			m_terminateUpdates = true;
		}
#endregion Public methods

#endregion Public Methods and Properties

#region Private methods

		private void SubscribeToUpdates()
		{
			ISmaAlertEvents iAlertEvents = null;
			bool firstTime = true;

			m_isSubscribed = false;

			/* Don't subscribe straight away; wait for the admin channel to start, so it may respond. */
			Thread.Sleep(SUBSCRIBE_DELAY);

			int sleepDurationMillis = 0;
			// Each failure adds SLEEP_INC before the next try: 5 s, 10 s and so on, stopping at
			// 120 s after 24 failures.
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
							iAlertEvents = m_parentAlertScope.SMACommsInfo.GetISmaAlertEventsForServer();
							if (iAlertEvents == null)
							{
								throw new SmaException();
							}

							iAlertEvents.Subscribe();

							m_isSubscribed = true;
							// Every new subscription makes its first batch a full resync, not a
							// delta.
							firstTime = true;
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
						AlertEvent[] alertEventData = iAlertEvents.WaitForEvents(TIMEOUT);


						//check whether we should terminate updates
						if (m_terminateUpdates)
						{
							// Uses continue, not break, so the loop condition ends the loop and
							// Unsubscribe still runs.
							continue;
						}

						//reset the sleep delay
						sleepDurationMillis = 0;

						if (alertEventData != null)
						{
							#region CollectionOfICmo instances to hold alerts to be passed up to the discovery manager

							CollectionOfICmo clearedAlerts; 

							CollectionOfICmo raisedAlerts = new CollectionOfICmo();
							#endregion CollectionOfICmo instances to hold alerts to be passed up to the discovery manager
							#region if this is a subscribe then generate alert raised events for all currently raised aletrs and do not pass on the alert raised information further

							// The first batch after subscribing is taken as the full set of raised
							// alerts and reconciled with what is held.
							if (firstTime)
							{
								//On the first subscription cancel all currently raised alerts that don't correspond to alerts raised after the subscription
								firstTime = false;

								clearedAlerts = new CollectionOfICmo();

								//copy current alerts into an arrayList
								ArrayList copyOfAlerts = new ArrayList();
								foreach (Alert.Cmo alertCmo in m_alertKeyToAlertCmo.Values)
								{
									copyOfAlerts.Add(alertCmo);
								}

								//iterate through subscribe alert data removing active alerts as they are found in the subscribe data.
								foreach (AlertEvent alertEvent in alertEventData)
								{
									AlertEvent alert = alertEvent;
									switch (alert.Type)
									{
											#region AlertRaised
										case AlertEventType.AlertRaised:
											Alert.Cmo alertCmo = Alert.Cmo.CreateInstance(alert.Alert, m_parentAlertScope);
											
											// An alert that is already held is neither added again
											// nor reported again.
											if (copyOfAlerts.Contains(alertCmo))	//remove from array of current alerts
											{
												copyOfAlerts.Remove(alertCmo);
											}
											else
											{
												ProcessAlertRaised(alertCmo, raisedAlerts);
											}
											break;
											#endregion AlertRaised

											#region AlertEventType.AlertCleared:
										case AlertEventType.AlertCleared:
											ProcessAlertCleared(alert.Alert.ServerName, alert.Alert.AlertId, clearedAlerts);
											// Iterates over a copy because the list is modified
											// inside the loop.
											foreach (Alert.Cmo oldAlertCmo in copyOfAlerts.ToArray())
											{
												if (oldAlertCmo.AlertID == alert.Alert.AlertId && oldAlertCmo.ServerName == alert.Alert.ServerName)
												{
													//robustness in multiple farm situations
													copyOfAlerts.Remove(oldAlertCmo);
												}
											}
											break;
											#endregion AlertEventType.AlertCleared:
									}
								}

								//remove all old alerts
								foreach (Alert.Cmo oldAlertCmo in copyOfAlerts)
								{
									ProcessAlertCleared(oldAlertCmo.ServerName, oldAlertCmo.AlertID, clearedAlerts);
								}
							}
							#endregion if this is a subscribe then generate alert raised events for all currently raised alerts and do not pass on the alert raised info further
							#region update udp

							else	//not the first time, everything else
							{
								clearedAlerts = new CollectionOfICmo();

								foreach (AlertEvent alertEvent in alertEventData)
								{
									AlertEvent alert = alertEvent;
									switch (alert.Type)
									{
										case AlertEventType.AlertRaised:
											Alert.Cmo alertCmo = Alert.Cmo.CreateInstance(alert.Alert, m_parentAlertScope);

											ProcessAlertRaised(alertCmo, raisedAlerts);

											break;

										case AlertEventType.AlertCleared:
											ProcessAlertCleared(alert.Alert.ServerName, alert.Alert.AlertId, clearedAlerts);
											break;

										default:
											break;
									}
								}
							}

							#endregion update udp
							/*Now we should have two CollectionOfICmo instances with cleared and raised alerts.
							  We have to pass these up to the discoveryManager */
							if (raisedAlerts.Count > 0)
							{
								// Raised alerts are passed on before cleared ones. Cleared alerts
								// are told apart only by the AlarmState set in
								// ProcessAlertCleared.
								m_parentAlertScope.DiscoveryState.RaiseAlerts(raisedAlerts);
							}
							if (clearedAlerts.Count > 0)
							{
								m_parentAlertScope.DiscoveryState.RaiseAlerts(clearedAlerts);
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
				// Failures while unsubscribing are ignored.
				iAlertEvents.Unsubscribe();
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Handles the given Alert raised occurances, performing CMO merging.
		/// </summary>
		/// <param name="alertCmo">Alert that has been raised.</param>
		/// <param name="raisedAlerts">Will have alert Cmo added to it.</param>
		private void ProcessAlertRaised(Alert.Cmo alertCmo, CollectionOfICmo raisedAlerts)
		{
			//merge singleton alerts
			bool raiseEvent = true;
			// Example: two raises share a SingletonKey but have different alert keys. The second
			// is added to the first through AddSingleton, its key maps to the first Cmo, and the
			// first Cmo is reported again.
			lock (m_alertKeyToAlertCmo.SyncRoot)
			if (alertCmo.SmaAlertPrototypeCmo != null && alertCmo.SmaAlertPrototypeCmo.Singleton)
			{
				Alert.Cmo existingAlertCmo = m_singletons[alertCmo.SingletonKey] as Alert.Cmo;
				if (existingAlertCmo != null)
				{
					raiseEvent = false;

					existingAlertCmo.AddSingleton(alertCmo);
					m_alertKeyToAlertCmo[alertCmo.AlertKey] = existingAlertCmo;

					raisedAlerts.Add(existingAlertCmo);
				}
				else
				{
					m_singletons[alertCmo.SingletonKey] = alertCmo;
				}
			}

			//create new alert, if there isn't one currently corresponding to the given key
			lock (m_alertKeyToAlertCmo.SyncRoot)
			if (raiseEvent && m_alertKeyToAlertCmo[alertCmo.AlertKey] == null)
			{
				raisedAlerts.Add(alertCmo);
				m_alertKeyToAlertCmo[alertCmo.AlertKey] = alertCmo;
			}
		}


		/// <summary>
		/// Handles cleared alert occurances.
		/// </summary>
		/// <param name="serverName">Server name from the ALERT structure.</param>
		/// <param name="alertId">Alert ID from the ALERT structure.</param>
		/// <param name="clearedAlerts">Collection which will have the appropriate Alert Cmos added to it.</param>
		private void ProcessAlertCleared(String serverName, int alertId, CollectionOfICmo clearedAlerts)
		{
			//remove the appropriate Cmo from the table
			String alertKey = CmoTypes.Alert.Cmo.GenerateAlertKey(serverName, alertId);
			// A key that is not held, such as an alert already cleared, is ignored.
			Alert.Cmo alertCmo = m_alertKeyToAlertCmo[alertKey] as Alert.Cmo;
			if (alertCmo != null)
			{
				//remove from table - although note that there may be other alerts using
				//this key who will also need to be cleared.
				lock (m_alertKeyToAlertCmo.SyncRoot)
				try
				{
					// Clearing any key of a merged singleton removes every key it absorbed, its
					// singleton entry and its own key, so the whole merged alert clears at once.
					foreach (String singletonAlertKey in alertCmo.SingletonAlertKeys)
					{
						m_alertKeyToAlertCmo.Remove(singletonAlertKey);
					}
					if (alertCmo.SingletonKey != null)
					{
						m_singletons.Remove(alertCmo.SingletonKey);
					}
					m_alertKeyToAlertCmo.Remove(alertCmo.AlertKey);

					//set alarm state and add to collection to be raised
					alertCmo.AlarmState = AlarmState.AlertCleared;
					// Exceptions during removal are swallowed, so that alert is then not reported
					// as cleared.
					clearedAlerts.Add(alertCmo);
				}
				catch (Exception)
				{
				}
			}
		}

		#endregion Private methods
	}
}
