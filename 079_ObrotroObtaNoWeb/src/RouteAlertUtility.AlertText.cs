using System;
using System.Web;

namespace Obrotro.ObtaNo.Web
{
    public partial class RouteAlertUtility
    {
        /// <summary>
        /// Expands an alert's format text ({0}, {1}...) with its parameters, which the param list
        /// holds separated by k_ParamSep. For HTML the parameters are HTML-encoded. A format text
        /// that names more parameters than the list holds is returned as it is.
        /// </summary>
        private static string GetAlertText(string paramList, string formatText, int alertTypeId, bool html)
        {
            string[] parameters = string.IsNullOrEmpty(paramList) ? new string[0] : paramList.Split(k_ParamSep);
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                values[i] = html ? HttpUtility.HtmlEncode(parameters[i]) : parameters[i];
            }

            try
            {
                return string.Format(formatText, values);
            }
            catch (FormatException)
            {
                return html ? HttpUtility.HtmlEncode(formatText) : formatText;
            }
        }
    }
}
