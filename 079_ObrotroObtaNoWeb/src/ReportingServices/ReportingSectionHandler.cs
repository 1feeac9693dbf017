using System.Configuration;
using System.Xml;

namespace Obrotro.ObtaNo.Web.ReportingServices {
    /// <summary>
    /// Handles Reports configuration sections.
    /// </summary>
    public sealed class ReportingSectionHandler : IConfigurationSectionHandler {
        #region IConfigurationSectionHandler Members

        /// <summary>Creates a configuration section handler.</summary>
        /// <param name="parent">The configuration settings in a corresponding parent configuration section.</param>
        /// <param name="context">The configuration context when <see cref="IConfigurationSectionHandler.Create"/> is called.</param>
        /// <param name="section">The XML for the configuration section.</param>
        public object Create(object parent, object context, XmlNode section) {
            // parent and context are ignored: each section is parsed on its own, with no merging
            // of inherited settings. Configuration errors propagate to the caller.
            return new ReportingConfiguration(section);
        }

        #endregion
    }
}
