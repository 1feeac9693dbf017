/*
 * Builds script tags for four shared client script files under the application's _common/scripts
 * folder. RegisterClientScripting puts them into the page once, as a single client script block
 * under the key "clientScripting".
 */
using System.Text;
using System.Web;
using System.Web.UI;

namespace Obrotro.ObtaNo.Web.UI
{
    public class JavaScriptUtils
    {
        /// <summary>
        /// ClientScriptManager ignores a second block registered with the same type and key, so
        /// calling this repeatedly on one page emits the includes once.
        /// </summary>
        public static void RegisterClientScripting(Page webPage)
        {
            StringBuilder sb = new StringBuilder(JavaScriptUtils.RegisterJavaScriptIncludes());

            ClientScriptManager scriptManager = webPage.ClientScript;

            if (!scriptManager.IsClientScriptBlockRegistered("clientScripting"))
                scriptManager.RegisterClientScriptBlock(webPage.GetType(), "clientScripting", sb.ToString());
        }

        public static string RegisterJavaScriptIncludes()
        {
            StringBuilder sb = new StringBuilder();
            string applicationPath = string.Empty;

            HttpContext currentContext = HttpContext.Current;
            // Without an HTTP context the paths start at the site root. The trailing slash is
            // trimmed so that a root application path "/" yields "/_common/..." rather than
            // "//_common/...".
            if (null != currentContext)
                applicationPath = currentContext.Request.ApplicationPath.TrimEnd('/');
            sb.Append("<script type=\"text/javascript\" language=\"javascript\" src='" + applicationPath + "/_common/scripts/Popup.js'></script>");
            sb.Append("<script type=\"text/javascript\" language=\"javascript\" src='" + applicationPath + "/_common/scripts/datagrid.js'></script>");
            sb.Append("<script type=\"text/javascript\" language=\"javascript\" src='" + applicationPath + "/_common/scripts/checkboxcolumn.js'></script>");
            sb.Append("<script type=\"text/javascript\" language=\"javascript\" src='" + applicationPath + "/_common/scripts/frames.js'></script>");

            return sb.ToString();
        }


    }
}
