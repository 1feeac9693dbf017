/*
 * Keeps a cache of the configuration variables of each SMA alert prototype in an alert scope,
 * keyed first by alert type GUID and then by variable name, and writes changes through to the
 * scope's SMA configuration. The constructor fills the cache with each prototype's default values
 * and subscribes to three scope events. Those handlers keep the cache, the SMA enabled flag and
 * prototype statuses current, so the cache changes when VariableChanged reports a value, not when
 * a write is made. Reads and writes need SMA to be enabled, and Dispose detaches the handlers.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
	/// <summary>
	/// Holds the configuration variables of the SMA alert prototypes of an alert scope.
	/// </summary>
	public class AlertsConfig : IDisposable
	{
        #region Lifecycle

		public AlertsConfig( AlertScope alertScope )
		{
			if ( alertScope == null )
				throw new ArgumentNullException( "alertScope" );
			m_alertScope = alertScope;
			
			// When SMA is not available, nothing is seeded or subscribed and m_isSmaEnabled stays
			// false, so every get or set through the indexer throws SmaEnabledException.
			if ( alertScope.IsSmaAvailable )
			{
				foreach( Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes.SmaAlertPrototypeCmo alertPrototype in m_alertScope.SmaAlertPrototypes.Values )
				{
                    foreach (string sKey in alertPrototype.ConfigurationVariables)
                    {
                        getVariableTable(alertPrototype.AlertTypeGUID)[sKey] = alertPrototype.GetDefaultConfigurationVariableValue(sKey);
                    }	
				}

				m_smaConfiguration = m_alertScope.SMACommsInfo.GetISmaConfiguration();
				if (m_smaConfiguration == null)
				{
					// This is thrown after the defaults are seeded but before any event handler is
					// attached.
					throw new SmaException();
				}

				m_isSmaEnabled = m_smaConfiguration.IsSmaEnabled();
				m_alertScope.SmaEnabledUpdate += new SmaEnabledEventHandler( SmaEnableChanged );
				m_alertScope.AlertEnabledUpdate += new AlertEnabledEventHandler( AlertTypeEnableChanged );
				m_alertScope.VariableChangedUpdate += new VariableChangedEventHandler( VariableChanged );
			}
		}
        #endregion

        #region Public Methods and Properties
        /// <summary>
        /// The indexer used by the alert prototypes to get and set the enabled
        /// state and the configuration info.
        /// </summary>
		public string this[ Guid alertTypeGuid, string key ]
		{
			get
			{
				return GetAlertConfig( alertTypeGuid, key );
			}
			set
			{
				SetAlertConfig( alertTypeGuid, key, value );
			}
		}

		public bool IsSmaEnabled
		{
			get
			{
					return m_isSmaEnabled;
			}
		}

		public string GetAlertConfig( Guid alertTypeGuid, string key )
		{
			CheckSmaEnabled();
			// The value comes from the local cache, not from SMA. StringDictionary gives null for
			// a key that was never seeded or reported, and it matches keys without regard to case.
			return getVariableTable( alertTypeGuid )[ key ];
		}

		public void SetAlertConfig( Guid alertTypeGuid, string key, string value )
		{
			CheckSmaEnabled();

			// The name is built in the Alerts["<guid>"].<key> form that VariableChanged parses
			// back; the local cache is not updated here.
			AlertVariable alertVariable = new AlertVariable( alertTypeGuid, key );
			try
			{
				m_smaConfiguration.WriteVariable( alertVariable.ToString(), value );
			}
			catch( COMException e )
			{
				string msg = "Could not set the alert configuration";
				// A COM failure becomes an SmaException tagged with the farm name and, when a
				// connection server is known, that server's name.
				SmaException ex = SmaExceptionHelper.FromCOMException( e, msg );
				ex.AffectedFarm = m_alertScope.Farm.Name;
				if( m_alertScope.Farm.CurrentConnectionServer != null )
					ex.AffectedServer = m_alertScope.Farm.CurrentConnectionServer.Name;
				throw ex;
			}
		}

		public void SetAlertEnabled( Guid alertTypeGuid, bool enabled )
		{
			// Unlike the configuration get and set, this does not check IsSmaEnabled first.
			m_smaConfiguration.SetAlertTypeEnabled( alertTypeGuid.ToString(), enabled );
		}

		#endregion

		#region Private

		private StringDictionary getVariableTable( Guid alertTypeGuid )
		{
			// Creates and stores an empty table on first use, so callers always get a table to
			// index into.
			StringDictionary table = (StringDictionary)m_alertVariablesLookup[ alertTypeGuid ];
			if (table == null)
			{
				table = new StringDictionary();
				m_alertVariablesLookup[ alertTypeGuid ] = table;
			}
			return table;
		}

		private void CheckSmaEnabled()
		{
			if( !IsSmaEnabled )
			{
				SmaException smaException = new SmaEnabledException( "Sma is not enabled" );
				smaException.AffectedFarm = m_alertScope.Farm.Name;
				if( m_alertScope.Farm.CurrentConnectionServer != null )
					smaException.AffectedServer = m_alertScope.Farm.CurrentConnectionServer.Name;
				throw smaException;
			}
		}

		private void SmaEnableChanged( object sender, SmaEnabledEventArgs args )
		{
			m_isSmaEnabled = args.SmaEnabled;
		}
		
		private void AlertTypeEnableChanged( object sender, AlertEnabledEventArgs args )
		{
			// Enabled maps to STATUS_SYNCED and disabled to STATUS_NOTSYNCED; events for types
			// that have no SMA prototype are ignored.
			if( m_alertScope.SmaAlertPrototypes[ args.AlertType ] is Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes.SmaAlertPrototypeCmo alertPrototype )
			{
				if( args.Enabled )
					alertPrototype.Status = Obrotro.CMI.CmiInterface.AlertPrototypeStatus.STATUS_SYNCED;
				else
					alertPrototype.Status = Obrotro.CMI.CmiInterface.AlertPrototypeStatus.STATUS_NOTSYNCED;
			}
		}

		private void VariableChanged( object sender, VariableChangedEventArgs args )
		{
			// A name that does not parse leaves the cache unchanged.
			AlertVariable alertVariable = AlertVariable.Parse( args.Name );
			if( alertVariable != AlertVariable.Empty )
				getVariableTable( alertVariable.Guid )[ alertVariable.Key ] = args.Value;
			if( m_alertScope.SmaAlertPrototypes[ alertVariable.Guid ] is Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes.SmaAlertPrototypeCmo alertPrototype )
				alertPrototype.AlertPrototypeChanged();
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// Removing with new delegate instances works because delegates compare equal by target
			// and method.
			m_alertScope.SmaEnabledUpdate -= new SmaEnabledEventHandler( SmaEnableChanged );
			m_alertScope.AlertEnabledUpdate -= new AlertEnabledEventHandler( AlertTypeEnableChanged );
			m_alertScope.VariableChangedUpdate -= new VariableChangedEventHandler( VariableChanged );
		}

		#endregion

		#region Data Members
		
		private Hashtable m_alertVariablesLookup = new Hashtable();
		private AlertScope m_alertScope;
		private bool m_isSmaEnabled;
		private Obrotro.SMA.ISmaConfiguration m_smaConfiguration;

		#endregion

	}
	
}
