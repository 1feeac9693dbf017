/*
 * Models one published application in a farm as a keyed object whose data is fetched in property
 * groups through COM interfaces that exchange XML. Instances come from Create, either from a UID
 * and browser name or from a key that carries only one of the two. EnumFarmObjects,
 * GetCpsObject(s) and LoadObjects send application keys as XML, parse the returned Application
 * nodes and hand each node to InitApplicationGroup, which fills the fields and marks the group
 * loaded. Saving acts only on the Parent group: MoveApps batches moves by destination folder.
 * DeleteObjects sorts apps by protocol into buckets, each deleted through its own COM call.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.Serialization;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Localisation;

using ObrotroRADECOM;
using ObrotroIMACOM;
using ObrotroCPSCOM;

namespace Obrotro.CpsSdk
{
    /// <summary>
    /// Represents a published application in the MetaFrame farm.
    /// </summary>
    [ Serializable ]
    public class App : KeyedObject, ILoadable, ISaveable, IDeletable, IMoveable, IQuerySessions, ISerializable
    {
        /// <summary>
        /// Enumeration of Application Node Property Bag flags.
        /// </summary>
        [Flags]
        private enum PNAttribute : int
        {
            /// <summary>
            /// These are bit masks tested against the integer PNAttributes value in
            /// InitApplicationGroup; this class reads only the Disabled and Anonymous bits.
            /// </summary>
            Unknown          = 0x0000,
            Disabled         = 0x0001,
            MinimumSound     = 0x0002,
            MinimumEncrypt   = 0x0008,
            Desktop          = 0x0010,
            Anonymous        = 0x0020
        };

        /// <summary>
        /// Application group ids.
        /// </summary>
        [ ComVisible( false ) ]
        public static class GroupIds
        {
            /// <summary>
            /// Defined for internal use - no data associated with this group.
            /// </summary>
            public const int Inherent  = 0;

            /// <summary>
            /// Application properties and protocol(s) table data group.
            /// </summary>
            public const int CommonApp = 1;

            /// <summary>
            /// Application organisation tree node data.
            /// </summary>
            public const int Parent    = 2;

            /// <summary>
            /// CPS stabdard component data.
            /// </summary>
            public const int Cps       = 4;
        }

        /// <summary>
        /// A value of -1 means the UID is not yet known, as when the object was built from a
        /// browser name key. UpdateAppKeys replaces it from loaded XML.
        /// </summary>
        private long       m_uid;
        /// <summary>
        /// This is null while the object was created from a UID key and no CommonApp data has
        /// arrived yet. WriteXmlKeyBrowserNameOnly throws in that state.
        /// </summary>
        private string     m_browserName;
        /// <summary>
        /// Both booleans are derived from the PNAttributes bits each time the CommonApp group is
        /// initialised, and they keep their default false until then.
        /// </summary>
        private bool       m_isAnonymous;
        private bool       m_appDisabled;
        /// <summary>
        /// Only a Cps group load sets this field. On farms without the CPS product type it keeps
        /// its default value.
        /// </summary>
        private EncryptionLevel m_encryptionLevel;

        /// <summary>
        /// m_parentFolderKey is the folder the app should be in, while m_origParentKey is the
        /// folder the server last reported. MoveApps sends both and copies the first into the
        /// second after a successful move.
        /// </summary>
        private TypedKey<AppFolder> m_parentFolderKey;
        private TypedKey<AppFolder> m_origParentKey;

        /// <summary>
        /// Holds the raw Application XML node from the last CommonApp load. Name, Description,
        /// AccountCount and IconStream read it directly, so that group must be loaded before those
        /// getters run.
        /// </summary>
        private XmlDataObj         m_obj;
        /// <summary>
        /// A new collection is built on every CommonApp load and then set read-only. DeleteObjects
        /// iterates it to decide which delete calls an app needs.
        /// </summary>
        private ValueCollection<AppProtocolTypes> m_protocolTypes;

        /// <summary>
        /// Kept private so that instances are built through Create, which also sets the key fields
        /// and calls Initialise.
        /// </summary>
        private App( FarmConnection farmConnection, TypedKey<App> key ) : base( farmConnection, key )
        {
        }

        /// <summary>
        /// Serialisation constructor.
        /// </summary>
        /// <param name="info">Serialisation info.</param>
        /// <param name="context">Serialisation context.</param>
        protected App(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Internal constructor for new app.
        /// </summary>
        protected App()
        {
        }

        /// <summary>
        /// Used when both identifiers are already known, as during enumeration. The key is built
        /// from the UID, and the browser name is stored alongside it.
        /// </summary>
        internal static App Create( long uid, string browserName, FarmConnection farmConnection  )
        {
            App app = new App( farmConnection, new TypedKey<App>(uid ) );

            //set for a new app
            app.m_uid         = uid;
            // Both fields are assigned before Initialise runs.
            app.m_browserName = browserName;
            app.Initialise();

            return app;
        }

        /// <summary>
        /// Only the identifier named by key.PropertyName is known here. For example, a key with
        /// PropertyName "BrowserName" leaves m_uid at -1 and m_browserName set. A UID key leaves
        /// m_browserName null until a CommonApp load fills it in.
        /// </summary>
        internal static App Create( TypedKey<App> key, FarmConnection farmConnection  )
        {
            App app = new App( farmConnection, key );

            //set for a new app
            app.m_uid = ( key.PropertyName == "Uid" ) ? Convert.ToInt64( key.Value ) : -1;
            // Any PropertyName other than "Uid" or "BrowserName" leaves both fields unset, -1 and
            // null.
            app.m_browserName = ( key.PropertyName == "BrowserName" ) ? Convert.ToString( key.Value ) : null;

            app.Initialise();

            return app;
        }

        /// <summary>
        /// An application's primary key (its UID).
        /// </summary>
        [ComVisible( false )]
        public virtual TypedKey<App> TypedKey
        {
            get
            {
                // The base class holds the key in its general form. The cast holds because both
                // constructors and SetKey supply TypedKey<App> values.
                return (TypedKey<App>) base.TypedKey;
            }
        }

        /// <summary>
        /// The application's UID.
        /// </summary>
        [Key( Primary = true ), PropertyGroup( GroupIds.Inherent )]
        public virtual long Uid
        {
            get
            {
                // The Inherent group carries no server data, so this value comes only from Create
                // or UpdateAppKeys and may still be -1.
                OnPropertyAccessed( "Uid" );
                return m_uid;
            }
        }

        /// <summary>
        /// UID string.
        /// </summary>
        [PropertyGroup( GroupIds.Inherent )]
        public virtual string UidString
        {
            get
            {
                OnPropertyAccessed( "UidString" );
                // This returns "-1" while the UID is still unknown.
                return m_uid.ToString();
            }
        }

        /// <summary>
        /// The application's friendly name.
        /// </summary>
        [PropertyGroup( GroupIds.CommonApp )]
        public virtual string Name
        {
            get
            {
                OnPropertyAccessed( "Name" );
                // The friendly name is read from the FriendlyName node of the cached XML, not from
                // a field.
                return m_obj.GetStringProperty( "FriendlyName" );
            }
        }

        /// <summary>
        /// Returns the modifiiable name of an application.
        /// </summary>
        [PropertyGroup( GroupIds.CommonApp )]
        public override string ObjectName
        {
            get
            {
                // Delegates to Name, so it carries the same need for a loaded CommonApp group.
                return Name;
            }
        }
        
        /// <summary>
        /// The UID of the application's parent folder. Use to move an application.
        /// </summary>
        [Framework.NoCopy()]
        [ PropertyGroup( GroupIds.Parent ) ]
        public virtual string ParentFolderKey
        {
            get
            {
                OnPropertyAccessed( "ParentFolderKey" );
                // This is the string form of the typed folder key. Reading it goes through
                // ParentFolderTypedKey, so that property is also reported as accessed.
                return TypedKeyBase.NullableToString( ParentFolderTypedKey );
            }
            set
            {
                OnPropertyAccessed( "ParentFolderKey" );
                // The string is wrapped in a new folder key and routed through the typed setter.
                // As a result both property names are reported as modified, and no move happens
                // until the Parent group is saved.
                ParentFolderTypedKey = new TypedKey<AppFolder>( value );
                OnPropertyModified( "ParentFolderKey" );
            }
        }

        /// <summary>
        /// The primaryKey of the application's parent folder. Use to move an application.
        /// </summary>
        [ ComVisible( false ), PropertyGroup( GroupIds.Parent ) ]
        public virtual TypedKey<AppFolder> ParentFolderTypedKey
        {
            get
            {
                OnPropertyAccessed( "ParentFolderTypedKey" );
                return m_parentFolderKey;
            }
            set
            {
                OnPropertyAccessed( "ParentFolderTypedKey" );
                // Only the target key changes; m_origParentKey keeps the folder the server knows
                // about, which MoveApps needs as the move source.
                m_parentFolderKey = value;
                OnPropertyModified( "ParentFolderTypedKey" );
            }
        }
        
        /// <summary>
        /// The application's description.
        /// </summary>
        [PropertyGroup( GroupIds.CommonApp )]
        public virtual string Description
        {
            get
            {
                OnPropertyAccessed( "Description" );
                // Like Name, this reads the cached CommonApp XML node directly.
                return m_obj.GetStringProperty("Description");
            }
        }

        /// <summary>
        /// The application's browser name.
        /// </summary>
        [ Key, PropertyGroup( GroupIds.CommonApp ) ]
        public virtual string BrowserName
        {
            get
            {
                OnPropertyAccessed( "BrowserName" );
                // This comes from the field rather than the XML, so it is available straight after
                // Create when the key or enumeration supplied it.
                return m_browserName;
            }
        }

        /// <summary>
        /// Whether the application is available for launch.
        /// </summary>
        [PropertyGroup( GroupIds.CommonApp )]
        public virtual bool Enabled
        {
            get
            {
                OnPropertyAccessed( "Enabled" );
                // The inverse of the Disabled bit taken from PNAttributes, so this is true until a
                // CommonApp load says otherwise.
                return !m_appDisabled;
            }
        }

        /// <summary>
        /// The number of user accounts for which this application appears in StreamingToDesktop portal
        /// </summary>
        [PropertyGroup( GroupIds.CommonApp )]
        public virtual int AccountCount
        {
            get
            {
                OnPropertyAccessed( "AccountCount" );
                // This reads the AccountCount node from the cached XML as an integer.
                return m_obj.GetIntProperty("AccountCount");
            }
        }

        /// <summary>
        /// The application Icon data stream.
        /// </summary>
        [ PropertyGroup( GroupIds.CommonApp ) ]
        [ ComVisible( false ) ]
        public virtual byte[] IconStream
        {
            get
            {
                OnPropertyAccessed( "IconStream" );
                // The icon is stored as base64 text in the XML and decoded on each get, so every
                // call returns a new array. An empty string gives an empty array.
                return Convert.FromBase64String( m_obj.GetStringProperty("IconStream") );
            }
        }

        /// <summary>
        /// Whether anonymous licenses are permitted for this application.
        /// </summary>
        [ PropertyGroup( GroupIds.CommonApp ) ]
        public virtual bool AllowAnonymousConnections
        {
            get
            {
                OnPropertyAccessed( "AllowAnonymousConnections" );
                // Taken from the Anonymous bit of PNAttributes at the last CommonApp load.
                return m_isAnonymous;
            }
        }

        /// <summary>
        /// Collection of AppProtocolType flags specifying the functions for which
        /// the application is available.
        /// </summary>
        [PropertyGroup( GroupIds.CommonApp )]
        public virtual ValueCollection<AppProtocolTypes> ProtocolTypes
        {
            [return: MarshalAs( UnmanagedType.CustomMarshaler,
                MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler" )]
            get
            {
                OnPropertyAccessed( "ProtocolTypes" );
                // The collection returned is the read-only one built in InitApplicationGroup, so
                // callers cannot change the protocol list through it.
                return m_protocolTypes;
            }
        }

        /// <summary>
        /// Gets the minimum encryption level required by the application.
        /// </summary>
        [PropertyGroup( GroupIds.Cps )]
        public virtual EncryptionLevel EncryptionLevel
        {
            get
            {
                OnPropertyAccessed( "EncryptionLevel" );
                // This stays at its default until a Cps group load. On a non-CPS farm LoadObjects
                // marks the group loaded without data, so the default is what callers see.
                return m_encryptionLevel;
            }
        }

        /// <summary>
        /// Collection of sessions running this application.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler,
            MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler")]
        public virtual SessionCollection QuerySessions()
        {
            // This instance is wrapped in a one-element array because the session lookup works on
            // a batch of apps.
            return Session.EnumAppObjects( FarmConnection, new App[] { this },
                false );
        }

        /// <summary>
        /// Return the count of sessions running this application.
        /// </summary>
        public virtual int QuerySessionCount()
        {
            // The count uses the same single-app batch form as QuerySessions.
            return Session.GetAppSessionCount( FarmConnection, new App[] { this },
                false );
        }

        /// <summary>
        /// Deep clone of this object.
        /// </summary>
        public virtual App Clone()
        {
            // CloneObj is the base class copy; the cast holds because it copies this App.
            return (App) CloneObj();
        }

        /// <summary>
        /// A single GetApplications call returns every application. Each Application node supplies
        /// both the key values and the CommonApp data, so no second round trip is needed to fill
        /// the group.
        /// </summary>
        internal static AppCollection EnumFarmObjects( FarmConnection farmConnection )
        {            
            AppCollection result = new AppCollection();

            using( InterfaceWrapper<IIMAApplication> ima =
                farmConnection.ImaCoreConnection.GetInterface<IIMAApplication>() )
            {
                // The returned bytes are XML, split below into one node per Application element
                // under Applications.
                byte[] xOut = ima.Interface.GetApplications();
                // The same node is used twice: first for the UID and browser name that form the
                // key, then as the CommonApp group data.
                List<XmlDataObj> objs =
                    XmlDataObj.GetXmlNodesFromXml( "Applications/Application", xOut );

                foreach( XmlDataObj obj in objs )
                {
                    //get the uid and browser name so we can
                    //build the app key
                    long uid = obj.GetUidProperty( "AppUID" );
                    string browserName = obj.GetStringProperty( "BrowserName" );

                    //create the object
                    App app = Create( uid, browserName, farmConnection );

                    //init the common app xml
                    app.InitApplicationGroup( GroupIds.CommonApp, obj );

                    // Apps are added in the order their nodes appear in the XML.
                    result.Add( app );
                }
            }

            return result;
        }

        ////////////////////////////////////
        // Static object creation methods //

        internal static KeyedObject GetCpsObject( TypedKeyBase key, FarmConnection farmConnection )
        {
            // The key must be a TypedKey<App>, or the cast throws InvalidCastException. The
            // CommonApp group is then loaded before the object is returned.
            App obj = Create( (TypedKey<App>) key, farmConnection );

            //load the group synchronously
            obj.InternalLoadPropertyGroups( GroupIds.CommonApp );

            return obj;
        }

        /// <summary>
        /// All objects are created first and then loaded in one batched group load through the
        /// collection, rather than one load per key.
        /// </summary>
        internal static AppCollection GetCpsObjects( TypedKeyCollection<App> keys, FarmConnection farmConnection )
        {
            AppCollection result = new AppCollection();

            foreach( TypedKey<App> key in keys )
            {
                result.Add( Create( key, farmConnection ) );
            }

            //load the group synchronously
            result.LoadGroups( (Framework.Flags) GroupIds.CommonApp );

            return result;
        }

        internal static AppCollection CreateCollectionObject()
        {
            // An empty AppCollection, for callers that build their own collection of apps.
            return new AppCollection();
        }

        ////////////////////////////////////
        // Static/instance group load methods //

        //read the response data and initialise the objects
        internal static void InitApplicationGroups( List<XmlDataObj> objs,
            IList objectsToLoad, int groupId, int[] results )
        {
            // results holds one code per requested object, but objs holds nodes only for the
            // objects with code 0, in the same order. currResult therefore advances only on
            // success. For example, results [0, 5, 0] gives object 0 the node objs[0], skips
            // object 1 and gives object 2 the node objs[1].
            int currResult = 0;
            for ( int objIndex = 0; objIndex < results.Length; ++objIndex )
            {
                App obj = (App) objectsToLoad[objIndex];

                // Objects with a non-zero code are left untouched here; ImaUtil.ProcessImaResults
                // handles them later in LoadObjects.
                if ( results[objIndex] == 0 )
                {
                    Tracer.Instance.TraceMsg( "Loading " + obj.m_browserName );
                    obj.InitApplicationGroup( groupId, objs[currResult++] );
                }
            }
        }

        //perform a group load on a collection of apps
        internal static void LoadObjects( FarmConnection farmConnection,
            IList objectsToLoad, int groupId, List<ServerErrorTracker> errors )
        {
            // This stays null for the Parent group, for the non-CPS branch and for any unmatched
            // group ID, and is passed to ProcessImaResults as it is.
            int[] objResults = null;

            // Group IDs with no case, such as Inherent, make no COM call and go straight to result
            // processing.
            switch( groupId )
            {
                case GroupIds.CommonApp:
                {
                    // Keys are written with WriteXmlKey, so each request element carries whichever
                    // of browser name and UID the object has.
                    byte[] xIn = XmlDataObj.GetXmlKeys( objectsToLoad,
                        "ApplicationKeys", new XmlWriterDelegate( App.WriteXmlKey ) );

                    using( InterfaceWrapper<IIMAApplication> ima =
                                farmConnection.ImaCoreConnection.GetInterface<IIMAApplication>() )
                    {
                        // The call fills objResults by reference with one status per requested
                        // key, which InitApplicationGroups needs to match nodes to objects.
                        byte[] xOut = ima.Interface.GetApplicationsComData( xIn, ref objResults );

                        List<XmlDataObj> objs =
                            XmlDataObj.GetXmlNodesFromXml( "Applications/Application", xOut );

                        InitApplicationGroups( objs, objectsToLoad, groupId,
                            objResults );
                    }

                    break;
                }

                case GroupIds.Cps:
                {
                    // This is a bitwise test that the farm type includes the CPS product;
                    // otherwise there is no CPS data to request.
                    if ( ( farmConnection.FarmType & ProductTypes.Cps ) == ProductTypes.Cps )
                    {
                        // This request is keyed by browser name only. An app that has only a UID
                        // and no loaded browser name makes WriteXmlKeyBrowserNameOnly throw
                        // ArgumentException here.
                        byte[] xIn = XmlDataObj.GetXmlKeys( objectsToLoad,
                            "ApplicationKeys", new XmlWriterDelegate( App.WriteXmlKeyBrowserNameOnly ) );
                        
                        using( InterfaceWrapper<ICPSApplication> cps =
                                    farmConnection.ImaCoreConnection.GetInterface<ICPSApplication>() )
                        {
                            byte[] xOut = cps.Interface.GetApplicationsCpsData( xIn, ref objResults );

                            List<XmlDataObj> objs =
                                XmlDataObj.GetXmlNodesFromXml( "Applications/Application", xOut );

                            // Successful entries are initialised first. The loop below then
                            // handles apps for which no CPS data came back.
                            InitApplicationGroups( objs, objectsToLoad, groupId, objResults );
                            
                            //No data returned for these apps so mark the objects as loaded.
                            for ( int objIndex = 0; objIndex < objResults.Length; ++objIndex )
                            {
                                // A non-zero code here is treated as no CPS data rather than an
                                // error. The object is marked loaded and its code is reset to 0,
                                // so ProcessImaResults does not report it, and its encryption
                                // level keeps its default.
                                if ( objResults[objIndex] != 0 )
                                {
                                    ( (App) objectsToLoad[objIndex]).OnGroupLoaded( groupId );
                                    objResults[objIndex] = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        // On a farm without CPS no call is made, and every object is marked loaded
                        // without data.
                        foreach ( App app in objectsToLoad )
                        {
                            app.OnGroupLoaded( groupId );
                        }
                    }
                    break;
                }

                case GroupIds.Parent:
                {
                    //nothing to do - structure is loaded when the primary key is loaded - which
                    //will be the case as this is already fully loaded
                    foreach ( App app in objectsToLoad )
                    {
                        // Parent data is filled in during the CommonApp load by
                        // LoadParentAppFolderKey, so this case only records the group as loaded.
                        app.OnGroupLoaded( groupId );
                    }
                    break;
                }
            }

            // Runs for every branch, turning the non-zero codes left in objResults into entries in
            // errors for the given group.
            ImaUtil.ProcessImaResults( objectsToLoad, objResults, groupId, errors );
        }

        /// <summary>
        /// Accepts either a TypedKey&lt;App&gt; or an App. It writes one ApplicationKey element
        /// with a BrowserName child and an AppUID child, omitting any value that is unknown. A
        /// UID-only key of 42 yields just an AppUID child with text 42.
        /// </summary>
        internal static void WriteXmlKey( object obj, XmlWriter writer )
        {
            string browserName = null;
            long uid = -1;

            // The as-cast yields null for other types. An object that is neither a key nor an App
            // leads to an empty ApplicationKey element.
            TypedKey<App> appKey = obj as TypedKey<App>;

            if ( null != appKey )
            {
                if ( appKey.PropertyName == "BrowserName" )
                {
                    browserName = Convert.ToString( appKey.Value );
                }
                else if ( appKey.PropertyName == "Uid" )
                {
                    uid = Convert.ToInt64( appKey.Value );
                }
            }
            else
            {
                App app = obj as App;

                if ( app != null )
                {
                    browserName = app.m_browserName;
                    uid = app.m_uid;
                }
            }

            writer.WriteStartElement( "ApplicationKey" );
            if ( null != browserName ) writer.WriteElementString( "BrowserName", browserName );
            // -1 is the marker for an unknown UID, so no AppUID child is written for it.
            if ( -1 != uid ) writer.WriteElementString( "AppUID", uid.ToString() );
            writer.WriteEndElement();
        }

        /// <summary>
        /// Used by the CPS, RADE and folder calls, which take browser names only. A UID key is not
        /// enough here.
        /// </summary>
        internal static void WriteXmlKeyBrowserNameOnly( object obj, XmlWriter writer )
        {
            string browserName = null;

            TypedKey<App> appKey = obj as TypedKey<App>;

            if ( null != appKey )
            {
                if ( appKey.PropertyName == "BrowserName" )
                {
                    browserName = Convert.ToString( appKey.Value );
                }
            }
            else
            {
                App app = obj as App;

                if ( app != null )
                {
                    browserName = app.m_browserName;
                }
            }

            // This happens for a UID-only key, or for an App whose browser name has not been
            // loaded yet.
            if ( null == browserName )
            {
                throw new ArgumentException( "Invalid app key" );
            }

            writer.WriteStartElement( "ApplicationKey" );
            writer.WriteElementString( "BrowserName", browserName );
            writer.WriteEndElement();
        }

        /// <summary>
        /// Perform a synchronous load on the application.
        /// </summary>
        [ComVisible( false )]
        public virtual void Load()
        {
            // The public load methods are thin wrappers over the base class Internal* methods,
            // which in turn reach LoadGroup below.
            InternalLoad();
        }

        /// <summary>
        /// Perform a synchronous load on the application. 
        /// </summary>
        public virtual void Load( bool refresh )
        {
            InternalLoad( refresh );
        }

        /// <summary>
        /// Perform a synchronous load on the object.
        /// </summary>
        [ComVisible( false )]
        public virtual void LoadPropertyGroups( int groupIds )
        {
            // The GroupIds values 1, 2 and 4 are distinct bits, so several groups can be combined
            // in the groupIds argument.
            InternalLoadPropertyGroups( groupIds );
        }

        /// <summary>
        /// Perform a synchronous load on the object.
        /// </summary>
        public virtual void LoadPropertyGroups( int groupIds, bool refresh )
        {
            InternalLoadPropertyGroups( groupIds, refresh );
        }

        /// <summary>
        /// Refresh the object.
        /// </summary>
        public virtual void Refresh()
        {
            InternalRefresh();
        }

        /// <summary>
        /// Unload the properties of the object.
        /// </summary>
        public virtual void Unload()
        {
            InternalUnload();
        }

        ////////////////////////////////////
        // Instance ILoadable methods     //

        internal override void LoadGroup( int groupId, List<ServerErrorTracker> errors )
        {
            // The single object goes through the same static batch loader as collections, as a
            // one-element array, before the base class bookkeeping runs.
            Tracer.Instance.TraceMsg( string.Format("**** Called LoadGroup({0})", groupId ) );
            LoadObjects( FarmConnection, new App[] { this }, groupId, errors );
            base.LoadGroup( groupId, errors );
        }

        ////////////////////////////////////
        // Instance ISaveable methods     //

        /// <summary>
        /// Save the application.
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.AggregateException">If an IMA Error occurs during the operation.</exception>
        public virtual void Save()
        {
            InternalSave();
        }

        /// <summary>
        /// This reuses the batch path with a one-element array; only the Parent group has a save
        /// action.
        /// </summary>
        internal override void SaveGroup( int groupId, List<ServerErrorTracker> errors )
        {
            IList objectsToSave = new App[] { this };

            SaveObjects( FarmConnection, objectsToSave, groupId, errors );
        }

        internal static void SaveObjects( FarmConnection farmConnection, ICollection objectsToSave,
            int groupId, List<ServerErrorTracker> errors )
        {
            // Groups other than Parent are ignored. The CommonApp and Cps properties have no
            // setters here, so there is nothing else to write.
            switch ( groupId )
            {
                case GroupIds.Parent:
                {
                    MoveApps( farmConnection, objectsToSave, errors );
                    break;
                }
            }
        }

        /// <summary>
        /// Delete the application.
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.AggregateException">If an IMA Error occurs during the operation.</exception>
        public virtual void Delete()
        {
            // IsNew comes from the base class, and an object that is still new is rejected before
            // any COM call is made.
            if ( IsNew )
            {
                throw new System.NotSupportedException(
                    LocalisedStrings.GetString( "ERROR_CANT_DELETE_NEW_OBJECT" ) );
            }

            IList objectsToDelete = new App[] { this };

            DeleteObjects( FarmConnection, objectsToDelete, false );
        }

        /// <summary>
        /// Apps are sorted into four lists by protocol, and each list is deleted with a separate
        /// COM call. The result arrays are then paired with their lists, so the order of lists and
        /// arrays must stay matched.
        /// </summary>
        internal static void DeleteObjects( FarmConnection farmConnection, ICollection objectsToDelete,
            bool batch )
        {
            // Each array is filled by reference by its DeleteApps call. It stays null when its
            // list was empty and no call was made.
            int[] ddcApp = null;
            int[] ddcContent = null;
            int[] srApp = null;            
            int[] publishedContent = null;

            List<App> ddcPublishedAppProtocolApps = new List<App>();
            List<App> ddcPublishedContentProtocolApps = new List<App>();
            List<App> srPublishedAppProtocolApps = new List<App>();
            List<App> returnPublishedAppProtocolApps = new List<App>();

            // An app can fall into several lists. An app with both Content and InstalledIca is
            // added to both DDC lists, and so is deleted by both CPS calls.
            foreach ( App app in objectsToDelete )
            {
                bool isDdc = false;
                bool isStreaming = false;

                //sort into delete type groups
                foreach ( AppProtocolTypes currProtocol in app.m_protocolTypes )
                {
                    // Protocol values with no case here add the app to no list, so an app with
                    // only such protocols is not deleted by any call.
                    switch ( currProtocol )
                    {
                        case AppProtocolTypes.Content:
                        {
                            ddcPublishedContentProtocolApps.Add( app );
                            isDdc = true;
                            break;
                        }

                        case AppProtocolTypes.DesktopIca:
                        case AppProtocolTypes.InstalledIca:
                        case AppProtocolTypes.IMIca:
                        case AppProtocolTypes.RdbDesktop:
                        {
                            ddcPublishedAppProtocolApps.Add( app );
                            isDdc =  true;
                            break;
                        }

                        // StreamedToDesktop alone marks the app as streaming without a DDC
                        // deletion.
                        case AppProtocolTypes.StreamedToDesktop:
                        {
                            isStreaming = true;
                            break;
                        }

                        // StreamedIca counts as both DDC and streaming. Such an app is deleted
                        // through CPS and also lands in the return list below.
                        case AppProtocolTypes.StreamedIca:
                        {
                            ddcPublishedAppProtocolApps.Add( app );
                            isDdc = true;
                            isStreaming = true;
                            break;
                        }
                    }
                }

                // Streaming-only apps go to the streaming list. Apps that are both streaming and
                // DDC go to the return list, which is sent to the RADE interface with a different
                // integer argument.
                if ( isStreaming )
                {
                    if ( isDdc )
                    {
                        //can't do both with one API call so return app key for later
                        returnPublishedAppProtocolApps.Add( app );
                    }
                    else
                    {
                        //can do this with a single API call
                        srPublishedAppProtocolApps.Add( app );
                    }
                }
            }

            // The CPS interface is opened only when at least one DDC list has entries.
            if ( ( ddcPublishedAppProtocolApps.Count > 0 ) ||
                ( ddcPublishedContentProtocolApps.Count > 0 ) )
            {
                //remove any normal and content apps
                using( InterfaceWrapper<ICPSApplication> cps =
                            farmConnection.ImaCoreConnection.GetInterface<ICPSApplication>() )
                {
                    if ( 0 < ddcPublishedAppProtocolApps.Count )
                    {
                        byte[] xmlData = XmlDataObj.GetXmlKeys( ddcPublishedAppProtocolApps,
                            "ApplicationKeys", App.WriteXmlKeyBrowserNameOnly );

                        // The same method serves both DDC lists. The integer argument is 0 for the
                        // application list and 1 for the content list, and the statuses go to
                        // separate arrays.
                        cps.Interface.DeleteApps( xmlData, 0,
                            ref ddcApp );
                    }

                    if ( 0 < ddcPublishedContentProtocolApps.Count )
                    {
                        byte[] xmlData = XmlDataObj.GetXmlKeys( ddcPublishedContentProtocolApps,
                            "ApplicationKeys", App.WriteXmlKeyBrowserNameOnly );

                        // The content list uses argument 1, and its statuses go to ddcContent.
                        cps.Interface.DeleteApps( xmlData, 1,
                            ref ddcContent );
                    }
                }
            }

            if ( ( srPublishedAppProtocolApps.Count > 0 ) ||
                ( returnPublishedAppProtocolApps.Count > 0 ) )
            {
                // The RADE interface handles the two streaming lists, again with integer arguments
                // 0 and 1.
                using( InterfaceWrapper<IRADEApplication> app =
                            farmConnection.ImaCoreConnection.GetInterface<IRADEApplication>() )
                {
                    if ( srPublishedAppProtocolApps.Count > 0 )
                    {
                        byte[] xmlData = XmlDataObj.GetXmlKeys( srPublishedAppProtocolApps,
                            "ApplicationKeys", App.WriteXmlKeyBrowserNameOnly );

                        app.Interface.DeleteApps( xmlData, 0, ref srApp );
                    }

                    if ( returnPublishedAppProtocolApps.Count > 0 )
                    {
                        byte[] xmlData = XmlDataObj.GetXmlKeys( returnPublishedAppProtocolApps,
                            "ApplicationKeys", App.WriteXmlKeyBrowserNameOnly );

                        app.Interface.DeleteApps( xmlData, 1, ref publishedContent );
                    }
                }
            }

            // Results are processed only after every call has run, so a failure in one list does
            // not stop deletion of the others.
            ImaUtil.ProcessImaResults( ddcPublishedAppProtocolApps, ddcApp, batch );
            ImaUtil.ProcessImaResults( ddcPublishedContentProtocolApps, ddcContent, batch );
            ImaUtil.ProcessImaResults( returnPublishedAppProtocolApps, publishedContent, batch );
            ImaUtil.ProcessImaResults( srPublishedAppProtocolApps, srApp, batch );
        }

        ////////////////////////////////////
        // Private methods                //

        private void UpdateAppKeys( XmlDataObj obj )
        {
            // An object created from a browser name key has UID -1. After its first CommonApp load
            // it gets the UID from the XML, and its key is replaced with a UID key.
            if ( m_uid == -1 )
            {
                //update the Uid incase it has been "worked around" earlier
                m_uid = obj.GetUidProperty( "AppUID" );
                SetKey( new TypedKey<App>( m_uid ) );                
            }

            // The browser name is taken from the XML only when it is still missing or empty.
            if ( m_browserName == null || m_browserName.Length == 0 )
            {
                m_browserName = obj.GetStringProperty( "BrowserName" );
            }
        }

        //initialises a single group instance
        private void InitApplicationGroup( int groupId, XmlDataObj obj )
        {
            // Fills the fields for one group from one Application node. It ends with OnGroupLoaded
            // for any group ID, including IDs that have no case here.
            switch( groupId )
            {
                case GroupIds.CommonApp:
                {
                    // The cached node is replaced, so Name, Description and the other XML-backed
                    // getters reflect this load from now on.
                    m_obj = obj;
                    
                    // A new collection is built because the previous one was set read-only at the
                    // end of the last load.
                    m_protocolTypes = new ValueCollection<AppProtocolTypes>();

                    List<string> appProtocols = m_obj.GetChildNodes( "AppProtocols/AppProtocol" );

                    // An application with no AppProtocol children is treated as having the
                    // InstalledIca protocol alone.
                    if ( 0 == appProtocols.Count )
                    {
                        m_protocolTypes.Add( AppProtocolTypes.InstalledIca );
                    }
                    else
                    {                    
                        foreach ( string cId in appProtocols )
                        {
                            // Each child's text is parsed as an unsigned integer and cast to the
                            // enum. Text that is not numeric throws FormatException.
                            AppProtocolTypes protocol = (AppProtocolTypes)
                                Convert.ToUInt32( cId );
                            m_protocolTypes.Add( protocol );
                        }
                    }
                    
                    // Set read-only so that ProtocolTypes cannot be used to change what
                    // DeleteObjects later reads.
                    m_protocolTypes.SetReadOnly( true );

                    m_browserName = obj.GetStringProperty( "BrowserName" );

                    // The integer attribute word is cast to the flag enum, and the two bits below
                    // are tested with a mask.
                    PNAttribute flags = (PNAttribute) m_obj.GetIntProperty( "PNAttributes" );

                    m_isAnonymous = ( 0 != (flags & PNAttribute.Anonymous ) );
                    m_appDisabled = ( 0 != (flags & PNAttribute.Disabled ) );

                    // Keys are updated before the folder key is read. LoadParentAppFolderKey
                    // resets both folder keys, so reloading CommonApp discards a folder change
                    // that has not been saved.
                    UpdateAppKeys( obj );
                    LoadParentAppFolderKey( obj );

                    break;
                }
                
                case GroupIds.Cps:
                {
                    m_encryptionLevel = ImaUtil.ConvertToEncryptionLevel(
                        obj.GetIntProperty("EncryptionLevel") );
                    break;
                }
            }

            // Every call marks its group as loaded, even when the group ID matched no case.
            OnGroupLoaded( groupId );
        }

        private void LoadParentAppFolderKey( XmlDataObj obj )
        {
            // The current and original folder keys start equal, meaning no move is pending.
            m_parentFolderKey = new TypedKey<AppFolder>( obj.GetUidProperty( "FolderUID" ) );
            m_origParentKey   = m_parentFolderKey;
        }

        /// <summary>
        /// Apps are grouped by target folder, with one MoveApplications call per folder. Each call
        /// sends the app keys, each app's source folder in the same order, and the single
        /// destination.
        /// </summary>
        static private void MoveApps( FarmConnection farmConnection, ICollection objectsToSave,
            List<ServerErrorTracker> errors )
        {
            using( InterfaceWrapper<IIMAFolder> folder =
                farmConnection.ImaCoreConnection.GetInterface<IIMAFolder>() )
            {
                Dictionary<string, List<App>> appsPerFolder = new Dictionary<string, List<App>>();

                //per folder move request
                foreach( App app in objectsToSave )
                {
                    // The folder key's string form serves as the dictionary key, so apps bound for
                    // the same folder share one call.
                    string key = app.m_parentFolderKey.ToString();

                    if ( !appsPerFolder.ContainsKey( key ) )
                    {
                        appsPerFolder[key] = new List<App>();
                    }
                    appsPerFolder[key].Add( app );
                }

                //process in chunks
                foreach ( List<App> folderGroup in appsPerFolder.Values )
                {
                    List<TypedKey<AppFolder>> origFolders =
                        new List<TypedKey<AppFolder>>();

                    foreach ( App app in folderGroup )
                    {
                        // origFolders is filled in the same order as folderGroup, so each source
                        // folder lines up with its app in the request.
                        origFolders.Add( app.m_origParentKey );
                    }
                    
                    int[] results = null;                    
                    byte[] xIn = XmlDataObj.GetXmlKeys( folderGroup,
                        "ApplicationKeys", new XmlWriterDelegate( App.WriteXmlKeyBrowserNameOnly ) );
                    byte[] xOrigFolders = XmlDataObj.GetXmlKeys( origFolders, "FolderKeys",
                        new XmlWriterDelegate( AppFolder.WriteXmlKey ) );
                    // The destination comes from the first app in the group; every app in the
                    // group has the same target key.
                    byte[] xDestFolder = XmlDataObj.GetXmlKeys( new TypedKey<AppFolder>[] {
                        folderGroup[0].m_parentFolderKey }, "FolderKeys",
                        new XmlWriterDelegate( AppFolder.WriteXmlKey ) );

                    folder.Interface.MoveApplications( xIn, xOrigFolders, xDestFolder, ref results );

                    // results has one status per app in folderGroup order. Only successful moves
                    // shift the original folder forward, so a later save sends the right source
                    // for failed apps.
                    for ( int i = 0; i < folderGroup.Count; ++i )
                    {
                        if ( results[i] == 0 )
                        {
                            //shift the orig parent forward.
                            folderGroup[i].m_origParentKey = folderGroup[i].m_parentFolderKey;
                        }
                    }

                    // Non-zero statuses are recorded as Parent group errors for the apps in this
                    // folder batch.
                    ImaUtil.ProcessImaResults( folderGroup, results, GroupIds.Parent, errors );
                }
            }
        }

        /// <summary>
        /// Serialisation support.
        /// </summary>
        /// <param name="info">Serialisation info.</param>
        /// <param name="context">Serialisation context.</param>
        [ ComVisible( false ) ]
        [ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
        [ SecurityPermission( SecurityAction.Demand, SerializationFormatter = true ) ]
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            // This override adds nothing to base.GetObjectData; its attributes require
            // serialization formatter permission from callers.
            base.GetObjectData( info, context );
        }
    }
}
