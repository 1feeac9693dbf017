/*
 * Wraps the ASP.NET application-state store of the current request with typed getters, a setter
 * and a remover, and also reports the executing assembly's file version. Every store access first
 * looks up HttpContext.Current; when there is none, the remove and set calls do nothing and the
 * plain getter yields null. The typed and defaulted overloads are all built on GetApplicationVar,
 * so the rule for a missing value is decided there.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Obrotro.ObtaNo.Web;
using System.Diagnostics;
using System.Reflection;

namespace Obrotro.ObtaNo.Web
{
    public sealed class AppUtility
    {

        public static void ClearApplicationVar(string varName)
        {
            HttpContext current = HttpContext.Current;

            if (null != current)
                current.Application.Remove(varName);
        }

        public static int GetApplicationInt(string varName)
        {
            // Unboxing throws when the stored value is missing (null) or is not a boxed int.
            return (int)GetApplicationVar(varName);
        }

        public static int GetApplicationInt(string varName, int defValue)
        {
            // The default is substituted only when the stored value is null; a stored value of
            // another type still fails the int cast.
            return (int)GetApplicationVar(varName, defValue);
        }

        public static string GetApplicationString(string varName)
        {
            // Convert.ToString turns a null object into an empty string, so a missing value reads
            // as "".
            return Convert.ToString(GetApplicationVar(varName));
        }

        public static string GetApplicationString(string varName, string defValue)
        {
            string result = GetApplicationString(varName);

            // Because a missing value becomes "", both a missing and an empty stored string fall
            // back to defValue.
            if (String.IsNullOrEmpty(result))
                result = defValue;

            return result;
        }

        public static object GetApplicationVar(string varName)
        {
            object result = null;
            HttpContext current = HttpContext.Current;

            if (null != current)
                result = current.Application.Get(varName);

            return result;
        }

        public static object GetApplicationVar(string varName, object defValue)
        {
            object current = GetApplicationVar(varName);

            if (null != current)
                return current;

            return defValue;
        }

        public static void SetApplicationVar(string varName, object value)
        {
            HttpContext current = HttpContext.Current;

            if (null != current)
            {
                // An existing non-null entry is overwritten with Set; otherwise the name is added
                // with Add.
                if (null != current.Application.Get(varName))
                    current.Application.Set(varName, value);
                else
                    current.Application.Add(varName, value);
            }
        }
        /// <summary>
        /// Get Application version
        /// </summary>
        public static string GetAppVersion()
        {

            return GetAppVersion(false);

        }
         /// <summary>
        /// Get Application Version, Replace with Comma only if the version is either used for INI file processing
        /// </summary>
        /// <param name="useCommas">true to separate the version parts with commas</param>
        public static string GetAppVersion(bool useCommas)
        {

            Assembly assembly = Assembly.GetExecutingAssembly();   
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);   
            if (!useCommas)  return fvi.FileVersion; 
            else return fvi.FileVersion.Replace('.', ',');
   
        }

    }

}
