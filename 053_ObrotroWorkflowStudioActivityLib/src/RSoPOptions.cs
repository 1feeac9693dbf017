/*
 * Property grid support for report options. RSoPPlanningOptions holds the planning switches as a
 * serializable object whose DefaultValue attributes tell the grid which settings still have their
 * defaults. RSoPLoggingOptionsConverter turns the two include flags of the logging options into a
 * comma-separated summary for display, and builds a new options object from edited text by
 * substring search.
 */
using System;
using System.ComponentModel;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// The planning report's options, shown expandable in the property grid like RSoPLoggingOptions.
    /// Computer and user settings start included; the loopback and slow link assumptions start off.
    /// </summary>
    [Description("Expand to see more report options")]
    [TypeConverter(typeof(RSoPPlanningOptionsConverter))]
    [Serializable()]
    public class RSoPPlanningOptions
    {
        /// <summary>
        /// These fields start true to agree with the DefaultValue(true) attributes below, so a new
        /// object shows both include settings at their defaults.
        /// </summary>
        private bool computerSettings = true;
        private bool userSettings = true;

        /// <summary>
        /// The three assumption properties are auto-properties that start false, which matches
        /// their DefaultValue(false).
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Assume Loopback Merge")]
        [Description("Select 'True' to simulate loopback processing in merge mode.")]
        public bool AssumeLoopbackMerge { get; set; }

        [DefaultValue(false)]
        [DisplayName("Assume Loopback Replace")]
        [Description("Select 'True' to simulate loopback processing in replace mode.")]
        public bool AssumeLoopbackReplace { get; set; }

        [DefaultValue(false)]
        [DisplayName("Assume Slow Link")]
        [Description("Select 'True' to simulate a slow network connection.")]
        public bool AssumeSlowLink { get; set; }

        [DefaultValue(true)]
        [DisplayName("Computer Settings")]
        [Description("Select 'True' to include computer settings in the report.")]
        public bool ComputerSettings
        {
            get { return this.computerSettings; }
            set { this.computerSettings = value; }
        }

        [DefaultValue(true)]
        [DisplayName("User Settings")]
        [Description("Select 'True' to include user settings in the report.")]
        public bool UserSettings
        {
            get { return this.userSettings; }
            set { this.userSettings = value; }
        }
    }

    /// <summary>
    /// Shows the logging options as the names of the settings included ("Computer Settings, User
    /// Settings") and reads such text back, as RSoPPlanningOptionsConverter does for planning.
    /// </summary>
    class RSoPLoggingOptionsConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only conversion to RSoPLoggingOptions is added here. ConvertTo below handles just
            // the string target and passes every other target to the base class.
            if (destinationType == typeof(RSoPLoggingOptions))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value is RSoPLoggingOptions))
            {
                RSoPLoggingOptions rsop = (RSoPLoggingOptions)value;
                string tempValues = "";

                // Each included setting appends its name plus ", ", and the trailing separator is
                // removed afterwards.
                if (rsop.ComputerSettings)
                {
                    tempValues += "Computer Settings, ";
                }

                if (rsop.UserSettings)
                {
                    tempValues += "User Settings, ";
                }

                if (tempValues.Length > 0)
                {
                    // Both flags give "Computer Settings, User Settings", only the user flag gives
                    // "User Settings", and neither flag gives an empty string, which skips this
                    // trim.
                    tempValues = tempValues.Substring(0, tempValues.Length - 2);
                }

                return tempValues;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                string rsop = (string)value;
                // A new options object is built from the text each time, and the value being
                // edited is not changed.
                RSoPLoggingOptions loggingOptions = new RSoPLoggingOptions();

                // Contains is ordinal and case-sensitive, so "computer settings" typed in lower
                // case turns the setting off. Order and separators do not matter, and an empty
                // string turns both settings off.
                loggingOptions.ComputerSettings = rsop.Contains("Computer Settings");
                loggingOptions.UserSettings = rsop.Contains("User Settings");

                return loggingOptions;
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
