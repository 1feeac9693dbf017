/*
 * Provides the container's new-configuration-file task as one shared instance. Its behaviour is
 * inherited from BaseNewConfigurationFile, and only the menu location and the non-common flag are
 * set here.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.Wizard;
using System.Windows.Forms;
using System.Xml.Serialization;
using Obrotro.CMI.HotfixInterface.Data;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer.Task
{
    public class NewConfigurationFile : BaseNewConfigurationFile
    {
        //===========================================================================
        // Data Members
        //===========================================================================
        #region Data Members

        private static NewConfigurationFile s_instance;
        #endregion

        //===========================================================================
        // Methods
        //===========================================================================
        #region Methods

        public NewConfigurationFile()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first use and reused, so every request gets the same task object.
        /// </summary>
        public static NewConfigurationFile Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new NewConfigurationFile();
                }
                return s_instance;
            }
        }

        #endregion

        #region ICmiTask members
        public override string MenuLocationLocalisedName
        {
            get
            {
                // Uses the same key as OpenConfigurationFile, so the new and open tasks sit under
                // one menu path.
                return LocalisedString.Load("Hotfix_Cmo_", "$Container_ConfigMenuPath");
            }
        }
        /// <summary>
        /// Overrides the base value so this task reports itself as not common.
        /// </summary>
        public override bool CommonTask { get { return false; } }
        #endregion
    }
}
