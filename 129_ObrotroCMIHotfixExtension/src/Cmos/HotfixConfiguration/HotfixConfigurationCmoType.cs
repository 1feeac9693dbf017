/*
 * Describes the hotfix configuration object type to the CMI. A shared instance is created when the
 * class loads. It reports a localised name, a fixed type name, a non-collection flag, the
 * configuration object's class, and a task list that starts empty.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI;
using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixConfiguration
{
    public class HotfixConfigurationCmoType : ICboType
    {
        #region static variable
        static HotfixConfigurationCmoType s_instance = new HotfixConfigurationCmoType();
        #endregion

        #region private member variable for the class
        /// <summary>
        /// Starts empty. Every HotfixConfigurationCmo returns this list through the shared
        /// Instance, so a task added here is seen by all of them.
        /// </summary>
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();
        #endregion

        #region constructor and descructor
        /// <summary>
        /// Public, so other instances can be created, each with its own empty task list that the
        /// configuration objects do not use.
        /// </summary>
        public HotfixConfigurationCmoType()
        {
        }

        #endregion

        #region public properties
        public static HotfixConfigurationCmoType Instance
        {
            get { return s_instance; }
        }
        #endregion
        
        #region ICboType Members

        public string LocalisedName
        {
            get { return LocalisedString.Load("SnapinGlobal_", "$HotfixConfiguration"); }
        }

        public bool IsCollection
        {
            get { return false; }
        }

        public CollectionOfICmiTask Tasks
        {
            get { return m_tasks; }
        }

        public string Name
        {
            get { return "" + "HOTFIXCONFIGURATION"; }
        }

        public Type Type
        {
            // Links this type description to the configuration object class that CboType reports
            // it for.
            get { return typeof(HotfixConfigurationCmo); }
        }
        #endregion
    }
}
