namespace Obrotro.ObtaNo.Web.ReportingServices {
    /// <summary>
    /// Determines which delivery extension is used to deliver a report based on a schedule.
    /// </summary>
    public class RPExtensionSettings {

        /// <summary>
        /// Both stay null until set. The array is stored by reference, so later changes to the
        /// caller's array show through here.
        /// </summary>
        private string _extension;
        private RPParameterValue[] _parameterValues;

        /// <summary>
        /// The name of the delivery extension that will be used to deliver the report.
        /// </summary>
        public string Extension {
            get { return _extension; }
            set { _extension = value; }
        }

        /// <summary>
        /// The parameters to be passed to the delivery extension.
        /// </summary>
        public RPParameterValue[] ParameterValues {
            get { return _parameterValues; }
            set { _parameterValues = value; }
        }
    }
}
