using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI
{
  /// <summary>Renders a drop down list containing the available categories to which a
  /// device may be assigned.</summary>
  public class CategoryLister : Control, IFBControl
  {
    /// <summary>
    /// The flag bit for uncategorized packages, added to the mask only on request.
    /// </summary>
    public const int UnCategorized = 1;
    private const string _defaultId = "category";
    
    private bool _checkQueryString;
    private string _name;
    private bool _disabled;
    private string _selectCssClass = string.Empty;
    private string _selectStyle = string.Empty;
    private string _value = string.Empty;
    private string _selectValue = string.Empty;

    /// <summary>Creates a new CategoryLister.</summary>
    public CategoryLister()
    {
      // By default an empty Value is taken from the query string.
      _checkQueryString = true;
    }
    public bool CheckQueryString
    {
      get
      {
        return _checkQueryString;
      }
      set
      {
        _checkQueryString = value;
      }
    }
    public string Name
    {
      get
      {
        if (_name != null) return _name; else return ID;
      }
      set
      {
        _name = value;
      }
    }
    public bool OwnRow
    {
      get
      {
        return false;
      }
    }
    /// <summary>The html class attribute the drop down list box should use.</summary>
    public string SelectCssClass
    {
      get { return _selectCssClass; }
      set { _selectCssClass = value; }
    }
    /// <summary>The html id attribute the drop down list box should use.</summary>
    internal string SelectID
    {
      get 
      {
        // Falls back to "category" when ID is null or empty. Name doesn't use this fallback, so
        // the name and id can differ.
        string selectId = ID;
        if (string.IsNullOrEmpty(selectId))
          selectId = _defaultId;
        return selectId;
      }
    }
    /// <summary>The html style attribute for the drop down list box.</summary>
    public string SelectStyle
    {
      get { return _selectStyle; }
      set { _selectStyle = value; }
    }
    public string Value
    {
      get
      {
        return _value;
      }
      set
      {
        _value = value;
      }
    }

    /// <summary>
    /// Will render as disabled.
    /// </summary>
    public bool Disabled
    {
      get
      {
        return _disabled;
      }
      set
      {
        _disabled = value;
      }
    }
    
    protected override void Render(HtmlTextWriter writer)
    {
      string selectValue = Value;
      // The query string is read only when Value is empty, keyed by SelectID; a missing key
      // becomes empty.
      if ((0 == selectValue.Length) && CheckQueryString)
      {
        selectValue = Context.Request.QueryString[SelectID];
        if (null == selectValue) selectValue = string.Empty;
      }
      _selectValue = selectValue;
      if (SelectCssClass.Length > 0)
        writer.AddAttribute(HtmlTextWriterAttribute.Class, SelectCssClass);
      if (SelectStyle.Length > 0)
        writer.AddAttribute(HtmlTextWriterAttribute.Style, SelectStyle);
      writer.AddAttribute(HtmlTextWriterAttribute.Name, Name);
      writer.AddAttribute(HtmlTextWriterAttribute.Id, SelectID);

      if (Disabled)
        writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
      
      writer.RenderBeginTag(HtmlTextWriterTag.Select);
      RenderSelectOptions(writer);
      writer.RenderEndTag();    // select
    }
    private void RenderSelectOptions(HtmlTextWriter writer)
    {
      using (DataTable categories = GetCategoryList()) //get categories for the combo
      {
        if (categories.Rows.Count > 0)
        {
          int value;
          string name;
          for (int i = 0; i < categories.Rows.Count; ++i)
          {
            // Expects an int pkgid and a string pkg_name; the casts throw on other types or
            // DBNull. An option is selected when its id text equals the selected value.
            value = (int)(categories.Rows[i]["pkgid"]);
            name = (string)categories.Rows[i]["pkg_name"];
            RenderOption(writer, name, value.ToString(), (value.ToString() == _selectValue));
          }
        }
        else
        {
          // An empty result still yields one option with value "0", so the list is never empty.
          RenderOption(writer, Web.Properties.Web_UI.CategoryLister_NoCategories,
                       "0");//not applicable to category table
        }
      }
    }
    public static DataTable GetCategoryList()
    {
      return GetCategoryList(false);
    }
    public static DataTable GetCategoryList(bool includeUncategorized)
    {
      // Stays null when there is no current HttpContext.
      DataTable dt = null;
      HttpContext context = HttpContext.Current;
      if (context != null)
      {
        // Bits 2, 4 and 8 give a mask of 14; with UnCategorized it becomes 15.
        int wantedCategories = 2 | 4 | 8;
        if (includeUncategorized)
          wantedCategories |= UnCategorized;

        CoreIdentity iden = (CoreIdentity)(context.User.Identity);  // don't call this if the user has not signed in!
        DBHelper dbh = new DBHelper();
        // Scoped to the signed-in user's company and person and the current two-letter language
        // code.
        dt = dbh.ExecuteDataTable("es_image_package_combolist",
                                  DataUtility.MP("@compid", SqlDbType.Int, 0, iden.Session.Company.CompID),
                                  DataUtility.MP("@pid", SqlDbType.Int, 0, iden.Session.Person.PID),
                                  DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode),
                                  DataUtility.MP("@flags", SqlDbType.Int, 0, wantedCategories));
      }
      return dt;
    }

    private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue)
    {
      RenderOption(writer, optionText, optionValue, false);
    }
    private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue, bool selected)
    {
      // The presence of the attribute alone marks the option selected.
      if (selected)
        writer.AddAttribute(HtmlTextWriterAttribute.Selected, string.Empty);
      writer.AddAttribute(HtmlTextWriterAttribute.Value, optionValue);
      writer.RenderBeginTag(HtmlTextWriterTag.Option);
      writer.WriteEncodedText(optionText);
      writer.RenderEndTag();    // option
    }
  }
}
