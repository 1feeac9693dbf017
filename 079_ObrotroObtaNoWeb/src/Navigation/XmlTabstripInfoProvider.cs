using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.Caching;
using Obrotro.ObtaNo.Web.Navigation;
using Obrotro.ObtaNo.Configuration;

namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Provides XML tabstrip definitions from a file configured via the &lt;edgeSettings&gt; section.
	/// </summary>
	public class XmlTabstripInfoProvider
	{
		#region Private fields

		private static readonly string _tabstripCacheKeyFormat = "Tabstrip_{0}";
		private static readonly string _userTabstripCacheKey = "UserTabstrip";
		private static readonly string _xmlFileAppKey = "TabstripXmlFile";

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the cached <see cref="TabstripInfo"/> or a new instance parsed from the configured XML file.
		/// </summary>
		/// <value>The tabstrip.</value>
		public static TabstripInfo Tabstrip
		{
			get
			{
				TabstripInfo tabstrip = null;

				string xmlFile = TabStripXmlFile;

				// The file path is part of the key, so each tabstrip file is cached separately.
				string tabstripCacheKey = String.Format(_tabstripCacheKeyFormat, xmlFile);
				// Only one request at a time can check the cache and parse the file.
				lock (_tabstripCacheKeyFormat)
				{
					tabstrip = (TabstripInfo) CacheUtility.Get(tabstripCacheKey);
					if (tabstrip == null)
					{
						XmlDocument xml;
						string thisNamespace = typeof(XmlTabstripInfoProvider).Namespace;

						Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
						// The schema is an embedded resource named after this class's namespace.
						// Renaming the namespace breaks this lookup.
						using (Stream xsdStream = thisAssembly.GetManifestResourceStream(thisNamespace + ".tabstrip.xsd"))
						{
							using (XmlReader xsdReader = XmlReader.Create(xsdStream))
							{
                                XmlReaderSettings settings = new XmlReaderSettings();
                                settings.ValidationType = ValidationType.Schema;
                                settings.Schemas.Add(null, xsdReader);

								// A file that fails schema validation throws here, and nothing is
								// cached.
								using (XmlReader reader = XmlReader.Create(xmlFile, settings))
								{
									xml = new XmlDocument();
									xml.Load(reader);
								}
							}
						}

						tabstrip = new TabstripInfo();

						// parse tabstrip
						XmlNodeList nodes = xml.SelectNodes("/Tabstrip/Tabs/Tab");
						foreach (XmlNode node in nodes)
						{
							TabInfo tab = GetTabFromXmlNode(node);
							tabstrip.Tabs.Add(tab);

							// cache the tabstrip with a dependency on the XML file
							CacheDependency dependency = new CacheDependency(xmlFile);
							CacheUtility.Set(tabstripCacheKey, tabstrip, dependency);
						}
					}
				}

				return tabstrip;
			}
		}

		/// <summary>
		/// Gets the path to the tabstrip XML file.
		/// </summary>
		/// <value>The tab strip XML file.</value>
		private static string TabStripXmlFile
		{
			get
			{
				// populate the tabstrip XML file app var if empty
				string xmlFile = AppUtility.GetApplicationString(_xmlFileAppKey);

				// The full path is resolved once and stored as an application variable. The first
				// call needs a live HttpContext for MapPath.
				if (string.IsNullOrEmpty(xmlFile))
				{
					IDictionary settings =
						(IDictionary) WebConfigurationManager.GetSection("edgeSettings/tabstrip");
					// The edgeSettings/tabstrip section must define xmlFile, or this line throws.
					string xmlFileVirtual = settings["xmlFile"].ToString();
					xmlFile = HttpContext.Current.Server.MapPath(xmlFileVirtual);
					AppUtility.SetApplicationVar(_xmlFileAppKey, xmlFile);
				}

				return xmlFile;
			}
		}

		/// <summary>
		/// Gets the user's <see cref="TabstripInfo"/> instance based on cached XML.
		/// </summary>
		/// <value>The user tabstrip.</value>
		public static TabstripInfo UserTabstrip
		{
			get
			{
				// The filtered tabstrip is kept only for the current request, because it depends
				// on the current user.
				TabstripInfo tabstrip = (TabstripInfo) HttpContext.Current.Items[_userTabstripCacheKey];
				if (tabstrip == null)
				{
					// clone the application tabstrip since it's user-specific
					tabstrip = (TabstripInfo) Tabstrip.Clone();
					tabstrip.AssertVisibility();
					HttpContext.Current.Items[_userTabstripCacheKey] = tabstrip;
				}

				return tabstrip;
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Determines panelbar item node from XML and adds to the specified collection.
		/// </summary>
		/// <param name="parentNode">The parent node.</param>
		/// <param name="items">The items.</param>
		/// <param name="pages">The pages.</param>
		protected static void AddPanelItemsToCollection(XmlNode parentNode, PanelItemInfoCollection items, PageInfoCollection pages)
		{
			XmlNodeList nodes = parentNode.SelectNodes("Items/PanelItem");
			foreach (XmlNode node in nodes)
			{
				PanelItemInfo item = GetPanelItemFromXmlNode(node, pages);
				items.Add(item);
			}
		}

		/// <summary>
		/// Returns a <see cref="PageInfo"/> from <see cref="XmlNode"/>.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns></returns>
		protected static PageInfo GetPageFromXmlNode(XmlNode node)
		{
			// Url is required. The other attributes are null when absent.
			string url = GetStringAttribute(node, "Url", true);
			string id = GetStringAttribute(node, "ID");
			string enabledConfigName = GetStringAttribute(node, "EnabledConfigName");
			string requiredFeatures = GetStringAttribute(node, "RequiredFeatures");
			string rolePerms = GetStringAttribute(node, "RolePerms");
			string personPerms = GetStringAttribute(node, "PersonPerms");

			PageInfo page = new PageInfo(id, url, enabledConfigName, requiredFeatures, rolePerms, personPerms);
			return page;
		}

		/// <summary>
		/// Returns a <see cref="PanelbarInfo"/> from <see cref="XmlNode"/>.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="pages">The pages.</param>
		/// <returns></returns>
		protected static PanelbarInfo GetPanelbarFromXmlNode(XmlNode node, PageInfoCollection pages)
		{
			PanelbarType type = PanelbarType.Custom;
			string typeAttribute = GetStringAttribute(node, "Type");
			if (typeAttribute != null)
			{
				// The parse is case-sensitive, and an unknown type name throws.
				type = (PanelbarType) Enum.Parse(typeof (PanelbarType), typeAttribute);
			}

			PanelbarInfo panelbar = new PanelbarInfo(type);
			if (type == PanelbarType.Custom)
			{
				// Items written under a non-Custom panelbar are ignored.
				AddPanelItemsToCollection(node, panelbar.Items, pages);
			}

			return panelbar;
		}

		/// <summary>
		/// Returns a <see cref="PanelItemInfo"/> from <see cref="XmlNode"/>.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="pages">The pages.</param>
		/// <returns></returns>
		protected static PanelItemInfo GetPanelItemFromXmlNode(XmlNode node, PageInfoCollection pages)
		{
			string text = GetStringAttribute(node, "Text", true);
			string desc = GetStringAttribute(node, "Desc");
			string img = GetStringAttribute(node, "Img");
			// Expanded defaults to true when the attribute is absent.
			bool expanded = GetBooleanAttribute(node, "Expanded", true);
			string navigatePageId = GetStringAttribute(node, "NavigatePageID");
			NameValueCollection resourceKeys = null;

			// handle resource attribute
			HandleResourceAttribute("Text", ref text, ref resourceKeys);

			// handle resource attribute
			HandleResourceAttribute("Desc", ref desc, ref resourceKeys);

			PageInfo page = null;
			if (!String.IsNullOrEmpty(navigatePageId))
			{
				// Looked up only among the pages of the same tab. The found PageInfo object is
				// shared with the tab, not copied.
				page = pages.FindByID(navigatePageId);
				if (page == null)
				{
					// An ID that is not among the tab's pages stops the whole tabstrip from
					// loading.
					throw new Exception(string.Format("Invalid page id: {0}", navigatePageId));
				}
			}

			PanelItemInfo panelItem = new PanelItemInfo(text, desc, img, page, expanded, resourceKeys);

			// parse child items
			AddPanelItemsToCollection(node, panelItem.Items, pages);

			// parse sub pages
			XmlNodeList subPages = node.SelectNodes("SubPages/Page");
			foreach (XmlNode subPage in subPages)
			{
				// Sub pages are defined inline under the item and are not looked up by ID.
				page = GetPageFromXmlNode(subPage);
				panelItem.SubPages.Add(page);
			}

			return panelItem;
		}

		/// <summary>
		/// Returns an <see cref="XmlAttribute"/> from the specified node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <returns></returns>
		protected static XmlAttribute GetAttribute(XmlNode node, string attributeName)
		{
			return GetAttribute(node, attributeName, false);
		}

		/// <summary>
		/// Returns an <see cref="XmlAttribute"/> from the specified node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <param name="required">if set to <c>true</c> [required].</param>
		/// <returns></returns>
		protected static XmlAttribute GetAttribute(XmlNode node, string attributeName, bool required)
		{
			XmlAttribute attr = node.Attributes[attributeName];
			if (attr == null)
			{
				if (required)
				{
					throw new Exception(String.Format("Missing required attribute: {0}", attributeName));
				}
			}

			return attr;
		}

		/// <summary>
		/// Returns a boolean attribute from the specified node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <returns></returns>
		protected static bool GetBooleanAttribute(XmlNode node, string attributeName)
		{
			XmlAttribute attr = GetAttribute(node, attributeName, true);
			// Convert.ToBoolean accepts only "true" or "false" in any case. A value such as "1"
			// throws.
			return Convert.ToBoolean(attr.Value);
		}

		/// <summary>
		/// Returns a boolean attribute from the specified node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
		protected static bool GetBooleanAttribute(XmlNode node, string attributeName, bool defaultValue)
		{
			XmlAttribute attr = GetAttribute(node, attributeName, false);
			if (attr == null)
			{
				return defaultValue;
			}

			return Convert.ToBoolean(attr.Value);
		}

		/// <summary>
		/// Returns a string attribute from the specified node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <returns></returns>
		protected static string GetStringAttribute(XmlNode node, string attributeName)
		{
			return GetStringAttribute(node, attributeName, false);
		}

		/// <summary>
		/// Returns a string attribute from the specified node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <param name="required">if set to <c>true</c> [required].</param>
		/// <returns></returns>
		protected static string GetStringAttribute(XmlNode node, string attributeName, bool required)
		{
			XmlAttribute attr = GetAttribute(node, attributeName, required);
			if (attr == null)
			{
				return null;
			}

			return attr.Value;
		}

		/// <summary>
		/// Returns a <see cref="TabInfo"/> from <see cref="XmlNode"/>.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns></returns>
		protected static TabInfo GetTabFromXmlNode(XmlNode node)
		{
			string name = GetStringAttribute(node, "Name", true);
			string text = GetStringAttribute(node, "Text", true);
			string preferenceName = GetStringAttribute(node, "PreferenceName");
			NameValueCollection resourceKeys = null;

			// handle resource attribute
			HandleResourceAttribute("Text", ref text, ref resourceKeys);

			TabInfo tab = new TabInfo(name, text, preferenceName, resourceKeys);

			// parse pages
			XmlNodeList pageNodes = node.SelectNodes("Pages/Page");
			// Pages must be parsed before panelbars, because panel items look up NavigatePageID in
			// tab.Pages.
			foreach (XmlNode pageNode in pageNodes)
			{
				PageInfo page = GetPageFromXmlNode(pageNode);
				tab.Pages.Add(page);
			}

			// parse panelbars
			XmlNodeList panelbarNodes = node.SelectNodes("Panelbars/Panelbar");
			foreach (XmlNode panelbarNode in panelbarNodes)
			{
				PanelbarInfo panelbar = GetPanelbarFromXmlNode(panelbarNode, tab.Pages);
				tab.Panelbars.Add(panelbar);
			}

			return tab;
		}

		/// <summary>
		/// Parses and removes the $resources directive and updates the specified resourceKeys collection.
		/// </summary>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <param name="attributeValue">The attribute value.</param>
		/// <param name="resourceKeys">The resource keys.</param>
		protected static void HandleResourceAttribute(string attributeName, ref string attributeValue, ref NameValueCollection resourceKeys)
		{
			const string resourcePrefix = "$resources:";
			if (!String.IsNullOrEmpty(attributeValue))
			{
				// does the attribute value contain a resource key directive?
				string trimmedValue = attributeValue.TrimStart(' ');
				if (trimmedValue != null && trimmedValue.Length >= resourcePrefix.Length && 
					trimmedValue.ToLowerInvariant().StartsWith(resourcePrefix, StringComparison.Ordinal))
				{
					string resource = trimmedValue.Substring(resourcePrefix.Length);
					if (resource.Length == 0)
					{
						throw new Exception("Resource key cannot be empty");
					}

					int keyIdx = resource.IndexOf(',');
					if (-1 == keyIdx)
					{
						throw new Exception(String.Format("Invalid resource key: {0}", resource));
					}

					// class key & resource key
					string classKey = resource.Substring(0, keyIdx);
					// Splits on the first comma only. The class key can be empty.
					string resourceKey = resource.Substring(keyIdx + 1);

					// look for fallback value
					keyIdx = resourceKey.IndexOf(',');
					// Only the first comma after the key separates the fallback, so "Nav,Home,a,b"
					// gives the fallback "a,b".
					if (-1 != keyIdx)
					{
						attributeValue = resourceKey.Substring(keyIdx + 1);
						resourceKey = resourceKey.Substring(0, keyIdx);
					}
					else
					{
						// With no fallback the raw value becomes null, so the getter returns an
						// empty string if the resource lookup yields nothing.
						attributeValue = null;
					}

					// add to resource keys collection
					if (resourceKeys == null)
					{
						resourceKeys = new NameValueCollection();
					}

					// The order matters: GetExplicitLocalizationString reads the class key first
					// and the resource key second.
					resourceKeys.Add(attributeName, classKey);
					resourceKeys.Add(attributeName, resourceKey);
				}
			}
		}

		#endregion
	}
}
