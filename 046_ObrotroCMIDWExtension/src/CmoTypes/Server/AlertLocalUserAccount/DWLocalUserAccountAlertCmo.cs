/*
 * Defines an information-level alert raised on a server, and a singleton type descriptor that also
 * carries this alert kind's identifying GUID. The alert's main constructor fixes the affected
 * object to the server and the state to AlarmInfo. AlertTypeGUID is read from the CmoType
 * singleton rather than from a static field on the alert. Neither class is marked serializable,
 * and CmoType has no serialization helper.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;

using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.Tasks.Server;
using Obrotro.CMI.DWExtension.Localisation; 

namespace Obrotro.CMI.DWExtension.CmoTypes.Server.AlertLocalUserAccount 
{	
    public class Cmo : FarmWideAlertsBaseCmo
    {

        /// <summary>
        /// The server is both the affected object and the second container, with the farm as the
        /// first; the state is always AlarmInfo.
        /// </summary>
        public Cmo(CmoTypes.Farm.Cmo farm,
            CmoTypes.Server.Cmo serverCmo, DWCmiExtension ext) : 
            base(serverCmo, // affectedObject
            farm, serverCmo, // Containers 
            AlarmState.AlarmInfo, CmoType.Instance, ext)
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
                // return a unique GUID for local user accounts 
                return CmoType.Instance.AlertGUID;
            }
        }

        public override string GlobalObjectIdentifier
        {
            get
            {
                // A server with identifier X gives RMLOCALUSERACCOUNTALERT_X; with no server, the
                // bare type name is returned with no suffix.
                if (this.AffectedObject != null)
                    return "RMLOCALUSERACCOUNTALERT_" + this.AffectedObject.GlobalObjectIdentifier;
                else
                    return "RMLOCALUSERACCOUNTALERT";
            }
        }

        public override string Name
        {
            get
            {
                return LocalisedString.Load("$ServerAlertLocalUserName");
            }
        }
        
        public override string LocalisedDescription
        {
            get
            {
                // The same text is shown for every server, since no arguments are passed to the
                // resource.
                return LocalisedString.Load("$ServerAlertLocalUserDescription");
            }
        }

        public override AlarmState Severity
        {
            get
            {
                return AlarmState.AlarmInfo;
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

    public class CmoType :ICboType
    {
        private static CmoType c_instance;

        /// <summary>
        /// Nothing is ever added, so Tasks is empty.
        /// </summary>
        private CollectionOfICmiTask m_allTasks;
        /// <summary>
        /// Set once in the private constructor; because only one CmoType exists, every alert of
        /// this kind reports the same GUID through AlertGUID.
        /// </summary>
        private readonly Guid m_Guid;

        static CmoType()
        {
            // The only place a CmoType is created, since the constructor is private.
            c_instance = new CmoType();
        }
        
        private CmoType()
        {
            m_allTasks = new CollectionOfICmiTask();
            m_Guid = new Guid("D15C65AA-190A-423A-B2FE-1B22C6374D07");

        }
        
        public static CmoType Instance { get { return c_instance; } }
        
        #region ICboType Members

        public string Name { get { return "RMLOCALUSERACCOUNTALERT"; } }
        public string LocalisedName { get { return ""; } }
        public bool IsCollection { get { return false; } }
        public CollectionOfICmiTask Tasks{ get {return m_allTasks; } }

        /// <summary>
        /// Return's the unique Guid for the local user account alert
        /// </summary>
        public Guid AlertGUID
        {
            get
            {
                return m_Guid;
            }
        }
        
        public Type Type{ get {return typeof(Cmo); } }
        #endregion
    }

}
