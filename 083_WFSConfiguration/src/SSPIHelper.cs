/*
 * Checks a user name, domain and password by running a Negotiate handshake over a loopback TCP
 * connection inside this process. The client side authenticates with the given credentials, while
 * the listener side, running as the current process, captures the remote identity. LogonUser
 * returns a WindowsPrincipal for that identity, or null when anything fails.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Net.Security;
using System.Threading;

namespace WFSConfiguration
{
    public class SSPIHelper
    {
        /// <summary>
        /// One listener on a port chosen by the system, on loopback only, started once and shared
        /// by every call.
        /// </summary>
        private static readonly TcpListener tcpListener;

        /// <summary>
        /// Serializes LogonUser so only one pending accept and handshake uses the shared listener
        /// at a time.
        /// </summary>
        private static readonly object logonLock = new object();

        static SSPIHelper()
        {
            tcpListener = new TcpListener(IPAddress.Loopback, 0);
            tcpListener.Start();
        }

        public static WindowsPrincipal LogonUser(string userName, string domain, string password)
        {
            lock (logonLock)
            {
            try
            {
                //
                // The token that will be returned
                //

                System.Security.Principal.WindowsIdentity id = null;

                //
                // Authentication isn't very async friendly.  Here we use an event to
                // provide synchronization.
                //

                System.Threading.AutoResetEvent waitEvent = new System.Threading.AutoResetEvent(false);
                // The client's local endpoint is recorded so the accept callback can tell this
                // call's connection apart from others.
                TcpClient client = new TcpClient("localhost", ((IPEndPoint)tcpListener.LocalEndpoint).Port);
                EndPoint clientEndPoint = client.Client.LocalEndPoint;
                // The server side accepts this call's connection and captures the authenticated remote
                // identity.
                tcpListener.BeginAcceptTcpClient(new AsyncCallback((IAsyncResult asyncResult) =>
                {
                    try
                    {
                        TcpClient accepted = tcpListener.EndAcceptTcpClient(asyncResult);
                        // Connections from any other endpoint are closed and replaced by blocking
                        // accepts until the one from this call's client arrives.
                        while (!clientEndPoint.Equals(accepted.Client.RemoteEndPoint))
                        {
                            accepted.Close();
                            accepted = tcpListener.AcceptTcpClient();
                        }
                        using (NegotiateStream ns = new NegotiateStream(accepted.GetStream()))
                        {
                            ns.AuthenticateAsServer(CredentialCache.DefaultNetworkCredentials, ProtectionLevel.None, TokenImpersonationLevel.Impersonation);
                            id = (System.Security.Principal.WindowsIdentity)ns.RemoteIdentity;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        waitEvent.Set();
                    }
                }), null);

                using (NegotiateStream ns = new NegotiateStream(client.GetStream()))
                {
                    // The client handshake finishes before WaitOne, which then waits for the
                    // callback to store the identity or fail.
                    ns.AuthenticateAsClient(new NetworkCredential(userName, password, domain), "", ProtectionLevel.None, TokenImpersonationLevel.Impersonation);

                }

                waitEvent.WaitOne();
                waitEvent.Close();
                // id stays null when the server side threw, so the caller gets null.
                if (id != null)
                {
                    return new WindowsPrincipal(id);
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
            }
        }
    }
}
