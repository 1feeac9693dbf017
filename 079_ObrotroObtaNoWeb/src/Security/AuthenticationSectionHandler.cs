/*
 * Turns the authentication configuration section into a dictionary whose keys ignore case. The
 * dictionary holds the loginPage and loginUIPage attributes, which are null when absent, an ignore
 * list of URL patterns and a providers collection of AuthProviderType entries. Create calls each
 * parser only when its child node exists. A missing required provider attribute raises
 * ConfigurationErrorsException that refers to the offending node.
 */
namespace Obrotro.ObtaNo.Web.Security {
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Collections.Specialized;
    using System.Xml;
    using System.Web;

    /// <summary>
    /// Authentication section handler.
    /// </summary>
    public class AuthenticationSectionHandler : IConfigurationSectionHandler {
        /// <summary>
        /// Authentication section attributes
        /// </summary>
        private static readonly string[] authSectionAttrs = new string[] { "loginPage", "loginUIPage" };

        /// <summary>
        /// Create and process a section
        /// 
        /// - Create a dictionary of property name and values based on element attributes
        /// - Call an internal function to process the ignore node
        /// - Call an internal function to process the providers node
        /// </summary>
        /// <param name="parent">The parent object</param>
        /// <param name="context">The HTTP context</param>
        /// <param name="section">The section node</param>
        /// <returns>A dictionary of the section values</returns>
        public object Create(object parent, object context, XmlNode section) {
            // Keys ignore case, and the two page attributes are always added, as null when they
            // are absent.
            HybridDictionary values = new HybridDictionary(true);
            foreach (string attrName in authSectionAttrs) {
                values.Add(attrName, GetAttributeValue(section, attrName));
            }
            // SelectSingleNode returns the first matching child, so any further ignore or
            // providers nodes are skipped.
            XmlNode ignoreNode = section.SelectSingleNode("ignore");
            if (ignoreNode != null) {
                object ignoreSection = ParseIgnoreSection(ignoreNode);
                if (ignoreSection != null) {
                    values.Add("ignore", ignoreSection);
                }
            }
            XmlNode providerNode = section.SelectSingleNode("providers");
            if (providerNode != null) {
                object providerTypes = ParseProviderSections(providerNode);
                if (providerTypes != null) {
                    values.Add("providers", providerTypes);
                }
            }
            return values;
        }

        /// <summary>
        /// Retrieve an attribute value from a node handling the case where the attribute
        /// is optional.
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="attrName">The attribute name</param>
        /// <returns>The value of the attribute from the given node.</returns>
        private string GetAttributeValue(XmlNode node, string attrName) {
            return GetAttributeValue(node, attrName, false);
        }

        /// <summary>
        /// Retrieve an attribute value from a node. Also, handles the case where an attribute
        /// is not optional and we which to throw an exception as a result.
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="attrName">The attribute name</param>
        /// <param name="throwException">Boolean to determine whether or not to throw an exception</param>
        /// <returns>The value of the attribute from the given node.</returns>
        private string GetAttributeValue(XmlNode node, string attrName, bool throwException) {
            XmlAttribute attr = node.Attributes[attrName];
            // A present but empty attribute returns an empty string and is not treated as missing.
            string value = (attr != null) ? attr.Value : null;
            if (value == null) {
                if (throwException) {
                    throw new ConfigurationErrorsException("Missing required attribute: " + attrName, node);
                }
            }
            return value;
        }

        /// <summary>
        /// Parse the ignore section.
        /// 
        /// Relative patterns are prefixed with the application path when running
        /// in a web application; otherwise they are kept as they are.
        /// </summary>
        /// <param name="section">The ignore section</param>
        /// <returns>An array list of ignore patterns</returns>
        private object ParseIgnoreSection(XmlNode section) {
            ArrayList ignorePatterns = new ArrayList();

            foreach (XmlNode node in section.ChildNodes) {
                // Comments and whitespace nodes are skipped; only elements supply patterns.
                if (node.NodeType != XmlNodeType.Element) continue;
                string pattern = GetAttributeValue(node, "value");
                // Patterns starting with / are kept as they are. Example: with application path
                // /app, login.aspx becomes /app/login.aspx; with the root path / the trimmed slash
                // gives /login.aspx. Outside a request the pattern is kept as written.
                if (pattern.StartsWith("/")) {
                    ignorePatterns.Add(pattern);
                } else {
                    HttpContext context = HttpContext.Current;
                    if (context != null) {
                        pattern = context.Request.ApplicationPath.TrimEnd('/') + "/" + pattern;
                        ignorePatterns.Add(pattern);
                    } else {
                        ignorePatterns.Add(pattern);
                    }
                }
            }

            return ignorePatterns;
        }

        /// <summary>
        /// Parses the provider sections
        /// </summary>
        /// <param name="section">The provider section node</param>
        /// <returns>An AuthProviderTypeCollection containing the providers</returns>
        private object ParseProviderSections(XmlNode section) {
            AuthProviderTypeCollection providers = new AuthProviderTypeCollection();

            foreach (XmlNode node in section.ChildNodes) {
                if (node.NodeType != XmlNodeType.Element) continue;
                AuthProviderType provider = new AuthProviderType();
                // Every provider attribute except createControl is required.
                provider.Name = GetAttributeValue(node, "name", true);
                provider.DisplayName = GetAttributeValue(node, "displayName", true);
                provider.Description = GetAttributeValue(node, "description", true);
                provider.EntityType = GetAttributeValue(node, "entityType", true);
                provider.CreateWizAscxFile = GetAttributeValue(node, "createControl");
                provider.LoginAscxFile = GetAttributeValue(node, "loginControl", true);
                provider.UserWizAscxFile = GetAttributeValue(node, "userControl", true);
                string isCreatable = GetAttributeValue(node, "isCreatable", true);
                // Convert.ToBoolean accepts only true or false, ignoring case and surrounding
                // whitespace; any other text throws FormatException.
                provider.IsCreatable = System.Convert.ToBoolean(isCreatable);
                // Providers are keyed by their name attribute.
                providers.Add(provider.Name, provider);
            }

            return providers;
        }
    }
}
