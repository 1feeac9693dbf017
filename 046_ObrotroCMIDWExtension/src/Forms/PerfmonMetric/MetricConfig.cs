/*
 * Edits the alerting and storage settings of one or more performance metric SDK objects in a
 * WinForms user control. Setting MetricCmos collects each wrapper's SDK object and calls ReadData,
 * which fills the threshold fields from the first metric only when exactly one metric is selected.
 * For any count, ReadData sets every check box from all metrics, showing Indeterminate where they
 * disagree. Change events mark the control dirty only after loading has finished, and WriteData
 * writes the values back, skips Indeterminate boxes, and saves the parent profile. The localised
 * captions cached in static fields are both the alert grid's headers and its lookup keys, so
 * reading and writing must use the same strings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.WinFormsControls.Forms;

using CmiDw = Obrotro.CMI.DWExtension;
using CmiDwCmo = Obrotro.CMI.DWExtension.CmoTypes.Config;
using CmiDwForms = Obrotro.CMI.DWExtension.Forms.PerfmonMetric;
using CmiDwLocalisation = Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Forms.PerfmonMetric
{
    /// <summary>
	/// Summary description for MetricConfig.
	/// </summary>
	public class MetricConfig : System.Windows.Forms.UserControl
	{
        #region Drive Detection

        /// <summary>
        /// Results of GetDriveType; IsFileNameValid rejects only the removable, remote and CD-ROM
        /// results and accepts every other value, including unknown and no-root-directory.
        /// </summary>
        const int DRIVE_UNKNOWN = 0;     //  The drive type cannot be determined.
        const int DRIVE_NO_ROOT_DIR = 1; //  The root path is invalid; 
                                         // for example, there is no volume mounted at the specified path.
        const int DRIVE_REMOVABLE = 2;   //  The drive can be removed from the drive.
        const int DRIVE_FIXED = 3;       //  The disk cannot be removed from the drive.
        const int DRIVE_REMOTE = 4;      //  The drive is a remote (network) drive.
        const int DRIVE_CDROM = 5;       //  The drive is a CD-ROM drive.
        const int DRIVE_RAMDISK = 6;     //  The drive is a RAM disk.

        /// <summary>
        /// Indicates whether a drive is removable, fixed, or a CD for example.
        /// </summary>
        /// <param name="file">path of file</param>
	    [DllImport("kernel32.dll")]
	    public static extern int GetDriveType(string file);

	    #endregion Drive Detection
	    
	    /// <summary>
	    /// Opens the threshold graph dialog; the MetricCmos setter enables it only when the first
	    /// metric's parent profile has at least one server.
	    /// </summary>
	    private Button u_visualThreshConfig;
		/// <summary>
		/// Both pickers store a duration as the time of day of a fixed date, so only their hour,
		/// minute and second parts carry meaning.
		/// </summary>
		private System.Windows.Forms.DateTimePicker u_redTime;
		private System.Windows.Forms.DateTimePicker u_yelllowTime;
		private System.Windows.Forms.Label u_yellowThresholdLabel;
		private System.Windows.Forms.Label u_yellowTimeLabel;
		private System.Windows.Forms.Label u_redThresholdLabel;
		private System.Windows.Forms.Label u_redTimeLabel;
		/// <summary>
		/// Public so that the hosting code can reach the storage check box directly; its Visible
		/// and Checked state are also exposed through StorageVisible and RecordInSummaryDatabase.
		/// </summary>
		public System.Windows.Forms.CheckBox u_logInSdb;
		private System.Windows.Forms.Panel u_configPanel;
        /// <summary>
        /// Grid of notification check boxes: each row is an event caption and each column a
        /// notification method caption, in the order they are passed to SetHeaders.
        /// </summary>
        private CmiDwForms.CheckBoxGridControl.CheckBoxGrid u_alertControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Picks a script file for the red transition; DisableThresholdControls turns it off when
		/// several metrics are selected.
		/// </summary>
		private Button u_browseButton;

        /// <summary>
        /// Path of the script to run when a metric moves up to red; IsFileNameValid checks it
        /// before focus can leave the box.
        /// </summary>
        public TextBox u_redScript;
		public CheckBox u_logRedScript;
		private GroupBox u_metricConfigGroup;
		private GroupBox u_alertGroup;
		private ComboBox u_poorPerformanceList;
        /// <summary>
        /// Selected metric wrappers; while this is null, ReadData returns without touching the
        /// controls.
        /// </summary>
        private CmiInterface.CollectionOfICmo m_cmos = null;
        /// <summary>
        /// SDK objects taken from m_cmos in the same order; the object at index 0 is the one whose
        /// thresholds are read and written when only one metric is selected.
        /// </summary>
        private ArrayList m_perfmonMetricComObjs;
        private CheckBox u_generateOfflineAlerts;
        private CheckBox u_generateConsoleAlerts;
        /// <summary>
        /// Static, so one value is shared by every instance; the browse dialog starts in this
        /// folder only when the value is non-empty.
        /// </summary>
        private static string s_browseScriptPath = string.Empty;

        /// <summary>
        /// Reads one flag from a metric; ConfigureCheckState uses it to tally a single setting
        /// across all selected metrics.
        /// </summary>
        private delegate bool GetState( ServerPerformanceMetric perfmonMetric );
        /// <summary>
        /// Writes one flag to a metric; WriteCheckState calls it for one metric or for every
        /// selected metric.
        /// </summary>
        private delegate void SetState( ServerPerformanceMetric perfmonMetric, bool checkState );
        private Label u_poorPerformanceLabel;
        private OpenFileDialog u_browseScriptDialog;
        private CmiInterface.ICmiFramework3 m_framework = null;
        /// <summary>
        /// Localised captions, loaded once per process by the first constructor that runs outside
        /// the design-time host; they stay null inside that host.
        /// </summary>
        private static string s_yellowBreached = null;
        private static string s_redBreached = null;
        private static string s_redNotBreached = null;
        private static string s_yellowNotBreached = null;
        private static string s_email = null;
        private static string s_sms = null;
        private static string s_snmp = null;
        private TLabel u_OffLineNotificationLabel;
        private CmiDw.Controls.ThresholdValueControl u_yellowThreshold;
        private CmiDw.Controls.ThresholdValueControl u_redThreshold;
        /// <summary>
        /// Set by makeDirty and by the graph dialog handler; WriteData saves only when this flag or
        /// the grid's own dirty flag is true.
        /// </summary>
        private Boolean m_isDirty = false;
        /// <summary>
        /// True from construction until the MetricCmos setter has finished loading values, so that
        /// filling the controls does not count as a user edit.
        /// </summary>
        private Boolean m_ignoreChanges = false;

	/// <summary>
	/// Builds the child controls, resets the pickers and threshold limits, loads and caches the
	/// captions, and hands them to the alert grid. All of this happens while change tracking is
	/// suppressed, which lasts until MetricCmos is first assigned.
	/// </summary>
	public MetricConfig()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
        //Set the textbox to be readonly if run script option is unselected.
        if(!u_logRedScript.Checked)
        {
            // The script box starts read-only because the check box handler fires only on a
            // change, not for the initial state.
            u_redScript.ReadOnly = true;
        }

        // ignore the control changes until the data has been read
        m_ignoreChanges = true;

        // initialize times.
        u_yelllowTime.Value = new DateTime(2005, 1, 1, 0, 0, 0);
        // Clears both durations to zero before any metric is loaded.
        u_redTime.Value = new DateTime(2005, 1, 1, 0, 0, 0);
        
        // Lifts the upper limit so that any threshold value read from a metric fits in the
        // control.
        u_redThreshold.Maximum = decimal.MaxValue;
        u_yellowThreshold.Maximum = decimal.MaxValue;

        // Selects the first entry, which ReadThresholdValues and WriteThresholdDataToComObject
        // treat as "high values mean poor performance"; this change fires makeDirty but is
        // ignored.
        u_poorPerformanceList.SelectedIndex = 0;
        // Lets u_browseScriptDialog_FileOk reject a chosen file and keep the dialog open.
        u_browseScriptDialog.FileOk += new System.ComponentModel.CancelEventHandler(u_browseScriptDialog_FileOk);

        // Skips localisation when running in the design-time host process, so the designer can
        // build the control without the localisation resources.
        if (System.Diagnostics.Process.GetCurrentProcess().ProcessName != "devenv")
        {
            // Each caption is loaded only while its static field is null, so later instances reuse
            // the strings from the first one.
            if (s_yellowBreached == null)
            {
                s_yellowBreached = CmiDwLocalisation.LocalisedString.Load("$YellowBreached");
            }
            if (s_redBreached == null)
            {
                s_redBreached = CmiDwLocalisation.LocalisedString.Load("$RedBreached");
            }
            if (s_redNotBreached == null)
            {
                s_redNotBreached = CmiDwLocalisation.LocalisedString.Load("$RedNoLongerBreached");
            }
            if (s_yellowNotBreached == null)
            {
                s_yellowNotBreached = CmiDwLocalisation.LocalisedString.Load("$YellowNoLongerBreached");
            }
            if (s_email == null)
            {
                s_email = CmiDwLocalisation.LocalisedString.Load("$Email");
            }
            if (s_sms == null)
            {
                s_sms = CmiDwLocalisation.LocalisedString.Load("$SMS");
            }
            if (s_snmp == null)
            {
                s_snmp = CmiDwLocalisation.LocalisedString.Load("$SNMP");
            }
        }
        
        // Column captions, in the order the grid shows them.
        string[] notificationMethods = { s_email, s_sms, s_snmp };
        // Row captions: yellow breached, red breached, red no longer breached, yellow no longer
        // breached; ReadCheckBoxSettings and WriteCheckBoxSettings use the same strings as row
        // keys.
        string[] events = { s_yellowBreached, s_redBreached, s_redNotBreached, s_yellowNotBreached };
        u_alertControl.SetHeaders(notificationMethods, events);

        // Stays disabled until the MetricCmos setter finds a profile with servers.
        u_visualThreshConfig.Enabled = false;
	}

        /// <summary>
        /// Assigning this loads the control: it rebuilds the SDK object list, decides whether the
        /// graph button can be used, reads the data, and only then turns change tracking on.
        /// </summary>
        internal CmiInterface.CollectionOfICmo MetricCmos
        {
            get
            {
                return m_cmos;
            }
            set
            {
                m_cmos = value;
                // A new list is created on every assignment, so a null value leaves an empty list
                // rather than the previous selection.
                m_perfmonMetricComObjs = new ArrayList();
                if (value != null)
                {
                    foreach (CmiInterface.ICmo cmo in value)
                    {
                        // Every element must be a PerfmonMetricCmo; a cast to any other type
                        // throws InvalidCastException.
                        CmiDwCmo.PerfmonMetricCmo pmCmo = (CmiDwCmo.PerfmonMetricCmo)cmo;
                        m_perfmonMetricComObjs.Add(pmCmo.SdkObject);
                    }
                }
                
                // If we are configuring a monitoring profile that has zero farm servers configured, disable this button.
                // Otherwise there is nothing to show.
                if (value != null && value.Count > 0 && 
                    value[0] is CmiDwCmo.PerfmonMetricCmo)
                {
                    // The graph dialog needs at least one server to plot against, so a profile
                    // with zero servers leaves the button disabled.
                    u_visualThreshConfig.Enabled = ( ((CmiDwCmo.PerfmonMetricCmo)value[0]).ParentProfileCmo.Servers.Count > 0);
                }
                else
                {
                    u_visualThreshConfig.Enabled = false;
                }

                // Reads the data before clearing m_ignoreChanges, so the change events fired while
                // the controls are filled do not mark the control dirty.
                ReadData();
                m_ignoreChanges = false;
            }
        }

        /// <summary>
        /// Write-only; ShowErrorDialog and the graph dialog use this framework, so it must be set
        /// before validation can report an error.
        /// </summary>
        internal CmiInterface.ICmiFramework3 Framework
        {
            set
            {
                m_framework = value;
            }
        }

        public bool StorageVisible
        {
            get
            {
                return u_logInSdb.Visible;
            }
            set
            {
                u_logInSdb.Visible = value;
            }
        }

        /// <summary>
        /// Write-only; once loading has finished, setting it fires CheckedChanged and therefore
        /// marks the control dirty.
        /// </summary>
        public bool RecordInSummaryDatabase
        {
            set
            {
                u_logInSdb.Checked = value;
            }
        }
        #region Show Threshold Button
        /// <summary>
        /// Shows or hides the graph button without changing whether it is enabled.
        /// </summary>
        public bool ShowThresholdVisible
        {
            get
            {
                return u_visualThreshConfig.Visible;
            }
            set
            {
                u_visualThreshConfig.Visible = value;
            }
        }
        #endregion
        #region ConfigureCheckState
        /// <summary>
        /// Counts how many selected metrics have a setting on and how many have it off, then picks
        /// the check box state. For example, with 3 metrics where 2 are on and 1 is off, the box
        /// becomes Indeterminate. When every metric is on, or there are no metrics at all and both
        /// counts stay zero, the box becomes Checked.
        /// </summary>
        private void ConfigureCheckState(GetState getStateDelegate, CheckBox checkBox)
        {
            int numberEnabled = 0;
            int numberDisabled = 0;
            foreach (ServerPerformanceMetric perfmonMetric in m_perfmonMetricComObjs)
            {
                if (getStateDelegate(perfmonMetric))
                {
                    ++numberEnabled;
                }
                else
                {
                    ++numberDisabled;
                }
            }
            if (numberEnabled > 0 && numberDisabled > 0)
            {
                checkBox.CheckState = CheckState.Indeterminate;
                // Three-state mode is turned on only for a mixed result, so the user can cycle
                // back to the "leave as is" state.
                checkBox.ThreeState = true;
            }
            else if (numberEnabled == 0 && numberDisabled > 0)
            {
                checkBox.CheckState = CheckState.Unchecked;
                // With every metric off, the box is a plain two-state unchecked box.
                checkBox.ThreeState = false;
            }
            else
            {
                checkBox.CheckState = CheckState.Checked;
                checkBox.ThreeState = false;
            }
        }
        #endregion

        #region Get Perfmon Metric States
        /// <summary>
        /// Each getter reads one flag along a fixed path in the metric's Alerting or Storage
        /// settings; the offline-alert getters follow the four transitions up to yellow, up to red,
        /// down to yellow and down to green.
        /// </summary>
        private bool GetConsoleAlertsEnabledState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.ConsoleAlertsEnabled;
        }

        private bool GetOfflineAlertsEnabledState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.Enabled;
        }

        private bool GetStoreInSdbState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Storage.StoreInSummaryDatabase;
        }

        private bool GetEmailUpToYellowState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionUpToYellow.SendEmail;
        }

        private bool GetEmailUpToRedState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionUpToRed.SendEmail;
        }

        private bool GetEmailDownToYellowState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionDownToYellow.SendEmail;
        }

        private bool GetEmailDownToGreenState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionDownToGreen.SendEmail;
        }

        private bool GetSmsUpToYellowState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionUpToYellow.SendSms;
        }

        private bool GetSmsUpToRedState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionUpToRed.SendSms;
        }

        private bool GetSmsDownToYellowState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionDownToYellow.SendSms;
        }

        private bool GetSmsDownToGreenState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionDownToGreen.SendSms;
        }

        private bool GetSnmpUpToYellowState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionUpToYellow.SendSnmp;
        }

        private bool GetSnmpUpToRedState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionUpToRed.SendSnmp;
        }

        private bool GetSnmpDownToYellowState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionDownToYellow.SendSnmp;
        }

        private bool GetSnmpDownToGreenState( ServerPerformanceMetric perfmonMetric )
        {
            return perfmonMetric.Alerting.OfflineAlerts.TransitionDownToGreen.SendSnmp;
        }
        #endregion

        #region Read Check Boxes
        /// <summary>
        /// Sets the three general check boxes and the twelve grid cells from all selected metrics.
        /// Leaving red is mapped to the down-to-yellow transition, and leaving yellow to the
        /// down-to-green transition.
        /// </summary>
        private void ReadCheckBoxSettings()
        {
            // Console alerts come first; the designer defaults this box to Checked, and its
            // handler also enables or disables the offline box and the grid.
            ConfigureCheckState( new GetState( GetConsoleAlertsEnabledState ), u_generateConsoleAlerts ); 
            ConfigureCheckState( new GetState( GetOfflineAlertsEnabledState ), u_generateOfflineAlerts );
            ConfigureCheckState( new GetState( GetStoreInSdbState ), u_logInSdb );
            // Cells are looked up by row caption and column caption, so these must match the
            // strings given to SetHeaders.
            ConfigureCheckState( new GetState( GetEmailUpToYellowState ), u_alertControl.GetCheckBox( s_yellowBreached, s_email ) );
            ConfigureCheckState( new GetState( GetEmailUpToRedState ), u_alertControl.GetCheckBox( s_redBreached, s_email ) );
            ConfigureCheckState( new GetState( GetEmailDownToYellowState ), u_alertControl.GetCheckBox( s_redNotBreached, s_email ) );
            ConfigureCheckState( new GetState( GetEmailDownToGreenState ), u_alertControl.GetCheckBox( s_yellowNotBreached, s_email ) );
            ConfigureCheckState( new GetState( GetSmsUpToYellowState ), u_alertControl.GetCheckBox( s_yellowBreached, s_sms ) );
            ConfigureCheckState( new GetState( GetSmsUpToRedState ), u_alertControl.GetCheckBox( s_redBreached, s_sms ) );
            ConfigureCheckState( new GetState( GetSmsDownToYellowState ), u_alertControl.GetCheckBox( s_redNotBreached, s_sms ) );
            ConfigureCheckState( new GetState( GetSmsDownToGreenState ), u_alertControl.GetCheckBox( s_yellowNotBreached, s_sms ) );
            ConfigureCheckState( new GetState( GetSnmpUpToYellowState ), u_alertControl.GetCheckBox( s_yellowBreached, s_snmp ) );
            ConfigureCheckState( new GetState( GetSnmpUpToRedState ), u_alertControl.GetCheckBox( s_redBreached, s_snmp ) );
            ConfigureCheckState( new GetState( GetSnmpDownToYellowState ), u_alertControl.GetCheckBox( s_redNotBreached, s_snmp ) );
            ConfigureCheckState( new GetState( GetSnmpDownToGreenState ), u_alertControl.GetCheckBox( s_yellowNotBreached, s_snmp ) );
        }
        #endregion

        #region Read Boxes

        /// <summary>
        /// Copies the first metric's threshold values, durations, direction and red script into the
        /// controls; it is called only when exactly one metric is selected.
        /// </summary>
        private void ReadThresholdValues()
        {
            ServerPerformanceMetric perfmonMetric = (ServerPerformanceMetric)m_perfmonMetricComObjs[0];            
            // Converting the SDK's double value to decimal throws OverflowException if the value
            // is outside decimal's range; the surrounding try in ReadData hands such errors to the
            // SDK error handler.
            u_yellowThreshold.Value = (decimal)perfmonMetric.Alerting.Thresholds.Yellow.Value;
           
            // Only the Hours, Minutes and Seconds of the period are used, so any whole days in the
            // period are not shown in the picker.
            u_yelllowTime.Value = new DateTime(2005, 1, 1, perfmonMetric.Alerting.Thresholds.Yellow.Period.Hours, 
                perfmonMetric.Alerting.Thresholds.Yellow.Period.Minutes,
                perfmonMetric.Alerting.Thresholds.Yellow.Period.Seconds);
            
            u_redThreshold.Value = (decimal)perfmonMetric.Alerting.Thresholds.Red.Value;
            u_redTime.Value = new DateTime(2005, 1, 1, perfmonMetric.Alerting.Thresholds.Red.Period.Hours, 
                perfmonMetric.Alerting.Thresholds.Red.Period.Minutes,
                perfmonMetric.Alerting.Thresholds.Red.Period.Seconds);

            // Entry 0 means high values indicate poor performance and entry 1 means low values do,
            // matching the comparison in ValidateThresholds.
            u_poorPerformanceList.SelectedIndex = perfmonMetric.Alerting.Thresholds.PoorPerformanceIndicatedByHighValues ? 0: 1;
            // Setting Checked fires u_logRedScript_CheckedCheck, which makes the script box
            // editable or read-only to match.
            u_logRedScript.Checked = perfmonMetric.Alerting.RunScriptOnTransitionUpToRed;
            u_redScript.Text = perfmonMetric.Alerting.RedScript;
        }

        /// <summary>
        /// Used when several metrics are selected: thresholds and the script can only be edited one
        /// metric at a time, so their controls are turned off.
        /// </summary>
        private void DisableThresholdControls()
        {
            //Disable controls and return default view.
            u_metricConfigGroup.Enabled = false;
            u_logRedScript.Enabled = false;
            u_redScript.Enabled = false;
            u_browseButton.Enabled = false;
  
         }

        /// <summary>
        /// Loads the controls from the selected metrics. With one metric it fills the thresholds
        /// and the check boxes; otherwise it disables the threshold controls and fills only the
        /// check boxes.
        /// </summary>
        public void ReadData()
        {
            if (m_cmos == null)
            {
                return;
            }
            try
            {
                // A count of zero also falls through to the multi-select branch, which then
                // disables the threshold controls.
                if (m_cmos.Count == 1)
                {
                    ReadThresholdValues();
                    ReadCheckBoxSettings();
                }
                    //If multiselect is done then just read the check boxes.
                else
                {
                    DisableThresholdControls();
                    //Now we read data for all the checkboxes.				
                    ReadCheckBoxSettings();
                }
            }
            catch (Exception e)
            {
                ((CmiDwCmo.PerfmonMetricCmo)m_cmos[0]).Extension.SDKErrorHandler.HandleSdkException(e);
            }
        }
        #endregion

        #region Write Threshold Data
        /// <summary>
        /// Writes the current control values into a single given metric. Because the metric passed
        /// on is not null, WriteCheckState changes only that object, and Indeterminate boxes still
        /// leave its flags as they are.
        /// </summary>
        public void WriteToMetricComObject(ServerPerformanceMetric metric)
        {
            WriteThresholdDataToComObject(metric);
            WriteCheckBoxSettings(metric);
        }

        /// <summary>
        /// Single-selection form: writes the thresholds to the first SDK object, the same object
        /// ReadThresholdValues read from.
        /// </summary>
        private void WriteThresholdDataToComObject()
        {
            WriteThresholdDataToComObject((ServerPerformanceMetric)m_perfmonMetricComObjs[0]);
        }

        /// <summary>
        /// Reverses ReadThresholdValues: decimals become doubles, picker times become TimeSpans,
        /// and the selected entry becomes the high-values flag.
        /// </summary>
        private void WriteThresholdDataToComObject(ServerPerformanceMetric perfmonMetric)
        {
            perfmonMetric.Alerting.Thresholds.Yellow.Value = (double)u_yellowThreshold.Value;
            
            // For example, a picker showing 00:05:30 becomes a period of 5 minutes and 30 seconds.
            perfmonMetric.Alerting.Thresholds.Yellow.Period = new TimeSpan(u_yelllowTime.Value.Hour, u_yelllowTime.Value.Minute, u_yelllowTime.Value.Second);
            
            perfmonMetric.Alerting.Thresholds.Red.Value = (double)u_redThreshold.Value;
            perfmonMetric.Alerting.Thresholds.Red.Period = new TimeSpan(u_redTime.Value.Hour, 
                u_redTime.Value.Minute, u_redTime.Value.Second);
            perfmonMetric.Alerting.Thresholds.PoorPerformanceIndicatedByHighValues = (u_poorPerformanceList.SelectedIndex == 0);
            perfmonMetric.Alerting.RedScript = u_redScript.Text;
            perfmonMetric.Alerting.RunScriptOnTransitionUpToRed = u_logRedScript.Checked;
        }
        #endregion Write Threshold Data

        #region Write Check States
        /// <summary>
        /// Applies one check box to the metrics. Indeterminate means the metrics disagreed when
        /// they were read, so none of them is changed. A null metric means the state is applied to
        /// every selected metric; otherwise only to the given one.
        /// </summary>
        private void WriteCheckState( SetState setStateDelegate, CheckState state, ServerPerformanceMetric metric )
        {
            if (state == CheckState.Indeterminate)
            {
                return;
            }
            if (metric == null)
            {
                foreach (ServerPerformanceMetric perfmonMetric in m_perfmonMetricComObjs)
                {
                    setStateDelegate( perfmonMetric, (state == CheckState.Checked) );
                }
            }
            else
            {
                setStateDelegate( metric, (state == CheckState.Checked) );
            }
        }
        #endregion
        #region Set Perfon Metric States
        /// <summary>
        /// Each setter writes one flag along the same path that the matching getter reads.
        /// </summary>
        private void SetConsoleAlertsEnabledState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.ConsoleAlertsEnabled = checkState;
        }

        private void SetOfflineAlertsEnabledState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.Enabled = checkState;
        }

        private void SetStoreInSdbState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Storage.StoreInSummaryDatabase = checkState;
        }

        private void SetEmailUpToYellowState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionUpToYellow.SendEmail = checkState;
        }

        private void SetEmailUpToRedState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionUpToRed.SendEmail = checkState;
        }

        private void SetEmailDownToYellowState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionDownToYellow.SendEmail = checkState;
        }

        private void SetEmailDownToGreenState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionDownToGreen.SendEmail = checkState;
        }

        private void SetSmsUpToYellowState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionUpToYellow.SendSms = checkState;
        }

        private void SetSmsUpToRedState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionUpToRed.SendSms = checkState;
        }

        private void SetSmsDownToYellowState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionDownToYellow.SendSms = checkState;
        }

        private void SetSmsDownToGreenState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionDownToGreen.SendSms = checkState;
        }

        private void SetSnmpUpToYellowState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionUpToYellow.SendSnmp = checkState;
        }

        private void SetSnmpUpToRedState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionUpToRed.SendSnmp = checkState;
        }

        private void SetSnmpDownToYellowState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionDownToYellow.SendSnmp = checkState;
        }

        private void SetSnmpDownToGreenState( ServerPerformanceMetric perfmonMetric, bool checkState )
        {
            perfmonMetric.Alerting.OfflineAlerts.TransitionDownToGreen.SendSnmp = checkState;
        }
        #endregion
        #region Write Check Box Settings
        /// <summary>
        /// Passes null, so every check box that is not Indeterminate is applied to all selected
        /// metrics.
        /// </summary>
        private void WriteCheckBoxSettings()
        {
            WriteCheckBoxSettings( null );
        }

        /// <summary>
        /// The grid's checked state is read with the same row and column captions used in
        /// ReadCheckBoxSettings, so each cell writes back to the transition it was read from.
        /// </summary>
        private void WriteCheckBoxSettings( ServerPerformanceMetric metric )
        {
            WriteCheckState( new SetState( SetOfflineAlertsEnabledState ), u_generateOfflineAlerts.CheckState, metric );
            WriteCheckState( new SetState( SetConsoleAlertsEnabledState ), u_generateConsoleAlerts.CheckState, metric );
            WriteCheckState( new SetState( SetStoreInSdbState ), u_logInSdb.CheckState, metric );
            WriteCheckState( new SetState( SetEmailUpToYellowState ), u_alertControl.GetCheckState( s_yellowBreached, s_email ), metric );
            WriteCheckState( new SetState( SetEmailUpToRedState ), u_alertControl.GetCheckState( s_redBreached, s_email ), metric );
            WriteCheckState( new SetState( SetEmailDownToYellowState), u_alertControl.GetCheckState( s_redNotBreached, s_email ), metric );
            WriteCheckState( new SetState( SetEmailDownToGreenState ), u_alertControl.GetCheckState( s_yellowNotBreached, s_email ), metric );
            WriteCheckState( new SetState( SetSmsUpToYellowState ), u_alertControl.GetCheckState( s_yellowBreached, s_sms ), metric );
            WriteCheckState( new SetState( SetSmsUpToRedState ), u_alertControl.GetCheckState( s_redBreached, s_sms ), metric );
            WriteCheckState( new SetState( SetSmsDownToYellowState ), u_alertControl.GetCheckState( s_redNotBreached, s_sms ), metric );
            WriteCheckState( new SetState( SetSmsDownToGreenState ), u_alertControl.GetCheckState( s_yellowNotBreached, s_sms ), metric );
            WriteCheckState( new SetState( SetSnmpUpToYellowState ), u_alertControl.GetCheckState( s_yellowBreached, s_snmp ), metric );
            WriteCheckState( new SetState( SetSnmpUpToRedState ), u_alertControl.GetCheckState( s_redBreached, s_snmp ), metric );
            WriteCheckState( new SetState( SetSnmpDownToYellowState ), u_alertControl.GetCheckState( s_redNotBreached, s_snmp ), metric );
            WriteCheckState( new SetState( SetSnmpDownToGreenState ), u_alertControl.GetCheckState( s_yellowNotBreached, s_snmp ), metric );
        }
        #endregion Write CheckBox Settings
        
        /// <summary>
        /// Saves only when something changed. With one metric, the thresholds and check boxes are
        /// written; with several, only the check boxes are. In both cases the parent profile of the
        /// first wrapper is then saved once.
        /// </summary>
        public void WriteData()
        {
            // Only write when dirty. 
            if (isDirty)
            {
                try 
                {
                    if (m_cmos.Count == 1)
                    {
                        WriteThresholdDataToComObject();
                        WriteCheckBoxSettings();
                    }
                        //If there is a multiselect operation then don't update the Threshold Settings. 
                        //Write the check box data directly.
                    else
                    {
                        WriteCheckBoxSettings();
                    }
                    ((CmiDwCmo.PerfmonMetricCmo)m_cmos[0]).ParentProfileCmo.SdkObject.Save();
                }
                catch (Exception e)
                {
                    // After an SDK error is reported, the view is refreshed except on a
                    // ConnectionException, and the task type depends on which kind of profile owns
                    // the metric.
                    CmiDwCmo.PerfmonMetricCmo cmo = (CmiDwCmo.PerfmonMetricCmo)m_cmos[0];
                    cmo.Extension.SDKErrorHandler.HandleSdkException(e);
                    if (!(e is ConnectionException))
                    {
                        if (cmo.ParentProfileCmo is CmiDwCmo.MonitoringProfileCmo)
                        {
                            cmo.Extension.Framework.RefreshView(cmo.ParentProfileCmo,
                                CmiDw.Tasks.MonitoringProfile.PerfmonMetricsTask.Instance);
                        }
                        else
                        {
                            cmo.Extension.Framework.RefreshView(cmo.ParentProfileCmo,
                                CmiDw.Tasks.ServerDefaultMonitoring.PerfmonMetricsTask.Instance);
                        }
                    }
                }
            } 
        }

        /// <summary>
        /// The alert grid is usable only while both offline and console alerts are on.
        /// CheckBox.Checked is also true in the Indeterminate state, so a mixed selection still
        /// counts as on.
        /// </summary>
        private void GenOfflineAlerts_CheckedChanged(object sender, EventArgs e)
        {
            u_alertControl.Enabled = u_generateOfflineAlerts.Checked && u_generateConsoleAlerts.Checked;
        }

        /// <summary>
        /// Turning console alerts off also disables the offline alerts box, and both handlers use
        /// the same rule for enabling the grid.
        /// </summary>
        private void GenConsoleAlerts_CheckedChanged(object sender, EventArgs e)
        {
            u_generateOfflineAlerts.Enabled = u_generateConsoleAlerts.Checked;
            u_alertControl.Enabled = u_generateConsoleAlerts.Checked && u_generateOfflineAlerts.Checked;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // The designer container is disposed only on an explicit Dispose, not when the
            // finalizer runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
		}



		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MetricConfig));
            this.u_visualThreshConfig = new System.Windows.Forms.Button();
            this.u_redTime = new System.Windows.Forms.DateTimePicker();
            this.u_yelllowTime = new System.Windows.Forms.DateTimePicker();
            this.u_yellowThresholdLabel = new System.Windows.Forms.Label();
            this.u_yellowTimeLabel = new System.Windows.Forms.Label();
            this.u_redThresholdLabel = new System.Windows.Forms.Label();
            this.u_redTimeLabel = new System.Windows.Forms.Label();
            this.u_logInSdb = new System.Windows.Forms.CheckBox();
            this.u_configPanel = new System.Windows.Forms.Panel();
            this.u_alertGroup = new System.Windows.Forms.GroupBox();
            this.u_OffLineNotificationLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_generateOfflineAlerts = new System.Windows.Forms.CheckBox();
            this.u_generateConsoleAlerts = new System.Windows.Forms.CheckBox();
            this.u_alertControl = new Obrotro.CMI.DWExtension.Forms.PerfmonMetric.CheckBoxGridControl.CheckBoxGrid();
            this.u_browseButton = new System.Windows.Forms.Button();
            this.u_redScript = new System.Windows.Forms.TextBox();
            this.u_logRedScript = new System.Windows.Forms.CheckBox();
            this.u_metricConfigGroup = new System.Windows.Forms.GroupBox();
            this.u_redThreshold = new Obrotro.CMI.DWExtension.Controls.ThresholdValueControl();
            this.u_yellowThreshold = new Obrotro.CMI.DWExtension.Controls.ThresholdValueControl();
            this.u_poorPerformanceList = new System.Windows.Forms.ComboBox();
            this.u_poorPerformanceLabel = new System.Windows.Forms.Label();
            this.u_browseScriptDialog = new System.Windows.Forms.OpenFileDialog();
            this.u_configPanel.SuspendLayout();
            this.u_alertGroup.SuspendLayout();
            this.u_metricConfigGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_redThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_yellowThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // u_visualThreshConfig
            // 
            resources.ApplyResources(this.u_visualThreshConfig, "u_visualThreshConfig");
            this.u_visualThreshConfig.Name = "u_visualThreshConfig";
            this.u_visualThreshConfig.Click += new System.EventHandler(this.u_visualThreshConfig_Click);
            // 
            // u_redTime
            // 
            resources.ApplyResources(this.u_redTime, "u_redTime");
            this.u_redTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.u_redTime.Name = "u_redTime";
            this.u_redTime.ShowUpDown = true;
            this.u_redTime.ValueChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_yelllowTime
            // 
            resources.ApplyResources(this.u_yelllowTime, "u_yelllowTime");
            this.u_yelllowTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.u_yelllowTime.Name = "u_yelllowTime";
            this.u_yelllowTime.ShowUpDown = true;
            this.u_yelllowTime.ValueChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_yellowThresholdLabel
            // 
            resources.ApplyResources(this.u_yellowThresholdLabel, "u_yellowThresholdLabel");
            this.u_yellowThresholdLabel.Name = "u_yellowThresholdLabel";
            // 
            // u_yellowTimeLabel
            // 
            resources.ApplyResources(this.u_yellowTimeLabel, "u_yellowTimeLabel");
            this.u_yellowTimeLabel.Name = "u_yellowTimeLabel";
            // 
            // u_redThresholdLabel
            // 
            resources.ApplyResources(this.u_redThresholdLabel, "u_redThresholdLabel");
            this.u_redThresholdLabel.Name = "u_redThresholdLabel";
            // 
            // u_redTimeLabel
            // 
            resources.ApplyResources(this.u_redTimeLabel, "u_redTimeLabel");
            this.u_redTimeLabel.Name = "u_redTimeLabel";
            // 
            // u_logInSdb
            // 
            resources.ApplyResources(this.u_logInSdb, "u_logInSdb");
            this.u_logInSdb.Name = "u_logInSdb";
            this.u_logInSdb.CheckedChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_configPanel
            // 
            this.u_configPanel.Controls.Add(this.u_alertGroup);
            this.u_configPanel.Controls.Add(this.u_metricConfigGroup);
            this.u_configPanel.Controls.Add(this.u_logInSdb);
            resources.ApplyResources(this.u_configPanel, "u_configPanel");
            this.u_configPanel.Name = "u_configPanel";
            // 
            // u_alertGroup
            // 
            this.u_alertGroup.Controls.Add(this.u_OffLineNotificationLabel);
            this.u_alertGroup.Controls.Add(this.u_generateOfflineAlerts);
            this.u_alertGroup.Controls.Add(this.u_generateConsoleAlerts);
            this.u_alertGroup.Controls.Add(this.u_alertControl);
            this.u_alertGroup.Controls.Add(this.u_browseButton);
            this.u_alertGroup.Controls.Add(this.u_redScript);
            this.u_alertGroup.Controls.Add(this.u_logRedScript);
            resources.ApplyResources(this.u_alertGroup, "u_alertGroup");
            this.u_alertGroup.Name = "u_alertGroup";
            this.u_alertGroup.TabStop = false;
            // 
            // u_OffLineNotificationLabel
            // 
            this.u_OffLineNotificationLabel.AccessibleName = null;
            this.u_OffLineNotificationLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_OffLineNotificationLabel, "u_OffLineNotificationLabel");
            this.u_OffLineNotificationLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_OffLineNotificationLabel.Name = "u_OffLineNotificationLabel";
            this.u_OffLineNotificationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.u_OffLineNotificationLabel.TruncatedToolTipText = null;
            this.u_OffLineNotificationLabel.UnTruncatedToolTipText = null;
            // 
            // u_generateOfflineAlerts
            // 
            resources.ApplyResources(this.u_generateOfflineAlerts, "u_generateOfflineAlerts");
            this.u_generateOfflineAlerts.Name = "u_generateOfflineAlerts";
            this.u_generateOfflineAlerts.CheckedChanged += new System.EventHandler(this.GenOfflineAlerts_CheckedChanged);
            this.u_generateOfflineAlerts.CheckedChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_generateConsoleAlerts
            // 
            this.u_generateConsoleAlerts.Checked = true;
            this.u_generateConsoleAlerts.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_generateConsoleAlerts, "u_generateConsoleAlerts");
            this.u_generateConsoleAlerts.Name = "u_generateConsoleAlerts";
            this.u_generateConsoleAlerts.CheckedChanged += new System.EventHandler(this.GenConsoleAlerts_CheckedChanged);
            this.u_generateConsoleAlerts.CheckedChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_alertControl
            // 
            this.u_alertControl.BackColor = System.Drawing.SystemColors.Control;
            this.u_alertControl.CellHeight = 20;
            this.u_alertControl.CellWidth = 140;
            resources.ApplyResources(this.u_alertControl, "u_alertControl");
            this.u_alertControl.HeaderHeight = 20;
            this.u_alertControl.Name = "u_alertControl";
            this.u_alertControl.RowHeaderWidth = 140;
            this.u_alertControl.Widths = "116,116,116";
            // 
            // u_browseButton
            // 
            resources.ApplyResources(this.u_browseButton, "u_browseButton");
            this.u_browseButton.Name = "u_browseButton";
            this.u_browseButton.Click += new System.EventHandler(this.u_browseButton_Click);
            // 
            // u_redScript
            // 
            resources.ApplyResources(this.u_redScript, "u_redScript");
            this.u_redScript.Name = "u_redScript";
            this.u_redScript.Validating += new System.ComponentModel.CancelEventHandler(this.u_redScript_Validating);
            this.u_redScript.TextChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_logRedScript
            // 
            resources.ApplyResources(this.u_logRedScript, "u_logRedScript");
            this.u_logRedScript.Name = "u_logRedScript";
            this.u_logRedScript.CheckedChanged += new System.EventHandler(this.u_logRedScript_CheckedCheck);
            this.u_logRedScript.CheckedChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_metricConfigGroup
            // 
            this.u_metricConfigGroup.Controls.Add(this.u_redThreshold);
            this.u_metricConfigGroup.Controls.Add(this.u_yellowThreshold);
            this.u_metricConfigGroup.Controls.Add(this.u_poorPerformanceList);
            this.u_metricConfigGroup.Controls.Add(this.u_poorPerformanceLabel);
            this.u_metricConfigGroup.Controls.Add(this.u_visualThreshConfig);
            this.u_metricConfigGroup.Controls.Add(this.u_redTime);
            this.u_metricConfigGroup.Controls.Add(this.u_yelllowTime);
            this.u_metricConfigGroup.Controls.Add(this.u_yellowThresholdLabel);
            this.u_metricConfigGroup.Controls.Add(this.u_yellowTimeLabel);
            this.u_metricConfigGroup.Controls.Add(this.u_redThresholdLabel);
            this.u_metricConfigGroup.Controls.Add(this.u_redTimeLabel);
            resources.ApplyResources(this.u_metricConfigGroup, "u_metricConfigGroup");
            this.u_metricConfigGroup.Name = "u_metricConfigGroup";
            this.u_metricConfigGroup.TabStop = false;
            // 
            // u_redThreshold
            // 
            resources.ApplyResources(this.u_redThreshold, "u_redThreshold");
            this.u_redThreshold.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.u_redThreshold.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.u_redThreshold.Name = "u_redThreshold";
            this.u_redThreshold.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.u_redThreshold.ValueChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_yellowThreshold
            // 
            resources.ApplyResources(this.u_yellowThreshold, "u_yellowThreshold");
            this.u_yellowThreshold.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.u_yellowThreshold.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.u_yellowThreshold.Name = "u_yellowThreshold";
            this.u_yellowThreshold.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.u_yellowThreshold.ValueChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_poorPerformanceList
            // 
            resources.ApplyResources(this.u_poorPerformanceList, "u_poorPerformanceList");
            this.u_poorPerformanceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_poorPerformanceList.Items.AddRange(new object[] {
            resources.GetString("u_poorPerformanceList.Items"),
            resources.GetString("u_poorPerformanceList.Items1")});
            this.u_poorPerformanceList.Name = "u_poorPerformanceList";
            this.u_poorPerformanceList.SelectedIndexChanged += new System.EventHandler(this.makeDirty);
            // 
            // u_poorPerformanceLabel
            // 
            resources.ApplyResources(this.u_poorPerformanceLabel, "u_poorPerformanceLabel");
            this.u_poorPerformanceLabel.Name = "u_poorPerformanceLabel";
            // 
            // u_browseScriptDialog
            // 
            resources.ApplyResources(this.u_browseScriptDialog, "u_browseScriptDialog");
            // 
            // MetricConfig
            // 
            this.Controls.Add(this.u_configPanel);
            this.Name = "MetricConfig";
            resources.ApplyResources(this, "$this");
            this.u_configPanel.ResumeLayout(false);
            this.u_alertGroup.ResumeLayout(false);
            this.u_alertGroup.PerformLayout();
            this.u_metricConfigGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_redThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_yellowThreshold)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Shared handler for every editable control's change event; it is a no-op while loading is
        /// in progress.
        /// </summary>
        void makeDirty(Object sender, EventArgs e)
        {
            if (!m_ignoreChanges)
            {
                m_isDirty = true;
            }
        }

        /// <summary>
        /// Also reports changes made in the alert grid, which keeps its own dirty flag.
        /// </summary>
        private Boolean isDirty
        {
            get
            {
                if (u_alertControl.isDirty || m_isDirty)
                {
                    return true;
                }
                return false;
            }
        }

        public void HideVisualThresholdConfigButton()
        {
            u_visualThreshConfig.Visible = false;
        }
       
        /// <summary>
        /// Lets the user adjust thresholds on a graph of one server's data. When the profile has
        /// more than one server, the user chooses one and cancelling ends the handler without
        /// changes; with a single server, that server is used directly.
        /// </summary>
        private void u_visualThreshConfig_Click(object sender, EventArgs e)
        {
            // This is always the case
            CmiDwCmo.PerfmonMetricCmo pmCmo = m_cmos[0] as CmiDwCmo.PerfmonMetricCmo;

            // get a server for the graphing form
            // The graph cmo does not require an actual server. 
            // But one needs to be passed. 
            // If only one server in the parent profile, then we do not need to bother the user.
            CmiDw.CmoTypes.Server.Cmo associatedConfiguredServerCmo;
            if (pmCmo.ParentProfileCmo.Servers.Count > 1)
            {
                SelectServerDialog selectServerDlg = new SelectServerDialog(
                    pmCmo.Extension, pmCmo.ParentProfileCmo.FarmCmo, pmCmo.ParentProfileCmo.Servers);
                if (selectServerDlg.ShowDialog(this) == DialogResult.OK)
                {
                    associatedConfiguredServerCmo = selectServerDlg.SelectedServer;
                }
                else
                {
                    return;
                }
            }
            else
            {
                associatedConfiguredServerCmo = pmCmo.ParentProfileCmo.Servers[0] as CmiDw.CmoTypes.Server.Cmo;
            }

            // let user choose
            if (pmCmo != null)
            {
                // The form receives the values currently in the controls, including edits that
                // have not been saved.
                MetricThresholdGraphForm cpForm = new MetricThresholdGraphForm(
                    m_framework,
                    pmCmo, pmCmo.ParentProfileCmo.Servers, associatedConfiguredServerCmo,
                    u_redThreshold.Value, u_yellowThreshold.Value,
                    u_redTime.Value, u_yelllowTime.Value
                    );

                // Only values that differ are copied back, and each copy marks the control dirty.
                if (cpForm.ShowDialog(this) == DialogResult.OK)
                {
                    if (u_yelllowTime.Value != cpForm.YellowThresholdTime)
                    {
                        u_yelllowTime.Value = cpForm.YellowThresholdTime;
                        m_isDirty = true;
                    }
                    if (u_redTime.Value != cpForm.RedThresholdTime)
                    {
                        u_redTime.Value = cpForm.RedThresholdTime;
                        m_isDirty = true;
                    }

                    if (u_redThreshold.Value != cpForm.RedThreshold)
                    {
                        u_redThreshold.Value = cpForm.RedThreshold;
                        // Recomputes the direction from the dialog's result: for example, red 90
                        // and yellow 70 selects entry 0 (high values are poor), while red 10 and
                        // yellow 30 selects entry 1.
                        u_poorPerformanceList.SelectedIndex = (cpForm.RedThreshold >= cpForm.YellowThreshold) ? 0 : 1;
                        m_isDirty = true;
                    }

                    if (u_yellowThreshold.Value != cpForm.YellowThreshold)
                    {
                        u_yellowThreshold.Value = cpForm.YellowThreshold;
                        u_poorPerformanceList.SelectedIndex = (cpForm.RedThreshold >= cpForm.YellowThreshold) ? 0 : 1;
                        m_isDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false and shows an error when the thresholds are inconsistent; it returns true
        /// when the threshold control is disabled. Identical values with identical durations are
        /// rejected. Otherwise red must lie on the poor side of yellow: with entry 0, red 80 and
        /// yellow 60 passes but red 50 fails.
        /// </summary>
        public Boolean ValidateThresholds()
        {
            // threshold values not used
            if (!u_redThreshold.Enabled)
            {
                return true;
            }
            // Equal values with equal durations would leave no gap between the yellow and red
            // levels.
            if (u_redThreshold.Value == u_yellowThreshold.Value && u_redTime.Value == u_yelllowTime.Value)
            {
                this.ShowErrorDialog(CmiDwLocalisation.LocalisedString.Load("$RedTimeOutOfRange"), string.Empty);
                return false;
            }

            if (u_poorPerformanceList.SelectedIndex == 0)
            {
                // red >= yellow
                if (u_redThreshold.Value < u_yellowThreshold.Value)
                {
                    this.ShowErrorDialog(CmiDwLocalisation.LocalisedString.Load("$RedThresholdOutOfRange"), string.Empty);
                    return false;
                }
            }
            else
            {
                // red <= yellow
                if (u_redThreshold.Value > u_yellowThreshold.Value)
                {
                    this.ShowErrorDialog(CmiDwLocalisation.LocalisedString.Load("$YellowThresholdOutOfRange"), string.Empty);
                    return false;
                }
            }
            return true;
        }

        private void ShowErrorDialog(string message, string details)
        {
            // Requires Framework to have been set, because the message box is shown through
            // m_framework.
            string caption = CmiDwLocalisation.LocalisedString.Load("$ErrorCaption");

            // Use ICmiFramework2.ShowErrorMessageBox instead of MessageBox.Show
            m_framework.ShowErrorMessageBox(message, caption, details);
        }        

		private void u_browseButton_Click(object sender, System.EventArgs e)
		{
            // start where the user last left off.
            if (s_browseScriptPath != String.Empty)
            {
                u_browseScriptDialog.InitialDirectory = s_browseScriptPath;
            }

            // The path is taken only when the user confirms, after u_browseScriptDialog_FileOk has
            // accepted the chosen file.
            if (u_browseScriptDialog.ShowDialog() == DialogResult.OK)
            {
                // Assigning Text already fires TextChanged, which reaches makeDirty.
                u_redScript.Text = u_browseScriptDialog.FileName;

                // mark as dirty
                makeDirty(null, null);
            }            
        }

        private void u_browseScriptDialog_FileOk(object sender, CancelEventArgs e)
        {
            if (!IsFileNameValid(u_browseScriptDialog.FileName))
            {
                // Cancelling FileOk keeps the dialog open so the user can choose another file.
                e.Cancel = true;
            }
        }

        private void u_redScript_Validating(object sender, CancelEventArgs e)
        {
            if (!IsFileNameValid(u_redScript.Text))
            {
                // Cancelling Validating keeps the focus in the script box until the path passes
                // the checks.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Keeps the script box editable only while running the script is selected.
        /// </summary>
        private void u_logRedScript_CheckedCheck(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                u_redScript.ReadOnly = false;
            }
            else
            {
                u_redScript.ReadOnly = true;
            }
        }

        /// <summary>
        /// Accepts a script path unless it contains an invalid path character, starts on a
        /// removable, network or CD-ROM drive, or contains a double backslash, and shows a warning
        /// before rejecting it. An empty string passes every check and is accepted.
        /// </summary>
        private bool IsFileNameValid(string fileName)        
        {
            if (fileName.IndexOfAny(Path.GetInvalidPathChars()) != -1)
            {
                CtxMessageBox.Show(CmiDwLocalisation.LocalisedString.Load("$FileNameInvalidMessage", new object[] { fileName }),
                CmiDwLocalisation.LocalisedString.Load("$FileNameInvalidTitle"), CtxButton.OK, MessageBoxIcon.Warning); 
                return false;
            }

            // Paths need at least three characters so that the root, for example "D:\" from
            // "D:\scripts\run.bat", can be cut off and passed to GetDriveType.
            if (fileName.Length > 2)
            {
                int driveType = GetDriveType(fileName.Substring(0, 3));
                switch (driveType)
                {
                    case DRIVE_REMOTE: // remote (network) drive
                        CtxMessageBox.Show(CmiDwLocalisation.LocalisedString.Load("$NetworkPathNotSupportedMessage"),
                            CmiDwLocalisation.LocalisedString.Load("$NetworkPathNotSuppotredTitle"), CtxButton.OK, MessageBoxIcon.Warning);
                        return false;
                    case DRIVE_CDROM: // cd-rom Drive
                        CtxMessageBox.Show(CmiDwLocalisation.LocalisedString.Load("$CdPathNotSupportedMessage"),
                            CmiDwLocalisation.LocalisedString.Load("$CdPathNotSuppotredTitle"), CtxButton.OK, MessageBoxIcon.Warning);
                        return false;
                    case DRIVE_REMOVABLE: // removable Drive
                        CtxMessageBox.Show(CmiDwLocalisation.LocalisedString.Load("$RemoveablePathNotSupportedMessage"),
                            CmiDwLocalisation.LocalisedString.Load("$RemoveablePathNotSuppotredTitle"), CtxButton.OK, MessageBoxIcon.Warning);
                        return false;
                }
            }
            // Catches UNC paths, whose first three characters are not a drive root and so are not
            // rejected by the drive check above.
            if (fileName.IndexOf(@"\\") != -1)
            {
                CtxMessageBox.Show(CmiDwLocalisation.LocalisedString.Load("$NetworkPathNotSupportedMessage"),
                            CmiDwLocalisation.LocalisedString.Load("$NetworkPathNotSuppotredTitle"), CtxButton.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }
	}
}
