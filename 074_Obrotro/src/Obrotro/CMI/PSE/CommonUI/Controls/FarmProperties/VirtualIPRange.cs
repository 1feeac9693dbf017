using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using MetaFrameCOM;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    /// <summary>
    /// Object to represent a VIPP range and a set of servers in that range.
    /// </summary>
    [TypeConverter ("Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties.VirtualIPRangeTypeConverter")]
    public class VirtualIPRange: IPRange, ICloneable
    {
        long m_uid;
        IPAddress m_subnetMask;
        /// <summary>
        /// Names of servers that were already in IMA and have since been removed here. CopyToCom
        /// replays them as RemoveServerByVariant.
        /// </summary>
        Collection<string> m_removedServers = new Collection<string> ();
        /// <summary>
        /// Keyed by server name, so each server appears at most once per range.
        /// </summary>
        Dictionary<string, ServerInfo> m_servers = new Dictionary<string, ServerInfo> ();

        /// <summary>
        /// Simple ctor
        /// </summary>
        public VirtualIPRange ()
            : base (new IPAddress (0), new IPAddress (0))
        {
        }

        /// <summary>
        /// ctor to create an ip range with a subnet mask.
        /// </summary>
        public VirtualIPRange (
                    IPAddress start,
                    IPAddress end,
                    IPAddress subnetMask)
            : base (start, end)
        {
            m_subnetMask = subnetMask;
        }

        #region Properties
        /// <summary>
        /// Unique ID for this virtual IP range object.
        /// This defaults to zero, and we don't use it
        /// </summary>
        public long UID
        {
            get
            {
                return m_uid;
            }

            set
            {
                m_uid = value;
            }
        }

        /// <summary>
        /// Is this guy dirty?
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return base.IsDirty;
            }

            set
            {
                base.IsDirty = value;
                // Clearing the flag treats the range as written. Removals are forgotten, every
                // server counts as added to IMA, and every count is clean. Clear it only after
                // CopyToCom has succeeded.
                if (!value)
                {
                    // We're not dirty any more, so tell the servers and the sub
                    // collections
                    m_removedServers.Clear ();
                    foreach (KeyValuePair<string, ServerInfo> pair in m_servers)
                    {
                        pair.Value.AddedToIma = true;
                        pair.Value.AddressCount.IsDirty = false;
                    }
                }
            }
        }

        /// <summary>
        /// Subnet mask for the ip range.
        /// </summary>
        public IPAddress SubnetMask
        {
            get
            {
                return m_subnetMask;
            }

            set
            {
                m_subnetMask = value;
                // CopyFromCom goes through this setter, so a freshly loaded range is dirty until
                // IsDirty is set to false.
                IsDirty = true;
            }
        }

        /// <summary>
        /// List of servers associated with this range.
        /// </summary>
        public ReadOnlyCollection<string> ServerNames
        {
            get
            {
                // A snapshot of the names; later changes to the range do not show up in it.
                return new ReadOnlyCollection<string> (new List<string>(m_servers.Keys));
            }
        }

        /// <summary>
        /// The count of addresses in this range.
        /// </summary>
        [CLSCompliant (false)]
        public ulong AddressCount
        {
            get
            {
                return AddressToInt (End) - AddressToInt (Start) + 1;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Get a string representation
        /// </summary>
        public override string ToString ()
        {
            return base.ToString () + " (" + SubnetMask + ")";
        }

        /// <summary>
        /// Check if this range contains the specified address
        /// </summary>
        public bool Contains (IPAddress address)
        {
            ulong intAddress = AddressToInt (address);

            // Both Start and End count as inside the range.
            return (AddressToInt (Start) <= intAddress && !(intAddress > AddressToInt (End)));
        }

        /// <summary>
        /// Get the number of addresses that are allocated for the specified
        /// server. If the server doesn't exist in this range, return 0. We
        /// cannot return an error as a server from a different range can have
        /// the same name as our current server.
        /// </summary>
        [CLSCompliant (false)]
        public ulong GetAddressCountFor (string serverName)
        {
            if (!m_servers.ContainsKey (serverName))
            {
                return 0;
            }
            // The explicit conversion reads the plain count out of the Dirtyable wrapper.
            return (ulong) m_servers [serverName].AddressCount;
        }

        /// <summary>
        /// Set the number of addresses to allocate to this server.
        /// We pull the server out of the list of removed servers
        /// in case we just want to update its address count.
        /// </summary>
        [CLSCompliant (false)]
        public void SetAddressCountFor (string serverName, ulong addressCount)
        {
            bool addedToIma = false;

            if (m_removedServers.Contains (serverName))
            {
                // Mark it as added to IMA so when we go to update it, the count
                // doesn't get set (set count can only be used after calling
                // AddServer).
                m_removedServers.Remove (serverName);
                addedToIma = true;
            }

            // An existing entry keeps its AddedToIma flag; only its count changes.
            if (!m_servers.ContainsKey (serverName))
            {
                m_servers.Add (serverName,
                               new ServerInfo (addedToIma, addressCount));
            }
            else
            {
                m_servers [serverName].AddressCount = (Dirtyable<ulong>) addressCount;
            }

            IsDirty = true;
        }

        /// <summary>
        /// Remove this server from the range. We keep a list of servers
        /// that we removed for when we go to update the server. We need
        /// to remove servers from the range explicitly via
        /// MetaFrameVIPRange::RemoveServerByVariant.
        /// </summary>
        public void Remove (string serverName)
        {
            if (m_servers.ContainsKey (serverName))
            {
                // A server that was never added to IMA is just dropped, because IMA has nothing to
                // remove. An unknown name leaves the range unchanged and clean.
                if (m_servers [serverName].AddedToIma == true)
                {
                    m_removedServers.Add (serverName);
                }
                m_servers.Remove (serverName);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Implement ICloneable
        /// </summary>
        /// <returns></returns>
        public object Clone ()
        {
            // MemberwiseClone shares reference fields, so both collections are rebuilt and edits
            // on the copy do not reach the original.
            VirtualIPRange newVipRange = (VirtualIPRange) this.MemberwiseClone ();

            newVipRange.m_removedServers =
                    new Collection<string> (this.m_removedServers);

            // Make copies of the sub elements of the Servers dictionary so the client
            // can't get a handle on one of them.
            newVipRange.m_servers = new Dictionary<string, ServerInfo> ();
            foreach (KeyValuePair<string, ServerInfo> pair in this.m_servers)
            {
                newVipRange.m_servers [pair.Key] = (ServerInfo) pair.Value.Clone ();
            }

            return newVipRange;
        }
        #endregion

        #region Interface with the COM objects
        /// <summary>
        /// Copy information to this VIP range from the IMetaFrameVIPRange
        /// component object provided.
        /// </summary>
        [CLSCompliant (false)]
        public void CopyFromCom (FarmCmo farm, IMetaFrameVIPRange vipRange, bool serverDataOnly)
        {
            Start = IPAddress.Parse (vipRange.StartAddress);
            End = IPAddress.Parse (vipRange.EndAddress);
            SubnetMask = IPAddress.Parse (vipRange.SubnetMask);

            // With serverDataOnly set, only the addresses and mask are loaded; UID and the server
            // list stay as they were.
            if (!serverDataOnly)
            {
                using (ComMgr comMgr = new ComMgr ())
                {
                    IMetaFrameID id = farm.ComFactory.GetVipRangeUid (comMgr, vipRange);
                    this.UID = id.ID64;

                    ComServerCollection servers = farm.ComFactory.GetServersForVIPRange (comMgr, vipRange);

                    // Add the servers from the actual range object.
                    m_servers.Clear ();
                    foreach (IMetaFrameServer6 server in servers)
                    {
                        // get_AddressCount takes the server by ref object, hence the local copy.
                        object server1 = server;
                        // Every loaded server is marked as already in IMA. A duplicate server name
                        // makes Dictionary.Add throw.
                        m_servers.Add (server.ServerName,
                                       new ServerInfo (true,
                                                       vipRange.get_AddressCount (ref server1)));
                    }
                }
            }
        }

        /// <summary>
        /// Copy ourselves to the com object provided, adding and removing/updating
        /// servers on an as-needed basis.
        /// </summary>
        [CLSCompliant (false)]
        public void CopyToCom (FarmCmo farm, IMetaFrameVIPRange vipRange)
        {
            vipRange.StartAddress = Start.ToString ();
            vipRange.EndAddress = End.ToString ();
            vipRange.SubnetMask = SubnetMask.ToString ();

            object tmp;
            using (ComMgr comMgr = new ComMgr ())
            {
                // Remove Servers that we want removed.
                foreach (string server in m_removedServers)
                {
                    // Removals are sent before any adds or count updates.
                    tmp = farm.ComFactory.GetServerCom (comMgr, server);
                    vipRange.RemoveServerByVariant (ref tmp);
                }

                // Add all of the dirty servers and update the dirty count on those
                // we don't add. If we call SetAddressCount on one we are just added
                // we will get an error back.
                foreach (KeyValuePair<string, ServerInfo> pair in m_servers)
                {
                    ServerInfo serverInfo = pair.Value;
                    tmp = farm.ComFactory.GetServerCom (comMgr, pair.Key);
                    // Servers not yet in IMA are added together with their count. Servers already
                    // there get a count update only when the count changed.
                    if (!serverInfo.AddedToIma)
                    {
                        vipRange.AddServerByVariant (ref tmp, (uint) serverInfo.AddressCount);
                    }
                    else if (serverInfo.AddressCount.IsDirty)
                    {
                        vipRange.set_AddressCount (ref tmp, (uint) serverInfo.AddressCount);
                    }
                }
            }
        }
        #endregion

        #region Library Methods
        /// <summary>
        /// Equality is based on start, end, and subnet mask only
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals (object obj)
        {
            VirtualIPRange otherRange = obj as VirtualIPRange;

            if (otherRange == null)
                return base.Equals (obj);

            // UID 0 means no UID has been loaded. Two such ranges compare by start, end and mask;
            // otherwise UID alone decides.
            if (otherRange.UID == 0 && this.UID == 0)
            {
                return (otherRange.Start.Equals (Start) &&
                        otherRange.End.Equals (End) &&
                        otherRange.SubnetMask.Equals (SubnetMask)
                    );
            }

            return (otherRange.UID == this.UID);
        }

        /// <summary>
        /// Implementing equals forces us to implement GetHashCode.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode ()
        {
            if (UID != 0)
            {
                // A nonzero UID hashes by its low 32 bits alone, matching Equals comparing UIDs
                // only.
                return (int) UID;
            }

            // The sum is built in a long and cut to int at the end.
            long hashcode = this.Start.GetHashCode ();
            hashcode += this.End.GetHashCode ();
            hashcode += this.SubnetMask.GetHashCode ();

            return (int) hashcode;
        }
        #endregion



        /// <summary>
        /// Server removed/added/updated information class.
        /// </summary>
        class ServerInfo: ICloneable
        {
            /// <summary>
            /// Support cloning ourselves.
            /// </summary>
            /// <returns></returns>
            public object Clone ()
            {
                return new ServerInfo (this.AddedToIma, (ulong) this.AddressCount);
            }

            /// <summary>
            /// True when IMA already holds this server in the range. A count change must then use
            /// set_AddressCount, not AddServerByVariant.
            /// </summary>
            public bool AddedToIma;
            public Dirtyable<ulong> AddressCount;

            /// <summary>
            /// Simple ctor
            /// </summary>
            public ServerInfo (bool addedToIma, ulong addressCount)
            {
                this.AddedToIma = addedToIma;
                this.AddressCount = (Dirtyable<ulong>) addressCount;
            }
        }

        #region Public Static Methods
        /// <summary>
        /// Method to convert an IP address to an integer value.
        /// </summary>
        [CLSCompliant (false)]
        public static ulong AddressToInt (IPAddress address)
        {
            if (address == null)
            {
                return 0;
            }

            byte [] bytes = address.GetAddressBytes ();
            ulong result = 0;

            // Exact for IPv4's four bytes. With 16 bytes, the earlier bytes are shifted out and
            // only the last eight remain.
            for (int nIndex = 0; nIndex < bytes.Length; nIndex++)
            {
                // Shift up by a byte
                result = (result << 8) + bytes [nIndex];
            }

            return result;
        }
        #endregion
    }
}
