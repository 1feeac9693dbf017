using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication;
using System;
using System.Collections;
using System.Xml;

namespace Obrotro.WI.ConfigLibraryImpl.Parsing
{
    /// <summary>
    /// This class is used to save the content of the In-memory document to either the configuration file or  
    /// to create a stream of configuration to be sent down to the client. 
    /// </summary>
    public class PNAgentClientConfigurationGenerator
    {
        /// <summary>
        /// Prevent instantiation.
        /// </summary>
        private PNAgentClientConfigurationGenerator()
        {
        }

        /// <summary>
        /// Get the string representation of the configuration.
        /// </summary>
        /// <param name="config">configuration to save.</param>
        /// <returns>string representing config.</returns>
        public static string GetPNAClientConfiguration(PNAClientConfiguration config)
        {
            PNAClientConfigurationDocument settings = config.Settings;
            // A missing root element is created, so a settings document without one still gets a
            // root to save under.
            XmlNode rootNode = settings.GetSingleNode(PNAClientKeys.ROOT_NAME);
            if (rootNode == null)
            {
                rootNode = settings.Append(PNAClientKeys.ROOT_NAME);
            }
            // An existing xmlns:xsi attribute is reused so the root never carries it twice. Its
            // value is reset on every call.
            XmlAttribute xmlNSAttribute = settings.GetAttribute(rootNode, "xmlns:xsi");
            if (xmlNSAttribute == null)
            {
                xmlNSAttribute = settings.AppendAttribute(rootNode, "xmlns:xsi");
            }
            settings.SetAttributeValue(xmlNSAttribute, "http://www.w3.org/2000/10/XMLSchema-instance");

            // Versions are checked newest first, because a 4.6 or later version also passes the
            // 4.5 test. Each branch reorders the root children with the key list for its own
            // version.
            if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI46))
            {
                SavePNAClientConfiguration46(rootNode, settings, config);
                settings.ReorderChildren(rootNode, PNAClientKeys.ROOT_NAMES_46);
            }
            else if (config.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                SavePNAClientConfiguration45(rootNode, settings, config);
                settings.ReorderChildren(rootNode, PNAClientKeys.ROOT_NAMES_45);
            }
            else if (config.Version.MajorMinor.LessThanOrEqual(MajorMinorVersion.WI40))
            {
                SavePNAClientConfiguration40(rootNode, settings, config);
                settings.ReorderChildren(rootNode, PNAClientKeys.ROOT_NAMES_40);
            }

            // Config is read only after every save and reorder above has run.
            return settings.Config;
        }

        /// <summary>
        /// Save the config to the xml root object.
        /// </summary>
        /// <param name="rootNode">root node of the xml object.</param>
        /// <param name="settings">document where the config was loaded from.</param>
        /// <param name="config">configuration to save.</param>
        private static void SavePNAClientConfiguration40(XmlNode rootNode, PNAClientConfigurationDocument settings, PNAClientConfiguration config)
        {
            SaveLogonSettings(rootNode, config.LogonConfig, settings);
            SaveUISettings(rootNode, config.UIConfig, settings);
            SaveShortcutDisplaySettings(rootNode, config.ShortcutDisplayConfig, settings);
            SaveDISettings(rootNode, config.DIConfig, settings);
            // The version is passed down because the special folder redirection element inside the
            // session depends on it.
            SaveSessionSettings(config.Version, rootNode, config.SessionConfig, settings);
            SaveConfigSourceSettings(rootNode, config.ConfigSource, settings);
            SaveRequestSettings(rootNode, config.RequestConfig, settings);
            SaveReconnectSettings(rootNode, config.ReconnectConfig, settings);
            SaveShortcutRemovalSettings(rootNode, config.ShortcutRemovalConfig, settings);
        }

        /// <summary>
        /// Save the config to the xml root object.
        /// </summary>
        /// <param name="rootNode">root node of the xml object.</param>
        /// <param name="settings">document where the config was loaded from.</param>
        /// <param name="config">configuration to save.</param>
        private static void SavePNAClientConfiguration45(XmlNode rootNode, PNAClientConfigurationDocument settings, PNAClientConfiguration config)
        {
            // Each level writes everything the older level writes and then adds its own elements.
            // The 4.6 output therefore contains all of 4.5, and 4.5 contains all of 4.0.
            SavePNAClientConfiguration40(rootNode, settings, config);
            SaveFailover(rootNode, config.FailoverConfig, settings);
            SaveAppAccess(rootNode, settings);
        }

        /// <summary>
        /// Save the config to the xml root object.
        /// </summary>
        /// <param name="rootNode">root node of the xml object.</param>
        /// <param name="settings">document where the config was loaded from.</param>
        /// <param name="config">configuration to save.</param>
        private static void SavePNAClientConfiguration46(XmlNode rootNode, PNAClientConfigurationDocument settings, PNAClientConfiguration config)
        {
            // This must run before the change password request is saved below, because that step
            // looks up the request node written here.
            SavePNAClientConfiguration45(rootNode, settings, config);
            SaveChangePasswordSettings(rootNode, config.ChangePassword, settings);
            // The request node already exists here because the 4.0 step wrote the enumeration,
            // resource and reconnect requests under it. The change password location is added
            // beneath the same node.
            SaveChangePasswordRequestSettings(settings.GetChildNode(rootNode, PNAClientKeys.REQUEST_NAME), config.RequestConfig.ChangePassword, settings);
        }

        /// <summary>
        /// Save the logon config to the xml object.
        /// </summary>
        /// <param name="root">parent of logon node.</param>
        /// <param name="config">logon config to save.</param>
        /// <param name="settings">document config was loaded from.</param>
        private static void SaveLogonSettings(XmlNode root, Obrotro.WI.Configuration.PNAClient.Authentication.ILogon config, PNAClientConfigurationDocument settings)
        {
            XmlNode logonNode = settings.GetChildNode(root, PNAClientKeys.LOGON_NAME);
            
            // For logon, modifiable defaults to true, so a modifiable logon leaves no attribute.
            SetBoolAttribute(logonNode, "modifiable", config.Modifiable, true, settings);
            // forcedefault is derived here rather than configured. A non-modifiable logon gets
            // modifiable="false" and forcedefault="true"; a modifiable one gets neither attribute.
            SetBoolAttribute(logonNode, "forcedefault", !config.Modifiable, false, settings);

            settings.SetValue(settings.GetChildNode(logonNode, PNAClientKeys.SUPPORT_NDS_NAME), GetBoolString(config.Prompt.SupportNDS));

            settings.SetValue(settings.GetChildNode(logonNode, PNAClientKeys.SAVE_PASSWORD_NAME), GetBoolString(config.Prompt.EnableSavePassword));

            settings.SetValue(settings.GetChildNode(logonNode, PNAClientKeys.ENABLE_KERBEROS_NAME), GetBoolString(config.SingleSignOn.EnforceKerberos));

            ISmartcardPromptLogon smartCardPromptLogon = config.SmartcardPrompt;
            settings.SetValue(settings.GetChildNode(logonNode, PNAClientKeys.CAPTURE_SC_PIN_NAME), GetBoolString(smartCardPromptLogon.CaptureSmartcardPin));

            XmlNode autoLogonNode = settings.GetChildNode(logonNode, PNAClientKeys.SC_PROMPT_AUTOLOGON_NAME);
            settings.SetValue(autoLogonNode, GetBoolString(smartCardPromptLogon.EnableAutoLogon));

            // set or remove onremove attribute
            SetSmartcardRemovalAttribute(autoLogonNode, smartCardPromptLogon.OnRemove, settings);

            XmlNode ndsNode = settings.GetChildNode(logonNode, PNAClientKeys.NDS_SETTINGS_NAME);
            XmlNode treeNode = settings.GetChildNode(ndsNode, PNAClientKeys.NDS_TREE_NAME);
            string tree = config.Prompt.NDSDefaultTree;
            // A null default tree is written as an empty string.
            settings.SetValue(treeNode, tree == null ? "" :  tree);

            // create enabled logon methods
            SetEnabledLogonMethods(logonNode, config, settings);

            // This runs last so that the logon method elements prepended just above are covered by
            // the reorder too.
            settings.ReorderChildren(logonNode, PNAClientKeys.LOGON_NAMES);
        }

        /// <summary>
        /// Set the enabled logon methods based on the settings in the logon collection.
        /// </summary>
        /// <param name="logonNode">logon node.</param>
        /// <param name="config">logon settings.</param>
        /// <param name="settings">configuration document.</param>
        private static void SetEnabledLogonMethods(XmlNode logonNode, Obrotro.WI.Configuration.PNAClient.Authentication.ILogon config, PNAClientConfigurationDocument settings)
        {
            // This holds the enabled methods that are not the default, in the order they were
            // examined.
            ArrayList enabled = new ArrayList();
            string defaultMethod = null;

            // Methods are examined in a fixed order: anonymous, prompt, the single sign-on name,
            // smartcard_prompt, smartcard_sson. If more than one enabled method is marked default,
            // each overwrites the one before it. Only the last one examined is written, and the
            // earlier ones appear neither as default nor in the enabled list.
            ExamineLogonMethod(config.Anonymous, "anonymous", enabled, ref defaultMethod);
            string sson;
            // The cast needs the concrete SingleSignOnLogon type, and any other implementation
            // makes it throw InvalidCastException. Only username-and-password credentials use the
            // name nt_sson; every other credential type uses sson.
            switch (((SingleSignOnLogon)(object)config.SingleSignOn).CredentialType)
            {
                    case SSOnCredentialType.UsernameAndPassword :
                        sson = "nt_sson";
                        break;
                    default :
                        sson = "sson";
                        break;
            }
            ExamineLogonMethod(config.Prompt, "prompt", enabled, ref defaultMethod);
            ExamineLogonMethod(config.SingleSignOn, sson, enabled, ref defaultMethod);
            ExamineLogonMethod(config.SmartcardPrompt, "smartcard_prompt", enabled, ref defaultMethod);
            ExamineLogonMethod(config.SmartcardSingleSignOn, "smartcard_sson", enabled, ref defaultMethod);

            if (defaultMethod == null)
            {
                // This is thrown before the old logon method elements are removed, so on failure
                // the document still holds the methods written by the previous save.
                throw new ConfigurationException("There must be a default logon method");
            }

            // remove old nodes
            settings.RemoveNodes(PNAClientKeys.LOGON_METHOD_ELEMENT);

            foreach (string method in enabled)
            {
                // Each Prepend places its method ahead of those already added. The enabled methods
                // therefore end up in reverse of the order they were examined, and the default,
                // prepended last, always comes first. Example: prompt and smartcard_prompt enabled
                // with sson as default gives sson, smartcard_prompt, prompt.
                settings.Prepend(logonNode, PNAClientKeys.LOGON_METHOD_NAME, method);
            }
            settings.Prepend(logonNode, PNAClientKeys.LOGON_METHOD_NAME, defaultMethod);
        }

        /// <summary>
        /// Examines a logon method and adds it to either enabled method list or makes it the default method.
        /// </summary>
        /// <param name="method">logon method.</param>
        /// <param name="methodName">method name.</param>
        /// <param name="enabled">enabled list.</param>
        /// <param name="defaultMethod">default method.</param>
        private static void ExamineLogonMethod(Obrotro.WI.Configuration.PNAClient.Authentication.ILogonMethod method, string methodName, ArrayList enabled, ref string defaultMethod)
        {
            if (method.Enabled)
            {
                if (method.DefaultMethod)
                {
                    defaultMethod = methodName;
                }
                else
                {
                    enabled.Add(methodName);
                }
            }
        }

        /// <summary>
        /// Save the change password settings.
        /// </summary>
        /// <param name="root">parent root node.</param>
        /// <param name="config">logon change password settings.</param>
        /// <param name="settings">settings document.</param>
        private static void SaveChangePasswordSettings(XmlNode root, Obrotro.WI.Configuration.PNAClient.Authentication.IChangePassword config, PNAClientConfigurationDocument settings)
        {
            // Get ChangePassword Node
            XmlNode changePasswordNode = settings.GetChildNode(root, PNAClientKeys.CHANGE_PASSWORD_NAME);
            XmlNode allowChangePasswordNode = settings.GetChildNode(changePasswordNode, PNAClientKeys.ALLOW_CHANGE_PASSWORD_NAME);
            XmlNode changePasswordMethodNode = settings.GetChildNode(changePasswordNode, PNAClientKeys.CHANGE_PASSWORD_METHOD_NAME);

            string allowChangePassword = "Never";

            // Only Expired maps to Expired-Only; every other value is written as Never.
            if (config.AllowChangePassword == Obrotro.WI.Configuration.Authentication.AllowChangePassword.Expired)
            {
                allowChangePassword = "Expired-Only";
            }

            settings.SetValue(allowChangePasswordNode, allowChangePassword);

            string changePasswordMethod = "Direct-Only";

            // Proxy and Direct_With_Fallback have their own strings, and every other value is
            // written as Direct-Only.
            if (config.ChangePasswordMethod == Obrotro.WI.Configuration.PNAClient.Authentication.ChangePasswordMethod.Proxy)
            {
                changePasswordMethod = "Proxy";
            }
            else if (config.ChangePasswordMethod == Obrotro.WI.Configuration.PNAClient.Authentication.ChangePasswordMethod.Direct_With_Fallback)
            {
                changePasswordMethod = "Direct-With-Fallback";
            }

            settings.SetValue(changePasswordMethodNode, changePasswordMethod);
        }

        /// <summary>
        /// Save the user interface config to the settings object.
        /// </summary>
        /// <param name="root">parent node of the UI node.</param>
        /// <param name="config">UI config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveUISettings(XmlNode root, IUserInterface config, PNAClientConfigurationDocument settings)
        {
            XmlNode uiNode = settings.GetChildNode(root, PNAClientKeys.UI_NAME);

            settings.SetValue(
                settings.GetChildNode(uiNode, PNAClientKeys.SERVER_SETTINGS_NAME),
                GetBoolString(config.ServerSettings));
            settings.SetValue(
                settings.GetChildNode(uiNode, PNAClientKeys.SHORTCUT_DISPLAY_SETTINGS_NAME),
                GetBoolString(config.ShortcutDisplaySettings));
            settings.SetValue(
                settings.GetChildNode(uiNode, PNAClientKeys.REFRESH_SETTINGS_NAME),
                GetBoolString(config.RefreshSettings));
            settings.SetValue(
                settings.GetChildNode(uiNode, PNAClientKeys.RECONNECT_SETTINGS_NAME),
                GetBoolString(config.ReconnectSettings));

            settings.ReorderChildren(uiNode, PNAClientKeys.UI_NAMES);
        }

        /// <summary>
        /// Save the special folder redirection config to the settings object.
        /// </summary>
        /// <param name="version">the WI version</param>
        /// <param name="root">parent node of the special folder redirection node.</param>
        /// <param name="config">special folder redirection config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveSpecialFolderRedirectionSettings(IVersion version, XmlNode root, ISpecialFolderRedirection config, PNAClientConfigurationDocument settings)
        {
            // Only 5.0 and later versions get this element. For earlier versions any element
            // already in the document is left untouched.
            if (version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
            {
                XmlNode specialFolderRedirectionNode = settings.GetChildNode(root, PNAClientKeys.SPECIAL_FOLDER_REDIRECTION_NAME);

                settings.SetAttributeValue(specialFolderRedirectionNode, "modifiable", GetBoolString(config.Customizable));
                settings.SetValue(settings.GetChildNode(specialFolderRedirectionNode, PNAClientKeys.ENABLED_NAME), GetBoolString(config.Enabled));
            }
        }

        /// <summary>
        /// Save the shortcut display configuration.
        /// </summary>
        /// <param name="root">root of the tree.</param>
        /// <param name="config">configuration source.</param>
        /// <param name="settings">settings generator.</param>
        private static void SaveShortcutDisplaySettings(XmlNode root, IShortcutDisplay config, PNAClientConfigurationDocument settings)
        {
            XmlNode displayNode = settings.GetChildNode(root, PNAClientKeys.FOLDER_DISPLAY_NAME);

            SaveDesktopSettings(displayNode, config.DesktopConfig, settings);
            SaveStartMenuSettings(displayNode, config.MenuConfig, settings);
            SaveSysTraySettings(displayNode, config.SysTrayConfig, settings);

            // This runs after all three sections are saved, so every element they added ends up in
            // the key list order.
            settings.ReorderChildren(displayNode, PNAClientKeys.FOLDER_DISPLAY_NAMES);
        }

        /// <summary>
        /// Save the desktop config.
        /// </summary>
        /// <param name="displayNode">display node in the tree.</param>
        /// <param name="config">desktop configuration.</param>
        /// <param name="settings">settings to save to.</param>
        private static void SaveDesktopSettings(XmlNode displayNode, IDesktop config, PNAClientConfigurationDocument settings)
        {
            XmlNode desktopNode = settings.GetChildNode(displayNode, PNAClientKeys.DESKTOP_DISPLAY_NAME);

            XmlNode enabledNode = settings.GetChildNode(desktopNode, PNAClientKeys.ENABLED_NAME);
            settings.SetValue(enabledNode, GetBoolString(config.Enabled.Value));
            SetBoolAttribute(enabledNode, "modifiable", config.Enabled.Modifiable, true, settings);
            SetBoolAttribute(enabledNode, "forcedefault", config.Enabled.ForceDefault, false, settings);

            XmlNode iconNode = settings.GetChildNode(desktopNode, PNAClientKeys.ICON_NAME);
            XmlNode nameNode = settings.GetChildNode(iconNode, PNAClientKeys.NAME_NAME);
            string name = config.FolderName.Value;
            // A null folder name is written as an empty string.
            settings.SetValue(nameNode, name == null ? "" : name);
            SetBoolAttribute(nameNode, "modifiable", config.FolderName.Modifiable, true, settings);
            SetBoolAttribute(nameNode, "forcedefault", config.FolderName.ForceDefault, false, settings);

            XmlNode locationNode = settings.GetChildNode(iconNode, PNAClientKeys.LOCATION_NAME);
            string location = config.FolderIconLocation.FullUrl;
            // A null icon location is written as an empty string.
            settings.SetValue(locationNode, location == null ? "" : location);
            SetBoolAttribute(locationNode, "modifiable", config.FolderIconLocation.Modifiable, true, settings);
            SetBoolAttribute(locationNode, "forcedefault", config.FolderIconLocation.ForceDefault, false, settings);
            SetBoolAttribute(locationNode, "RedirectNow", config.FolderIconLocation.RedirectNow, false, settings);
            SetBoolAttribute(locationNode, "replaceServerLocation", config.FolderIconLocation.IsRelative, false, settings);

            // The icon child is reordered separately from the desktop element, using its own key
            // list.
            settings.ReorderChildren(desktopNode, PNAClientKeys.DESKTOP_DISPLAY_NAMES);
            settings.ReorderChildren(iconNode, PNAClientKeys.ICON_NAMES);
        }

        /// <summary>
        /// Save the start menu config.
        /// </summary>
        /// <param name="displayNode">display node in the tree.</param>
        /// <param name="config">start menu configuration.</param>
        /// <param name="settings">settings to save to.</param>
        private static void SaveStartMenuSettings(XmlNode displayNode, IStartMenu config, PNAClientConfigurationDocument settings)
        {
            XmlNode menuNode = settings.GetChildNode(displayNode, PNAClientKeys.MENU_DISPLAY_NAME);

            // Enabled
            XmlNode enabledNode = settings.GetChildNode(menuNode, PNAClientKeys.ENABLED_NAME);
            settings.SetValue(enabledNode, GetBoolString(config.Enabled.Value));
            SetBoolAttribute(enabledNode, "modifiable", config.Enabled.Modifiable, true, settings);
            SetBoolAttribute(enabledNode, "forcedefault", config.Enabled.ForceDefault, false, settings);

            // FolderName
            XmlNode folderNode = settings.GetChildNode(menuNode, PNAClientKeys.ROOT_FOLDER_NAME);
            // This is fetched before any change so that an existing root attribute is reused
            // instead of duplicated.
            XmlAttribute rootAttribute = settings.GetAttribute(folderNode, "root");
            string name = config.FolderName.Value;
            bool inProgramsMenu = config.InProgramsMenu;

            // A null folder name is written as an empty string, and the root attribute below is
            // set either way.
            settings.SetValue(folderNode, name == null ? "" : name);

            SetBoolAttribute(folderNode, "modifiable", config.FolderName.Modifiable, true, settings);
            SetBoolAttribute(folderNode, "forcedefault", config.FolderName.ForceDefault, false, settings);

            // After this the root attribute is always present. It is programs when the folder sits
            // in the programs menu and an empty string otherwise.
            if (inProgramsMenu)
            {
                // root="programs"
                if (rootAttribute == null)
                {
                    rootAttribute = settings.AppendAttribute(folderNode, "root");
                }
                settings.SetAttributeValue(rootAttribute, "programs");
            }
            else
            {
                // root=""
                if (rootAttribute == null)
                {
                    rootAttribute =  settings.AppendAttribute(folderNode, "root");
                }
                settings.SetAttributeValue(rootAttribute, "");
            }

            settings.ReorderChildren(menuNode, PNAClientKeys.MENU_DISPLAY_NAMES);
        }

        /// <summary>
        /// Save the systray config.
        /// </summary>
        /// <param name="displayNode">display node in the tree.</param>
        /// <param name="config">systray configuration.</param>
        /// <param name="settings">settings to save to.</param>
        private static void SaveSysTraySettings(XmlNode displayNode, ISystemTray config, PNAClientConfigurationDocument settings)
        {
            XmlNode systrayNode = settings.GetChildNode(displayNode, PNAClientKeys.SYSTRAY_DISPLAY_NAME);

            XmlNode enabledNode = settings.GetChildNode(systrayNode, PNAClientKeys.ENABLED_NAME);
            settings.SetValue(enabledNode, GetBoolString(config.Enabled.Value));
            SetBoolAttribute(enabledNode, "modifiable", config.Enabled.Modifiable, true, settings);
            SetBoolAttribute(enabledNode, "forcedefault", config.Enabled.ForceDefault, false, settings);
        }

        /// <summary>
        /// Save the DI config.
        /// </summary>
        /// <param name="root">root of the tree.</param>
        /// <param name="config">configuration source.</param>
        /// <param name="settings">settings generator.</param>
        private static void SaveDISettings(XmlNode root, IDesktopIntegration config, PNAClientConfigurationDocument settings)
        {
            XmlNode diNode = settings.GetChildNode(root, PNAClientKeys.DI_NAME);

            SetDIOptionElement(diNode, PNAClientKeys.START_MENU_NAME, config.StartMenu, settings);
            SetDIOptionElement(diNode, PNAClientKeys.DESKTOP_NAME, config.Desktop, settings);

            settings.ReorderChildren(diNode, PNAClientKeys.DI_NAMES);
        }

        /// <summary>
        /// Save the session configuration.
        /// </summary>
        /// <param name="version">WI version.</param>
        /// <param name="root">root of the configuration tree.</param>
        /// <param name="config">session config.</param>
        /// <param name="settings">settings document.</param>
        private static void SaveSessionSettings(IVersion version, XmlNode root, ISession config, PNAClientConfigurationDocument settings)
        {
            XmlNode sessionNode = settings.GetChildNode(root, PNAClientKeys.SESSION_OPTIONS_NAME);

            SaveTransparentKeyPassthroughOptions(sessionNode, config.KeyPassthroughConfig, settings);
            SaveAudioOptions(sessionNode, config.AudioConfig, settings);
            SaveColorOptions(sessionNode, config.ColorConfig, settings);
            SaveWindowSizeOptions(sessionNode, config.WindowSizeConfig, settings);
            SaveSpecialFolderRedirectionSettings(version, sessionNode, config.SpecialFolderRedirectionConfig, settings);

            // ICA template file
            XmlNode templateFileNode = settings.GetChildNode(sessionNode, PNAClientKeys.TEMPLATE_FILE_NAME);
            // default.ica is expressed by leaving the element out. The comparison is exact and
            // case-sensitive, so any other spelling is written as a value.
            if ("default.ica".Equals(config.TemplateFile))
            {
                settings.RemoveSingleNode(templateFileNode);
            }
            else
            {
                settings.SetValue(templateFileNode, config.TemplateFile);
            }

            // Each child above can be removed when it holds the server default. If nothing
            // remains, the session element itself is dropped rather than sent empty, and
            // reordering only happens when children are left.
            if (settings.HasNoChildNodes(sessionNode))
            {
                // Remove empty Session node.
                settings.RemoveSingleNode(sessionNode);
            }
            else
            {
                settings.ReorderChildren(sessionNode, PNAClientKeys.SESSION_OPTIONS_NAMES);
            }
        }

        /// <summary>
        /// Save the key passthrough options.
        /// </summary>
        /// <param name="sessionNode">session node.</param>
        /// <param name="config">transparent key passthrough configuration.</param>
        /// <param name="settings">settings document</param>
        private static void SaveTransparentKeyPassthroughOptions(XmlNode sessionNode, ITransparentKeyPassthrough config, PNAClientConfigurationDocument settings)
        {
            XmlNode keyPassthroughNode = settings.GetSingleNode(sessionNode, PNAClientKeys.KEY_PASSTHROUGH_NAME);

            // The server default is expressed by the absence of the element. Selecting no option
            // at all has the same effect further down.
            if (config.UseServerDefault)
            {
                if (keyPassthroughNode != null)
                {
                    settings.RemoveSingleNode(keyPassthroughNode);
                }
            }
            else
            {
                ArrayList options = new ArrayList();
                if (config.Local)
                {
                    options.Add("local");
                }
                if (config.Remote)
                {
                    options.Add("remote");
                }
                if (config.FullScreenOnly)
                {
                    options.Add("fullscreenonly");
                }

                if (options.Count == 0)
                {
                    if (keyPassthroughNode != null)
                    {
                        settings.RemoveSingleNode(keyPassthroughNode);
                    }
                }
                else
                {
                    if (keyPassthroughNode == null)
                    {
                        keyPassthroughNode = settings.Append(sessionNode, PNAClientKeys.KEY_PASSTHROUGH_NAME);
                    }
                    // Options are written in the fixed order local, remote, fullscreenonly,
                    // whatever order they were set in.
                    settings.SetValues(keyPassthroughNode, PNAClientKeys.OPTIONS_NAME, options);
                }
            }
        }

        /// <summary>
        /// Save the audio options.
        /// </summary>
        /// <param name="sessionNode">session node.</param>
        /// <param name="config">audio options.</param>
        /// <param name="settings">settings document</param>
        private static void SaveAudioOptions(XmlNode sessionNode, IAudio config, PNAClientConfigurationDocument settings)
        {
            XmlNode audioNode = settings.GetSingleNode(sessionNode, PNAClientKeys.AUDIO_NAME);

            // As with key passthrough, both the server default and an empty selection leave no
            // audio element.
            if (config.UseServerDefault)
            {
                if (audioNode != null)
                {
                    settings.RemoveSingleNode(audioNode);
                }
            }
            else
            {
                ArrayList options = new ArrayList();
                // Audio options are always listed from high down to off, regardless of how they
                // were enabled.
                if (config.High)
                {
                    options.Add("high");
                }
                if (config.Medium)
                {
                    options.Add("medium");
                }
                if (config.Low)
                {
                    options.Add("low");
                }
                if (config.Off)
                {
                    options.Add("off");
                }

                if (options.Count == 0)
                {
                    if (audioNode != null)
                    {
                        settings.RemoveSingleNode(audioNode);
                    }
                }
                else
                {
                    if (audioNode == null)
                    {
                        audioNode = settings.Append(sessionNode, PNAClientKeys.AUDIO_NAME);
                    }
                    settings.SetValues(audioNode, PNAClientKeys.OPTIONS_NAME, options);
                }
            }
        }

        /// <summary>
        /// Save the color options.
        /// </summary>
        /// <param name="sessionNode">session node.</param>
        /// <param name="config">color options.</param>
        /// <param name="settings">settings document</param>
        private static void SaveColorOptions(XmlNode sessionNode, IColor config, PNAClientConfigurationDocument settings)
        {
            XmlNode colorNode = settings.GetSingleNode(sessionNode, PNAClientKeys.COLOR_DEPTH_NAME);

            // As with audio, both the server default and an empty selection leave no colour depth
            // element.
            if (config.UseServerDefault)
            {
                if (colorNode != null)
                {
                    settings.RemoveSingleNode(colorNode);
                }
            }
            else
            {
                ArrayList options = new ArrayList();
                // Each enabled colour depth adds one option value: 16 colours as 1, 256 colours as
                // 2, high colour as 4 and true colour as 8. They are always written in that order.
                if (config.Colors16)
                {
                    options.Add("1");
                }
                if (config.Colors256)
                {
                    options.Add("2");
                }
                if (config.HighColor)
                {
                    options.Add("4");
                }
                if (config.TrueColor)
                {
                    options.Add("8");
                }

                if (options.Count == 0)
                {
                    if (colorNode != null)
                    {
                        settings.RemoveSingleNode(colorNode);
                    }
                }
                else
                {
                    if (colorNode == null)
                    {
                        colorNode = settings.Append(sessionNode, PNAClientKeys.COLOR_DEPTH_NAME);
                    }
                    settings.SetValues(colorNode, PNAClientKeys.OPTIONS_NAME, options);
                }
            }
        }

        /// <summary>
        /// Save the window size options.
        /// </summary>
        /// <param name="sessionNode">session node.</param>
        /// <param name="config">window size options.</param>
        /// <param name="settings">settings document</param>
        private static void SaveWindowSizeOptions(XmlNode sessionNode, IWindowSize config, PNAClientConfigurationDocument settings)
        {
            XmlNode displayNode = settings.GetSingleNode(sessionNode, PNAClientKeys.DISPLAY_SIZE_NAME);

            // A non-customizable window size gives the client no display size element at all, so
            // any existing one is removed.
            if (!config.Customizable)
            {
                if (displayNode != null)
                {
                    settings.RemoveSingleNode(displayNode);
                }
            }
            else
            {
                XmlNode optionsNode;
                if (displayNode == null)
                {
                    displayNode = settings.Append(sessionNode, PNAClientKeys.DISPLAY_SIZE_NAME);
                    optionsNode = settings.Append(displayNode, PNAClientKeys.OPTIONS_NAME);
                }
                else
                {
                    optionsNode = settings.GetSingleNode(displayNode, PNAClientKeys.OPTIONS_NAME);
                }

                SaveWindowModeOptions(optionsNode, config.Modes, settings);
                SaveWindowAreaOptions(optionsNode, config.Areas, settings);
                // This resolves to the IDimensionsList overload by parameter type, so it is not a
                // recursive call.
                SaveWindowSizeOptions(optionsNode, config.Sizes, settings);

                // When the configuration lists no modes, areas or dimensions, the whole display
                // size element is removed rather than sent empty.
                if (settings.HasNoChildNodes(optionsNode))
                {
                    settings.RemoveSingleNode(displayNode);
                }
            }
        }

        /// <summary>
        /// Save the window mode options.
        /// </summary>
        /// <param name="optionsNode">display size options node.</param>
        /// <param name="config">mode options.</param>
        /// <param name="settings">settings document</param>
        private static void SaveWindowModeOptions(XmlNode optionsNode, IMode config, PNAClientConfigurationDocument settings)
        {
            // remove old nodes
            settings.RemoveNodes(optionsNode, PNAClientKeys.MODE_NAME);

            // Both modes may be listed. With neither set, the options node gets no mode element,
            // and this counts toward the empty check in SaveWindowSizeOptions.
            if (config.Seamless)
            {
                settings.Append(optionsNode, PNAClientKeys.MODE_NAME, "seamless");
            }
            if (config.Fullscreen)
            {
                settings.Append(optionsNode, PNAClientKeys.MODE_NAME, "fullscreen");
            }
        }

        /// <summary>
        /// Save the window area options.
        /// </summary>
        /// <param name="optionsNode">display size options node.</param>
        /// <param name="config">area options.</param>
        /// <param name="settings">settings document</param>
        private static void SaveWindowAreaOptions(XmlNode optionsNode, IAreaList config, PNAClientConfigurationDocument settings)
        {
            // remove old nodes
            settings.RemoveNodes(optionsNode, PNAClientKeys.PERCENT_NAME);

            foreach (IArea area in config.List)
            {
                // One percentage element is written per area, in list order, and duplicates in the
                // list are written as they are.
                settings.Append(optionsNode, PNAClientKeys.PERCENT_NAME, area.Percentage.ToString());
            }
        }

        /// <summary>
        /// Save the window size options.
        /// </summary>
        /// <param name="optionsNode">display size options node.</param>
        /// <param name="config">size options.</param>
        /// <param name="settings">settings document</param>
        private static void SaveWindowSizeOptions(XmlNode optionsNode, IDimensionsList config, PNAClientConfigurationDocument settings)
        {
            // remove old nodes
            settings.RemoveNodes(optionsNode, PNAClientKeys.DIMENSI0N_NAME);

            foreach (IDimensions dimensions in config.List)
            {
                // Each dimension becomes its own element, with width written before height.
                XmlNode dimensionNode = settings.Append(optionsNode, PNAClientKeys.DIMENSI0N_NAME);
                settings.Append(dimensionNode, PNAClientKeys.WIDTH_NAME, dimensions.Width.ToString());
                settings.Append(dimensionNode, PNAClientKeys.HEIGHT_NAME, dimensions.Height.ToString());
            }
        }

        /// <summary>
        /// Save the configuration source config.
        /// </summary>
        /// <param name="root">parent node of the configuration source node.</param>
        /// <param name="config">configuration source config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveConfigSourceSettings(XmlNode root, Obrotro.WI.Configuration.PNAClient.IConfigurationSource config, PNAClientConfigurationDocument settings)
        {
            XmlNode configSourceNode = settings.GetChildNode(root, PNAClientKeys.CONFIG_FILE_NAME);
            XmlNode refreshNode = settings.GetChildNode(configSourceNode, PNAClientKeys.REFRESH_NAME);

            SaveRedirectableURLSettings(configSourceNode, config.Source, settings);

            // Refresh on enumeration
            SaveRefreshOnEventSettings(refreshNode, PNAClientKeys.ON_APP_ENUM_NAME, config.Refresh.OnApplicationEnumeration, settings);

            // Refresh on launch
            SaveRefreshOnEventSettings(refreshNode, PNAClientKeys.ON_APP_START_NAME, config.Refresh.OnApplicationLaunch, settings);

            // Refresh by poll
            SaveRefreshByPollSettings(refreshNode, config.Refresh.Poll, settings);

            // The configuration source element and its refresh child are each reordered with their
            // own key lists.
            settings.ReorderChildren(configSourceNode, PNAClientKeys.CONFIG_FILE_NAMES);
            settings.ReorderChildren(refreshNode, PNAClientKeys.REFRESH_NAMES);
        }

        /// <summary>
        /// Save the failover config.
        /// </summary>
        /// <param name="root">parent node of the failover node.</param>
        /// <param name="config">failover config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveFailover(XmlNode root, Obrotro.WI.Configuration.PNAClient.IFailover config, PNAClientConfigurationDocument settings)
        {
            XmlNode failoverNode = settings.GetChildNode(root, PNAClientKeys.FAILOVER_NAME);

            // Previous backup locations are cleared before the current list is written, so
            // repeated saves do not accumulate locations. An empty BackupPaths leaves the failover
            // element without any location.
            settings.RemoveNodes(PNAClientKeys.FAILOVER_LOCATION_ELEMENT);

            foreach (string backupPath in config.BackupPaths)
            {
                settings.Append(failoverNode, PNAClientKeys.LOCATION_NAME, backupPath);
            }
        }

        /// <summary>
        /// Save the AppAccess*Methods node.
        /// </summary>
        /// <param name="root">parent node of the app access node.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveAppAccess(XmlNode root, PNAClientConfigurationDocument settings)
        {
            XmlNode appAccessNode = settings.GetSingleNode(root, PNAClientKeys.APP_ACCESS_NAME);

            if (appAccessNode == null)
            {
                // The value is always the same literal token, whatever the configuration holds. An
                // existing element has its value set instead of a second element being appended.
                settings.Append(root, PNAClientKeys.APP_ACCESS_NAME, "[APP_ACCESS_METHODS]");
            }
            else
            {
                settings.SetValue(PNAClientKeys.APP_ACCESS_NAME, "[APP_ACCESS_METHODS]");
            }
        }

        /// <summary>
        /// Save the request config.
        /// </summary>
        /// <param name="root">parent node of the request node.</param>
        /// <param name="config">request config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveRequestSettings(XmlNode root, Obrotro.WI.Configuration.PNAClient.IRequests config, PNAClientConfigurationDocument settings)
        {
            // The request node found here is the one the 4.6 step later extends with the change
            // password location.
            XmlNode requestNode = settings.GetChildNode(root, PNAClientKeys.REQUEST_NAME);
            SaveEnumerationRequestSettings(requestNode, config.Enumeration, settings);
            SaveResourceRequestSettings(requestNode, config.Resource, settings);
            SaveReconnectRequestSettings(requestNode, config.Reconnect, settings);

            settings.ReorderChildren(requestNode, PNAClientKeys.REQUEST_NAMES);
        }

        /// <summary>
        /// Save the application enumeration request config.
        /// </summary>
        /// <param name="node">parent node of the request node.</param>
        /// <param name="config">request config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveEnumerationRequestSettings(XmlNode node, Obrotro.WI.Configuration.PNAClient.IEnumerationRequest config, PNAClientConfigurationDocument settings)
        {
            XmlNode enumerationNode = settings.GetChildNode(node, PNAClientKeys.ENUMERATION_NAME);
            XmlNode refreshNode = settings.GetChildNode(enumerationNode, PNAClientKeys.REFRESH_NAME);

            SaveRedirectableURLSettings(enumerationNode, config.Server, settings);
            SaveURLSettings(enumerationNode, config.SmartcardServer, PNAClientKeys.SC_LOCATION_NAME, settings);
            SaveURLSettings(enumerationNode, config.IntegratedServer, PNAClientKeys.IA_LOCATION_NAME, settings);

            // Refresh on enumeration
            SaveRefreshOnEventSettings(refreshNode, PNAClientKeys.ON_APP_ENUM_NAME, config.Refresh.OnApplicationEnumeration, settings);

            // Refresh on launch
            SaveRefreshOnEventSettings(refreshNode, PNAClientKeys.ON_APP_START_NAME, config.Refresh.OnApplicationLaunch, settings);

            // Refresh by poll
            SaveRefreshByPollSettings(refreshNode, config.Refresh.Poll, settings);

            settings.ReorderChildren(enumerationNode, PNAClientKeys.ENUMERATION_NAMES);
        }

        /// <summary>
        /// Save the icon request config.
        /// </summary>
        /// <param name="node">parent node of the request node.</param>
        /// <param name="config">request config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveResourceRequestSettings(XmlNode node, Obrotro.WI.Configuration.PNAClient.IRequest config, PNAClientConfigurationDocument settings)
        {
            XmlNode resourceNode = settings.GetChildNode(node, PNAClientKeys.RESOURCE_NAME);

            SaveRedirectableURLSettings(resourceNode, config.Server, settings);
            SaveURLSettings(resourceNode, config.SmartcardServer, PNAClientKeys.SC_LOCATION_NAME, settings);
            SaveURLSettings(resourceNode, config.IntegratedServer, PNAClientKeys.IA_LOCATION_NAME, settings);

            settings.ReorderChildren(resourceNode, PNAClientKeys.RESOURCE_NAMES);
        }

        /// <summary>
        /// Save the reconnect request config.
        /// </summary>
        /// <param name="node">parent node of the request node.</param>
        /// <param name="config">request config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveReconnectRequestSettings(XmlNode node, Obrotro.WI.Configuration.PNAClient.IRequest config, PNAClientConfigurationDocument settings)
        {
            XmlNode reconnectNode = settings.GetChildNode(node, PNAClientKeys.RECONNECT_NAME);

            SaveRedirectableURLSettings(reconnectNode, config.Server, settings);
            SaveURLSettings(reconnectNode, config.SmartcardServer, PNAClientKeys.SC_LOCATION_NAME, settings);
            SaveURLSettings(reconnectNode, config.IntegratedServer, PNAClientKeys.IA_LOCATION_NAME, settings);
            
            settings.ReorderChildren(reconnectNode, PNAClientKeys.RECONNECT_NAMES);
        }

        /// <summary>
        /// Save the request change password config.
        /// </summary>
        /// <param name="node">parent node of the request node.</param>
        /// <param name="config">request change password config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveChangePasswordRequestSettings(XmlNode node, Obrotro.WI.Configuration.PNAClient.IRequest config, PNAClientConfigurationDocument settings)
        {
            XmlNode changePasswordRequestNode = settings.GetChildNode(node, PNAClientKeys.CHANGE_PASSWORD_LOCATION_NAME);

            SaveRedirectableURLSettings(changePasswordRequestNode, config.Server, settings);

            settings.ReorderChildren(changePasswordRequestNode, PNAClientKeys.CHANGE_PASSWORD_LOCATION_NAMES);
            // The whole request node is reordered again with the 4.6 list, replacing the order
            // SaveRequestSettings gave it. This places the change password location among the
            // other requests.
            settings.ReorderChildren(node, PNAClientKeys.REQUEST_NAMES_4_6);
        }

        /// <summary>
        /// Save the redirectable config.
        /// </summary>
        /// <param name="node">parent node of the location node.</param>
        /// <param name="config">redirectable config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveRedirectableURLSettings(XmlNode node, Obrotro.WI.Configuration.PNAClient.IRedirectableURL config, PNAClientConfigurationDocument settings)
        {
            XmlNode sourceNode = settings.GetChildNode(node, PNAClientKeys.LOCATION_NAME);

            // Unlike SetBoolAttribute, this always writes all four attributes, even when they hold
            // their usual defaults.
            settings.SetValue(sourceNode, config.FullUrl);
            settings.SetAttributeValue(sourceNode, "modifiable", GetBoolString(config.Modifiable));
            settings.SetAttributeValue(sourceNode, "forcedefault", GetBoolString(config.ForceDefault));
            settings.SetAttributeValue(sourceNode, "RedirectNow", GetBoolString(config.RedirectNow));
            settings.SetAttributeValue(sourceNode, "replaceServerLocation", GetBoolString(config.IsRelative));
        }

        /// <summary>
        /// Save the URL config.
        /// </summary>
        /// <param name="node">parent node of the location node.</param>
        /// <param name="config">URL config.</param>
        /// <param name="locationName">location name.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveURLSettings(XmlNode node, Obrotro.WI.Configuration.PNAClient.IURL config, string locationName, PNAClientConfigurationDocument settings)
        {
            XmlNode sourceNode = settings.GetChildNode(node, locationName);

            // Only the URL and replaceServerLocation are written. These locations carry no
            // modifiable, forcedefault or RedirectNow attributes.
            settings.SetValue(sourceNode, config.FullUrl);
            settings.SetAttributeValue(sourceNode, "replaceServerLocation", GetBoolString(config.IsRelative));
        }

        /// <summary>
        /// Enabled or disable onremove attribute.
        /// </summary>
        /// <param name="node">node containing attribute.</param>
        /// <param name="option">option.</param>
        /// <param name="settings">settings.</param>
        private static void SetSmartcardRemovalAttribute(XmlNode node, SmartcardRemovalOptions option, PNAClientConfigurationDocument settings)
        {
            XmlAttribute removalAtt = settings.GetAttribute(node, "onremove");

            // LogoffOnly is expressed by the absence of onremove. Every other option writes
            // onremove="disconnect".
            if (option.Equals(SmartcardRemovalOptions.LogoffOnly))
            {
                if (removalAtt != null)
                {
                    settings.RemoveAttribute(removalAtt);
                }
            }
            else
            {
                if (removalAtt == null)
                {
                    removalAtt = settings.AppendAttribute(node, "onremove");
                }
                settings.SetAttributeValue(removalAtt, "disconnect");
            }
        }

        /// <summary>
        /// Save the refresh on event config.
        /// </summary>
        /// <param name="node">parent node of the refresh node.</param>
        /// <param name="name">node name.</param>
        /// <param name="config">event config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveRefreshOnEventSettings(XmlNode node, string name, Obrotro.WI.Configuration.PNAClient.IUserSettableBoolean config, PNAClientConfigurationDocument settings)
        {
            XmlNode refreshNode = settings.GetChildNode(node, name);

            settings.SetValue(refreshNode, GetBoolString(config.Value));
            SetBoolAttribute(refreshNode, "modifiable", config.Modifiable, true, settings);
            SetBoolAttribute(refreshNode, "forcedefault", config.ForceDefault, false, settings);
        }

        /// <summary>
        /// Save the refresh timer config.
        /// </summary>
        /// <param name="node">parent node of the timer node.</param>
        /// <param name="config">poll config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveRefreshByPollSettings(XmlNode node, Obrotro.WI.Configuration.PNAClient.IPolling config, PNAClientConfigurationDocument settings)
        {
            XmlNode timerNode = settings.GetChildNode(node, PNAClientKeys.POLL_NAME);
            
            settings.SetValue(settings.GetChildNode(timerNode, PNAClientKeys.ENABLED_NAME), GetBoolString(config.Enabled));
            settings.SetValue(settings.GetChildNode(timerNode, PNAClientKeys.PERIOD_NAME), config.Period.ToString());

            SetBoolAttribute(timerNode, "modifiable", config.Modifiable, true, settings);
            // As with logon, forcedefault follows from Modifiable, so the two attributes are
            // either both present or both absent.
            SetBoolAttribute(timerNode, "forcedefault", !config.Modifiable, false, settings);

            settings.ReorderChildren(timerNode, PNAClientKeys.POLL_NAMES);
        }

        /// <summary>
        /// Save the reconnect settings config.
        /// </summary>
        /// <param name="root">parent node of the reconnect settings node.</param>
        /// <param name="config">reconnect settings config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveReconnectSettings(XmlNode root, IReconnect config, PNAClientConfigurationDocument settings)
        {
            XmlNode reconnectSettingsNode = settings.GetChildNode(root, PNAClientKeys.RECONNECT_OPTIONS_NAME);

            // This resolves to the overload taking a name and an IUserSettableReconnectOption, so
            // it is not a recursive call.
            SaveReconnectSettings(reconnectSettingsNode, PNAClientKeys.RECONNECT_AT_LOGON_NAME, config.FromLogon, settings);
            SaveReconnectSettings(reconnectSettingsNode, PNAClientKeys.RECONNECT_BY_BUTTON_NAME, config.FromButton, settings);

            settings.ReorderChildren(reconnectSettingsNode, PNAClientKeys.RECONNECT_OPTIONS_NAMES);
        }

        /// <summary>
        /// Save the reconnect config.
        /// </summary>
        /// <param name="node">parent node of the reconnect node.</param>
        /// <param name="name">name.</param>
        /// <param name="config">reconnect config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveReconnectSettings(XmlNode node, string name, IUserSettableReconnectOption config, PNAClientConfigurationDocument settings)
        {
            XmlNode reconnectNode = settings.GetChildNode(node, name);
            XmlNode disconnectedNode = settings.GetChildNode(reconnectNode, PNAClientKeys.DISCONNECTED_NAME);
            XmlNode activeNode = settings.GetChildNode(reconnectNode, PNAClientKeys.ACTIVE_NAME);

            // Auto writes true to both elements, None writes false to both, and Active writes true
            // to one and false to the other. Any other value leaves both elements with their
            // previous content.
            switch (config.Value)
            {
                case ReconnectOption.Auto:
                    settings.SetValue(activeNode, "true");
                    settings.SetValue(disconnectedNode, "true");
                    break;
                case ReconnectOption.Active:
                    settings.SetValue(activeNode, "true");
                    settings.SetValue(disconnectedNode, "false");
                    break;
                case ReconnectOption.None:
                    settings.SetValue(activeNode, "false");
                    settings.SetValue(disconnectedNode, "false");
                    break;
            }

            // These follow the same rule as other user-settable values: modifiable defaults to
            // true and forcedefault to false.
            SetBoolAttribute(reconnectNode, "modifiable", config.Modifiable, true, settings);
            SetBoolAttribute(reconnectNode, "forcedefault", config.ForceDefault, false, settings);

            settings.ReorderChildren(reconnectNode, PNAClientKeys.RECONNECT_SETTING_NAMES);

        }

        /// <summary>
        /// Save the file cleanup config.
        /// </summary>
        /// <param name="root">parent node of the file cleanup node.</param>
        /// <param name="config">file cleanup config.</param>
        /// <param name="settings">settings object.</param>
        private static void SaveShortcutRemovalSettings(XmlNode root, Obrotro.WI.Configuration.PNAClient.UI.IShortcutRemoval config, PNAClientConfigurationDocument settings)
        {
            XmlNode cleanUpNode = settings.GetChildNode(root, PNAClientKeys.FILE_CLEANUP_NAME);
            XmlNode refreshAppNode = settings.GetChildNode(cleanUpNode, PNAClientKeys.REFRESH_APP_NAME);

            settings.SetValue(settings.GetChildNode(cleanUpNode, PNAClientKeys.EXIT_NAME), GetBoolString(config.OnExit));
            settings.SetValue(settings.GetChildNode(cleanUpNode, PNAClientKeys.LOGOFF_NAME), GetBoolString(config.OnLogoff));
            settings.SetValue(refreshAppNode, GetBoolString(config.DeleteUserShortcuts));
            // directoryDepth is always written, even when DeleteUserShortcuts is false.
            settings.SetAttributeValue(refreshAppNode, "directoryDepth", config.FolderDepth.ToString());

            settings.ReorderChildren(cleanUpNode, PNAClientKeys.FILE_CLEANUP_NAMES);
        }

        /// <summary>
        /// Get the string of the boolean
        /// </summary>
        private static string GetBoolString(bool data)
        {
            // Values are written in lowercase as true and false, whereas bool.ToString would give
            // True and False.
            if (data)
            {
                return "true";
            }

            return "false";
        }

        /// <summary>
        /// Set or remove attribute that is boolean.
        /// </summary>
        /// <param name="node">attribute node.</param>
        /// <param name="name">attribute name.</param>
        /// <param name="data">bool value.</param>
        /// <param name="defaultValue">default value.</param>
        /// <param name="settings">settings document.</param>
        private static void SetBoolAttribute(XmlNode node, string name, bool data, bool defaultValue, PNAClientConfigurationDocument settings)
        {
            XmlAttribute attribute = settings.GetAttribute(node, name);
            // An attribute is written only when its value differs from the default. A value equal
            // to the default removes any stale attribute instead. Example: modifiable defaults to
            // true, so false writes modifiable="false" and true leaves no attribute at all.
            if (data == defaultValue)
            {
                // Remove attribute if value is the default
                if (attribute != null)
                {
                    settings.RemoveAttribute(attribute);
                }
            }
            else
            {
                if (attribute == null)
                {
                    // Add steering attribute if it doesn't already exist
                    attribute = settings.AppendAttribute(node, name);
                }
                settings.SetAttributeValue(attribute, GetBoolString(data));
            }
        }

        /// <summary>
        /// Set the DI option element. 
        /// </summary>
        /// <param name="parent">parent node.</param>
        /// <param name="name">desktop or start menu name.</param>
        /// <param name="option">option to set.</param>
        /// <param name="settings">settings to save to.</param>
        private static void SetDIOptionElement(XmlNode parent, string name, DesktopIntegrationOptions option, PNAClientConfigurationDocument settings)
        {
            XmlNode node = settings.GetChildNode(parent, name);

            // An unrecognised option throws, so the element never receives a value other than add,
            // ignore or replace.
            switch (option)
            {
                case DesktopIntegrationOptions.AddShortcut:
                    settings.SetValue(node, "add");
                    break;
                case DesktopIntegrationOptions.DoNothing:
                    settings.SetValue(node, "ignore");
                    break;
                case DesktopIntegrationOptions.ReplaceShortcut:
                    settings.SetValue(node, "replace");
                    break;
                default:
                    throw new ArgumentException("Unrecognised desktop integration option");
            }
        }
    }
}
