/*
 * Defines an information-level alert raised on a server, with the server as the affected object
 * and the farm and server as containers. Its type GUID comes from CmoType.Instance.AlertGUID. Its
 * name, description and severity are fixed resource values, and only the identifier depends on the
 * server.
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

namespace Obrotro.CMI.DWExtension.CmoTypes.Server.AlertNoWMIHotFix
{
    /// <summary>
    /// Summary description for NoWMIHotFixAlert.
    /// </summary>
    public class Cmo : FarmWideAlertsBaseCmo
    {

        /// <summary>
        /// The server is both the affected object and the second container; the state is always
        /// AlarmInfo.
        /// </summary>
        public Cmo( CmoTypes.Farm.Cmo farm, CmoTypes.Server.Cmo serverCmo, DWCmiExtension ext) 
            : base(serverCmo, // affectedObject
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
                return CmoType.Instance.AlertGUID;
            }
        }


        public override string GlobalObjectIdentifier
        {
            get
            {
                // A server with identifier X gives RMNOWMIHOTFIXALERT_X; with no server, the bare
                // prefix is returned.
                if (this.AffectedObject != null)
                    return "RMNOWMIHOTFIXALERT_" + this.AffectedObject.GlobalObjectIdentifier;
                else
                    return "RMNOWMIHOTFIXALERT";
            }
        }

        public override string Name
        {
            get
            {
                return LocalisedString.Load("$ServerAlertNoWMIHotfixName");
            }
        }
        
        public override string LocalisedDescription
        {
            get
            {
                return LocalisedString.Load("$ServerAlertNoWMIHotfixDescription");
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
}
