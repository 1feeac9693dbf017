/*
 * Holds every user setting the PSE extension saves between console sessions. Binary serialisation
 * writes and reads it as one object graph, so its private fields, not its properties, are what
 * gets stored. Binary deserialisation does not run field initialisers, so the collection and array
 * getters recreate a missing field on demand when the stream lacks it.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Runtime.Serialization.Formatters.Binary;
using Obrotro.CMI.PSE;
using Obrotro.CMI.PSE.BaseClasses;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Ironring.Management.MMC.Serialisation;

namespace Obrotro.CMI.PSE
{
	#region PersistInfo

	/// <summary>
	/// Container for all private member variables that need to be user settable and persistable.
	/// </summary>
	[Serializable]
	internal class PersistInfo
	{
		/// <summary>
		/// Whether to skip the welcome step of app publishing wizard.
		/// </summary>
		private bool m_skipAppPublishingWelcomeStep;

		/// <summary>
		/// Whether to skip the welcome step of app change type dialog.
		/// </summary>
		private bool m_skipAppChangeTypeWelcomeStep;

		/// <summary>
		/// Whether to skip the trust warning for XML services.
		/// </summary>
		private bool m_skipXmlTrustWarningDialog;

		/// <summary>
		/// Whether to skip the trust warning for LocalObjectPicker.
		/// </summary>
		private bool m_skipLocalObjectPickerWarningDialog; 

		/// <summary>
		/// Past URLs that have been typed into the UI (and have worked) to save us typing it again in the current MMC session.
		/// </summary>
		private Collection<string> m_pastContentAddresses = new RollingStringCollection();

		/// <summary>
		/// Past Access Gateway farms that have been typed into the UI (and have worked) to save us typing it again in the current MMC session.
		/// </summary>
		private Collection<string> m_pastAccessGatewayFarms = new RollingStringCollection();

		/// <summary>
		/// Past Access Gateway filters that have been typed into the UI (and have worked) to save us typing it again in the current MMC session.
		/// </summary>
		private Collection<string> m_pastAccessGatewayFilters = new RollingStringCollection();

		/// <summary>
		/// List of discovery servers.
		/// </summary>
		private IList m_discoveryServerNames = new ArrayList();

		/// <summary>
		/// Interval in seconds that is used to auto-refresh the sessions on server pages from the server.
		/// </summary>
		private int sessionRefreshIntervalServer = -1;

		/// <summary>
		/// Interval in seconds that is used to auto-refresh the sessions on server folder pages from the server.
		/// </summary>
		private int sessionRefreshIntervalServerFolder = -1;

		/// <summary>
		/// Interval in seconds that is used to auto-refresh the sessions on application pages from the server.
		/// </summary>
		private int sessionRefreshIntervalApplication = -1;

		//helper for whether to skip reboot wizard for this session if true
		private bool m_skipRebootWelcomeStep;

		/// <summary> Days of week to reboot servers </summary>
		private int[] m_daysOfWeekToRebootServers = new int[7];

		/// <summary>
		/// List of servers discovered towards this MMC session.
		/// </summary>
		public IList DiscoveryServerNames
		{
			get
			{
				// Starts as an empty ArrayList, which Extension hands to the discovery manager
				// when nothing was persisted.
				return m_discoveryServerNames;
			}

			set
			{
				// Accepts any list, including null, and keeps the reference it is given. Extension
				// assigns the discovery manager's ServerNames here when discovery configuration is
				// saved.
				m_discoveryServerNames = value;
			}
		}

		/// <summary>
		/// Whether to skip the welcome step of app publishing wizard.
		/// </summary>
        public bool SkipAppPublishingWelcomeStep
        {
            get
            {
				// All skip flags are false in a new instance and have no side effects when set.
				return m_skipAppPublishingWelcomeStep;
            }

            set
            {
				m_skipAppPublishingWelcomeStep = value;
            }
        }

        /// <summary>
        /// Whether to skip the welcome step of app change type dialog.
        /// </summary>
        public bool SkipAppChangeTypeWelcomeStep
        {
            get
            {
				return m_skipAppChangeTypeWelcomeStep;
            }

            set
            {
				m_skipAppChangeTypeWelcomeStep = value;
            }
        }

		/// <summary>
		/// Whether to skip the trust warning for XML services.
		/// </summary>
		public bool SkipXmlTrustWarningDialog
		{
			get
			{
				return m_skipXmlTrustWarningDialog;
			}

			set
			{
				m_skipXmlTrustWarningDialog = value;
			}
		}

		/// <summary>
		/// Whether we should skip the welcome step of the reboot wizard
		/// </summary>
		public bool SkipRebootWelcomeStep
		{
			get
			{
				return m_skipRebootWelcomeStep;
			}

			set
			{
				m_skipRebootWelcomeStep = value;
			}
		}

		/// <summary>
		/// Whether to skip the trust warning for LocalObjectPicker.
		/// </summary>
		public bool SkipLocalObjectPickerWarningDialog
		{
			get
			{
				return m_skipLocalObjectPickerWarningDialog;
			}

			set
			{
				m_skipLocalObjectPickerWarningDialog = value;
			}
		}

		/// <summary>
		/// Past content addresses.
		/// </summary>
		public Collection<string> PastContentAddresses
		{
			get
			{
				// A null field, as left by a stream without this entry, is replaced by an empty
				// RollingStringCollection on first read, so this getter never returns null.
				if (m_pastContentAddresses == null)
				{
					m_pastContentAddresses = new RollingStringCollection();
				}
				return m_pastContentAddresses;
			}
		}

		/// <summary>
		/// Past Access Gateway Farms.
		/// </summary>
		public Collection<string> PastAccessGatewayFarms
		{
			get
			{
				if (m_pastAccessGatewayFarms == null)
				{
					// Recreated on demand in the same way as PastContentAddresses.
					m_pastAccessGatewayFarms = new RollingStringCollection();
				}
				return m_pastAccessGatewayFarms;
			}
		}

		/// <summary>
		/// Past Access Gateway filters.
		/// </summary>
		public Collection<string> PastAccessGatewayFilters
		{
			get
			{
				if (m_pastAccessGatewayFilters == null)
				{
					// Recreated on demand in the same way as PastContentAddresses.
					m_pastAccessGatewayFilters = new RollingStringCollection();
				}
				return m_pastAccessGatewayFilters;
			}
		}

		/// <summary>
		/// Gets or sets the session refresh interval server.
		/// </summary>
		/// <value>The session refresh interval.</value>
		public int SessionRefreshIntervalServer
		{
			get
			{
				// Seconds between automatic refreshes. The default -1, like any value of 0 or
				// less, means Extension keeps no timer for server pages.
				return sessionRefreshIntervalServer;
			}
			set
			{
				// Only stores the value. Extension's setter calls this and then restarts or stops
				// the timer.
				sessionRefreshIntervalServer = value;
			}
		}

		/// <summary>
		/// Gets or sets the session refresh interval server folder.
		/// </summary>
		/// <value>The session refresh interval.</value>
		public int SessionRefreshIntervalServerFolder
		{
			get
			{
				return sessionRefreshIntervalServerFolder;
			}
			set
			{
				// Same meaning as the server interval, applied to the server folder timer.
				sessionRefreshIntervalServerFolder = value;
			}
		}

		/// <summary>
		/// Gets or sets the session refresh interval application.
		/// </summary>
		/// <value>The session refresh interval.</value>
		public int SessionRefreshIntervalApplication
		{
			get
			{
				return sessionRefreshIntervalApplication;
			}
			set
			{
				// Same meaning as the server interval, applied to the application timer.
				sessionRefreshIntervalApplication = value;
			}
		}
		
		/// <summary>
		/// Ids of the days of the week to reboot servers
		/// </summary>
		public int[] DaysOfWeekToRebootServers
		{
			get
			{
				if (m_daysOfWeekToRebootServers == null)
				{
					// Recreated as seven zeros when missing. There is no setter for the array, so
					// callers read and write indices 0 to 6 in place.
					m_daysOfWeekToRebootServers = new int[7];
				}
				return m_daysOfWeekToRebootServers;
			}
		}
	}
	#endregion
}
