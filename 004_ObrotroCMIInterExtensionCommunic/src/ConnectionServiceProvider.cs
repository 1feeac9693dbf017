/*
 * Declares the contracts one extension uses to expose farm connection state and basic server data
 * to others, along with the payloads of its two events. Each interface carries a provider GUID
 * identifying the implementing extension. Queries take a farm name (and usually a server name);
 * each comes in two variants, a newState flag or paired active/new methods. Callers subscribe to
 * the events to learn when a farm connection is lost or a server's data changes.
 */
using System;
namespace Obrotro.CMI.InterExtensionCommunication.PSE
{
    public class ConnectionLostEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for the event args
        /// </summary>
        public ConnectionLostEventArgs(string farmName)
        {
            // Stored as given with no null check, so FarmName may be null.
            m_farmName = farmName;
        }
        public string FarmName
        {
            get { return m_farmName; }
        }
        private string m_farmName;

    }

    /// <summary>
    /// Carries both uid and name, so handlers can match the server by either key.
    /// </summary>
    public class BasicServerDataUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for the event args
        /// </summary>
        public BasicServerDataUpdatedEventArgs(string farmName, long serverUid, string serverName)
        {
            m_farmName = farmName;
            m_serverUid = serverUid;
            m_serverName = serverName;
        }

        public string FarmName
        {
            get { return m_farmName; }
        }
        public long ServerUid
        {
            get{ return m_serverUid;}
        }
        public string ServerName
        {
            get{ return m_serverName;}
        }

        private string m_farmName;
        private long m_serverUid;
        private string m_serverName;
    }

    public delegate void BasicServerDataUpdatedHandler(object source, BasicServerDataUpdatedEventArgs args);

    public delegate void ConnectionLostHandler(object sender, ConnectionLostEventArgs args);

    public interface IBasicDataService
    {
        Guid ProviderExtensionsGuid{ get; }

        string GetServerVersion(string farmName, string serverName, bool newState);
        string GetServerEdition(string farmName, string serverName, bool newState);
        long GetServerUid(string farmName, string serverName, bool newState);
        string GetServersParentFolderDn(string farmName, string serverName, bool newState);
        /// <summary>
        /// Works on a batch of uids for one farm; the contract sets no rule on result length or
        /// order.
        /// </summary>
        long[] ConvertMFAppUidsToCommonAppUids(string farmName, long[] mfAppUids, bool newState);

        event BasicServerDataUpdatedHandler BasicServerDataUpdated;
    }

    public interface IConnectionService
    {
        Guid ProviderExtensionsGuid { get; }

        /// <summary>
        /// Not tied to ConnectionLost by the interface; each implementation decides whether a
        /// reported failure raises that event.
        /// </summary>
        void OnConnectionFailure(string farm);
        event ConnectionLostHandler ConnectionLost;

        bool IsActiveFarmConnected(string farm);
        bool IsNewFarmConnected(string farm);

        string GetConnectionServerForActiveFarm(string farm);
        string GetConnectionServerForNewFarm(string farm);

    }
}
