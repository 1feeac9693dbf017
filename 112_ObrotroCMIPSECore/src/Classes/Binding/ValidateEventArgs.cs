using System;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Core.Classes.Binding
{
    /// <summary>
    /// Event arg class used by the custom binding.
    /// </summary>
    public class ValidateEventArgs : ConvertEventArgs
    {
        private object m_dataSource;
        private string m_dataPropertyName;
        /// <summary>
        /// New arguments start valid, with an empty message.
        /// </summary>
        private bool m_isValid = true;
        private string m_errorMessage = String.Empty;

        /// <summary>
        /// This derives from ConvertEventArgs, so a handler can validate the value and also replace
        /// it with one of DesiredType.
        /// </summary>
        public ValidateEventArgs(object dataSource, string dataPropertyName, object value, Type desiredType)
            : base(value, desiredType)
        {
            m_dataSource = dataSource;
            m_dataPropertyName = dataPropertyName;
        }

        public object DataSource
        {
            get { return m_dataSource; }
        }

        public string DataPropertyName
        {
            get { return m_dataPropertyName; }
        }

        /// <summary>
        /// Set this when validating the value.  
        /// set to false its invalid
        /// </summary>
        public bool IsValid
        {
            get { return m_isValid; }
            set { m_isValid = value; }
        }

        /// <summary>
        /// Set this to specify an error message that will be displayed when
        /// the validation fails.
        /// </summary>
        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set
            {
                m_errorMessage = value;
                // A non-empty message forces IsValid to false. Clearing the message later does not
                // restore IsValid.
                if (IsValid && !string.IsNullOrEmpty(m_errorMessage))
                {
                    IsValid = false;
                }
            }
        }
    }
}
