using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Controls;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;


namespace Obrotro.CMI.DWExtension.Tasks.Server
{
    /// <summary>
    /// Implements a task that displays a light board
    /// </summary>
    public class LightBoard : CmiViewTask, IAssistiveText
    {
        /// <summary>
        /// Created on the first read of Instance and shared by every caller, so m_HelpText is
        /// shared too.
        /// </summary>
        private static LightBoard s_instance = null;

        /// <summary>
        /// Help string we may want to show at the top of the panel
        /// </summary>
        private string        m_HelpText;

        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Hudson,
            CpsVersion.Hudson,
            DWPermissions.MFPrivilegeViewRMInfoSrv,
            DWPermissions.MFPrivilegeViewRMInfoSrv
            );

        /// <summary>
        /// Constructor
        /// </summary>
        private LightBoard() 
            : base(4050, false, "$ServerLightBoardMenuName", "$ServerLightBoardMenuDescription")
        {
        }

        /// <summary>
        /// Static instance property
        /// </summary>
        public static LightBoard Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new LightBoard();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Creates a control for the view 
        /// </summary>
        public override UserControl CreateViewControl(ICmiExtension iCmiExtension, CollectionOfICmo theCmos)
        {
            // Only the first object is used, and it must be a server Cmo. An empty collection
            // throws.
            Cmo cmo = (Cmo)theCmos[0];
            // The version is checked before the licence, so a legacy server never has its licence
            // queried.
            if (cmo.CpsServerVersion < CpsVersion.Hudson)
            {
                m_HelpText = LocalisedString.Load("$LightBoard_Text_LegacyServer");
            }
            else if (!cmo.QueryIsLicensed())
            {
                // This block ideally shouldn't exist, because lboard is launched from DE
                // and DE doesn't allow an unlicensed server to be selected
                m_HelpText = LocalisedString.Load("$LightBoard_Text_Unlicensed");
            }
            else
            {
                // Clear any help text that might exist because we already 
                // checked in checks for all app servers
                m_HelpText = null;
            }
            // The control is created in every branch. The help text only changes what is shown
            // with it.
            return new LightBoardControl((DWCmiExtension)iCmiExtension, cmo);
        }

        /// <summary>
        /// String to show up as on-screen help
        /// </summary>
        public string OnScreenHelp
        {
            // m_HelpText lives on the singleton, so it reflects the most recent CreateViewControl
            // call for any server.
            get
            {
                // Returning NULL means the help text should be hidden
                return m_HelpText;
            }
        }

        public override IPLVPermissions Permissions { get { return plvPermissions; } }
    }
}
