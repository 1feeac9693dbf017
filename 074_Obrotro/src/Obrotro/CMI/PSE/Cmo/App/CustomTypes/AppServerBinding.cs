/*
 * Represents one server that an application is published on, holding the server's UID and name,
 * its command line and working directory, and an attached load evaluator. When a farm is attached,
 * setting either the server UID or the server name fills in the other from that farm. The command
 * line, working directory and load evaluator are read lazily through COM the first time a getter
 * needs them, and those reads put the dirty flags back so they do not count as edits. Load
 * evaluator access is gated by a load-management licence check whose first answer is cached.
 * Equality and the hash code depend on the server UID alone.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.MfcomClient;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.PSE.Interfaces;
using System.Globalization;

namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    public class AppServerBinding : ICloneable, IDirtyable
    {
        FarmCmo m_farm;
        long m_appUid = FarmCmo.UnitializedUID;
        long m_serverUid = FarmCmo.UnitializedUID;
        string m_serverName;
        /// <summary>
        /// Tracks load evaluator changes separately from IsDirty. The load evaluator setters set
        /// it, AttachEvaluator clears it, and FillOutLE restores it after a lazy read.
        /// </summary>
        [XmlIgnore]
        public bool LoadEvaluatorDirty;
        string m_commandLine;
        string m_workingDirectory;
        DirtyableState m_dirtyState;
        /// <summary>
        /// These two flags record whether the lazy values are already in memory; while a flag is
        /// false, the matching getters fetch the values through COM.
        /// </summary>
        bool m_haveCmdWorkDir = false;
        bool m_haveLE = false;
        string m_leName;
        long m_leUid;
        /// <summary>
        /// Null until CheckLoadEvaluatorEdition first runs; after that it holds that answer for the
        /// life of the object.
        /// </summary>
        Nullable<bool> m_leLicensed = null;

        public AppServerBinding()
        {
            // Nothing is fetched lazily for an object built this way, since it has no farm or app
            // UID to read from.
            m_haveCmdWorkDir = true;
            m_haveLE = true;
        }

        // Read data back from the MF SDK
        public AppServerBinding(FarmCmo farm, long appUid, long serverUid, bool exists)
        {
            Farm = farm;
            AppUid = appUid;
            ServerUid = serverUid;
            // A binding that already exists in the farm has its command line, working directory
            // and load evaluator read on first use; a new binding has nothing to read.
            m_haveCmdWorkDir = !exists;
            m_haveLE = !exists;
            // Setting ServerUid above marks the object dirty, so the flag is reset here.
            IsDirty = false;
        }

        // Copy from known-good structure
        public AppServerBinding(FarmCmo farm, ImaAppServerBinding binding, bool exists)
        {
            if (binding == null)
            {
                throw new System.ArgumentNullException("binding");
            }

            Farm = farm;
            AppUid = binding.AppUid;
            ServerUid = binding.ServerUid;
            CommandLine = binding.CommandLine;
            WorkingDirectory = binding.WorkingDirectory;
            // The command line and working directory come from the given binding, so only the load
            // evaluator is left for lazy reading.
            m_haveCmdWorkDir = true;
            m_haveLE = !exists;
            IsDirty = false;
        }

        #region Build my own properties because the serialized ImaServerBinding sucks

        [XmlIgnore] // this should never be serialized
        public FarmCmo Farm
        {
            get { return m_farm; }
            set { m_farm = value; }
        }

        public long ServerUid
        {
            get { return m_serverUid; }
            // The name is written to m_serverName directly rather than through ServerName, so the
            // two setters never call each other. With no farm, or no matching CPS server, the
            // previous name stays.
            set { m_serverUid = value; IsDirty = true;
                if (m_farm != null)
                {
                    Obrotro.CpsSdk.Server cpsServer = m_farm.GetCpsServer( value );
                    if ( cpsServer != null )
                    {
                        m_serverName = cpsServer.Name;
                    }
                }
            }
        }

        [XmlIgnore] // this merely represents which order this binding is in (here in the serialized version or in the farm)
        public long AppUid
        {
            get { return m_appUid; }
            private set { m_appUid = value; }
        }

        // persistent to deal with new servers after farm lease
        public string ServerName
        {
            get { return m_serverName; }
            // Mirrors ServerUid: takes the UID of the farm's server with this name if one exists,
            // and keeps the previous UID otherwise.
            set { m_serverName = value; IsDirty = true;
                if ( m_farm != null )
                {
                    ServerCmo server = m_farm.Servers[value];
                    if (server != null)
                    {
                        m_serverUid = server.UID;
                    }
                }
            }
        }

        public string CommandLine
        {
            get
            {
                FillOutCmdWorkDir();
                return m_commandLine;
            }
            set { m_commandLine = value; IsDirty = true; }
        }

        public string WorkingDirectory
        {
            get
            {
                FillOutCmdWorkDir();
                return m_workingDirectory;
            }
            set { m_workingDirectory = value; IsDirty = true; }
        }

        public string LoadEvaluatorName
        {
            get
            {
                if (!CheckLoadEvaluatorEdition())
                {
                    return string.Empty;
                }
                FillOutLE();
                return m_leName;
            }
            set
            {
                if (!CheckLoadEvaluatorEdition())
                {
                    return;
                }
                FillOutLE();
                // LoadEvaluatorDirty is set only when the name actually differs under a
                // current-culture comparison; IsDirty is never touched here.
                if (m_leName == null || !m_leName.Equals(value, StringComparison.CurrentCulture))
                {
                    m_leName = value;
                    LoadEvaluatorDirty = true;
                }
            }
        }

        public long LoadEvaluatorUid
        {
            get 
            {
                if (!CheckLoadEvaluatorEdition())
                {
                    return 0;
                }
                FillOutLE();
                return m_leUid; 
            }
            set
            {
                if (!CheckLoadEvaluatorEdition())
                {
                    return;
                }
                if ( m_leUid != value )
                {
                    m_leUid = value;
                    LoadEvaluatorDirty = true;
                }
                // Marking the value as present stops a later FillOutLE from overwriting an
                // explicitly set UID with the farm's value.
                m_haveLE = true;
            }
        }

        #endregion



        /// <summary>
        /// For an ICA application, returns the formatted server UID, command line and working
        /// directory joined by '|', writing null parts as empty. For example, UID
        /// 0x0001000200000003 with command line "app.exe" and no working directory gives
        /// "0001-0002-00000003|app.exe|". Any other application gets the raw server UID.
        /// </summary>
        public object ComServerBindingVariant(AppCmo cmo) 
        {
            if (cmo.AppTypes.Contains(AppProtocolTypes.Ica))
            {
                return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}|{1}|{2}", 
                        UidToImaString(ServerUid),
                        CommandLine != null ? CommandLine : string.Empty,
                        WorkingDirectory != null ? WorkingDirectory : string.Empty);
            }
            else
            {
                return ServerUid;
            }
        }

        static string UidToImaString(long uid)
        {
            // Splits the 64-bit UID into its top 16 bits, next 16 bits and low 32 bits, printed as
            // 4, 4 and 8 hex digits. The casts to ulong keep a negative UID from sign-extending
            // when the top field is shifted.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:x4}-{1:x4}-{2:x8}",
                ( (ulong)( uid & unchecked( (long)0xFFFF000000000000 ) ) ) >> 48,
                ( (ulong)( uid & 0x0000FFFF00000000                     ) ) >> 32,
                ( (ulong)( uid & 0x00000000FFFFFFFF                     ) )
            );
        }

        [System.CLSCompliant(false)]
        public void AttachEvaluator(MetaFrameCOM.IMetaFrameLoadEvaluator le)
        {
            // Clears the name and UID first, then the dirty flag those resets may raise, so a null
            // or unlicensed evaluator leaves an empty, clean state.
            LoadEvaluatorName = "";
            LoadEvaluatorUid = 0;
            LoadEvaluatorDirty = false;
            if (le == null || !CheckLoadEvaluatorEdition())
            {
                return; // LoadEvaluatorDirty = false, thisUid = nonexistent
            }
            LoadEvaluatorUid = le.ID64;
            // The name is loaded only for a non-zero UID; with 0 it stays empty.
            if (LoadEvaluatorUid != 0)
            {
                le.LoadData(0);
                LoadEvaluatorName = le.LEName;
            }
        }

        public ServerCmo ServerCmo
        {
            get { return m_farm.Servers[ServerUid]; }
        }

        public Obrotro.CpsSdk.Server CpsServer
        {
            get
            {
                // Linear search of the farm's server inventory by UID; returns null when no server
                // matches.
                foreach (Obrotro.CpsSdk.Server candidate in m_farm.ServerInventory)
                {
                    if (candidate.Uid == ServerUid)
                    {
                        return candidate;
                    }
                }
                // else
                return null;
            }
        }

        public AppCmo AppCmo
        {
            get
            {
                if (AppUid == FarmCmo.UnitializedUID)
                {
                    return null;
                }

                // Returns null both for an unassigned app UID and for a UID that the farm does not
                // list.
                if (!m_farm.Apps.Contains(AppUid))
                {
                    return null;
                }

                return m_farm.Apps[AppUid];
            }
        }

        /// <summary>
        /// Returns the Server CMO in the given farm that has this binding's server name.
        /// </summary>
        public ServerCmo FindServerCmo(FarmCmo farm)
        {
            if (farm == null)
            {
                throw new ArgumentNullException("farm");
            }

            // Looks up by name rather than by UID, so it can find the matching server in a farm
            // other than the one this binding holds.
            return farm.Servers[m_serverName];
        }

        //
        // We do some lazy "I only read it if I need it" stuff
        //

        // Because the app hasn't necessarily been committed, m_appUid may be nonexistent, so we have to pluck based on the server and App name
        void FillOutCmdWorkDir()
        {
            // Returns without fetching when the values are already present or the app UID is still
            // unassigned; in the unassigned case the flag stays false.
            if (m_haveCmdWorkDir || AppUid == FarmCmo.UnitializedUID)
            {
                return;
            }
            bool wasDirty = IsDirty;
            m_haveCmdWorkDir = true;

            using (ComMgr comMgr = new ComMgr())
            {
                MetaFrameCOM.IMetaFrameAppSrvBinding2 binding = Farm.ComFactory.GetServerBindingForApp(comMgr, AppUid, ServerUid);
                CommandLine = binding.InitialCommandLine;
                WorkingDirectory = binding.WorkingDirectory;
            }
            // The CommandLine and WorkingDirectory setters above mark the object dirty; restoring
            // the earlier state keeps a lazy read from looking like a user edit.
            IsDirty = wasDirty;
        }

        void FillOutLE()
        {
            if (m_haveLE || AppUid == FarmCmo.UnitializedUID)
            {
                return;
            }
            if (!CheckLoadEvaluatorEdition())
            {
                return;
            }
            bool wasDirty = IsDirty;
            bool wasLeDirty = LoadEvaluatorDirty;
            // Set before the COM call because AttachEvaluator goes through the LoadEvaluatorName
            // setter, which calls FillOutLE again; with the flag already true, that inner call
            // returns at once.
            m_haveLE = true;

            using (ComMgr comMgr = new ComMgr())
            {
                MetaFrameCOM.IMetaFrameAppSrvBinding2 binding = Farm.ComFactory.GetServerBindingForApp(comMgr, AppUid, ServerUid);
                AttachEvaluator(Farm.ComFactory.GetAttachedLoadEvaluator(comMgr, binding));
            }

            // AttachEvaluator changes LoadEvaluatorDirty; restoring it and IsDirty keeps the lazy
            // read from counting as an edit.
            LoadEvaluatorDirty = wasLeDirty;
            IsDirty = wasDirty;
        }

        public override bool Equals(object obj)
        {
            AppServerBinding serverBinding = obj as AppServerBinding;

            if (serverBinding != null)
            {
                // Two bindings are equal when their server UIDs match, whatever their app, command
                // line or load evaluator. A COM binding is compared by asking the farm's COM
                // factory for its server ID.
                return (this.ServerUid == serverBinding.ServerUid);
            }
            else if (obj is MetaFrameCOM.IMetaFrameAppSrvBinding2)
            {
                using (ComMgr comMgr = new ComMgr())
                {
                    return (this.ServerUid == Farm.ComFactory.GetServerId(comMgr, (MetaFrameCOM.IMetaFrameAppSrvBinding2)obj).ID64);
                }
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            // Hashes the server UID only, consistent with Equals.
            return ServerUid.GetHashCode();
        }

        public static bool operator ==(AppServerBinding left, AppServerBinding right)
        {
            // The reference check first covers two nulls; the casts to object keep the null checks
            // from calling this operator again.
            if (Object.ReferenceEquals(left, right))
            {
                return true;
            }

            if (((object)left == null) || ((object)right == null))
            {
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(AppServerBinding left, AppServerBinding right)
        {
            return !(left == right);
        }

        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy: the clone shares the same FarmCmo and starts with the same dirty
            // state, cached values and loaded flags.
            return MemberwiseClone();
        }

        #endregion

        #region IDirtyable Members

        [XmlIgnore]
        public bool IsDirty
        {
            get { return DirtyState == DirtyableState.Dirty; }
            set { DirtyState = value ? DirtyableState.Dirty : DirtyableState.Clean; }
        }

        [XmlIgnore]
        public DirtyableState DirtyState
        {
            get { return m_dirtyState; }
            set { m_dirtyState = value; }
        }

        #endregion

        bool CheckLoadEvaluatorEdition()
        {
            // Uses the app's licence check when the app UID resolves in the farm, then the farm's;
            // with neither, load management is treated as supported. The first answer is kept even
            // if Farm or the app change later.
            if (m_leLicensed == null)
            {
                if (AppCmo != null)
                {
                    m_leLicensed = LicensableFeature.LoadManagement.IsSupportedOn(AppCmo);
                }
                else if (Farm != null)
                {
                    m_leLicensed = LicensableFeature.LoadManagement.IsSupportedOn(Farm);
                }
                else
                {
                    m_leLicensed = true;
                }
            }
            return m_leLicensed.Value;
        }
    }
}
