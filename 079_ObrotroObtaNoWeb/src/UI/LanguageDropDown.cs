/*
 * Renders a language selector. Each render loads culture rows from the database and binds them to
 * a fresh DropDownList, and that list, not this control's own items, is what gets written.
 * LanguageValueType picks whether option values are culture names or two-letter codes. Value is
 * preselected when set; otherwise the current culture is preselected, in the same form as the
 * option values.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Web.UI
{
    public class LanguageDropDown : DropDownList
    {
        private bool _checkQueryString = true;
        private string _value = string.Empty;
        private string _name;
        private CultureValueType _languageValueType;
        private Boolean _disabled;      

        public Boolean CheckQueryString
        {
            get { return _checkQueryString; }
            set { _checkQueryString = value; }
        }

        public String Name
        {
            get { return _name != null ? _name : this.ID; }
            set { _name = value; }
        }

        public Boolean OwnRow
        {
            get { return false; }
        }

        public String Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public CultureValueType LanguageValueType
        {
            get { return _languageValueType; }
            set { _languageValueType = value; }
        }

        public Boolean Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        public enum CultureValueType
        {
            TwoLetterISOLanguageName,
            FullLanguageName
        }

        /// <summary>
        /// Runs the database query on every render. The stored procedure gets the current
        /// two-letter code as its parameter, and the display_name column supplies the option text.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {                        
            string twoLetterCode;
            DBHelper dbHelper = new DBHelper();

            DataTable culturesTable =  dbHelper.ExecuteDataTable("core_culture_get_values",
                                                                  DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode));

            DropDownList langDropDown = new DropDownList();
            // The inner list takes this control's base attributes, ID, CssClass and a Name
            // attribute, so the rendered select stands in for this control.
            langDropDown.CopyBaseAttributes(this);
            langDropDown.ID = this.ID;
            langDropDown.Attributes.Add("Name", Name);
            langDropDown.CssClass = this.CssClass;

            string filterExpression = "";
            // An empty filter keeps every current row of the result.
            DataView languages = new DataView(culturesTable, filterExpression, string.Empty, DataViewRowState.CurrentRows);
            langDropDown.DataSource = languages;
            langDropDown.DataTextField = "display_name";

            // Any value other than FullLanguageName behaves like TwoLetterISOLanguageName: values
            // come from two_letter_code and the current two-letter code is preselected.
            switch (LanguageValueType)
            {
                   case CultureValueType.FullLanguageName:
                    langDropDown.DataValueField = "name";
                    twoLetterCode = DataUtility.CultureName;
                    break;

                    case CultureValueType.TwoLetterISOLanguageName:
                    langDropDown.DataValueField = "two_letter_code";
                    twoLetterCode = DataUtility.TwoLetterCode;
                    break;

                default:
                    langDropDown.DataValueField = "two_letter_code";
                    twoLetterCode = DataUtility.TwoLetterCode;
                    break;
            }

            langDropDown.DataBind();

            // FindByValue returns null when no item matches, IndexOf then gives -1, and a
            // SelectedIndex of -1 leaves no item marked as selected.
            if (Value != string.Empty)
            {
                langDropDown.SelectedIndex = langDropDown.Items.IndexOf(langDropDown.Items.FindByValue(Value));
            }
            else
            {
                langDropDown.SelectedIndex = langDropDown.Items.IndexOf(langDropDown.Items.FindByValue(twoLetterCode));
            }

            langDropDown.RenderControl(writer);
        }
    }
}
