using System;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;
using System.Security.Permissions;
using System.Security.Principal;
using System.Runtime.Serialization;

namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    /// <summary>
    /// Represents a connection to a Provisioning Server.
    /// This class can be store in the workflow properties, and maintains a connection to the PVS server.
    /// </summary>
    [Serializable]
    public class PVSConnection : ISerializable
    {
        /// <summary>
        /// Applied to the HTTP and TCP bindings only. The named pipe binding keeps its own default
        /// limit, and replies larger than the limit fail.
        /// </summary>
        private const long DEFAULT_MAX_RECEIVED_MESSAGE_SIZE = 594244L;
        private const string HTTP_PROTOCOL = "http://";
        private const string TCP_PROTOCOL = "net.tcp://";
        private const string IPC_PROTOCOL = "net.pipe://";
        private const string CHANNEL_PATH = "/pvs/mapi/commandset";

        // Fields to describe the connection
        private string Hostname;
        private int Port = -1;
        private string ConnectProtocol;
        private string Username;
        private string Password;
        private string Domain;

        // Fields to do the work
        [NonSerialized]
        private CommandSetClient channel;
        public CommandSetClient Channel { get { return channel; } }

        #region Connection

        /// <summary>
        /// Connects with the provided properties, and set the connection channel property
        /// </summary>
        private void connect()
        {
            string channelURI = null;
            Binding channelBinding = null;

            // Select the correct protocol for the connection
            // Note: Different Bindings are required for various connections
            switch (ConnectProtocol)
            {
                case "HTTP" :
                    channelURI = HTTP_PROTOCOL + Hostname + ":" + Convert.ToInt32(this.Port) + CHANNEL_PATH;
                    channelBinding = new WSHttpBinding();
                    ((WSHttpBinding)channelBinding).MaxReceivedMessageSize = DEFAULT_MAX_RECEIVED_MESSAGE_SIZE;
                    break;
                case "IPC" :
                    // Named pipes are local to the host, so Port is not used here.
                    channelURI = IPC_PROTOCOL + Hostname + CHANNEL_PATH;
                    channelBinding = new NetNamedPipeBinding();
                    break;
                case "TCP" :
                    int port = Convert.ToInt32(this.Port);
                    port++;
                    channelURI = TCP_PROTOCOL + Hostname + ":" + port + CHANNEL_PATH;
                    channelBinding = new NetTcpBinding();
                    ((NetTcpBinding)channelBinding).MaxReceivedMessageSize = DEFAULT_MAX_RECEIVED_MESSAGE_SIZE;
                    break;
                // Protocol matching is case-sensitive, so null, "tcp" or any other unmatched value
                // takes this HTTP branch.
                default :
                    channelURI = HTTP_PROTOCOL + Hostname + ":" + Convert.ToInt32(this.Port) + CHANNEL_PATH;
                    channelBinding = new WSHttpBinding();
                    ((WSHttpBinding)channelBinding).MaxReceivedMessageSize = DEFAULT_MAX_RECEIVED_MESSAGE_SIZE;
                    break;
            }

            // Connect with all of the properties we have received
            EndpointAddress addr = new EndpointAddress(channelURI);
            // Closes any earlier client before replacing it, so an instance holds at most one
            // channel.
            if (channel != null)
            {
                channel.Close();
                channel = null;
            }
            channel = new CommandSetClient(channelBinding, addr);
            // Explicit credentials are set only when Username is non-null, and an empty string
            // still counts as set. Otherwise the client's default Windows credential is used.
            if (this.Username != null)
            {
                System.Net.NetworkCredential credentials = new System.Net.NetworkCredential("", "", "");
                credentials.Domain = Domain;
                credentials.UserName = Username;
                credentials.Password = Password;
                channel.ClientCredentials.Windows.AllowNtlm = true;
                channel.ClientCredentials.Windows.ClientCredential = credentials;
            }
            // Applies whether or not explicit credentials were supplied.
            channel.ClientCredentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
            // Each service call may take up to two minutes before it times out.
            channel.InnerChannel.OperationTimeout = new TimeSpan(0, 2, 0);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Construct the connection object.
        /// This constructor is for normal construction and connects to the PVS server with the properties provided.
        /// </summary>
        /// <param name="hostname">Provisioning Server hostname/IP address</param>
        /// <param name="port">Provisioning Server port</param>
        /// <param name="connectProtocol">Provisioning Server connection protocol</param>
        /// <param name="username">Username with which to establish a connection to the PVS server</param>
        /// <param name="password">Password with which to authenticate to the PVS server</param>
        /// <param name="domain">Domain for the corresponding username</param>
        public PVSConnection(string hostname, int port, string connectProtocol, string username, string password, string domain)
        {
            Hostname = hostname;
            Port = port;
            ConnectProtocol = connectProtocol;
            Username = username;
            Password = password;
            Domain = domain;

            connect();
        }

        /// <summary>
        /// Construct the connection object.
        /// This constructor is the callback method for Serialization, and will extract all of the fields from the serialization info,
        /// and connect to the PVS server with the credentials.
        /// </summary>
        /// <param name="si">Fields with which to recreate the object</param>
        /// <param name="context">Context of the serialization</param>
        protected PVSConnection(SerializationInfo si, StreamingContext context)
        {
            // These keys must match the names written in GetObjectData, or saved workflows can no
            // longer be read.
            Hostname = si.GetString("Hostname");
            Port = si.GetInt32("Port");
            ConnectProtocol = si.GetString("ConnectProtocol");
            Username = si.GetString("Username");
            Password = si.GetString("Password");
            Domain = si.GetString("Domain");

            // Restoring a saved workflow reconnects at once with the stored settings.
            connect();
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Serializes the required fields that are derived in the constructor and stores them
        /// for deserialization at a later date.
        /// </summary>
        /// <param name="si">Serialization info provided by the .NET Framework</param>
        /// <param name="context">Streaming context provided by the .NET Framework</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo si, StreamingContext context)
        {
            // Saving closes the live channel, then reconnects so this instance keeps a usable
            // Channel. A deserialized copy gets its own new one.
            if (this.Channel != null)
            {
                this.Channel.Close();
                connect();
            }
            si.AddValue("Hostname", Hostname);
            si.AddValue("Port", Port);
            si.AddValue("ConnectProtocol", ConnectProtocol);
            si.AddValue("Username", Username);
            si.AddValue("Password", Password);
            si.AddValue("Domain", Domain);
        }
        #endregion
    }
}
