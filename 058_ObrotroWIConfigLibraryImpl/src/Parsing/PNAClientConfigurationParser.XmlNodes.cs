/*
 * Fills a PNAClientConfiguration from the parsed XML settings document attached to it.
 * BuildPNAClientConfiguration picks a builder by version, and each builder runs the one for the
 * previous version first. The 4.0 builder calls one Build method per settings area, passing the
 * matching sub-object of the configuration, the document and the error recorder. The readers
 * follow a shared pattern. A missing element or attribute silently takes a default, while a value
 * that is present but not recognised records a numbered parse error and also takes the default.
 * Bad values are therefore collected in the recorder rather than ending the parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.ConfigLibraryImpl.PNAClient;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Parsing
{
    /// <summary>A static class that parses configuration settings into a <see cref="Obrotro.WI.ConfigLibraryImpl.PNAClient.PNAClientConfiguration"/> object</summary>
    public sealed class PNAClientConfigurationParser
    {
        /// <summary>
        /// Not meant to be instantiated; every member is static.
        /// </summary>
        private PNAClientConfigurationParser() { }

        /// <summary>
        ///     Parses settings in the <see cref="Obrotro.WI.ConfigLibraryImpl.Parsing.PNAClientConfigurationDocument"/>
        ///     object into a <see cref="Obrotro.WI.ConfigLibraryImpl.PNAClient.PNAClientConfiguration"/> object.</summary>
        /// <param name="config">The <see cref="Obrotro.WI.ConfigLibraryImpl.PNAClient.PNAClientConfiguration"/> object 
        ///     to populate with the settings in <paramref name="config"/>.<see cref="Obrotro.WI.ConfigLibraryImpl.Parsing.PNAClientConfigurationDocument.Settings"/></param>
        public static void BuildPNAClientConfiguration(PNAClientConfiguration config)
        {
            // The configuration object also serves as the recorder that collects the parse errors.
            ErrorRecorder errorRecorder = config;
            // Settings is the parsed document held by the same configuration object that is being
            // filled.
            PNAClientConfigurationDocument settings = config.Settings;
            // Versions up to and including 4.0 use the 4.0 rules, and versions after 4.5 use the
            // 4.6 rules. Each later builder calls the earlier one, so 4.6 gets every 4.0 and 4.5
            // setting as well.
            if (config.Version.MajorMinor.LessThanOrEqual(MajorMinorVersion.WI40))
            {
                BuildPNAClientConfiguration40(config, settings, errorRecorder);
            }
            else if (config.Version.MajorMinor.LessThanOrEqual(MajorMinorVersion.WI45))
            {
                // Versions above 4.0 up to and including 4.5 land here. Failover is read for them,
                // but the change-password settings are not.
                BuildPNAClientConfiguration45(config, settings, errorRecorder);
            }
            else
            {
                BuildPNAClientConfiguration46(config, settings, errorRecorder);
            }
        }

        private static void BuildPNAClientConfiguration40(PNAClientConfiguration config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // HTTPS is switched off on every version path, because the 4.5 and 4.6 builders both
            // pass through here.
            config.UseHTTPS = false;
            // The calls below run in a fixed order, and that order is also the order in which
            // their parse errors are recorded.
            BuildLogonSettings(config.LogonConfig, settings, errorRecorder);
            BuildShortcutDisplaySettings(config.ShortcutDisplayConfig, settings, errorRecorder);
            BuildDISettings(config.DIConfig, settings, errorRecorder);
            BuildSessionSettings(config.Version, config.SessionConfig, settings, errorRecorder);
            BuildConfigSourceSettings(config.ConfigSource, settings, config.Name, errorRecorder);
            BuildRequestSettings(config.RequestConfig, settings, errorRecorder);
            BuildReconnectSettings(config.ReconnectConfig, settings, errorRecorder);
            BuildShortcutRemovalSettings(config.ShortcutRemovalConfig, settings, errorRecorder);
            // Kept as the last step: for each hidden settings tab it sets Modifiable to false and
            // ForceDefault to true on the matching settings, and nothing after it in this chain
            // changes them again.
            BuildUISettings(config.UIConfig, settings, errorRecorder);
        }

        private static void BuildPNAClientConfiguration45(PNAClientConfiguration config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            BuildPNAClientConfiguration40(config, settings, errorRecorder);
            // Failover is read after every 4.0 setting, so its errors come last on the 4.5 path.
            // On the 4.0 path the failover object keeps the values it started with.
            BuildFailover(config.FailoverConfig, settings, errorRecorder);
        }

        private static void BuildPNAClientConfiguration46(PNAClientConfiguration config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            BuildPNAClientConfiguration45(config, settings, errorRecorder);
            // Change-password settings are read only from 4.6 on. On earlier versions
            // config.ChangePassword is not touched.
            BuildChangePasswordSettings(config.ChangePassword, settings, errorRecorder);
            // The change-password request location is read only on the 4.6 path. On older versions
            // that request object is not touched.
            BuildChangePasswordRequestSettings(config.RequestConfig.ChangePassword, settings, errorRecorder);
        }

        /// <summary>
        /// Reads whether users may change their password and which route the change takes. Both
        /// settings always end up with a value, because every unmatched case falls back to a
        /// default.
        /// </summary>
        private static void BuildChangePasswordSettings(IChangePassword config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Both nodes are looked up before either is parsed. A missing node leaves its text as
            // an empty string rather than null, so the comparisons below never see null.
            XmlNode allowNode = settings.GetSingleNode(PNAClientKeys.ALLOW_CHANGE_PASSWORD_ELEMENT);
            XmlNode methodNode = settings.GetSingleNode(PNAClientKeys.CHANGE_PASSWORD_METHOD_ELEMENT);

            string s = "";
            if (null != allowNode)
            {
                s = settings.GetValue(allowNode);
            }
            // These matches are case-sensitive, unlike most values in this file. A missing element
            // leaves s empty, which falls to the default branch and records error 0 with an empty
            // value. An explicit "Never" records nothing.
            if (s == "Never")
            {
                config.AllowChangePassword = AllowChangePassword.Never;
            }
            else if (s == "Expired-Only")
            {
                // The document value "Expired-Only" maps to the enum member Expired.
                config.AllowChangePassword = AllowChangePassword.Expired;
            }
            else // default is "Never"
            {
                config.AllowChangePassword = AllowChangePassword.Never;
                errorRecorder.RecordPNAClientParseError(0, PNAClientKeys.ALLOW_CHANGE_PASSWORD_ELEMENT, s);
            }

            string m = "";
            if (null != methodNode)
            {
                m = settings.GetValue(methodNode);
            }
            // Also case-sensitive. A missing or unrecognised value gives DirectOnly and records
            // error 0.
            if (m == "Direct-Only")
            {
                // The values are tested in the order Direct-Only, Proxy, Direct-With-Fallback.
                // Each test is an exact match that sets a single enum member.
                config.ChangePasswordMethod = Obrotro.WI.Configuration.PNAClient.Authentication.ChangePasswordMethod.DirectOnly;
            }
            else
            {
                if (m == "Proxy")
                {
                    config.ChangePasswordMethod = Obrotro.WI.Configuration.PNAClient.Authentication.ChangePasswordMethod.Proxy;
                }
                else
                {
                    if (m == "Direct-With-Fallback")
                    {
                        config.ChangePasswordMethod = Obrotro.WI.Configuration.PNAClient.Authentication.ChangePasswordMethod.DirectWithFallback;
                    }
                    else
                    {
                        //set default value
                        config.ChangePasswordMethod = Obrotro.WI.Configuration.PNAClient.Authentication.ChangePasswordMethod.DirectOnly;
                        errorRecorder.RecordPNAClientParseError(0, PNAClientKeys.CHANGE_PASSWORD_METHOD_ELEMENT, m);
                    }
                }
            }
        }
        
        /// <summary>
        /// Reads the logon element's modifiable flag, the NDS, saved-password, Kerberos and
        /// smartcard options, and then the list of logon methods. The method list decides both the
        /// default method and which methods are enabled.
        /// </summary>
        private static void BuildLogonSettings(ILogon config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.LOGON_ELEMENT;
            XmlNode node = settings.GetSingleNode(element);
            if (node == null)
            {
                // With no logon element, prompt is the only default method set here. The method
                // Enabled flags are not touched on this path.
                config.Modifiable = true;
                // These defaults match what the present-element path gives for missing children:
                // no NDS, an empty tree and no saved password. Unlike that path, the single
                // sign-on NDS fields are not set here.
                config.Prompt.SupportNDS = false;
                config.Prompt.NDSDefaultTree = "";
                config.Prompt.EnableSavePassword = false;
                config.SingleSignOn.EnforceKerberos = false;
                
                //smartcard password/pin support - defaults
                ISmartcardPromptLogon smartcard = config.SmartcardPrompt;
                smartcard.CaptureSmartcardPin = false;
                smartcard.EnableAutoLogon = false;                  // default to false
                smartcard.OnRemove = SmartcardRemovalOptions.Logoff;// default is to log-off
                
                // Prompt is made the default directly, without SetDefaultLogonMethod, so no single
                // sign-on credential type is set on this path.
                config.Prompt.DefaultMethod = true;
                return;
            }

            string modifiableAttribute = "modifiable";
            string m = settings.GetAttributeValue(node, modifiableAttribute);
            // Modifiable defaults to true when the attribute is missing. An unrecognised value
            // records error 2 under both the element and the attribute name.
            config.Modifiable = ParseBool(m, true, errorRecorder, element, modifiableAttribute);

            // Get common NDS values
            string ndsElement = PNAClientKeys.SUPPORT_NDS_ELEMENT;
            // The same NDS text feeds prompt and single sign-on through two ParseBool calls, so
            // one bad value records error 2 twice.
            string support_nds_str = settings.GetValue(ndsElement);
            config.Prompt.SupportNDS = ParseBool(support_nds_str, false, errorRecorder, ndsElement);

            config.Prompt.NDSDefaultTree = settings.GetValue(PNAClientKeys.NDS_TREE_ELEMENT);
            config.SingleSignOn.SupportNDS = ParseBool(support_nds_str, false, errorRecorder, ndsElement);
            // Both logon kinds take the tree name from the same element, read once for each.
            config.SingleSignOn.NDSDefaultTree = settings.GetValue(PNAClientKeys.NDS_TREE_ELEMENT);

            string pwdElement = PNAClientKeys.SAVE_PASSWORD_ELEMENT;
            string save_pwd_str = settings.GetValue(pwdElement);
            config.Prompt.EnableSavePassword = ParseBool(save_pwd_str, false, errorRecorder, pwdElement);

            // GetValue can return null for a missing tree element. An empty string is stored
            // instead, so later readers never see null.
            if (null == config.Prompt.NDSDefaultTree)
                config.Prompt.NDSDefaultTree = "";
            if (null == config.SingleSignOn.NDSDefaultTree)
                config.SingleSignOn.NDSDefaultTree = "";

            string kerberosElement = PNAClientKeys.ENFORCE_KERBEROS_ELEMENT;
            string enforceKerberos = settings.GetValue(kerberosElement);
            // Kerberos enforcement defaults to off, and a bad value also leaves it off after
            // recording error 2.
            config.SingleSignOn.EnforceKerberos = ParseBool(enforceKerberos, false, errorRecorder, kerberosElement);

            // Smartcard support settings
            ISmartcardPromptLogon sc_promptLogon = config.SmartcardPrompt;

            string scPinElement = PNAClientKeys.CAPTURE_SC_PIN_ELEMENT;
            string scPinStr = settings.GetValue(scPinElement);
            // The PIN capture flag is read whether or not the auto logon element exists.
            sc_promptLogon.CaptureSmartcardPin = ParseBool(scPinStr, false, errorRecorder, scPinElement);

            //Get smartcard auto logon: onremove attribute of element: SCPromptAutologon
            string scAutoLogonElement = PNAClientKeys.SC_PROMPT_AUTOLOGON_ELEMENT;
            XmlNode scAutoLogonNode = settings.GetSingleNode(scAutoLogonElement);
            // Without the auto logon element, auto logon is off and card removal logs off. When it
            // is present, the onremove attribute is read from that same element.
            if (null == scAutoLogonNode)
            {
                // default is false
                sc_promptLogon.EnableAutoLogon = false;
                sc_promptLogon.OnRemove = SmartcardRemovalOptions.Logoff; 
            }
            else
            {
                string scAutoLogonStr = settings.GetValue(scAutoLogonNode);
                // The element's text sets auto logon. Text other than true or false records error
                // 2 and leaves auto logon off.
                sc_promptLogon.EnableAutoLogon = ParseBool(scAutoLogonStr, false, errorRecorder, scAutoLogonElement);

                string removeElementName = "onremove";
                string removeAttributeValue = settings.GetAttributeValue(scAutoLogonNode, removeElementName);
                sc_promptLogon.OnRemove =
                    ParseSmartcardRemovalOption(removeAttributeValue, errorRecorder, scAutoLogonElement, removeElementName);
            }

            //Convert the method array to a new array with all lower case and custom values filtered out.
            string[] methods = settings.GetValues(PNAClientKeys.LOGON_METHOD_ELEMENT);
            List<string> badValues = new List<string>();
            // Entries are matched case-insensitively against LOGON_METHOD_VALUES and keep their
            // original case and order. Each rejected entry records error 5.
            methods = FilterStrings(methods, PNAClientKeys.LOGON_METHOD_VALUES, out badValues);
            // Rejected methods are reported before the default is chosen, so error 5 entries come
            // ahead of any error 16.
            if (badValues.Count > 0)
                LogErrors(errorRecorder, 5, PNAClientKeys.LOGON_METHOD_ELEMENT, badValues);
            
            // One or more method must be specified to connect
            if (methods.Length == 0)
            {
                // No valid method at all records error 16 and falls back to single sign-on as the
                // default.
                errorRecorder.RecordPNAClientParseError(16, PNAClientKeys.LOGON_METHOD_ELEMENT, "");
                config.SingleSignOn.DefaultMethod = true;
            }
            else
            {
                // Use the first method in the list as the default.
                if (!SetDefaultLogonMethod(config, methods[0]))
                {
                    config.SingleSignOn.DefaultMethod = true;
                }
            }

            // This runs on both branches and after the default has been chosen. A recognised first
            // entry is therefore also enabled, while the single sign-on fallback is enabled only
            // if sson or nt_sson appears in the list.
            EnableLogonMethods(config, methods, errorRecorder, PNAClientKeys.LOGON_METHOD_ELEMENT);
        }

        /// <summary>
        /// Marks the named method as the default and returns whether the name was one of the six it
        /// knows. Other methods' DefaultMethod flags are left as they were.
        /// </summary>
        private static bool SetDefaultLogonMethod(ILogon config, string defaultMethod)
        {
            bool methodSet = false;
            if (EqualIgnoreCase(defaultMethod, "anonymous"))
            {
                config.Anonymous.DefaultMethod = true;
                methodSet = true;
            }
            else if (EqualIgnoreCase(defaultMethod, "prompt"))
            {
                config.Prompt.DefaultMethod = true;
                methodSet = true;
            }
            else if (EqualIgnoreCase(defaultMethod, "sson"))
            {
                // Both sson and nt_sson make single sign-on the default. They differ only in
                // credential type, NTLM for sson and NT for nt_sson, and the cast requires the
                // concrete SingleSignOnLogon type.
                config.SingleSignOn.DefaultMethod = true;
                ((SingleSignOnLogon)config.SingleSignOn).CredentialType = SSOnCredentialType.NTLM;
                methodSet = true;
            }
            else if (EqualIgnoreCase(defaultMethod, "nt_sson"))
            {
                config.SingleSignOn.DefaultMethod = true;
                ((SingleSignOnLogon)config.SingleSignOn).CredentialType = SSOnCredentialType.NT;
                methodSet = true;
            }
            else if (EqualIgnoreCase(defaultMethod, "smartcard_prompt"))
            {
                config.SmartcardPrompt.DefaultMethod = true;
                methodSet = true;
            }
            else if (EqualIgnoreCase(defaultMethod, "smartcard_sson"))
            {
                ISmartcardSingleSignOn smartcardSso = config.SmartcardSingleSignOn;
                smartcardSso.DefaultMethod = true;
                methodSet = true;
            }
            return methodSet;
        }

        /// <summary>
        /// Turns the filtered method list into the Enabled flags of the five logon methods.
        /// </summary>
        private static void EnableLogonMethods(ILogon config, string[] enabledMethods, ErrorRecorder errorRecorder, string element)
        {
            // Every method is cleared first, so only methods named in the list end up enabled.
            // With an empty list all stay disabled, even though single sign-on was marked as the
            // default.
            config.Anonymous.Enabled = false;
            config.Prompt.Enabled = false;
            config.SingleSignOn.Enabled = false;
            config.SmartcardPrompt.Enabled = false;
            config.SmartcardSingleSignOn.Enabled = false;

            // Runs after SetDefaultLogonMethod, so it can change the credential type the default
            // chose. With the list "nt_sson, sson", the default sets NT, then this loop sets NT
            // and then NTLM, and NTLM is what remains.
            foreach (string enabledMethod in enabledMethods)
            {
                // Each entry is matched ignoring case. A name with no branch is passed over
                // without recording an error, since the list was already filtered.
                if (EqualIgnoreCase(enabledMethod, "anonymous"))
                {
                    config.Anonymous.Enabled = true;
                }
                else if (EqualIgnoreCase(enabledMethod, "prompt"))
                {
                    config.Prompt.Enabled = true;
                }
                else if (EqualIgnoreCase(enabledMethod, "sson"))
                {
                    config.SingleSignOn.Enabled = true;
                    ((SingleSignOnLogon)config.SingleSignOn).CredentialType = SSOnCredentialType.NTLM;
                }
                else if (EqualIgnoreCase(enabledMethod, "nt_sson"))
                {
                    config.SingleSignOn.Enabled = true;
                    ((SingleSignOnLogon)config.SingleSignOn).CredentialType = SSOnCredentialType.NT;
                }
                else if (EqualIgnoreCase(enabledMethod, "smartcard_prompt"))
                {
                    config.SmartcardPrompt.Enabled = true;
                }
                else if (EqualIgnoreCase(enabledMethod, "smartcard_sson"))
                {
                    config.SmartcardSingleSignOn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Reads which settings tabs are shown. For each hidden tab it locks the settings that tab
        /// would edit.
        /// </summary>
        private static void BuildUISettings(IUserInterface config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string serverSettingsElement = PNAClientKeys.SERVER_SETTINGS_TAB;
            string shortcutDisplaySettingsElement = PNAClientKeys.SHORTCUT_DISPLAY_SETTINGS_TAB;
            string reconnectSettingsElement = PNAClientKeys.RECONNECT_SETTINGS_TAB;
            string refreshSettingsElement = PNAClientKeys.REFRESH_SETTINGS_TAB;

            // A missing tab setting keeps the tab shown. A bad value records error 2 and also
            // keeps it shown.
            bool serverSettingsTab = ParseBool(settings.GetValue(serverSettingsElement), true, errorRecorder, serverSettingsElement);
            bool shortcutDisplaySettingsTab = ParseBool(settings.GetValue(shortcutDisplaySettingsElement), true, errorRecorder, shortcutDisplaySettingsElement);
            // Unlike the other tabs, the refresh tab is hidden unless it is explicitly set to
            // true.
            bool refreshSettingsTab = ParseBool(settings.GetValue(refreshSettingsElement), false, errorRecorder, refreshSettingsElement);
            bool reconnectSettingsTab = ParseBool(settings.GetValue(reconnectSettingsElement), true, errorRecorder, reconnectSettingsElement);

            // Hiding the server settings tab locks the configuration source location and stops
            // users from changing the logon mode.
            if (!serverSettingsTab)
            {
                IRedirectableURL cs = config.ConfigSource;

                cs.Modifiable = false;
                cs.ForceDefault = true;
                config.LogonMode.Modifiable = false;
            }
            if (!shortcutDisplaySettingsTab)
            {
                IShortcutDisplay display = config.ShortcutDisplay;
                IStartMenu sm = display.MenuConfig;
                IDesktop d = display.DesktopConfig;
                ISystemTray st = display.SysTrayConfig;

                // The start menu and desktop lock both their on/off switch and their folder name.
                sm.Enabled.Modifiable = false;
                sm.Enabled.ForceDefault = true;
                sm.FolderName.Modifiable = false;
                sm.FolderName.ForceDefault = true;

                d.Enabled.Modifiable = false;
                d.Enabled.ForceDefault = true;
                d.FolderName.Modifiable = false;
                d.FolderName.ForceDefault = true;

                // For the system tray only Modifiable is cleared. Its ForceDefault keeps whatever
                // value it already had.
                st.Enabled.Modifiable = false;
            }
            if (!refreshSettingsTab)
            {
                IRefreshPolicy ra = config.RefreshAppsPolicy;
                ra.OnApplicationEnumeration.Modifiable = false;
                ra.OnApplicationEnumeration.ForceDefault = true;
                ra.OnApplicationLaunch.Modifiable = false;
                ra.OnApplicationLaunch.ForceDefault = true;
                // For polling only Modifiable is cleared. The parsed poll period and enabled flag
                // are left as they are.
                ra.Poll.Modifiable = false;
            }
            if (!reconnectSettingsTab)
            {
                // Hiding the reconnect tab sets Modifiable false and ForceDefault true on both
                // reconnect options, without changing their Value.
                IReconnect rc = config.Reconnect;
                rc.FromButton.Modifiable = false;
                rc.FromButton.ForceDefault = true;
                rc.FromLogon.Modifiable = false;
                rc.FromLogon.ForceDefault = true;
            }
        }

        /// <summary>
        /// Fills the special folder redirection flags, which depend on the configuration version as
        /// well as on the document.
        /// </summary>
        private static void BuildSpecialFolderRedirectionOptions(IVersion version, XmlNode node, Obrotro.WI.Configuration.PNAClient.Session.ISpecialFolderRedirection config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Special folder redirection is read only for 5.0 and later, from under the session
            // options node. Earlier versions always get it switched off.
            if (version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
            {
                XmlNode specialFolderRedirectionNode = settings.GetSingleNode(node, PNAClientKeys.SPECIAL_FOLDER_REDIRECTION_NAME);
                // A missing attribute or value gives false for both flags. Errors name only the
                // attribute or field, with no element path.
                config.Customizable = ParseBool(settings.GetAttributeValue(specialFolderRedirectionNode, "modifiable"),
                                                      false, errorRecorder, "modifiable");
                config.Enabled = ParseBool(settings.GetValue(specialFolderRedirectionNode, PNAClientKeys.ENABLED_NAME),
                                                      false, errorRecorder, PNAClientKeys.ENABLED_NAME);
            }
            else
            {
                config.Customizable = false;
                config.Enabled = false;
            }
        }

        /// <summary>
        /// Reads the backup locations, keeping at most MaximumNumOfPaths of them.
        /// </summary>
        private static void BuildFailover(IFailover config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            XmlNode failoverNode = settings.GetSingleNode(PNAClientKeys.FAILOVER_ELEMENT);
            // Without a failover element, BackupPaths is left as it was.
            if (null != failoverNode)
            {
                // Once the failover element exists, BackupPaths is always replaced, so an element
                // with no locations leaves an empty collection.
                string[] urls = settings.GetValues(PNAClientKeys.FAILOVER_LOCATION_ELEMENT);

                // Paths beyond MaximumNumOfPaths record error 17 and are dropped. For example,
                // with a maximum of 3 and 5 locations, the first 3 are kept in document order.
                if (urls.Length > config.MaximumNumOfPaths)
                {
                    errorRecorder.RecordPNAClientParseError(17,
                        PNAClientKeys.FAILOVER_ELEMENT, 
                        urls.ToString());
                }

                // A maximum of 0 or less makes count 0 or less, so the loop runs no times and no
                // paths are kept.
                int count = Math.Min(config.MaximumNumOfPaths, urls.Length);

                StringCollection bakPaths = new StringCollection();

                for (int i = 0; i < count; i++)
                    bakPaths.Add(urls[i]);

                // A new collection is assigned rather than added to the existing one.
                config.BackupPaths = bakPaths;
            }
        }

        /// <summary>
        /// Desktop, start menu and system tray are read in that order, each from its own elements.
        /// </summary>
        private static void BuildShortcutDisplaySettings(IShortcutDisplay config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            BuildDesktopSettings(config.DesktopConfig, settings, errorRecorder);
            BuildStartMenuSettings(config.MenuConfig, settings, errorRecorder);
            BuildSysTraySettings(config.SysTrayConfig, settings, errorRecorder);
        }

        /// <summary>
        /// Reads the desktop shortcut switch, the folder name and the folder icon location, each
        /// with its own modifiable and forcedefault attributes.
        /// </summary>
        private static void BuildDesktopSettings(IDesktop config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string enabledElement = PNAClientKeys.DESKTOP_DISPLAY_ENABLED_ELEMENT;
            string modifiableAttribute = "modifiable";
            string forceDefaultAttribute = "forcedefault";
            string redirectNowAttribute = "RedirectNow";
            string replaceServerLocationAttribute = "replaceServerLocation";
            XmlNode enabledNode = settings.GetSingleNode(enabledElement);

            IUserSettableBoolean enabled = config.Enabled;
            if (enabledNode == null)
            {
                // Desktop shortcuts default to off, while the start menu and system tray default
                // to on.
                enabled.Value = false;
                enabled.Modifiable = true;
                enabled.ForceDefault = false;
            }
            else
            {
                string enabledStr = settings.GetValue(enabledNode);
                // Text that is present but empty or invalid records error 2 and leaves desktop
                // shortcuts off.
                enabled.Value = ParseBool(enabledStr, false, errorRecorder, enabledElement);
                string m = settings.GetAttributeValue(enabledNode, modifiableAttribute);
                // Modifiable defaults to true and ForceDefault to false, the same values used when
                // the element is missing.
                enabled.Modifiable = ParseBool(m, true, errorRecorder, enabledElement, modifiableAttribute);
                string fd = settings.GetAttributeValue(enabledNode, forceDefaultAttribute);
                enabled.ForceDefault = ParseBool(fd, false, errorRecorder, enabledElement, forceDefaultAttribute);
            }

            string folderElement = PNAClientKeys.DESKTOP_FOLDER_NAME_ELEMENT;
            XmlNode folderNode = settings.GetSingleNode(folderElement);

            IUserSettableString folder = config.FolderName;
            if (folderNode == null)
            {
                folder.Value = "";
                folder.Modifiable = true;
                folder.ForceDefault = false;
            }
            else
            {
                // The folder text is stored exactly as GetValue returns it, without trimming.
                folder.Value = settings.GetValue(folderNode);
                string m = settings.GetAttributeValue(folderNode, modifiableAttribute);
                folder.Modifiable = ParseBool(m, true, errorRecorder, folderElement, modifiableAttribute);
                string fd = settings.GetAttributeValue(folderNode, forceDefaultAttribute);
                folder.ForceDefault = ParseBool(fd, false, errorRecorder, folderElement, forceDefaultAttribute);
            }

            string iconElement = PNAClientKeys.DESKTOP_FOLDER_ICON_LOC_ELEMENT;
            XmlNode iconNode = settings.GetSingleNode(iconElement);

            IRedirectableURL icon = config.FolderIconLocation;
            if (iconNode == null)
            {
                icon.FullUrl = "";
                icon.Modifiable = true;
                icon.ForceDefault = false;
                // Without an icon element there is no icon URL, and the icon is not redirected.
                icon.RedirectNow = false;
            }
            else
            {
                string m = settings.GetAttributeValue(iconNode, modifiableAttribute);
                icon.Modifiable = ParseBool(m, true, errorRecorder, iconElement, modifiableAttribute);

                string fd = settings.GetAttributeValue(iconNode, forceDefaultAttribute);
                icon.ForceDefault = ParseBool(fd, false, errorRecorder, iconElement, forceDefaultAttribute);

                string rn = settings.GetAttributeValue(iconNode, redirectNowAttribute);
                icon.RedirectNow = ParseBool(rn, false, errorRecorder, iconElement, redirectNowAttribute);

                //Check icon location format
                string rp = settings.GetAttributeValue(iconNode, replaceServerLocationAttribute);

                string fileLoc = settings.GetValue(iconNode);
                string temp = fileLoc.ToUpper();

                bool startswithHttps = temp.StartsWith("https://".ToUpper());
                bool startswithHttp = temp.StartsWith("http://".ToUpper());
                // FullUrl is emptied first, and only a plain absolute URL sets it again below.
                icon.FullUrl = "";
                if (!(startswithHttps || startswithHttp))
                {
                    // An empty location is not an error. Any other text without an http or https
                    // prefix records error 10 and leaves the URL empty.
                    if (string.Empty != fileLoc)
                        errorRecorder.RecordPNAClientParseError(10, iconElement, fileLoc);
                }
                else if (rp != null && ParseBool(rp, true, errorRecorder, iconElement, replaceServerLocationAttribute))
                {
                    int prefixLength = (startswithHttps ? "https://" : "http://").Length;
                    string truncated = fileLoc.Remove(0, prefixLength);

                    // The token must appear in exactly this case, even though the scheme in front
                    // of it may be in any case.
                    if (!truncated.StartsWith("[SERVER_AND_PATH]/"))
                    {
                        errorRecorder.RecordPNAClientParseError(10, iconElement, fileLoc);
                    }
                    else
                    {
                        // The cast requires the concrete RedirectableURL type behind
                        // config.FolderIconLocation.
                        RedirectableURL castIcon = (RedirectableURL)icon;
                        castIcon.SetRelativeProtocol(startswithHttps);
                        castIcon.FileName = truncated.Remove(0, "[SERVER_AND_PATH]".Length + 1);
                    }
                }
                else
                {
                    // With replaceServerLocation missing or false, the absolute URL is stored as
                    // written.
                    icon.FullUrl = fileLoc;
                }
            }
        }

        private static void BuildStartMenuSettings(IStartMenu config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string enabledElement = PNAClientKeys.MENU_DISPLAY_ENABLED_ELEMENT;
            string modifiableAttribute = "modifiable";
            string forceDefaultAttribute = "forcedefault";
            XmlNode enabledNode = settings.GetSingleNode(enabledElement);

            IUserSettableBoolean enabled = config.Enabled;
            if (enabledNode == null)
            {
                // Start menu shortcuts default to on.
                enabled.Value = true;
                enabled.Modifiable = true;
                enabled.ForceDefault = false;
            }
            else
            {
                string val = settings.GetValue(enabledNode);
                // Unlike the desktop setting, an invalid value here falls back to on.
                enabled.Value = ParseBool(val, true, errorRecorder, enabledElement);
                string m = settings.GetAttributeValue(enabledNode, modifiableAttribute);
                enabled.Modifiable = ParseBool(m, true, errorRecorder, enabledElement, modifiableAttribute);
                string fd = settings.GetAttributeValue(enabledNode, forceDefaultAttribute);
                enabled.ForceDefault = ParseBool(fd, false, errorRecorder, enabledElement, forceDefaultAttribute);
            }

            string folderElement = PNAClientKeys.MENU_FOLDER_ELEMENT;
            XmlNode folderNode = settings.GetSingleNode(PNAClientKeys.MENU_FOLDER_ELEMENT);

            IUserSettableString folder = config.FolderName;
            if (folderNode == null)
            {
                folder.Value = "";
                folder.Modifiable = true;
                folder.ForceDefault = false;
                config.InProgramsMenu = true;
            }
            else
            {
                folder.Value = settings.GetValue(folderNode);
                string m = settings.GetAttributeValue(folderNode, modifiableAttribute);
                folder.Modifiable = ParseBool(m, true, errorRecorder, folderElement, modifiableAttribute);
                string fd = settings.GetAttributeValue(folderNode, forceDefaultAttribute);
                folder.ForceDefault = ParseBool(fd, false, errorRecorder, folderElement, forceDefaultAttribute);

                // The root attribute is read only when the folder element exists.
                string root = settings.GetAttributeValue(folderNode, "root");
                // The check is case-sensitive. Any root other than exactly "programs", or no root
                // at all, places the folder outside the programs menu. With no folder element the
                // folder goes inside it.
                config.InProgramsMenu = "programs".Equals(root);
            }
        }

        private static void BuildSysTraySettings(ISystemTray config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string enabledElement = PNAClientKeys.SYS_TRAY_ENABLED_ELEMENT;
            string modifiableAttribute = "modifiable";
            string forceDefaultAttribute = "forcedefault";
            XmlNode enabledNode = settings.GetSingleNode(enabledElement);

            IUserSettableBoolean enabled = config.Enabled;
            if (enabledNode == null)
            {
                enabled.Value = true;
                enabled.Modifiable = true;
                enabled.ForceDefault = false;
            }
            else
            {
                string val = settings.GetValue(enabledNode);
                // A bad value falls back to on, as it does for the start menu.
                enabled.Value = ParseBool(val, true, errorRecorder, enabledElement);
                string m = settings.GetAttributeValue(enabledNode, modifiableAttribute);
                enabled.Modifiable = ParseBool(m, true, errorRecorder, enabledElement, modifiableAttribute);
                string fd = settings.GetAttributeValue(enabledNode, forceDefaultAttribute);
                enabled.ForceDefault = ParseBool(fd, false, errorRecorder, enabledElement, forceDefaultAttribute);
            }
        }

        private static void BuildDISettings(IDesktopIntegration config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string element;
            element = PNAClientKeys.DI_START_MENU_ELEMENT;
            string startMenuStr = settings.GetValue(element);
            // A missing value gives Add. An unknown value records error 4 and also gives Add.
            config.StartMenu = ParseDIOption(startMenuStr, DesktopIntegrationOptions.Add, errorRecorder, element);

            element = PNAClientKeys.DI_DESKTOP_ELEMENT;
            string desktopStr = settings.GetValue(element);
            // The desktop option follows the same rule as the start menu and defaults to Add.
            config.Desktop = ParseDIOption(desktopStr, DesktopIntegrationOptions.Add, errorRecorder, element);
        }

        /// <summary>
        /// Fills the session template and display options. If the session options element is
        /// missing, everything is reset to defaults.
        /// </summary>
        private static void BuildSessionSettings(IVersion version, ISession config, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            XmlNode ssn = settings.GetSingleNode(PNAClientKeys.SESSION_OPTIONS_ELEMENT);
            // Without session options, every session sub-setting gets its default. Window size is
            // simply marked as not customizable.
            if (ssn == null)
            {
                BuildDefaultSessionSettings(config);
                return;
            }
            string str = settings.GetValue(PNAClientKeys.SESSION_TEMPLATE_FILE_ELEMENT);
            // A missing template element gives "default.ica". A present one is trimmed.
            config.TemplateFile = (str == null) ? "default.ica" : str.Trim();

            // Each reader below resets its object before reading the document, so nothing from an
            // earlier fill of the same object survives.
            BuildTransparentKeyPassthroughOptions(config.KeyPassthroughConfig, settings, errorRecorder);
            BuildAudioOptions(config.AudioConfig, settings, errorRecorder);
            BuildColorOptions(config.ColorConfig, settings, errorRecorder);
            BuildWindowSizeOptions(config.WindowSizeConfig, settings, errorRecorder);
            // The special folder reader is the only one here that needs both the version and the
            // session options node.
            BuildSpecialFolderRedirectionOptions(version, ssn, config.SpecialFolderRedirectionConfig, settings, errorRecorder);
        }

        private static void BuildDefaultSessionSettings(ISession config)
        {
            // These are the values the readers give when the session options element exists but
            // all its children are missing. The one difference is window size: its modes, areas
            // and sizes are not cleared here.
            config.TemplateFile = "default.ica";
            BuildDefaultTransparentKeyPassthroughOptions(config.KeyPassthroughConfig);
            BuildDefaultAudioOptions(config.AudioConfig);
            BuildDefaultColorOptions(config.ColorConfig);
            BuildDefaultSpecialFolderRedirectionOptions(config.SpecialFolderRedirectionConfig);
            config.WindowSizeConfig.Customizable = false;
        }

        private static void BuildDefaultTransparentKeyPassthroughOptions(ITransparentKeyPassthrough tkp)
        {
            // UseServerDefault on with every specific flag off is the neutral starting state. The
            // audio and color defaults below follow the same pattern.
            tkp.UseServerDefault = true;
            tkp.Local = false;
            tkp.Remote = false;
            tkp.FullScreenOnly = false;
        }

        private static void BuildDefaultAudioOptions(IAudio audio)
        {
            audio.UseServerDefault = true;
            audio.Off = false;
            audio.Low = false;
            audio.Medium = false;
            audio.High = false;
        }

        private static void BuildDefaultColorOptions(IColor color)
        {
            color.UseServerDefault = true;
            color.Colors16 = false;
            color.Colors256 = false;
            color.HighColor = false;
            color.TrueColor = false;
        }

        private static void BuildDefaultSpecialFolderRedirectionOptions(Obrotro.WI.Configuration.PNAClient.Session.ISpecialFolderRedirection specialFolderRedirection)
        {
            specialFolderRedirection.Customizable = false;
            specialFolderRedirection.Enabled = false;
        }

        private static void BuildTransparentKeyPassthroughOptions(ITransparentKeyPassthrough tkp, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Server defaults are restored first. UseServerDefault stays true only if no
            // recognised value appears, and several values may be combined, for example LOCAL and
            // REMOTE together.
            BuildDefaultTransparentKeyPassthroughOptions(tkp);

            string element = PNAClientKeys.SESSION_KEY_PASSTHROUGH_ELEMENT;
            foreach (string value in settings.GetValues(element))
            {
                // Each value is trimmed and upper-cased, so " local " and "Local" both match
                // LOCAL. An error keeps the trimmed text in its original case.
                string option = value.Trim().ToUpper();
                if (option.Equals("LOCAL"))
                {
                    tkp.Local = true;
                    tkp.UseServerDefault = false;
                }
                else if (option.Equals("REMOTE"))
                {
                    tkp.Remote = true;
                    tkp.UseServerDefault = false;
                }
                else if (option.Equals("FULLSCREENONLY"))
                {
                    tkp.FullScreenOnly = true;
                    tkp.UseServerDefault = false;
                }
                else
                {
                    const int errorNum = 6;
                    // An unknown value is reported with error 6 but does not undo options already
                    // set from earlier values.
                    errorRecorder.RecordPNAClientParseError(errorNum, element, value.Trim());
                }
            }
        }

        private static void BuildAudioOptions(IAudio audio, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Same pattern as key passthrough: the levels can be combined, and unknown values
            // record error 7.
            BuildDefaultAudioOptions(audio);

            string element = PNAClientKeys.SESSION_AUDIO_ELEMENT;
            // For the values LOW and LOUD, Low is set, UseServerDefault becomes false, and LOUD is
            // recorded as error 7.
            foreach (string value in settings.GetValues(element))
            {
                string option = value.Trim().ToUpper();
                if (option.Equals("OFF"))
                {
                    audio.Off = true;
                    audio.UseServerDefault = false;
                }
                else if (option.Equals("LOW"))
                {
                    audio.Low = true;
                    audio.UseServerDefault = false;
                }
                else if (option.Equals("MEDIUM"))
                {
                    audio.Medium = true;
                    audio.UseServerDefault = false;
                }
                else if (option.Equals("HIGH"))
                {
                    audio.High = true;
                    audio.UseServerDefault = false;
                }
                else
                {
                    const int errorNum = 7;
                    errorRecorder.RecordPNAClientParseError(errorNum, element, value.Trim());
                }
            }
        }

        private static void BuildColorOptions(IColor color, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            BuildDefaultColorOptions(color);

            string element = PNAClientKeys.SESSION_COLOR_ELEMENT;
            foreach (string value in settings.GetValues(element))
            {
                string option = value.Trim();
                // The comparison is exact after trimming, so "1", "2", "4" and "8" are the only
                // accepted codes. Each one sets its own flag, and anything else records error 8.
                if (option.Equals("1"))
                {
                    color.Colors16 = true;
                    color.UseServerDefault = false;
                }
                else if (option.Equals("2"))
                {
                    color.Colors256 = true;
                    color.UseServerDefault = false;
                }
                else if (option.Equals("4"))
                {
                    color.HighColor = true;
                    color.UseServerDefault = false;
                }
                else if (option.Equals("8"))
                {
                    color.TrueColor = true;
                    color.UseServerDefault = false;
                }
                else
                {
                    const int errorNum = 8;
                    // The error carries the trimmed text, so " 16 " is recorded as "16".
                    errorRecorder.RecordPNAClientParseError(errorNum, element, option);
                }
            }
        }

        private static void BuildWindowSizeOptions(IWindowSize windowSize, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Window size is customizable when at least one mode, area or size was read
            // successfully.
            windowSize.Customizable = false;
            // The three readers sit in separate if statements, so all of them run even after one
            // succeeds, and each one resets its own part.
            if (BuildWindowModeOptions(windowSize.Modes, settings, errorRecorder))
                windowSize.Customizable = true;
            if (BuildWindowAreaOptions(windowSize.Areas, settings, errorRecorder))
                windowSize.Customizable = true;
            if (BuildWindowSizeOptions(windowSize.Sizes, settings, errorRecorder))
                windowSize.Customizable = true;
        }

        private static bool BuildWindowModeOptions(IMode mode, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Both modes are cleared first, so only modes named in this document remain set.
            mode.Seamless = false;
            mode.Fullscreen = false;

            string element = PNAClientKeys.SESSION_MODE_ELEMENT;
            foreach (string value in settings.GetValues(element))
            {
                // Unlike the other option lists, the error here records the upper-cased value
                // rather than the text as written.
                string option = value.ToUpper().Trim();
                if (option.Equals("SEAMLESS"))
                    mode.Seamless = true;
                else if (option.Equals("FULLSCREEN"))
                    mode.Fullscreen = true;
                else
                    errorRecorder.RecordPNAClientParseError(9, element, option);
            }
            // Returns true when at least one recognised mode was found.
            return (mode.Seamless || mode.Fullscreen);
        }

        private static bool BuildWindowAreaOptions(IAreaList list, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // The list is cleared first, so only areas from this document remain. A non-numeric
            // value records error 1 under the percent name and is skipped.
            list.RemoveAllAreas();

            bool customizable = false;
            foreach (string value in settings.GetValues(PNAClientKeys.SESSION_AREA_ELEMENT))
            {
                try
                {
                    // Each value that parses is passed to AddArea in document order.
                    list.AddArea(int.Parse(value.Trim()));
                    customizable = true;
                }
                catch (FormatException)
                {
                    errorRecorder.RecordPNAClientParseError(1, PNAClientKeys.PERCENT_NAME, value.Trim());
                }
            }
            return customizable;
        }

        /// <summary>
        /// Reads each size node's width and height into the dimensions list, and reports whether at
        /// least one pair was added.
        /// </summary>
        private static bool BuildWindowSizeOptions(IDimensionsList list, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Existing sizes are removed first, just as the areas are.
            list.RemoveAllSizes();

            bool customizable = false;
            foreach (XmlNode element in settings.GetNodes(PNAClientKeys.SESSION_SIZE_ELEMENT))
            {
                // Width and height are read as child values of each size node.
                string widthStr = settings.GetValue(element, PNAClientKeys.WIDTH_NAME);
                string heightStr = settings.GetValue(element, PNAClientKeys.HEIGHT_NAME);
                const int errorNum = 1;
                // Only the first missing dimension is reported. When both are missing, only width
                // is named.
                if (widthStr == null)
                    errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.WIDTH_NAME, "");
                else if (heightStr == null)
                    errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.HEIGHT_NAME, "");
                else
                {
                    widthStr = widthStr.Trim();
                    heightStr = heightStr.Trim();

                    // The height is parsed inside the width's try, so a size is added only when
                    // both numbers parse.
                    try
                    {
                        int width = int.Parse(widthStr);
                        try
                        {
                            int height = int.Parse(heightStr);
                            list.AddSize(width, height);
                            customizable = true;
                        }
                        catch (FormatException)
                        {
                            // For width "800" and height "6x0", nothing is added and error 1 is
                            // recorded for HEIGHT_NAME with "6x0".
                            errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.HEIGHT_NAME, heightStr);
                        }
                    }
                    catch (FormatException)
                    {
                        errorRecorder.RecordPNAClientParseError(errorNum, PNAClientKeys.WIDTH_NAME, widthStr);
                    }
                }
            }
            return customizable;
        }

        private static void BuildConfigSourceSettings(IConfigurationSource cfg, PNAClientConfigurationDocument settings, string fileName, ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.CONFIG_SRC_LOCATION_ELEMENT;
            // The configuration source falls back to the configuration's own name as its file
            // name.
            BuildRedirectableURLSettings(cfg.Source, settings.GetSingleNode(element),
                settings, fileName, errorRecorder, element);

            IRefreshPolicy policy = cfg.Refresh;

            element = PNAClientKeys.CONFIG_SRC_ON_APP_ENUM_ELEMENT;
            // Refresh on enumeration and on launch for the configuration source are each read from
            // their own element, and both are off when the element is missing.
            BuildRefreshOnEventSettings(policy.OnApplicationEnumeration, element, settings, errorRecorder);

            element = PNAClientKeys.CONFIG_SRC_ON_APP_START_ELEMENT;
            BuildRefreshOnEventSettings(policy.OnApplicationLaunch, element, settings, errorRecorder);

            // Polling for the configuration source is off by default with a period of 8, while
            // enumeration polling is on by default with a period of 6.
            BuildRefreshByPollSettings(policy.Poll, PNAClientKeys.CONFIG_SRC_POLL_ELEMENT,
                false, 8, settings, errorRecorder);
        }

        private static void BuildRequestSettings(IRequests cfg, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Enumeration, resource and reconnect requests each get a main server location with
            // its own default file name. Only enumeration also has a refresh policy.
            BuildEnumerationRequestSettings(cfg.Enumeration, settings, errorRecorder);
            BuildResourceRequestSettings(cfg.Resource, settings, errorRecorder);
            BuildReconnectRequestSettings(cfg.Reconnect, settings, errorRecorder);
        }

        private static void BuildEnumerationRequestSettings(IEnumerationRequest cfg, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.ENUM_REQ_LOC_ELEMENT;
            // The placeholder "[FILE_FORMAT]" is stored unchanged as part of the default file
            // name.
            BuildRedirectableURLSettings(cfg.Server, settings.GetSingleNode(element),
                settings, "enum.[FILE_FORMAT]", errorRecorder, element);

            element = PNAClientKeys.ENUM_REQ_SC_LOC_ELEMENT;
            // The smartcard and integrated locations use BuildURLSettings, which reads no
            // modifiable, forcedefault or RedirectNow attributes, unlike the main server location.
            BuildURLSettings(cfg.SmartcardServer, settings.GetSingleNode(element),
                settings, "smartcard_enum.[FILE_FORMAT]", errorRecorder, element);

            element = PNAClientKeys.ENUM_REQ_IA_LOC_ELEMENT;
            BuildURLSettings(cfg.IntegratedServer, settings.GetSingleNode(element),
                settings, "integrated_enum.[FILE_FORMAT]", errorRecorder, element);

            IRefreshPolicy policy = cfg.Refresh;

            element = PNAClientKeys.ENUM_REQ_ON_APP_ENUM_ELEMENT;
            BuildRefreshOnEventSettings(policy.OnApplicationEnumeration, element, settings, errorRecorder);

            element = PNAClientKeys.ENUM_REQ_ON_APP_START_ELEMENT;
            BuildRefreshOnEventSettings(policy.OnApplicationLaunch, element, settings, errorRecorder);

            BuildRefreshByPollSettings(policy.Poll, PNAClientKeys.ENUM_REQ_POLL_ELEMENT,
                true, 6, settings, errorRecorder);
        }

        private static void BuildResourceRequestSettings(IRequest cfg, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.RESOURCE_REQ_LOC_ELEMENT;
            BuildRedirectableURLSettings(cfg.Server, settings.GetSingleNode(element),
                settings, "launch.[FILE_FORMAT]", errorRecorder, element);

            element = PNAClientKeys.RESOURCE_REQ_SC_LOC_ELEMENT;
            BuildURLSettings(cfg.SmartcardServer, settings.GetSingleNode(element),
                settings, "smartcard_launch.[FILE_FORMAT]", errorRecorder, element);

            element = PNAClientKeys.RESOURCE_REQ_IA_LOC_ELEMENT;
            BuildURLSettings(cfg.IntegratedServer, settings.GetSingleNode(element),
                settings, "integrated_launch.[FILE_FORMAT]", errorRecorder, element);
        }

        private static void BuildReconnectRequestSettings(IRequest cfg, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.RECONNECT_REQ_LOC_ELEMENT;
            BuildRedirectableURLSettings(cfg.Server, settings.GetSingleNode(element),
                settings, "reconnect.[FILE_FORMAT]", errorRecorder, element);

            element = PNAClientKeys.RECONNECT_REQ_SC_LOC_ELEMENT;
            BuildURLSettings(cfg.SmartcardServer, settings.GetSingleNode(element),
                settings, "smartcard_reconnect.[FILE_FORMAT]", errorRecorder, element);

            element = PNAClientKeys.RECONNECT_REQ_IA_LOC_ELEMENT;
            BuildURLSettings(cfg.IntegratedServer, settings.GetSingleNode(element),
                settings, "integrated_reconnect.[FILE_FORMAT]", errorRecorder, element);
        }

        private static void BuildChangePasswordRequestSettings(IRequest cfg, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string element = PNAClientKeys.CHANGE_PASSWORD_REQ_LOC_ELEMENT;
            // This location is read only on the 4.6 path, under the same rules as the other main
            // server locations.
            BuildRedirectableURLSettings(cfg.Server, settings.GetSingleNode(element),
                settings, "change_password.[FILE_FORMAT]", errorRecorder, element);
        }

        /// <summary>
        /// Reads a server location, which may be absolute or relative to the server through a
        /// [SERVER_AND_PATH] token, together with its three user-setting flags.
        /// </summary>
        private static void BuildRedirectableURLSettings(IRedirectableURL urlConfig, XmlNode node, PNAClientConfigurationDocument settings,
        string fileName, ErrorRecorder errorRecorder, string element)
        {
            string modifiableAttribute = "modifiable";
            string forceDefaultAttribute = "forcedefault";
            string redirectNowAttribute = "RedirectNow";
            string replaceServerLocationAttribute = "replaceServerLocation";

            if (node == null)
            {
                // Without an element, the file name takes the caller's default, the flags take
                // their defaults, and FullUrl is not set.
                urlConfig.FileName = fileName;
                urlConfig.Modifiable = true;
                urlConfig.ForceDefault = false;
                urlConfig.RedirectNow = false;
            }
            else
            {
                string configSourceStr = settings.GetValue(node);
                String temp = configSourceStr.ToUpper();
                string replaceAttr = settings.GetAttributeValue(node, replaceServerLocationAttribute);

                bool startswithHttps = temp.StartsWith("https://".ToUpper());
                bool startswithHttp = temp.StartsWith("http://".ToUpper());

                // FileName gets the default before the location is examined. A rejected location
                // or an absolute URL therefore keeps the default file name, and only the relative
                // form replaces it.
                urlConfig.FileName = fileName;
                if (!(startswithHttps || startswithHttp))
                {
                    // Unlike the desktop icon, an empty location here also records error 10.
                    errorRecorder.RecordPNAClientParseError(10, element, configSourceStr);
                }
                //Auto detect behavior
                else if (replaceAttr != null && ParseBool(replaceAttr, true, errorRecorder, element, replaceServerLocationAttribute))
                {
                    int urlLength = (startswithHttps ? "https://" : "http://").Length;
                    string truncated = configSourceStr.Remove(0, urlLength);

                    if (!truncated.StartsWith("[SERVER_AND_PATH]/"))
                    {
                        errorRecorder.RecordPNAClientParseError(10, element, configSourceStr);
                    }
                    else
                    {
                        // The cast requires the concrete RedirectableURL type. Any other
                        // IRedirectableURL implementation throws InvalidCastException here.
                        RedirectableURL castCfg = (RedirectableURL)urlConfig;
                        castCfg.SetRelativeProtocol(startswithHttps);
                        castCfg.FileName = truncated.Remove(0, "[SERVER_AND_PATH]".Length + 1);
                    }
                }
                else
                {
                    // FullUrl keeps the location exactly as written, including its original case.
                    urlConfig.FullUrl = configSourceStr;
                }

                // The attribute flags are read whether or not the location value was accepted.
                string modify = settings.GetAttributeValue(node, modifiableAttribute);
                urlConfig.Modifiable = ParseBool(modify, true, errorRecorder, element, modifiableAttribute);

                string forceDefault = settings.GetAttributeValue(node, forceDefaultAttribute);
                urlConfig.ForceDefault = ParseBool(forceDefault, false, errorRecorder, element, forceDefaultAttribute);

                string redirectNow = settings.GetAttributeValue(node, redirectNowAttribute);
                urlConfig.RedirectNow = ParseBool(redirectNow, false, errorRecorder, element, redirectNowAttribute);
            }
        }

        private static void BuildURLSettings(IURL urlConfig, XmlNode node, PNAClientConfigurationDocument settings,
            string fileName, ErrorRecorder errorRecorder, string element)
        {
            // The location rules here are the same as in BuildRedirectableURLSettings.
            string replaceServerLocationAttribute = "replaceServerLocation";

            if (node == null)
            {
                // A missing element stores only the default file name.
                urlConfig.FileName = fileName;
            }
            else
            {
                string fileLoc = settings.GetValue(node);
                string temp = fileLoc.ToUpper();
                string replaceAttr = settings.GetAttributeValue(node, replaceServerLocationAttribute);

                bool startswithHttps = temp.StartsWith("https://".ToUpper());
                bool startswithHttp = temp.StartsWith("http://".ToUpper());

                urlConfig.FileName = fileName;
                if (!(startswithHttps || startswithHttp))
                {
                    // An empty location also records error 10 here.
                    errorRecorder.RecordPNAClientParseError(10, element, fileLoc);
                }
                //Auto detect behavior
                else if (replaceAttr != null && ParseBool(replaceAttr, true, errorRecorder, element, replaceServerLocationAttribute))
                {
                    int urlLength = (startswithHttps ? "https://" : "http://").Length;
                    string truncated = fileLoc.Remove(0, urlLength);

                    if (!truncated.StartsWith("[SERVER_AND_PATH]/"))
                    {
                        errorRecorder.RecordPNAClientParseError(10, element, fileLoc);
                    }
                    else
                    {
                        // The cast requires the concrete URL type. Any other IURL implementation
                        // throws InvalidCastException here.
                        URL castCfg = (URL)urlConfig;
                        castCfg.SetRelativeProtocol(startswithHttps);
                        castCfg.FileName = truncated.Remove(0, "[SERVER_AND_PATH]".Length + 1);
                    }
                }
                else
                {
                    urlConfig.FullUrl = fileLoc;
                }
            }
        }

        private static void BuildRefreshOnEventSettings(IUserSettableBoolean cfg, string element, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string modifiableAttribute = "modifiable";
            string forceDefaultAttribute = "forcedefault";
            XmlNode n_onEnum = settings.GetSingleNode(element);
            if (null == n_onEnum)
            {
                // A missing element means refresh is off for that event, user-modifiable and not
                // forced.
                cfg.Value = false;
                cfg.Modifiable = true;
                cfg.ForceDefault = false;
            }
            else
            {
                // When the element is present, its text parses with a default of false, so empty
                // or invalid text records error 2 and leaves refresh off.
                cfg.Value = ParseBool(settings.GetValue(n_onEnum), false, errorRecorder, element);

                string modify = settings.GetAttributeValue(n_onEnum, modifiableAttribute);
                cfg.Modifiable = ParseBool(modify, true, errorRecorder, element, modifiableAttribute);

                string forceDefault = settings.GetAttributeValue(n_onEnum, forceDefaultAttribute);
                cfg.ForceDefault = ParseBool(forceDefault, false, errorRecorder, element, forceDefaultAttribute);
            }
        }

        private static void BuildRefreshByPollSettings(IPolling cfg, string element, bool enableDefault, int periodDefault,
            PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            XmlNode node = settings.GetSingleNode(element);

            // A missing poll element takes the caller's defaults and leaves ForceDefault alone,
            // because IPolling is given no such flag here.
            if (null == node)
            {
                cfg.Enabled = enableDefault;
                cfg.Modifiable = true;
                cfg.Period = periodDefault;
                return;
            }

            // enabled is read as a child value of the poll element. A bad value records error 2
            // and takes the caller's default.
            string enabledStr = settings.GetValue(node, PNAClientKeys.ENABLED_NAME);
            cfg.Enabled = ParseBool(enabledStr, enableDefault, errorRecorder, element);

            string periodStr = settings.GetValue(node, PNAClientKeys.PERIOD_NAME);
            int period = periodDefault;
            if (null != periodStr)
            {
                try
                {
                    // periodStr is not trimmed first, but int.Parse itself allows leading and
                    // trailing white space.
                    period = int.Parse(periodStr);
                }
                catch (FormatException)
                {
                    errorRecorder.RecordPNAClientParseError(1, PNAClientKeys.PERIOD_NAME, periodStr);
                }
            }
            // A negative period records error 1 and leaves Period as it was, not at periodDefault.
            // A period that fails to parse stays at periodDefault, which is not negative, so it is
            // stored. Zero is accepted.
            if (period < 0)
            {
                errorRecorder.RecordPNAClientParseError(1, PNAClientKeys.PERIOD_NAME, periodStr);
            }
            else
            {
                cfg.Period = period;
            }

            string modifyStr = settings.GetAttributeValue(node, "modifiable");
            string forceDefaultStr = settings.GetAttributeValue(node, "forcedefault");
            // Both attributes are parsed even when only one is used, so an invalid value in either
            // records error 2. The parsed forcedefault only feeds Modifiable and is not stored.
            bool modify = ParseBool(modifyStr, true, errorRecorder, element, "modifiable");
            bool forceDefault = ParseBool(forceDefaultStr, false, errorRecorder, element, "forcedefault");
            // If only forcedefault is given, Modifiable is its inverse. For example,
            // forcedefault="true" alone gives Modifiable false, and neither attribute gives
            // Modifiable true. Whenever modifiable is present it wins, whatever forcedefault says.
            if (null == modifyStr && null != forceDefaultStr)
            {
                cfg.Modifiable = false == forceDefault;
            }
            else
            {
                cfg.Modifiable = modify;
            }
        }

        private static void BuildReconnectSettings(IReconnect cfg, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            // Reconnect from logon and reconnect from the button follow the same rules, each read
            // from its own element.
            BuildReconnectOptionSettings(cfg.FromLogon, PNAClientKeys.RECONNECT_FROM_LOGON_ELEMENT, settings, errorRecorder);
            BuildReconnectOptionSettings(cfg.FromButton, PNAClientKeys.RECONNECT_FROM_BUTTON_ELEMENT, settings, errorRecorder);
        }

        /// <summary>
        /// Combines the active and disconnected fields into a single ReconnectOption value, then
        /// reads the two user-setting flags.
        /// </summary>
        private static void BuildReconnectOptionSettings(IUserSettableReconnectOption cfg, string element, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            XmlNode n = settings.GetSingleNode(element);

            if (null == n)
            {
                // Without the element, the option is All, user-modifiable and not forced.
                cfg.Value = ReconnectOption.All;
                cfg.Modifiable = true;
                cfg.ForceDefault = false;
            }
            else
            {
                string f1 = PNAClientKeys.ACTIVE_NAME;
                // Errors for this option are recorded under "element/field" paths rather than as a
                // separate attribute name.
                string e1 = element + "/" + f1;
                // active and disconnected are child values of the option element, and each
                // defaults to true when absent.
                string a = settings.GetValue(n, f1);
                bool b1 = ParseBool(a, true, errorRecorder, e1);

                string f2 = PNAClientKeys.DISCONNECTED_NAME;
                string e2 = element + "/" + f2;
                string c = settings.GetValue(n, f2);
                bool b2 = ParseBool(c, true, errorRecorder, e2);

                // active wins: if it is true the result is All whatever disconnected says. Both
                // fields default to true, so giving only active="false" yields DisconnectedOnly,
                // and both false yields Neither.
                if (b1)
                {
                    cfg.Value = ReconnectOption.All;
                }
                else if (b2)
                {
                    cfg.Value = ReconnectOption.DisconnectedOnly;
                }
                else
                {
                    cfg.Value = ReconnectOption.Neither;
                }

                string f3 = "modifiable";
                string e3 = element + "/" + f3;
                string c3 = settings.GetAttributeValue(n, f3);
                // The attribute errors also use the element/field path, for example
                // ".../modifiable".
                cfg.Modifiable = ParseBool(c3, true, errorRecorder, e3);

                string f4 = "forcedefault";
                string e4 = element + "/" + f4;
                string c4 = settings.GetAttributeValue(n, f4);
                cfg.ForceDefault = ParseBool(c4, false, errorRecorder, e4);
            }
        }

        private static void BuildShortcutRemovalSettings(IShortcutRemoval cfg, PNAClientConfigurationDocument settings, ErrorRecorder errorRecorder)
        {
            string exitElement = PNAClientKeys.SHORTCUT_REMOVAL_ON_EXIT_ELEMENT;
            string logoffElement = PNAClientKeys.SHORTCUT_REMOVAL_ON_LOGOFF_ELEMENT;
            string refreshElement = PNAClientKeys.SHORTCUT_REMOVAL_REFRESH_ELEMENT;

            // Each of these flags defaults to false when its element is missing or its text is
            // invalid.
            cfg.OnExit = ParseBool(settings.GetValue(exitElement), false, errorRecorder, exitElement);
            cfg.OnLogoff = ParseBool(settings.GetValue(logoffElement), false, errorRecorder, logoffElement);
            cfg.DeleteUserShortcuts = ParseBool(settings.GetValue(refreshElement), false, errorRecorder, refreshElement);

            string element = PNAClientKeys.REFRESH_APP_NAME;
            string attribute = "directoryDepth";
            // The attribute is read from the refresh element, the same one whose text sets
            // DeleteUserShortcuts.
            string s = settings.GetAttributeValue(refreshElement, attribute);
            const int errorNum = 1;
            if (s == null)
            {
                // A missing directoryDepth attribute means depth 0. A negative or non-numeric
                // value records error 1 under REFRESH_APP_NAME and also falls back to 0.
                cfg.FolderDepth = 0;
            }
            else
            {
                // The value is trimmed before parsing, so " 2 " gives a depth of 2.
                s = s.Trim();
                try
                {
                    cfg.FolderDepth = int.Parse(s);
                    if (cfg.FolderDepth < 0)
                    {
                        errorRecorder.RecordPNAClientParseError(errorNum, element, attribute, s);
                        cfg.FolderDepth = 0;
                    }
                }
                catch(FormatException)
                {
                    errorRecorder.RecordPNAClientParseError(errorNum, element, attribute, s);
                    cfg.FolderDepth = 0;
                }
            }
        }

        private static DesktopIntegrationOptions ParseDIOption(string s, DesktopIntegrationOptions defaultValue, ErrorRecorder errorRecorder, string elementName)
        {
            // Missing text gives the default silently. ADD, IGNORE and REPLACE match in any case
            // but are not trimmed, so " add" records error 4.
            if (s == null)
            {
                return defaultValue;
            }
            else if (s.ToUpper().Equals("ADD"))
            {
                return DesktopIntegrationOptions.Add;
            }
            else if (s.ToUpper().Equals("IGNORE"))
            {
                return DesktopIntegrationOptions.Ignore;
            }
            else if (s.ToUpper().Equals("REPLACE"))
            {
                return DesktopIntegrationOptions.Replace;
            }
            else
            {
                const int errorNum = 4;
                errorRecorder.RecordPNAClientParseError(errorNum, elementName, s);
                return defaultValue;
            }
        }

        /// <summary>
        /// A missing value returns the default silently. Anything other than true or false in any
        /// case, including an empty value, records error 2 and returns the default.
        /// </summary>
        private static bool ParseBool(string s, bool defaultValue, ErrorRecorder errorRecorder, string elementName)
        {
            // The text is not trimmed, so " true" counts as invalid. The overload below follows
            // the same rule.
            if (s == null)
            {
                return defaultValue;
            }
            else if (s.ToUpper().Equals("TRUE"))
            {
                return true;
            }
            else if (s.ToUpper().Equals("FALSE"))
            {
                return false;
            }
            else
            {
                const int errorNum = 2;
                errorRecorder.RecordPNAClientParseError(errorNum, elementName, s);
                return defaultValue;
            }
        }

        /// <summary>
        /// Same rule, but the error names the element and the attribute separately.
        /// </summary>
        private static bool ParseBool(string s, bool defaultValue, ErrorRecorder errorRecorder, string elementName, string attributeName)
        {
            if (s == null)
            {
                return defaultValue;
            }
            else if (s.ToUpper().Equals("TRUE"))
            {
                return true;
            }
            else if (s.ToUpper().Equals("FALSE"))
            {
                return false;
            }
            else
            {
                const int errorNum = 2;
                errorRecorder.RecordPNAClientParseError(errorNum, elementName, attributeName, s);
                return defaultValue;
            }
        }

        /// <summary>
        /// A missing value gives Logoff silently, and an unrecognised one records error 3 and gives
        /// Logoff.
        /// </summary>
        private static SmartcardRemovalOptions ParseSmartcardRemovalOption(string s, ErrorRecorder errorRecorder, string element, string attribute)
        {
            if (s == null)
            {
                return SmartcardRemovalOptions.Logoff;
            }
            else if (s.ToUpper().Equals("LOGOFF"))
            {
                return SmartcardRemovalOptions.Logoff;
            }
            else if (s.ToUpper().Equals("DISCONNECT"))
            {
                return SmartcardRemovalOptions.Disconnect;
            }
            else
            {
                const int errorNum = 3;
                errorRecorder.RecordPNAClientParseError(errorNum, element, attribute, s);
                return SmartcardRemovalOptions.Logoff;
            }
        }

        /// <summary>
        /// The comparison ignores case through String.Compare with ignoreCase set to true.
        /// </summary>
        private static bool EqualIgnoreCase(string a, string b)
        {
            // The comparison ignores case, and two nulls count as equal.
            return 0 == String.Compare(a, b, true);
        }

        private static bool IsInList(string element, IEnumerable list)
        {
            // A linear search that stops at the first match ignoring case.
            foreach (string o in list)
            {
                if (EqualIgnoreCase(element, o))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Duplicates are kept. Every source entry goes either to the result or to badValues, never
        /// to both.
        /// </summary>
        private static string[] FilterStrings(IEnumerable source, IEnumerable filter, out List<string> badValues)
        {
            ArrayList filtered = new ArrayList();
            badValues = new List<string>();
            
            foreach (string str in source)
            {
                if (IsInList(str, filter))
                {
                    filtered.Add(str);
                }
                else
                {
                    badValues.Add(str);
                }
            }
            // An empty source gives an empty array, which the logon reader treats as no valid
            // method.
            return (string[])filtered.ToArray(typeof(String));
        }

        /// <summary>
        /// Records one error for each rejected value, in the order the values were found.
        /// </summary>
        private static void LogErrors(ErrorRecorder errorRecorder, int errorNum, string element, List<string> badValues)
        {
            foreach (string badValue in badValues)
            {
                errorRecorder.RecordPNAClientParseError(errorNum, element, badValue);
            }
        }
    }
}
