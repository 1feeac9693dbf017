/*
 * Defines the SDK's exception type, which carries a packed 32-bit result code, an extra int group
 * value and a message. MakeImaResult builds each result code from a severity bit, a facility
 * number and a 16-bit code, so error codes come out negative and success codes nonnegative. After
 * every code constant is initialized, the static constructor builds a table that maps each
 * registered value to the constant's name. The constructors that take only a code read that table
 * through GetErrorMessage to produce their message. When the exception is serialized or
 * deserialized, the work goes through the base Exception first and then through the Framework's
 * Serialisation helper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Obrotro.CpsSdk.Framework;

namespace Obrotro.CpsSdk.Exceptions
{
    /// <summary>
    /// ImaException is the SDK exception class.
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    public class ImaException : Exception, ISerializable
    {
        #region constructors

        /// <summary>
        /// Builds the error description table once all result codes are set.
        /// </summary>
        static ImaException()
        {
            // C# runs every static field initializer, in declaration order, before this body
            // starts. So each static readonly IMA_RESULT_* field already holds its packed value
            // when CreateErrorDescriptions reads it. If this call were instead an initializer on
            // c_errorDescriptions, which is declared above the codes, all those fields would still
            // read 0. Every key would then collide at 0, and only "IMA_RESULT_SUCCESS" would get
            // past AddError's guard. The runtime also runs this body once, before any constructor,
            // so GetErrorMessage never sees a null table.
            c_errorDescriptions = CreateErrorDescriptions();
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ImaException()
        {
        }

        /// <summary>
        /// Constructor which takes a string 'message' as a param
        /// </summary>
        /// <param name="message">The error message.</param>
        public ImaException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor which takes a message and inner exception as constructor parameters
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="innerException">Inner Exception</param>
        public ImaException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructor which takes a message and errorcode as constructor parameters
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="errorCode">The error code.</param>
        public ImaException(string message, int errorCode)
            : base(message)
        {
            // Stores the code without consulting the description table. The message stays exactly
            // as the caller passed it, even when the code has a registered name, and an
            // unregistered code is accepted as is.
            m_errorCode = errorCode;
        }

        /// <summary>
        /// Constructor which takes the error code as parameter constructor
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public ImaException(int errorCode)
            : base(GetErrorMessage(errorCode))
        {
            // By the time this body runs, the base message has already been chosen by
            // GetErrorMessage from the same code. For example, IMA_RESULT_TIMEOUT is 0x8000000B
            // (-2147483637), so its message is the text "IMA_RESULT_TIMEOUT".
            m_errorCode = errorCode;
        }

        /// <summary>
        /// Constructor which takes the error code and groupId as parameter constructor
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="groupIds">The groupIds.</param>
        public ImaException(int errorCode, int groupIds)
            : this(errorCode)
        {
            // this(errorCode) runs first, so the message and m_errorCode are already set from the
            // code when the group value is stored. The field initializer that sets m_groupIds to 0
            // runs only in the chained-to constructor, and its value is then overwritten here.
            m_groupIds = groupIds;
        }

        /// <summary>
        /// Implement ISerializable Constructor to support Remoting
        /// </summary>
        /// <param name="info">An object containing the data required to serialize the ImaException object </param>
        /// <param name="context">A structure representing the stream from which the ImaException object is being deserialized</param>
        protected ImaException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base Exception restores its own state from info before this line. Keep this
            // helper call matched with the one in GetObjectData: whatever is written there is what
            // has to be read back here, in the same shape.
            Serialisation.SetObjectData(this, info, context);
        }

        #endregion

        #region private members

        /// <summary>
        /// Stays 0 in the constructors that take no code. Since 0 is also the value of
        /// IMA_RESULT_SUCCESS, ErrorCode alone cannot tell "no code given" apart from an explicit
        /// success code.
        /// </summary>
        private int m_errorCode;
        /// <summary>
        /// Only the (int, int) constructor supplies this group value. The other public constructors
        /// leave it at 0.
        /// </summary>
        private int m_groupIds = 0;

        /// <summary>
        /// Maps packed result codes to their constant names. It is null until the static
        /// constructor body runs, filled once there, and after that only read by GetErrorMessage.
        /// </summary>
        private static Dictionary<int, string> c_errorDescriptions;

        #endregion

        #region properties

        /// <summary>
        /// Gets the ErrorCode that occured.
        /// </summary>
        /// <value>The error code.</value>
        public virtual int ErrorCode { get { return m_errorCode; } }

        /// <summary>
        /// Gets the GroupIds that occured.
        /// </summary>
        /// <value>GroupIds</value>
        public virtual int GroupIds { get { return m_groupIds; } }

        #endregion

        /// <summary>
        /// Turns a result code into message text. A registered code gives the constant's name; any
        /// other value gives a placeholder containing the decimal number. For example, facility 4
        /// code 100 is 0x80040064, which is not registered, so the text is "(unknown error:
        /// -2147221404)". The constructor initializer that calls this runs only after the static
        /// constructor has filled the table.
        /// </summary>
        private static string GetErrorMessage(int errorCode)
        {
            // Lookup is by exact integer value. A constant that is built with MakeImaResult but
            // never passed to AddError in CreateErrorDescriptions falls through to the
            // placeholder, unless another registered constant has the same value.
            if (c_errorDescriptions.ContainsKey(errorCode))
            {
                return c_errorDescriptions[errorCode];
            }
            else
            {
                // String concatenation formats the int in decimal. Error codes therefore appear as
                // large negative numbers rather than in their hex form.
                return "(unknown error: " + errorCode + ")";
            }
        }

        /// <summary>
        /// Adds an entry only if the key is not already present. The first name registered for a
        /// value wins, and any later repeat is dropped silently. Without this check, Dictionary.Add
        /// would throw ArgumentException on the repeat. Because this runs inside the static
        /// constructor, that failure would surface as TypeInitializationException on every later
        /// use of ImaException.
        /// </summary>
        private static void AddError(Dictionary<int, string> dict, int error, string desc)
        {
            if (!dict.ContainsKey(error))
            {
                dict.Add(error, desc);
            }
        }

        private static Dictionary<int, string> CreateErrorDescriptions()
        {
            // The keys are the packed ints built by MakeImaResult. The values are the constant
            // names as plain text, which become exception messages word for word.
            Dictionary<int, string> dict = new Dictionary<int, string>();

            // Registration order matters only for values that collide, where AddError keeps the
            // earlier line. This entry claims key 0, the same value ErrorCode reports when a
            // constructor was given no code.
            AddError(dict, IMA_RESULT_SUCCESS, "IMA_RESULT_SUCCESS");
            AddError(dict, IMA_RESULT_OPERATION_INCOMPLETE, "IMA_RESULT_OPERATION_INCOMPLETE");
            AddError(dict, IMA_RESULT_CALL_NEXT_HOOK, "IMA_RESULT_CALL_NEXT_HOOK");
            AddError(dict, IMA_RESULT_DISCARD_MESSAGE, "IMA_RESULT_DISCARD_MESSAGE");
            AddError(dict, IMA_RESULT_CREATED_NEW, "IMA_RESULT_CREATED_NEW");
            AddError(dict, IMA_RESULT_FOUND_EXISTING, "IMA_RESULT_FOUND_EXISTING");
            AddError(dict, IMA_RESULT_CONNECTION_IDLE, "IMA_RESULT_CONNECTION_IDLE");
            AddError(dict, IMA_RESULT_ZONE_OBJECTS_UPDATE_IMCOMPLETE, "IMA_RESULT_ZONE_OBJECTS_UPDATE_IMCOMPLETE");
            AddError(dict, IMA_RESULT_BAD_ZONE_EXISTS, "IMA_RESULT_BAD_ZONE_EXISTS");
            AddError(dict, IMA_RESULT_WSC_RECONNECT_INCOMPLETE, "IMA_RESULT_WSC_RECONNECT_INCOMPLETE");
            // This is the first negative key, 0x80000001 (-2147483647). The lines above register
            // the facility 0 success codes 0 to 5 and 9 to 12, all nonnegative.
            AddError(dict, IMA_RESULT_FAILURE, "IMA_RESULT_FAILURE");
            AddError(dict, IMA_RESULT_NO_MEMORY, "IMA_RESULT_NO_MEMORY");
            AddError(dict, IMA_RESULT_INVALID_ARG, "IMA_RESULT_INVALID_ARG");
            AddError(dict, IMA_RESULT_UNKNOWN_MESSAGE, "IMA_RESULT_UNKNOWN_MESSAGE");
            AddError(dict, IMA_RESULT_DESTINATION_UNREACHABLE, "IMA_RESULT_DESTINATION_UNREACHABLE");
            AddError(dict, IMA_RESULT_REFERENCE_COUNT_NOT_ZERO, "IMA_RESULT_REFERENCE_COUNT_NOT_ZERO");
            AddError(dict, IMA_RESULT_ENTRY_NOT_FOUND, "IMA_RESULT_ENTRY_NOT_FOUND");
            AddError(dict, IMA_RESULT_NETWORK_FAILURE, "IMA_RESULT_NETWORK_FAILURE");
            AddError(dict, IMA_RESULT_NOT_IMPLEMENTED, "IMA_RESULT_NOT_IMPLEMENTED");
            AddError(dict, IMA_RESULT_INVALID_MESSAGE, "IMA_RESULT_INVALID_MESSAGE");
            AddError(dict, IMA_RESULT_TIMEOUT, "IMA_RESULT_TIMEOUT");
            AddError(dict, IMA_RESULT_POINTER_IS_NULL, "IMA_RESULT_POINTER_IS_NULL");
            AddError(dict, IMA_RESULT_UNINITIALIZED, "IMA_RESULT_UNINITIALIZED");
            AddError(dict, IMA_RESULT_FINDITEM_FAILURE, "IMA_RESULT_FINDITEM_FAILURE");
            AddError(dict, IMA_RESULT_CREATEPOOL_FAILURE, "IMA_RESULT_CREATEPOOL_FAILURE");
            AddError(dict, IMA_RESULT_SUBSYS_NOT_FOUND, "IMA_RESULT_SUBSYS_NOT_FOUND");
            AddError(dict, IMA_RESULT_PS_UNINITIALIZED, "IMA_RESULT_PS_UNINITIALIZED");
            AddError(dict, IMA_RESULT_REGMAPFAIL, "IMA_RESULT_REGMAPFAIL");
            AddError(dict, IMA_RESULT_DEST_TOO_SMALL, "IMA_RESULT_DEST_TOO_SMALL");
            AddError(dict, IMA_RESULT_ACCESS_DENIED, "IMA_RESULT_ACCESS_DENIED");
            AddError(dict, IMA_RESULT_NOT_SHUTTING_DOWN, "IMA_RESULT_NOT_SHUTTING_DOWN");
            AddError(dict, IMA_RESULT_MUSTLOAD_FAILURE, "IMA_RESULT_MUSTLOAD_FAILURE");
            AddError(dict, IMA_RESULT_CREATELOCK_FAILURE, "IMA_RESULT_CREATELOCK_FAILURE");
            AddError(dict, IMA_RESULT_SHUTDOWN_FAILURE, "IMA_RESULT_SHUTDOWN_FAILURE");
            AddError(dict, IMA_RESULT_SENDWAIT_FAILURE, "IMA_RESULT_SENDWAIT_FAILURE");
            AddError(dict, IMA_RESULT_NO_COLLECTORS, "IMA_RESULT_NO_COLLECTORS");
            // IMA_RESULT_UPDATED and IMA_RESULT_NO_CHANGE are built with ERROR severity. Their
            // keys, 0x8000001E and 0x8000001F, are therefore negative like the failures around
            // them.
            AddError(dict, IMA_RESULT_UPDATED, "IMA_RESULT_UPDATED");
            AddError(dict, IMA_RESULT_NO_CHANGE, "IMA_RESULT_NO_CHANGE");
            AddError(dict, IMA_RESULT_LEGACY_NOT_ENABLED, "IMA_RESULT_LEGACY_NOT_ENABLED");
            AddError(dict, IMA_RESULT_VALUE_ALREADY_CREATED, "IMA_RESULT_VALUE_ALREADY_CREATED");
            AddError(dict, IMA_RESULT_UID_EXCEEDED_BOUNDS, "IMA_RESULT_UID_EXCEEDED_BOUNDS");
            AddError(dict, IMA_RESULT_NO_EVENTS, "IMA_RESULT_NO_EVENTS");
            AddError(dict, IMA_RESULT_NOT_FOUND, "IMA_RESULT_NOT_FOUND");
            AddError(dict, IMA_RESULT_ALREADY_EXISTS, "IMA_RESULT_ALREADY_EXISTS");
            AddError(dict, IMA_RESULT_GROUP_ALREADY_EXISTS, "IMA_RESULT_GROUP_ALREADY_EXISTS");
            AddError(dict, IMA_RESULT_NOT_A_GROUP, "IMA_RESULT_NOT_A_GROUP");
            AddError(dict, IMA_RESULT_GROUP_DIR_ACCESS_FAILURE, "IMA_RESULT_GROUP_DIR_ACCESS_FAILURE");
            AddError(dict, IMA_RESULT_EOF, "IMA_RESULT_EOF");
            AddError(dict, IMA_RESULT_REGISTRY_ERROR, "IMA_RESULT_REGISTRY_ERROR");
            AddError(dict, IMA_RESULT_DSN_OPEN_FAILURE, "IMA_RESULT_DSN_OPEN_FAILURE");
            AddError(dict, IMA_RESULT_REMOVING_PSSERVER, "IMA_RESULT_REMOVING_PSSERVER");
            AddError(dict, IMA_RESULT_NO_REPLY_SENT, "IMA_RESULT_NO_REPLY_SENT");
            AddError(dict, IMA_RESULT_PLUGIN_FAILED_VERIFY, "IMA_RESULT_PLUGIN_FAILED_VERIFY");
            AddError(dict, IMA_RESULT_FILE_NOT_FOUND, "IMA_RESULT_FILE_NOT_FOUND");
            AddError(dict, IMA_RESULT_PLUGIN_ENTRY_NOT_FOUND, "IMA_RESULT_PLUGIN_ENTRY_NOT_FOUND");
            AddError(dict, IMA_RESULT_CLOSED, "IMA_RESULT_CLOSED");
            AddError(dict, IMA_RESULT_PATH_NAME_TOO_LONG, "IMA_RESULT_PATH_NAME_TOO_LONG");
            AddError(dict, IMA_RESULT_CREATEMESSAGEPORT_FAILED, "IMA_RESULT_CREATEMESSAGEPORT_FAILED");
            AddError(dict, IMA_RESULT_ALTADDRESS_NOT_DEFINED, "IMA_RESULT_ALTADDRESS_NOT_DEFINED");
            AddError(dict, IMA_RESULT_WOULD_BLOCK, "IMA_RESULT_WOULD_BLOCK");
            AddError(dict, IMA_RESULT_ALREADY_CLOSED, "IMA_RESULT_ALREADY_CLOSED");
            AddError(dict, IMA_RESULT_TOO_BUSY, "IMA_RESULT_TOO_BUSY");
            AddError(dict, IMA_RESULT_HOST_SHUTTING_DOWN, "IMA_RESULT_HOST_SHUTTING_DOWN");
            AddError(dict, IMA_RESULT_PORT_IN_USE, "IMA_RESULT_PORT_IN_USE");
            AddError(dict, IMA_RESULT_NOT_SUPPORTED, "IMA_RESULT_NOT_SUPPORTED");
            AddError(dict, IMA_RESULT_NOT_TRUSTED, "IMA_RESULT_NOT_TRUSTED");
            AddError(dict, IMA_RESULT_WRITE_TO_LOG_FAILED, "IMA_RESULT_WRITE_TO_LOG_FAILED");
            AddError(dict, IMA_RESULT_NOT_AVAILABLE_IN_SR, "IMA_RESULT_NOT_AVAILABLE_IN_SR");
            AddError(dict, IMA_RESULT_LOG_TESTCONN_FAILED, "IMA_RESULT_LOG_TESTCONN_FAILED");
            AddError(dict, IMA_RESULT_LOG_CLEARLOG_FAILED, "IMA_RESULT_LOG_CLEARLOG_FAILED");
            AddError(dict, IMA_RESULT_IMADS_TO_XML_FAILED, "IMA_RESULT_IMADS_TO_XML_FAILED");
            AddError(dict, IMA_RESULT_INCONSISTENT_XML_KEY_TYPE, "IMA_RESULT_INCONSISTENT_XML_KEY_TYPE");
            AddError(dict, IMA_RESULT_BAD_XML_TAG, "IMA_RESULT_BAD_XML_TAG");
            AddError(dict, IMA_RESULT_BAD_XML_PARAM, "IMA_RESULT_BAD_XML_PARAM");
            AddError(dict, IMA_RESULT_INVALID_FARM_TYPE, "IMA_RESULT_INVALID_FARM_TYPE");
            AddError(dict, IMA_RESULT_LOG_TESTCONN_IMPERSONATE_FAILED, "IMA_RESULT_LOG_TESTCONN_IMPERSONATE_FAILED");
            AddError(dict, IMA_RESULT_LOG_TESTCONN_TRANSACTION_FAILED, "IMA_RESULT_LOG_TESTCONN_TRANSACTION_FAILED");
            AddError(dict, IMA_RESULT_BAD_FARM_TYPE, "IMA_RESULT_BAD_FARM_TYPE");
            AddError(dict, IMA_RESULT_INVALID_LICENSE_SERVER, "IMA_RESULT_INVALID_LICENSE_SERVER");
            AddError(dict, IMA_RESULT_INCOMPATIBLE_LICENSE_SERVER, "IMA_RESULT_INCOMPATIBLE_LICENSE_SERVER");
            AddError(dict, IMA_RESULT_FILE_OPEN_FAILURE, "IMA_RESULT_FILE_OPEN_FAILURE");
            AddError(dict, IMA_RESULT_SESSION_REQUEST_DENIED, "IMA_RESULT_SESSION_REQUEST_DENIED");
            AddError(dict, IMA_RESULT_JOB_NOT_FOUND, "IMA_RESULT_JOB_NOT_FOUND");
            AddError(dict, IMA_RESULT_SESSION_NOT_FOUND, "IMA_RESULT_SESSION_NOT_FOUND");
            AddError(dict, IMA_RESULT_FILE_SEEK_FAILURE, "IMA_RESULT_FILE_SEEK_FAILURE");
            AddError(dict, IMA_RESULT_FILE_READ_FAILURE, "IMA_RESULT_FILE_READ_FAILURE");
            AddError(dict, IMA_RESULT_FILE_WRITE_FAILURE, "IMA_RESULT_FILE_WRITE_FAILURE");
            AddError(dict, IMA_RESULT_JOB_CANNOT_BE_UPDATED, "IMA_RESULT_JOB_CANNOT_BE_UPDATED");
            AddError(dict, IMA_RESULT_NO_TARGET_HOSTS, "IMA_RESULT_NO_TARGET_HOSTS");
            AddError(dict, IMA_RESULT_NO_SOURCE_FILES, "IMA_RESULT_NO_SOURCE_FILES");
            AddError(dict, IMA_RESULT_MORE_ITEMS, "IMA_RESULT_MORE_ITEMS");
            AddError(dict, IMA_RESULT_INVALID_ACCOUNT, "IMA_RESULT_INVALID_ACCOUNT");
            AddError(dict, IMA_RESULT_INVALID_PASSWORD, "IMA_RESULT_INVALID_PASSWORD");
            AddError(dict, IMA_RESULT_EXPIRED_PASSWORD, "IMA_RESULT_EXPIRED_PASSWORD");
            AddError(dict, IMA_RESULT_GROUP_IGNORED, "IMA_RESULT_GROUP_IGNORED");
            AddError(dict, IMA_RESULT_BUILTIN_GROUP, "IMA_RESULT_BUILTIN_GROUP");
            AddError(dict, IMA_RESULT_DC_NOT_AVAILABLE, "IMA_RESULT_DC_NOT_AVAILABLE");
            AddError(dict, IMA_RESULT_NW_CLIENT_NOT_INSTALLED, "IMA_RESULT_NW_CLIENT_NOT_INSTALLED");
            AddError(dict, IMA_RESULT_ACCOUNT_LOCKED_OUT, "IMA_RESULT_ACCOUNT_LOCKED_OUT");
            AddError(dict, IMA_RESULT_INVALID_LOGON_HOURS, "IMA_RESULT_INVALID_LOGON_HOURS");
            AddError(dict, IMA_RESULT_ACCOUNT_DISABLED, "IMA_RESULT_ACCOUNT_DISABLED");
            AddError(dict, IMA_RESULT_PREFERRED_TREE_NOT_SET, "IMA_RESULT_PREFERRED_TREE_NOT_SET");
            AddError(dict, IMA_RESULT_EXPIRED_ACCOUNT, "IMA_RESULT_EXPIRED_ACCOUNT");
            // Both user-facility codes with success severity are registered here. Their positive
            // keys cannot meet the negative user-facility failures registered just above, because
            // the sign bit differs.
            AddError(dict, IMA_RESULT_ADSI_NOT_INSTALLED, "IMA_RESULT_ADSI_NOT_INSTALLED");
            AddError(dict, IMA_RESULT_SECURITY_INFO_INCOMPLETE, "IMA_RESULT_SECURITY_INFO_INCOMPLETE");
            AddError(dict, IMA_RESULT_NODE_NOT_FOUND, "IMA_RESULT_NODE_NOT_FOUND");
            AddError(dict, IMA_RESULT_NODE_NAME_INVALID, "IMA_RESULT_NODE_NAME_INVALID");
            AddError(dict, IMA_RESULT_NODE_NOT_EMPTY, "IMA_RESULT_NODE_NOT_EMPTY");
            AddError(dict, IMA_RESULT_NODE_MOVE_DENIED, "IMA_RESULT_NODE_MOVE_DENIED");
            AddError(dict, IMA_RESULT_NODE_NAME_NOT_UNIQUE, "IMA_RESULT_NODE_NAME_NOT_UNIQUE");
            AddError(dict, IMA_RESULT_NODE_RENAME_DENIED, "IMA_RESULT_NODE_RENAME_DENIED");
            AddError(dict, IMA_RESULT_CONSTRAINT_VIOLATION, "IMA_RESULT_CONSTRAINT_VIOLATION");
            AddError(dict, IMA_RESULT_LDAP_PROTOCOL_ERROR, "IMA_RESULT_LDAP_PROTOCOL_ERROR");
            AddError(dict, IMA_RESULT_LDAP_SERVER_DOWN, "IMA_RESULT_LDAP_SERVER_DOWN");
            AddError(dict, IMA_RESULT_NODE_DELETE_DENIED, "IMA_RESULT_NODE_DELETE_DENIED");
            AddError(dict, IMA_RESULT_CANNOTCHANGE_PASSWORD, "IMA_RESULT_CANNOTCHANGE_PASSWORD");
            AddError(dict, IMA_RESULT_CANNOTCHANGE_LAST_RW, "IMA_RESULT_CANNOTCHANGE_LAST_RW");
            AddError(dict, IMA_RESULT_LOGON_USER_DISABLED, "IMA_RESULT_LOGON_USER_DISABLED");
            AddError(dict, IMA_RESULT_CMC_CONNECTION_DISABLED, "IMA_RESULT_CMC_CONNECTION_DISABLED");
            AddError(dict, IMA_RESULT_INSUFFICIENT_SERVER_SEC_FOR_USER, "IMA_RESULT_INSUFFICIENT_SERVER_SEC_FOR_USER");
            AddError(dict, IMA_RESULT_FEATURE_LICENSE_NOT_FOUND, "IMA_RESULT_FEATURE_LICENSE_NOT_FOUND");
            AddError(dict, IMA_RESULT_DISALLOW_CMC_LOGON, "IMA_RESULT_DISALLOW_CMC_LOGON");
            AddError(dict, IMA_RESULT_ATTR_NOT_FOUND, "IMA_RESULT_ATTR_NOT_FOUND");
            AddError(dict, IMA_RESULT_CONTEXT_NOT_FOUND, "IMA_RESULT_CONTEXT_NOT_FOUND");
            AddError(dict, IMA_RESULT_VALUE_NOT_FOUND, "IMA_RESULT_VALUE_NOT_FOUND");
            AddError(dict, IMA_RESULT_DATA_NOT_FOUND, "IMA_RESULT_DATA_NOT_FOUND");
            AddError(dict, IMA_RESULT_ENTRY_LOCKED, "IMA_RESULT_ENTRY_LOCKED");
            AddError(dict, IMA_RESULT_SEARCH_HASMORE, "IMA_RESULT_SEARCH_HASMORE");
            AddError(dict, IMA_RESULT_INCOMPLETE, "IMA_RESULT_INCOMPLETE");
            AddError(dict, IMA_RESULT_READEXCEPTION, "IMA_RESULT_READEXCEPTION");
            AddError(dict, IMA_RESULT_WRITEEXCEPTION, "IMA_RESULT_WRITEEXCEPTION");
            AddError(dict, IMA_RESULT_LDAP_PARTIALINSTALL, "IMA_RESULT_LDAP_PARTIALINSTALL");
            AddError(dict, IMA_RESULT_LDAP_NOTREADEY, "IMA_RESULT_LDAP_NOTREADEY");
            AddError(dict, IMA_RESULT_BUFFER_TOO_SMALL, "IMA_RESULT_BUFFER_TOO_SMALL");
            AddError(dict, IMA_RESULT_CONTAINER_NOT_EMPTY, "IMA_RESULT_CONTAINER_NOT_EMPTY");
            AddError(dict, IMA_RESULT_CONFIGURATION_ERROR, "IMA_RESULT_CONFIGURATION_ERROR");
            AddError(dict, IMA_RESULT_GET_BASEOBJECT, "IMA_RESULT_GET_BASEOBJECT");
            AddError(dict, IMA_RESULT_GET_DERIVEDOBJECT, "IMA_RESULT_GET_DERIVEDOBJECT");
            AddError(dict, IMA_RESULT_OBJECTCLASS_NOTMATCH, "IMA_RESULT_OBJECTCLASS_NOTMATCH");
            AddError(dict, IMA_RESULT_ATTRIBUTE_NOTINDEXED, "IMA_RESULT_ATTRIBUTE_NOTINDEXED");
            AddError(dict, IMA_RESULT_OBJECTCLASS_VIOLATION, "IMA_RESULT_OBJECTCLASS_VIOLATION");
            AddError(dict, IMA_RESULT_ENUMFAIL, "IMA_RESULT_ENUMFAIL");
            AddError(dict, IMA_RESULT_ENUMNODATA, "IMA_RESULT_ENUMNODATA");
            AddError(dict, IMA_RESULT_DBCONNECT_FAILURE, "IMA_RESULT_DBCONNECT_FAILURE");
            AddError(dict, IMA_RESULT_TRUNCATE, "IMA_RESULT_TRUNCATE");
            AddError(dict, IMA_RESULT_DUPLICATE, "IMA_RESULT_DUPLICATE");
            AddError(dict, IMA_RESULT_PS_NOTINITIALIZED, "IMA_RESULT_PS_NOTINITIALIZED");
            AddError(dict, IMA_RESULT_USING_ORACLE_7, "IMA_RESULT_USING_ORACLE_7");
            AddError(dict, IMA_RESULT_USING_ORACLE_8, "IMA_RESULT_USING_ORACLE_8");
            AddError(dict, IMA_RESULT_USING_ORACLE_UNKNOWN, "IMA_RESULT_USING_ORACLE_UNKNOWN");
            AddError(dict, IMA_RESULT_LOAD_DAO_ENGINE_FAILED, "IMA_RESULT_LOAD_DAO_ENGINE_FAILED");
            AddError(dict, IMA_RESULT_COMPACT_DB_FAILED, "IMA_RESULT_COMPACT_DB_FAILED");
            AddError(dict, IMA_RESULT_ODBC_NO_CONNECTIONS_AVAILABLE, "IMA_RESULT_ODBC_NO_CONNECTIONS_AVAILABLE");
            AddError(dict, IMA_RESULT_CREATE_SQL_ENVIRONMENT_FAILED, "IMA_RESULT_CREATE_SQL_ENVIRONMENT_FAILED");
            AddError(dict, IMA_RESULT_SQL_EXECUTE_FAILED, "IMA_RESULT_SQL_EXECUTE_FAILED");
            AddError(dict, IMA_RESULT_SQL_FETCH_FAILED, "IMA_RESULT_SQL_FETCH_FAILED");
            AddError(dict, IMA_RESULT_SQL_BIND_PARAM_FAILED, "IMA_RESULT_SQL_BIND_PARAM_FAILED");
            AddError(dict, IMA_RESULT_SQL_GET_COLUMN_DATA_FAILED, "IMA_RESULT_SQL_GET_COLUMN_DATA_FAILED");
            AddError(dict, IMA_RESULT_REPLICATED_DATA_CONTENTION, "IMA_RESULT_REPLICATED_DATA_CONTENTION");
            AddError(dict, IMA_RESULT_DB_TABLE_NOT_FOUND, "IMA_RESULT_DB_TABLE_NOT_FOUND");
            AddError(dict, IMA_RESULT_CONNECTION_EXIST, "IMA_RESULT_CONNECTION_EXIST");
            AddError(dict, IMA_RESULT_QUERY_MAX_NODEID_FAILED, "IMA_RESULT_QUERY_MAX_NODEID_FAILED");
            AddError(dict, IMA_RESULT_SQL_FUNCTION_SEQUENCE_ERROR, "IMA_RESULT_SQL_FUNCTION_SEQUENCE_ERROR");
            AddError(dict, IMA_RESULT_DB_CONNECTION_TIMEOUT, "IMA_RESULT_DB_CONNECTION_TIMEOUT");
            AddError(dict, IMA_RESULT_SQL_INVALID_TRANSACTION_STATE, "IMA_RESULT_SQL_INVALID_TRANSACTION_STATE");
            AddError(dict, IMA_RESULT_DB_NO_DISK_SPACE, "IMA_RESULT_DB_NO_DISK_SPACE");
            AddError(dict, IMA_RESULT_USING_ORACLE_9, "IMA_RESULT_USING_ORACLE_9");
            AddError(dict, IMA_RESULT_TRANSACTION_ROLLEDBACK, "IMA_RESULT_TRANSACTION_ROLLEDBACK");
            AddError(dict, IMA_RESULT_ALREADY_MASTER, "IMA_RESULT_ALREADY_MASTER");
            AddError(dict, IMA_RESULT_TABLE_NOT_FOUND, "IMA_RESULT_TABLE_NOT_FOUND");
            AddError(dict, IMA_RESULT_NOT_TABLE_OWNER, "IMA_RESULT_NOT_TABLE_OWNER");
            AddError(dict, IMA_RESULT_INVALID_QUERY, "IMA_RESULT_INVALID_QUERY");
            AddError(dict, IMA_RESULT_TABLE_OWNER_HAS_CHANGED, "IMA_RESULT_TABLE_OWNER_HAS_CHANGED");
            AddError(dict, IMA_RESULT_SERVICE_NOT_AVAILABLE, "IMA_RESULT_SERVICE_NOT_AVAILABLE");
            AddError(dict, IMA_RESULT_ZONE_MASTER_UNKNOWN, "IMA_RESULT_ZONE_MASTER_UNKNOWN");
            AddError(dict, IMA_RESULT_NON_UNIQUE_HOSTID, "IMA_RESULT_NON_UNIQUE_HOSTID");
            AddError(dict, IMA_RESULT_REG_VALUE_NOT_FOUND, "IMA_RESULT_REG_VALUE_NOT_FOUND");
            AddError(dict, IMA_RESULT_PARTIAL_LOAD, "IMA_RESULT_PARTIAL_LOAD");
            AddError(dict, IMA_RESULT_GATEWAY_NOT_ESTABLISHED, "IMA_RESULT_GATEWAY_NOT_ESTABLISHED");
            AddError(dict, IMA_RESULT_INVALID_GATEWAY, "IMA_RESULT_INVALID_GATEWAY");
            AddError(dict, IMA_RESULT_SERVER_NOT_AVAILABLE, "IMA_RESULT_SERVER_NOT_AVAILABLE");
            AddError(dict, IMA_RESULT_FULL_SERVER_OR_APP_LOAD_REACHED, "IMA_RESULT_FULL_SERVER_OR_APP_LOAD_REACHED");
            AddError(dict, IMA_RESULT_NW_PRINT_SERVER_ALREADY_PRESENT, "IMA_RESULT_NW_PRINT_SERVER_ALREADY_PRESENT");
            AddError(dict, IMA_RESULT_SERVER_ALREADY_PRESENT, "IMA_RESULT_SERVER_ALREADY_PRESENT");
            AddError(dict, IMA_RESULT_SERVICE_NOT_SUPPORTED, "IMA_RESULT_SERVICE_NOT_SUPPORTED");
            AddError(dict, IMA_RESULT_BUILD_SD_FAILED, "IMA_RESULT_BUILD_SD_FAILED");
            AddError(dict, IMA_RESULT_RPC_USE_ENDPOINT_FAILED, "IMA_RESULT_RPC_USE_ENDPOINT_FAILED");
            AddError(dict, IMA_RESULT_RPC_REG_INTERFACE_FAILED, "IMA_RESULT_RPC_REG_INTERFACE_FAILED");
            AddError(dict, IMA_RESULT_RPC_LISTEN_FAILED, "IMA_RESULT_RPC_LISTEN_FAILED");
            AddError(dict, IMA_RESULT_BUILD_FILTER_FAILED, "IMA_RESULT_BUILD_FILTER_FAILED");
            AddError(dict, IMA_RESULT_RPC_BUFFER_TOO_SMALL, "IMA_RESULT_RPC_BUFFER_TOO_SMALL");
            AddError(dict, IMA_RESULT_REQUEST_TICKET_FAILED, "IMA_RESULT_REQUEST_TICKET_FAILED");
            AddError(dict, IMA_RESULT_INVALID_TICKET, "IMA_RESULT_INVALID_TICKET");
            AddError(dict, IMA_RESULT_LOAD_TICKETDLL_FAILED, "IMA_RESULT_LOAD_TICKETDLL_FAILED");
            // LMS_RESULT_NO_SERVER_AVAILABLE, 0x80110104 (-2146369276), is registered last even
            // though it is declared before IMA_RESULT_FULL_SERVER_OR_APP_LOAD_REACHED. Because the
            // two keys differ, the order has no effect on lookups.
            AddError(dict, LMS_RESULT_NO_SERVER_AVAILABLE, "LMS_RESULT_NO_SERVER_AVAILABLE");

            // The returned table has one entry per distinct registered value. IMA_RESULT_FINDEXIST
            // has no entry of its own, because it is never passed to AddError.
            return dict;
        }

        #region internal constants
        //
        //  IMA status codes:
        //  0 - default constant return code
        //  positive - IMA sucesses
        //  negative - IMA errors
        //

        // Default Return Code
        internal const int SUCCESS = 0;
        /// <summary>
        /// unchecked is required because 0x80000000 is a uint literal above int.MaxValue. The cast
        /// yields int.MinValue, -2147483648, which is the sign bit alone. Every code built with
        /// this severity is therefore negative, and since its low 31 bits are zero, OR-ing it in
        /// works the same as adding.
        /// </summary>
        internal const int ERROR = unchecked((int)0x80000000);

        // Facility Codes
        internal const int SYSTEM = 0;
        /// <summary>
        /// MakeImaResult shifts each facility left by 16 bits, so 4 becomes 0x40000. Facilities up
        /// to 0x7FFF stay clear of the sign bit, and two different facilities never share bits with
        /// the low 16-bit code.
        /// </summary>
        internal const int DISTRIBUTION = 4;
        /// <summary>
        /// USER, ADMIN, ID_LMS, ID_PRINTER, RUNTIME and REMOTE_ACCESS also appear as the third
        /// argument of MakeImaResult in several codes below. In that position they only contribute
        /// their number to the low 16 bits. Changing one of these constants would therefore move
        /// those codes as well as the facility itself.
        /// </summary>
        internal const int USER = 19;
        internal const int ADMIN = 22;
        internal const int DIRECTORY = 6;
        internal const int RUNTIME = 45;
        internal const int ID_LMS = 17;
        internal const int ID_PRINTER = 38;
        internal const int REMOTE_ACCESS = 48;

        // IMA Error Codes--System Specific Errors (facility 0)

        internal static readonly int IMA_RESULT_SUCCESS = MakeImaResult(SUCCESS, SYSTEM, 0);
        /// <summary>
        /// Severity and facility are both 0 for the facility 0 success codes, so each value equals
        /// its code number; this one is 1.
        /// </summary>
        internal static readonly int IMA_RESULT_OPERATION_INCOMPLETE = MakeImaResult(SUCCESS, SYSTEM, 1);
        internal static readonly int IMA_RESULT_CALL_NEXT_HOOK = MakeImaResult(SUCCESS, SYSTEM, 2);
        internal static readonly int IMA_RESULT_DISCARD_MESSAGE = MakeImaResult(SUCCESS, SYSTEM, 3);
        internal static readonly int IMA_RESULT_CREATED_NEW = MakeImaResult(SUCCESS, SYSTEM, 4);
        internal static readonly int IMA_RESULT_FOUND_EXISTING = MakeImaResult(SUCCESS, SYSTEM, 5);
        /// <summary>
        /// Built from the same arguments as IMA_RESULT_FOUND_EXISTING, so it has the same value, 5.
        /// It is not registered separately, so an exception built from it reports the name
        /// "IMA_RESULT_FOUND_EXISTING".
        /// </summary>
        internal static readonly int IMA_RESULT_FINDEXIST = MakeImaResult(SUCCESS, SYSTEM, 5);
        /// <summary>
        /// No facility 0 success code uses codes 6 to 8, so the values jump from 5 to 9.
        /// </summary>
        internal static readonly int IMA_RESULT_CONNECTION_IDLE = MakeImaResult(SUCCESS, SYSTEM, 9);
        internal static readonly int IMA_RESULT_ZONE_OBJECTS_UPDATE_IMCOMPLETE = MakeImaResult(SUCCESS, SYSTEM, 10);
        internal static readonly int IMA_RESULT_BAD_ZONE_EXISTS = MakeImaResult(SUCCESS, SYSTEM, 11);
        internal static readonly int IMA_RESULT_WSC_RECONNECT_INCOMPLETE = MakeImaResult(SUCCESS, SYSTEM, 12);

        /// <summary>
        /// This is the error counterpart of code 1. The sign bit plus the code gives 0x80000001
        /// (-2147483647), while IMA_RESULT_OPERATION_INCOMPLETE, with the same code, is +1.
        /// </summary>
        internal static readonly int IMA_RESULT_FAILURE = MakeImaResult(ERROR, SYSTEM, 1);
        internal static readonly int IMA_RESULT_NO_MEMORY = MakeImaResult(ERROR, SYSTEM, 2);
        internal static readonly int IMA_RESULT_INVALID_ARG = MakeImaResult(ERROR, SYSTEM, 3);
        internal static readonly int IMA_RESULT_UNKNOWN_MESSAGE = MakeImaResult(ERROR, SYSTEM, 4);
        internal static readonly int IMA_RESULT_DESTINATION_UNREACHABLE = MakeImaResult(ERROR, SYSTEM, 5);
        internal static readonly int IMA_RESULT_REFERENCE_COUNT_NOT_ZERO = MakeImaResult(ERROR, SYSTEM, 6);
        internal static readonly int IMA_RESULT_ENTRY_NOT_FOUND = MakeImaResult(ERROR, SYSTEM, 7);
        internal static readonly int IMA_RESULT_NETWORK_FAILURE = MakeImaResult(ERROR, SYSTEM, 8);
        internal static readonly int IMA_RESULT_NOT_IMPLEMENTED = MakeImaResult(ERROR, SYSTEM, 9);
        internal static readonly int IMA_RESULT_INVALID_MESSAGE = MakeImaResult(ERROR, SYSTEM, 10);
        internal static readonly int IMA_RESULT_TIMEOUT = MakeImaResult(ERROR, SYSTEM, 11);
        internal static readonly int IMA_RESULT_POINTER_IS_NULL = MakeImaResult(ERROR, SYSTEM, 12);
        internal static readonly int IMA_RESULT_UNINITIALIZED = MakeImaResult(ERROR, SYSTEM, 13);
        internal static readonly int IMA_RESULT_FINDITEM_FAILURE = MakeImaResult(ERROR, SYSTEM, 14);
        internal static readonly int IMA_RESULT_CREATEPOOL_FAILURE = MakeImaResult(ERROR, SYSTEM, 15);
        internal static readonly int IMA_RESULT_SUBSYS_NOT_FOUND = MakeImaResult(ERROR, SYSTEM, 16);
        /// <summary>
        /// Here USER is just the number 19 in the code slot; the facility is still SYSTEM, giving
        /// 0x80000013 (-2147483629). No facility 0 error uses code 17 or 18.
        /// </summary>
        internal static readonly int IMA_RESULT_PS_UNINITIALIZED = MakeImaResult(ERROR, SYSTEM, USER);
        internal static readonly int IMA_RESULT_REGMAPFAIL = MakeImaResult(ERROR, SYSTEM, 20);
        internal static readonly int IMA_RESULT_DEST_TOO_SMALL = MakeImaResult(ERROR, SYSTEM, 21);
        /// <summary>
        /// ADMIN supplies code 22 in the low word, giving 0x80000016 (-2147483626), still in
        /// facility 0.
        /// </summary>
        internal static readonly int IMA_RESULT_ACCESS_DENIED = MakeImaResult(ERROR, SYSTEM, ADMIN);
        internal static readonly int IMA_RESULT_NOT_SHUTTING_DOWN = MakeImaResult(ERROR, SYSTEM, 23);
        internal static readonly int IMA_RESULT_MUSTLOAD_FAILURE = MakeImaResult(ERROR, SYSTEM, 24);
        internal static readonly int IMA_RESULT_CREATELOCK_FAILURE = MakeImaResult(ERROR, SYSTEM, 25);
        internal static readonly int IMA_RESULT_SHUTDOWN_FAILURE = MakeImaResult(ERROR, SYSTEM, 26);
        /// <summary>
        /// No facility 0 error uses code 27. This one is code 28, 0x8000001C (-2147483620).
        /// </summary>
        internal static readonly int IMA_RESULT_SENDWAIT_FAILURE = MakeImaResult(ERROR, SYSTEM, 28);
        internal static readonly int IMA_RESULT_NO_COLLECTORS = MakeImaResult(ERROR, SYSTEM, 29);
        internal static readonly int IMA_RESULT_UPDATED = MakeImaResult(ERROR, SYSTEM, 30);
        internal static readonly int IMA_RESULT_NO_CHANGE = MakeImaResult(ERROR, SYSTEM, 31);
        internal static readonly int IMA_RESULT_LEGACY_NOT_ENABLED = MakeImaResult(ERROR, SYSTEM, 32);
        internal static readonly int IMA_RESULT_VALUE_ALREADY_CREATED = MakeImaResult(ERROR, SYSTEM, 33);
        internal static readonly int IMA_RESULT_UID_EXCEEDED_BOUNDS = MakeImaResult(ERROR, SYSTEM, 34);
        internal static readonly int IMA_RESULT_NO_EVENTS = MakeImaResult(ERROR, SYSTEM, 35);
        internal static readonly int IMA_RESULT_NOT_FOUND = MakeImaResult(ERROR, SYSTEM, 36);
        internal static readonly int IMA_RESULT_ALREADY_EXISTS = MakeImaResult(ERROR, SYSTEM, 37);
        /// <summary>
        /// ID_PRINTER supplies code 38 in the low word, giving 0x80000026 (-2147483610), within
        /// facility 0 rather than the printer facility.
        /// </summary>
        internal static readonly int IMA_RESULT_GROUP_ALREADY_EXISTS = MakeImaResult(ERROR, SYSTEM, ID_PRINTER);
        internal static readonly int IMA_RESULT_NOT_A_GROUP = MakeImaResult(ERROR, SYSTEM, 39);
        internal static readonly int IMA_RESULT_GROUP_DIR_ACCESS_FAILURE = MakeImaResult(ERROR, SYSTEM, 40);
        internal static readonly int IMA_RESULT_EOF = MakeImaResult(ERROR, SYSTEM, 41);
        internal static readonly int IMA_RESULT_REGISTRY_ERROR = MakeImaResult(ERROR, SYSTEM, 42);
        internal static readonly int IMA_RESULT_DSN_OPEN_FAILURE = MakeImaResult(ERROR, SYSTEM, 43);
        internal static readonly int IMA_RESULT_REMOVING_PSSERVER = MakeImaResult(ERROR, SYSTEM, 44);
        /// <summary>
        /// RUNTIME supplies code 45, giving 0x8000002D (-2147483603), still in facility 0.
        /// </summary>
        internal static readonly int IMA_RESULT_NO_REPLY_SENT = MakeImaResult(ERROR, SYSTEM, RUNTIME);
        internal static readonly int IMA_RESULT_PLUGIN_FAILED_VERIFY = MakeImaResult(ERROR, SYSTEM, 46);
        internal static readonly int IMA_RESULT_FILE_NOT_FOUND = MakeImaResult(ERROR, SYSTEM, 47);
        /// <summary>
        /// REMOTE_ACCESS supplies code 48, giving 0x80000030 (-2147483600), still in facility 0.
        /// </summary>
        internal static readonly int IMA_RESULT_PLUGIN_ENTRY_NOT_FOUND = MakeImaResult(ERROR, SYSTEM, REMOTE_ACCESS);
        internal static readonly int IMA_RESULT_CLOSED = MakeImaResult(ERROR, SYSTEM, 49);
        internal static readonly int IMA_RESULT_PATH_NAME_TOO_LONG = MakeImaResult(ERROR, SYSTEM, 50);
        internal static readonly int IMA_RESULT_CREATEMESSAGEPORT_FAILED = MakeImaResult(ERROR, SYSTEM, 51);
        internal static readonly int IMA_RESULT_ALTADDRESS_NOT_DEFINED = MakeImaResult(ERROR, SYSTEM, 52);
        internal static readonly int IMA_RESULT_WOULD_BLOCK = MakeImaResult(ERROR, SYSTEM, 53);
        internal static readonly int IMA_RESULT_ALREADY_CLOSED = MakeImaResult(ERROR, SYSTEM, 54);
        internal static readonly int IMA_RESULT_TOO_BUSY = MakeImaResult(ERROR, SYSTEM, 55);
        internal static readonly int IMA_RESULT_HOST_SHUTTING_DOWN = MakeImaResult(ERROR, SYSTEM, 56);
        internal static readonly int IMA_RESULT_PORT_IN_USE = MakeImaResult(ERROR, SYSTEM, 57);
        internal static readonly int IMA_RESULT_NOT_SUPPORTED = MakeImaResult(ERROR, SYSTEM, 58);
        internal static readonly int IMA_RESULT_NOT_TRUSTED = MakeImaResult(ERROR, SYSTEM, 59);
        internal static readonly int IMA_RESULT_WRITE_TO_LOG_FAILED = MakeImaResult(ERROR, SYSTEM, 60);
        internal static readonly int IMA_RESULT_NOT_AVAILABLE_IN_SR = MakeImaResult(ERROR, SYSTEM, 61);
        internal static readonly int IMA_RESULT_LOG_TESTCONN_FAILED = MakeImaResult(ERROR, SYSTEM, 62);
        internal static readonly int IMA_RESULT_LOG_CLEARLOG_FAILED = MakeImaResult(ERROR, SYSTEM, 63);
        internal static readonly int IMA_RESULT_IMADS_TO_XML_FAILED = MakeImaResult(ERROR, SYSTEM, 64);
        internal static readonly int IMA_RESULT_INCONSISTENT_XML_KEY_TYPE = MakeImaResult(ERROR, SYSTEM, 65);
        internal static readonly int IMA_RESULT_BAD_XML_TAG = MakeImaResult(ERROR, SYSTEM, 66);
        internal static readonly int IMA_RESULT_BAD_XML_PARAM = MakeImaResult(ERROR, SYSTEM, 67);
        internal static readonly int IMA_RESULT_INVALID_FARM_TYPE = MakeImaResult(ERROR, SYSTEM, 68);
        internal static readonly int IMA_RESULT_LOG_TESTCONN_IMPERSONATE_FAILED = MakeImaResult(ERROR, SYSTEM, 69);
        internal static readonly int IMA_RESULT_LOG_TESTCONN_TRANSACTION_FAILED = MakeImaResult(ERROR, SYSTEM, 70);
        internal static readonly int IMA_RESULT_BAD_FARM_TYPE = MakeImaResult(ERROR, SYSTEM, 71);
        internal static readonly int IMA_RESULT_INVALID_LICENSE_SERVER = MakeImaResult(ERROR, SYSTEM, 72);
        /// <summary>
        /// This is the highest facility 0 error code, 73, giving 0x80000049 (-2147483575).
        /// </summary>
        internal static readonly int IMA_RESULT_INCOMPATIBLE_LICENSE_SERVER = MakeImaResult(ERROR, SYSTEM, 73);

        // IMA Error Codes--Distribution Errors (facility 4)

        internal static readonly int IMA_RESULT_FILE_OPEN_FAILURE = MakeImaResult(ERROR, DISTRIBUTION, 1);
        /// <summary>
        /// Facility 4 shifts to 0x40000, so this group starts at 0x80040001 (-2147221503) for
        /// IMA_RESULT_FILE_OPEN_FAILURE. This entry is 0x80040002 (-2147221502).
        /// </summary>
        internal static readonly int IMA_RESULT_SESSION_REQUEST_DENIED = MakeImaResult(ERROR, DISTRIBUTION, 2);
        internal static readonly int IMA_RESULT_JOB_NOT_FOUND = MakeImaResult(ERROR, DISTRIBUTION, 3);
        internal static readonly int IMA_RESULT_SESSION_NOT_FOUND = MakeImaResult(ERROR, DISTRIBUTION, 4);
        internal static readonly int IMA_RESULT_FILE_SEEK_FAILURE = MakeImaResult(ERROR, DISTRIBUTION, 5);
        internal static readonly int IMA_RESULT_FILE_READ_FAILURE = MakeImaResult(ERROR, DISTRIBUTION, 6);
        internal static readonly int IMA_RESULT_FILE_WRITE_FAILURE = MakeImaResult(ERROR, DISTRIBUTION, 7);
        internal static readonly int IMA_RESULT_JOB_CANNOT_BE_UPDATED = MakeImaResult(ERROR, DISTRIBUTION, 8);
        internal static readonly int IMA_RESULT_NO_TARGET_HOSTS = MakeImaResult(ERROR, DISTRIBUTION, 9);
        /// <summary>
        /// This is the last distribution code, 10, giving 0x8004000A (-2147221494).
        /// </summary>
        internal static readonly int IMA_RESULT_NO_SOURCE_FILES = MakeImaResult(ERROR, DISTRIBUTION, 10);

        // IMA Error Codes--User and group Errors (facility 19)
        internal static readonly int IMA_RESULT_MORE_ITEMS = MakeImaResult(ERROR, USER, 1);
        /// <summary>
        /// Facility 19 shifts to 0x130000, so the group starts at 0x80130001 (-2146238463). This
        /// entry is 0x80130002 (-2146238462).
        /// </summary>
        internal static readonly int IMA_RESULT_INVALID_ACCOUNT = MakeImaResult(ERROR, USER, 2);
        internal static readonly int IMA_RESULT_INVALID_PASSWORD = MakeImaResult(ERROR, USER, 3);
        internal static readonly int IMA_RESULT_EXPIRED_PASSWORD = MakeImaResult(ERROR, USER, 4);
        internal static readonly int IMA_RESULT_GROUP_IGNORED = MakeImaResult(ERROR, USER, 5);
        internal static readonly int IMA_RESULT_BUILTIN_GROUP = MakeImaResult(ERROR, USER, 6);
        internal static readonly int IMA_RESULT_DC_NOT_AVAILABLE = MakeImaResult(ERROR, USER, 7);
        internal static readonly int IMA_RESULT_NW_CLIENT_NOT_INSTALLED = MakeImaResult(ERROR, USER, 8);
        internal static readonly int IMA_RESULT_ACCOUNT_LOCKED_OUT = MakeImaResult(ERROR, USER, 9);
        internal static readonly int IMA_RESULT_INVALID_LOGON_HOURS = MakeImaResult(ERROR, USER, 10);
        internal static readonly int IMA_RESULT_ACCOUNT_DISABLED = MakeImaResult(ERROR, USER, 11);
        internal static readonly int IMA_RESULT_PREFERRED_TREE_NOT_SET = MakeImaResult(ERROR, USER, 12);
        internal static readonly int IMA_RESULT_EXPIRED_ACCOUNT = MakeImaResult(ERROR, USER, 13);
        /// <summary>
        /// This code uses SUCCESS severity although it sits under the error heading, so its value
        /// is positive: 0x130001, or 1245185. The next line is 0x130002, or 1245186.
        /// </summary>
        internal static readonly int IMA_RESULT_ADSI_NOT_INSTALLED = MakeImaResult(SUCCESS, USER, 1);
        internal static readonly int IMA_RESULT_SECURITY_INFO_INCOMPLETE = MakeImaResult(SUCCESS, USER, 2);

        // IMA Error Codes--Administration Errors (facility 22)
        internal static readonly int IMA_RESULT_NODE_NOT_FOUND = MakeImaResult(ERROR, ADMIN, 1);
        /// <summary>
        /// Facility 22 shifts to 0x160000, so IMA_RESULT_NODE_NOT_FOUND is 0x80160001
        /// (-2146041855). This entry is 0x80160002 (-2146041854).
        /// </summary>
        internal static readonly int IMA_RESULT_NODE_NAME_INVALID = MakeImaResult(ERROR, ADMIN, 2);
        internal static readonly int IMA_RESULT_NODE_NOT_EMPTY = MakeImaResult(ERROR, ADMIN, 3);
        internal static readonly int IMA_RESULT_NODE_MOVE_DENIED = MakeImaResult(ERROR, ADMIN, 4);
        internal static readonly int IMA_RESULT_NODE_NAME_NOT_UNIQUE = MakeImaResult(ERROR, ADMIN, 5);
        internal static readonly int IMA_RESULT_NODE_RENAME_DENIED = MakeImaResult(ERROR, ADMIN, 6);
        internal static readonly int IMA_RESULT_CONSTRAINT_VIOLATION = MakeImaResult(ERROR, ADMIN, 7);
        internal static readonly int IMA_RESULT_LDAP_PROTOCOL_ERROR = MakeImaResult(ERROR, ADMIN, 8);
        internal static readonly int IMA_RESULT_LDAP_SERVER_DOWN = MakeImaResult(ERROR, ADMIN, 9);
        /// <summary>
        /// No admin error uses codes 10, 11, 13 or 14. This one is code 12, 0x8016000C.
        /// </summary>
        internal static readonly int IMA_RESULT_NODE_DELETE_DENIED = MakeImaResult(ERROR, ADMIN, 12);
        internal static readonly int IMA_RESULT_CANNOTCHANGE_PASSWORD = MakeImaResult(ERROR, ADMIN, 15);
        internal static readonly int IMA_RESULT_CANNOTCHANGE_LAST_RW = MakeImaResult(ERROR, ADMIN, 16);
        /// <summary>
        /// ID_LMS supplies code 17 inside facility 22, giving 0x80160011.
        /// </summary>
        internal static readonly int IMA_RESULT_LOGON_USER_DISABLED = MakeImaResult(ERROR, ADMIN, ID_LMS);
        internal static readonly int IMA_RESULT_CMC_CONNECTION_DISABLED = MakeImaResult(ERROR, ADMIN, 18);
        /// <summary>
        /// USER supplies code 19 inside facility 22, giving 0x80160013. The facility is not 19
        /// here.
        /// </summary>
        internal static readonly int IMA_RESULT_INSUFFICIENT_SERVER_SEC_FOR_USER = MakeImaResult(ERROR, ADMIN, USER);
        internal static readonly int IMA_RESULT_FEATURE_LICENSE_NOT_FOUND = MakeImaResult(ERROR, ADMIN, 20);
        internal static readonly int IMA_RESULT_DISALLOW_CMC_LOGON = MakeImaResult(ERROR, ADMIN, 21);

        // IMA Error Codes--LDAP Errors (facility 6)
        internal static readonly int IMA_RESULT_ATTR_NOT_FOUND = MakeImaResult(ERROR, DIRECTORY, 1);
        /// <summary>
        /// Facility 6 shifts to 0x60000, so IMA_RESULT_ATTR_NOT_FOUND is 0x80060001 (-2147090431).
        /// This entry is 0x80060002.
        /// </summary>
        internal static readonly int IMA_RESULT_CONTEXT_NOT_FOUND = MakeImaResult(ERROR, DIRECTORY, 2);
        internal static readonly int IMA_RESULT_VALUE_NOT_FOUND = MakeImaResult(ERROR, DIRECTORY, 3);
        internal static readonly int IMA_RESULT_DATA_NOT_FOUND = MakeImaResult(ERROR, DIRECTORY, 4);
        internal static readonly int IMA_RESULT_ENTRY_LOCKED = MakeImaResult(ERROR, DIRECTORY, 5);
        internal static readonly int IMA_RESULT_SEARCH_HASMORE = MakeImaResult(ERROR, DIRECTORY, 6);
        internal static readonly int IMA_RESULT_INCOMPLETE = MakeImaResult(ERROR, DIRECTORY, 7);
        internal static readonly int IMA_RESULT_READEXCEPTION = MakeImaResult(ERROR, DIRECTORY, 8);
        internal static readonly int IMA_RESULT_WRITEEXCEPTION = MakeImaResult(ERROR, DIRECTORY, 9);
        internal static readonly int IMA_RESULT_LDAP_PARTIALINSTALL = MakeImaResult(ERROR, DIRECTORY, 10);
        internal static readonly int IMA_RESULT_LDAP_NOTREADEY = MakeImaResult(ERROR, DIRECTORY, 11);
        internal static readonly int IMA_RESULT_BUFFER_TOO_SMALL = MakeImaResult(ERROR, DIRECTORY, 12);
        internal static readonly int IMA_RESULT_CONTAINER_NOT_EMPTY = MakeImaResult(ERROR, DIRECTORY, 13);
        internal static readonly int IMA_RESULT_CONFIGURATION_ERROR = MakeImaResult(ERROR, DIRECTORY, 14);
        internal static readonly int IMA_RESULT_GET_BASEOBJECT = MakeImaResult(ERROR, DIRECTORY, 15);
        internal static readonly int IMA_RESULT_GET_DERIVEDOBJECT = MakeImaResult(ERROR, DIRECTORY, 16);
        /// <summary>
        /// ID_LMS supplies code 17 inside facility 6, giving 0x80060011.
        /// </summary>
        internal static readonly int IMA_RESULT_OBJECTCLASS_NOTMATCH = MakeImaResult(ERROR, DIRECTORY, ID_LMS);
        internal static readonly int IMA_RESULT_ATTRIBUTE_NOTINDEXED = MakeImaResult(ERROR, DIRECTORY, 18);
        /// <summary>
        /// USER supplies code 19 inside facility 6, giving 0x80060013.
        /// </summary>
        internal static readonly int IMA_RESULT_OBJECTCLASS_VIOLATION = MakeImaResult(ERROR, DIRECTORY, USER);
        internal static readonly int IMA_RESULT_ENUMFAIL = MakeImaResult(ERROR, DIRECTORY, 20);
        internal static readonly int IMA_RESULT_ENUMNODATA = MakeImaResult(ERROR, DIRECTORY, 21);
        /// <summary>
        /// ADMIN supplies code 22 inside facility 6, giving 0x80060016.
        /// </summary>
        internal static readonly int IMA_RESULT_DBCONNECT_FAILURE = MakeImaResult(ERROR, DIRECTORY, ADMIN);
        internal static readonly int IMA_RESULT_TRUNCATE = MakeImaResult(ERROR, DIRECTORY, 23);
        internal static readonly int IMA_RESULT_DUPLICATE = MakeImaResult(ERROR, DIRECTORY, 24);
        internal static readonly int IMA_RESULT_PS_NOTINITIALIZED = MakeImaResult(ERROR, DIRECTORY, 25);
        internal static readonly int IMA_RESULT_USING_ORACLE_7 = MakeImaResult(ERROR, DIRECTORY, 26);
        internal static readonly int IMA_RESULT_USING_ORACLE_8 = MakeImaResult(ERROR, DIRECTORY, 27);
        internal static readonly int IMA_RESULT_USING_ORACLE_UNKNOWN = MakeImaResult(ERROR, DIRECTORY, 28);
        internal static readonly int IMA_RESULT_LOAD_DAO_ENGINE_FAILED = MakeImaResult(ERROR, DIRECTORY, 29);
        internal static readonly int IMA_RESULT_COMPACT_DB_FAILED = MakeImaResult(ERROR, DIRECTORY, 30);
        /// <summary>
        /// The facility 6 codes jump from 30 to 51. This one is 0x80060033 (-2147090381).
        /// </summary>
        internal static readonly int IMA_RESULT_ODBC_NO_CONNECTIONS_AVAILABLE = MakeImaResult(ERROR, DIRECTORY, 51);
        internal static readonly int IMA_RESULT_CREATE_SQL_ENVIRONMENT_FAILED = MakeImaResult(ERROR, DIRECTORY, 52);
        internal static readonly int IMA_RESULT_SQL_EXECUTE_FAILED = MakeImaResult(ERROR, DIRECTORY, 53);
        internal static readonly int IMA_RESULT_SQL_FETCH_FAILED = MakeImaResult(ERROR, DIRECTORY, 54);
        internal static readonly int IMA_RESULT_SQL_BIND_PARAM_FAILED = MakeImaResult(ERROR, DIRECTORY, 55);
        internal static readonly int IMA_RESULT_SQL_GET_COLUMN_DATA_FAILED = MakeImaResult(ERROR, DIRECTORY, 56);
        internal static readonly int IMA_RESULT_REPLICATED_DATA_CONTENTION = MakeImaResult(ERROR, DIRECTORY, 57);
        internal static readonly int IMA_RESULT_DB_TABLE_NOT_FOUND = MakeImaResult(ERROR, DIRECTORY, 58);
        internal static readonly int IMA_RESULT_CONNECTION_EXIST = MakeImaResult(ERROR, DIRECTORY, 59);
        internal static readonly int IMA_RESULT_QUERY_MAX_NODEID_FAILED = MakeImaResult(ERROR, DIRECTORY, 60);
        internal static readonly int IMA_RESULT_SQL_FUNCTION_SEQUENCE_ERROR = MakeImaResult(ERROR, DIRECTORY, 61);
        internal static readonly int IMA_RESULT_DB_CONNECTION_TIMEOUT = MakeImaResult(ERROR, DIRECTORY, 62);
        internal static readonly int IMA_RESULT_SQL_INVALID_TRANSACTION_STATE = MakeImaResult(ERROR, DIRECTORY, 63);
        internal static readonly int IMA_RESULT_DB_NO_DISK_SPACE = MakeImaResult(ERROR, DIRECTORY, 64);
        internal static readonly int IMA_RESULT_USING_ORACLE_9 = MakeImaResult(ERROR, DIRECTORY, 65);
        /// <summary>
        /// This is the highest facility 6 code, 66, giving 0x80060042 (-2147090366).
        /// </summary>
        internal static readonly int IMA_RESULT_TRANSACTION_ROLLEDBACK = MakeImaResult(ERROR, DIRECTORY, 66);

        // ZRM Error Codes (facility 45)
        internal static readonly int IMA_RESULT_ALREADY_MASTER = MakeImaResult(SUCCESS, RUNTIME, 1);
        /// <summary>
        /// Facility 45 shifts to 0x2D0000. IMA_RESULT_ALREADY_MASTER above is positive, 0x2D0001
        /// (2949121). This error shares the low word 1 but adds the sign bit, giving 0x802D0001
        /// (-2144534527).
        /// </summary>
        internal static readonly int IMA_RESULT_TABLE_NOT_FOUND = MakeImaResult(ERROR, RUNTIME, 1);
        internal static readonly int IMA_RESULT_NOT_TABLE_OWNER = MakeImaResult(ERROR, RUNTIME, 2);
        internal static readonly int IMA_RESULT_INVALID_QUERY = MakeImaResult(ERROR, RUNTIME, 3);
        internal static readonly int IMA_RESULT_TABLE_OWNER_HAS_CHANGED = MakeImaResult(ERROR, RUNTIME, 4);
        internal static readonly int IMA_RESULT_SERVICE_NOT_AVAILABLE = MakeImaResult(ERROR, RUNTIME, 5);
        internal static readonly int IMA_RESULT_ZONE_MASTER_UNKNOWN = MakeImaResult(ERROR, RUNTIME, 6);
        internal static readonly int IMA_RESULT_NON_UNIQUE_HOSTID = MakeImaResult(ERROR, RUNTIME, 7);
        internal static readonly int IMA_RESULT_REG_VALUE_NOT_FOUND = MakeImaResult(ERROR, RUNTIME, 8);
        internal static readonly int IMA_RESULT_PARTIAL_LOAD = MakeImaResult(ERROR, RUNTIME, 9);
        internal static readonly int IMA_RESULT_GATEWAY_NOT_ESTABLISHED = MakeImaResult(ERROR, RUNTIME, 10);
        internal static readonly int IMA_RESULT_INVALID_GATEWAY = MakeImaResult(ERROR, RUNTIME, 11);
        /// <summary>
        /// This is the last facility 45 code, 12, giving 0x802D000C (-2144534516).
        /// </summary>
        internal static readonly int IMA_RESULT_SERVER_NOT_AVAILABLE = MakeImaResult(ERROR, RUNTIME, 12);

        // LMS Error Codes (facility 17)
        internal static readonly int LMS_RESULT_NO_SERVER_AVAILABLE = MakeImaResult(ERROR, ID_LMS, 260);
        /// <summary>
        /// The facility 17 codes use larger low words. 512 is 0x200, giving 0x80110200
        /// (-2146369024), and LMS_RESULT_NO_SERVER_AVAILABLE above, with 260, is 0x80110104. Both
        /// stay below 0x10000, so neither spills into the facility bits.
        /// </summary>
        internal static readonly int IMA_RESULT_FULL_SERVER_OR_APP_LOAD_REACHED = MakeImaResult(ERROR, ID_LMS, 512);

        // IMA API Specific (facility 38)
        internal static readonly int IMA_RESULT_NW_PRINT_SERVER_ALREADY_PRESENT = MakeImaResult(ERROR, ID_PRINTER, 1);
        /// <summary>
        /// Facility 38 shifts to 0x260000, so the group's first code is 0x80260001 (-2144993279).
        /// This one is 0x80260002 (-2144993278).
        /// </summary>
        internal static readonly int IMA_RESULT_SERVER_ALREADY_PRESENT = MakeImaResult(ERROR, ID_PRINTER, 2);

        // RADE Error Codes (facility 48)
        internal static readonly int IMA_RESULT_SERVICE_NOT_SUPPORTED = MakeImaResult(ERROR, REMOTE_ACCESS, 1);
        /// <summary>
        /// Facility 48 shifts to 0x300000, so IMA_RESULT_SERVICE_NOT_SUPPORTED is 0x80300001
        /// (-2144337919). This entry is 0x80300002.
        /// </summary>
        internal static readonly int IMA_RESULT_BUILD_SD_FAILED = MakeImaResult(ERROR, REMOTE_ACCESS, 2);
        internal static readonly int IMA_RESULT_RPC_USE_ENDPOINT_FAILED = MakeImaResult(ERROR, REMOTE_ACCESS, 3);
        internal static readonly int IMA_RESULT_RPC_REG_INTERFACE_FAILED = MakeImaResult(ERROR, REMOTE_ACCESS, 4);
        internal static readonly int IMA_RESULT_RPC_LISTEN_FAILED = MakeImaResult(ERROR, REMOTE_ACCESS, 5);
        internal static readonly int IMA_RESULT_BUILD_FILTER_FAILED = MakeImaResult(ERROR, REMOTE_ACCESS, 6);
        internal static readonly int IMA_RESULT_RPC_BUFFER_TOO_SMALL = MakeImaResult(ERROR, REMOTE_ACCESS, 7);
        internal static readonly int IMA_RESULT_REQUEST_TICKET_FAILED = MakeImaResult(ERROR, REMOTE_ACCESS, 8);
        internal static readonly int IMA_RESULT_INVALID_TICKET = MakeImaResult(ERROR, REMOTE_ACCESS, 9);
        /// <summary>
        /// This is the last facility 48 code, 10, giving 0x8030000A (-2144337910).
        /// </summary>
        internal static readonly int IMA_RESULT_LOAD_TICKETDLL_FAILED = MakeImaResult(ERROR, REMOTE_ACCESS, 10);
        #endregion

        /// <summary>
        /// Packs a result code: the severity sits in the top bit, the facility in bits 16 and up,
        /// and the code in the low 16 bits. Because the parts are combined with OR, overlapping
        /// bits simply merge. A code of 0x10000 or more would set facility bits, and a facility of
        /// 0x8000 or more would reach the sign bit. Example: (ERROR, DISTRIBUTION, 1) gives
        /// 0x80000000 | 0x40000 | 1 = 0x80040001.
        /// </summary>
        private static int MakeImaResult(int Severity, int Facility, int Code)
        {
            // Every code constant calls this during static field initialization, so it must read
            // only its parameters. Any static readonly field of this class declared further down
            // would still be 0 at that moment.
            return Severity | (Facility << 16) | Code;
        }

        #region ISerializable Members
        
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target ImaException object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter),
        SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base Exception writes its own state (message, inner exception and the rest)
            // first. Then the Serialisation helper adds this type's data, which the protected
            // constructor reads back in the same order.
            base.GetObjectData(info, context);
            Serialisation.GetObjectData(this, info, context);
        }

        #endregion
    }
}
