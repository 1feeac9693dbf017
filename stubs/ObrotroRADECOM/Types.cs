// Stand-in for the farm's RADE (streaming) COM server interop library, which commands farm servers
// and is not to be had here. Streamed sessions, streaming server settings and offline licenses live
// in memory beside the IMA stand-in's farm (ObrotroIMACOM.ImaFarm).
using System;
using System.Collections.Generic;
using System.Xml;
using ObrotroIMACOM;

namespace ObrotroRADECOM
{
    public static class RadeFarm
    {
        /// <summary>Streamed sessions: ClientID, ServerName, UserName, AppName, SessionState... elements.</summary>
        public static readonly XmlStore Sessions = new XmlStore("Sessions", "Session", "ClientID");
        public static readonly XmlStore ServerData = new XmlStore("Servers", "Server", "ServerUID", "ServerName");
        public static readonly XmlStore OfflineLicenses = new XmlStore("OfflineLicenses", "OfflineLicense", "UserName");
        /// <summary>The accounts allowed offline use of streamed applications: AAName, AAType, AcctName, AcctType elements.</summary>
        public static readonly XmlStore OfflineUsers = new XmlStore("Accounts", "Account", "AcctName");

        internal static List<XmlElement> SessionsOn(XmlStore store, string sessionElement, string keyElement, byte[] keys)
        {
            if (keys == null)
                return Sessions.Items;
            List<XmlElement> found = new List<XmlElement>();
            foreach (XmlElement key in XmlStore.ReadElements(keys))
            {
                XmlElement item = store.Find(key);
                if (item != null)
                    found.AddRange(Sessions.FindAll(sessionElement, XmlStore.GetValue(item, keyElement)));
            }
            return found;
        }
    }

    public interface IRADESession
    {
        byte[] GetSessionsData();
        byte[] GetAppSessions(byte[] appKeys);
        byte[] GetServerSessions(byte[] serverKeys);
        int[] GetSessionCount(byte[] serverKeys);
    }
    public interface IRADEServer
    {
        byte[] GetRADEDSServerData(byte[] serverKeys, ref int[] results);
        byte[] GetRADEExpServerData(byte[] serverKeys, ref int[] results);
        void SetRADEServerData(byte[] serverData, ref int[] results);
    }
    public interface IRADEFarm
    {
        byte[] GetOfflineLicenseData(byte[] userKeys);
        byte[] GetOfflineUsers(string aaName, string aaType, string acctName);
    }
    public interface IRADEApplication
    {
        void DeleteApps(byte[] appKeys, int flags, ref int[] results);
    }

    public class CRADESessionClass : IRADESession
    {
        public byte[] GetSessionsData() { return RadeFarm.Sessions.GetAll(); }
        public byte[] GetAppSessions(byte[] appKeys) { return RadeFarm.Sessions.Write(RadeFarm.SessionsOn(ImaFarm.Applications, "AppName", "BrowserName", appKeys)); }
        public byte[] GetServerSessions(byte[] serverKeys) { return RadeFarm.Sessions.Write(RadeFarm.SessionsOn(ImaFarm.Servers, "ServerName", "ServerName", serverKeys)); }

        /// <summary>One element: the number of streamed sessions on all the servers named (every server for null).</summary>
        public int[] GetSessionCount(byte[] serverKeys)
        {
            return new int[] { RadeFarm.SessionsOn(ImaFarm.Servers, "ServerName", "ServerName", serverKeys).Count };
        }
    }

    public class CRADEServerClass : IRADEServer
    {
        public byte[] GetRADEDSServerData(byte[] serverKeys, ref int[] results)
        {
            List<XmlElement> data = new List<XmlElement>();
            foreach (XmlElement s in ImaFarm.Servers.Resolve(serverKeys, out results))
            {
                string uid = XmlStore.GetValue(s, "ServerUID");
                data.Add(RadeFarm.ServerData.Find("ServerUID", uid) ?? RadeFarm.ServerData.Add("ServerUID", uid, "ServerName", XmlStore.GetValue(s, "ServerName")));
            }
            return RadeFarm.ServerData.Write(data);
        }

        public byte[] GetRADEExpServerData(byte[] serverKeys, ref int[] results) { return GetRADEDSServerData(serverKeys, ref results); }

        public void SetRADEServerData(byte[] serverData, ref int[] results)
        {
            int[] ignored = null;
            foreach (XmlElement s in XmlStore.ReadElements(serverData))
                if (RadeFarm.ServerData.Find(s) == null && ImaFarm.Servers.Find(s) != null)
                    GetRADEDSServerData(XmlStore.Write("ServerKeys", new XmlElement[] { s }), ref ignored);
            results = RadeFarm.ServerData.Update(serverData);
        }
    }

    public class CRADEFarmClass : IRADEFarm
    {
        public byte[] GetOfflineLicenseData(byte[] userKeys)
        {
            int[] results;
            return userKeys == null ? RadeFarm.OfflineLicenses.GetAll() : RadeFarm.OfflineLicenses.Get(userKeys, out results);
        }

        /// <summary>The offline users of the authority and name given; a null filter matches any.</summary>
        public byte[] GetOfflineUsers(string aaName, string aaType, string acctName)
        {
            return RadeFarm.OfflineUsers.Write(ImaFarm.FilterAccounts(RadeFarm.OfflineUsers.Items, aaName, aaType, acctName));
        }
    }

    public class CRADEApplicationClass : IRADEApplication
    {
        /// <summary>Removes the streamed applications from the farm.</summary>
        public void DeleteApps(byte[] appKeys, int flags, ref int[] results)
        {
            results = ImaFarm.DeleteApplications(appKeys);
        }
    }
}
