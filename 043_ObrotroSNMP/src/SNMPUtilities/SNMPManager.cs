// =========================================================================
// Class containing the interfaces for the external world to communicate.
//
using System;
using System.Net.Sockets;

using Obrotro.SNMP.ComplexTypes;
using Obrotro.SNMP.SNMPCommon;

using Obrotro.SNMP.Properties;

namespace Obrotro.SNMP.SNMPUtilities
{
    /// <summary>
    /// Definition
    /// </summary>
    public class SNMPmanager
    {
        /// <summary>
        /// Time to wait for a response, in milliseconds
        /// </summary>
        public static int responseWaitTime = 10000;

        /// <summary>
        /// Send SNMP query message and receive response
        /// </summary>
        /// <param name="destination">Destination Ip address</param>
        /// <param name="snmpPacket">SNMPPacket</param>
        /// <returns>SNMPPacket deserialised</returns>
        public static SNMPPacket sendQuery(string destination, SNMPPacket snmpPacket)
        {
            //Get EBER encoded to send            
            byte[] berEncoding = snmpPacket.getBERencoding();

            // Stays null only if the try block throws, and every catch rethrows, so the parsing
            // below always gets a filled buffer.
            byte[] buffer = null;
            
            //Create Socket and IPEndPoint
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Bounds the blocking ReceiveFrom; the polling loop below applies its own limit, also
            // in milliseconds.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, responseWaitTime);
            // Resolution and SendTo run before the try, so their exceptions reach the caller
            // without the messages added below.
            System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(destination);
            // The first resolved IPv4 address is used, else the first address; 161 is the standard agent port.
            System.Net.IPAddress ipAddress = Array.Find(ipHostEntry.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork) ?? ipHostEntry.AddressList[0];
            System.Net.IPEndPoint iPEndPoint = new System.Net.IPEndPoint(ipAddress, 161);
            System.Net.EndPoint endPoint = iPEndPoint;

            //Send Socket message            
            socket.SendTo(berEncoding, berEncoding.Length, SocketFlags.None, iPEndPoint);

            // The catches wrap every failure of the wait and receive in a localized message.
            try
            {
                //wait for response
                int size = 0, sizeAcum = 0;

                // Polls once a second, so the default 10000 gives at most ten sleeps. A zero limit
                // checks only once.
                while ((size=socket.Available) == 0 && sizeAcum < responseWaitTime)
                {
                    System.Threading.Thread.Sleep(1000); //1sec
                    sizeAcum += 1000;
                }

                // Zero bytes after the loop means the wait ran out.
                if (size == 0)
                {
                    // Caught by the general catch below and wrapped again with the did-not-respond
                    // text.
                    throw new Exception(Resource.ERR_Manager_WaitingTimeExpired); //Exception
                }

                // The buffer is sized from Available, which is measured before the read.
                buffer = new byte[size];
                socket.ReceiveFrom(buffer, ref endPoint);
            }
            catch (SocketException socket_exception)
            {
                // Socket errors here, including the receive timeout, get the unreachable-host
                // prefix.
                throw new Exception(Resource.ERR_Manager_UnableToReachHost + socket_exception.Message);
            }
            catch (Exception exception)
            {
                throw new Exception(Resource.ERR_Manager_DestinationDidNotRespond + exception.Message + "\n" +
                            Resource.ERR_Manager_ReasonsForFailure);
            }
            finally
            {
                // Runs on success and on every rethrow.
                socket.Close();
            }
            
            //Create SNMPPacket object and rebuild
            SNMPPacket recvSnmpPacket = new SNMPPacket();            

            //Obtain the value of the outer TLV structure
            int packetIndex = 0;
            // The reply begins with an outer TLV; only its value holds the packet fields that
            // build expects.
            TLV tlvPacket = TLV.createObject(buffer, ref packetIndex);

            //Build the snmp packet without taking into account the outer TLV structure of the packet
            recvSnmpPacket.build(tlvPacket.VALUE);
            
            return recvSnmpPacket;
        }

        /// <summary>
        /// Definition of the error msgs
        /// </summary>
        /// <param name="errorNum">Error num</param>
        /// <returns>Error string</returns>
        public static string errorString(int errorNum)
        {
            // Any int can be cast. Values outside 0-18 reach default, so 25 gives the default text
            // followed by "25".
            switch ((error)errorNum)
            {
                case error.Success:
                    return Resource.ERR_STR_Success;
                case error.TooBig:
                    return Resource.ERR_STR_TooBig;
                case error.NoSuchName:
                    return Resource.ERR_STR_NoSuchName;
                case error.BadValue:
                    return Resource.ERR_STR_BadValue;
                case error.ReadOnly:
                    return Resource.ERR_STR_ReadOnly;
                case error.GeneralError:
                    return Resource.ERR_STR_GeneralError;
                case error.NoAccess:
                    return Resource.ERR_STR_NoAccess;
                case error.WrongType:
                    return Resource.ERR_STR_WrongType;
                case error.WrongLength:
                    return Resource.ERR_STR_WrongLength;
                case error.WrongEncoding:
                    return Resource.ERR_STR_WrongEncoding;
                case error.WrongValue:
                    return Resource.ERR_STR_WrongValue;
                case error.NoCreation:
                    return Resource.ERR_STR_NoCreation;
                case error.InconsistentValue:
                    return Resource.ERR_STR_InconsistenValue;
                case error.ResourceUnavailable:
                    return Resource.ERR_STR_ResourceUnavailabe;
                case error.CommitFailed:
                    return Resource.ERR_STR_CommitFailed;
                case error.UndoFailed:
                    return Resource.ERR_STR_UndoFailed;
                case error.AuthorizationError:
                    return Resource.ERR_STR_AuthorizationError;
                case error.NotWritable:
                    return Resource.ERR_STR_NotWritable;
                case error.InconsistentName:
                    return Resource.ERR_STR_InconsistentName;
                default:
                    return Resource.ERR_STR_Default + errorNum;
             }
        }

        /// <summary>
        /// Receive traps
        /// </summary>
        /// <returns>SNMP packet associated to the trap</returns>
        public static SNMPPacket receiveTrap()
        {
            byte[] buffer = null;

            //Create Socket and IPEndPoint
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // 162 is the standard trap port. Bind runs outside the try, so an occupied port raises
            // an unwrapped exception.
            System.Net.IPEndPoint iPEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 162);
            System.Net.EndPoint endPoint = iPEndPoint;

            //Start Receiver
            socket.Bind(endPoint);

            try
            {
                //wait for message
                int size = 0;
                // No time limit: this returns only once a datagram arrives, up to three seconds
                // after it does.
                while ((size = socket.Available) == 0)
                {
                    System.Threading.Thread.Sleep(3000); //3sec
                }

                // Sized from the bytes queued when the loop ended.
                buffer = new byte[size];
                socket.ReceiveFrom(buffer, ref endPoint);
            }
            catch (SocketException socket_exception)
            {
                throw new Exception(Resource.ERR_Socket_Exception + socket_exception.Message);
            }
            catch (Exception exception)
            {
                throw new Exception(Resource.ERR_Exception + " " + exception.Message);
            }
            finally
            {
                //Close Socket            
                socket.Close();
            }                       
            
            //Create SNMPPacket object and rebuild
            SNMPPacket recvSnmpPacket = new SNMPPacket();
            
            //Obtain the value of the outer TLV structure
            int packetIndex = 0;
            // Same unwrapping as in sendQuery: build receives only the value of the outer TLV.
            TLV tlvPacket = TLV.createObject(buffer, ref packetIndex);

            //Build the snmp packet without taking into account the outer TLV structure of the packet
            recvSnmpPacket.build(tlvPacket.VALUE);

            return recvSnmpPacket;
        }

        /// <summary>
        /// Auxiliar callback for receiving traps 
        /// </summary>
        /// <param name="obj">Sender socket object</param>
        /// <param name="e">Event Arguments</param>
        private void receive_completed(object obj, SocketAsyncEventArgs e)
        {
        }
    }
}
