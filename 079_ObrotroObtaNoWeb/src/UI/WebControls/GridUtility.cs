/*
 * Turns data-bound row values into HTML for grid cells: culture-formatted dates, IP numbers,
 * checkboxes and owner names with mail links. It also provides a bound column that sets default
 * CSS classes, a sort expression and right-click popup handlers, and a web control that renders
 * image links for grid actions. Every image URL comes from GridUtility.GetImageSource. That method
 * caches the application path the first time it runs inside a request and prefixes it to fixed
 * image paths. The renderers either write to an HtmlTextWriter or return strings, and they call
 * client functions such as onShowPopupMenu, ToggleSubPage and top.dbar_show, which the page must
 * supply.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.IO;
using System.Web;
using System.Globalization;
using System.Data.SqlClient;
using Obrotro.ObtaNo.Web.Security; 
using Obrotro.ObtaNo.Web.Properties;
using Obrotro.ObtaNo.Data; 

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    /// <summary>
    /// Only static members; the one mutable value is _appPath, which every request and thread
    /// shares.
    /// </summary>
    public class GridUtility
    {
        /// <summary>
        /// Holds the application path without its trailing slash and stays empty until
        /// GetImageSource runs inside a request. Because it is static, the first value found is
        /// reused for the life of the application domain. When the application root is "/",
        /// trimming leaves an empty string, so the lookup runs again on each call and gives the
        /// same result.
        /// </summary>
        private static string _appPath = string.Empty;
        #region QS Awareness Constants
        /// <summary>
        /// These are query-string key names exposed as public constants. Changing any of them
        /// changes the keys that every caller builds or reads.
        /// </summary>
        public const string QS_GridName = "GridName";
        public const string QS_NavOption = "NavOption";
        public const string QS_CurrentNavPage = "CurNavPage";
        public const string QS_RowsPerPage = "RowDisplay";
        public const string QS_RowsDisplayChange = "RDChanged";
        public const string QS_StartCount = "StartCount";
        public const string QS_EndCount = "EndCount";
        public const string QS_FieldsToDisplay = "fbFields";
        public const string QS_SORTHEADER = "SortHeader";
        public const string QS_SORTDIR = "sortDir";
        public const string QS_SORTON = "sortOn";
        #endregion
        #region CSS Constants
        /// <summary>
        /// Initialize in refBoundColumn assigns ItemStyle, HeaderStyle and the two NoBorder
        /// classes. ASCEND and DESCEND are the sort direction tokens.
        /// </summary>
        public const string CSS_Class = "form";
        public const string GridCSS_Class = "Grid"; 
	    public const string ItemStyle = "GridCell";
	    public const string FirstItemStyle = "GridCellFirst";
        public const string LastItemStyle = "GridCellLast";
        public const string HeaderStyle = "GridHeader";
        public const string FirstHeaderStyle = "GridHeaderFirst";
        public const string LastHeaderStyle = "GridHeaderLast";
        public const string ItemStyleNoBorder = "GridCellNoBorder";
        public const string HeaderStyleNoBorder = "GridHeaderNoBorder";
        public const string ASCEND = "ASC";
        public const string DESCEND = "DESC";
        #endregion
        #region Image Paths
        /// <summary>
        /// These paths are relative to the application root and each starts with a slash, which is
        /// why GetImageSource trims the slash off the application path. For example, an application
        /// path of "/app" gives "/app/_common/images/smedit.gif" for Edit. Plus serves
        /// ExpandColumn, and Reset has no case in GetImageSource, so it maps to an empty string.
        /// </summary>
        private const string UPARROW = "/_common/images/barrow.gif";
        private const string DOWNARROW = "/_common/images/bdnarrow.gif";
        private const string Info = "/_common/images/info.gif";
        private const string Schedule = "/_common/images/sched.gif";
        private const string Edit = "/_common/images/smedit.gif";
        private const string Delete = "/_common/images/smdelete.gif";
        private const string NewItem = "/_common/images/smnew.gif";
        private const string Copy = "/_common/images/smcopy.gif";
        private const string Reset = "/_common/images/smreset.gif";
        private const string MenuDropDown = "/_common/images/smmenud.gif";
        private const string Plus = "/_common/images/plus.gif";
        private const string TS = "/_common/images/ts.gif";
		#endregion

        /// <summary>
        /// SortAscending and SortDescending share the numeric values of UPARROW and DOWNARROW, so
        /// they pick the same switch cases and images. NoImage is the default of refbutton and
        /// makes it render no link.
        /// </summary>
        public enum eImageType { UPARROW, DOWNARROW, TS, Info, Schedule, Edit, Delete, NewItem, Copy, Reset, MenuDropDown, ExpandColumn, NoImage, SortAscending = UPARROW, SortDescending = DOWNARROW};

        /// <summary>
        /// None is the fallback that getTypefromMenuName returns for any unrecognised name.
        /// </summary>
        public enum eMenuType { 
            k_APPPOP        , 
            k_DEVPOP        ,
            k_CRASH     ,
            k_ALERT_CRASH   ,
            k_ALERT_SUPPRESSED_SUB          ,
            k_ALERT_SUPPRESSED      ,
            k_MODPOP,
            k_VENDMENU,
            k_PKGMENU,
            k_CFGMENU,

            None            
            };

        /// <summary>
        /// The match is exact and case-sensitive, so "DevMenu" must start with a capital letter
        /// while the other four names start in lower case. Any other name, null included, falls to
        /// the default branch and returns None. "alertMenu" maps to k_ALERT_SUPPRESSED, and no name
        /// yields k_APPPOP, k_CRASH, k_ALERT_CRASH, k_ALERT_SUPPRESSED_SUB or k_MODPOP.
        /// </summary>
        public static eMenuType getTypefromMenuName(string smenuName)
        {
            eMenuType retType = eMenuType.None;
            switch (smenuName)
            {
                case "DevMenu":
                    retType = eMenuType.k_DEVPOP;
                    break;
                case "vendMenu":
                    retType = eMenuType.k_VENDMENU;
                    break;
                case "pkgMenu":
                    retType = eMenuType.k_PKGMENU;
                    break;
                case "cfgMenu":
                    retType = eMenuType.k_CFGMENU;
                    break;
                case "alertMenu":
                    retType = eMenuType.k_ALERT_SUPPRESSED;
                    break;
                default:
                    break;
            }

            return retType;
        } 

        /// <summary>
        /// The match is exact and case-sensitive on the enum member names. "Reset",
        /// "SortAscending", "SortDescending", null and any unknown text all return NoImage, and
        /// GetImageSource turns NoImage into an empty URL.
        /// </summary>
        public static eImageType GetImageType( string imageType )
        {
            switch (imageType)
            {
                case "UPARROW":
                    return eImageType.UPARROW;
                case "DOWNARROW":
                    return eImageType.DOWNARROW;
                case "TS":
                    return eImageType.TS;
                case "Edit":
                    return eImageType.Edit;
                case "Delete":
                    return eImageType.Delete;
                case "Copy":
                    return eImageType.Copy;
                case "Info":
                    return eImageType.Info;
                case "Schedule":
                    return eImageType.Schedule;
                case "NewItem":
                    return eImageType.NewItem;
                case "MenuDropDown":
                    return eImageType.MenuDropDown;
                case "ExpandColumn":
                    return eImageType.ExpandColumn;
                default:
                    return eImageType.NoImage;
            }
        }

        public static string GetImageSource(eImageType imageType )
        {
            // The path is filled in lazily. Outside a request HttpContext.Current is null, so the
            // cache stays empty and the method returns bare root-relative paths. A later call made
            // inside a request fills the cache.
            if (_appPath.Length == 0)
            {
                HttpContext content = HttpContext.Current;
                if (content != null)
                {
                    // For example, an ApplicationPath of "/app/" becomes "/app", so joining it to
                    // "/_common/..." does not produce a double slash.
                    _appPath = content.Request.ApplicationPath.TrimEnd('/');
                }
            }

            // Reset and NoImage have no case and return an empty string, which renders as an img
            // with an empty src.
            switch( imageType )
            {
                case eImageType.UPARROW:
                    return _appPath + UPARROW;
                case eImageType.DOWNARROW:
                    return _appPath + DOWNARROW;
                case eImageType.TS:
                    return _appPath + TS;
                case eImageType.Edit:
                    return _appPath + Edit;
                case eImageType.Delete:
                    return _appPath + Delete;
                case eImageType.Copy:
                    return _appPath + Copy;
                case eImageType.Info:
                    return _appPath + Info;
                case eImageType.Schedule:
                    return _appPath + Schedule;
                case eImageType.NewItem:
                    return _appPath + NewItem;
                case eImageType.MenuDropDown:
                    return _appPath + MenuDropDown;
                case eImageType.ExpandColumn:
                    return _appPath + Plus;
                default:
                    return "";
            }
        }

        /// <summary>
        /// This method renders the html with the javascript call so that dependent check items are all
        /// toggled appropriately on load.
        /// </summary>
        /// <param name="sGridID"></param>
        /// <param name="sDelimited"></param>
        /// <returns></returns>
        public static string RenderCheckDependentItems(string sGridID, string sDelimited)
        {
            // The StringWriter writes straight into cellBuilder, so the builder holds the markup
            // without an explicit flush. The result is a zero-size image whose onload handler runs
            // script once the browser has loaded the image file.
            StringBuilder cellBuilder = new StringBuilder();
            StringWriter railWriter = new StringWriter(cellBuilder);
            HtmlTextWriter genericWriter = new HtmlTextWriter(railWriter);
            genericWriter.AddAttribute(HtmlTextWriterAttribute.Src, GetImageSource(eImageType.TS));
            genericWriter.AddAttribute(HtmlTextWriterAttribute.Height, "0");
            genericWriter.AddAttribute(HtmlTextWriterAttribute.Width, "0");
            // Both arguments are placed inside single-quoted script literals exactly as given. For
            // example, grid "g1" with list "a;b" gives addCheckDependentItems('g1','a;b');.
            genericWriter.AddAttribute("onload", string.Format("addCheckDependentItems('{0}','{1}');", sGridID, sDelimited));
            genericWriter.RenderBeginTag(HtmlTextWriterTag.Img);
            return cellBuilder.ToString();
        }

        /// <summary>
        /// Reads the field, shifts it by the company offset in minutes, and formats it as short
        /// date, a &lt;br&gt;, then short time in the requested culture. A database null becomes ""
        /// through DBNull.ToString and returns an empty string. As a worked example, a value at
        /// 22:30 with TzOffset -60 renders as 21:30; an offset that crosses midnight also changes
        /// the date part.
        /// </summary>
        public static string RenderDateBreak(Object dataItem, String sdataField, string cultureName)
        {
            // CreateSpecificCulture turns a neutral name such as "fr" into a specific culture, and
            // it throws for a name it does not recognise.
            CultureInfo ci = CultureInfo.CreateSpecificCulture(cultureName); 

            String dateTime =  DataBinder.Eval(dataItem, sdataField).ToString();
    
            if( !String.IsNullOrEmpty(dateTime))
            {
                // Parse uses the current thread culture, not ci, so the stored text must be in a
                // form that culture reads.
                System.DateTime dt = System.DateTime.Parse(dateTime);

                //adjust date
                CoreIdentity id = System.Web.HttpContext.Current.User.Identity as CoreIdentity;
                // This requires an authenticated user whose identity is a CoreIdentity with a
                // loaded session and company. The offset is added as minutes.
                int utcOffset = id.Session.Company.TzOffset;
                dt = dt.AddMinutes(utcOffset);

                string date = dt.ToString("d", ci);
                string time = dt.ToString("t", ci);
                return date + "<br>" + time;
            }
            return String.Empty;
        }

        /// <summary>
        /// Unlike RenderDateBreak, this applies no company offset and has no empty check, so the
        /// field must always hold parseable date text.
        /// </summary>
        public static string RenderDateBreakNoOffset(Object dataItem, String sdataField, string cultureName)
        {
            CultureInfo ci = CultureInfo.CreateSpecificCulture(cultureName); 

            String dateTime =  DataBinder.Eval(dataItem, sdataField).ToString(); 
            System.DateTime dt = System.DateTime.Parse(dateTime);

            string date = dt.ToString("d", ci);
            string time = dt.ToString("t", ci);
            return date + "<br>" + time;
        }

        /// <summary>
        /// The "g" format puts the short date and the short time on one line. An empty field,
        /// including a database null, returns an empty string before parsing.
        /// </summary>
        public static string RenderDate(Object dataItem, String sdataField, string cultureName)
        {
            CultureInfo ci = CultureInfo.CreateSpecificCulture(cultureName); 

            String dateTime = DataBinder.Eval(dataItem, sdataField).ToString();
            if (String.Compare(dateTime, String.Empty) == 0)
                return String.Empty;
            System.DateTime dt = System.DateTime.Parse(dateTime);

            string date = dt.ToString("g", ci);
            return date;
        }


        /// <summary>
        /// Render database number from long to string form
        /// </summary>
        /// <param name="dataItem"></param>
        /// <param name="sdataField"></param>
        /// <returns></returns>
        public static string RenderIP(Object dataItem, String sdataField)
        {
            // The value must convert to a 32-bit integer and is passed to
            // ConvertUtility.LongToIPAddr. Its text is returned unchanged.
            Int32 val = Convert.ToInt32(DataBinder.Eval(dataItem, sdataField));
            String ipAddr = ConvertUtility.LongToIPAddr(val);
            return ipAddr;
        }

        /// <summary>
        /// Get box to check all items in the grid
        /// </summary>
        /// <returns></returns>
        public static string RenderCheckBoxAll()
        {
            //estimated height and width for a 13 pixel wide font
            return "<input type=\"checkbox\" id=\"zChkAll\" onclick=\"onCheckAll(this);\" title=\"" + 
                    Web_UI_WebControls.DataGrid_CheckAll + 
                    "\" style=\"height:13px;width:13px;margin-left:2px\">";
        }

        /// <summary>
        /// Gets the checkbox for the grid. Checkbox must be of this format because the
        /// checkAll code makes this reference
        /// </summary>
        /// <param name="dataItem"></param>
        /// <param name="sColumnName"></param>
        /// <returns></returns>
        public static string RenderCheckbox(Object dataItem, String sColumnName, string sTitle)
        {
            string gridCheckBox = String.Empty; 
            String eval = "";

            // Create value to be printed after event happens
            string[] sParse = sColumnName.Split(';');
            // sColumnName may name several fields separated by ';'. Their values are joined with
            // ';' in the same order, with no trailing separator. For example, "id;type" with id 5
            // and type "A" gives "5;A".
            for (int i = 0; i < sParse.Length; i++)
                if(i + 1 == sParse.Length)  
                    eval += DataBinder.Eval(dataItem, sParse[i]).ToString();
                else
                    eval += DataBinder.Eval(dataItem, sParse[i]).ToString() + ";";

            // The joined value is attribute-encoded once and used as both the id and the name of
            // the checkbox.
            string evalAttr = HttpUtility.HtmlAttributeEncode(eval);
            // The fixed 13px size and 2px margin match the check-all box from RenderCheckBoxAll.
            // Each click calls onChkChecked(this, true).
            gridCheckBox = "<input type=\"checkbox\" " +
                                   "id=\"" + evalAttr + "\" " +
                                   "name=\"" + evalAttr + "\" " +
                                   "title=\"" + sTitle + "\" " +
                                    "onclick=\"onChkChecked(this, true);\" " +
                                    "style=\"height:13px;width:13px;margin-left:2px\">";

            return gridCheckBox;
        }

        /// <summary>
        /// The fields "fname", "lname" and "email" must exist on the data item. The name is built
        /// as last name, then a comma, then first name; the comma appears only when both parts
        /// exist. For example, "X" and "Y" give "X, Y", and only a first name "Y" gives "Y".
        /// </summary>
        public static string RenderOwnedBy(Object dataItem, string sDefaultValue)
        {
            string ret = string.Empty; //final string
            string emailTo = string.Empty; // email string
            string result = string.Empty;

            String fname = DataBinder.Eval(dataItem, "fname").ToString();
            String lname = DataBinder.Eval(dataItem, "lname").ToString();
            String email = DataBinder.Eval(dataItem, "email").ToString();

            if (lname.Length > 0)
                ret = lname;
            if (fname.Length > 0)
            {
                if (ret.Length > 0)
                    ret += ", ";
                ret += fname;
            }

            //The email tag sends mail from the default mail program.
            if (email.Length > 0)
            {
                // The email is trimmed and attribute-encoded for the mailto href, and the tooltip
                // comes from the DataGrid_EmailTo resource. The HTML-encoded name follows the
                // opening anchor.
                emailTo = "<a href=\"mailto:" + HttpUtility.HtmlAttributeEncode(email.Trim()) + "\" title=\""
                                      + Web_UI_WebControls.DataGrid_EmailTo + "\">";
                result = emailTo + HttpUtility.HtmlEncode(ret);
            }
            else
                result = HttpUtility.HtmlEncode(ret);

            // When both names are empty, the result is replaced by a non-breaking space plus
            // sDefaultValue, which drops any mail link even when an email exists.
            if (ret.Length == 0)
                result =  "&nbsp;" + sDefaultValue;

            return result;
        }

    }  // GridUtility



    /// <summary>
    /// A BoundColumn whose MenuName, MergeColumns and DisableSort settings drive Initialize and
    /// InitializeCell. Its other added properties only store values in this code.
    /// </summary>
    public class refBoundColumn : System.Web.UI.WebControls.BoundColumn
    {
	    private bool rowColumn_;
	    private string devMenu_;
        /// <summary>
        /// Holds a ';'-separated list of column names. When DataField is empty, Initialize sorts on
        /// the first name in the list. The empty default splits to a single "", which gives an
        /// empty sort expression.
        /// </summary>
        private string mergeColumns_ = string.Empty;
        private string mergeColFormat_ = string.Empty;
        private bool forceDisplay_;
	    private bool disableSort_;
        private bool serverEncode_;
        private bool utcColumn_;
	    
	    public refBoundColumn()
	    {
	    }

	    public bool RowColumn
	    {
		    get
		    {
			    return rowColumn_;
		    }
		    set
		    {
                rowColumn_ = value;
		    }
	    }

	    /// <summary>
	    /// Backs the popup menu that InitializeCell attaches. "DevMenu" also gets mouse-over and
	    /// mouse-out handlers, and null or empty means no menu.
	    /// </summary>
	    public string MenuName
	    {
		    get
		    {
			    return devMenu_;
		    }
		    set
		    {
                devMenu_ = value;
		    }
	    }

        public bool ForceDisplay
        {
		    get
		    {
			    return forceDisplay_;
		    }
		    set
		    {
                forceDisplay_ = value;
		    }
	    }

        /// <summary>
        /// This setting only stops DataField from becoming the sort expression. It does not affect
        /// the empty-DataField path and does not clear a SortExpression set elsewhere.
        /// </summary>
        public bool DisableSort
        {
		    get
		    {
			    return disableSort_;
		    }
		    set
		    {
                disableSort_ = value;
		    }
	    }
       
        public string MergeColumns
        {
            get
            {
                return mergeColumns_;
            }
            set
            {
                mergeColumns_ = value;
            }
        }

        public string MergeColumnsFormat
        {
            get
            {
                return mergeColFormat_;
            }
            set
            {
                mergeColFormat_ = value;
            }
        }

        public bool ServerEncode
        {
            get
            {
                return serverEncode_;
            }
            set
            {
                serverEncode_ = value;
            }
        }

        public bool UTCColumn
        {
            get { return utcColumn_; }
            set { utcColumn_ = value; }
        }

        /// <summary>
        /// Default behavior for items without headers are to set default style, otherwise,
        /// no other auto display changes
        /// </summary>
	    public override void Initialize() 
	    {
            // Set Styles if none are set
            if(string.IsNullOrEmpty(this.HeaderText))
            {
               // A column without header text always gets the NoBorder classes, overwriting any
               // CssClass already set. A column with header text keeps its classes and gets a
               // default only where the class is empty.
               this.ItemStyle.CssClass = GridUtility.ItemStyleNoBorder;
               this.HeaderStyle.CssClass = GridUtility.HeaderStyleNoBorder;
            }
            else
            {
                if(string.IsNullOrEmpty(this.ItemStyle.CssClass ))
                    this.ItemStyle.CssClass = GridUtility.ItemStyle;

                if( string.IsNullOrEmpty(this.HeaderStyle.CssClass ))
                    this.HeaderStyle.CssClass = GridUtility.HeaderStyle;
            }

            // Set sort field. If Datafield is empty, aka bound column is a context menu, then
            // just sort on the first mergeColumn
            if(string.IsNullOrEmpty(DataField))
            {
                // For example, MergeColumns "name;id" sets SortExpression to "name", and an empty
                // MergeColumns sets it to "".
                string[] col = mergeColumns_.Split(';');
                this.SortExpression = col[0];
            }
            else
            {
                // With DataField set and sorting allowed, the column sorts on its own field.
                // Otherwise the existing SortExpression is left as it is.
                if(!disableSort_)
                    this.SortExpression = DataField;
            }

            base.Initialize();
	    }

        /// <summary>
        /// This method gives default behavior of bound columns that have context menus, rendering a context
        /// menu on the right click
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="columnIndex"></param>
        /// <param name="itemType"></param>
        public override void InitializeCell(TableCell cell, int columnIndex, ListItemType itemType)
        {
            // Only data rows get menu handlers; header, footer, selected and edit rows are left
            // unchanged.
            if (itemType == ListItemType.Item || itemType == ListItemType.AlternatingItem)
            {
                if (String.Compare(MenuName, "DevMenu") == 0)
                {
                    cell.Attributes.Add("onmouseout", "onMenuMouseOut(this, 'gray' );");
                    cell.Attributes.Add("onmouseover", "onMenuMouseIn(this);");
                    // Returning false from oncontextmenu suppresses the browser's own menu, and
                    // the popup opens from onmousedown instead.
                    cell.Attributes.Add("oncontextmenu", "return false;");
                    // The popup id is "DevMenu;" followed by cell.Text as it stands when this
                    // runs, which is before base.InitializeCell.
                    string sDevID = "DevMenu;" + cell.Text;
                    cell.Attributes.Add("onmousedown", "onShowPopupMenu(this, \"DevMenu\",\"" + sDevID + "\");");
                }
                else if (!string.IsNullOrEmpty(MenuName))
                {
                    cell.Attributes.Add("oncontextmenu", "return false;");
                    // For any other non-empty menu the parameter is "<MenuName>;<cell text>", for
                    // example "pkgMenu;42". These menus get no hover handlers.
                    string param = MenuName + ";" + cell.Text;
                    cell.Attributes.Add("onmousedown", "onShowPopupMenu(this, \"" + MenuName + "\",\"" + param + "\");");
                }
            }
            base.InitializeCell(cell, columnIndex, itemType);
        }
    }

    /// <summary>
    /// A WebControl that renders one image link chosen by ImageType. Its static Render methods can
    /// also be called without an instance to write the same links into any HtmlTextWriter.
    /// </summary>
    public class refbutton : WebControl
    {
        private GridUtility.eImageType imageType_ = GridUtility.eImageType.NoImage;
        private string clickevent_;
        private string changeevent_;
        private string href_;
        private string text_;
        private string paramvalues_;
        private string id_;
        private string menuName_;
        private string border_ = "0";
        private string title_;
        public refbutton()
        { }

        public GridUtility.eImageType ImageType
        {
            get { return imageType_; }
            set
            {
                imageType_ = value;
            }
        }
        public string ClickEvent
        {
            get { return clickevent_; }
            set
            {
                clickevent_ = value;
            }
        }
        public string ChangeEvent
        {
            get { return changeevent_; }
            set
            {
                changeevent_ = value;
            }
        }
        /// <summary>
        /// Every renderer except the drop-down passes this through UrlUtility.MakeRequestTop.
        /// RenderMenuDropDown puts it unchanged into the setQSArgs call.
        /// </summary>
        public string HRef
        {
            get { return href_; }
            set
            {
                href_ = value;
            }
        }
        public string Text
        {
            get { return text_; }
            set
            {
                text_ = value;
            }
        }
        /// <summary>
        /// The meaning depends on ImageType. For Copy and Delete it is a suffix appended to the
        /// URL, for NewItem it is "suffix;size", for ExpandColumn it is the row key, and for an
        /// "alertMenu" drop-down it is the click script itself.
        /// </summary>
        public string ParamValues
        {
            get { return paramvalues_; }
            set { paramvalues_ = value; }
        }

        public string ButtonID
        {
            get { return id_; }
            set { id_ = value; }
        }
        public string MenuName
        {
            get { return menuName_; }
            set { menuName_ = value; }
        }
        public string Border
        {
            get { return border_; }
            set { border_ = value; }
        }
        public string Title
        {
            get { return title_;}
            set  { title_ = value;}
        }


        /// <summary>
        /// UPARROW, DOWNARROW, TS, Schedule, Reset and NoImage render no link. In every case
        /// base.RenderContents then writes any child controls inside the control's outer tag.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
                switch (imageType_)
                {
                    case GridUtility.eImageType.Edit:
                        RenderEdit(writer, href_, imageType_);
                        break;
                    case GridUtility.eImageType.Delete:
                        // An empty target means RenderDelete adds no target attribute.
                        RenderDelete(writer, paramvalues_, href_, imageType_, string.Empty);
                        break;
                    case GridUtility.eImageType.Copy:
                        RenderCopy(writer, paramvalues_, href_, imageType_);
                        break;
                    case GridUtility.eImageType.Info:
                        RenderInfo(writer, href_, imageType_);
                       break;
                    case GridUtility.eImageType.NewItem:
                        RenderNewItem(writer, paramvalues_);
                        break;
                    case GridUtility.eImageType.MenuDropDown:
                        RenderMenuDropDown(writer, paramvalues_);
                        break;
                    case GridUtility.eImageType.ExpandColumn:
                        RenderExpandColumn(writer, paramvalues_, href_, title_, imageType_);
                        break;
                    default:
                        break;
                }

            base.RenderContents(writer);
        }

        /// <summary>
        /// The link toggles a sub-row through ToggleSubPage and returns false, so the anchor never
        /// navigates. For example, sParam "7" passes 'Row7' and 'hCell7' and gives the image id
        /// "imgRow7". The anchor gets no href; the hand cursor style makes it look clickable.
        /// </summary>
        public static void RenderExpandColumn(HtmlTextWriter writer, string sParam, string href, string title, GridUtility.eImageType imagetype)
        {
            string requestTop = UrlUtility.MakeRequestTop(href);
            string sJavaScript = "ToggleSubPage('Row" + sParam + "', " +
                                                    "'hCell" + sParam + "', " +
                                                     "'" + requestTop + "' );return false;";
            
            // Wrap all this stuff up in a link 
            writer.AddAttribute(HtmlTextWriterAttribute.Title, title);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "expand"); 
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "cursor: hand;"); 
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, sJavaScript );
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            writer.AddAttribute(HtmlTextWriterAttribute.Border,"0"); 
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "imgRow" + sParam);
            writer.AddAttribute(HtmlTextWriterAttribute.Src, GridUtility.GetImageSource(imagetype));
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag(); // Img
            writer.RenderEndTag(); // A     
        }


            
        private void RenderMenuDropDown(HtmlTextWriter writer, string sParam)
        {
            writer.AddAttribute("oncontextmenu", "return false;");
            string existing = string.Empty;
            // For "alertMenu" the click handler is sParam itself, since appending to an empty
            // string leaves sParam unchanged.
            if (menuName_ == "alertMenu")
            {
                existing += sParam;
            }
            else
            {
                // For example, href "page.aspx?x=1" with MenuName "pkgMenu" gives
                // setQSArgs("page.aspx?x=1","pkgMenu");.
                existing = "setQSArgs(\"" + href_ + "\",\"" + MenuName + "\");";
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, existing);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, sParam);
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            // The image comes from the instance's imageType_, which is MenuDropDown when
            // RenderContents calls this method.
            writer.AddAttribute(HtmlTextWriterAttribute.Src, GridUtility.GetImageSource(imageType_));
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }
        /// <summary>
        /// The onclick passes the URL to top.dbar_show inside double quotes and returns false, so
        /// the "#" href is not followed. The title comes from the Info tooltip resource.
        /// </summary>
        public static void RenderInfo(HtmlTextWriter writer, string href, GridUtility.eImageType imagetype)
        {
            string requestTop = UrlUtility.MakeRequestTop(href);
            string sJavaScript = string.Format("top.dbar_show(\"{0}\");return false;", requestTop);

            writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.refbutton_Info_Tooltip.ToString()); 
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, sJavaScript );
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            writer.AddAttribute(HtmlTextWriterAttribute.Border,"0"); 
            writer.AddAttribute(HtmlTextWriterAttribute.Src, GridUtility.GetImageSource(imagetype));
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag(); // Img
            writer.RenderEndTag(); // A     
        }

        /// <summary>
        /// This is a plain navigation link to the URL from MakeRequestTop, with no script. The
        /// overload below adds an optional target.
        /// </summary>
        public static void RenderEdit(HtmlTextWriter writer, string href, GridUtility.eImageType imagetype)
        {
            string requestTop = UrlUtility.MakeRequestTop(href);

            writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.refbutton_Edit_Tooltip.ToString()); 
            writer.AddAttribute(HtmlTextWriterAttribute.Href, requestTop);
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            writer.AddAttribute(HtmlTextWriterAttribute.Border,"0"); 
            writer.AddAttribute(HtmlTextWriterAttribute.Src, GridUtility.GetImageSource(imagetype));
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag(); // Img
            writer.RenderEndTag(); // A     

        }

        public static void RenderEdit(HtmlTextWriter writer, string href, GridUtility.eImageType imagetype, string target)
        {
            string requestTop = UrlUtility.MakeRequestTop(href);

            // A target attribute is written only for a non-empty target, and AddAttribute must run
            // before RenderBeginTag to land on the anchor.
            if (string.Compare(target, string.Empty) != 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Target, target);

            writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.refbutton_Edit_Tooltip.ToString()); 
            writer.AddAttribute(HtmlTextWriterAttribute.Href, requestTop);
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            writer.AddAttribute(HtmlTextWriterAttribute.Border,"0"); 
            writer.AddAttribute(HtmlTextWriterAttribute.Src, GridUtility.GetImageSource(imagetype));
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag(); // Img
            writer.RenderEndTag(); // A     

        }

        /// <summary>
        /// sParam is appended directly to the URL, so it must carry its own separator. For example,
        /// with U from MakeRequestTop and sParam "&amp;id=5", the href becomes U followed by
        /// "&amp;id=5".
        /// </summary>
        public static void RenderCopy(HtmlTextWriter writer, string sParam, string href, GridUtility.eImageType imagetype)
        {
            string requestTop = UrlUtility.MakeRequestTop(href);
            if (String.Compare(sParam, String.Empty) != 0)
                requestTop += sParam;

            writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.refbutton_Copy_Tooltip.ToString()); 
            writer.AddAttribute(HtmlTextWriterAttribute.Href, requestTop);
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            writer.AddAttribute(HtmlTextWriterAttribute.Border,"0"); 
            writer.AddAttribute(HtmlTextWriterAttribute.Src, GridUtility.GetImageSource(imagetype));
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag(); // Img
            writer.RenderEndTag(); // A     
        }

        private void RenderNewItem(HtmlTextWriter writer, string sParam)
        {
            string sScreenSize =  String.Empty;
            string requestTop = UrlUtility.MakeRequestTop(href_);

            if (String.Compare(sParam, String.Empty) != 0)
            {
                // The first token is appended to the URL. A second token that converts to a
                // positive integer is written as the link text in place of the image. For example,
                // "&t=1;3" shows the text "3", while ";0" keeps the image.
                string[] sTokens = sParam.Split(';');
                requestTop += sTokens[0];

                // The && stops Convert.ToInt32 from running when there is no second token. A
                // second token that is not numeric throws FormatException.
                if (sTokens.Length > 1 && Convert.ToInt32(sTokens[1]) > 0)
                    sScreenSize = sTokens[1];
            }


            string sJavaScript = string.Format("top.dbar_showforce(\"{0}{1}\");return false;", requestTop, sParam);
            // The title is the enum name of imageType_, such as "NewItem", not a resource string.
            writer.AddAttribute(HtmlTextWriterAttribute.Title, imageType_.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, sJavaScript );
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            if( String.Compare(sScreenSize, String.Empty) == 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Border,"0"); 
                writer.AddAttribute(HtmlTextWriterAttribute.Src, GridUtility.GetImageSource(imageType_));
                writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag(); // Img
            }
            else
                writer.Write(sScreenSize);
            
            writer.RenderEndTag(); // A     
        }

        /// <summary>
        /// Builds the href like RenderCopy, with sParam appended directly, and adds a target
        /// attribute only when target is non-empty. The title comes from the Delete tooltip
        /// resource.
        /// </summary>
        public static void RenderDelete(HtmlTextWriter writer, string sParam, string href, GridUtility.eImageType imagetype, string target)
        {
            string requestTop = UrlUtility.MakeRequestTop(href);
            if (String.Compare(sParam, String.Empty) != 0)
                requestTop += sParam;

            if (String.Compare(target, String.Empty) != 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Target, target);

            writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.refbutton_Delete_Tooltip.ToString()); 
            writer.AddAttribute(HtmlTextWriterAttribute.Href, requestTop);
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, GridUtility.GetImageSource(imagetype));
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag(); // Img
            writer.RenderEndTag(); // A     
        }

        /// <summary>
        /// Adds no behaviour beyond the base data binding.
        /// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
        }
    }

}
