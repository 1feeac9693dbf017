/*
 * Stores and reads localized log messages through stored procedures. The add overloads trim type
 * and source to the column widths, turn up to twenty message parameters into strings, send
 * everything through the eagerly created _dbHelp helper, and hand back the procedure's return
 * value as a nullable message id. The read side goes through the lazily created DbHelper property
 * instead. It fetches a message text by message id, or by source and text id, then fills the
 * text's composite-format placeholders with the message's stored parameters, rebuilt into an array
 * ordered by their stored position. The two helper fields are separate instances, so replacing
 * DbHelper affects only the read methods.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Summary description for DBUtility
    /// </summary>
    public class DBUtility
    {
        /// <summary>
        /// Maximum allowed messages params
        /// </summary>
        private const int MAX_PARAM_COUNT = 20;

        /// <summary>
        /// Maximum allowed param length
        /// </summary>
        private const int MAX_PARAM_LENGTH = 4000;

        /// <summary>
        /// Maximum allowed message type length
        /// </summary>
        private const int MAX_TYPE_LENGTH = 20;

        /// <summary>
        /// Maximum source length
        /// </summary>
        private const int MAX_SOURCE_LENGTH = 80;

        /// <summary>
        /// Maximum message text length
        /// </summary>
        private const int MAX_TEXT_LENGTH = 2048;

        /// <summary>
        /// Constant for 'All Corporations'
        /// </summary>
        public const int AllCorporations = 0;

        /// <summary>
        /// Name of the message id parameter of the stored procedure
        /// </summary>
        private const string SPROC_PARAMETER_MESSAGE_ID = "@msgid";

        /// <summary>
        /// Name of the message text id parameter of the stored procedure
        /// </summary>
        private const string SPROC_PARAMETER_MESSAGE_TEXT_ID = "@textid";

        /// <summary>
        /// Name of the two letter code parameter for the core_message_get_message_text stored procedure
        /// </summary>
        private const string SPROC_PARAMETER_TWO_LETTER_CODE = "@two_letter_code";

        /// <summary>
        /// Name of the stored procedure that gets the localized message text by id
        /// </summary>
        private const string SPROC_GET_MESSAGE_TEXT = "core_message_get_message_text";

        /// <summary>
        /// Name of the stored procedure that gets the localized message text by (textid, source)
        /// </summary>
        private const string SPROC_GET_MESSAGE_TEXT_TEXTID = "core_message_get_message_text_textid";

        /// <summary>
        /// Name of the stored procedure that gets a message's parameters
        /// </summary>
        private const string SPROC_GET_PARAMETERS_FOR_MESSAGE = "core_message_get_message_text_parameters";

        /// <summary>
        /// Length of the stored procedure two letter code parameter
        /// </summary>
        private const int SPROC_PARAMETER_TWO_LETTER_CODE_LENGTH = 2;

        /// <summary>
        /// Name of the column in the recordset containing the parameter position
        /// </summary>
        private const string ROW_KEY_PARAMETER_POSITION = "param_position";

        /// <summary>
        /// Name of the column in the recordset containing the parameter value
        /// </summary>
        private const string ROW_KEY_PARAMETER_VALUE = "param_value";

        // private member variables
        private DBHelper m_dbHelper;
        /// <summary>
        /// Helper used only by the add methods; it is created with the instance and the DbHelper
        /// setter never touches it.
        /// </summary>
        private DBHelper _dbHelp = new DBHelper();

        #region Constructors
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DBUtility()
        {
        }
        #endregion

        #region Add Message
        /// <summary>
        /// Adds to message locale to the database given only a textid. Does not pass in any sources or parameters. 
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="instGuid">Instance GUID</param>
        /// <param name="source">Source</param>
        /// <param name="textId">Textid</param>
        /// <returns>null if the message was already in the database, or the message id if it was added</returns>
        public Nullable<int> DBAddMessageLocale(string type, Guid instGuid, string source, int textId)
        {
            // The company id comes from the signed-in user's session, so this overload needs a
            // current HTTP request whose identity is a CoreIdentity; outside a request, or with
            // another identity type, this line throws.
            int compId = ((CoreIdentity)HttpContext.Current.User.Identity).Session.Company.CompID;
            // The argument order differs between the two overloads: type comes first here, but
            // after the GUID in the overload being called.
            return DBAddMessageLocale(compId, instGuid, type, source, textId);
        }

        /// <summary>
        /// Adds a message locale to the database.
        /// </summary>
        /// <param name="compID">Company id</param>
        /// <param name="instGuid">Instance GUID</param>
        /// <param name="type">Type</param>
        /// <param name="source">Source</param>
        /// <param name="textId">Textid</param>
        /// <returns>null if the message was already in the database, or the message id if it was added</returns>
        public Nullable<int> DBAddMessageLocale(Nullable<int> compID, 
            Guid instGuid, 
            string type,
            string source, 
            int textId)
        {
            // Both strings are cut to the column widths before the call, e.g. a 100-character
            // source is sent as its first 80 characters while a 12-character type is sent whole; a
            // null type or source throws here.
            int typeLength = (type.Length > MAX_TYPE_LENGTH) ? MAX_TYPE_LENGTH : type.Length;
            int srcLength = (source.Length > MAX_SOURCE_LENGTH) ? MAX_SOURCE_LENGTH : source.Length;
            // The procedure's return parameter is converted with 'as', so any value that is not a
            // boxed int, DBNull included, comes back as null.
            return _dbHelp.ExecuteReturnParam("core_message_add_message",
                        new SqlParameter[] 
                        {
                            DataUtility.MP("@compid", SqlDbType.Int, 0, compID),
                            DataUtility.MP("@inst", SqlDbType.UniqueIdentifier, 0, instGuid),
                            DataUtility.MP("@type", SqlDbType.NVarChar, MAX_TYPE_LENGTH, type.Substring(0, typeLength)),
                            DataUtility.MP("@source", SqlDbType.NVarChar, MAX_SOURCE_LENGTH, source.Substring(0, srcLength)),
                            DataUtility.MP(SPROC_PARAMETER_MESSAGE_TEXT_ID, SqlDbType.Int, 0, textId)
                        }) as Nullable<int>;
        }

        /// <summary>
        /// Adds a message locale to the database.
        /// </summary>
        /// <param name="compID">Company id</param>
        /// <param name="instGuid">Instance GUID</param>
        /// <param name="type">Type (Custom, Server, Info)</param>
        /// <param name="source">Source</param>
        /// <param name="textId">Textid</param>
        /// <param name="parameters">Parameters</param>
        /// <returns>null if the message was already in the database, or the message id if it was added</returns>
        /// <remarks>
        /// Prior to the processing the string parameter values. Each string value is check and will be truncated to
        /// the maximum allowed length if necessary.
        /// String value Type Maximum Length: 20 Characters
        /// String value Source Maximum Length: 80 Characters
        /// String value text Maximum Length: 2048 Characters
        /// String Parameter data value Maximum Length: 4000 Characters
        /// 
        /// The Maximum Length values were pulled from the stored procedure
        /// core_message_add_message_params
        /// Note: Text is not used by this method.
        /// </remarks>
        public Nullable<int> DBAddMessageLocale(Nullable<int> compID, 
            Guid inst, 
            string type, 
            string source, 
            int textId, 
            params object[] parameters)
        {
            // One slot larger than the twenty parameters actually sent; slots with no caller value
            // stay null with length 0, so every unused @text_param receives null.
            object[] message = new object[MAX_PARAM_COUNT + 1];
            int[] messageLength = new int[MAX_PARAM_COUNT + 1];
            int srcLength = (source.Length > MAX_SOURCE_LENGTH) ? MAX_SOURCE_LENGTH : source.Length;
            int typeLength = (type.Length > MAX_TYPE_LENGTH) ? MAX_TYPE_LENGTH : type.Length;

            // More than twenty values are rejected before any database work, with a localized
            // message that includes the limit.
            if (parameters.Length > MAX_PARAM_COUNT)
            {
                throw new IndexOutOfRangeException(
                    string.Format(Properties.Web.DbUtility_ExceedMaxMessageParams, MAX_PARAM_COUNT));
            }
            
            for (int idx = 0; idx < parameters.Length; idx++)
            {
                // Null parameters become empty strings and everything else goes through ToString,
                // so numbers and dates are sent in their text form. For example, parameters (42,
                // null, "disk") give message[0] "42" with length 2, message[1] "" with length 0,
                // message[2] "disk" with length 4, and @param_count 3.
                string parameter = parameters[idx] != null ? parameters[idx].ToString() : "";
                // Each value is cut to 4000 characters, e.g. a 5000-character value keeps its
                // first 4000, and the resulting actual length becomes the declared parameter size.
                if (parameter.Length > MAX_PARAM_LENGTH)
                {
                    parameter = parameter.Substring(0, MAX_PARAM_LENGTH);
                }
                message[idx] = parameter; 
                messageLength[idx] = ((string)message[idx]).Length;
            }

            // Here the instance GUID goes as its string form in a 50-character NVarChar, unlike
            // the UniqueIdentifier parameter of the five-argument overload; the result is again
            // converted with 'as', so a non-int return gives null.
            return _dbHelp.ExecuteReturnParam("core_message_add_message_params",
                        new SqlParameter[] 
                        {
                            DataUtility.MP("@compid", SqlDbType.Int, 0, compID),
                            DataUtility.MP("@inst_guid", SqlDbType.NVarChar, 50, inst.ToString()),
                            DataUtility.MP("@type", SqlDbType.NVarChar, MAX_TYPE_LENGTH, type.Substring(0, typeLength)),
                            DataUtility.MP("@source", SqlDbType.NVarChar, MAX_SOURCE_LENGTH, source.Substring(0, srcLength)),
                            DataUtility.MP(SPROC_PARAMETER_MESSAGE_TEXT_ID, SqlDbType.Int, 0, textId),
                            DataUtility.MP("@param_count", SqlDbType.Int, 0, parameters.Length),  
                            DataUtility.MP("@text_param_0", SqlDbType.NVarChar, messageLength[0], message[0]),  
                            DataUtility.MP("@text_param_1", SqlDbType.NVarChar, messageLength[1], message[1]),  
                            DataUtility.MP("@text_param_2", SqlDbType.NVarChar, messageLength[2], message[2]),  
                            DataUtility.MP("@text_param_3", SqlDbType.NVarChar, messageLength[3], message[3]),  
                            DataUtility.MP("@text_param_4", SqlDbType.NVarChar, messageLength[4], message[4]),  
                            DataUtility.MP("@text_param_5", SqlDbType.NVarChar, messageLength[5], message[5]),  
                            DataUtility.MP("@text_param_6", SqlDbType.NVarChar, messageLength[6], message[6]),  
                            DataUtility.MP("@text_param_7", SqlDbType.NVarChar, messageLength[7], message[7]),  
                            DataUtility.MP("@text_param_8", SqlDbType.NVarChar, messageLength[8], message[8]),  
                            DataUtility.MP("@text_param_9", SqlDbType.NVarChar, messageLength[9], message[9]),
                            DataUtility.MP("@text_param_10", SqlDbType.NVarChar, messageLength[10], message[10]),  
                            DataUtility.MP("@text_param_11", SqlDbType.NVarChar, messageLength[11], message[11]),
                            DataUtility.MP("@text_param_12", SqlDbType.NVarChar, messageLength[12], message[12]),  
                            DataUtility.MP("@text_param_13", SqlDbType.NVarChar, messageLength[13], message[13]),  
                            DataUtility.MP("@text_param_14", SqlDbType.NVarChar, messageLength[14], message[14]),  
                            DataUtility.MP("@text_param_15", SqlDbType.NVarChar, messageLength[15], message[15]),
                            DataUtility.MP("@text_param_16", SqlDbType.NVarChar, messageLength[16], message[16]),  
                            DataUtility.MP("@text_param_17", SqlDbType.NVarChar, messageLength[17], message[17]),
                            DataUtility.MP("@text_param_18", SqlDbType.NVarChar, messageLength[18], message[18]),  
                            DataUtility.MP("@text_param_19", SqlDbType.NVarChar, messageLength[19], message[19])
                        }) as Nullable<int>
                        ;
        }
        #endregion
    
        /// <summary>
        /// Gets or sets the db helper.
        /// </summary>
        /// <value>The db helper.</value>
        public Obrotro.ObtaNo.Data.DBHelper DbHelper
        {
            // Creates a helper on first read; a value assigned through the setter replaces it, and
            // assigning null makes the next read create a fresh one.
            get 
            {
                if (m_dbHelper == null)
                {
                    m_dbHelper = new Obrotro.ObtaNo.Data.DBHelper();
                }

                return m_dbHelper; 
            }
            set { m_dbHelper = value; }
        }

        #region Get Message locale
        /// <summary>
        /// Gets a drill down log message for the current server locale
        /// </summary>
        /// <param name="messageId">Message Identifier</param>
        /// <param name="langid">Two character language code</param>
        /// <returns></returns>
        public string GetFormattedDbMessageLocale(int messageId, string langid)
        {
            // Looks up the message text by message id and two-letter code; a return value that is
            // not a string comes back null.
            string text = DbHelper.ExecuteReturnParam(SPROC_GET_MESSAGE_TEXT,
                new SqlParameter[]
                {
                    DataUtility.MP(SPROC_PARAMETER_MESSAGE_ID, SqlDbType.Int, 0, messageId),
                    DataUtility.MP(SPROC_PARAMETER_TWO_LETTER_CODE, SqlDbType.NChar, SPROC_PARAMETER_TWO_LETTER_CODE_LENGTH, langid)
                }) as String;

            // Format the text if there was a match
            if (!string.IsNullOrEmpty(text))
            {
                // Fills placeholders by composite formatting, e.g. text "Server {0} stopped at
                // {1}" with stored parameters ["S1", "10:00"] yields "Server S1 stopped at 10:00";
                // a placeholder index beyond the parameter count throws FormatException. A null or
                // empty text skips formatting and is returned as is.
                text = string.Format(text, GetDbMessageParametersServerLocale(messageId, langid));
            }

            return text;
        }

        /// <summary>
        /// Gets db text locale.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="textId">The text id.</param>
        /// <param name="langid">The langid.</param>
        /// <returns></returns>
        public string GetDbTextLocale(string source, int textId, string langid)
        {
            /*
             * IMPORTANT: RESOURCES ARE LOADED FROM THE DATABASE BASED ON THEIR SOURCE AND TEXTID! PLEASE DO NOT MOVE AROUND
             * TEXT IDS, OR CHANGE ANY VALUES WITHIN THE DATABASE!  THEY AFFECT NOT ONLY THE ENGLISH RESOURCES, BUT THEIR 
             * FOREIGN LANGUAGE EQUIVALENTS AS WELL.
             */
            string text = DbHelper.ExecuteReturnParam(SPROC_GET_MESSAGE_TEXT_TEXTID,
                new SqlParameter[]
                {
                    DataUtility.MP("@source", SqlDbType.NVarChar, MAX_SOURCE_LENGTH, source),
                    DataUtility.MP(SPROC_PARAMETER_MESSAGE_TEXT_ID, SqlDbType.Int, 0, textId),
                    DataUtility.MP(SPROC_PARAMETER_TWO_LETTER_CODE, SqlDbType.NChar, SPROC_PARAMETER_TWO_LETTER_CODE_LENGTH, langid)
                }) as String;
            // Returned without placeholder substitution, unlike GetFormattedDbMessageLocale; a
            // return value that is not a string gives null.
            return text;
        }

        /// <summary>
        /// Gets a drill down log message for the current server locale
        /// </summary>
        /// <param name="messageId">Message Identifier</param>
        /// <returns></returns>
        public string GetDbMessageServerLocale(int messageId)
        {
            // Passes the current thread's UI culture name as the language code, so the result
            // depends on the culture the calling thread runs under.
            return GetFormattedDbMessageLocale(messageId, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Gets the messaeg parameters server locale.
        /// </summary>
        /// <param name="msgid">The msgid.</param>
        /// <param name="langid">The langid.</param>
        /// <returns></returns>
        public object[] GetDbMessageParametersServerLocale(int msgid, string langid)
        {
            return GetDbMessageParametersLocale(msgid, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Gets the messaeg parameters server locale.
        /// </summary>
        /// <param name="msgid">The msgid.</param>
        /// <param name="langid">The langid.</param>
        /// <returns></returns>
        public object[] GetDbMessageParametersLocale(int msgid, string langid)
        {
            // A null or empty language code throws ArgumentNullException before the database is
            // queried; the procedure itself receives only the message id.
            if (String.IsNullOrEmpty(langid))
            {
                throw new ArgumentNullException(Properties.Web.MailUtility_LanguageIdentifierCannotBeNullOrEmpty);
            }
            // One row per stored parameter, carrying its position and value columns.
            var parameterTable = DbHelper.ExecuteDataTable(CommandType.StoredProcedure, SPROC_GET_PARAMETERS_FOR_MESSAGE,
                new SqlParameter[] 
                {
                    DataUtility.MP(SPROC_PARAMETER_MESSAGE_ID, SqlDbType.Int, 0, msgid)
                });

            // Reformat them into an object array
            var parameters = new object[parameterTable.Rows.Count];
            // Each value goes to the slot named by its position, so rows may come back in any
            // order: positions 1 then 0 with values "B" then "A" give ["A", "B"]. Positions must
            // run from zero to the row count minus one. A position at or beyond the row count
            // throws IndexOutOfRangeException, and a repeated position overwrites an earlier value
            // and leaves a null slot.
            foreach (DataRow row in parameterTable.Rows)
            {
                var parameterPosition = Convert.ToInt32(row[ROW_KEY_PARAMETER_POSITION]);
                // Values are stored as the raw column objects, so a database null arrives as
                // DBNull rather than null.
                parameters[parameterPosition] = row[ROW_KEY_PARAMETER_VALUE];
            }
            return parameters;
        } 
        #endregion
    }
}
