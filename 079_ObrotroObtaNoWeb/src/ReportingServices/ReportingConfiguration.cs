/*
 * Builds the reporting settings from a configuration section node. Three required attributes are
 * read, the schedules file name is localized, and each "add" child under "providers" becomes a
 * ReportingProviderConfigurationEntry keyed by its name. Every required value passes through
 * GetRequiredAttribute, so a missing or empty attribute stops construction with a
 * ConfigurationErrorsException tied to the offending node. The object is read-only after
 * construction.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Xml;
using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Web.ReportingServices {

    /// <summary>
    /// Reporting services configuration object definition.
    /// </summary>
    internal class ReportingConfiguration {

        #region Private Fields

        private static readonly string AddElement = "add";
        private static readonly string ConfigurationUrlAttribute = "configUrl";
        private static readonly string DefaultScheduleXmlFileAttribute = "defaultSchedulesXmlFile";
        private static readonly string LoadPathAttribute = "loadPath";
        private static readonly string NameAttribute = "name";
        private static readonly string ProvidersElement = "providers";
        private static readonly string TypeAttribute = "type";
        private static readonly string WebServiceFileAttribute = "webServiceFile";


        private string _configurationUrl;
        private string _defaultSchedulesXmlFile;
        private string _loadPath;
        private Hashtable _providers;

        #endregion

        #region Public Constructor

        /// <summary>Initializes new instance of <see cref="ReportingConfiguration"/>.</summary>
        /// <param name="section">Includes reporting configurations information.</param>
        public ReportingConfiguration(XmlNode section) {

            _configurationUrl = GetRequiredAttribute(section, ConfigurationUrlAttribute);
            _defaultSchedulesXmlFile = GetRequiredAttribute(section, DefaultScheduleXmlFileAttribute);
            // Any culture other than "en" inserts its two-letter code before each ".xml" in the
            // name, so "schedules.xml" with "de" gives "schedules.de.xml"; for "en" the name stays
            // as configured.
            if (DataUtility.TwoLetterCode != "en")
                _defaultSchedulesXmlFile = _defaultSchedulesXmlFile.Replace(".xml", "." + DataUtility.TwoLetterCode + ".xml");
            _loadPath = GetRequiredAttribute(section, LoadPathAttribute);

            // The table is created before the providers lookup, so Providers is an empty table
            // rather than null when the section has no "providers" element.
            _providers = new Hashtable();

            XmlNode node = section.SelectSingleNode(ProvidersElement);
            if (null != node) {

                foreach (XmlNode childNode in node.ChildNodes) {
                    // Other child nodes, including XML comments whose name is "#comment", are
                    // skipped.
                    if (childNode.Name == AddElement) {

                        string name = GetRequiredAttribute(childNode, NameAttribute);
                        string type = GetRequiredAttribute(childNode, TypeAttribute);
                        string webService = GetRequiredAttribute(childNode, WebServiceFileAttribute);
                        // The node's source file and line are passed into the entry, so a bad
                        // provider type is reported at its place in the config.
                        string fileName = ConfigurationErrorsException.GetFilename(childNode);
                        int lineNumber = ConfigurationErrorsException.GetLineNumber(childNode);

                        // A repeated provider name makes Hashtable.Add throw an ArgumentException.
                        _providers.Add(name, new ReportingProviderConfigurationEntry(name, type, webService, fileName, lineNumber));
                    }
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>Gets the URL of the report configuration file.</summary>
        public string ConfigurationUrl {
            get { return _configurationUrl; }
        }

        /// <summary>Gets the file name of the default schedules file.</summary>
        public string DefaultSchedulesXmlFile {
            get { return _defaultSchedulesXmlFile; }
        }

        /// <summary>Gets the destination load path of the reports.</summary>
        public string LoadPath {
            get { return _loadPath; }
        }

        /// <summary>Gets the reporting provider collection.</summary>
        public Hashtable Providers {
            get { return _providers; }
        }

        #endregion

        #region Private Functions

        private string GetRequiredAttribute(XmlNode node, string name) {

            XmlNode attribute = node.Attributes.GetNamedItem(name);

            if (null == attribute) {
                string msg = string.Format("The required attribute '{0}' was not found.", name);
                throw new ConfigurationErrorsException(msg, node);
            }

            // An attribute that is present but has no characters is rejected with its own message,
            // so callers never receive an empty value.
            if (0 == attribute.Value.Length) {
                string msg = string.Format("The required attribute '{0}' cannot be empty.", name);
                throw new ConfigurationErrorsException(msg, node);
            }

            return attribute.Value;
        }

        #endregion
    }
}
