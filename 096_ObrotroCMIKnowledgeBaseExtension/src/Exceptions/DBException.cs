using System;
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using System.Data.OracleClient;
using System.Data.SqlClient;
namespace Obrotro.CMI.KnowledgeBaseExtension.Exceptions
{
    /// <summary>
    /// Exception describing a database failure.
    /// </summary>
    public class DBException : ApplicationException
    {
        /// <summary>
        /// None of the constructors pass a message to ApplicationException, so the text for users
        /// is in DBError, not in Message.
        /// </summary>
        public enum ErrorType
        {
            AUTHENTICATION = 1,
            CONNECTIONNOTVALID = 2,
            UNKNOWN = 3
        }
        public enum ErrorLocation
        {
            CONNECTION = 1, //(Connection string etc)
            CREATINGSCHEMA = 2,
            VERIFYINGSCHEMAAFTERCREATION = 3,
            READOPERATION = 4,
            WRITEOPERATION = 5,
            NOTSPECIFIED = 6
        }
        

        /// <summary>
        /// Type of DB exception
        /// Can be
        /// AUTHENTICATION
        /// CONNECTIONNOTVALID
        /// UNKNOWN
        /// </summary>
        public ErrorType EType
        {
            get { return m_eType; }
        }
        /// <summary>
        /// DB Error for consumers to display
        /// </summary>
        public string DBError
        {
            get { return m_dbError; }
        }
        /// <summary>
        /// Specifies where did the error happen
        /// Can be
        /// CONNECTION (Connection string etc)
        /// CREATINGSCHEMA
        /// VERIFYINGSCHEMAAFTERCREATION
        /// READOPERATION
        /// WRITEOPERATION
        /// NOTSPECIFIED
        /// </summary>
        public ErrorLocation ErrorLoc
        {
            get
            {
                return m_errorLocation;
            }
            set
            {
            }
        }

        /// <summary>
        /// Type of DB Exception
        /// </summary>
        private ErrorType m_eType = ErrorType.UNKNOWN;
        /// <summary>
        /// Where the error occured 
        /// </summary>
        private ErrorLocation m_errorLocation = ErrorLocation.NOTSPECIFIED;
        /// <summary>
        /// DB specific Error to be displayed to user... 
        /// </summary>
        private string m_dbError = "";

        
        /// <summary>
        /// Every InvalidOperationException is classified as an invalid connection at the CONNECTION
        /// stage, whatever its actual source.
        /// </summary>
        public DBException(System.InvalidOperationException e)
		{
			m_eType = ErrorType.CONNECTIONNOTVALID;
            m_errorLocation = ErrorLocation.CONNECTION;
			m_dbError = e.Message;

		}
        
        /// <summary>
        /// To create DBException from OracleException
        /// </summary>
        /// <param name="e"></param>
        public DBException(OracleException e)
		{
			// Only these two Oracle codes count as authentication failures. Every other code is
			// UNKNOWN, and the location stays NOTSPECIFIED.
			switch (e.Code)
			{
				case 1004 :
					m_eType = ErrorType.AUTHENTICATION;
					break;
				case 1017 :
					m_eType = ErrorType.AUTHENTICATION;
					break;
				default :
                    m_eType = ErrorType.UNKNOWN;
					break;
			}

            // The code and the driver message are combined into the displayed text, as in
            // setDbError below.
            setDbError(e.Code,e.Message);
		}
        
		/// <summary>
		/// To create DB Exception from SQLException.
		/// </summary>
		/// <param name="e"></param>
        public DBException(SqlException e)
        {

			// Only this number counts as an authentication failure. Everything else is UNKNOWN.
			switch (e.Number)
			{
				case 18456 :
					m_eType = ErrorType.AUTHENTICATION;
					break;
				default :
					m_eType = ErrorType.UNKNOWN;
					break;
			}

			// This must run before the number-20 check. setDbError overwrites m_dbError, which
			// would discard the appended hint.
			setDbError(e.Number, e.Message);
            // Connection String isn't properly encrypted 
			if (e.Number == 20)
                m_dbError = m_dbError + "\r\n\r\n" + LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Useful_Encryption_Message");
        }
        
 		private void setDbError(int number, string message)
		{
			string errCodeLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$DatabaseErrorCodeLabel");
			string errMessageLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$DatabaseMessageLabel");
			// Produces, for example, "<code label>18456\r\n<message label><driver text>". No
			// separator is added after either label, so any spacing must come from the resource
			// strings.
			m_dbError = errCodeLabel + number + "\r\n" + errMessageLabel + message;
		}
        
                
        /// <summary>
        /// Type stays UNKNOWN and location NOTSPECIFIED. The text is stored as given, without
        /// labels or localisation.
        /// </summary>
        public DBException(string str)
        {
            m_dbError = str;
        }
    }
}
