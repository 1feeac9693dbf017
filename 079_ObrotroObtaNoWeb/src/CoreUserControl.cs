/*
 * Base class for user controls, giving them the hosting page's database helper and resource
 * lookups that escape text for JavaScript or HTML attributes.
 */
using System.Web.UI;

namespace Obrotro.ObtaNo.Web
{
    public class CoreUserControl : UserControl
    {
        /// <summary>
        /// Casts the hosting page directly, so a control placed on a page that is not a CorePage
        /// throws InvalidCastException here.
        /// </summary>
        protected Obrotro.ObtaNo.Data.DBHelper DBHelp
        {
            get
            {
                return ((CorePage)this.Page).DBHelp;
            }
        }

        /// <summary>
        /// Passing the control's own app-relative path makes the lookup use the control's local
        /// resources, not the page's.
        /// </summary>
        public string GetSafeJavaScriptResourceString(string resourceKey)
        {
            return ResourceObjectUtility.GetSafeJavaScriptResourceString(this.AppRelativeVirtualPath, resourceKey);
        }
        public string GetSafeJavaScriptResourceStringFormat(string resourceKey, params object[] varparams)
        {
            return ResourceObjectUtility.GetSafeJavaScriptResourceStringFormat(this.AppRelativeVirtualPath, resourceKey, varparams);
        }

        /// <summary>
        /// A missing key throws KeyNotFoundException rather than returning null; for example
        /// "a&lt;b" comes back as "a&amp;lt;b".
        /// </summary>
        public string GetSafeHTMLAttributeResourceString(string resourceKey)
        {
            return ResourceObjectUtility.GetSafeHTMLAttributeResourceString(this.AppRelativeVirtualPath, resourceKey);
        }
        public string GetSafeHTMLAttributeResourceStringFormat(string resourceKey, params object[] varparams)
        {
            return ResourceObjectUtility.GetSafeHTMLAttributeResourceStringFormat(this.AppRelativeVirtualPath, resourceKey, varparams);
        }

    }
}
