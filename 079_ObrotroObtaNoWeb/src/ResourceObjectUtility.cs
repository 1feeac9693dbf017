using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Collections.Specialized;

namespace Obrotro.ObtaNo.Web
{
    public static class ResourceObjectUtility
    {
        // escapes JavaScript string delimiters
        public static string EscapeJavaScriptString(string thisString)
        {
            // Literal backslash-t and backslash-n pairs are parked in placeholders so the doubling
            // below leaves them alone; they are restored afterwards. Example: a\nb's becomes
            // a\nb\'s. Input must not already contain "$$t$$" or "$$n$$", because those would turn
            // into \t or \n.
            thisString = thisString.Replace(@"\t", "$$t$$");
            thisString = thisString.Replace(@"\n", "$$n$$");

            // Backslashes are doubled before quotes are escaped, so the backslashes added for
            // quotes are not doubled again.
            thisString = thisString.Replace(@"\", @"\\");
            thisString = thisString.Replace("'", @"\'");
            thisString = thisString.Replace("\"", "\\\"");
            // Escaping "/" keeps "</script>" in the text from ending an enclosing script block.
            thisString = thisString.Replace("/", @"\/");
            thisString = thisString.Replace("$$t$$", @"\t");
            thisString = thisString.Replace("$$n$$", @"\n");

            return thisString;
        }

        public static string GetSafeJavaScriptResourceString(string resourcePath, string resourceKey)
        {
            string str = HttpContext.GetLocalResourceObject(resourcePath, resourceKey) as string;
            if (null == str)
                throw new KeyNotFoundException(String.Format("KeyNotFoundException: {0} at {1}", resourcePath, resourceKey));

            return EscapeJavaScriptString(str);
        }

        // following function expects compatibility in {0} and given varparams into string
        public static string GetSafeJavaScriptResourceStringFormat(string resourcePath, string resourceKey, params object[] varparams)
        {
            string str = HttpContext.GetLocalResourceObject(resourcePath, resourceKey) as string;
            if (null == str)
                throw new KeyNotFoundException(String.Format("KeyNotFoundException: {0} at {1}", resourcePath, resourceKey));

            // insert value params into string for {0} items in text
            str = String.Format(str, varparams);

            return EscapeJavaScriptString(str);
        }

        // escapes HTML attribute string content
        public static string EscapeHTMLAttributeString(string thisString)
        {
            // "&" is replaced first so the entities added below are not escaped a second time.
            // Example: "a<b" becomes "a&lt;b".
            thisString = thisString.Replace("&", "&amp;");
            thisString = thisString.Replace("<", "&lt;");
            thisString = thisString.Replace(">", "&gt;");
            thisString = thisString.Replace("\"", "&quot;");
            thisString = thisString.Replace("'", "&#39;");
            return thisString;
        }

        public static string GetSafeHTMLAttributeResourceString(string resourcePath, string resourceKey)
        {
            object resource = HttpContext.GetLocalResourceObject(resourcePath, resourceKey);
            // This overload accepts any resource object through ToString. The others require a
            // string and treat anything else as missing.
            string str = (resource == null) ? null : resource.ToString();
            if (null == str)
                throw new KeyNotFoundException(String.Format("KeyNotFoundException: {0} at {1}", resourcePath, resourceKey));

            return EscapeHTMLAttributeString(str);
        }

        public static string GetSafeHTMLAttributeResourceStringFormat(string resourcePath, string resourceKey, params object[] varparams)
        {
            string str = HttpContext.GetLocalResourceObject(resourcePath, resourceKey) as string;
            if (null == str)
                throw new KeyNotFoundException(String.Format("KeyNotFoundException: {0} at {1}", resourcePath, resourceKey));

            // insert value params into string for {0} items in text
            str = String.Format(str, varparams);

            return EscapeHTMLAttributeString(str);
        }

        /// <summary>
        /// Generates escaped query string from the passed in input collection.
        /// Sample input: new NameValueCollection(); collection.Add("Name1", "Value1"); collection.Add("Name2", "Value2");
        /// Renders the following: "Name1=Value1&Name2=Value2"
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string GetEscapedQueryString(NameValueCollection input)
        {
            if ((input == null) || (input.Count == 0))
                return String.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (string key in input.AllKeys)
            {
                // A key with several values gets them comma-joined by the indexer and then
                // encoded, for example "a,b" becomes "a%2cb".
                sb.AppendFormat("{0}={1}&", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(input[key]));
            }

            if (sb.Length > 0)
            {
                // remove last & character
                sb.Length -= 1;
            }
            return sb.ToString();
        }
    }
}
