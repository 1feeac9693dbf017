/*
 * Wraps a XenAPI login so it can be serialized. Only the host, port and credentials are written
 * out; on deserialization a fresh session is opened and logged in again.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [Serializable]
    public class CTXXSSession : ISerializable
    {
        /// <summary>
        /// The live session is excluded from serialization and is rebuilt by connect() in the
        /// deserialization constructor.
        /// </summary>
        [NonSerialized]
        private Session session;
        private string host;
        private int port;
        private string uname;
        private string pwd;
        /// <summary>
        /// Both constructors call this, so a failed connection or login throws during construction
        /// and no unconnected instance is created.
        /// </summary>
        private void connect()
        {
            session = new Session(host, port);
            session.login_with_password(uname,pwd);
        }

        public CTXXSSession(string hostname, int port, string username, string password)
        {
            host = hostname;
            this.port = port;
            uname = username;
            pwd = password;
            connect();
        }

        public Session Session
        {
            get { return session; }
        }
        /// <summary>
        /// Restores the four fields under the same keys GetObjectData writes, then reconnects, so
        /// deserializing needs a reachable server.
        /// </summary>
        protected CTXXSSession(SerializationInfo si, StreamingContext context)
        {
            host = si.GetString("host");
            port = si.GetInt32("port");
            uname = si.GetString("uname");
            pwd = si.GetString("pwd");
            connect();
        }
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo si, StreamingContext context)
        {
            // The key names must match those read in the deserialization constructor.
            si.AddValue("host", host);
            si.AddValue("port", port);
            si.AddValue("uname", uname);
            si.AddValue("pwd", pwd);
          }
   }
}
