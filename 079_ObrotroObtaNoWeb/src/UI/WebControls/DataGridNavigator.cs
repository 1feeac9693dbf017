/*
 * Renders a paging bar for a RefDataGrid that sits under the same parent and is found by
 * DataGridName. The render pass writes a page-size drop-down, a read-only start-row box, an
 * end-of-range summary, first, previous, next and last links and, when ShowPageButtons is set, a
 * window of numbered page links. The first, previous, next and last links call the client function
 * onNavDisplayChange with a URL whose query string carries the target page and row range that
 * BuildRedirectUrl works out from the grid's paging state. The numbered links post back with a
 * PAGE_ argument. OnLoad fills the button texts and image URLs, and each render then replaces the
 * image URLs with the enabled or disabled image for the grid's current page.
 */
namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.ComponentModel;

	/// <summary>
	/// Summary description for DataGridNavigator.
	/// </summary>
	[DefaultProperty("DataGridName"), 
        DefaultEvent("Command")]
    public class DataGridNavigator : System.Web.UI.WebControls.WebControl
	{
        /// <summary>
        /// Image paths relative to the application root, which ImagePath prefixes with the
        /// application path; this set is used when the matching link can be followed.
        /// </summary>
        private const string ENABLED_BEGIN = "/_common/images/pgbegin.gif";
        private const string ENABLED_END = "/_common/images/pgend.gif";
        private const string ENABLED_LEFT = "/_common/images/pgleft.gif";
        private const string ENABLED_RIGHT = "/_common/images/pgright.gif";

        /// <summary>
        /// Images for a link that cannot be followed; OnLoad also uses them as the starting image
        /// URLs.
        /// </summary>
        private const string DISABLED_BEGIN = "/_common/images/dpgbegin.gif";
        private const string DISABLED_END = "/_common/images/dpgend.gif";
        private const string DISABLED_LEFT = "/_common/images/dpgleft.gif";
        private const string DISABLED_RIGHT = "/_common/images/dpgright.gif";

        /// <summary>
        /// Cached application path without a trailing slash, filled on the first ImagePath call
        /// that finds an HttpContext; for a root application it stays empty, so the lookup runs
        /// again on each call.
        /// </summary>
        string _appPath = String.Empty;

        /// <summary>
        /// Width of the numbered page window, not the grid's page count; the PageCount setter keeps
        /// it within 3 to 21.
        /// </summary>
        int _pageCount = 7;
        string _buttonCSS = String.Empty;

        string _firstButtonUrl = String.Empty;
        string _firstButtonText = String.Empty;

        string _prevButtonUrl = String.Empty;
        string _prevButtonText = String.Empty;

        string _nextButtonUrl = String.Empty;
        string _nextButtonText = String.Empty;

        string _lastButtonUrl = String.Empty;
        string _lastButtonText = String.Empty;

        /// <summary>
        /// Off by default, so the numbered page links are written only when a page turns this on.
        /// </summary>
        bool _showpageButtons = false;
        string _datagridName = String.Empty;

        string _target = String.Empty;

        /// <summary>
        /// Picks which link createButton renders; page has no case there and makes createButton
        /// return without output.
        /// </summary>
        protected enum ButtonType {first, prev, next, last, page};

        /// <summary>
        /// Gets or sets the number of pages
        /// </summary>
        public int PageCount {
            get {return _pageCount;}
            // Rejects values outside 3 to 21 inclusive, so 3 and 21 are accepted, and the field
            // keeps its old value when the exception is thrown.
            set
            {
                if(value < 3 || value > 21){
                    throw new ArgumentException("Wrong value. Plese enter number between 3 and 21.", "value");
                }
                else{
                    _pageCount = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets The CSS class for first, previous, next, last buttons.
        /// </summary>
        public string ButtonsCssClass {
            get { return _buttonCSS; }
            // Like the other string setters here except Target, the value is trimmed, so assigning
            // null throws NullReferenceException.
            set { _buttonCSS = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the path to image of first page button.
        /// </summary>
        public string FirstButtonImageUrl {
            get { return _firstButtonUrl; }
            set { _firstButtonUrl = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the text of first page button.
        /// </summary>
        public string FirstButtonText {
            get { return _firstButtonText; }
            set { _firstButtonText = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the path to image of previous page button.
        /// </summary>
        public string PrevButtonImageUrl {
            get { return _prevButtonUrl; }
            set { _prevButtonUrl = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the text of previous page button.
        /// </summary>
        public string PrevButtonText {
            get { return _prevButtonText; }
            set { _prevButtonText = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the path to image of next page button.
        /// </summary>
        public string NextButtonImageUrl {
            get { return _nextButtonUrl; }
            set { _nextButtonUrl = value.Trim();}
        }

        /// <summary>
        /// Gets or sets the text of next page button.
        /// </summary>
        public string NextButtonText {
            get { return _nextButtonText; }
            set { _nextButtonText = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the path to image of last page button.
        /// </summary>
        public string LastButtonImageUrl {
            get { return _lastButtonUrl; }
            set { _lastButtonUrl = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the text of last page button.
        /// </summary>
        public string LastButtonText {
            get { return _lastButtonText;}
            set { _lastButtonText = value.Trim(); }
        }

        /// <summary>
        /// Gets or sets the value which indicates
        /// whether the control must draw corresponding controll or not.
        /// </summary>
        public bool ShowPageButtons {
            get { return _showpageButtons; }
            set { _showpageButtons = value; }
        }

        /// <summary>
        /// Gets or sets the name of the <b>RefDataGrid</b> control.
        /// </summary>
        public string DataGridName {
            get {return _datagridName; }
            // Trimmed before it is used as the ID passed to FindControl on the parent.
            set {_datagridName = value.Trim(); }
        }

        /// <summary>
        /// Gets the object referenced by
        /// <see cref="DataGridName" />. 
        /// If there isn't any, private field gets initialized.
        /// </summary>
        private RefDataGrid _dgData;
        /// <summary>
        /// Throws when DataGridName is empty; otherwise finds the grid through the parent's
        /// FindControl on first use and keeps it. A name that finds nothing leaves the field null,
        /// so the search repeats on each access, and a control of another type fails the cast with
        /// InvalidCastException.
        /// </summary>
        private RefDataGrid dgData{
            get{
                if(DataGridName.Length == 0){
                    throw new HttpException(string.Format("{0}.DataGridName : property can't be null.", this.ID));
                }
                else{
                    if(_dgData == null){
                        _dgData = (RefDataGrid)this.Parent.FindControl(DataGridName);
                    }
                }
                return _dgData;
            }
        }

        /// <summary>
        /// Gets or sets the name of target attribute
        /// which is added to link.
        /// </summary>
        public string Target {
            get { return _target; }
            // Not trimmed, unlike the other string setters; it is JavaScript-encoded and passed as
            // the target argument to onRowDisplayChange and onNavDisplayChange.
            set { _target = value;}
        }

        /// <summary>
        /// Key for the Command handlers in the control's Events list; being static and readonly,
        /// one key serves all instances.
        /// </summary>
        private static readonly object EventCommand = new object();

        /// <summary>
        /// Handles the event.
        /// </summary>
        [Description("OnCommand event"),
             Category("Action")]
        public event CommandEventHandler Command{
            // Handlers are kept in the Events list under EventCommand rather than in a delegate
            // field.
            add { Events.AddHandler(EventCommand,value); } 
            remove { Events.RemoveHandler(EventCommand,value); }
        }

        /// <summary>
        /// Handeles OnLoad events and sets values to private fields.
        /// </summary>
        /// <param name="e">event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Assigns the resource texts to the fields directly, so any texts set before OnLoad,
            // for example in markup, are replaced.
            _firstButtonText = Obrotro.ObtaNo.Web.Properties.Web_UI_WebControls.DataGridNavBar_First;
            _prevButtonText = Obrotro.ObtaNo.Web.Properties.Web_UI_WebControls.DataGridNavBar_Previous;
            _nextButtonText = Obrotro.ObtaNo.Web.Properties.Web_UI_WebControls.DataGridNavBar_Next;
            _lastButtonText = Obrotro.ObtaNo.Web.Properties.Web_UI_WebControls.DataGridNavBar_Last;

            // The disabled images are only starting values; createButton swaps each one for the
            // enabled or disabled image at render time.
            FirstButtonImageUrl =  UrlUtility.MakeFullRequestTop(ImagePath(DISABLED_BEGIN));
            LastButtonImageUrl =  UrlUtility.MakeFullRequestTop(ImagePath(DISABLED_END ));
            PrevButtonImageUrl =  UrlUtility.MakeFullRequestTop(ImagePath(DISABLED_LEFT ));
            NextButtonImageUrl =  UrlUtility.MakeFullRequestTop(ImagePath(DISABLED_RIGHT));   
             
            base.OnLoad(e);
        }

        /// <summary>
        /// Constructs path for image url taken from resource.
        /// </summary>
        /// <param name="baseImage">base of image url.</param>
        /// <returns>Constructed URL.</returns>
        private string ImagePath(string baseImage)
        {
            // With an application path of /shop/ the cache becomes /shop, and DISABLED_BEGIN
            // yields /shop/_common/images/dpgbegin.gif; without an HttpContext the constant is
            // returned alone.
            if(_appPath.Length == 0){
                // try to get it from HttpContext.Current..
                HttpContext ctx = HttpContext.Current;
                if (ctx !=null)
                    _appPath = ctx.Request.ApplicationPath.TrimEnd('/');
            }
            return _appPath + baseImage;
        }

        /// <summary>
        /// Responsible for creating redirect URL.
        /// </summary>
        /// <param name="eventArgument">type of event.</param>
        /// <returns>Formatted URL.</returns>
        private string BuildRedirectUrl(string eventArgument)
        {
            // Defaults used when eventArgument matches no case: page 0, zero rows, start 1, end 0.
            // createButton only passes FIRST, PREV, NEXT or LAST.
            int newPage = 0;             
            int rowDisplay = 0;
            int startCount = 1;      
            int endCount = 0;  

            switch(eventArgument){
                case "FIRST":
                    newPage = 0;
                    // The end row is the page size and, unlike NEXT and LAST, is not clamped to
                    // TotalRows.
                    rowDisplay = dgData.PageSize;
                    startCount = 1;
                    endCount = rowDisplay;
                    break;
                case "PREV":
                    // Index 2 with page size 25 gives page 1 and rows 26 to 50; index 0 or 1 takes
                    // the first-page branch with rows 1 to 25.
                    newPage = Math.Max(dgData.CurrentPageIndex - 1, 0);
                    rowDisplay = dgData.PageSize;
                    if(newPage == 0){
                        startCount = 1;
                        endCount = rowDisplay;
                        break;
                    }
                    startCount = newPage * rowDisplay + 1;
                    endCount = startCount + rowDisplay - 1;
                    break;
                case "NEXT":
                    // Clamped to the last page index: with 110 rows, page size 25, 5 pages and
                    // index 2 this gives page 3 and rows 76 to 100.
                    newPage = Math.Min(dgData.CurrentPageIndex + 1, dgData.PageCount - 1 ); 
                    rowDisplay = dgData.PageSize;
                    startCount = newPage * rowDisplay + 1; 
                    endCount = Math.Min(dgData.TotalRows, startCount + rowDisplay - 1);
                    break;
                case "LAST":
                    // The same grid gives page 4, start 101 and end min(110, 125) = 110. With
                    // PageCount 0 the page would be -1, but createButton disables this link for
                    // any index of -1 or more in that case, so it does not call here then.
                    newPage = dgData.PageCount - 1;
                    rowDisplay = dgData.PageSize;
                    startCount = newPage * rowDisplay + 1; 
                    endCount = Math.Min(dgData.TotalRows, startCount + rowDisplay - 1);  
                    break;
            }

            // Each parameter name is prefixed by the grid ID, so the names differ for each grid;
            // for a grid with ID gd the first pair reads gdNavOption=NEXT.
            string args = dgData.ID + "NavOption=" + HttpUtility.UrlEncode(eventArgument) + 
                    "&" + dgData.ID + "CurNavPage=" + HttpUtility.UrlEncode( newPage.ToString()) +
                    "&" + dgData.ID + "RowDisplay=" + HttpUtility.UrlEncode( rowDisplay.ToString()) +
                    "&" + dgData.ID + "StartCount=" + HttpUtility.UrlEncode( startCount.ToString()) +
                    "&" + dgData.ID + "EndCount=" + HttpUtility.UrlEncode( endCount.ToString());

            // Builds the link to the current script from these arguments; the third argument is
            // the grid's RDChanged parameter name, the same name RenderSelectionMenu passes to
            // StripQS.
            return UrlUtility.BuildHref(UrlUtility.RequestScript(), args, dgData.ID + "RDChanged"); 
        }

        /// <summary>
        /// Overrides the Render method in order to verify
        /// whether this object belongs to <b>ASP.NET server</b> 
        /// form. Otherwise - YSOD.
        /// </summary>
        /// <param name="writer">ouput writer.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            if (Page != null)
            {
                // Throws unless the control sits inside a server form, which the numbered postback
                // links rely on; without a Page the check is skipped.
                Page.VerifyRenderingInServerForm(this);
            }
            base.Render(writer);
        }

        /// <summary>
        /// Renders the contents buttons, lables and drop down.
        /// </summary>
        /// <param name="writer">ouput writer.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Output order is the Show text, the page-size list, the Items text, the start-row
            // box, the end-of-range text, then the links.
            writer.Write(Obrotro.ObtaNo.Web.Properties.Web_UI_WebControls.DataGridNavBar_Show);
            writer.Write("&nbsp;");
            RenderSelectionMenu(writer);
            writer.Write("&nbsp;");
            writer.Write(Obrotro.ObtaNo.Web.Properties.Web_UI_WebControls.DataGridNavBar_Items);
            writer.Write("&nbsp;");
            RenderItemCount(writer);
            writer.Write("&nbsp;");
            RenderPageCounts(writer);
            writer.Write("&nbsp;");
            createButton(writer, ButtonType.first);
            createButton(writer, ButtonType.prev);
            // Numbered links sit between the previous and next links only when ShowPageButtons is
            // true.
            if(ShowPageButtons){
                writer.Write("&nbsp;");
                createPageButtons(writer);
                writer.Write("&nbsp;");
            }
            createButton(writer, ButtonType.next);
            createButton(writer, ButtonType.last);
        }

        /// <summary>
        /// Responsible for formatting output page count string.
        /// </summary>
        /// <param name="writer">output writer.</param>
        private void RenderPageCounts(HtmlTextWriter writer)
        {
            // Writes nothing when no grid was found.
            if(dgData == null){
                return;
            }
            string  output = string.Empty;

            int endCount = dgData.EndCount;
            // An EndCount of 0 is shown as the page size, so a grid reporting 0 with page size 25
            // shows 25 as the upper bound.
            if(endCount == 0){
                endCount = dgData.PageSize;
            }
            // The resource string is used as a format string, with the end row as argument 0 and
            // TotalRows as argument 1.
            output = string.Format(Obrotro.ObtaNo.Web.Properties.Web_UI_WebControls.DataGridNavBar_toXofY, endCount.ToString(), dgData.TotalRows.ToString());
            writer.Write(output);
        }

        /// <summary>
        /// Rendering of textbox which displays
        /// current status of datagrid.
        /// </summary>
        /// <param name="writer">output writer.</param>
        private void RenderItemCount(HtmlTextWriter writer)
        {
            // A StartCount of 0 is shown as 1.
            int startCount = dgData.StartCount;
            if (startCount == 0)
                startCount = 1;

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "Text");
            // Browsers neither let the user edit a disabled input nor submit its value with the
            // form; Size and Maxlength of 1 keep the box narrow.
            writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "form");
            // The name includes ClientID, as does the select's name, so two navigators on one page
            // write distinct fields.
            writer.AddAttribute(HtmlTextWriterAttribute.Name, "itemnum" + ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, startCount.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Size, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Input );
            writer.RenderEndTag();
        }

        /// <summary>
        /// Rendering of drop down list.
        /// </summary>
        /// <param name="writer">output writer.</param>
        private void RenderSelectionMenu(HtmlTextWriter writer)
        {
            // The grid's RowDisplay and RDChanged parameter names go to StripQS, and MakeCleanUrl
            // joins its result with the request path to form the base URL handed to
            // onRowDisplayChange.
            string[] queryParams = {dgData.ID + "RowDisplay",dgData.ID + "RDChanged"};
            string cleanQS = UrlUtility.StripQS(queryParams);
            string cleanUrl = UrlUtility.MakeCleanUrl(Page.Request.Path, cleanQS); 

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "form");
            // Each value is JavaScript-encoded because it is placed inside a single-quoted literal
            // in the handler.
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange, "onRowDisplayChange(this,'" + HttpUtility.JavaScriptStringEncode(cleanUrl) + "','" + HttpUtility.JavaScriptStringEncode(Target) +"','"+HttpUtility.JavaScriptStringEncode(dgData.ID)+"');");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, "selData" + ClientID);

            // Attributes queued before a RenderBeginTag go on that tag, so each Selected attribute
            // has to be added right before the option it marks.
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            // A page size of 0 selects 25; a size other than 25, 50, 75 or 100 marks no option, so
            // the browser shows the first.
            if(dgData.PageSize == 0 || dgData.PageSize == 25){
                writer.AddAttribute(HtmlTextWriterAttribute.Selected,"True");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Value,"25");
            writer.RenderBeginTag(HtmlTextWriterTag.Option );
            writer.Write("25");
            writer.RenderEndTag();

            if(dgData.PageSize == 50){
                writer.AddAttribute(HtmlTextWriterAttribute.Selected,"True");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Value,"50");
            writer.RenderBeginTag(HtmlTextWriterTag.Option );
            writer.Write("50");
            writer.RenderEndTag();

            if(dgData.PageSize == 75){
                writer.AddAttribute(HtmlTextWriterAttribute.Selected,"True");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Value,"75");
            writer.RenderBeginTag(HtmlTextWriterTag.Option );
            writer.Write("75");
            writer.RenderEndTag();

            if(dgData.PageSize == 100){
                writer.AddAttribute(HtmlTextWriterAttribute.Selected,"True");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Value,"100");
            writer.RenderBeginTag(HtmlTextWriterTag.Option );
            writer.Write("100");
            writer.RenderEndTag();
            
            writer.RenderEndTag();
        }

        /// <summary>
        /// Satisfy the rendering of first, previous, next and last
        /// buttons depending on type of button.
        /// </summary>
        /// <param name="writer">output writer.</param>
        /// <param name="buttonType">type of button.</param>
        private void createButton(HtmlTextWriter writer, ButtonType buttonType)
        {
            string buttonText;
            string baseUrl;
            bool enabled;
            string buttonUrl;

            switch(buttonType){
                case ButtonType.first:
                    buttonText = _firstButtonText;
                    baseUrl = "FIRST";
                    // First and previous are disabled on index 0.
                    enabled = !(dgData.CurrentPageIndex == 0);
                    if(enabled){                        
                        // The chained assignment also stores the chosen image in the public
                        // property, so after rendering FirstButtonImageUrl reflects the enabled
                        // state; the other three cases do the same.
                        buttonUrl = FirstButtonImageUrl = UrlUtility.MakeFullRequestTop(ImagePath(ENABLED_BEGIN));                          
                    }
                    else{
                        buttonUrl = FirstButtonImageUrl = UrlUtility.MakeFullRequestTop(ImagePath(DISABLED_BEGIN)); 
                    }
                    break;
                case ButtonType.prev:
                    buttonText = _prevButtonText;
                    baseUrl = "PREV";
                    enabled = !(dgData.CurrentPageIndex == 0);
                    if(enabled){
                        buttonUrl = PrevButtonImageUrl = UrlUtility.MakeFullRequestTop(ImagePath(ENABLED_LEFT));
                    }
                    else{
                        buttonUrl = PrevButtonImageUrl = UrlUtility.MakeFullRequestTop(ImagePath(DISABLED_LEFT));
                    }
                    break;
                case ButtonType.next:
                    buttonText = _nextButtonText;
                    baseUrl = "NEXT";
                    // Next and last are disabled when the current index is at or past the last
                    // page, PageCount - 1, which includes a grid with no pages.
                    enabled = !(dgData.CurrentPageIndex >= dgData.PageCount - 1);
                    if(enabled){
                        buttonUrl = NextButtonImageUrl = UrlUtility.MakeFullRequestTop(ImagePath(ENABLED_RIGHT));
                    }
                    else{
                        buttonUrl = NextButtonImageUrl = UrlUtility.MakeFullRequestTop(ImagePath(DISABLED_RIGHT)); 
                    }
                    break;
                case ButtonType.last:
                    buttonText = _lastButtonText;
                    baseUrl = "LAST";
                    enabled = !(dgData.CurrentPageIndex >= dgData.PageCount - 1);
                    if(enabled){
                        buttonUrl = LastButtonImageUrl = UrlUtility.MakeFullRequestTop(ImagePath(ENABLED_END));
                    }
                    else{
                        buttonUrl = LastButtonImageUrl = UrlUtility.MakeFullRequestTop(ImagePath(DISABLED_END)); 
                    }
                    break;
                default:
                    return;
            }

            // With neither text nor image nothing is written, not even the trailing space.
            if(buttonText.Length == 0 && buttonUrl.Length == 0){
                return;
            }
            if(enabled){
                // Only an enabled link gets a click handler with the URL from BuildRedirectUrl and
                // an href of #; a disabled one gets the disabled attribute and no href.
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "onNavDisplayChange(this,'" + HttpUtility.JavaScriptStringEncode(BuildRedirectUrl(baseUrl)) + "','" + HttpUtility.JavaScriptStringEncode(Target) +"');");
                writer.AddAttribute(HtmlTextWriterAttribute.Href , "#");
            }
            else{
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            if(ButtonsCssClass.Length > 0){
                writer.AddAttribute(HtmlTextWriterAttribute.Class, ButtonsCssClass, true);
            }

            // The image attributes below are queued after the anchor opens, so they land on the
            // img, which gets the same CSS class as the anchor.
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            // The image is used whenever its URL is non-empty, with the button text as its alt
            // text; the text alone is written only otherwise.
            if(buttonUrl.Length != 0){
                writer.AddAttribute(HtmlTextWriterAttribute.Src , buttonUrl, true);
                writer.AddAttribute(HtmlTextWriterAttribute.Alt , buttonText);
                writer.AddAttribute(HtmlTextWriterAttribute.Border , "0");
                writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");

                if(ButtonsCssClass.Length > 0){
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, ButtonsCssClass, true);
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Img );
                writer.RenderEndTag();
            }
            else{
                writer.Write(buttonText);
            }
            writer.RenderEndTag();
            writer.Write("&nbsp;");
        }

        /// <summary>
        /// Rendering of numbered pages.
        /// </summary>
        /// <param name="writer">output writer.</param>
        private void createPageButtons(HtmlTextWriter writer)
        {
            // Writes nothing without a grid, and a single dash when the grid has no pages.
            if(dgData == null){
                return;
            }
            
            if(dgData.PageCount == 0){
                writer.Write("-");
                return;
            }

            // PageCount here is this control's window width, not the grid's page count.
            int leftButtonCount = PageCount;
            int middle = leftButtonCount / 2;
            // Centres the window on the current page: width 7 with index 10 of 20 pages starts at
            // index 7 and shows pages 8 to 14.
            int startPageIndex = dgData.CurrentPageIndex - middle;

            // Near the end the window is pulled back to finish on the last page: index 18 of 20
            // gives 15, then 20 - 7 = 13, covering pages 14 to 20.
            if(startPageIndex + leftButtonCount > dgData.PageCount){
                startPageIndex = dgData.PageCount - leftButtonCount;
            }
            
            // A grid with fewer pages than the window gives a negative start, which is raised to
            // 0; with 4 pages and width 7 the start is 0.
            if(startPageIndex < 0){
                startPageIndex = 0;
            }
                               
            for(int i = startPageIndex; i < startPageIndex + leftButtonCount; i++){

                // Stops at the last page when the window is wider than the grid's page count.
                if(i >= dgData.PageCount){
                    return;
                }

                // The current page is written as a plain label; the other pages become links.
                if(i == dgData.CurrentPageIndex){
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, (i + 1).ToString());
                    if(ButtonsCssClass.Length > 0){
                        writer.AddAttribute(HtmlTextWriterAttribute.Class , ButtonsCssClass, true);
                    }
                    writer.RenderBeginTag(HtmlTextWriterTag.Label);
                    writer.Write((i + 1).ToString());
                    writer.RenderEndTag();
                }
                else{
                    // Posts the page back with PAGE_ followed by the zero-based index, while the
                    // title and text show the one-based page number.
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, "PAGE_" + i.ToString()));
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, (i + 1).ToString());
                    if(ButtonsCssClass.Length > 0){
                        writer.AddAttribute(HtmlTextWriterAttribute.Class , ButtonsCssClass, true);
                    }
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.Write((i + 1).ToString());
                    writer.RenderEndTag();
                }
                writer.Write("&nbsp;");
            }
        }
	}
}
