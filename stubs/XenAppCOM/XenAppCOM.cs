// Stands in for the farm's newer COM automation library (XenAppCOM, "XACOM"): the user object and the
// sessions, session and time interfaces that the monitoring site reads. It reads the same in-process farm
// as the MetaFrameCOM stand-in (sessions opened there with FarmStore.OpenSession), so a user's sessions
// are the farm's sessions of that account.
using System;
using System.Collections.Generic;
using MetaFrameCOM;

namespace XenAppCOM
{
    public enum MFAccountAuthorityType { MFAT_Default }
    public enum XenAppAccountType { XAA_UserAccount, XAA_GroupAccount }
    public enum XenAppSessionProtocolType { XASP_ICA, XASP_RDP }

    public interface IXenAppUser
    {
        void Initialize(MFAccountAuthorityType authorityType, string authorityName, XenAppAccountType accountType, string accountName, object credential);
        object Sessions { get; }
    }

    public interface IXenAppSessions
    {
        int Count { get; }
        object this[int index] { get; }
    }

    public interface IXenAppSession
    {
        string UserName { get; }
        string AAName { get; }
        string ServerName { get; }
        string ClientAddress { get; }
        string ClientName { get; }
        string AppName { get; }
        int SessionID { get; }
        XenAppSessionProtocolType ProtocolType { get; }
        object get_LogonTime(int timeZone);
    }

    public interface IXenAppTime
    {
        int Year { get; }
        int Month { get; }
        int Day { get; }
        int Hour { get; }
        int Minute { get; }
        int Second { get; }
        int MilliSecond { get; }
    }

    /// <summary>A user account of the farm; Initialize names it, Sessions lists its sessions.</summary>
    public class XenAppUserClass : IXenAppUser
    {
        private MetaFrameUserClass user;

        public void Initialize(MFAccountAuthorityType authorityType, string authorityName, XenAppAccountType accountType, string accountName, object credential)
        {
            user = new MetaFrameUserClass();
            user.Initialize(MetaFrameCOM.MFAccountAuthorityType.MFAT_Default, authorityName ?? "",
                accountType == XenAppAccountType.XAA_GroupAccount ? MetaFrameAccountType.AT_OBROTRO_WIN_GROUP : MetaFrameAccountType.AT_MICROSOFT_WIN_USER, accountName);
        }

        public object Sessions
        {
            get
            {
                if (user == null)
                    throw new InvalidOperationException("The user is not initialized");
                var sessions = new XenAppSessionsClass();
                foreach (IMetaFrameSession6 session in (IMetaFrameSessions)user.Sessions)
                    sessions.Items.Add(new XenAppSessionClass(session));
                return sessions;
            }
        }
    }

    public class XenAppSessionsClass : IXenAppSessions
    {
        internal readonly List<XenAppSessionClass> Items = new List<XenAppSessionClass>();
        public int Count { get { return Items.Count; } }
        public object this[int index] { get { return Items[index]; } }
    }

    public class XenAppSessionClass : IXenAppSession
    {
        private readonly IMetaFrameSession6 session;

        internal XenAppSessionClass(IMetaFrameSession6 session) { this.session = session; }

        public string UserName { get { return session.UserName; } }
        public string AAName { get { return session.AAName; } }
        public string ServerName { get { return session.ServerName; } }
        public string ClientAddress { get { return session.ClientAddress; } }
        public string ClientName { get { return session.ClientName; } }
        public string AppName { get { return session.AppName; } }
        public int SessionID { get { return session.SessionID; } }
        public XenAppSessionProtocolType ProtocolType { get { return session.ProtocolType == MetaFrameSessionProtocolType.mfsptICA ? XenAppSessionProtocolType.XASP_ICA : XenAppSessionProtocolType.XASP_RDP; } }

        /// <summary>The logon time; throws when the farm holds none for the session.</summary>
        public object get_LogonTime(int timeZone)
        {
            // timeZone is ignored and the farm's first stored time comes back as it is; the real
            // library converts the logon time into the zone asked for.
            object[] times = session.LogonTime;
            if (times.Length == 0)
                throw new System.Runtime.InteropServices.COMException("No logon time for the session", unchecked((int)0x80004005));
            return new XenAppTimeClass((IMetaFrameTime)times[0]);
        }
    }

    public class XenAppTimeClass : IXenAppTime
    {
        private readonly IMetaFrameTime time;
        internal XenAppTimeClass(IMetaFrameTime time) { this.time = time; }
        public int Year { get { return time.Year; } }
        public int Month { get { return time.Month; } }
        public int Day { get { return time.Day; } }
        public int Hour { get { return time.Hour; } }
        public int Minute { get { return time.Minute; } }
        public int Second { get { return time.Second; } }
        public int MilliSecond { get { return time.MilliSecond; } }
    }
}
