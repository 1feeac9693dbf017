/*
 * Defines a critical alert tied to a server, and the singleton type descriptor for that alert
 * kind. The alert passes its affected object, its farm and server containers and its state to
 * FarmWideAlertsBaseCmo. Its name, description and severity are fixed values, and only
 * GlobalObjectIdentifier depends on the affected object. CmoType keeps one shared instance, and
 * its serialization hands back that same instance through a helper.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;

using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;

using Obrotro.CMI.DWExtension.Tasks.Server;
using Obrotro.CMI.DWExtension.Tasks.Legacy;
using Obrotro.CMI.DWExtension.Localisation; 

namespace Obrotro.CMI.DWExtension.CmoTypes.Server.AlertDCSDown
{
    /// <summary>
    /// Summary description for DWCmiServerAlertCmo.
    /// </summary>
    [Serializable]
    public class Cmo : FarmWideAlertsBaseCmo
    {
        // Unique ID for this Cmo type. !!!!!!IMPORTANT can not be changed!
        readonly static Guid GUID = new Guid("{5E5255CB-19DD-4023-BB54-3836C073121C}");

        /// <summary>
        /// The affected object can be any ICmo, while the farm and the server are passed separately
        /// as the two containers.
        /// </summary>
        public Cmo(ICmo affectedObject, CmoTypes.Farm.Cmo farm,
            CmoTypes.Server.Cmo serverCmo, AlarmState state, DWCmiExtension ext) : 
            base(affectedObject, // affectedObject
            farm, serverCmo, // Containers 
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
                return GUID;
            }
        }

        public override string GlobalObjectIdentifier
        {
            get
            {
                // An affected object with identifier X gives RMDCSDOWNALERT_X; with no affected
                // object the prototype identifier is returned.
                if (AffectedObject != null)
                    return "RMDCSDOWNALERT_" + AffectedObject.GlobalObjectIdentifier;
                else
                    return "RMDCSDOWNALERT_PROTOTYPE";
            }
        }

        public override string Name
        {
            get
            {
                return LocalisedString.Load("$FarmAlertDCSDownCmoName");
            }
        }
        
        public override string LocalisedDescription
        {
            get
            {
                // The description takes no arguments, so every instance shows the same text
                // whichever server is affected.
                return LocalisedString.Load("$FarmAlertDCSDownCmoDescription");
            }
        }

        public override AlarmState Severity
        {
            get
            {
                // Always critical, whatever state the constructor was given.
                return AlarmState.AlarmCritical;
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
        /// Nothing is ever added, so this alert kind offers no tasks.
        /// </summary>
        private CollectionOfICmiTask m_allTasks;

        [Serializable]
        private class SerialisationHelper : IObjectReference
        {
            #region IObjectReference Members

            public object GetRealObject(StreamingContext ctx)
            {
                // Returns the existing singleton in place of the deserialized helper, so only one
                // CmoType is ever in use.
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
            // Only the helper type is written, which makes deserialization go through
            // GetRealObject above.
            info.SetType(typeof(SerialisationHelper)); 
        }

        #region ICboType Members
        public string Name { get { return "RMDCSDOWNALERT"; } }
        public string LocalisedName { get { return ""; } }
        public bool IsCollection { get { return false; } }
        public CollectionOfICmiTask Tasks{ get {return m_allTasks; } }
        public Type Type{ get {return typeof(Cmo); } }
        #endregion
    }
}
