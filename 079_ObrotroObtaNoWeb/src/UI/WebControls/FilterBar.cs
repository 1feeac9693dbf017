using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Obrotro.ObtaNo.Web.Properties;
using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.BusinessLogic;
namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    /// <summary>
    /// <para>
    /// Provides a standard filtering facility throughout the ObtaNo Web Interface.
    /// This control should wrap the filter UI elements within a report form.  The use
    /// of this control ensures that all filter elements specific to a report are
    /// submitted together -- adding only the actual report Query String parameter when
    /// the report form is submitted.
    /// </para>
    /// <para>
    /// FilterBar also provides a link to Print a report.  This link performs the
    /// necessary steps to print a report properly within Internet Explorer.
    /// </para>
    /// </summary>
    [ParseChildren( ChildrenAsProperties = false )]
    public class FilterBar : WebControl, INamingContainer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FilterBar()
            : base()
        {}
        #region Fields (private)

        #region Constants (CSS Class names)

        private const string FilterBarCssClass = "filterbar";
        private const string FilterBarControlCellCssClass = "filterbarcontrolcell";
        private const string FilterBarGoCellCssClass = "filterbargocell";
        private const string FilterBarLinkCellCssClass = "filterbarlinkcell";

        #endregion

        #region Constants (QS parameter names)

        /// <summary>
        /// These values are query string keys shared by reports and filter inputs. URLs already
        /// bookmarked or saved carry them, so renaming one breaks those links.
        /// </summary>
        public static readonly string k_QS_DEPTID = "fbDept";
        public static readonly string k_QS_ALERTTYPEID = "fbAlertType";
        public static readonly string k_QS_ALERTCONFIGID = "fbAlertConfig";
        public static readonly string k_QS_COMPID = "fbComp";
        public static readonly string k_QS_TIME = "fbTime";
        public static readonly string k_QS_SITETYPE = "fbSiteType";

        /// <summary>
        /// Used by reports supporting exports -- indicates a given report should
        /// export (as opposed to display) its contents
        /// </summary>
        public static readonly string k_QS_EXPORT = "fbExport";

        /// <summary>
        /// Used to explicitly specify the column delimiter (one char string) for text exports
        /// </summary>
        public static readonly string k_QS_EXPFORMAT = "fbExpFormat";

        /// <summary>
        /// Used to specify that column names as well as column data should be included
        /// in the report export.
        /// </summary>
        public static readonly string k_QS_EXPCOLNAMES = "fbExpColNames";

        public static readonly string k_QS_GROUPID = "fbGroup";

        public static readonly string k_QS_ALERTTOGGLE = "fbAlertToggle";

        /// <summary>
        /// Site Summary specific view selection parameter
        /// </summary>
        public static readonly string k_QS_TOGGLE = "fbToggle";

        /// <summary>
        /// Refresh specific filtering parameter
        /// </summary>
        public static readonly string k_QS_GFILTER = "fbGFilter";

        /// <summary>
        /// Refresh specific selection parameter
        /// </summary>
        public static readonly string k_QS_GFILTINDEX = "fbGFiltIndex";

        /// <summary>
        /// Determines whether to use recursion in traversing OU/Dept hierarchy.
        /// </summary>
        public static readonly string k_QS_NORECURSE = "fbNoRecurse";

        //Indicates to each other's side that it is rendering as the result of a postback
        //or a query string (navigation controls render as QS).
        public static readonly string k_QS_POSTBACK = "fbPostBack";

        public static readonly string k_QS_DASHBOARDCONFIGID = "fbDashboardConfig";

        #endregion

        #region Application relative addressing

        //Cache the application path -- to avoid lots of HttpContext.Current access
        private static string _appPath = string.Empty;

        #endregion

        #region Member variables -- not injected properties


        /// <summary>
        /// The GET form sends only its own fields, so these query string values are copied into
        /// hidden inputs to survive a filter submission.
        /// </summary>
        private string[] _builtinKeepAlives = 
            { "detached", "tab", "browseqs" };
        #endregion

        #region Member variables -- injected properties

        private string _imagesBasePath;
        private string _keepAlives;
        private bool _showSubs;
        private bool _showMyReports;
        private bool _showReportProps;
        private bool _showPrint = true;
        #endregion

        #endregion

        #region Properties

        public string KeepAlives
        {
            get { return _keepAlives; }
            set { _keepAlives = value; }
        }

        public bool ShowSubs
        {
            get { return _showSubs; }
            set { _showSubs = value; }
        }

        public bool ShowMyReports
        {
            get { return _showMyReports; }
            set { _showMyReports = value; }
        }

        public bool ShowReportProps
        {
            get { return _showReportProps; }
            set { _showReportProps = value; }
        }

        public bool ShowPrint
        {
            get { return _showPrint; }
            set { _showPrint = value; }
        }

        public string ImagesBasePath
        {
            get 
            {
                // _appPath is static and shared by every instance and request; it is looked up
                // again only while it is still empty, e.g. when no HttpContext existed on earlier
                // calls.
                if (_appPath.Length == 0)
                {
                    HttpContext ctx = HttpContext.Current;
                    if (ctx != null)
                    {
                        _appPath = ctx.Request.ApplicationPath;
                    }
                }

                // Null means use the default, e.g. an application path of /gx gives
                // /gx/_common/images/. Setting null restores the default.
                if (_imagesBasePath == null)
                {
                    return _appPath.TrimEnd('/') + "/_common/images/";
                }
                else
                {
                    return _imagesBasePath; 
                }
            }
            set { _imagesBasePath = value; }
        }

        /// <summary>
        /// Checks if page is being rendered as a PostBack or from a Link
        /// </summary>
        /// <remarks>
        /// Required when navigating between frames with differing filter sets.
        /// If navigation occurs by PostBack, the old filter set must be ignored and 
        /// the default filter settings must be used immediately instead of on subsquent 
        /// refreshes. Since NavLink's are a form of QueryString query themselves
        /// this property will return true only during a PostBack
        /// </remarks>
        public bool IsPostBack
        {
            // True whenever the key is present with any value; the filter form always submits
            // fbPostBack=1, and a typed URL with the key counts too.
            get { return null != Context.Request.QueryString[k_QS_POSTBACK]; }
        }
        #endregion

        #region Methods (only private support code for render methods at this time)
        /// <summary>
        /// Adds the company offset, in minutes, to UTC: an offset of -300 turns 15:00 UTC into
        /// 10:00. The identity must be a CoreIdentity or the cast throws.
        /// </summary>
        private DateTime GetCompanyNow()
        {
            Company comp = ((CoreIdentity)Context.User.Identity).Session.Company;
            return DateTime.UtcNow.AddMinutes(Convert.ToDouble(comp.TzOffset, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Static and reads HttpContext.Current, so it only works during a request. A company ID of
        /// 0 counts as no selection and the session's company is used, so company 0 can never be
        /// chosen this way.
        /// </summary>
        public static int GetSelectedCompID()
        {
            int _selCompId = Convert.ToInt32(UrlUtility.GetQSValue(k_QS_COMPID, 0));

            if (_selCompId == 0)
            {
                //no company has been explicitly selected, so grab the default
                _selCompId = (int)(((CoreIdentity)HttpContext.Current.User.Identity).Session[CookieKeys.CompID]);
            }

            return _selCompId;
        }

        /// <summary>
        /// Output is a table whose first row holds the links; when child controls exist a GET form
        /// follows with a row of filter inputs and the Go button, then hidden inputs.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, FilterBarCssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            RenderLinks(writer);

            if(HasControls())
            {
                // The form tag is written directly, so it is not on the writer's tag stack;
                // RenderEndTag calls in between never close it and WriteEndTag must.
                writer.WriteBeginTag("form");

                writer.WriteAttribute("id", "fb_Form");
                // GET makes every filter input a query string parameter, so the filtered report
                // can be reached by URL.
                writer.WriteAttribute("method", "get");
                // The action carries no query string, so the request holds only the form's fields:
                // filter inputs, fbPostBack and the keep-alives.
                writer.WriteAttribute("action", HttpContext.Current.Request.ServerVariables["SCRIPT_NAME"]);
                writer.Write('>'); //Close <form ...> tag

                writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                writer.AddAttribute(HtmlTextWriterAttribute.Class, FilterBarControlCellCssClass);
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                RenderChildControls(writer);

                writer.RenderEndTag(); //Td.controls

                writer.AddAttribute(HtmlTextWriterAttribute.Class, FilterBarGoCellCssClass);
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                RenderGoButton(writer);

                writer.RenderEndTag(); //Td.Go

                writer.RenderEndTag();

                // This name must equal k_QS_POSTBACK, the key IsPostBack tests for.
                writer.AddAttribute(HtmlTextWriterAttribute.Name, "fbPostBack");
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
                writer.AddAttribute(HtmlTextWriterAttribute.Value, "1");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                // Written inside the form so the carried values are submitted with the filters.
                RenderKeepAlives(writer);

                writer.WriteEndTag("form");
            }

            writer.RenderEndTag(); // table
        }

        /// <summary>
        /// Lays out IFBControl children in div rows; any other child is not rendered at all. A
        /// child with OwnRow gets a div to itself and ends the current row, so children A, B
        /// (OwnRow), C, D render as [A] [B] [C D].
        /// </summary>
        private void RenderChildControls(HtmlTextWriter writer)
        {
            int colIdx = 0;

            foreach (Control ch in Controls)
            {
                IFBControl f = ch as IFBControl;

                //We only imlement rendering for active controls -- IFBControls with modules attached.
                if (f != null)
                {
                    if (colIdx == 0)
                    {
                        //New row starting --

                        //uses row-ordinal indices
                        writer.AddStyleAttribute("padding-bottom", "4px");
                        // The pending style above attaches to the next tag the writer begins, so
                        // it must come right before this call and not before a child renders.
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        ch.RenderControl(writer); //First column

                        if (f.OwnRow)
                        {
                            //End row
                            writer.RenderEndTag(); //$

                            //No need to bump colIdx -- it's still zero.
                        }
                        else
                        {
                            // Nonzero colIdx means a row div is open and later children join it.
                            ++colIdx;
                        }
                    }
                    else if (f.OwnRow)
                    {
                        //Row ending --

                        //end previous row
                        writer.RenderEndTag(); //$

                        //uses row-ordinal indices
                        writer.AddStyleAttribute("padding-bottom", "4px");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        ch.RenderControl(writer);
                        writer.RenderEndTag();

                        //start next row

                        //Always 'render begin' at start of row processing -- no need to clean
                        //this up at the end.

                        //reset first column indicator
                        colIdx = 0;
                    }
                    else
                    {
                        ch.RenderControl(writer);
                        ++colIdx;
                    }
                }
            }

            //Close out any last line. Extraneous html is smoothed out by the browser.
            if (colIdx > 0)
            {
                // Closes the row div still open after the last child that did not own its row.
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Built-ins go first; a name also listed in KeepAlives is written twice, with the same
        /// value.
        /// </summary>
        private void RenderKeepAlives(HtmlTextWriter writer)
        {
            //Render built-ins first (in case they are specifed in user-provided argument)
            RenderKeepAlives(writer, _builtinKeepAlives);

            if (!String.IsNullOrEmpty(_keepAlives))
            {
                // KeepAlives is a semicolon-separated list of query string names, e.g.
                // report;fbToggle.
                RenderKeepAlives(writer, KeepAlives.Split(';'));
            }
        }

        /// <summary>
        /// Only names present in the current query string produce an input; missing ones are
        /// skipped.
        /// </summary>
        private void RenderKeepAlives(HtmlTextWriter writer, string[] keepAlives)
        {
            foreach (string qs in keepAlives)
            {
                string v = HttpContext.Current.Request.QueryString[qs];

                if (v != null)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Name, qs);
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, v);
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                    writer.RenderEndTag();
                }
            }
        }

        protected void RenderGoButton(HtmlTextWriter writer)
        {
            // Render go button
            writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, "g");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "form");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "fb_btnGo");
            // The script finds the form by the id fb_Form written in Render; renaming either
            // breaks the Go button.
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "fb_Form.submit();");
            writer.RenderBeginTag(HtmlTextWriterTag.Button);
            // The label is padded with three non-breaking spaces on each side.
            writer.Write("&nbsp;&nbsp;&nbsp;" + Web_UI_WebControls.FilterBar_GoButton + "&nbsp;&nbsp;&nbsp;");
            writer.RenderEndTag();
        }

        /// <summary>
        /// Writes the links row. Every RenderEndTag closes the most recent RenderBeginTag tag, so
        /// the two calls at the end close the link cell and then its row, leaving the table for
        /// Render to close.
        /// </summary>
        protected void RenderLinks(HtmlTextWriter writer)
        {
            // Render table row
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // Spans both cells of the filter row below, the controls cell and the Go cell.
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, FilterBarLinkCellCssClass);
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            // Render favorites link
            writer.AddAttribute("onclick", "top.addToFavorites();window.event.returnValue=false;");
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.FilterBar_AddPageFavorites);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(Web_UI_WebControls.FilterBar_AddToFavorites);
            writer.RenderEndTag();

            String reportInQueryString;
            String back;
            //My reports link.
            if (ShowMyReports)
            {
                reportInQueryString = UrlUtility.StripQS("tab", "browseqs").Replace("'", "%27");
                // The return URL is encoded as a whole so its own & and = stay inside the backRef
                // value instead of becoming parameters of the target page.
                back = "&backRef=" + HttpUtility.UrlEncode(Context.Request.ServerVariables["URL"] + HttpContext.Current.Request.Url.Query);
                writer.AddAttribute("onclick", "location.href='addeditmyreport.aspx?" + reportInQueryString + back + "';");
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.FilterBar_AddReportMyReports);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(Web_UI_WebControls.FilterBar_AddToMyReports);
                writer.RenderEndTag();
            }

            // Render refresh link
            writer.AddAttribute("accesskey", "r");
            // replace() reloads without adding a history entry, so Back still leads to the
            // previous page.
            writer.AddAttribute("onclick", "window.location.replace(window.location.href);window.event.returnValue = false");
            // Alt+R moves focus to this link; clicking on focus while Alt is held makes the access
            // key refresh at once.
            writer.AddAttribute("onfocus", "if (window.event.altKey) click();");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "idRefresh");
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.FilterBar_RefreshPage);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(Web_UI_WebControls.FilterBar_Refresh);
            writer.RenderEndTag();

            // Render print link
            if (ShowPrint)
            {
                writer.AddAttribute("onclick", "window.print();window.event.returnValue=false;");
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.FilterBar_PrintPage);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(Web_UI_WebControls.FilterBar_Print);
                writer.RenderEndTag();
            }

            // Context.User must be a CorePrincipal on every render, whether or not the subscribe
            // link is shown, since this cast runs first.
            CorePrincipal prin = (CorePrincipal)Context.User;

            string reportInQueryString2;
            string reportFilterCommand;
            // Render subscribe link
            if (ShowSubs && prin.HasRolePerms(RolePermissions.ManagePublicSubscriptions))
            {
                // Reached only when the page asks for the link and the user may manage public
                // subscriptions.
                reportInQueryString2 = UrlUtility.StripQS("tab", "browseqs").Replace("'", "%27");
                reportFilterCommand = "&backRef=" + HttpUtility.UrlEncode(Context.Request.ServerVariables["URL"] + HttpContext.Current.Request.Url.Query);
                writer.AddAttribute("onclick", "location.href='sub.aspx?" + reportInQueryString2 + reportFilterCommand + "';");
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.FilterBar_SubscribeReport);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(Web_UI_WebControls.FilterBar_Subscribe);
                writer.RenderEndTag();
            }

            // Render properties link
            if (ShowReportProps)
            {
                // startPage holds the current URL with its full query string and report repeats
                // the report parameter; each is URL-encoded so it stays one value inside the
                // script string.
                writer.AddAttribute("onclick", "top.dbar_show(\"subreport.aspx?startPage=" +
                                                HttpUtility.UrlEncode(Context.Request.ServerVariables["URL"] + "?" + this.Context.Request.QueryString) +
                                                "&report=" + HttpUtility.UrlEncode(this.Context.Request.QueryString["report"]) + "\");return false;");
                // write link
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                // add tooltip
                writer.AddAttribute(HtmlTextWriterAttribute.Title, Web_UI_WebControls.FilterBar_DisplayPropertiesReport);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                // write value
                writer.Write(Web_UI_WebControls.FilterBar_Properties);
                writer.RenderEndTag();
            }

            // Render end table row
            writer.RenderEndTag();

            // Render end table
            writer.RenderEndTag();
        }

        #endregion
    }
}
