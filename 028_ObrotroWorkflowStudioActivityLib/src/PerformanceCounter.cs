/*
 * Reads one Windows performance counter into DoubleOutput when the workflow runs, and fills the
 * designer's drop-down lists of categories, counters and instances. The three selector properties
 * cascade. Setting CounterObject reloads the counter names and puts the first one into
 * CounterCounter. That setter then reloads the instance names and puts the first one into
 * CounterInstance. Each selector getter points the static CounterDropDownList.counterListEntries
 * at its own array, so the drop-down shows whichever list was read last. Execute expands the
 * string properties and demands counter permission, then takes either one reading or two samples
 * 2048 ms apart, depending on the counter type.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Threading;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Diagnostics;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    //This is the activity class which should be extended from ActivityBase, could be ActivityBase or any existing/new activity
    [System.Drawing.ToolboxBitmap(typeof(PerformanceCounter), "Resources.PerformanceCounter16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.PerformanceCounter32.png", AssemblyType = typeof(PerformanceCounter))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(PerformanceCounterValidator))]
    [ActivityTreePath("ActivityTreePath_Windows", typeof(PerformanceCounter))]
    [LocDescription("ActivityDesc_PerformanceCounter", typeof(PerformanceCounter))]
    [LocDisplayName("ActivityName_PerformanceCounter", typeof(PerformanceCounter))]
    public class PerformanceCounter : ActivityBase
    {
        #region private variables and declarations
        /// <summary>
        /// Category names of every performance counter category on the machine, filled by
        /// LoadObjects in the constructor and handed to the drop-down by the CounterObject getter.
        /// </summary>
        private string[] cntrObjects;
        /// <summary>
        /// Counter names of the category in CounterObject, rebuilt by LoadCounters each time
        /// CounterObject is set. It holds a single empty string when CounterObject is null, when
        /// reading instance names throws, or when the category has no counters.
        /// </summary>
        private string[] cntrCounters;
        /// <summary>
        /// Instance names of the category in CounterObject, rebuilt by LoadInstances each time
        /// CounterCounter is set. It holds a single empty string for categories with no instances
        /// or when the instance lookup throws.
        /// </summary>
        private string[] cntrInstances;
        #endregion
        #region Class Constructors

        //Class constructor which initails the InitializeComponent and do the other required operations
        public PerformanceCounter()
        {
            //Initialize this activity before doing anything
            InitializeComponent();

            // LoadObjects runs before the first CounterObject assignment because the getter called
            // inside LoadCounters hands cntrObjects to the drop-down. Each assignment below
            // cascades. The CounterObject setter already picks the first counter and the first
            // instance, and the next two lines replace those picks with the named defaults.
            LoadObjects();
            CounterObject = EnglishOnly.Processor;
            CounterCounter = EnglishOnly.PercentProcessorTime;
            CounterInstance = EnglishOnly.UnderscoreTotal;
        }
        #endregion
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "performanceCounter";
        }
        #region Activity Properties
        
        public static DependencyProperty CounterObjectProperty = DependencyProperty.Register("CounterObject", typeof(System.String), typeof(PerformanceCounter));
        [Browsable(true)]
        [Editor(typeof(CounterDropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(PerformanceCounter))]
        [LocDisplayName("PropName_CounterObject", typeof(PerformanceCounter))]
        [LocDescription("PropDesc_CounterObject", typeof(PerformanceCounter))]
        [LocDefaultValue(typeof(String), "Processor", typeof(PerformanceCounter), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        
        public string CounterObject
        {
            get
            {
                // Reading this property also switches the shared drop-down list to the category
                // names, so the editor opened for this property offers the choices loaded by
                // LoadObjects.
                CounterDropDownList.counterListEntries = cntrObjects;
                return ((String)(base.GetValue(PerformanceCounter.CounterObjectProperty)));
            }
            set
            {
                base.SetValue(PerformanceCounter.CounterObjectProperty, value);

                // The value is stored first so that LoadCounters reads the new category through
                // the getter. Assigning CounterCounter then runs that setter, which loads the
                // instances and selects the first one, so one change here resets both dependent
                // properties.
                LoadCounters();
                // cntrCounters is never an empty array, so index 0 exists. It is an empty string
                // when no counters could be read.
                CounterCounter = (cntrCounters[0]).ToString();
            }
        }

        public static DependencyProperty CounterCounterProperty = DependencyProperty.Register("CounterCounter", typeof(System.String), typeof(PerformanceCounter));
        [Browsable(true)]
        [Editor(typeof(CounterDropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(PerformanceCounter))]
        [LocDisplayName("PropName_CounterName", typeof(PerformanceCounter))]
        [LocDescription("PropDesc_CounterName", typeof(PerformanceCounter))]
        [LocDefaultValue(typeof(String), "PercentProcessorTime", typeof(PerformanceCounter), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        
        public string CounterCounter
        {
            get
            {
                // Switches the shared drop-down list to the counter names of the current category.
                CounterDropDownList.counterListEntries = cntrCounters;
                return ((String)(base.GetValue(PerformanceCounter.CounterCounterProperty)));
            }
            set
            {
                base.SetValue(PerformanceCounter.CounterCounterProperty, value);

                // Instances are reloaded from CounterObject, not from the counter name, and the
                // first one is selected. For a category with no instances, this sets
                // CounterInstance to an empty string.
                LoadInstances();
                CounterInstance = (cntrInstances[0]).ToString();

            }
        }


        public static DependencyProperty CounterInstanceProperty = DependencyProperty.Register("CounterInstance", typeof(System.String), typeof(PerformanceCounter));
        [Browsable(true)]
        [Editor(typeof(CounterDropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(PerformanceCounter))]
        [LocDisplayName("PropName_CounterInstance", typeof(PerformanceCounter))]
        [LocDescription("PropDesc_CounterInstance", typeof(PerformanceCounter))]
        [LocDefaultValue(typeof(String), "UnderscoreTotal", typeof(PerformanceCounter), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        
        public string CounterInstance
        {
            get
            {
                // Switches the shared drop-down list to the instance names of the current
                // category.
                CounterDropDownList.counterListEntries = cntrInstances;
                return ((String)(base.GetValue(PerformanceCounter.CounterInstanceProperty)));
            }
            set
            {
                base.SetValue(PerformanceCounter.CounterInstanceProperty, value);

            }
        }

        /// <summary>
        /// Holds the number computed by Execute; it is written only in Execute.
        /// </summary>
        public static DependencyProperty DoubleOutputProperty = DependencyProperty.Register("DoubleOutput", typeof(System.Double), typeof(PerformanceCounter));
       //populate in the output box
        [Output]
        //populate in the Alternate Text Editor
        [ShowInWFSEditors]
        [ReadOnly(true)]
        [LocCategory("Category_ReadOnlyOutput", typeof(PerformanceCounter))]
        [LocDisplayName("PropName_PerformanceCounterValue", typeof(PerformanceCounter))]
        [LocDescription("PropDesc_PerformanceCounterValue", typeof(PerformanceCounter))]
        public Double DoubleOutput
        {
            get
            {
                return ((Double)(base.GetValue(PerformanceCounter.DoubleOutputProperty)));
            }
            set
            {
                base.SetValue(PerformanceCounter.DoubleOutputProperty, value);
            }
        }
        #endregion
        private void LoadObjects()
        {
            cntrObjects = null;
            // Asks the system for all performance counter categories and copies their names in the
            // order returned.
            PerformanceCounterCategory[] categories = PerformanceCounterCategory.GetCategories();
            cntrObjects = new string[categories.Length];
            for (int i = 0; i < categories.Length; i++)
            {
                cntrObjects[i] = categories[i].CategoryName.ToString();
            }

        }
        /// <summary>
        /// Rebuilds cntrCounters for the category in CounterObject. It starts from a one-element
        /// array holding an empty string, and that array stays in place if CounterObject is null,
        /// if reading the instance names throws, or if the category has no counters.
        /// </summary>
        private void LoadCounters()
        {
            cntrCounters = new string[1];
            cntrCounters[0] = "";
            if (CounterObject != null)
            {
                System.Diagnostics.PerformanceCounter[] counters;
                PerformanceCounterCategory myCat = new PerformanceCounterCategory(CounterObject);
                string[] instances = null;

                try
                {
                    instances = myCat.GetInstanceNames();
                }
                catch
                {
                    return;
                }
                if (instances.Length > 0)
                {
                    // When the category has instances, its counters are listed through the last
                    // instance name. For example, if the names come back as 0, 1, _Total, the
                    // counters of _Total are listed. Categories without instances list their
                    // counters directly.
                    counters = myCat.GetCounters(instances[instances.Length - 1].ToString());
                }
                else
                {
                    counters = myCat.GetCounters();
                }
                if (counters.Length > 0)
                {
                    cntrCounters = new string[counters.Length];
                    int k = 0;
                    // Blank names are skipped and k counts only the kept names. The array is sized
                    // for all counters, so any slots past k stay null.
                    for (int i = 0; i < counters.Length; i++)
                        if (counters[i].CounterName.Trim().Length > 0)
                        {
                            cntrCounters[k] = counters[i].CounterName.Trim().ToString();
                            ++k;
                        }
                }


            }
        }
        /// <summary>
        /// Rebuilds cntrInstances from the instance names of the category in CounterObject,
        /// trimming each name and skipping blank ones. The one-empty-string default remains when
        /// CounterObject is null, when the lookup throws, or when there are no instances.
        /// </summary>
        private void LoadInstances()
        {

            cntrInstances = new string[1];
            cntrInstances[0] = "";
            if (CounterObject != null)
            {
                PerformanceCounterCategory myCat = new PerformanceCounterCategory(CounterObject);
                string[] instances = null;

                try
                {
                    instances = myCat.GetInstanceNames();
                }
                catch
                {
                    return;
                }
                if (instances.Length > 0)
                {
                    cntrInstances = new string[instances.Length];
                    int k = 0;

                    for (int i = 0; i < instances.Length; i++)
                        if (instances[i].Trim().Length > 0)
                        {
                            cntrInstances[k] = instances[i].Trim().ToString();
                            ++k;
                        }
                }


            }
        }

        /// <summary>
        /// Returns the instance count of the category named by CounterObject, or 0 when reading the
        /// instance names throws.
        /// </summary>
        public int CountInstances(string Object)
        {
            PerformanceCounterCategory myCat = new PerformanceCounterCategory(CounterObject);
            string[] instances = null;
            try
            {
                instances = myCat.GetInstanceNames();
            }
            catch
            {
                return 0;
            }
            return instances.Length;
        }

        //After activity is place in the workflow, this is the method which will get invoked when that workflow is executed
        //Any processing logic for the activity would go in here
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expansion runs before the properties are read, so the category, counter and instance
            // trimmed below are the expanded values.
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                string strObject = "";
                string strName = "";
                string strInstance = "";

                strObject = CounterObject.Trim();
                strName = CounterCounter.Trim();
                strInstance = CounterInstance.Trim();

                // Demands Administer access to the chosen category on the local machine before the
                // counter is opened. A failed demand throws and is wrapped by the catch below.
                PerformanceCounterPermission cspCntr = new PerformanceCounterPermission();

                PerformanceCounterPermissionEntry perAdmin = new PerformanceCounterPermissionEntry(
                    PerformanceCounterPermissionAccess.Administer, "localhost", strObject.ToString());
                cspCntr.PermissionEntries.Add(perAdmin);
                cspCntr.Demand();


                // Opens the counter read-only on the local machine with the trimmed names.
                System.Diagnostics.PerformanceCounter pcCntr = new System.Diagnostics.PerformanceCounter(strObject.ToString(), strName.ToString(), strInstance.ToString());
                // A counter type whose name matches the EnglishOnly.SpecialCounterType resource
                // takes the two-sample path without reaching the switch.
                if ((pcCntr.CounterType).ToString() == EnglishOnly.SpecialCounterType)
                {
                    CounterSample cSample1 = pcCntr.NextSample();
                    Thread.Sleep(2048);
                    CounterSample cSample2 = pcCntr.NextSample();
                    DoubleOutput = CounterSampleCalculator.ComputeCounterValue(cSample1, cSample2);
                }
                else
                    switch (pcCntr.CounterType)
                    {
                        // Rate, delta, timer and average-timer types are calculated from the
                        // change between two raw samples. Two samples are therefore taken 2048 ms
                        // apart and passed to CounterSampleCalculator. For a CounterDelta32 whose
                        // raw values are 100 and then 160, the result is 60. The sleep blocks the
                        // executing workflow thread for that time.
                        case PerformanceCounterType.CounterDelta32:
                        case PerformanceCounterType.CountPerTimeInterval32:
                        case PerformanceCounterType.RateOfCountsPerSecond32:
                        case PerformanceCounterType.CounterDelta64:
                        case PerformanceCounterType.CountPerTimeInterval64:
                        case PerformanceCounterType.RateOfCountsPerSecond64:

                        case PerformanceCounterType.CounterTimer:
                        case PerformanceCounterType.Timer100Ns:
                        case PerformanceCounterType.CounterTimerInverse:
                        case PerformanceCounterType.Timer100NsInverse:
                        case PerformanceCounterType.CounterMultiTimer:
                        case PerformanceCounterType.CounterMultiTimer100Ns:
                        case PerformanceCounterType.CounterMultiTimerInverse:
                        case PerformanceCounterType.CounterMultiTimer100NsInverse:
                        case PerformanceCounterType.AverageTimer32:
                            {
                                CounterSample cSample1 = pcCntr.NextSample();
                                Thread.Sleep(2048);
                                CounterSample cSample2 = pcCntr.NextSample();
                                DoubleOutput = CounterSampleCalculator.ComputeCounterValue(cSample1, cSample2);
                            }
                            break;
                        // Instantaneous types are read with a single NextValue call, and the
                        // default branch does the same for any other type.
                        case PerformanceCounterType.NumberOfItemsHEX32:
                        case PerformanceCounterType.NumberOfItems32:
                        case PerformanceCounterType.RawFraction:
                        case PerformanceCounterType.ElapsedTime:
                        case PerformanceCounterType.AverageBase:
                        case PerformanceCounterType.CounterMultiBase:
                            DoubleOutput = pcCntr.NextValue();
                            break;
                        default:
                            DoubleOutput = pcCntr.NextValue();
                            break;
                    }

            }
            catch (Exception ex)
            {
                // Builds the message from the resource format strings and appends the inner
                // exception's text when it is non-empty. The exception thrown to the workflow
                // carries only that message.
                string outMessage = string.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                    outMessage = outMessage + string.Format(Properties.Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());

                throw new Exception(outMessage);
            }


            // Reached only after DoubleOutput has been stored, so the activity closes after one
            // synchronous pass.
            return ActivityExecutionStatus.Closed;
        }
    }
}
