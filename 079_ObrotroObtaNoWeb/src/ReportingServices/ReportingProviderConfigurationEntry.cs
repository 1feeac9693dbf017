using System;
using System.Configuration;

namespace Obrotro.ObtaNo.Web.ReportingServices {
    /// <summary>
    /// Represents reporting provider configuration entry.
    /// </summary>
    internal class ReportingProviderConfigurationEntry {

        #region Private Fields

        private int _configFileLine;
        private string _configFileName;
        private string _name;
        private Type _type;
        private string _typeName;
        private string _webServiceFile;

        #endregion

        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="ReportingProviderConfigurationEntry"/> class.
        /// </summary>
        /// <param name="name">The name of the provider.</param>
        /// <param name="typeName">The type name of the provider.</param>
        /// <param name="webServiceFile">The name of the provider file relative to the virtual directory of the report service.</param>
        /// <param name="configFileName">The file name of the config.</param>
        /// <param name="configFileLine">The line number of the config.</param>
        public ReportingProviderConfigurationEntry(string name, string typeName, string webServiceFile, string configFileName, int configFileLine) {
            _name = name;
            _typeName = typeName;
            _webServiceFile = webServiceFile;
            _configFileName = configFileName;
            _configFileLine = configFileLine;
            // Validation runs inside the constructor, so an unloadable or wrong type fails while
            // the section is read, with the configured file and line.
            ValidateType();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name of the provider.
        /// </summary>
        public string Name {
            get { return _name; }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public Type Type {
            get { return _type; }
        }

        /// <summary>
        /// Type's full type name.
        /// </summary>
        public string TypeName {
            get { return _typeName; }
        }

        /// <summary>
        /// Gets the web service file.
        /// </summary>
        public string WebServiceFile {
            get { return _webServiceFile; }
        }

        #endregion

        #region Private Functions

        private void ValidateType() {
            Type scopedType;
            try {
                // With throwOnError true, an unresolved name throws instead of returning null. A
                // name not qualified with its assembly resolves only against the calling assembly
                // and mscorlib.
                scopedType = Type.GetType(_typeName, true);
            } catch (Exception ex) {
                // The load failure is rewrapped so the error points at the configuration line,
                // keeping the original as inner exception.
                throw new ConfigurationErrorsException(ex.Message, ex, _configFileName, _configFileLine);
            }

            Type baseType = typeof(ReportingProviderBase);
            // The check is against ReportingProviderBase, not the interface, because Initialize is
            // defined on the base class.
            if (!baseType.IsAssignableFrom(scopedType)) {
                string message = String.Format("Type '{0}' doesn't inherit from type '{1}'.", scopedType.FullName, baseType.FullName);
                throw new ConfigurationErrorsException(message, _configFileName, _configFileLine);
            }
            // _type is set only after both checks pass, so Type is never an unvalidated type.
            _type = scopedType;
        }

        #endregion
    }
}
