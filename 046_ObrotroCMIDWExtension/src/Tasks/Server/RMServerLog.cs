/*
 * Provides a singleton view task that builds a server log control for the first object in the
 * selected scope. If that object is an IAlert2, the log is shown for the object that raised the
 * alert rather than for the alert itself; otherwise the object is cast straight to Cmo.
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Controls;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.Tasks.Server
{
    /// <summary>
    /// Implements a task that displays a server's log view
    /// </summary>
    public class RMServerLog : CmiViewTask
    {
        private static RMServerLog s_instance = null;

        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Hudson,
            CpsVersion.Hudson,
            DWPermissions.MFPrivilegeViewRMInfoSrv,
            DWPermissions.None
            );

        /// <summary>
        /// Constructor
        /// </summary>
        private RMServerLog() : base(4050, false, "$ServerLogMenuName", "$ServerLogMenuDescription")
        {
        }

        /// <summary>
        /// Returns the singleton instance of this class
        /// </summary>
        public static RMServerLog Instance
        {
            get
            {
                // The instance is created on the first access and reused after that.
                if (s_instance == null)
                {
                    s_instance = new RMServerLog();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Creates a control for the view 
        /// </summary>
        public override UserControl CreateViewControl(ICmiExtension iCmiExtension, CollectionOfICmo theCmos)
        {
            // Only the first selected object is read, and any others are ignored.
            IAlert2 alert = theCmos[0] as IAlert2;
            if (alert != null)
            {
                // If AlertRaisedBy is not a Cmo, this cast throws InvalidCastException.
                return new ServerLogControl((DWCmiExtension)iCmiExtension, (Cmo)alert.AlertRaisedBy);
            }
            return new ServerLogControl((DWCmiExtension)iCmiExtension, (Cmo)theCmos[0]);
        }

        /// <summary>
        /// Returns the same permissions object for every call.
        /// </summary>
        public override IPLVPermissions Permissions { get { return plvPermissions; } }
    }
}
