/*
 * Defines the element names, attribute names and allowed values of the PNA client's XML
 * configuration document, and builds from them slash-separated paths that lead from the root
 * element down to each setting. Fixed values are compile-time constants. Element names, child-name
 * lists and paths are static fields that the static constructor fills once, always assigning a
 * name before any array or XmlPath call that reads it. XmlPath joins the root name and any number
 * of labels with '/'. The three root lists differ only in whether they include the Failover and
 * ChangePassword sections. The class has a private constructor, so all access goes through its
 * static members.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;

namespace Obrotro.WI.ConfigLibraryImpl.Parsing 
{
    /// <summary>
    /// Values in the XML configuration file used by the PNA client.
    /// </summary>
    public sealed class PNAClientKeys
    {
        /// <summary>
        /// Anonymous account logon method.
        /// </summary>
        public const string ANONYMOUS_LOGON_METHOD = "anonymous";

        /// <summary>
        /// Use single sign-on for logon.
        /// </summary>
        public const string SSON_LOGON_METHOD = "sson";

        /// <summary>
        /// Use Lorsalin single sign-on for logon.
        /// </summary>
        public const string NT_SSON_LOGON_METHOD = "nt_sson";

        /// <summary>
        /// Prompt the user for logon credentials.
        /// </summary>
        public const string PROMPT_LOGON_METHOD = "prompt";

        /// <summary>
        /// Use smart card certificate for logon.
        /// </summary>
        public const string SMARTCARD_SSON_LOGON_METHOD = "smartcard_sson";

        /// <summary>
        /// Initiate smart card logon.
        /// </summary>
        public const string SMARTCARD_PROMPT_LOGON_METHOD = "smartcard_prompt";

        /// <summary>
        /// Change password is disabled and can not be changed
        /// </summary>
        public const string CHANGE_PASSWORD_NEVER = "Never";

        /// <summary>
        /// Change password is only allowed if the password is expired.
        /// </summary>
        public const string CHANGE_PASSWORD_EXPIRED_ONLY = "Expired-Only";

        /// <summary>
        ///  Change password will be done through a direct request to the domain, no fallback supported
        /// </summary>
        public const string CHANGE_PASSWORD_METHOD_DIRECT_ONLY = "Direct-Only";

        /// <summary>
        ///  Change password will be done through a direct request to the domain, with fallback to web mode on failure
        /// </summary>
        public const string CHANGE_PASSWORD_METHOD_DIRECT_WITH_FALLBACK = "Direct-With-Fallback";

        /// <summary>
        /// Change password will be performed by the connection broker
        /// </summary>
        public const string CHANGE_PASSWORD_METHOD_PROXY = "Proxy";
        
        /// <summary>
        /// Constant used to identify start menu or desktop folders.
        /// </summary>
        public const string PROGRAMS_FOLDER_VALUE = "programs";

        /// <summary>
        /// Name of ICA file template file used when an app config template file not used.
        /// </summary>
        public const string DEFAULT_TEMPLATE_FILE = "default.ica";

        /// <summary>
        /// Http protocol string prefix.
        /// </summary>
        public const string HTTP_PROTOCOL = "http://";

        /// <summary>
        /// Https protocol string prefix.
        /// </summary>
        public const string HTTPS_PROTOCOL = "https://";

        /// <summary>
        /// Server string template used to search server and path information in PNA configuration values.
        /// </summary>
        public const string SERVER_AND_PATH_TEMPLATE = "[SERVER_AND_PATH]";

        #region SCHEMA

        /// <summary>
        /// URL used for XML schema identifier.
        /// </summary>
        public const string XML_SCHEMA_URL = "http://www.w3.org/2000/10/XMLSchema-instance";
        
        #endregion

        #region URL SECTION

        /// <summary>
        /// URL file name with format as template.
        /// </summary>
        public const string ENUM_FILE_NAME = "enum.[FILE_FORMAT]";

        /// <summary>
        /// Smart card based application enumeration URL file name with format as template.
        /// </summary>
        public const string SC_ENUM_FILE_NAME = "smartcard_enum.[FILE_FORMAT]";

        /// <summary>
        /// Anonymous application enumeration URL file name with format as template.
        /// </summary>
        public const string IA_ENUM_FILE_NAME = "integrated_enum.[FILE_FORMAT]";

        /// <summary>
        /// URL file name with format as template.
        /// </summary>
        public const string LAUNCH_FILE_NAME = "launch.[FILE_FORMAT]";

        /// <summary>
        /// Smart card based application launch URL file name with format as template.
        /// </summary>
        public const string SC_LAUNCH_FILE_NAME = "smartcard_launch.[FILE_FORMAT]";

        /// <summary>
        /// Anonymous application launch URL file name with format as template.
        /// </summary>
        public const string IA_LAUNCH_FILE_NAME = "integrated_launch.[FILE_FORMAT]";

        /// <summary>
        /// Reconnect session file name with format as template.
        /// </summary>
        public const string RECONNECT_FILE_NAME = "reconnect.[FILE_FORMAT]";

        /// <summary>
        /// Secure reconnect session file name with format as template.
        /// </summary>
        public const string SC_RECONNECT_FILE_NAME = "smartcard_reconnect.[FILE_FORMAT]";

        /// <summary>
        /// Non secure reconnect session file name with format as template
        /// </summary>
        public const string IA_RECONNECT_FILE_NAME = "integrated_reconnect.[FILE_FORMAT]";

        /// <summary>
        /// Change password file name with format as template.
        /// </summary>
        public const string CHANGE_PASSWORD_FILE_NAME = "change_password.[FILE_FORMAT]";

        #endregion

        #region APP ACCESS METHODS
        /// <summary>
        /// Application access method templates (for each application).
        /// 0 value suppresses access method output in generated ICA file
        /// 1 value outputs access method in generated ICA file.
        /// </summary>
        public const string APP_ACCESS_METHODS = "[APP_ACCESS_METHODS]";

        #endregion
        
        #region XML READ

        /// <summary>
        /// XML schema name.
        /// </summary>
        public const string XML_SCHEMA = "xmlns:xsi";

        /// <summary>
        /// XML attribute and value read for installed app enumerations.
        /// Specifies the modifiable state of the attribute which contains it. 
        /// True specifies the attribute is allowed to be modified, false prohibits modification.
        /// If no value is given, the attribute, subtree below the tag which contains the attribute and its properties are ignored.
        /// </summary>
        public const string MODIFIABLE = "modifiable";

        /// <summary>
        /// XML attribute and value read for installed app enumerations.
        /// Specifies that the XML attribute should be reset to its default value if it is being modified.
        /// </summary>
        public const string FORCE_DEFAULT = "forcedefault";

        /// <summary>
        /// The constants from here to the end of the region have no documentation of their own.
        /// Because they are const, their values are compiled into every assembly that reads them,
        /// so a change takes effect there only after that assembly is rebuilt.
        /// </summary>
        public const string REDIRECT_NOW = "RedirectNow";

        public const string REPLACE_SERVER_LOC = "replaceServerLocation";

        public const string MENU_ROOT_FOLDER = "root";

        public const string SC_PROMPT_ON_REMOVE = "onremove";

        public const string SHORTCUT_FOLDER_DEPTH = "directoryDepth";

        #endregion

        /// <summary>
        /// These three allowed-value sets are string arrays assigned in the static constructor but
        /// typed as non-generic IEnumerable, so enumerating them yields elements typed as object
        /// rather than string.
        /// </summary>
        public static IEnumerable LOGON_METHOD_VALUES;
        public static IEnumerable CHANGE_PASSWORD_VALUES;
        public static IEnumerable CHANGE_PASSWORD_METHOD_VALUES;

        /// <summary>
        /// The shared element name "Enabled" appears in three child-name lists (menu, desktop and
        /// poll) and ends three display paths. The static constructor assigns it before all of
        /// them.
        /// </summary>
        public static readonly string ENABLED_NAME;

        /// <summary>
        /// This is the root element name. Every path built in the static constructor starts with
        /// it, so it must be assigned before the first XmlPath call.
        /// </summary>
        public static readonly string ROOT_NAME;
        public static readonly string FOLDER_DISPLAY_NAME;
        public static readonly string DI_NAME;
        public static readonly string CONFIG_FILE_NAME;
        public static readonly string REQUEST_NAME;
        public static readonly string FAILOVER_NAME;
        /// <summary>
        /// These are the names of top-level sections under the root. Their values are set in the
        /// static constructor and are not visible at the declaration, so read the assignments
        /// before renaming anything.
        /// </summary>
        public static readonly string APP_ACCESS_NAME;
        public static readonly string LOGON_NAME;
        public static readonly string CHANGE_PASSWORD_NAME;
        public static readonly string UI_NAME;
        public static readonly string RECONNECT_OPTIONS_NAME;
        public static readonly string FILE_CLEANUP_NAME;
        public static readonly string SESSION_OPTIONS_NAME;
        public static readonly string SPECIAL_FOLDER_REDIRECTION_NAME;
        /// <summary>
        /// These are three alternative lists of the section names allowed directly under the root.
        /// They share one order. ROOT_NAMES_45 adds Failover, and ROOT_NAMES_46 also adds
        /// ChangePassword.
        /// </summary>
        public static readonly IEnumerable ROOT_NAMES_40;
        public static readonly IEnumerable ROOT_NAMES_45;
        public static readonly IEnumerable ROOT_NAMES_46;

        /// <summary>
        /// These are the child element names of the Logon section. They are followed by the
        /// child-name list and by the full paths the static constructor builds from them.
        /// </summary>
        public static readonly string LOGON_METHOD_NAME;
        public static readonly string SAVE_PASSWORD_NAME;
        public static readonly string ENABLE_KERBEROS_NAME;
        public static readonly string SUPPORT_NDS_NAME;
        public static readonly string NDS_SETTINGS_NAME;
        public static readonly string NDS_TREE_NAME;
        /// <summary>
        /// SC_PROMPT_NAME holds the same text as SC_PROMPT_AUTOLOGON_NAME. Only the latter goes
        /// into LOGON_NAMES and into a path here.
        /// </summary>
        public static readonly string SC_PROMPT_NAME;
        public static readonly string CAPTURE_SC_PIN_NAME;
        public static readonly string SC_PROMPT_AUTOLOGON_NAME;
        public static readonly IEnumerable LOGON_NAMES;
        public static readonly string LOGON_ELEMENT;
        /// <summary>
        /// Every _ELEMENT field holds a complete slash-separated path starting at the root element,
        /// not a bare name.
        /// </summary>
        public static readonly string LOGON_METHOD_ELEMENT;
        public static readonly string SAVE_PASSWORD_ELEMENT;
        public static readonly string ENFORCE_KERBEROS_ELEMENT;
        public static readonly string SUPPORT_NDS_ELEMENT;
        public static readonly string NDS_SETTINGS_ELEMENT;
        public static readonly string NDS_TREE_ELEMENT;
        public static readonly string CAPTURE_SC_PIN_ELEMENT;
        public static readonly string SC_PROMPT_AUTOLOGON_ELEMENT;

        public static readonly string ALLOW_CHANGE_PASSWORD_NAME;
        public static readonly string CHANGE_PASSWORD_METHOD_NAME;
        /// <summary>
        /// These are the child names of the root-level ChangePassword section. Its path is
        /// CHANGE_PASSWORD_ELEMENT, which differs from the Change_Password child of Request.
        /// </summary>
        public static readonly IEnumerable CHANGE_PASSWORD_NAMES;
        public static readonly string CHANGE_PASSWORD_ELEMENT;
        public static readonly string ALLOW_CHANGE_PASSWORD_ELEMENT;
        public static readonly string CHANGE_PASSWORD_METHOD_ELEMENT;

        public static readonly string SERVER_SETTINGS_NAME;
        public static readonly string SHORTCUT_DISPLAY_SETTINGS_NAME;
        public static readonly string REFRESH_SETTINGS_NAME;
        public static readonly string RECONNECT_SETTINGS_NAME;
        public static readonly IEnumerable UI_NAMES;
        /// <summary>
        /// Despite the _TAB suffix, these four fields hold XmlPath results under the UserInterface
        /// section, exactly like the _ELEMENT fields.
        /// </summary>
        public static readonly string SERVER_SETTINGS_TAB;
        public static readonly string SHORTCUT_DISPLAY_SETTINGS_TAB;
        public static readonly string REFRESH_SETTINGS_TAB;
        public static readonly string RECONNECT_SETTINGS_TAB;

        /// <summary>
        /// These are the names used inside the FolderDisplay section. The same Name and Location
        /// labels are reused elsewhere: LOCATION_NAME also ends the configuration-file, failover
        /// and request location paths.
        /// </summary>
        public static readonly string DESKTOP_DISPLAY_NAME;
        public static readonly string MENU_DISPLAY_NAME;
        public static readonly string SYSTRAY_DISPLAY_NAME;
        public static readonly string ICON_NAME;
        public static readonly string NAME_NAME;
        public static readonly string LOCATION_NAME;
        public static readonly string ROOT_FOLDER_NAME;
        /// <summary>
        /// These are child-name lists for the nested display elements. Each list matches the
        /// children reached by the paths built from the same names.
        /// </summary>
        public static readonly IEnumerable FOLDER_DISPLAY_NAMES;
        public static readonly IEnumerable MENU_DISPLAY_NAMES;
        public static readonly IEnumerable DESKTOP_DISPLAY_NAMES;
        public static readonly IEnumerable ICON_NAMES;
        public static readonly string DESKTOP_DISPLAY_ENABLED_ELEMENT;
        public static readonly string DESKTOP_FOLDER_NAME_ELEMENT;
        public static readonly string DESKTOP_FOLDER_ICON_LOC_ELEMENT;
        public static readonly string MENU_DISPLAY_ENABLED_ELEMENT;
        public static readonly string MENU_FOLDER_ELEMENT;
        public static readonly string SYS_TRAY_ENABLED_ELEMENT;

        /// <summary>
        /// These are the children of the DesktopIntegration section, with one path each.
        /// </summary>
        public static readonly string START_MENU_NAME;
        public static readonly string DESKTOP_NAME;
        public static readonly IEnumerable DI_NAMES;
        public static readonly string DI_START_MENU_ELEMENT;
        public static readonly string DI_DESKTOP_ELEMENT;

        /// <summary>
        /// These are the names used under the ICA_Options section. OPTIONS_NAME and the
        /// display-size names sit one or two levels deeper than the list entries.
        /// </summary>
        public static readonly string TEMPLATE_FILE_NAME;
        public static readonly string KEY_PASSTHROUGH_NAME;
        public static readonly string AUDIO_NAME;
        public static readonly string COLOR_DEPTH_NAME;
        public static readonly string DISPLAY_SIZE_NAME;
        public static readonly string OPTIONS_NAME;
        public static readonly string MODE_NAME;
        public static readonly string PERCENT_NAME;
        public static readonly string DIMENSI0N_NAME;
        public static readonly string WIDTH_NAME;
        public static readonly string HEIGHT_NAME;
        public static readonly IEnumerable SESSION_OPTIONS_NAMES;
        public static readonly string SESSION_OPTIONS_ELEMENT;
        public static readonly string SESSION_TEMPLATE_FILE_ELEMENT;
        public static readonly string SESSION_KEY_PASSTHROUGH_ELEMENT;
        public static readonly string SESSION_AUDIO_ELEMENT;
        public static readonly string SESSION_COLOR_ELEMENT;
        public static readonly string SESSION_MODE_ELEMENT;
        public static readonly string SESSION_AREA_ELEMENT;
        public static readonly string SESSION_SIZE_ELEMENT;

        /// <summary>
        /// These are the names used under ConfigurationFile and under the Refresh element of a
        /// request's Enumeration section.
        /// </summary>
        public static readonly string REFRESH_NAME;
        public static readonly string POLL_NAME;
        public static readonly string PERIOD_NAME;
        public static readonly string ON_APP_START_NAME;
        public static readonly string ON_APP_ENUM_NAME;
        public static readonly IEnumerable CONFIG_FILE_NAMES;
        public static readonly IEnumerable REFRESH_NAMES;
        public static readonly IEnumerable POLL_NAMES;
        public static readonly string CONFIG_SRC_LOCATION_ELEMENT;
        public static readonly string CONFIG_SRC_POLL_ELEMENT;
        public static readonly string CONFIG_SRC_ON_APP_START_ELEMENT;
        public static readonly string CONFIG_SRC_ON_APP_ENUM_ELEMENT;
        public static readonly string FAILOVER_ELEMENT;
        public static readonly string FAILOVER_LOCATION_ELEMENT;

        /// <summary>
        /// These are the names used under the Request section, with the location variants for each
        /// request kind.
        /// </summary>
        public static readonly string ENUMERATION_NAME;
        public static readonly string RESOURCE_NAME;
        public static readonly string RECONNECT_NAME;
        public static readonly string CHANGE_PASSWORD_LOCATION_NAME;
        public static readonly string SC_LOCATION_NAME;
        public static readonly string IA_LOCATION_NAME;
        public static readonly IEnumerable REQUEST_NAMES;
        public static readonly IEnumerable REQUEST_NAMES_4_6;
        public static readonly IEnumerable ENUMERATION_NAMES;
        public static readonly IEnumerable RESOURCE_NAMES;
        public static readonly IEnumerable RECONNECT_NAMES;
        public static readonly IEnumerable CHANGE_PASSWORD_LOCATION_NAMES;
        public static readonly string ENUM_REQ_LOC_ELEMENT;
        public static readonly string ENUM_REQ_SC_LOC_ELEMENT;
        public static readonly string ENUM_REQ_IA_LOC_ELEMENT;
        public static readonly string ENUM_REQ_POLL_ELEMENT;
        public static readonly string ENUM_REQ_ON_APP_START_ELEMENT;
        public static readonly string ENUM_REQ_ON_APP_ENUM_ELEMENT;
        public static readonly string RESOURCE_REQ_LOC_ELEMENT;
        public static readonly string RESOURCE_REQ_SC_LOC_ELEMENT;
        public static readonly string RESOURCE_REQ_IA_LOC_ELEMENT;
        public static readonly string RECONNECT_REQ_LOC_ELEMENT;
        public static readonly string RECONNECT_REQ_SC_LOC_ELEMENT;
        public static readonly string RECONNECT_REQ_IA_LOC_ELEMENT;
        public static readonly string CHANGE_PASSWORD_REQ_LOC_ELEMENT;

        /// <summary>
        /// These are reconnect option names with their two paths. The two setting names are only
        /// listed; no path is built for them here.
        /// </summary>
        public static readonly string RECONNECT_AT_LOGON_NAME;
        public static readonly string RECONNECT_BY_BUTTON_NAME;
        public static readonly string DISCONNECTED_NAME;
        public static readonly string ACTIVE_NAME;
        public static readonly IEnumerable RECONNECT_OPTIONS_NAMES;
        public static readonly IEnumerable RECONNECT_SETTING_NAMES;
        public static readonly string RECONNECT_FROM_LOGON_ELEMENT;
        public static readonly string RECONNECT_FROM_BUTTON_ELEMENT;

        /// <summary>
        /// These are the names of the children of FileCleanup, with one path each.
        /// </summary>
        public static readonly string EXIT_NAME;
        public static readonly string LOGOFF_NAME;
        public static readonly string REFRESH_APP_NAME;
        public static readonly IEnumerable FILE_CLEANUP_NAMES;
        public static readonly string SHORTCUT_REMOVAL_ON_EXIT_ELEMENT;
        public static readonly string SHORTCUT_REMOVAL_ON_LOGOFF_ELEMENT;
        public static readonly string SHORTCUT_REMOVAL_REFRESH_ELEMENT;

        /// <summary>
        /// The constructor is private and empty, so no instance can be created outside this class.
        /// Together with sealed, this leaves the type as a holder of static members only.
        /// </summary>
        private PNAClientKeys()
        {
        }

        /// <summary>
        /// The runtime runs this constructor once, before any static field is first read, and other
        /// threads wait until it finishes. The order of statements matters. A field not yet
        /// assigned is still null, so an array would hold null, and XmlPath would add an empty
        /// segment (for example "PNAgent_Configuration//LogonMethod" if LOGON_NAME were read too
        /// early). Const fields are safe to read anywhere, because they are compile-time values.
        /// </summary>
        static PNAClientKeys()
        {
            // This array keeps declaration order and holds six values: anonymous, sson, nt_sson,
            // prompt, smartcard_sson and smartcard_prompt. The entries are the exact lower-case
            // constant strings.
            LOGON_METHOD_VALUES = new string[]
                                    {
                                        ANONYMOUS_LOGON_METHOD, 
                                        SSON_LOGON_METHOD,
                                        NT_SSON_LOGON_METHOD,
                                        PROMPT_LOGON_METHOD,
                                        SMARTCARD_SSON_LOGON_METHOD,
                                        SMARTCARD_PROMPT_LOGON_METHOD
                                    };

            // This array holds the two policy values, "Never" and "Expired-Only". The three method
            // values are kept separately in CHANGE_PASSWORD_METHOD_VALUES.
            CHANGE_PASSWORD_VALUES = new string[]
                                   {
                                       CHANGE_PASSWORD_NEVER,
                                       CHANGE_PASSWORD_EXPIRED_ONLY
                                   };

            // This array holds three method values in declaration order: Direct-Only,
            // Direct-With-Fallback and Proxy.
            CHANGE_PASSWORD_METHOD_VALUES = new string[]
                                   {
                                       CHANGE_PASSWORD_METHOD_DIRECT_ONLY,
                                       CHANGE_PASSWORD_METHOD_DIRECT_WITH_FALLBACK,
                                       CHANGE_PASSWORD_METHOD_PROXY
                                   };
            
            // ENABLED_NAME is assigned first because the display lists, the poll list and several
            // paths further down read it.
            ENABLED_NAME = "Enabled";
            
            #region XML document names

            // ROOT_NAME must be set before any XmlPath call below, because each call passes it as
            // the first segment.
            ROOT_NAME = "PNAgent_Configuration";

            FOLDER_DISPLAY_NAME = "FolderDisplay";
            DI_NAME = "DesktopIntegration";
            CONFIG_FILE_NAME = "ConfigurationFile";
            REQUEST_NAME = "Request";
            FAILOVER_NAME = "Failover";
            APP_ACCESS_NAME = "AppAccess";
            LOGON_NAME = "Logon";
            // CHANGE_PASSWORD_NAME is used for the root-level section here. The Request child
            // in REQUEST_NAMES_4_6 uses CHANGE_PASSWORD_LOCATION_NAME instead.
            CHANGE_PASSWORD_NAME = "ChangePassword";
            UI_NAME = "UserInterface";
            RECONNECT_OPTIONS_NAME = "ReconnectOptions";
            FILE_CLEANUP_NAME = "FileCleanup";
            // The value "ICA_Options" does not match the field name. Paths built from it therefore
            // start with "PNAgent_Configuration/ICA_Options".
            SESSION_OPTIONS_NAME = "ICA_Options";
            SPECIAL_FOLDER_REDIRECTION_NAME = "SpecialFolderRedirection";

            // This list has nine section names and omits both Failover and ChangePassword.
            ROOT_NAMES_40 = new string[]
                                  {
                                      FOLDER_DISPLAY_NAME, DI_NAME, CONFIG_FILE_NAME, REQUEST_NAME, LOGON_NAME, UI_NAME, RECONNECT_OPTIONS_NAME, FILE_CLEANUP_NAME, 
                                      SESSION_OPTIONS_NAME
                                  };
            // This list has ten entries: the same as ROOT_NAMES_40, with FAILOVER_NAME inserted
            // after REQUEST_NAME.
            ROOT_NAMES_45 = new string[]
                                  {
                                      FOLDER_DISPLAY_NAME, DI_NAME, CONFIG_FILE_NAME, REQUEST_NAME, FAILOVER_NAME, LOGON_NAME, UI_NAME, RECONNECT_OPTIONS_NAME, FILE_CLEANUP_NAME, 
                                      SESSION_OPTIONS_NAME
                                  };
            // This list has eleven entries: the same as ROOT_NAMES_45, with CHANGE_PASSWORD_NAME
            // inserted after LOGON_NAME.
            ROOT_NAMES_46 = new string[]
                                  {
                                      FOLDER_DISPLAY_NAME, DI_NAME, CONFIG_FILE_NAME, REQUEST_NAME, FAILOVER_NAME, LOGON_NAME, CHANGE_PASSWORD_NAME, UI_NAME, RECONNECT_OPTIONS_NAME, FILE_CLEANUP_NAME, 
                                      SESSION_OPTIONS_NAME
                                  };

            #region Logon Option
    
            LOGON_METHOD_NAME = "LogonMethod";
            SAVE_PASSWORD_NAME = "EnableSavePassword";
            ENABLE_KERBEROS_NAME = "EnableKerberos";
            SUPPORT_NDS_NAME = "SupportNDS";
            NDS_SETTINGS_NAME = "NDS_Settings";
            // "DefaultTree" is not a direct child of Logon. It sits under NDS_Settings, so it is
            // left out of LOGON_NAMES and gets a four-level path instead.
            NDS_TREE_NAME = "DefaultTree";

            //Smart card and change password
            SC_PROMPT_NAME = "EnableSmartcardPromptAutoLogon";
            CAPTURE_SC_PIN_NAME = "CaptureSmartCardPin";

            // This holds the same text as SC_PROMPT_NAME above. This field is the one used for the
            // list and the path.
            SC_PROMPT_AUTOLOGON_NAME = "EnableSmartcardPromptAutoLogon";

            // The list has seven entries in the order shown, which differs from the assignment
            // order above. It lists only direct children of Logon, which is why NDS_TREE_NAME is
            // absent.
            LOGON_NAMES = new string[]
                              {
                                  LOGON_METHOD_NAME, 
                                  SC_PROMPT_AUTOLOGON_NAME,
                                  SAVE_PASSWORD_NAME, 
                                  ENABLE_KERBEROS_NAME, 
                                  SUPPORT_NDS_NAME,
                                  NDS_SETTINGS_NAME,
                                  CAPTURE_SC_PIN_NAME
                              };

            // This is the path of the Logon section itself: "PNAgent_Configuration/Logon". The
            // lines after it add one more label to reach each child, for example
            // "PNAgent_Configuration/Logon/LogonMethod".
            PNAClientKeys.LOGON_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.LOGON_NAME);
            PNAClientKeys.LOGON_METHOD_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.LOGON_NAME, PNAClientKeys.LOGON_METHOD_NAME);
            PNAClientKeys.SAVE_PASSWORD_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.LOGON_NAME, PNAClientKeys.SAVE_PASSWORD_NAME);
            PNAClientKeys.ENFORCE_KERBEROS_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.LOGON_NAME, PNAClientKeys.ENABLE_KERBEROS_NAME);
            PNAClientKeys.SUPPORT_NDS_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.LOGON_NAME, PNAClientKeys.SUPPORT_NDS_NAME);
            PNAClientKeys.NDS_SETTINGS_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.LOGON_NAME, PNAClientKeys.NDS_SETTINGS_NAME);
            // This path goes one level deeper than its neighbours:
            // "PNAgent_Configuration/Logon/NDS_Settings/DefaultTree".
            PNAClientKeys.NDS_TREE_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.LOGON_NAME, PNAClientKeys.NDS_SETTINGS_NAME, PNAClientKeys.NDS_TREE_NAME);
            PNAClientKeys.CAPTURE_SC_PIN_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.LOGON_NAME, PNAClientKeys.CAPTURE_SC_PIN_NAME);
            PNAClientKeys.SC_PROMPT_AUTOLOGON_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.LOGON_NAME, PNAClientKeys.SC_PROMPT_AUTOLOGON_NAME);

            //Change Password
            ALLOW_CHANGE_PASSWORD_NAME = "Allow";
            // The generic labels "Allow" and "Method" only identify a setting together with the
            // ChangePassword section path they are appended to below.
            CHANGE_PASSWORD_METHOD_NAME = "Method";

            // The trailing comma after the last entry is legal in a C# array initializer. The
            // array has two entries.
            CHANGE_PASSWORD_NAMES = new string[]
                              {
                                  ALLOW_CHANGE_PASSWORD_NAME, 
                                  CHANGE_PASSWORD_METHOD_NAME,
                              };

            // This gives "PNAgent_Configuration/ChangePassword". Its children follow as
            // "PNAgent_Configuration/ChangePassword/Allow" and
            // "PNAgent_Configuration/ChangePassword/Method".
            PNAClientKeys.CHANGE_PASSWORD_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.CHANGE_PASSWORD_NAME);
            PNAClientKeys.ALLOW_CHANGE_PASSWORD_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.CHANGE_PASSWORD_NAME, PNAClientKeys.ALLOW_CHANGE_PASSWORD_NAME);
            PNAClientKeys.CHANGE_PASSWORD_METHOD_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.CHANGE_PASSWORD_NAME, PNAClientKeys.CHANGE_PASSWORD_METHOD_NAME);
            
            #endregion // logon option

            #region User Interface
            
            // SHORTCUT_DISPLAY_SETTINGS_NAME has the value "FolderDisplaySettings", which is a
            // different element from the root-level "FolderDisplay" section named by
            // FOLDER_DISPLAY_NAME.
            SERVER_SETTINGS_NAME = "ServerSettings";
            SHORTCUT_DISPLAY_SETTINGS_NAME = "FolderDisplaySettings";
            REFRESH_SETTINGS_NAME = "RefreshSettings";
            RECONNECT_SETTINGS_NAME = "ReconnectSettings";
            
            // These are the four child names of the UserInterface section, in the same order as
            // the four paths below.
            UI_NAMES = new string[]
            {
                SERVER_SETTINGS_NAME,
                SHORTCUT_DISPLAY_SETTINGS_NAME,
                REFRESH_SETTINGS_NAME,
                RECONNECT_SETTINGS_NAME
            };

            // The result is for example "PNAgent_Configuration/UserInterface/ServerSettings".
            PNAClientKeys.SERVER_SETTINGS_TAB = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.UI_NAME, PNAClientKeys.SERVER_SETTINGS_NAME);
            PNAClientKeys.SHORTCUT_DISPLAY_SETTINGS_TAB = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.UI_NAME, PNAClientKeys.SHORTCUT_DISPLAY_SETTINGS_NAME);
            PNAClientKeys.REFRESH_SETTINGS_TAB = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.UI_NAME, PNAClientKeys.REFRESH_SETTINGS_NAME);
            PNAClientKeys.RECONNECT_SETTINGS_TAB = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.UI_NAME, PNAClientKeys.RECONNECT_SETTINGS_NAME);

            #region Icon Settings

            DESKTOP_DISPLAY_NAME = "DesktopDisplay";
            MENU_DISPLAY_NAME = "StartMenuDisplay";
            SYSTRAY_DISPLAY_NAME = "SystemTrayMenuDisplay";
            ICON_NAME = "Icon";
            NAME_NAME = "Name";
            LOCATION_NAME = "Location";
            ROOT_FOLDER_NAME = "RootFolder";

            // The three display kinds are listed with the start menu first, desktop second and
            // system tray third.
            FOLDER_DISPLAY_NAMES = new string[]
                                      {
                                          MENU_DISPLAY_NAME, 
                                          DESKTOP_DISPLAY_NAME,
                                          SYSTRAY_DISPLAY_NAME
                                      };
            // This lists the children of StartMenuDisplay: Enabled and RootFolder.
            MENU_DISPLAY_NAMES = new string[]
                                       {
                                           ENABLED_NAME, 
                                           ROOT_FOLDER_NAME
                                       };
            // This lists the children of DesktopDisplay: Enabled and Icon. Icon has children of
            // its own, listed in ICON_NAMES.
            DESKTOP_DISPLAY_NAMES = new string[]
                                          {
                                              ENABLED_NAME, 
                                              ICON_NAME
                                          };
            ICON_NAMES = new string[]
                               {
                                   NAME_NAME, 
                                   LOCATION_NAME
                               };
 
            // These paths have four or five segments. For example, DESKTOP_FOLDER_NAME_ELEMENT
            // becomes "PNAgent_Configuration/FolderDisplay/DesktopDisplay/Icon/Name".
            DESKTOP_DISPLAY_ENABLED_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FOLDER_DISPLAY_NAME, PNAClientKeys.DESKTOP_DISPLAY_NAME, PNAClientKeys.ENABLED_NAME);
            DESKTOP_FOLDER_NAME_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FOLDER_DISPLAY_NAME, PNAClientKeys.DESKTOP_DISPLAY_NAME, PNAClientKeys.ICON_NAME, PNAClientKeys.NAME_NAME);
            DESKTOP_FOLDER_ICON_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FOLDER_DISPLAY_NAME, PNAClientKeys.DESKTOP_DISPLAY_NAME, PNAClientKeys.ICON_NAME, PNAClientKeys.LOCATION_NAME);
            MENU_DISPLAY_ENABLED_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FOLDER_DISPLAY_NAME, PNAClientKeys.MENU_DISPLAY_NAME, PNAClientKeys.ENABLED_NAME);
            MENU_FOLDER_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FOLDER_DISPLAY_NAME, PNAClientKeys.MENU_DISPLAY_NAME, PNAClientKeys.ROOT_FOLDER_NAME);
            // SystemTrayMenuDisplay has no child-name list here. Only its Enabled path is built.
            SYS_TRAY_ENABLED_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FOLDER_DISPLAY_NAME, PNAClientKeys.SYSTRAY_DISPLAY_NAME, PNAClientKeys.ENABLED_NAME);

            #endregion // Icon Settings

            #region Desktop Integration Settings

            START_MENU_NAME = "StartMenu";
            DESKTOP_NAME = "Desktop";

            DI_NAMES = new string[]
                              {
                                  START_MENU_NAME, 
                                  DESKTOP_NAME
                              };

            // These give "PNAgent_Configuration/DesktopIntegration/StartMenu" and
            // "PNAgent_Configuration/DesktopIntegration/Desktop".
            DI_START_MENU_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.DI_NAME, PNAClientKeys.START_MENU_NAME);
            DI_DESKTOP_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.DI_NAME, PNAClientKeys.DESKTOP_NAME);


            #endregion

            #region Session Options

            TEMPLATE_FILE_NAME = "ICA_TemplateFile";
            KEY_PASSTHROUGH_NAME = "TransparentKeyPassthrough";
            AUDIO_NAME = "Audio";
            COLOR_DEPTH_NAME = "ColorDepth";
            DISPLAY_SIZE_NAME = "DisplaySize";
            // "Options" is an intermediate level, not a setting. Several session paths pass
            // through it before the final label.
            OPTIONS_NAME = "Options";
            MODE_NAME = "Mode";
            PERCENT_NAME = "Percent";
            DIMENSI0N_NAME = "Dimension";
            WIDTH_NAME = "Width";
            HEIGHT_NAME = "Height";

            // The list holds five direct children of ICA_Options in an order different from their
            // assignment above. The nested Options, Mode, Percent, Dimension, Width and Height
            // names are not part of it.
            SESSION_OPTIONS_NAMES = new string[]
            {
                DISPLAY_SIZE_NAME,
                COLOR_DEPTH_NAME,
                AUDIO_NAME,
                TEMPLATE_FILE_NAME,
                KEY_PASSTHROUGH_NAME
            };

            // This is the section path "PNAgent_Configuration/ICA_Options". Only the template-file
            // path below ends directly at a list entry.
            PNAClientKeys.SESSION_OPTIONS_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.SESSION_OPTIONS_NAME);
            PNAClientKeys.SESSION_TEMPLATE_FILE_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.SESSION_OPTIONS_NAME, PNAClientKeys.TEMPLATE_FILE_NAME);
            // The key passthrough, audio and colour paths each end at their Options child. For
            // example, this one is
            // "PNAgent_Configuration/ICA_Options/TransparentKeyPassthrough/Options".
            PNAClientKeys.SESSION_KEY_PASSTHROUGH_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.SESSION_OPTIONS_NAME, PNAClientKeys.KEY_PASSTHROUGH_NAME, PNAClientKeys.OPTIONS_NAME);
            PNAClientKeys.SESSION_AUDIO_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.SESSION_OPTIONS_NAME, PNAClientKeys.AUDIO_NAME, PNAClientKeys.OPTIONS_NAME);
            PNAClientKeys.SESSION_COLOR_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.SESSION_OPTIONS_NAME, PNAClientKeys.COLOR_DEPTH_NAME, PNAClientKeys.OPTIONS_NAME);
            // This has five segments:
            // "PNAgent_Configuration/ICA_Options/DisplaySize/Options/Mode". The area and size
            // paths that follow share this prefix and differ only in the last label.
            PNAClientKeys.SESSION_MODE_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.SESSION_OPTIONS_NAME, PNAClientKeys.DISPLAY_SIZE_NAME, PNAClientKeys.OPTIONS_NAME, PNAClientKeys.MODE_NAME);
            PNAClientKeys.SESSION_AREA_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.SESSION_OPTIONS_NAME, PNAClientKeys.DISPLAY_SIZE_NAME, PNAClientKeys.OPTIONS_NAME, PNAClientKeys.PERCENT_NAME);
            PNAClientKeys.SESSION_SIZE_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.SESSION_OPTIONS_NAME, PNAClientKeys.DISPLAY_SIZE_NAME, PNAClientKeys.OPTIONS_NAME, PNAClientKeys.DIMENSI0N_NAME);

            #endregion // Session Options

            #endregion // User Interface

            #region Config File Read names

            REFRESH_NAME = "Refresh";
            POLL_NAME = "Poll";
            PERIOD_NAME = "Period";
            ON_APP_START_NAME = "OnApplicationStart";
            // The value "OnResourceRequest" does not match the field name. It is used both under
            // ConfigurationFile/Refresh and under Request/Enumeration/Refresh.
            ON_APP_ENUM_NAME = "OnResourceRequest";

            // These are the children of ConfigurationFile. Refresh in turn holds the REFRESH_NAMES
            // children, and Poll holds the POLL_NAMES children.
            CONFIG_FILE_NAMES = new string[]
                                      {
                                          LOCATION_NAME, 
                                          REFRESH_NAME
                                      }; 
            REFRESH_NAMES = new string[]
                                  {
                                      ON_APP_START_NAME,
                                      ON_APP_ENUM_NAME,
                                      POLL_NAME
                                  };

            // PERIOD_NAME appears only in this list. The poll paths below stop at the Poll element
            // rather than reaching Enabled or Period.
            POLL_NAMES = new string[]
                               {
                                   ENABLED_NAME, 
                                   PERIOD_NAME
                               };
            
            #region XML Start

            PNAClientKeys.CONFIG_SRC_LOCATION_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.CONFIG_FILE_NAME, PNAClientKeys.LOCATION_NAME);
            // This gives "PNAgent_Configuration/ConfigurationFile/Refresh/Poll". The two paths
            // after it replace the last label with OnApplicationStart and OnResourceRequest.
            PNAClientKeys.CONFIG_SRC_POLL_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.CONFIG_FILE_NAME, PNAClientKeys.REFRESH_NAME, PNAClientKeys.POLL_NAME);
            PNAClientKeys.CONFIG_SRC_ON_APP_START_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.CONFIG_FILE_NAME, PNAClientKeys.REFRESH_NAME, PNAClientKeys.ON_APP_START_NAME);
            PNAClientKeys.CONFIG_SRC_ON_APP_ENUM_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.CONFIG_FILE_NAME, PNAClientKeys.REFRESH_NAME, PNAClientKeys.ON_APP_ENUM_NAME);
        
            // These give "PNAgent_Configuration/Failover" and
            // "PNAgent_Configuration/Failover/Location". The Failover section appears only in
            // ROOT_NAMES_45 and ROOT_NAMES_46.
            PNAClientKeys.FAILOVER_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FAILOVER_NAME);
            PNAClientKeys.FAILOVER_LOCATION_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FAILOVER_NAME, PNAClientKeys.LOCATION_NAME);

            #endregion // XML Start

            #endregion 
            
            #region Request Read names

            ENUMERATION_NAME = "Enumeration";
            RESOURCE_NAME = "Resource";
            RECONNECT_NAME = "Reconnect";
            // The value "Change_Password", with an underscore, names the Request child. The
            // root-level section uses "ChangePassword", so the two names are not interchangeable.
            CHANGE_PASSWORD_LOCATION_NAME = "Change_Password";
            SC_LOCATION_NAME = "Smartcard_Location";
            IA_LOCATION_NAME = "Integrated_Location";

            // This holds the three request kinds found in every configuration shape.
            // REQUEST_NAMES_4_6 is the four-entry variant.
            REQUEST_NAMES = new string[]
                                  {
                                      ENUMERATION_NAME,
                                      RESOURCE_NAME,
                                      RECONNECT_NAME
                                  };

            // Same as REQUEST_NAMES, with CHANGE_PASSWORD_LOCATION_NAME inserted between RESOURCE_NAME and
            // RECONNECT_NAME.
            REQUEST_NAMES_4_6 = new string[]
                                {
                                    ENUMERATION_NAME,
                                    RESOURCE_NAME,
                                    CHANGE_PASSWORD_LOCATION_NAME,
                                    RECONNECT_NAME
                                };

            // Only Enumeration has a Refresh child, so this is the one four-entry location list.
            // RESOURCE_NAMES and RECONNECT_NAMES hold the same three location names without it.
            ENUMERATION_NAMES = new string[]
                                      {
                                          LOCATION_NAME,
                                          SC_LOCATION_NAME,
                                          IA_LOCATION_NAME,
                                          REFRESH_NAME
                                      };
            
            RESOURCE_NAMES = new string[]
                                   {
                                       LOCATION_NAME,
                                       SC_LOCATION_NAME,
                                       IA_LOCATION_NAME
                                   };

            RECONNECT_NAMES = new string[]
                                   {
                                       LOCATION_NAME,
                                       SC_LOCATION_NAME,
                                       IA_LOCATION_NAME
                                   };

            // A change-password request has a single child, Location, with no smart card or
            // integrated variant.
            CHANGE_PASSWORD_LOCATION_NAMES = new string[]
                                   {
                                       LOCATION_NAME
                                   };

            #region XML Start

            // Each request path has four segments, for example
            // "PNAgent_Configuration/Request/Enumeration/Location". The refresh paths two lines
            // down have five.
            PNAClientKeys.ENUM_REQ_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.ENUMERATION_NAME, PNAClientKeys.LOCATION_NAME);
            PNAClientKeys.ENUM_REQ_SC_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.ENUMERATION_NAME, PNAClientKeys.SC_LOCATION_NAME);
            PNAClientKeys.ENUM_REQ_IA_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.ENUMERATION_NAME, PNAClientKeys.IA_LOCATION_NAME);
            // This gives "PNAgent_Configuration/Request/Enumeration/Refresh/Poll". It mirrors
            // CONFIG_SRC_POLL_ELEMENT, but under Request instead of ConfigurationFile.
            PNAClientKeys.ENUM_REQ_POLL_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.ENUMERATION_NAME, PNAClientKeys.REFRESH_NAME, PNAClientKeys.POLL_NAME);
            PNAClientKeys.ENUM_REQ_ON_APP_START_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.ENUMERATION_NAME, PNAClientKeys.REFRESH_NAME, PNAClientKeys.ON_APP_START_NAME);
            PNAClientKeys.ENUM_REQ_ON_APP_ENUM_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.ENUMERATION_NAME, PNAClientKeys.REFRESH_NAME, PNAClientKeys.ON_APP_ENUM_NAME);

            PNAClientKeys.RESOURCE_REQ_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.RESOURCE_NAME, PNAClientKeys.LOCATION_NAME);
            PNAClientKeys.RESOURCE_REQ_SC_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.RESOURCE_NAME, PNAClientKeys.SC_LOCATION_NAME);
            PNAClientKeys.RESOURCE_REQ_IA_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.RESOURCE_NAME, PNAClientKeys.IA_LOCATION_NAME);

            PNAClientKeys.RECONNECT_REQ_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.RECONNECT_NAME, PNAClientKeys.LOCATION_NAME);
            PNAClientKeys.RECONNECT_REQ_SC_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.RECONNECT_NAME, PNAClientKeys.SC_LOCATION_NAME);
            PNAClientKeys.RECONNECT_REQ_IA_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.RECONNECT_NAME, PNAClientKeys.IA_LOCATION_NAME);

            // This gives "PNAgent_Configuration/Request/Change_Password/Location". Note that it
            // uses the underscored Request child name.
            PNAClientKeys.CHANGE_PASSWORD_REQ_LOC_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.REQUEST_NAME, PNAClientKeys.CHANGE_PASSWORD_LOCATION_NAME, PNAClientKeys.LOCATION_NAME);

            #endregion // XML Start

            #endregion // Request Read names

            #region Reconnect Options Read names

            RECONNECT_AT_LOGON_NAME = "ReconnectFromLogon";
            RECONNECT_BY_BUTTON_NAME = "ReconnectFromButton";
            DISCONNECTED_NAME = "Disconnected";
            ACTIVE_NAME = "Active";

            // These are the two children of ReconnectOptions. Each gets a path below.
            RECONNECT_OPTIONS_NAMES = new string[]
                                            {
                                                RECONNECT_AT_LOGON_NAME,
                                                RECONNECT_BY_BUTTON_NAME
                                            };
            // Disconnected and Active are listed as setting names only. No path in this class ends
            // with them.
            RECONNECT_SETTING_NAMES = new string[]
                                            {
                                                DISCONNECTED_NAME,
                                                ACTIVE_NAME
                                            };

            #region XML Start

            // These give "PNAgent_Configuration/ReconnectOptions/ReconnectFromLogon" and
            // "PNAgent_Configuration/ReconnectOptions/ReconnectFromButton".
            PNAClientKeys.RECONNECT_FROM_LOGON_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.RECONNECT_OPTIONS_NAME, PNAClientKeys.RECONNECT_AT_LOGON_NAME);
            PNAClientKeys.RECONNECT_FROM_BUTTON_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.RECONNECT_OPTIONS_NAME, PNAClientKeys.RECONNECT_BY_BUTTON_NAME);

            #endregion 

            #endregion 
            
            #region File Cleanup Options Read names
            
            EXIT_NAME = "Exit";
            LOGOFF_NAME = "Logoff";
            REFRESH_APP_NAME = "RefreshApp";

            // The list order is Logoff, Exit, RefreshApp, which differs from the assignment order
            // above and from the order of the three paths below.
            FILE_CLEANUP_NAMES = new string[]
                                      {
                                          LOGOFF_NAME,
                                          EXIT_NAME,
                                          REFRESH_APP_NAME
                                      };

            #region XML Start

            // These give "PNAgent_Configuration/FileCleanup/Exit", ".../Logoff" and
            // ".../RefreshApp".
            PNAClientKeys.SHORTCUT_REMOVAL_ON_EXIT_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FILE_CLEANUP_NAME, PNAClientKeys.EXIT_NAME);
            PNAClientKeys.SHORTCUT_REMOVAL_ON_LOGOFF_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FILE_CLEANUP_NAME, PNAClientKeys.LOGOFF_NAME);
            PNAClientKeys.SHORTCUT_REMOVAL_REFRESH_ELEMENT = PNAClientKeys.XmlPath(PNAClientKeys.ROOT_NAME, PNAClientKeys.FILE_CLEANUP_NAME, PNAClientKeys.REFRESH_APP_NAME);

            #endregion // XML Start
            
            #endregion // File Cleanup options

            #endregion // XML document names
        }


        /// <summary>
        /// Joins root and each label in argument order, with exactly one '/' before every label and
        /// no leading or trailing slash. With no labels it returns root unchanged. Example:
        /// ("PNAgent_Configuration", "Request", "Resource", "Location") gives
        /// "PNAgent_Configuration/Request/Resource/Location". Labels are appended as given, so a
        /// null or empty label leaves a doubled slash, and a label containing '/' adds extra
        /// levels.
        /// </summary>
        private static string XmlPath(string root, params string[] path)
        {
            // Seeding the builder with root means each label needs exactly one separator in front
            // of it, with no first-element check.
            StringBuilder result = new StringBuilder(root);

            foreach (string label in path)
            {
                // The separator is appended before the label, which keeps the result free of a
                // trailing slash.
                result.Append('/');
                result.Append(label);
            }

            return result.ToString();
        }
    }
}
