/*
 * Models one farm. It keeps the farm's name and global identifier copied from a source cmo and
 * owns the lookup from SDK keys to discovered cmos. It lazily opens an SDK farm connection, whose
 * added, deleted, changed and moved events pass through proxies from the discovery state's event
 * queue into an event batcher. It also asks the MFAdmin COM API for the current user's admin type
 * and privileges, caching folder results by DN. It converts application IDs through IMACom, and it
 * starts or stops a WMI FMS reader on its own thread. SetUpPrivilegesCom must succeed before
 * HasPrivilege can return true, and a FarmVersion of NoRM turns off FMS, privilege setup and the
 * primary and backup server lookups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using MetaFrameCOM;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.COM;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.EventQueue;
using Obrotro.CMI.DWExtension.LookupTables;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.WMI;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Events;

namespace Obrotro.CMI.DWExtension.CmoTypes.Farm 
{
    #region The Cmo

    [Serializable]
    public class Cmo : CmoBase, IDisposable 
    {
        #region member data

        /// <summary>
        /// Copied from the source cmo in the constructor and returned by Name.
        /// </summary>
        [NonSerialized()]
        private string m_Name;

        /// <summary>
        /// Copied from the source cmo's GlobalObjectIdentifier and returned by
        /// CreateGlobalObjectIdentifier, so both cmos share one identifier.
        /// </summary>
        [NonSerialized()]
        private string m_goid;

        /// <summary>
        /// Written from outside through FarmVersion. A value of NoRM makes StartFMSReader,
        /// SetUpPrivilegesCom and the FMS server properties do nothing.
        /// </summary>
        [NonSerialized()]
        private CpsVersion m_Version;

        [NonSerialized()]
        private CmoTypes.Server.Cmo m_WmiConnectionServer;

        /// <summary>
        /// Stays null until the first read of SdkObject creates it under lock(this); Dispose closes
        /// it if open and clears it.
        /// </summary>
        [NonSerialized()]
        private FarmConnection m_sdkObject;

        /// <summary>
        /// Created with this farm in SdkObject, just before the connection is established; Dispose
        /// drops the reference.
        /// </summary>
        [NonSerialized()]
        private FarmSdkConnectionManager m_sdkConnectionManager;
        
        /// <summary>
        /// Started by StartFMSReader and aborted and cleared by StopFMSReader.
        /// </summary>
        [NonSerialized()]
        private Thread m_FMSConnectionThread;
        
        /// <summary>
        /// Created by StartFMSReader. StopFMSReader stops and clears it, and Dispose disposes it.
        /// </summary>
        [NonSerialized()]
        private FMSManager m_WmiFMS;

        /// <summary>
        /// Resolves SDK typed keys to cmos for the FMS server properties. It is rebuilt empty in
        /// OnDeserialization and set to null by Dispose.
        /// </summary>
        [NonSerialized()]
        private DiscoveredObjectLookup m_discoveredObjectsLookup;

        /// <summary>
        /// Stays non-null only after SetUpPrivilegesCom succeeds, which makes later calls return
        /// false at once. The failure paths dispose it and set it back to null.
        /// </summary>
        [NonSerialized()]
        private ComMgr m_comMgr;

        [NonSerialized()]
        private MetaFrameAdminPermissionType m_AdminType;

        /// <summary>
        /// Holds the array returned as the user's privileges. While it is null, HasPrivilege
        /// answers false.
        /// </summary>
        [NonSerialized()]
        private Array m_GlobalPrivileges;

        /// <summary>
        /// Maps folder DN to that folder's privileges. A null entry marks a folder that could not
        /// be read, so it is not queried again.
        /// </summary>
        [NonSerialized()]
        private Dictionary<string, Collection<MetaFrameAdminPrivilege>> m_folderDNToPrivileges;

        /// <summary>
        /// Supplies the EventQueue from which SdkObject creates its four event proxies.
        /// </summary>
        [NonSerialized()]
        private DiscoveryState m_discoState;

        /// <summary>
        /// Taken only by StopFMSReader; SdkObject and Dispose lock on the instance itself, which is
        /// a different lock.
        /// </summary>
        [ NonSerialized () ]
        private object m_lock = new object ();

        /// <summary>
        /// Created in the constructor; every SDK event handler below hands its arguments to it.
        /// </summary>
        [NonSerialized()]
        private EventBatching m_eventBatcher;

        /// <summary>
        /// These proxies are created and subscribed on the first read of SdkObject, and Dispose
        /// unsubscribes them.
        /// </summary>
        private EventProxy<ObjectAddedEventArgs> m_objectAddedEventProxy;
        private EventProxy<ObjectDeletedEventArgs> m_objectDeletedEventProxy;
        private EventProxy<ObjectChangedEventArgs> m_objectChangedEventProxy;
        private EventProxy<ObjectMovedEventArgs> m_objectMovedEventProxy;


        #endregion

		#region construction 

		/// <summary>
		/// Reads LocalisedDescription, Name and GlobalObjectIdentifier from cmo, so a null cmo
		/// throws. The lookup and batcher exist from construction on.
		/// </summary>
		internal Cmo ( ICmo cmo, DWCmiExtension extension, DiscoveryState discoState ) :
			base ( extension ) 
        {
            InitCmoBase( CmoType.Instance, false );
            
            SetLocalisedDescription( cmo.LocalisedDescription );
            m_Name = cmo.Name;
            m_goid = cmo.GlobalObjectIdentifier;
			m_discoveredObjectsLookup = new DiscoveredObjectLookup();
            m_discoState               = discoState;
            m_eventBatcher             = new EventBatching(this);
		}
		
		internal override string CreateGlobalObjectIdentifier()
		{
            return m_goid;
		}
    
        #region deserialization methods

        /// <summary>
        /// Only the base state is restored here; the NonSerialized fields keep default values until
        /// OnDeserialization runs.
        /// </summary>
        protected Cmo ( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) :
            base ( info, context )
        {
        }

        /// <summary>
        /// After restoring base state, a new empty lookup is created, so previously discovered
        /// objects are not carried across serialization.
        /// </summary>
        public override void OnDeserialization ( object sender )
        {
            // Ensure base class deserialization occurs first
            base.OnDeserialization ( this );

            GetDeserializeInfo ( sender );
            if ( sender == null ) 
            {
                // In case of deserialization, as no specific construction code is executed
                // we have to request that the base setup is executed.
                this.InitCmoBase ( CmoType.Instance, false );
            }

            // Extra fields to be reconstructed
            m_discoveredObjectsLookup = new DiscoveredObjectLookup();
        }

        #endregion

		#endregion

		#region properties

		internal DiscoveryState AssociatedDiscoveryState
		{
            get { return m_discoState; }
		}


        /// <summary>
        /// Administrator type as feteched from the MFAdmin COM API.
        /// </summary>
        public MetaFrameAdminPermissionType AdminType
        {
            get { return m_AdminType; }
        }
        
        /// <summary>
        /// Cmo that represents the primary FMS or null.
        /// </summary>
        public Server.Cmo PrimaryFmsServerCmo
        {
            // Returns null when FarmVersion is NoRM, when the farm reports no primary key, or when
            // any step throws. Exceptions go to the SDK error handler with false as its second
            // argument, and are not rethrown here.
            get
            {
                Server.Cmo retVal = null;

                if (FarmVersion != CpsVersion.NoRM)
                {
                    TypedKey<Obrotro.CpsSdk.Server> serverKey = null;
                    try
                    {
                        // Reading SdkObject here opens the SDK connection if it is not open yet.
                        // If SdkObject is null, the exception this raises is caught below.
                        serverKey = this.SdkObject.GetFarm().Monitoring.PrimaryFmsServerTypedKey;
                        if (serverKey != null)
                        {
                            // The cast throws if the lookup holds a non-server cmo for this key,
                            // and the catch turns that into a null result.
                            retVal = (Server.Cmo)this.DiscoveredObjectsLookup.GetCmo(serverKey);
                        }                        
                    }
                    catch(Exception ex)
                    {
                        Extension.SDKErrorHandler.HandleSdkException(ex, false);
                    }
                }

                return retVal;
            }
        }


        /// <summary>
        /// Cmo that represents the backup FMS or null.
        /// </summary>
        public Server.Cmo BackupFmsServerCmo
        {
            // Mirrors PrimaryFmsServerCmo but reads the backup FMS key, with the same null and
            // exception handling.
            get
            {
                Server.Cmo retVal = null;

                if (FarmVersion != CpsVersion.NoRM)
                {
                    TypedKey<Obrotro.CpsSdk.Server> serverKey = null;
                    try
                    {
                        serverKey = this.SdkObject.GetFarm().Monitoring.BackupFmsServerTypedKey;
                        if (serverKey != null)
                        {
                            retVal = (Server.Cmo)this.DiscoveredObjectsLookup.GetCmo(serverKey);
                        }        
                    }
                    catch(Exception ex)
                    {
                        Extension.SDKErrorHandler.HandleSdkException(ex, false);
                    }
                }

                return retVal;
            }
        }


        public override string Name
        {
            get
            {
                return m_Name;
            }
        }

        public CpsVersion FarmVersion
		{
            get { return m_Version;}
			set { m_Version = value; }
		}

		internal DiscoveredObjectLookup DiscoveredObjectsLookup 
		{
			get 
			{
				return m_discoveredObjectsLookup;
			}
		}		

        /// <summary>
        /// Under lock(this), so only one thread runs the setup. The order is: create the
        /// connection, create its manager, establish the connection, then wire the four event
        /// proxies. If a later step throws, m_sdkObject is already assigned, so later reads return
        /// it without repeating these steps. Failures are passed to the SDK error handler rather
        /// than thrown from here.
        /// </summary>
        internal FarmConnection SdkObject
        {
            get
            {   
                lock (this) 
                {
                    if (m_sdkObject == null) 
                    {               
                        try 
                        {
                            // Create the SDK Connection
                            this.m_sdkObject = new FarmConnection();
    
                            // Create a SDK connection manager
                            m_sdkConnectionManager = new FarmSdkConnectionManager(this);

                            // Establish the connection
                            m_sdkConnectionManager.EstablishConnectionWithFarm();

							// Each proxy is made from the discovery state's queue for the SDK
							// event of the given name, so m_discoState must be non-null at this
							// point.
							m_objectAddedEventProxy =
								m_discoState.EventQueue.CreateEventProxy<ObjectAddedEventArgs> (m_sdkObject, "ObjectAdded");
                            m_objectAddedEventProxy.EventReceived += new EventHandler<ObjectAddedEventArgs> ( m_sdkObject_ObjectAdded );

							m_objectDeletedEventProxy =
								m_discoState.EventQueue.CreateEventProxy<ObjectDeletedEventArgs> (m_sdkObject, "ObjectDeleted");
                            m_objectDeletedEventProxy.EventReceived += new EventHandler<ObjectDeletedEventArgs> ( m_sdkObject_ObjectDeleted );

							m_objectChangedEventProxy =
								m_discoState.EventQueue.CreateEventProxy<ObjectChangedEventArgs> (m_sdkObject, "ObjectChanged");
                            m_objectChangedEventProxy.EventReceived += new EventHandler<ObjectChangedEventArgs> ( m_sdkObject_ObjectChanged );

							m_objectMovedEventProxy =
								m_discoState.EventQueue.CreateEventProxy<ObjectMovedEventArgs> (m_sdkObject, "ObjectMoved");
                            m_objectMovedEventProxy.EventReceived += new EventHandler<ObjectMovedEventArgs> ( m_sdkObject_ObjectMoved );
                        }
                        catch (Exception ex) 
                        {
                            Extension.SDKErrorHandler.HandleSdkException ( ex );
                        }
                    }
                }
    
                return m_sdkObject;
            }
        }

        /// <summary>
        /// This handler and the three below do no work themselves; they queue the event arguments
        /// in the batcher.
        /// </summary>
        void m_sdkObject_ObjectMoved(object source, ObjectMovedEventArgs args)
        {
            m_eventBatcher.AddEvent(args);
        }

        void m_sdkObject_ObjectDeleted(object source, ObjectDeletedEventArgs args)
        {
            m_eventBatcher.AddEvent(args);
        }

        private void  m_sdkObject_ObjectAdded(object source, ObjectAddedEventArgs args)
        {
            m_eventBatcher.AddEvent(args);
        }

        private void m_sdkObject_ObjectChanged(object source, ObjectChangedEventArgs args)
        {
            m_eventBatcher.AddEvent(args);
        }

        internal CmoTypes.Server.Cmo WmiConnectionServer
        {
            get { return m_WmiConnectionServer; }
            set { m_WmiConnectionServer = value; }
        }

        #endregion

        #region MFAdmin COM API Methods

        /// <summary>
        /// Sets up access to the MFAdmin COM API for OBDA purposes.
        /// </summary>
        /// <returns>True is succesful, false if error.</returns>
        public bool SetUpPrivilegesCom()
        {
            // This early exit changes nothing. A repeat call after a successful setup, or any call
            // on a NoRM farm, returns false.
            if ((m_comMgr != null) || (FarmVersion == CpsVersion.NoRM))
            {
                return false;
            }

            try
            {
                // When the service does not report this farm, by Name, as connected, no state
                // changes and the final return false is reached.
                if (Extension.SdkConnectionService.IsNewFarmConnected(Name))
                {
                    string refServer = Extension.SdkConnectionService.GetConnectionServerForNewFarm(Name);
                    // The manager is created before the COM object so each SetClientSecurity call
                    // can use it. It is kept for as long as setup stays successful.
                    m_comMgr = new ComMgr();
                    // The as-cast gives null when the object does not expose IMetaFrameFarm7,
                    // which leads to the failure branch below.
                    IMetaFrameFarm7 farmObject = ComUtil.GetComObjectForServer(refServer, typeof(MetaFrameFarmClass)) as IMetaFrameFarm7;
                    if (farmObject != null)
                    {
                        ComUtil.SetClientSecurity(farmObject, typeof(IMetaFrameFarm7), m_comMgr);

                        // The object is initialised as a Windows farm before WinFarmObject3 is
                        // read from it.
                        farmObject.Initialize(MetaFrameObjectType.MetaFrameWinFarmObject);

                        IMetaFrameWinFarm3 winFarmObject = farmObject.WinFarmObject3;
                        // Security is set separately on this second interface before its
                        // properties are read.
                        ComUtil.SetClientSecurity(winFarmObject, typeof(IMetaFrameWinFarm3), m_comMgr);
                        m_AdminType = winFarmObject.CurrentUserAccessType;

                        // Rather than return a collection, you get an array
                        m_GlobalPrivileges = (object[])winFarmObject.CurrentUserPrivileges;

                        // Each successful setup starts with an empty folder cache.
                        m_folderDNToPrivileges = new Dictionary<string, Collection<MetaFrameAdminPrivilege>>();

                        return true;
                    }
                    else
                    {
                        DwTrace.WriteLine("Error setting up MFCom V1 for OBDA use! Most tasks will not be available");

                        // Clearing m_comMgr lets a later call attempt the setup again.
                        m_comMgr.Dispose();
                        m_comMgr = null;
                        m_GlobalPrivileges = null;

                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                DwTrace.WriteLine("Error setting up MFCom V1 for OBDA use! Most tasks will not be available");
                DwTrace.Exception(e);
                // The manager may still be null if the exception came before it was created.
                if (m_comMgr != null)
                {
                    m_comMgr.Dispose();
                }
                m_comMgr = null;
                m_GlobalPrivileges = null;

                return false;
            }

            return false;
        }


        /// <summary>
        /// Checks if the user has the specified farm privilege.
        /// </summary>
        /// <param name="reqdPriv">An farm-applicable privilege.</param>
        /// <returns>True if the privilege is present, false otherwise, or if unable to determine</returns>
        public bool HasPrivilege(MetaFrameAdminPrivilege reqdPriv)
        {
            // A null array, whether setup failed or was never run, reads as "no privilege".
            if (m_GlobalPrivileges == null)
            {
                return false;
            }

            // Linear scan that stops at the first match; with privileges {A, B} and B required, it
            // returns true on the second element.
            foreach (MetaFrameAdminPrivilege priv in m_GlobalPrivileges)
            {
                if (priv == reqdPriv)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Checks if the user has the specified folder privilege.
        /// </summary>
        /// <param name="folderDN">Folder DN to check.</param>
        /// <param name="folderType">Folder type to check.</param>
        /// <param name="reqdPriv">A folder-applicable privilege.</param>
        /// <returns>True if the privilege is present, false otherwise, or if unable to determine</returns>
        public bool HasFolderPrivilege(string folderDN, MetaFrameObjectType folderType, MetaFrameAdminPrivilege reqdPriv)
        {
            // Works without SetUpPrivilegesCom, since it creates its own cache and COM manager
            // when needed.
            Collection<MetaFrameAdminPrivilege> privs;

            // Ensure our data is cached for pref purposes
            if ((m_folderDNToPrivileges != null) && (m_folderDNToPrivileges.ContainsKey(folderDN)))
            {
                // A cached DN is answered without any COM call; a null entry gives false at once.
                privs = m_folderDNToPrivileges[folderDN];
                if (privs == null)
                {
                    return false; // Error earlier, can't fetch privs for this folder.
                }
            }
            else
            {
                if (m_folderDNToPrivileges == null)
                {
                    // Ensure the dictionary is constructed
                    m_folderDNToPrivileges = new Dictionary<string, Collection<MetaFrameAdminPrivilege>>();
                }

                // An unknown folder type is cached as null, so later calls for this DN return
                // false without retrying.
                if (folderType == MetaFrameObjectType.MetaFrameUnknownObject)
                {
                    DwTrace.WriteLine("Folder with unknown folder type - can't get the permissions");
                    m_folderDNToPrivileges[folderDN] = null;
                    return false;
                }

                string refServer = Extension.SdkConnectionService.GetConnectionServerForNewFarm(Name);
                // A short-lived manager for this one lookup; the finally block disposes it on
                // every path.
                ComMgr comMgr = new ComMgr();
                try
                {
                    IMetaFrameFolder6 folderObject = ComUtil.GetComObjectForServer(refServer, typeof(MetaFrameFolderClass)) as IMetaFrameFolder6;
                    if (folderObject != null)
                    {
                        ComUtil.SetClientSecurity(folderObject, typeof(IMetaFrameFolder6), comMgr);
                        // The folder object is bound to this DN and type before its Privileges are
                        // read.
                        folderObject.Initialize(folderType, folderDN);

                        // This is poorly defined out C# derivation from the MidLand IDL spec - a IMetaFramePrivileges2
                        // object appears to be the equivelent of a collection of MetaFrameAdminPrivileges but not quite the same.
                        IMetaFramePrivileges2 oMetaFramePrivileges = folderObject.Privileges;
                        privs = new Collection<MetaFrameAdminPrivilege>();
                        // Elements are copied one by one into a Collection, which becomes the
                        // cached value for the DN.
                        foreach (MetaFrameAdminPrivilege p in oMetaFramePrivileges)
                        {
                            privs.Add(p);
                        }

                        m_folderDNToPrivileges[folderDN] = privs;
                    }
                    else
                    {
                        // Nothing is cached on this path, so the next call for the DN tries COM
                        // again.
                        return false; // Error, can't get folder privileges to pass to DBA library.
                    }
                }
                catch (Exception e)
                {
                    DwTrace.WriteLine("Error loading MFCom V1 OBDA data for folder {0}! Most tasks will not be available", folderDN);
                    DwTrace.Exception(e);
                    m_folderDNToPrivileges[folderDN] = null; // Don't re-query the MFADMIN APIs for this folder ...
                    return false;
                }
                finally
                {
                    if (comMgr != null)
                    {
                        comMgr.Dispose();
                    }
                }
            }

            // Uses either the cached or the freshly loaded list; the scan is the same as in
            // HasPrivilege.
            foreach (MetaFrameAdminPrivilege priv in privs)
            {
                if (priv == reqdPriv)
                {
                    return true;
                }
            }

            return false;
        }


        #endregion
        
        #region More MFADMIN COM interactions - IIMACom methods

        /// <summary>
        /// Performs conversion between Xenapp app IDs and Terminal Services Hydra persistent integer application IDs for IMACom.
        /// </summary>
        /// <param name="mfAppUid">The Xenapp-style app ID (signed 32bit int)</param>
        /// <param name="comAppUid">The Hydra IMAcom style app ID, if successful (0 or more)</param>
        /// <param name="imaResult">A hydra error code, or 0 If successful.</param>
        internal void ConvertMfAppUidToCommonAppUid(long mfAppUid, out long comAppUid, out int imaResult)
        {
            // Both outputs start at -1 and keep that value when the COM object is unavailable,
            // when a caught exception occurs, or when the result arrays do not have exactly one
            // element.
            comAppUid = -1;
            imaResult = -1;

            string refServer = Extension.SdkConnectionService.GetConnectionServerForNewFarm(Name);
            using (ComMgr comMgr = new ComMgr())
            {
                ObrotroIMACOM.IIMAApplication iimaObj = ComUtil.GetComObjectForServer(refServer, typeof(ObrotroIMACOM.CIMAApplicationClass)) as ObrotroIMACOM.IIMAApplication;
                if (iimaObj != null)
                {
                    try
                    {
                        ComUtil.SetClientSecurity(iimaObj, typeof(ObrotroIMACOM.IIMAApplication), comMgr);
                        int[] pResult;
                        // One ID is sent, so exactly one status and one converted ID are expected
                        // back.
                        ulong[] comUids = iimaObj.GetComUIDsByAppUIDs(new ulong[] { (ulong)mfAppUid }, out pResult);
                        if (pResult != null && pResult.Length == 1)
                        {
                            // The converted ID is set only when exactly one is returned, while
                            // imaResult takes the status whenever one status is returned.
                            if (comUids != null && comUids.Length == 1)
                                comAppUid = (long)comUids[0];
                            imaResult = pResult[0];
                        }
                    }
                    catch (System.Runtime.InteropServices.COMException ex)
                    {
                        // Only COM and argument exceptions are logged and swallowed; other
                        // exception types leave the method.
                        DwTrace.Exception(ex);
                    }
                    catch (ArgumentException ex)
                    {
                        DwTrace.Exception(ex);
                    }
                }
            }
        }

        #endregion

        #region Get Farm Information methods And Events

        /// <summary>
        /// Call to start up WMI-based monitoring of the farm.
        /// This should only be invoked against farms with a known QueryInterface mechanism, as otherwise the monitoring threads will not succesfully
        /// connect to the farm for metrics, and will consume CPU whilst retrying the connection.
        /// </summary>
        public void StartFMSReader(ICmiFramework framework, DWCmiExtension extension)
        {
            //no FMA, no FMS monitoring. 
            if (FarmVersion != CpsVersion.NoRM)
            {
                // The reader runs StartFarmReader on a new thread; on a NoRM farm nothing is
                // created or started.
                m_WmiFMS = new FMSManager(framework, this, extension);
                m_FMSConnectionThread = new Thread(new ThreadStart(m_WmiFMS.StartFarmReader));
                m_FMSConnectionThread.Start();
            }
            
            return;
        }

        /// <summary>
        /// Stops the FMS reader.
        /// 
        /// This method synchronises with the class internal lock, allowing the FMS management thread gracefully terminate
        /// or instantiate.
        /// </summary>
        public void StopFMSReader ()
        {
            // The FMS thread is aborted and cleared first. The manager is then stopped and
            // cleared, all under m_lock.
            lock ( m_lock )
            {
                if ( m_FMSConnectionThread != null )
                {
                    if ( m_FMSConnectionThread.IsAlive )
                    {
                        // Send abort to the thread.
                        m_FMSConnectionThread.Abort ();                        
                    }
                    m_FMSConnectionThread = null;
                }

                // Stop the Fms reader class.
                if ( m_WmiFMS != null )
                {
                    m_WmiFMS.StopFarmReader ();
                }
                m_WmiFMS = null;    
            }
        }

# region long method responsible for cleaning up

        public void Dispose()
        {
            // Locks the same object as SdkObject, so disposal cannot interleave with lazy creation
            // of the connection.
            lock (this)
            {               
                if (m_WmiFMS != null)
                {
                    m_WmiFMS.Dispose();
                    m_WmiFMS = null;
                }

                if (m_objectAddedEventProxy != null)
                {
                    // Removing a new delegate with the same target and method detaches the one
                    // added in SdkObject, because delegates compare by target and method.
                    m_objectAddedEventProxy.EventReceived -= new EventHandler<ObjectAddedEventArgs>(m_sdkObject_ObjectAdded);
                }

                if (m_objectDeletedEventProxy != null)
                {
                    m_objectDeletedEventProxy.EventReceived -= new EventHandler<ObjectDeletedEventArgs>(m_sdkObject_ObjectDeleted);
                }

                if (m_objectChangedEventProxy != null)
                {
                    m_objectChangedEventProxy.EventReceived -= new EventHandler<ObjectChangedEventArgs>(m_sdkObject_ObjectChanged);
                }

                if (m_objectMovedEventProxy != null)
                {
                    m_objectMovedEventProxy.EventReceived -= new EventHandler<ObjectMovedEventArgs>(m_sdkObject_ObjectMoved);
                }

                if (m_discoveredObjectsLookup.ServerDefaultConfigCmo != null)
                {
                    // Ensure the ServerDefaultConfigCmo is released, as this isn't part of the object model and therefore not processed by the Dispose method
                    m_discoveredObjectsLookup.ServerDefaultConfigCmo.Dispose();
                    m_discoveredObjectsLookup.ServerDefaultConfigCmo = null;
                }

                // Release references to the extension
                m_discoState             = null;
                m_discoveredObjectsLookup = null;
                m_sdkConnectionManager    = null;

                // Stop and release the batcher
                if (m_eventBatcher != null)
                {
                    // The batcher is disposed only after all four handlers are detached from their
                    // proxies.
                    m_eventBatcher.Dispose();
                    m_eventBatcher = null;
                }

                if (m_sdkObject != null)
                {
                    // Close is called only on an open connection; the reference is cleared either
                    // way.
                    if (m_sdkObject.IsOpen) 
                    {
                        // Close the connection
                        m_sdkObject.Close();
                    }

                    m_sdkObject = null;
                }
            }
        }
#endregion //method responsible for cleaning up
        #endregion
    }
    #endregion

}
