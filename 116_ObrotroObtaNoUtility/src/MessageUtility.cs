/*
 * Turns localized message templates stored in the database into text, and records messages with
 * their parameters, through stored procedures called via DBHelper. GetFormattedMessage and
 * GetFormattedMessageString both call core_message_get_message_text_textid with a source, text id
 * and language code, then fill the template with String.Format. GetFormattedMessage also splits
 * the result into a subject line and a body. It is static and builds its own DBHelper on each
 * call, while the instance methods share the DBHelper created in the constructor from the
 * configured connection string. DBAddMessageLocale clips its inputs to fixed sizes and passes up
 * to twenty text parameters to core_message_add_message_params.
 */
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Configuration;
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Text.RegularExpressions;
using Obrotro.ObtaNo.Utility.Properties;

namespace Obrotro.ObtaNo.Utility
{
    /// <summary>
    /// If the Database procs are changed, the contructs and code in the class MessageUtility should be changed accordingly.
    /// </summary>
    public sealed class MessageUtility
    {

        #region Nested Classes

        /// <summary>
        /// A mutable subject and body pair produced by GetFormattedMessage, which MailUtility mails
        /// and then returns to its own caller.
        /// </summary>
        public class SendMailLocaleResult
        {
            string m_subject;
            string m_body;

            public SendMailLocaleResult(string subject, string body)
            {
                this.Subject = subject;
                this.Body = body;
            }

            public string Subject
            {
                get
                {
                    return m_subject;
                }
                set
                {
                    m_subject = value;
                }
            }

            public string Body
            {
                get
                {
                    return m_body;
                }
                set
                {
                    m_body = value;
                }
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// Size limits used when binding procedure parameters: up to 20 text parameters of at most
        /// 4000 characters each, a type of at most 20 characters and a source of at most 80.
        /// </summary>
        private const int MAX_PARAM_COUNT = 20;
        private const int MAX_PARAM_LENGTH = 4000;
        private const int MAX_TYPE_LENGTH = 20;
        private const int MAX_SOURCE_LENGTH = 80;
        private const int MAX_TEXT_LENGTH = 2048;
        private const string k_TwoLetterEnglish = "en";

        private const string SPROC_PARAMETER_MESSAGE_ID = "@msgid";
        private const string SPROC_PARAMETER_TEXT_ID = "@textid";
        private const string SPROC_PARAMETER_SOURCE = "@source";
        private const string SPROC_PARAMETER_TWO_LETTER_CODE = "@two_letter_code";

        private const string SPROC_GET_MESSAGE_TEXT_TEXTID = "core_message_get_message_text_textid";
        private const string SPROC_GET_PARAMETERS_FOR_MESSAGE = "core_message_get_message_text_parameters";

        /// <summary>
        /// Language codes are bound as a fixed-length two-character NChar, e.g. "en".
        /// </summary>
        private const int SPROC_PARAMETER_TWO_LETTER_CODE_LENGTH = 2;


        #endregion

        /// <summary>
        /// Shared by the instance methods and created once per MessageUtility.
        /// </summary>
        private Obrotro.ObtaNo.Data.DBHelper _dbHelp;

        /// <summary>
        /// Reads the configured connection string right away, so constructing this class requires
        /// configuration to be available, even for callers that only use the static method.
        /// </summary>
        public MessageUtility()
        {
            _dbHelp = new Obrotro.ObtaNo.Data.DBHelper(EsConfigurationManager.AppSettings.ConnectionString);
        }
        /// <summary>
        /// Gets the formatted message.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="textId">The text id.</param>
        /// <param name="twoLetterCode">The two letter code.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="msgParams">The MSG params.</param>
        public static SendMailLocaleResult GetFormattedMessage(string source, int textId,
            string twoLetterCode, string connectionString,  params object[] msgParams)
        {
            SendMailLocaleResult retVal = null;
            // A fresh DBHelper is made on each call; its connection string is replaced only when
            // one is supplied, otherwise the helper keeps whatever its own constructor set.
            DBHelper dbHelper = new DBHelper();
            if (!string.IsNullOrEmpty(connectionString))
            {
                dbHelper.ConnectionString = connectionString;
            }
            
            // The procedure's return parameter is read with "as string", so a null or non-string
            // return value becomes null and leads to InvalidProgramException below.
            string resultString = dbHelper.ExecuteReturnParam(SPROC_GET_MESSAGE_TEXT_TEXTID,
                                                              DataUtility.MP(SPROC_PARAMETER_SOURCE, SqlDbType.NVarChar, MAX_SOURCE_LENGTH, source),
                                                              DataUtility.MP(SPROC_PARAMETER_TEXT_ID, SqlDbType.Int, 0, textId),
                                                              DataUtility.MP(SPROC_PARAMETER_TWO_LETTER_CODE,
                                                                SqlDbType.NChar, SPROC_PARAMETER_TWO_LETTER_CODE_LENGTH, twoLetterCode)
                                                             ) as string;
            if (resultString != null)
            {
                //Justifying the ExecuteReturnParam usage below
                //Cast the result to a string.  If the result is not null, perform string substitution with the given params
                
                if (msgParams.Length > 9)
                {
                    // Parameters 9 and 10 are HTML-encoded and wrapped in an anchor, changing the
                    // caller's array in place, so "a<b" becomes "<a href='#'
                    // class='mtext'>a&lt;b</a>". A non-string at either index throws
                    // InvalidCastException.
                    msgParams[9] = String.Format("<a href='#' class='mtext'>{0}</a>", HttpUtility.HtmlEncode((string)msgParams[9]));
                    // Index 10 is wrapped only when the caller supplied at least eleven
                    // parameters.
                    if (msgParams.Length > 10)
                    {
                        msgParams[10] = String.Format("<a href='#' class='mtext'>{0}</a>", HttpUtility.HtmlEncode((string)msgParams[10]));

                    }
                }
                // Placeholders refer to msgParams by index; a placeholder with no matching
                // parameter throws FormatException.
                string formattedMessage = String.Format(resultString, msgParams);
                // Group 1 is the first line, and group 2 is everything after the first run of
                // CR/LF characters; Singleline lets the body span several lines. For example "Job
                // {0} failed\r\nServer {1} down" with ("A", "B") gives subject "Job A failed" and
                // body "Server B down". A text that starts with a line break yields an empty
                // subject.
                Match outputMatch = Regex.Match(formattedMessage, @"([^\r\n]*)[\r\n]+(.+)", RegexOptions.Singleline);
                // A text with no line break, or with nothing after it, cannot be split into a
                // subject and a body, so it is rejected.
                if (!outputMatch.Success)
                {
                    throw new FormatException(
                        string.Format(Resources.MailUtility_MailMessageTextHasOnlyOneLine, textId, formattedMessage));
                }

                
                retVal = new SendMailLocaleResult(outputMatch.Groups[1].Value, outputMatch.Groups[2].Value);
            }
            else
            {
                //the TextId wasn't found in the database
                throw new InvalidProgramException(string.Format(Resources.MailUtility_LocaleTextIdMissing, textId));
            }

            return retVal;
        }

        /// <summary>
        /// Gets the formatted message string.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="textId">The text id.</param>
        /// <param name="twoLetterCode">The two letter code.</param>
        /// <param name="msgParams">The MSG params.</param>
        public string GetFormattedMessageString(string source, int textId, string twoLetterCode, params object[] msgParams)
        {
            string retVal = string.Empty;

            // Runs the same lookup as GetFormattedMessage, but through the shared _dbHelp, and
            // returns the whole formatted text with no subject split and no HTML wrapping of
            // parameters 9 and 10.
            string resultString = _dbHelp.ExecuteReturnParam(SPROC_GET_MESSAGE_TEXT_TEXTID,
                                                              DataUtility.MP(SPROC_PARAMETER_SOURCE, SqlDbType.NVarChar, MAX_SOURCE_LENGTH, source),
                                                              DataUtility.MP(SPROC_PARAMETER_TEXT_ID, SqlDbType.Int, 0, textId),
                                                              DataUtility.MP(SPROC_PARAMETER_TWO_LETTER_CODE,
                                                                SqlDbType.NChar, SPROC_PARAMETER_TWO_LETTER_CODE_LENGTH, twoLetterCode)
                                                             ) as string;
            if (resultString != null)
            {
                //Justifying the ExecuteReturnParam usage below
                //Cast the result to a string.  If the result is not null, perform string substitution with the given params
                
                retVal = string.Format(resultString, msgParams);
            }
            else
            {
                //the TextId wasn't found in the database
                throw new InvalidProgramException(string.Format(Resources.MailUtility_LocaleTextIdMissing, textId));
            }

            return retVal;
        }

        /// <summary>
        /// Gets the DB message ID.
        /// </summary>
        /// <param name="compID">The comp ID.</param>
        /// <param name="inst">The inst.</param>
        /// <param name="type">The type.</param>
        /// <param name="source">The source.</param>
        /// <param name="textId">The text id.</param>
        /// <param name="parameters">The parameters.</param>
        public int? DBAddMessageLocale(int? compID, Guid inst, string type, string source, int textId, params object[] parameters)
        {
            // Both arrays hold MAX_PARAM_COUNT + 1 slots. Slots past parameters.Length stay null
            // with length 0 and are bound that way below.
            object[] msgParams = new object[MAX_PARAM_COUNT+1];

            int[] msgParamLen = new int[MAX_PARAM_COUNT+1];

            int i, sourceLen, typeLen;

            // Source and type are clipped to their maximum sizes, e.g. a 100-character source
            // keeps its first 80 characters; a null source or type throws NullReferenceException.
            sourceLen = (source.Length <= MAX_SOURCE_LENGTH) ? source.Length : MAX_SOURCE_LENGTH;

            typeLen = (type.Length <= MAX_TYPE_LENGTH) ? type.Length : MAX_TYPE_LENGTH;

            // Each parameter is stored as its ToString() text, with null becoming an empty string,
            // then clipped to 4000 characters. Only slots 0 to 19 are bound below, and more than
            // 21 parameters throws IndexOutOfRangeException.
            for (i = 0; i < parameters.Length; i++)
            {
                string copy = ((parameters[i] != null) ? parameters[i].ToString() : "");
                if (copy.Length > MAX_PARAM_LENGTH)
                    copy = copy.Substring(0, MAX_PARAM_LENGTH);
                msgParams[i] = copy;
                // The recorded length becomes the NVarChar size of the matching procedure
                // parameter, so each parameter is sized to its own text.
                msgParamLen[i] = (msgParams[i] as string).Length;
            }

            // @param_count carries the caller's count unchanged, inst.ToString() gives 36
            // characters that fit the 50-character size, and the return value read as int? is null
            // when the procedure returns anything other than an int.
            return _dbHelp.ExecuteReturnParam("core_message_add_message_params",
                                          DataUtility.MP("@compid", SqlDbType.Int, 0, compID),
                                          DataUtility.MP("@inst_guid", SqlDbType.NVarChar, 50, inst.ToString()),
                                          DataUtility.MP("@type", SqlDbType.NVarChar, MAX_TYPE_LENGTH, type.Substring(0, typeLen)),
                                          DataUtility.MP(SPROC_PARAMETER_SOURCE, SqlDbType.NVarChar, MAX_SOURCE_LENGTH, source.Substring(0, sourceLen)),
                                          DataUtility.MP(SPROC_PARAMETER_TEXT_ID, SqlDbType.Int, 0, textId),
                                          DataUtility.MP("@param_count", SqlDbType.Int, 0, parameters.Length),
                                          DataUtility.MP("@text_param_0", SqlDbType.NVarChar, msgParamLen[0], msgParams[0]),
                                          DataUtility.MP("@text_param_1", SqlDbType.NVarChar, msgParamLen[1], msgParams[1]),
                                          DataUtility.MP("@text_param_2", SqlDbType.NVarChar, msgParamLen[2], msgParams[2]),
                                          DataUtility.MP("@text_param_3", SqlDbType.NVarChar, msgParamLen[3], msgParams[3]),
                                          DataUtility.MP("@text_param_4", SqlDbType.NVarChar, msgParamLen[4], msgParams[4]),
                                          DataUtility.MP("@text_param_5", SqlDbType.NVarChar, msgParamLen[5], msgParams[5]),
                                          DataUtility.MP("@text_param_6", SqlDbType.NVarChar, msgParamLen[6], msgParams[6]),
                                          DataUtility.MP("@text_param_7", SqlDbType.NVarChar, msgParamLen[7], msgParams[7]),
                                          DataUtility.MP("@text_param_8", SqlDbType.NVarChar, msgParamLen[8], msgParams[8]),
                                          DataUtility.MP("@text_param_9", SqlDbType.NVarChar, msgParamLen[9], msgParams[9]),
                                          DataUtility.MP("@text_param_10", SqlDbType.NVarChar, msgParamLen[10], msgParams[10]),
                                          DataUtility.MP("@text_param_11", SqlDbType.NVarChar, msgParamLen[11], msgParams[11]),
                                          DataUtility.MP("@text_param_12", SqlDbType.NVarChar, msgParamLen[12], msgParams[12]),
                                          DataUtility.MP("@text_param_13", SqlDbType.NVarChar, msgParamLen[13], msgParams[13]),
                                          DataUtility.MP("@text_param_14", SqlDbType.NVarChar, msgParamLen[14], msgParams[14]),
                                          DataUtility.MP("@text_param_15", SqlDbType.NVarChar, msgParamLen[15], msgParams[15]),
                                          DataUtility.MP("@text_param_16", SqlDbType.NVarChar, msgParamLen[16], msgParams[16]),
                                          DataUtility.MP("@text_param_17", SqlDbType.NVarChar, msgParamLen[17], msgParams[17]),
                                          DataUtility.MP("@text_param_18", SqlDbType.NVarChar, msgParamLen[18], msgParams[18]),
                                          DataUtility.MP("@text_param_19", SqlDbType.NVarChar, msgParamLen[19], msgParams[19])
                                          )
                                          as int?;
        }
    }
}
