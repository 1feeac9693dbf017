using System;
using System.Collections;

namespace Obrotro.WI.ConfigLibraryImpl
{
    /// <summary>
    /// A base class that records parse errors that arise while parsing
    /// configuration data.
    /// </summary>
    public abstract class ErrorRecorder
    {       
        /// <summary>
        /// Holds both WIParseError and PNAgentClientParseError entries in the order they were
        /// recorded. Only ClearErrorLog removes them.
        /// </summary>
        private ArrayList errorLog = new ArrayList();

        // Construction
        internal ErrorRecorder()
        { }

        /// <summary>
        /// Without this call, errors from an earlier parse stay in the log next to new ones.
        /// </summary>
        internal void ClearErrorLog()
        {
            errorLog.Clear();
        }

        /// <summary>
        /// Records a key/value setting error. The error number is one of the WIParseError codes.
        /// The key, value and line number are stored exactly as given.
        /// </summary>
        internal void RecordWIParseError(int errorNumber, string key, string setting, int sourceLineNumber)
        {
            errorLog.Add(new WIParseError(errorNumber, key, setting, sourceLineNumber));
        }

        /// <summary>
        /// Element-level error. The attribute is left null.
        /// </summary>
        internal void RecordPNAClientParseError(int errorNumber, string element, string setting)
        {
            errorLog.Add(new PNAgentClientParseError(errorNumber, element, setting));
        }

        /// <summary>
        /// Attribute-level error. It names both the element and the attribute that failed.
        /// </summary>
        internal void RecordPNAClientParseError(int errorNumber, string element, string attribute, string setting)
        {
            errorLog.Add(new PNAgentClientParseError(errorNumber, element, attribute, setting));
        }

        /// <summary>
        /// Returns the live list, not a copy. An ArrayList enumerator throws
        /// InvalidOperationException if an error is recorded while it is in use. Entries come in
        /// two types, so callers must check each entry's type.
        /// </summary>
        public IEnumerable ErrorLog
        {
            get
            {
                return errorLog;
            }
        }

        //-----------------------------------------------------------
        // INTERNAL DATA STRUCTURES
        //-----------------------------------------------------------

        /// <summary>
        /// This class holds the data associated with a parse error in
        /// a WI configuration
        /// </summary>
        public class WIParseError
        {
            /// <summary>
            /// A setting was supposed to be a valid integer or double but was not.
            /// </summary>
            public const int BAD_INTEGER_SETTING = 1;

            /// <summary>
            /// A setting was supposed to on one of "true", "false", "ON", "OFF" but 
            /// did not parse corrrectly.
            /// </summary>
            public const int BAD_ON_OFF_SETTING = 2;

            /// <summary>
            /// A server resolution setting did not conform to one of the standard
            /// forms
            /// </summary>
            public const int BAD_ADDRESS_RESOLUTION_TYPE = 3;

            /// <summary>
            /// A setting was supposed to indicate SSL mode but did not parse correrctly.
            /// </summary>
            public const int BAD_SSL_CONNECTION_MODE = 4;

            /// <summary>
            /// A setting was supposed to indicateaan option for keyboard passthroughbut did not
            /// correctly parse
            /// </summary>
            public const int BAD_KEYBOARD_PASSTHROUGH_OPTION = 5;

            /// <summary>
            /// A setting was supposed to be one of "ON", "OFF" or "ADVISORY", but did
            /// not parse correctly.
            /// </summary>
            public const int BAD_TRISTATE_SETTING = 6;

            /// <summary>
            /// A seting was supposed to be one of the lauch methods but did not parse correctly
            /// </summary>
            public const int BAD_LAUNCH_METHOD = 7;

            /// <summary>
            /// A setting was supposed to be one of the java package options but did not parse correrctly
            /// </summary>
            public const int BAD_JAVA_CLIENT_PACKAGE = 8;

            /// <summary>
            /// A setting was supposed to be one of the accepted lauch client options
            /// but did not parse correctly
            /// </summary>
            public const int BAD_LAUNCH_CLIENT = 9;

            /// <summary>
            /// A setting was supposed to be one of the valid site layout options
            /// but didd not parse correctly
            /// </summary>
            public const int BAD_SITE_LAYOUT = 10;

            /// <summary>
            /// A setting was supposed to indicate whether or not password
            /// change was allowed, but did not parse correctly
            /// </summary>
            public const int BAD_ALLOW_PASSWORD_CHANGE_SETTING = 11;

            /// <summary>
            /// A setting was supposed to be a vlid service address, but did not parse correctly
            /// </summary>
            public const int BAD_SERVICE_ADDRESS = 12;

            /// <summary>
            /// A setting was supposed to be one of the valid login types, but did not oparse correctly
            /// </summary>
            public const int BAD_LOGIN_TYPE = 13;

            /// <summary>
            /// A setting was supposed to be a valid authentication method but did
            /// not parse correctly
            /// </summary>
            public const int BAD_AUTHENTICATION_METHOD = 14;

            /// <summary>
            /// A setting was supposed to be an option for reconnect behavior but
            /// did not parse correctly
            /// </summary>
            public const int BAD_RECONNECT_OPTION = 15;

            /// <summary>
            /// A setting was supposed to be a valid value for a caption search string
            /// but did not parse correctly
            /// </summary>
            public const int BAD_INSTALL_CAPTION = 16;

            /// <summary>
            /// A setting was supposed to be a valid value for an alternate address entry 
            /// but did not parse correctly
            /// </summary>
            public const int BAD_ALTERNATE_ADDRESS_ENTRY = 17;

            /// <summary>
            /// A setting was supposed to be a valid value for a credential format
            /// but did not parse correctly
            /// </summary>
            public const int BAD_CREDENTIAL_FORMAT = 18;

            /// <summary>
            /// A setting was supposed to be a valid value for the password expiry warning period
            /// but did not parse correctly
            /// </summary>
            public const int BAD_PASSWORD_EXPIRY_WARNING_PERIOD = 19;

            /// <summary>
            /// A setting was supposed to indicate the multi rame authentcation mode
            /// but did not parse correctly
            /// </summary>
            public const int BAD_MULTI_FARM_AUTH_MODE = 20;

            /// <summary>
            /// A setting was supposed to be a ShowInstallCaption value
            /// but did not parse correctly
            /// </summary>
            public const int BAD_SHOW_INSTALL_CAPTION = 21;

            /// <summary>
            /// A setting was supposed to indicate an authentication point,
            /// but did not parse correctly
            /// </summary>
            public const int BAD_AUTH_POINT_SETTING = 22;



            /// <summary>
            /// A farm was defined without a name to identify it
            /// </summary>
            public const int FARM_DEFINITION_MISSING_NAME = 32;

            /// <summary>
            /// A farm has a bad XML port setting (for example, not an integer)
            /// </summary>
            public const int BAD_XML_PORT_NUMBER_FOR_FARM = 33;

            /// <summary>
            /// A farm has a bad SSL relay port setting (for examplem not an integer)
            /// </summary>
            public const int BAD_SSL_RELAY_PORT_NUMBER_FOR_FARM = 34;

            /// <summary>
            /// A farm has a bad transport setting
            /// </summary>
            public const int BAD_TRANSPORT_SETTING_FOR_FARM = 35;

            /// <summary>
            /// A farm has a bad bypass duration setting
            /// </summary>
            public const int BAD_BYPASS_DURATION_FOR_FARM = 36;

            /// <summary>
            /// A farm has an unrecognized authentication tickets setting
            /// </summary>
            public const int BAD_AUTHENTICATION_TICKETS_SETTING_FOR_FARM = 37;

            /// <summary>
            /// A farm has a bad ticket "Time To Live"  value
            /// </summary>
            public const int BAD_TICKET_TIME_TO_LIVE_FOR_FARM = 38;

            /// <summary>
            /// A farm has an unrecognized load balance setting
            /// </summary>
            public const int BAD_LOAD_BALANCE_SETTING_FOR_FARM = 39;

            /// <summary>
            /// A farm does not have any XML Service configured
            /// </summary>
            public const int FARM_DEFINITION_HAS_NO_XML_SERVICE = 40;

            /// <summary>
            /// A farm refers to an XML service that has not been
            /// defined yet
            /// </summary>
            public const int FARM_DEFINITION_HAS_OUT_OF_PLACE_XML_SERVICE = 41;

            /// <summary>
            /// A farm has repeated subkeys. An XMLService key is
            /// reused or an XMLService.&lt;name&gt; key is used
            /// in a different order from definition.
            /// </summary>
            public const int FARM_DEFINITION_HAS_REPEATED_SUBKEY = 42;

            /// <summary>
            /// The codes are grouped in blocks. Farm definition codes run from 32 to 43, client
            /// address map codes start at 48, proxy policy codes at 64, Radius codes at 80, and NDS
            /// at 96.
            /// </summary>
            public const int BAD_RADE_TICKET_TIME_TO_LIVE_FOR_FARM = 43;


            /// <summary>
            /// In the client address map, the address maps and conditions are not in pairs
            /// </summary>
            public const int ADDRESS_MAP_NOT_IN_PAIRS = 48;

            /// <summary>
            /// In the client address map, the route type is not a valid rount type
            /// </summary>
            public const int BAD_ROUTE_TYPE_IN_CLIENT_ADDRESS_MAP = 49;

            /// <summary>
            /// In the client address map, the condtion was not recognised
            /// </summary>
            public const int BAD_ADDRESS_CONDITION_IN_CLIENT_ADDRESS_MAP = 50 ;

            /// <summary>
            /// A maping uses SecureGateway as a routype is not associated with a valid
            /// secure gateway address.
            /// </summary>
            public const int CLIENT_ADDRESS_MAP_USES_SG_WITHOUT_VALID_GATEWAY_ADDRESS = 51  ;

            /// <summary>
            /// A mapping uses SecureGateway as a routype but does not complete the
            /// SG definitions with a valid port.
            /// </summary>
            public const int CLIENT_ADDRESS_MAP_USES_SG_WITHOUT_VALID_GATEWAY_PORT = 52     ;

            /// <summary>
            /// A mapping uses SecureGateway as a routeype, but does not specify any
            /// STA URLS.
            /// </summary>
            public const int CLIENT_ADDRESS_MAP_USES_SG_WITHOUT_ANY_DEFINED_STA_URL = 53    ;


            /// <summary>
            /// In the client proxy policy, the configured list ot type:/condition/value
            /// are not in triplets.
            /// </summary>
            public const int CLIENT_PROXY_POLICY_NOT_IN_TRIPLETS = 64;

            /// <summary>
            /// If the client proxy type is not a valid proxy type
            /// </summary>
            public const int BAD_PROXY_TYPE_IN_CLIENT_PROXY_POLICY = 65;

            /// <summary>
            /// If one of the proxy types in the client proxy policy requires an address
            /// an invalid address was found
            /// </summary>
            public const int CLIENT_PROXY_POLICY_PROXY_REQURES_ADDRESS = 66;

            /// <summary>
            /// In the client proxy policy, the condtion was not one of the valid conditions
            /// </summary>
            public const int BAD_ADDRESS_CONDITION_IN_CLIENT_ADDRESS_PROXY_POLICY = 67;

            /// <summary>
            /// In the client proxy policy, the address was badly specified.
            /// </summary>
            public const int BAD_PROXY_ADDRESS_IN_CLIENT_ADDRESS_PROXY_POLICY = 68;

            /// <summary>
            /// Too many Radius servers were specified. There is a maximum of four
            /// </summary>
            public const int TOO_MANY_RADIUS_SERVERS_SPECIFIED = 80;

            /// <summary>
            /// A Radius server was specified without a host set.
            /// </summary>
            public const int RADIUS_SERVER_SPECIFIED_WITHOUT_HOST_NAME = 81;

            /// <summary>
            /// Radius is being used, but no Radius servers defined.
            /// </summary>
            public const int RADIUS_SPECIFIED_WITHOUT_ANY_RADIUS_SERVERS = 82;

            /// <summary>
            /// If the Novell NDS authntication is enable, the context
            /// search string was not understood.
            /// </summary>
            public const int ERROR_IN_NDS_CONTEXT_LOOKUP_SERVER_URL = 96;

            /// <summary>
            /// AGEPassthrough was specified, but no service URL has been set.
            /// </summary>
            public const int AGEPASSTHROUGH_WITHOUT_SERVICE_URL     = 112;


            /// <summary>
            /// A different error: failed to write the configuration.
            /// The exception holds more details
            /// </summary>
            public const int FAILED_TO_WRITE_CONFIGURATION = 4096;

            // Instance members for the class
            
            private int errorNumber;
            /// <summary>
            /// The key and value may be null if the recorder passed null. Nothing here checks them.
            /// </summary>
            private string configurationKey;
            private string configurationValue;
            /// <summary>
            /// Line number in the source settings, as supplied by the caller.
            /// </summary>
            private int configurationSourceLine;

            // Construction
            internal WIParseError(int error, string key, string setting, int sourceLineNumber)
            {
                // Fixed at construction. The class exposes no setters, so an entry never changes
                // once it is logged.
                errorNumber = error;
                configurationKey = key;
                configurationValue = setting;
                configurationSourceLine = sourceLineNumber;
            }

            //-----------------------------------------------------------
            // PUBLIC PROPERTIES
            //-----------------------------------------------------------

            // The error number associated with the error that occured
            public int ErrorNumber
            {
                get
                {
                    return errorNumber;
                }
            }

            // The configuration key that failed to parse
            public string ConfigurationKey
            {
                get
                {
                    return configurationKey;
                }
            }

            // The configuration value associated with the key that failed to parse
            public string ConfigurationValue
            {
                get
                {
                    return configurationValue;
                }
            }

            // The source line number that contained the failed configuration setting 
            public int ConfigurationSourceLine
            {
                get
                {
                    return configurationSourceLine;
                }
            } 
        }

        /// <summary>
        /// This class holds the data associated with a parse error in
        /// a PNA configuration
        /// </summary>
        public class PNAgentClientParseError
        {
            /// <summary>
            /// There was a general XML parsing error
            /// </summary>
            public const int XML_PARSING_ERROR = 0;

            /// <summary>
            /// We should have been able to parse the XML element or attribute as
            /// an integer value (ie. <Setting>19</Setting>) but could not
            /// </summary>
            public const int BAD_INTEGER_VALUE = 1;

            /// <summary>
            /// We were expecting the XML element or attribute value to be specified
            /// with a logical &quot;true&quot; or &quot;false&quot; but failed to
            /// correctly parse the setting.
            /// </summary>
            public const int BAD_BOOLEAN_VALUE = 2;

            /// <summary>
            /// We were expecting the &lt;SmartCardRemovalOption&gt; element value to
            /// be one of et of values, but failed to correctly parse the
            /// setting, we received the error. Expected values are:
            /// {Disconnect, TerminateOnHost,TerminateSession}
            /// </summary>
            public const int BAD_SMARTCARD_REMOVAL_OPTION = 3;

            /// <summary>
            /// We were expecting the &lt;DesktopIntNp&gt; element value to
            /// be one of et of values, but failed to correctly parse the
            /// setting, we received the error. Expected values are:
            /// {TtlToggleOver, TtlToggleNoPassThrough, NT, ON, OFF}
            /// </summary>
            public const int BAD_DESKTOP_INTEGRATION_OPTION = 4;

            /// <summary>
            /// We were expecting the &lt;LogonMethod&gt; element value to
            /// be one of et of values, but failed to correctly parse the
            /// setting, we received the error. Expected values are:
            /// {HTTPForm, RADIUSHTTPForm}
            /// </summary>
            public const int BAD_LOGON_METHOD = 5;

            /// <summary>
            /// We were expecting the &lt;TransparentKeyPassthrough&gt; element
            /// value to be one or two sets of and and/or, but failed
            /// to correctly parse the setting, we received the error.
            /// Expected values are:
            /// {None, Remote, Full}
            /// </summary>
            public const int BAD_TRANSPARENT_KEY_PASSTHROUGH_OPTION = 6;

            /// <summary>
            /// We were expecting the &lt;Audio&gt; element value to
            /// be one of et of values, but failed to correctly parse the
            /// setting, we received the error. Expected values are:
            /// {High, Medium, Low, None}
            /// </summary>
            public const int BAD_AUDIO_OPTION = 7;

            /// <summary>
            /// We were expecting the &lt;Color&gt; element value to
            /// be one of et of values, but failed to correctly parse the
            /// setting, we received the error. Expected values are:
            /// {High, 16, 8, 2}
            /// </summary>
            public const int BAD_COLOR_OPTION = 8;

            /// <summary>
            /// We were expecting the &lt;SessionMode&gt; element value to
            /// be one of a set of values, but failed to correctly parse the
            /// setting, we received the error. Expected values are:
            /// {Window, Seamless}
            /// </summary>
            public const int BAD_SESSION_MODE_OPTION = 9;

            /// <summary>
            /// We needed a URL to appear in this element/attribute, but we
            /// could not parse one correctly.
            /// </summary>
            public const int BAD_URL = 10;

            /// <summary>
            /// We expected one or more valid values for &lt;LogonMethod&gt; or
            /// &lt;LogonMethodList&gt; but got nothing, a comma delimited list or
            /// an error.
            /// </summary>
            public const int NO_LOGON_METHODS_SPECIFIED = 16;

            /// <summary>
            /// We received too many backup paths for a client configuration. 
            /// </summary>
            public const int TOO_MANY_BACKUP_PATHS_SPECIFIED = 17;

            // Instance members for the class
            private int errorNumber;
            private string xmlElementName;
            /// <summary>
            /// Null when the error concerns the element value rather than an attribute.
            /// </summary>
            private string xmlAttributeName;
            private string configurationValue;

            // Construction
            internal PNAgentClientParseError(int error, string element, string setting)
            {
                errorNumber = error;
                xmlElementName = element;
                // A null attribute is how the element-level form is told apart from the
                // attribute-level form.
                xmlAttributeName = null;
                configurationValue = setting;
            }

            // Construction
            internal PNAgentClientParseError(int error, string element, string attribute, string setting)
            {
                errorNumber = error;
                xmlElementName = element;
                xmlAttributeName = attribute;
                configurationValue = setting;
            }

            //-----------------------------------------------------------
            // PUBLIC PROPERTIES
            //-----------------------------------------------------------

            // The error number associated with the error that occured
            public int ErrorNumber
            {
                get
                {
                    return errorNumber;
                }
            }

            // The configuration Element that failed to parse
            public string ConfigurationElement
            {
                get
                {
                    return xmlElementName;
                }
            }

            // The configuration Attribute that failed to parse
            public string ConfigurationAttribute
            {
                get
                {
                    // Null for errors recorded without an attribute.
                    return xmlAttributeName;
                }
            }

            // The configuration value associated with the key that failed to parse
            public string ConfigurationValue
            {
                get
                {
                    return configurationValue;
                }
            }
        }
    }
}
