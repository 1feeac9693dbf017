/*
 * Lets a property-grid user choose languages from every culture .NET knows, stored as a
 * comma-separated list of culture English names. It also converts such a list into LCID hex codes.
 * EditValue checks the current list, removes its names from the available pool and shows a modal
 * LanguagesSelector; on OK the chosen names are joined back into one string. Both paths rely on
 * IsValidCulture, which matches a name exactly against CultureInfo.EnglishName.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing.Design;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    #region (1) LanguagesEditor class (UITypeEDitor/logic store)
    public class LanguagesEditor : UITypeEditor
    {
        /// <summary>
        /// Turns a list of culture English names into four-digit uppercase hex LCIDs joined by
        /// commas; null or empty input returns an empty string. Names are not trimmed, so "A, B"
        /// looks up " B" with its leading space. Any name with no exact match throws, including the
        /// empty entry produced by ",,".
        /// </summary>
        public static string MakeLCIDStringListFromCulturesList(string cultures_list)
        {
            string ret_lcid_list = string.Empty;

            if (cultures_list == null || cultures_list == string.Empty)
            {
                return ret_lcid_list;
            }

            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

            string[] cultures_array = cultures_list.Split(new char[] { ',' });
            foreach (string aCulture in cultures_array)
            {
                // Starts non-null because IsValidCulture writes the match only into a non-null
                // reference.
                CultureInfo cult_info = new CultureInfo(1);
                if (!IsValidCulture(cultures, aCulture, ref cult_info))
                {
                    throw new Exception(string.Format(Resources.ERR_InvalidLanguageName, aCulture));
                }

                if (ret_lcid_list != string.Empty)
                {
                    ret_lcid_list += ",";
                }
                // The LCID is padded to four hex digits: 1033 becomes "0409" and 1036 becomes
                // "040C".
                ret_lcid_list += string.Format("{0:X4}", cult_info.TextInfo.LCID);
            }
            
            return ret_lcid_list;
        }

        /// <summary>
        /// A linear, case-sensitive search by EnglishName in which the first match wins; an empty
        /// name fails at once. If cult_info arrives null it stays null, but the result is still
        /// true.
        /// </summary>
        protected static bool IsValidCulture(CultureInfo[] cultures, string culture, ref CultureInfo cult_info)
        {
            if (culture.Length == 0)
                return false;

            //
            // verify that the language is a valid language
            //
            foreach (CultureInfo c in cultures)
            {
                if (c.EnglishName == culture)
                {
                    if (cult_info != null) cult_info = c;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same exact-name search and returns the first match's LCID in decimal, e.g.
        /// "1033", or an empty string when nothing matches.
        /// </summary>
        protected static string GetLCID(CultureInfo[] cultures, string culture_name)
        {
            foreach (CultureInfo c in cultures)
            {
                if (c.EnglishName == culture_name)
                {
                    return string.Format("{0}", c.LCID);
                }
            }

            return string.Empty;
        }


        // EDITOR Style - MODAL/DropDown
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }


        // EditValue
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The available pool is every culture's English name. Each name already in value is
            // removed from the pool once, so it appears only on the selected side.
            LanguagesSelector dlg = new LanguagesSelector();
            List<string> avail_lang_list = new List<string>();
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            foreach (CultureInfo c in cultures)
            { 
                avail_lang_list.Add(c.EnglishName);
            }

            // context.Instance must be a PropertyGridObjectWrapper that wraps a
            // ProfileApplication, or these casts throw.
            PropertyGridObjectWrapper pgobj = (PropertyGridObjectWrapper)context.Instance;

            ProfileApplication profile = (ProfileApplication)pgobj.SelectedObject;

            string[] selectedItems = null;
            // A null or empty value leaves selectedItems null, and the dialog receives it as null.
            // An unknown name in the current value throws before the dialog opens.
            if (value != null && (string) value != string.Empty)
            {
                selectedItems = ((string)value).Split(new char[] { ',' });
                foreach (string aLanguageName in selectedItems)
                {
                    CultureInfo cult_info = new CultureInfo(1);
                    if (!IsValidCulture(cultures, aLanguageName, ref cult_info))
                    {
                        throw new Exception(string.Format(Resources.ERR_InvalidLanguageName, aLanguageName));
                    }

                    int idx = avail_lang_list.IndexOf(aLanguageName);
                    if (idx != -1)
                    {
                        avail_lang_list.RemoveAt(idx);
                    }
                }
            }
            dlg.InitializeSelectedItems(selectedItems);
            dlg.AddItems(avail_lang_list.ToArray());

            DialogResult result = dlg.ShowDialog();
            // On OK the selected names are joined with commas, and a null selection yields an
            // empty string. On cancel the original value is returned unchanged.
            if (result == DialogResult.OK)
            {
                string languages = string.Empty;
                string[] items = dlg.GetSelectedItems();
                if (items != null)
                {
                    foreach (string aLanguageName in items)
                    {
                        if (languages != string.Empty)
                        {
                            languages += ",";
                        }
                        languages += aLanguageName;
                    }
                }
                value = languages;
            }

            return value;
        }

    };

    #endregion
}
