/*
 * On first load only, fills the list with every specific .NET culture whose two-letter language
 * code appears in the database's language list, sorted by display name. The option text is always
 * the display name, and LocaleValueType picks what the option value holds. The current culture, in
 * that same form, is preselected unless Value names another item. If neither matches, the English
 * (United States) entry is chosen by its text. When view state restores the items on postback,
 * Items is no longer empty and the rebuild is skipped.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Collections.Generic;

using System.Globalization;
using System.Web.Configuration;


using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Web.UI
{
    public class LocaleDropDown : DropDownList
    {
        /// <summary>
        /// Column names of the in-memory table, shared with DataTextField and DataValueField.
        /// </summary>
        private const string k_DisplayName = "DisplayName";
        private const string k_CultureName = "CultureName";
        private const string k_TwoLetterISOLanguageName = "TwoLetterISOLanguageName";

       

        private bool _checkQueryString = true;
        private string _value = string.Empty;
        private string _name;
        /// <summary>
        /// Defaults to CultureName, so option values look like "en-US".
        /// </summary>
        private CultureValueType _localeValueType = CultureValueType.CultureName;


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Items that already exist, from markup or restored view state, block the rebuild and
            // the reselection.
            if (Items.Count == 0)
            {
                string cultureName;

                // Build up a list of the language codes present in the database.

                DBHelper dbHelper = new DBHelper();
                List<string> presentCultures = new List<string>();
                // The reader is disposed by the using block before the table is built. Duplicate
                // codes only repeat entries in the lookup list.
                using (IDataReader idr = dbHelper.ExecuteReader("core_culture_get_languages"))
                {
                    while (idr.Read())
                        presentCultures.Add(idr["two_letter_code"].ToString());
                    
                }

                // These locals hold the same strings as the k_ constants, so the columns match the
                // bound field names.
                const string DisplayName = "DisplayName";
                const string CultureName = "CultureName";
                const string TwoLetterISOLanguageName = "TwoLetterISOLanguageName";

                DataRow row;
                {
                    DataTable table = new DataTable("Locales");
                    table.Columns.Add(DisplayName, typeof(String));
                    table.Columns.Add(CultureName, typeof(String));
                    table.Columns.Add(TwoLetterISOLanguageName, typeof(String));

                    // One database code can yield several rows. For example, "fr" keeps every
                    // specific French culture, such as fr-FR and fr-CA.
                    foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                    {
                        if (presentCultures.Contains(culture.TwoLetterISOLanguageName))
                        {
                            row = table.NewRow();
                            row[DisplayName] = culture.DisplayName;
                            row[CultureName] = culture.Name;
                            row[TwoLetterISOLanguageName] = culture.TwoLetterISOLanguageName;
                            table.Rows.Add(row);
                        }
                    }

                    // A DataTable used as a data source supplies its DefaultView, so this sort
                    // orders the bound items.
                    table.DefaultView.Sort = k_DisplayName; // Sort by display name ("Display Name" column)

                    DataSource = table;
                    DataTextField = k_DisplayName;

                    // cultureName is taken in the same form as the value field. With a current
                    // culture of en-GB, CultureName gives "en-GB" and TwoLetterISOLanguageName
                    // gives "en". For "en", FindByValue returns the first English entry by display
                    // name, because every English row shares that value.
                    switch (LocaleValueType)
                    {
                        case CultureValueType.DisplayName:
                            DataValueField = k_DisplayName;
                            cultureName = CultureInfo.CurrentCulture.DisplayName;
                            break;
                        case CultureValueType.CultureName:
                            DataValueField = k_CultureName;
                            cultureName = CultureInfo.CurrentCulture.Name;
                            break;
                        case CultureValueType.TwoLetterISOLanguageName:
                            DataValueField = k_TwoLetterISOLanguageName;
                            cultureName = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                            break;
                        default:
                            DataValueField = k_DisplayName;
                            cultureName = "en-US";
                            break;
                    }

                    DataBind();
                    // A non-empty Value takes precedence over the current culture.
                    if (Value != string.Empty)
                        SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(Value));
                    else
                        SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(cultureName));

                    // The DropDownList.DataBind method completely wipes out existing selections.
                    // So we can't just use the culture to set selection, must iterate and see if anything
                    // is selected. If nothing selected, default to english.
                    bool selected = true;
                    // The flag stays true only when no item is selected. The "en-US" fallback
                    // looks the item up by its text, the display name, whatever the value type.
                    foreach (ListItem cultureItem in Items)
                        if (cultureItem.Selected)
                            selected = false;
                    // If English (United States) is also absent, FindByText gives null, the index
                    // is -1 and nothing is selected.
                    if (selected)
                        SelectedIndex = Items.IndexOf(Items.FindByText(new CultureInfo("en-US").DisplayName));

                }
            }
        }

        public bool CheckQueryString
        {
            get { return _checkQueryString; }
            set { _checkQueryString = value; }
        }

        public string Name
        {
            get { return _name != null ? _name : this.ID; }
            set { _name = value; }
        }

        public bool OwnRow
        {
            get { return false; }
        }

        /// <summary>
        /// Read only during the first load, so it must be set before OnLoad runs.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Read only while the items are built, so it must be set before OnLoad on the first load.
        /// </summary>
        public CultureValueType LocaleValueType
        {
            get { return _localeValueType; }
            set { _localeValueType = value; }
        }

        public enum CultureValueType
        {
            DisplayName,
            CultureName,
            TwoLetterISOLanguageName

        }

    }


 
    

    


}
