/*
 * Turns a list of alert IDs into mail content. The IDs go to stored procedures, and the rows that
 * come back are rendered as XML, CSV, HTML or plain text. GetAlertOutputForList picks the path
 * from RouteFormat. XML and CSV become UTF-8 attachments, or go into the body when previewing.
 * HTML and Text build the body one row at a time through BuildBodyForAlert, while CSV goes through
 * BuildCSVForAlert and CsvField. Readers are opened and closed in AttachCrashFiles and
 * GetAlertOutputForList; the two Build methods only read from the reader they are given.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Obrotro.ObtaNo.Alerts;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Utility;
using System.Net.Mail;
using System.Net.Mime;
using System.Globalization;
using System.Text;
using System.Web;

namespace Obrotro.ObtaNo.Web
{
    public partial class RouteAlertUtility
    {
        private const int k_EventLogID = 10003;
        private const char k_ParamSep = (char)11;

        /// <summary>
        /// Returns the resolved crash file paths joined into one string, with each path followed by
        /// a comma. Two rows give "p1,p2," and no rows give an empty string. The locale is reduced
        /// to a two-letter code before the paths are resolved.
        /// </summary>
        public string AttachCrashFiles(string alertIDs, string selectedLocale)
        {            
            string fileList = String.Empty;
            string clientPath=String.Empty;
            string twoLetterCode = DataUtility.GetTwoLetterCode(selectedLocale);
            PayloadUtility pu=new PayloadUtility();
            
            DBHelper helper = new DBHelper();
            SqlDataReader reader = helper.ExecuteReader("es_alert_routing_getcrashlocations",DataUtility.MP("@actions", SqlDbType.NVarChar, 4000, alertIDs));
            while (reader.Read())
            {
                // A SQL NULL arrives as DBNull rather than null, and its ToString is empty, so
                // such a row is passed on with an empty location.
                clientPath = (reader["report_location"]!=null) ? reader["report_location"].ToString() : String.Empty;
                // Get the full path of the crash file location
                fileList += pu.GetCrashFilePath(clientPath,twoLetterCode) + ",";
            } 
            reader.Close();
            
            return fileList;
        }      
        /// <summary>
        /// Only Body and Attachments are set here; sender, recipients and subject are left to the
        /// caller. Non-empty comments always come first in the body. With preview true, the XML or
        /// CSV text goes into the body instead of an attachment; HTML and Text ignore preview.
        /// </summary>
        public MailMessage GetAlertOutputForList(RouteFormat format, string alertLanguage, string alertIDs, string comments, bool preview)
        {
            // Create mail message 
            MailMessage msg = new MailMessage();
            StringBuilder sb = new StringBuilder();

            DBHelper helper = new DBHelper();
            string twoLetterCode = DataUtility.GetTwoLetterCode(alertLanguage);
            
            // XML reads a DataSet instead of a reader so that GetXml can serialize every returned
            // table in one call.
            if (RouteFormat.XML == format)
            {
                DataSet ds = helper.ExecuteDataSet("core_alert_route_alert", 
                     DataUtility.MP("@actions",SqlDbType.NVarChar,4000, alertIDs),
                     DataUtility.MP("@two_letter_code",SqlDbType.Char,2,twoLetterCode));
                         
                if (comments.Length > 0)
                {
                    sb.AppendLine(comments);
                }

                // Build XML body here
                string xmlText = ds.GetXml();
                if (preview)
                    sb.Append(xmlText);
                else
                {
                    // The text is encoded as UTF-8 so the bytes match the charset declared in the
                    // attachment's content type.
                    byte[] encoded = Encoding.UTF8.GetBytes(xmlText);
                    Attachment xmlAttachment = new Attachment(
                        new System.IO.MemoryStream(encoded), new ContentType("text/xml; charset=utf-8"));
                    
                    // Add attachment to message
                    msg.Attachments.Add(xmlAttachment);
                }
            }
            else       
            {
                // CSV, HTML and Text share one forward-only reader over the same procedure and
                // parameters as the XML path.
                SqlDataReader reader = helper.ExecuteReader("core_alert_route_alert", 
                     DataUtility.MP("@actions",SqlDbType.NVarChar,4000, alertIDs),
                     DataUtility.MP("@two_letter_code",SqlDbType.Char,2,twoLetterCode));

                if (RouteFormat.CSV == format)
                {

                    if (comments.Length > 0)
                    {
                        sb.AppendLine(comments);
                    }

                    // Build CSV body here
                    string csvText = BuildCSVForAlert(reader, alertLanguage);
                    reader.Close();
                    if (preview)
                        sb.Append(csvText);
                    else
                    {
                        // MailMessage encoded CSV representation.
                        byte[] encoded = Encoding.UTF8.GetBytes(csvText);
                        Attachment csvAttachment = new Attachment(
                            new System.IO.MemoryStream(encoded), new ContentType("text/csv; charset=utf-8"));

                        // Add attachment to message
                        msg.Attachments.Add(csvAttachment);
                    }
                }
                else
                {
                    // The inline style defines the "text" class that the comment span and the
                    // table below rely on.
                    if (RouteFormat.HTML == format)
                    {
                        string alertCss = "<style type='text/css'> " +
                                        ".text { " +
                                        "color: black;" +
                                        "font-family: Segoe UI, Tahoma, Verdana, Helvetica, Arial, sans-serif;" +
                                        "font-size: 8pt; " +
                                        "} " +
                                        "</style>";
                        // Append MailMessage html body
                        sb.Append(alertCss);
                    }

                    // Only HTML and Text reach this point. Comments are HTML-encoded for HTML but
                    // added raw for Text.
                    switch (format)
                    {
                        case RouteFormat.HTML:
                            if (comments.Length > 0)
                            {
                                sb.AppendFormat("<span class='text'>{0}</span><br/><br/>", HttpUtility.HtmlEncode(comments));
                            }

                            break;
                        case RouteFormat.Text:
                            if (comments.Length > 0)
                            {
                                sb.AppendLine(comments);
                            }

                            break;
                    }

                    if (format == RouteFormat.HTML)
                    {
                        // The two header rows mirror the rows BuildBodyForAlert writes for each
                        // alert: source beside date/device/user, then a description spanning both
                        // columns.
                        sb.Append("<table width='100%' cellpadding='2' cellspacing='0' class='text' style='border-bottom: 1px solid #BFBFBF;'>");
                        sb.Append("<tr bgcolor='#CCCCCC'>");
                        sb.AppendFormat("<td style='font-weight: bold;border-top: 1px solid #8C8C8C;border-left: 1px solid #8C8C8C;'>{0}</td>", Properties.Web.RouteAlertUtility_Source);    // Source
                        sb.AppendFormat("<td align='right' style='font-weight: bold;border-top: 1px solid #8C8C8C;border-right: 1px solid #8C8C8C;'>{0}</td>", Properties.Web.RouteAlertUtility_DateDeviceUser); // DateDeviceUser
                        sb.Append("</tr>");
                        sb.Append("<tr bgcolor='#CCCCCC'>");
                        sb.AppendFormat("<td colspan='2' style='padding-left: 10px;font-weight: bold;border-bottom: 1px solid #8C8C8C;border-left: 1px solid #8C8C8C;border-right: 1px solid #8C8C8C;'>{0}</td>", Properties.Web.RouteAlertUtility_Description); // Description
                        sb.Append("</tr>");
                    }

                    // Each row appends one block. With no rows, HTML gets only the header table
                    // and Text gets only the comments.
                    while (reader.Read())
                    	sb.Append(BuildBodyForAlert(reader, format, alertLanguage));

                    if (format == RouteFormat.HTML)
                    {
                        sb.Append("</table>");
                    }

                    reader.Close();
                }
            }

            // For XML or CSV without preview, the body holds just the comments, or nothing when
            // there are none.
            msg.Body = sb.ToString();
            return msg;
        }

        /// <summary>
        /// Writes a header line of column names, then one line per row from the reader's current
        /// position. For example, columns id and name with a row 7 and "a, b" give "id,name"
        /// followed by 7,"a, b".
        /// </summary>
        public string BuildCSVForAlert(SqlDataReader reader, string alertLanguage)
        {
            
            StringBuilder sb = new StringBuilder();
            // With no columns nothing is written, not even the header, and the rows are left
            // unread.
            if (reader.FieldCount > 0)
            {
                for (int i = 0; i <= reader.FieldCount - 1; i++)
                {
                    if (i < reader.FieldCount - 1)
                    {
                        sb.Append(reader.GetName(i) + ",");
                    }
                    else
                    {
                        sb.AppendLine(reader.GetName(i));
                    }
                }

                while (reader.Read()) 
                {
                    for (int i = 0; i <= reader.FieldCount - 1; i++)
                    {
                        // The format_text column is replaced by the text from GetAlertText, so the
                        // rows must also carry param_list and alert_typeid. The false flag matches
                        // the Text path; the HTML path passes true.
                        if (reader.GetName(i) == "format_text")
                        {
                            sb.Append(CsvField(GetAlertText(reader["param_list"].ToString(),reader.GetValue(i).ToString(), Convert.ToInt32(reader["alert_typeid"].ToString()), false)));
                        }
                        else
                        {
                            // Trailing whitespace is trimmed, so "ab  " becomes "ab", while
                            // leading spaces stay.
                            sb.Append(CsvField(reader.GetValue(i).ToString().TrimEnd()));
                        }

                        if (i < reader.FieldCount -1)
                        {
                            sb.Append(",");
                        }
                        else
                        {
                            sb.AppendLine();
                        }
                    }
                }
            }

            return sb.ToString();

        }

        /// <summary>
        /// Renders the reader's current row without advancing it, either as HTML table rows or as a
        /// labelled text block. Any other format returns an empty string. The row needs an
        /// alert_stamp that DateTime.Parse accepts, because FormatDate parses it.
        /// </summary>
        public string BuildBodyForAlert(SqlDataReader reader, RouteFormat format, string alertLanguage) 
        {
            string alertType = (reader["alert_type_text"] != null) ? reader["alert_type_text"].ToString() : String.Empty;
            string alertContext = (reader["context_text"] != null) ? reader["context_text"].ToString() : String.Empty;
            string alertStamp = (reader["alert_stamp"] != null) ? reader["alert_stamp"].ToString() : String.Empty;
            string machineName = (reader["machine_name"] != null) ? reader["machine_name"].ToString() : String.Empty;
            string alertSource = (reader["alert_source"] != null) ? reader["alert_source"].ToString() : String.Empty;
            string alertUser = (reader["alert_user"] != null) ? reader["alert_user"].ToString() : String.Empty;

            alertStamp = FormatDate(alertStamp, alertLanguage);
            string alertDescription = String.Empty;
            StringBuilder sb = new StringBuilder();

            switch (format)
            {
                case RouteFormat.HTML:
                    alertDescription = GetAlertText(reader["param_list"].ToString(), reader["format_text"].ToString(), Convert.ToInt32(reader["alert_typeid"].ToString()), true);

                    // Device and user are joined with a hyphen, so "PC01" and "user1" give
                    // "PC01-user1". With no user, only the machine name is shown.
                    string deviceAndUser = machineName;
                    if (!String.IsNullOrEmpty(alertUser))
                    {
                        deviceAndUser = deviceAndUser + "-" + alertUser;
                    }

                    sb.Append("<tr bgcolor='#DEDEDE'>");
                    sb.AppendFormat("<td style='border-left: 1px solid #BFBFBF;'>{0}: {1}</td>", HttpUtility.HtmlEncode(alertType), HttpUtility.HtmlEncode(alertSource));
                    sb.AppendFormat("<td align='right' style='border-right: 1px solid #BFBFBF;'>{0} ({1})</td>", HttpUtility.HtmlEncode(alertStamp), HttpUtility.HtmlEncode(deviceAndUser));
                    sb.Append("</tr>");
                    // The description goes in as GetAlertText produced it with the HTML flag true,
                    // without HtmlEncode, while the other values in these rows are encoded.
                    sb.AppendFormat("<tr><td colspan='2' style='padding-left: 10px;border-left: 1px solid #BFBFBF;border-right: 1px solid #BFBFBF;'>{0}</td></tr>", alertDescription);

                    if (!String.IsNullOrEmpty(alertContext))
                    {
                        sb.AppendFormat("<tr><td colspan='2' style='padding-left: 10px;border-left: 1px solid #BFBFBF;border-right: 1px solid #BFBFBF;'><b>{0}:</b> {1}</td></tr>", Properties.Web.RouteAlertUtility_Context, HttpUtility.HtmlEncode(alertContext)); // RouteAlertUtility_Context
                    }
                break;
        
                case RouteFormat.Text:
                    alertDescription = GetAlertText(reader["param_list"].ToString(), reader["format_text"].ToString(), Convert.ToInt32(reader["alert_typeid"].ToString()), false);

                    // Each field goes on its own labelled line. User and Context are skipped when
                    // empty, and a blank line closes the block to separate alerts.
                    sb.AppendFormat("{0}: {1}", Properties.Web.RouteAlertUtility_Device, machineName); // Device
                    sb.AppendLine();
                    if (!String.IsNullOrEmpty(alertUser))
                    {
                        sb.AppendFormat("{0}: {1}", Properties.Web.RouteAlertUtility_User, alertUser); // User
                        sb.AppendLine();
                    }
                    sb.AppendFormat("{0}: {1}", Properties.Web.RouteAlertUtility_Type, alertType); // Type
                    sb.AppendLine();
                    sb.AppendFormat("{0}: {1}", Properties.Web.RouteAlertUtility_Source, alertSource); // Source
                    sb.AppendLine();
                    sb.AppendFormat("{0}: {1}", Properties.Web.RouteAlertUtility_Date, alertStamp); // Date
                    sb.AppendLine();
                    sb.AppendFormat("{0}: {1}", Properties.Web.RouteAlertUtility_Description, alertDescription); // Description
                    sb.AppendLine();
                    if (alertContext.Length > 0)
                    {
                        sb.AppendFormat("{0}: {1}", Properties.Web.RouteAlertUtility_Context, alertContext); // Context
                        sb.AppendLine();
                    }
                    sb.AppendLine();
                    break;
            }
             
            return sb.ToString();
        
        }

        public enum RouteFormat
        {
            HTML,
            Text,
            XML,
            CSV
        }

        /// <summary>
        /// Parses the stamp with the current thread culture, then prints it in the named culture's
        /// general date/time pattern, with user overrides allowed by the true argument. An unknown
        /// culture name or an unparseable date throws.
        /// </summary>
        private string FormatDate(string date, string cultureName)
        {
            DateTime inDate = DateTime.Parse(date);
            CultureInfo culture = new CultureInfo(cultureName, true);
            return inDate.ToString(culture);
        }

        /// <summary>
        /// Quotes a field only when it holds a comma, quote, CR or LF, doubling any inner quotes.
        /// So he said "hi" becomes "he said ""hi""", abc stays abc, and null comes back as null.
        /// </summary>
        private static string CsvField(string value)
        {
            if (value == null || value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

    }
}
