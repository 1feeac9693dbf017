/*
 * Settings for one server farm: its name, an ordered list of connection configs, and farm-wide
 * options for load balancing, failed-server bypass, tickets and an ECS URL, most of them starting
 * at the constants below. Renaming is delegated to the parent Configuration, which receives the
 * name field by reference. CreateMPSConnectionConfig only builds a config; the config joins the
 * farm only when a list holding it is assigned to Connections.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using System.Collections;

	using Obrotro.WI.Configuration;
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// MPSFarmConfig
	///////////////////////////////////////////////////////////////////////////
	public class MPSFarmConfig : IMPSFarmConfig
	{
		
		internal const bool DEFAULT_LOAD_BALANCING = true;

		/// <summary>
		/// Bypass durations are kept in seconds, so the default is 1 * 60 * 60 = 3600 seconds.
		/// </summary>
		internal const int FAILED_SERVER_BYPASS_DURATION_UNIT = 60; // in secs
		// internally stored in seconds, default 1 hour 
		internal const int DEFAULT_FAILED_SERVER_BYPASS_DURATION = 1 * 60 * FAILED_SERVER_BYPASS_DURATION_UNIT; 

		// internally stored in minutes, default 200 minutes 
		internal const int DEFAULT_TICKET_TIME_TO_LIVE = 200;

		internal const bool DEFAULT_AUTHENTICATION_TICKETS = true;
		
		internal const int DEFAULT_RADE_TICKET_TIME_TO_LIVE = 200;

		/// <summary>
		/// Not checked in the constructor; the Name setter calls through it.
		/// </summary>
		Configuration parent;
		string name;
		ArrayList connections;
        string ecsURL;

		bool useLoadBalancing = MPSFarmConfig.DEFAULT_LOAD_BALANCING;

		int failedServerBypassDuration = MPSFarmConfig.DEFAULT_FAILED_SERVER_BYPASS_DURATION;

		bool useAuthenticationTickets = MPSFarmConfig.DEFAULT_AUTHENTICATION_TICKETS;

		int ticketTimeToLive = MPSFarmConfig.DEFAULT_TICKET_TIME_TO_LIVE;
		
		int radeTicketTimeToLive = MPSFarmConfig.DEFAULT_RADE_TICKET_TIME_TO_LIVE;
		
		public MPSFarmConfig(Configuration parent)
		{
			// A new farm starts with an empty name rather than null.
			this.name = "";
			this.parent = parent;
			this.connections = new ArrayList();
		}
	

		public string Name
		{
			get {return name;}
			set 
			{
				if (value == null)
				{
					throw new ConfigurationException("name must be non-null");
				}
				// This class never assigns name itself after construction; any change arrives
				// through the ref argument from the parent.
				parent.RenameMPSFarmConfig( ref name, value);
			}
		}

		public bool UseLoadBalancing
		{
			get {return useLoadBalancing;}
			set {useLoadBalancing = value;}
		}

		public int FailedServerBypassDuration
		{
			get {return failedServerBypassDuration;}
			set {failedServerBypassDuration = value;}
		}

		public bool UseAuthenticationTickets
		{
			get {return useAuthenticationTickets;}
			set {useAuthenticationTickets = value;}
		}

		public int TicketTimeToLive
		{
			get {return ticketTimeToLive;}
			set {ticketTimeToLive = value;}
		}

		public int RadeTicketTimeToLive
		{
			get {return radeTicketTimeToLive;}
			set {radeTicketTimeToLive = value;}
		}

		public System.Collections.IEnumerable Connections
		{
			get {return connections;}
			set 
			{
				// Any failure while enumerating or casting becomes a ConfigurationException,
				// including a null list or an item that is not an IMPSConnectionConfig. The field
				// is assigned only after the loop, so the old list stays in place on failure.
				ArrayList converted = new ArrayList();
				try
				{
					foreach (IMPSConnectionConfig conn in value)
					{
						converted.Add(conn);
					}
				}
				// catching a generic Exception is undesirable
				// but we can't throw a generic InvalidCastException
				//  because it is a core exception that application writers
				//  don't expect in the setter of a property.
				catch (Exception) // catch all other problems
				{
					throw new ConfigurationException("Bad object in connections list");
				}
				connections = converted;
			}
		}

		public IMPSConnectionConfig CreateMPSConnectionConfig
			(string address)
		{
			return new MPSConnectionConfig(address);
		}

        /// <summary>
        /// Stored as given with no validation; its initial value is null.
        /// </summary>
        public string ECSURL 
        {
            get { return this.ecsURL; }
            set { this.ecsURL = value; } 
        }
	}
}
