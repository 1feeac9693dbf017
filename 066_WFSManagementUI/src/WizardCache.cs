namespace WFSManagementUI
{
    using System.Linq;
    using UIHelper;
    using DAL;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Wizard cache for the events
    /// </summary>
    public class WizardCache
    {
        /// <summary>
        /// Server name detail that has selected from the wizard
        /// </summary>
        private string server;

        /// <summary>
        /// Runtime configuration that has selected from the wizard
        /// </summary>
        private string runtime;

        /// <summary>
        /// Schedule type
        /// </summary>
        private ScheduleType schedule;

        /// <summary>
        /// Serialized schedule
        /// </summary>
        private byte[] scheduleInfo;

        /// <summary>
        /// Flag to denote whether the workflow has paramete
        /// </summary>
        private bool hasParameters;

        /// <summary>
        /// Property collections
        /// </summary>
        private ObservableCollection<PropertyItem> propertyItems = new ObservableCollection<PropertyItem>();

        /// <summary>
        /// Reference to mainWindow object
        /// </summary>
        private MainWindowClass mainWindow;

        /// <summary>
        /// A flag denoting whether it is in new or Update mode
        /// </summary> 
        private bool updateMode;

        /// <summary>
        /// Flag to denote whether Server page should load the runtimecache first.
        /// </summary>
        private bool serverPageInitialLoad = true;

        /// <summary>
        /// Initializes a new instance of the WizardCache class
        /// </summary>
        public WizardCache()
        {
        }

        /// <summary>
        /// Gets or sets server name
        /// </summary>
        public string Server
        {
            // The server chosen in the wizard, or the job's server in edit mode.
            get
            {
                return server;
            }

            set
            {
                server = value;
            }
        }

        /// <summary>
        /// Gets or sets selected runtime name
        /// </summary>
        public string Runtime
        {
            get
            {
                // A runtime name, resolved to a runtime object only when the wizard finishes. In
                // edit mode it is copied from the job.
                return runtime;
            }

            set
            {
                runtime = value;
            }
        }

        /// <summary>
        /// Gets or sets schedule type
        /// </summary>
        public ScheduleType Schedule
        {
            get
            {
                // Holds default(ScheduleType) until a page or the edit constructor sets it.
                return schedule;
            }

            set
            {
                schedule = value;
            }
        }

        /// <summary>
        /// Gets or sets serialized schedule
        /// </summary>
        public byte[] ScheduleInfo
        {
            get
            {
                // Null means no custom schedule. Finishing with RunNow resets it to null.
                return scheduleInfo;
            }

            set
            {
                scheduleInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it has parameters
        /// </summary>
        public bool HasParameters
        {
            get
            {
                // Recomputed by InitHasParameters from the project file, not from PropertyItems.
                return hasParameters;
            }

            set
            {
                hasParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets reference to mainWindow object
        /// </summary>
        public MainWindowClass MainWindow
        {
            get
            {
                return mainWindow;
            }

            set
            {
                mainWindow = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it in update mode
        /// </summary>
        public bool IsUpdateMode
        {
            get
            {
                // Set true only by the edit constructor, and only after the workflow lookup and
                // server connection have passed.
                return updateMode;
            }

            set
            {
                updateMode = value;
            }
        }

        /// <summary>
        /// Gets or sets property items
        /// </summary>
        public ObservableCollection<PropertyItem> PropertyItems
        {
            get
            {
                return propertyItems;
            }

            set
            {
                // Accepts null; JobWizard may assign a null result from
                // PopulateFromWorkflowProject and checks for it before use.
                propertyItems = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Server page should load the runtimecache first.
        /// </summary>
        public bool ServerPageInitialLoad
        {
            get
            {
                // Starts true for each new cache, so every wizard instance begins with its first
                // load.
                return serverPageInitialLoad;
            }

            set
            {
                serverPageInitialLoad = value;
            }
        }
    }
}
