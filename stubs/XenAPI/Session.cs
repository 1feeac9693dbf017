// Stand-in for the hypervisor's management API (XenAPI): a session with one server address.
// Logging in opens the session on that address's in-memory pool.
using System;

namespace XenAPI
{
    public class Session
    {
        internal readonly Pool Pool;
        private string sessionRef;

        public Session(string host, int port)
        {
            if (string.IsNullOrEmpty(host))
            {
                throw new ArgumentNullException("host");
            }
            Pool = Pool.For(host);
        }

        /// <summary>The session's own reference, handed to the server with each call.</summary>
        public string uuid
        {
            get { return sessionRef; }
        }

        /// <summary>The host the session is connected to (the pool master).</summary>
        public string this_host
        {
            get { return Pool.MasterRef; }
        }

        public void login_with_password(string username, string password)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new Failure("SESSION_AUTHENTICATION_FAILED", username, "Authentication failure");
            }
            sessionRef = "OpaqueRef:" + Guid.NewGuid().ToString();
            lock (Pool.Sessions)
            {
                Pool.Sessions[sessionRef] = username;
            }
        }

        public void logout()
        {
            if (sessionRef != null)
            {
                lock (Pool.Sessions)
                {
                    Pool.Sessions.Remove(sessionRef);
                }
                sessionRef = null;
            }
        }

        internal Pool Check()
        {
            lock (Pool.Sessions)
            {
                if (sessionRef == null || !Pool.Sessions.ContainsKey(sessionRef))
                {
                    throw new Failure("SESSION_INVALID", sessionRef);
                }
            }
            return Pool;
        }
    }
}
