/*
 * Reads one named value from the Windows registry at run time and stores its text in Output. Hive
 * selects the root key, RegistryKey is the subkey path under it, and RegistryValue is the value
 * name. Execute expands the string properties, trims both names, opens the subkey read-only and
 * converts the value with ToString. A missing key, a missing value or any other failure surfaces
 * as one new exception whose message is built from resource strings.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    //This is the activity class which should be extended from ActivityBase, could be ActivityBase or any existing/new activity
    [System.Drawing.ToolboxBitmap(typeof(ReadRegistry), "Resources.ReadRegistry16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.ReadRegistry32.png", AssemblyType = typeof(ReadRegistry))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(ReadRegistryValidator))]
    [ActivityTreePath("ActivityTreePath_Windows", typeof(ReadRegistry))]
    [LocDescription("ActivityDesc_ReadRegistry", typeof(ReadRegistry))]
    [LocDisplayName("ActivityName_ReadRegistry", typeof(ReadRegistry))]
    public class ReadRegistry : ActivityBase
    {
        #region Class Constructors

        //Class constructor which initails the InitializeComponent and do the other required operations
        public ReadRegistry()
        {
            //Initialize this activity before doing anything
            InitializeComponent();

            //Load Key
            Hive = RegistryHive.LocalMachine;

        }
        #endregion
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "readRegistry";
        }
        #region Activity Properties

        /// <summary>
        /// Hive is a plain field, not a dependency property, so it holds a fixed choice rather than
        /// a bound value. It defaults to LocalMachine, and the constructor sets that again.
        /// </summary>
        private RegistryHive _hive = RegistryHive.LocalMachine;

        [Browsable(true)]
        [LocCategory("Parameters", typeof(ReadRegistry))]
        [LocDisplayName("PropName_RegistryHive", typeof(ReadRegistry))]
        [LocDescription("PropDesc_RegistryHive", typeof(ReadRegistry))]
        [LocDefaultValue(typeof(String), "RegistryHive_LocalMachine", typeof(ReadRegistry), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]

        public RegistryHive Hive
        {
            get
            {
                return _hive;
            }
            set
            {
                _hive = value;
            }
        }

        //This activty property 'RegistryKeyProperty' is the dependency property of the normal property 'RegistryKey'
        public static DependencyProperty RegistryKeyProperty = DependencyProperty.Register("RegistryKey", typeof(String), typeof(ReadRegistry));

        //The property that would be display in the property window
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(ReadRegistry))]
        [LocDisplayName("PropName_RegistryKey", typeof(ReadRegistry))]
        [LocDescription("PropDesc_RegistryKey", typeof(ReadRegistry))]
        [LocDefaultValue(typeof(String), "", typeof(ReadRegistry), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]

        public String RegistryKey
        {
            get
            {
                return ((String)(base.GetValue(ReadRegistry.RegistryKeyProperty)));
            }
            set
            {
                base.SetValue(ReadRegistry.RegistryKeyProperty, value);
            }
        }

        //This activty property 'RegistryValueProperty' is the dependency property of the normal property 'RegistryValue'
        public static DependencyProperty RegistryValueProperty = DependencyProperty.Register("RegistryValue", typeof(String), typeof(ReadRegistry));

        //The property that would be display in the property window
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(ReadRegistry))]
        [LocDisplayName("PropName_RegistryValue", typeof(ReadRegistry))]
        [LocDescription("PropDesc_RegistryValue", typeof(ReadRegistry))]
        [LocDefaultValue(typeof(String), "", typeof(ReadRegistry), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]

        public String RegistryValue
        {
            get
            {
                return ((String)(base.GetValue(ReadRegistry.RegistryValueProperty)));
            }
            set
            {
                base.SetValue(ReadRegistry.RegistryValueProperty, value);
            }
        }

        //This activty property 'OutputProperty' is the dependency property of the normal property 'Output'
        public static DependencyProperty OutputProperty = DependencyProperty.Register("Output", typeof(String), typeof(ReadRegistry));

        //The property that would be display in the property window
        [Output]
        [ReadOnly(true)]
        [ShowInWFSEditors]
        [LocCategory("Category_ReadOnlyOutput", typeof(ReadRegistry))]
        [LocDisplayName("PropName_DataValue", typeof(ReadRegistry))]
        [LocDescription("PropDesc_DataValue", typeof(ReadRegistry))]

        public String Output
        {
            get
            {
                return ((String)(base.GetValue(ReadRegistry.OutputProperty)));
            }
            set
            {
                base.SetValue(ReadRegistry.OutputProperty, value);
            }
        }
        #endregion
        //After activity is place in the workflow, this is the method which will get invoked when that workflow is executed
        //Any processing logic for the activity would go in here
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expansion runs before the names are read, so the key path and value name used below
            // are the expanded strings.
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                // A null key path or value name makes Trim throw, which goes to the catch and is
                // reported through the same wrapped message.
                string strKeyName = RegistryKey.Trim();
                string strValueName = RegistryValue.Trim();
                RegistryKey regHive = null;
                //Get the Hive
                switch (Hive)
                {
                    // Maps each listed hive member to the matching predefined root key in
                    // Microsoft.Win32.Registry.
                    case RegistryHive.ClassesRoot:
                        regHive = Microsoft.Win32.Registry.ClassesRoot;
                        break;
                    case RegistryHive.CurrentConfig:
                        regHive = Microsoft.Win32.Registry.CurrentConfig;
                        break;
                    case RegistryHive.CurrentUser:
                        regHive = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryHive.DynData:
                        regHive = Microsoft.Win32.Registry.DynData;
                        break;
                    case RegistryHive.LocalMachine:
                        regHive = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    case RegistryHive.PerformanceData:
                        regHive = Microsoft.Win32.Registry.PerformanceData;
                        break;
                    case RegistryHive.Users:
                        regHive = Microsoft.Win32.Registry.Users;
                        break;
                    default:
                        // Any value outside the listed members, such as an integer cast to
                        // RegistryHive, ends here. It is then wrapped by the catch like every
                        // other failure.
                        throw new InvalidEnumArgumentException(Properties.Resources.RegistryHive, (int)Hive, typeof(RegistryHive));
                }
                // The false argument opens the subkey read-only. OpenSubKey returns null rather
                // than throwing when the path does not exist, and the next check turns that into a
                // FileNotFoundException carrying the key path.
                RegistryKey regKey = regHive.OpenSubKey(strKeyName, false);
                if (regKey == null)
                    throw new FileNotFoundException(string.Format(Properties.Resources.ERR_FindRegKey, strKeyName), strKeyName);


                // GetValue returns null when the value name is absent. An empty value name reads
                // the key's default value.
                object objValue = null;
                if (regKey != null)
                    objValue = regKey.GetValue(strValueName);
                if (objValue == null)
                    throw new FileNotFoundException(string.Format(Properties.Resources.ERR_FindRegValue, strValueName), strValueName);

                // The value is converted with ToString: a string value comes back unchanged, and a
                // DWORD holding 255 becomes "255".
                Output = objValue.ToString();
            }
            catch (Exception ex)
            {
                // Builds the message from the resource format strings and appends the inner
                // exception's text when present. The missing-key and missing-value errors above
                // also pass through here.
                string outMessage = string.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                    outMessage = outMessage + string.Format(Properties.Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());

                throw new Exception(outMessage);
            }


            // Output has always been set when this line is reached, and the activity closes after
            // one synchronous read.
            return ActivityExecutionStatus.Closed;
        }
    }
}
