/*
 * Defines an alert raised against one server, and the singleton type descriptor that identifies
 * this alert kind to the host. The alert Cmo hands its affected server, its containers and its
 * state to FarmWideAlertsBaseCmo, then overrides identity, text, severity and default task. The
 * getters that need the server check AffectedObject for null, which is the prototype case built by
 * the one-argument constructor. CmoType exposes one shared instance, and its serialization routes
 * through a helper so that a deserialized reference resolves back to that same instance.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;

using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.Tasks.Server;
using Obrotro.CMI.DWExtension.Localisation; 

namespace Obrotro.CMI.DWExtension.CmoTypes.Server.Alert
{
    /// <summary>
    /// Summary description for DWCmiServerAlertCmo.
    /// </summary>
    [Serializable]
    public class Cmo : FarmWideAlertsBaseCmo
    {
        // Unique ID for this Cmo type. !!!!!!IMPORTANT can not be changed!
        readonly static Guid c_GUID = new Guid("{DF92733C-9D9B-4f04-A3AA-D166C859BDCF}");

        /// <summary>
        /// The server is passed twice: once as the affected object and once as the second
        /// container, with the farm root as the first container.
        /// </summary>
        public Cmo(CmoTypes.Server.Cmo affectedObject, CmoTypes.Farm.Cmo alertRoot, AlarmState state, DWCmiExtension ext) : 
            base(affectedObject, // affectedObject
            alertRoot, affectedObject, // Containers 
            state, CmoType.Instance, ext)
        {
        }
        public Cmo(DWCmiExtension ext) : base(CmoType.Instance, ext)
        {
        }

        #region Public Properties
        public override Guid AlertTypeGUID
        {
            get
            {
                return c_GUID;
            }
        }

        public override ICmiTask AffectedObjectDefaultTask
        {
            get
            {
                // Below critical, the affected server's default task is the server light-board
                // task; at AlarmCritical no default task is offered and null is returned.
                if(this.AlarmState != AlarmState.AlarmCritical)
                {
                    return Obrotro.CMI.DWExtension.Tasks.Server.LightBoard.Instance;
                }

                return null;
            }
        }
        
        public override string GlobalObjectIdentifier
        {
            get
            {
                // A server whose identifier is X gives RMSERVERALERT_X, so each server has its own
                // alert identity; without a server the fixed prototype identifier is used.
                if (AffectedObject != null)
                    return "RMSERVERALERT_" + AffectedObject.GlobalObjectIdentifier;
                else
                    return "RMSERVERALERT_PROTOTYPE";
            }
        }

        public override string Name
        {
            get
            {
                return LocalisedString.Load("$ServerAlertCmoName");
            }
        }
        
        public override string LocalisedDescription
        {
            get
            {
                // The prototype (the knowledge base's available alerts) has no affected server: it goes by its name.
                if (AffectedObject == null)
                    return Name;
                return LocalisedString.Load("$ServerAlertCmoDescription", AffectedObject.Name);
            }
        }

        public override AlarmState Severity
        {
            get
            {
                // Fixed at warning level whatever AlarmState the constructor received.
                return AlarmState.AlarmWarning;
            }
        }

        public override ICboType AffectedObjectType
        {
            get
            {
                return CmoTypes.Server.CmoType.Instance;
            }
        }
        #endregion
    }

    [Serializable]
    public class CmoType : ICboType, ISerializable
    {
        private static CmoType c_instance;

        /// <summary>
        /// Nothing is ever added, so Tasks returns an empty collection.
        /// </summary>
        private CollectionOfICmiTask m_allTasks;

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            #region IObjectReference Members

            /// <summary>
            /// The formatter calls this after it rebuilds the helper and uses the returned
            /// singleton in its place, so deserialized references still equal CmoType.Instance.
            /// </summary>
            public object GetRealObject(StreamingContext ctx)
            {
                return CmoType.Instance;
            }
            #endregion
        }

        static CmoType()
        {
            c_instance = new CmoType();
        }
        private CmoType()
        {
            m_allTasks = new CollectionOfICmiTask();
        }
        public static CmoType Instance { get { return c_instance; } }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
            // Records only the helper type and no data, so deserialization creates a
            // SerialisationHelper rather than a second CmoType.
            info.SetType(typeof(SerialisationHelper)); 
        }

        #region ICboType Members
        public string Name { get { return "RMSERVERALERT"; } }
        public string LocalisedName { get { return ""; } }
        public bool IsCollection { get { return false; } }
        public CollectionOfICmiTask Tasks{ get {return m_allTasks; } }
        public Type Type{ get {return typeof(Cmo); } }
        #endregion
    }
}
