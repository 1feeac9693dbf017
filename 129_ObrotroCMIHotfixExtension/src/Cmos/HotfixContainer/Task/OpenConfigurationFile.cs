/*
 * Provides the container's open-configuration-file task as one shared instance. Its behaviour is
 * inherited from BaseOpenConfigurationFile, and only the menu location and the non-common flag are
 * set here.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.Wizard;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer.Task
{
    public class OpenConfigurationFile : BaseOpenConfigurationFile
    {
        //===========================================================================
        // Data Members
        //===========================================================================
        #region Data Members

        private static OpenConfigurationFile s_instance;
        #endregion

        //===========================================================================
        // Methods
        //===========================================================================
        #region Methods

        public OpenConfigurationFile()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first use and reused afterwards, so every request gets the same task object.
        /// </summary>
        public static OpenConfigurationFile Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new OpenConfigurationFile();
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
                // Uses the same key as NewConfigurationFile, so the open and new tasks appear
                // under one menu path.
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
