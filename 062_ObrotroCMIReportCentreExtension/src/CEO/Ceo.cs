/*
 * Builds the root node object for the report extension. The constructor creates each view task and
 * the download task once and keeps direct references to them. It then gathers them, with the
 * wizard and common tasks, into the single task collection that the framework queries. The
 * information view task is created with this object, added first, and returned by MainTask as the
 * node's own view task. Names and descriptions come from the localised string table and icons from
 * the icon library, looked up on every read. FrameworkObject only stores whatever context value
 * the framework sets and hands it back unchanged.
 */
using System;
using System.Resources;

using System.Windows.Forms;
using System.Drawing;

using System.Runtime.Serialization.Formatters.Binary;


using Ironring.Management.MMC;
using MMCBasedObjects = Ironring.Management.MMC;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.Configuration;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls.Forms;
using ViewTasks = Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks;

namespace Obrotro.CMI.ReportCentreExtension.CEO 
{
    /// <summary>
    /// The root CEO of the simple extension.
    /// </summary>
    [Serializable]
    internal class Ceo : ICeo, ICbo
    {
        /// <summary>
        /// COnstructor. Create tasks and task collection objects and add 
        /// tasks to the task collection.
        /// </summary>
        /// <param name="extension"></param>
        public Ceo (RCExtension extension) 
        {
            // Stored before any task is built, because every task except the information view task
            // and the profile task receives this extension.
            m_Extension = extension;

            // The four view tasks are kept in fields as well as in the collection, so the typed
            // properties below return the same instances the framework was given.
            m_jobsViewTask = new 
                ViewTasks.JobsViewTask (m_Extension);
            m_schedulesViewTask = new
                ViewTasks.SchedulesViewTask (m_Extension);
            m_specificationsViewTask = new
                ViewTasks.SpecificationsViewTask (m_Extension);
            m_typesViewTask = new
                ViewTasks.TypesViewTask (m_Extension);
            // The download task is only held in its field and reached through ReportDownloadTask;
            // it is never added to m_Tasks, so the framework does not list it.
            m_reportDownloadTask = new ReportDownloadTask (m_Extension);

            m_Tasks = new CollectionOfICmiTask ();
            // Every CEO need to specify its ITask in the m_MainTask
            // field. This will become CEO's view task.
            m_MainTask = new InformationViewTask (this);
            // Added first so the main view task leads the collection; the other tasks follow in
            // the order they are added here.
            m_Tasks.Add (m_MainTask);

            m_Tasks.Add (m_typesViewTask);
            m_Tasks.Add (m_specificationsViewTask);
            m_Tasks.Add (m_schedulesViewTask);
            m_Tasks.Add (m_jobsViewTask);

            // These tasks are created inline and can be reached only through Tasks;
            // ConfigureProfileTask is the one task that is built without the extension.
            m_Tasks.Add (new SmtpConfigurationTask (m_Extension));
            m_Tasks.Add (new GenerateReportCommonTask (m_Extension));
            m_Tasks.Add (new GenerateSpecificationCommonTask (m_Extension));
            m_Tasks.Add (new CreateScheduleCommonTask (m_Extension));
            m_Tasks.Add (new ViewSchedulerLogTask (m_Extension));
            m_Tasks.Add (new ConfigureProfileTask ());
            m_Tasks.Add (new HelpTask (m_Extension));
        }

        
        /// <summary>
        /// The extension that created this CEO.
        /// </summary>
        private RCExtension m_Extension = null;
        /// <summary> 
        /// A collection of ITasks which the framework queries when it needs 
        /// to punt a menu list or agglomerate them.
        /// </summary>
        private CollectionOfICmiTask m_Tasks;
        private ICmiTask m_MainTask;


        /// <summary>
        /// Opaque value owned by the framework; this class never reads or changes it except through
        /// FrameworkObject.
        /// </summary>
        private object m_FrameworkContext;


        private Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks.JobsViewTask
            m_jobsViewTask;
        private Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks.SchedulesViewTask
            m_schedulesViewTask;
        private Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks.SpecificationsViewTask
            m_specificationsViewTask;
        private Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks.TypesViewTask
            m_typesViewTask;

        private ReportDownloadTask m_reportDownloadTask;

        /// <summary>
        /// The priority of this extension.
        /// </summary>
        public int Priority 
        {
            get 
            {
                // A fixed value that does not depend on any state of this object.
                return 6000;
            }
        }

        /// <summary>
        /// The description of this CEO as displayed in
        /// a navigation task.
        /// </summary>
        public string LocalisedNavigationTaskDescription 
        {
            get 
            {
                // Looked up on every read; none of the localised strings is cached in this object.
                return LocalisedString.Load (
                                                "ReportCentre_Global_",
                                                "$NavigationTaskDescription");
            }
        }

        /// <summary>
        /// The name of this CEO as displayed in
        /// a navigation task.
        /// </summary>
        public string LocalisedNavigationTaskName 
        {
            get 
            {
                return LocalisedString.Load (
                    "ReportCentre_Global_", "$NavigationTaskName");
            }
        }

        /// <summary>
        /// The ICmiTask to be displayed for the CEO.
        /// </summary>
        public ICmiTask MainTask 
        {
            get 
            {
                return m_MainTask;
            }
        }

        /// <summary>
        /// The collection of ICmiTask objects this root CEO provides.
        /// </summary>
        public CollectionOfICmiTask Tasks 
        {
            get 
            {
                return m_Tasks;
            }
        }       

        /// <summary>
        /// Brief description of this CEO.
        /// </summary>
        public string LocalisedDescription 
        {
            get 
            {
                return LocalisedString.Load (
                    "ReportCentre_Global_", "$CEODescription");
            }
        }
        
        /// <summary>
        /// Large icon to be used for the current CEO's node.
        /// </summary>
        public Image LargeIcon 
        {
            get
            {
                // Passing false here and true in the 16-colour properties is the only difference
                // between the two image sets for the same CEO icon ID.
                return IconLibrary.GetLargeImage(
                        IconLibrary.IconID.CEO, false);
            }   
        }

        /// <summary>
        /// Small icon to be used for the current CEO's node.
        /// </summary>
        public Image SmallIcon 
        {
            get
            {
                return IconLibrary.GetSmallImage(
                        IconLibrary.IconID.CEO, false);
            }       
        }

        /// <summary>
        /// Large icon in 16 colors to be used for the current CEO's node.
        /// </summary>
        public Image LargeIcon16Colors 
        {
            get
            {
                return IconLibrary.GetLargeImage(
                        IconLibrary.IconID.CEO, true);
            }       
        }

        /// <summary>
        /// Small icon in 16 colors to be used for the current CEO's node.
        /// </summary>
        public Image SmallIcon16Colors 
        {
            get
            {
                return IconLibrary.GetSmallImage(
                        IconLibrary.IconID.CEO, true);
            }       
        }

        /// <summary>
        /// Name of this particular CEO.
        /// </summary>
        public string Name 
        {
            get 
            {
                return LocalisedString.Load (
                    "ReportCentre_Global_", "$CEOName");
            }
        }

        /// <summary>
        /// The framework asks the extension for its idea on attaching a
        /// (cookie/pointer) to the framework objects.
        /// The extension may set a particular object to any value of its
        /// choosing and that value will be returned (retrieved) by the
        /// Framework for that particular context.
        /// Context for us is the containing CEO object.
        /// </summary>
        public object FrameworkObject 
        {
            get 
            {
                return m_FrameworkContext;
            }
            set
            {
                m_FrameworkContext = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The CBO type of this object; the root CEO has none.
        /// </summary>
        public ICboType CboType 
        {
            get  
            {
                // Callers must allow for a null type on this node.
                return null;
            }
        }
                
        #region ViewTasks
        /// <summary>
        /// Typed access to the same instance held in m_Tasks, for code that needs the concrete view
        /// task rather than the ICmiTask interface.
        /// </summary>
        public Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks.JobsViewTask
            JobsViewTask
        {
            get
            {
                return m_jobsViewTask;
            }
        }

        public Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks.SchedulesViewTask 
            SchedulesViewTask
        {
            get
            {
                return m_schedulesViewTask;
            }
        }

        public Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks.SpecificationsViewTask 
            SpecificationsViewTask
        {
            get
            {
                return m_specificationsViewTask;
            }
        }

        public Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks.TypesViewTask
            TypesViewTask
        {
            get
            {
                return m_typesViewTask;
            }
        }
        #endregion ViewTasks

        /// <summary>
        /// The only way to reach the download task, since the constructor does not put it into the
        /// task collection.
        /// </summary>
        public ReportDownloadTask ReportDownloadTask
        {
            get
            {
                return m_reportDownloadTask;
            }
        }
    }
}
