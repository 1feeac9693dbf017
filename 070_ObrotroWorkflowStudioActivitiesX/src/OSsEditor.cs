/*
 * Holds nine fixed OS display names, maps a comma-separated list of them to numeric codes, and
 * provides a modal property-grid editor for choosing them. EditValue offers the nine names minus
 * those already selected, shows an OSsSelector and, on OK, joins the chosen names with commas.
 * GetOSCodesFromList and the editor share the static name fields, so the stored strings and the
 * code mapping agree only while those fields keep their values.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    #region (1) OSsEditor class (UITypeEDitor/logic store)
    public class OSsEditor : UITypeEditor
    {
        /// <summary>
        /// These fields are public, static and writable. Changing one alters both the list shown in
        /// the editor and the names GetOSCodesFromList accepts. Their order here matches codes 1 to
        /// 9.
        /// </summary>
        public static string _osnameWindows_2000_Pro = "Windows 2000 Pro";
        public static string _osnameWindows_XP_Pro = "Windows XP Pro";
        public static string _osnameWindows_XP_Pro_64 = "Windows XP Pro 64";
        public static string _osnameWindows_2003 = "Windows 2003";
        public static string _osnameWindows_2003_64 = "Windows 2003 64";
        public static string _osnameWindows_Vista = "Windows Vista";
        public static string _osnameWindows_Vista_64 = "Windows Vista 64";
        public static string _osnameWindow_2008 = "Window 2008";
        public static string _osnameWindows_2008_64 = "Windows 2008 64";


        /// <summary>
        /// This is the function to construct OSes list from a comma separated OSes string
        /// </summary>
        /// <param name="list">The comma seperated OSes string</param>
        /// <returns>Returns the OS codes, or a null reference if the list is a null reference</returns>
        public static int[] GetOSCodesFromList(string list)
        {
            if (list == null)
                return null;

            // Each entry must equal one field exactly, with no trimming or case folding. "Windows
            // XP Pro,Windows 2003" gives {2, 4}. An empty string splits into one empty entry and
            // throws, as does any unknown name.
            string[] OSes = list.Split(new char[] { ',' });
            // The result holds one code per entry in input order, and duplicates are kept.
            int[] aCode = new int[OSes.Length];
            for (int i = 0; i < OSes.Length; i++)
            {
                if (OSes[i] == _osnameWindows_2000_Pro)
                    aCode[i] = 1;
                else if (OSes[i] == _osnameWindows_XP_Pro)
                    aCode[i] = 2;
                else if (OSes[i] == _osnameWindows_XP_Pro_64)
                    aCode[i] = 3;
                else if (OSes[i] == _osnameWindows_2003)
                    aCode[i] = 4;
                else if (OSes[i] == _osnameWindows_2003_64)
                    aCode[i] = 5;
                else if (OSes[i] == _osnameWindows_Vista)
                    aCode[i] = 6;
                else if (OSes[i] == _osnameWindows_Vista_64)
                    aCode[i] = 7;
                else if (OSes[i] == _osnameWindow_2008)
                    aCode[i] = 8;
                else if (OSes[i] == _osnameWindows_2008_64)
                    aCode[i] = 9;
                else
                    throw new Exception(string.Format(Resources.ERR_InvalidOS, OSes[i]));
            }

            return aCode;
        }

        // EDITOR Style - MODAL/DropDown
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        // EditValue
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            OSsSelector dlg = new OSsSelector();
            // The names are added in code order 1 to 9, which is the order the dialog receives
            // them.
            List<string> avail_os_list = new List<string>();
            
            // Populate the list of available Server OSes
            avail_os_list.Add(_osnameWindows_2000_Pro);
            avail_os_list.Add(_osnameWindows_XP_Pro);
            avail_os_list.Add(_osnameWindows_XP_Pro_64);
            avail_os_list.Add(_osnameWindows_2003);
            avail_os_list.Add(_osnameWindows_2003_64);
            avail_os_list.Add(_osnameWindows_Vista);
            avail_os_list.Add(_osnameWindows_Vista_64);
            avail_os_list.Add(_osnameWindow_2008);
            avail_os_list.Add(_osnameWindows_2008_64);

            // context.Instance must be a PropertyGridObjectWrapper that wraps a
            // ProfileApplication, or these casts throw.
            PropertyGridObjectWrapper pgobj = (PropertyGridObjectWrapper)context.Instance;

            ProfileApplication profile = (ProfileApplication)pgobj.SelectedObject;

            // A value that is not a string, including null, skips pre-selection, so all nine names
            // are offered.
            string selectedOSes = value as string;
            if (selectedOSes != null)
            {
                string[] selectedItems = selectedOSes.Split(new char[] { ',' });
                foreach (string s in selectedItems)
                {
                    // Already-selected names are taken out of the available list. A selected name
                    // that matches none of the nine is still passed to the dialog as selected,
                    // without any check.
                    int i = avail_os_list.IndexOf(s);
                    if (i != -1)
                        avail_os_list.RemoveAt(i);
                }
                
                dlg.InitializeSelectedItems(selectedItems);
            }
            dlg.AddItems(avail_os_list.ToArray());

            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                // On OK the selection is joined with commas, and an empty or null selection gives
                // "". On cancel the incoming value is returned as it was.
                string[] items = dlg.GetSelectedItems();
                string osstring = "";
                if (items != null)
                {
                    foreach (string s in items)
                    {
                        if (osstring.Length > 0)
                        {
                            osstring += ',';
                        }
                        osstring +=  s;
                    }
                }

                value = osstring;
            }
            return value;
        }
    };

    #endregion
}
