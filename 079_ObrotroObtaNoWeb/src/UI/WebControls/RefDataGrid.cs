using System;
using System.Collections;
using System.Data; 
using System.Globalization;
using System.IO;
using System.Text; 
using System.Threading;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Web;

using Obrotro.ObtaNo.Web.Properties;
using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Utility;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
	/// <summary>
	/// Control for creatig custome and complex data grids.   
	/// 
	/// <para><Note>When databinding to the underlying datagrid using a dataview there must be no datakeyfields or 
	/// the sort will not persist between page navigations</Note></para>
	/// </summary>
	/// 
	public class RefDataGrid : DataGrid
	{
		private DataTable dTable = new DataTable();
		private ArrayList items = new ArrayList();

		private string sortHeader_="";
		private string sortOnColumn_="";
		private string sortDirection_="ASC";
		private string _sortTarget= string.Empty;
        private GridUtility.eMenuType menuType_ = GridUtility.eMenuType.None;
        private string menuName_;
        private string fieldDisplay_ = string.Empty;
        private int nNumberRows_=25;

		private string sGridName_;
		private string sNavOption_;
		private int nCurNavPage_;
		DataView dtView;
		private bool bRowDisplayChanged;
		private bool _convertUTC;

		private int _startCnt;
		private int _endCnt;

		private int _recordCount;
        private bool _bgridHasData;

        private bool _showNoDataRow = true;
        private string _noDataText = Web_UI_WebControls.DataGrid_NoData;
        private string _rowClickHandler = string.Empty;
        private bool _addFirstLastCellCssClasses = true;
	
		private string _strConn;
		private string _sqlQuery;

		public string SortHeader
		{
			get
			{
				return sortHeader_;
			}
			set
			{
				sortHeader_ = value;
			}
		}
		public string SortColumn
		{
			get
			{
				return sortOnColumn_;
			}
			set
			{
				sortOnColumn_ = value;
			}
		}
		public string SortDirection
		{
			get
			{
				return sortDirection_;
			}
			set
			{
				sortDirection_ = value;
			}
		}

		public string SortTarget
		{
			get 
			{ 
				return _sortTarget; 
			}
			set 
			{ 
				_sortTarget = value; 
			}
		}

		public String ConnectionString
		{
			get
			{
				return _strConn;
			}
			set
			{
				_strConn = value;
			}
		}
		
		public string sqlQuery
		{
			get
			{
				return _sqlQuery;
			}
			set
			{
				_sqlQuery = value;
			}
		}

        public GridUtility.eMenuType MenuType
        {
            get { return menuType_; }
            set { menuType_ = value; }
        }
        public string MenuName
        {
            get { return menuName_; }
            set { menuName_ = value; }
        }
        public string FieldFilter
        {
            get { return fieldDisplay_;}
            set { fieldDisplay_ = value;}
        }
        /// <summary>
        /// Rows per page, adjusted by GetDataGrid before it becomes PageSize.
        /// </summary>
        public int SetPageCount
        {
            get{ return nNumberRows_;}
            set{ nNumberRows_ = value;}
        }
		//This section of properties are used for the statustab logic
		public bool ConvertUTC
		{
			get{ return _convertUTC;}
			set{ _convertUTC = value;}
		}
		/// <summary>
		/// 1-based first and last row shown on the current page.
		/// </summary>
		public int StartCount
		{
			get{ return _startCnt;}
			set{ _startCnt=value;}
		}
		public int EndCount
		{
			get{ return _endCnt;}
			set{ _endCnt=value;}
		}

		public int TotalRows
		{
			get{ return _recordCount;}
			set{ _recordCount = value;}
		}

        private bool GetHasData
        {
            get { return _bgridHasData; }
            set { _bgridHasData = value; }
        }

        public bool ShowNoDataRow
        {
            get
            {
                return _showNoDataRow;
            }
            set
            {
                _showNoDataRow = value;
            }
        }

        public string NoDataText
        {
            get
            {
                return _noDataText;
            }
            set
            {
                _noDataText = value;
            }
        }

        public string RowClickHandler
        {
            get
            {
                return _rowClickHandler;
            }
            set
            {
                _rowClickHandler = value;
            }
        }

        public bool AddFirstLastCellCssClasses
        {
            get
            {
                return _addFirstLastCellCssClasses;
            }
            set
            {
                _addFirstLastCellCssClasses = value;
            }
        }

		/// <summary>
		/// Initializes the control and renderes the data to display
		/// </summary>
		public void InitializeGridControl()
		{
			AllowPaging = true;
			// The footer must exist because it is turned into the "no data" row.
			ShowFooter = true;

			// Styles set on the page win. Defaults apply only where no CSS class is set.
			if (String.IsNullOrEmpty(CssClass))
			{
				CssClass = "Grid";
			}

			HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
			if (String.IsNullOrEmpty(HeaderStyle.CssClass))
			{
				HeaderStyle.CssClass = "GridHeader";
			}

			if (String.IsNullOrEmpty(ItemStyle.CssClass))
			{
				ItemStyle.CssClass = "GridCell";
			}

			AutoGenerateColumns = false;
			GridLines = GridLines.None;
			
			// Sets DataSource and PageSize, so it must run before DataBind.
			GetDataGrid();
			DataBind();
		}
				
		/// <summary>
		/// Sets the control to it's data state based on internal variables.
		/// </summary>
		public void GetDataGrid()
		{
			if(dtView == null)
			{
				dtView = new DataView(dTable);
			}

			// An empty view falls back to the table's default view and marks the grid as having no
			// data. A sort is only applied when there are rows.
			if(dtView.Count < 1)
			{
				dtView = dTable.DefaultView;
                _bgridHasData = false;
			}
            else
            {
                _bgridHasData = true;

                if (!String.IsNullOrEmpty(sortOnColumn_))
                {                         
                    dtView.Sort = sortOnColumn_ + " " + sortDirection_;
                }
            }

            this.DataSource = dtView;

			//When custom paging is set the TotalRows have already been assigned custom
			if(!AllowCustomPaging)
			{
				_recordCount = dtView.Count;
			}

			//Get the speficied number of rows and what the display count should be after that.
			if(_recordCount <= nNumberRows_ && _recordCount != 0)
			{
				nNumberRows_ = _recordCount;
			}
			else if (nNumberRows_ == 0)
			{
				nNumberRows_ =25;
			}

			this.PageSize = nNumberRows_;

			// A change in rows per page returns to the first page, with counts 1 to PageSize.
			if(bRowDisplayChanged)
			{
				this.CurrentPageIndex = 0;
				_startCnt = 1;
				_endCnt = this.PageSize;
			}				
		}
		
		/// <summary>
		/// Sets the data for the datagrid.
		/// </summary>
		/// <param name="dt">Sets the underlying datatable to the valid data collection of the grid</param>
		public void SetDataGridData(DataTable dt)
		{
			dTable = dt;
		}

		/// <summary>
		/// Sets the data for the datagrid.
		/// </summary>
		/// <param name="dv">Sets the underlying dataview to the valid data collection of the grid</param>
		/// <remarks>
		/// This method should be used when the datagrid is used with querystrings.  
		/// It should not hold any datakeyfields so that the sorting will persist between page navigations.
		/// </remarks>		
		public void SetDataGridData(DataView dv)
		{
			dtView = dv;
		}

		public void RenderHeadersOnly(HtmlTextWriter writer)
		{
         ArrayList arrayItems = new ArrayList();
         // Only rows that were visible are hidden and later restored, so rows hidden before stay
         // hidden. Footer rows are hidden along with items.
         foreach (DataGridItem item in this.Items)
			{
				if (item.Visible && item.ItemType != ListItemType.Header)
				{
					item.Visible = false;
					arrayItems.Add(item);
				}
			}

			RenderControl(writer);

         foreach (DataGridItem item in arrayItems)
			{
				item.Visible = true;
			}
		}

		/// <summary>
		/// This method sets up aritist aspects of the datagrid (coloring changes etc.)
		/// </summary>
		/// <param name="e">DataGridItemEventArgs referenced passed from the parent controll (can be ignored.</param>
		protected override void OnItemCreated(DataGridItemEventArgs e) 
		{
			switch (e.Item.ItemType) 
			{			
				case ListItemType.Item:
				case ListItemType.AlternatingItem:
					int nIndex;
					if (this.VirtualItemCount == 0)
					{
						nIndex = e.Item.DataSetIndex + 1;
					}
					else
					{
						nIndex = this.CurrentPageIndex * this.PageSize + e.Item.DataSetIndex + 1;
					}

					// With custom paging, DataSetIndex counts only within the page, so the page
					// offset is added. Example: page 2, PageSize 25, DataSetIndex 3 gives nIndex
					// 54. With ItemIndex 3, _startCnt is 51. _endCnt is the last row created so
					// far, so after the page is built the pair is the 1-based range shown.
					_startCnt = nIndex - e.Item.ItemIndex;
					_endCnt = nIndex;

					if (RowClickHandler.Length > 0)
					{
						// The handler gets the grid's client id, the row, and whether it was a
						// double click.
						e.Item.Attributes["onclick"] = string.Format("{0}(\"{1}\", this, false);", RowClickHandler, ClientID);
						e.Item.Attributes["ondblclick"] = string.Format("{0}(\"{1}\", this, true);", RowClickHandler, ClientID);
					}

					// Marks the first and last visible columns. Each cell keeps its own class,
					// else the column's, else the grid's.
					if (AddFirstLastCellCssClasses)
					{
						for (int i = 0; i < Columns.Count; i++)
						{
							DataGridColumn column = Columns[i];
							if (column.Visible)
							{
								TableCell cell = e.Item.Cells[i];

								string cssClass = cell.CssClass;
								if (String.IsNullOrEmpty(cssClass))
								{
									cssClass = column.ItemStyle.CssClass;
									if (String.IsNullOrEmpty(cssClass))
									{
										cssClass = ItemStyle.CssClass;
									}
								}

								cell.CssClass = cssClass + " GridCellFirst";
								break;
							}
						}

						for (int i = Columns.Count - 1; i >= 0; i--)
						{
							DataGridColumn column = Columns[i];
							if (column.Visible)
							{
								TableCell cell = e.Item.Cells[i];

								string cssClass = cell.CssClass;
								if (String.IsNullOrEmpty(cssClass))
								{
									cssClass = column.ItemStyle.CssClass;
									if (String.IsNullOrEmpty(cssClass))
									{
										cssClass = ItemStyle.CssClass;
									}
								}

								cell.CssClass = cssClass + " GridCellLast";
								break;
							}
						}
					}
					break;
				case ListItemType.Header:
					// Columns[i] is read by cell position, so the header must have one cell per
					// column.
					for (int i = 0; i < e.Item.Cells.Count; i++)
					{
						TableCell cell = e.Item.Cells[i];
						DataGridColumn column = Columns[i];
						
						//Check to see if the column has a sort expression, if it does add the A HREF to it, and the sort icon to the column header.
						if (column.HeaderText.Length > 0 && column.SortExpression.Length > 0)
						{
							bool isAscending = true;
							// Only a column whose SortExpression exactly matches the current sort
							// gets the icon, and only it can show descending.
							bool isSortedColumn = (String.Compare(column.SortExpression, sortOnColumn_) == 0);
							if (isSortedColumn && String.Compare(sortDirection_, "DESC") == 0)
							{
								isAscending = false;
							}
							cell.Text = setupSortAnchor(column.HeaderText, column.SortExpression, isAscending);

							if (isSortedColumn)
							{
								cell.Text += GetColumnSortIcon(isAscending);
							}
						}
					}

					if (AddFirstLastCellCssClasses)
					{
						for (int i = 0; i < Columns.Count; i++)
						{
							DataGridColumn column = Columns[i];
							if (column.Visible)
							{
								TableCell cell = e.Item.Cells[i];

								string cssClass = cell.CssClass;
								if (String.IsNullOrEmpty(cssClass))
								{
									cssClass = column.HeaderStyle.CssClass;
									if (String.IsNullOrEmpty(cssClass))
									{
										cssClass = HeaderStyle.CssClass;
									}
								}

								cell.CssClass = cssClass + " GridHeaderFirst";
								break;
							}
						}

						for (int i = Columns.Count - 1; i >= 0; i--)
						{
							DataGridColumn column = Columns[i];
							if (column.Visible)
							{
								TableCell cell = e.Item.Cells[i];

								string cssClass = cell.CssClass;
								if (String.IsNullOrEmpty(cssClass))
								{
									cssClass = column.HeaderStyle.CssClass;
									if (String.IsNullOrEmpty(cssClass))
									{
										cssClass = HeaderStyle.CssClass;
									}
								}

								cell.CssClass = cssClass + " GridHeaderLast";
								break;
							}
						}
					}
					break;
				case ListItemType.Footer:
				{
					// The footer becomes a single cell that spans every column. Cells[1] is
					// removed on each pass because the remaining cells shift left after each
					// removal. With 5 columns, 4 cells are removed and the one left gets
					// ColumnSpan 5.
					for (int i = 1; i < Columns.Count; i++)
					{
						e.Item.Cells.Remove(e.Item.Cells[1]);
					}

					e.Item.Cells[0].Text = NoDataText;
					e.Item.Cells[0].ColumnSpan = Columns.Count;

					string cssClass = FooterStyle.CssClass;
					if (String.IsNullOrEmpty(cssClass))
					{
						cssClass = ItemStyle.CssClass;
					}
					if (AddFirstLastCellCssClasses)
					{
						cssClass = cssClass + " GridCellFirst GridCellLast";
					}
					e.Item.Cells[0].CssClass = cssClass;
					break;
				}

			}

			base.OnItemCreated(e);
		}

		protected override void Render(HtmlTextWriter writer) 
		{
			// draw my menus.
			if (!String.IsNullOrEmpty(menuName_))
			{
				// MenuName may list several menus separated by ';', each drawn before the grid.
				string[] menus = menuName_.Split(new char[] { ';' });
				foreach (string menu in menus)
				{
					AddMenu(writer, menu);
				}
			}

			// The footer doubles as the "no data" row, so it is shown only when GetDataGrid found
			// no rows and ShowNoDataRow is set. It has to be set here, after binding, because the
			// flag is only known once GetDataGrid has run.
			SetFooterVisibilty(!_bgridHasData && ShowNoDataRow);
			base.Render(writer);
		}

		private void SetFooterVisibilty(bool visible)
		{
			if (Controls.Count > 0)
			{
				// The DataGrid's first child is its table. Every row added by this class is a
				// DataGridItem, so the cast holds for extra rows too.
				Table table = (Table)Controls[0];
				for (int i = 0; i < table.Rows.Count; i++)
				{
					DataGridItem item = (DataGridItem)table.Rows[i];
					if (item.ItemType == ListItemType.Footer)
					{
						item.Visible = visible;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Renders the output after the control is bound to a data source.
		/// </summary>
		/// <param name="e">DataGridItemEventArgs referenced passed from the parent controll (can be ignored.</param>
		protected override void OnItemDataBound (DataGridItemEventArgs e) 
		{
			
			switch (e.Item.ItemType) 
			{
				case ListItemType.Item:
				// Order matters here. UTC conversion and merging rewrite the cell text before HTML
				// encoding, so encoding applies to the final text. The row column is copied into
				// its extra row before encoding runs.
				case ListItemType.AlternatingItem:
					if(_convertUTC) {ConvertUTCDate(e.Item);}
					CheckForExpandoColumn(e.Item);
					CheckForMergedColumns(e.Item);
					CheckForRowColumn(e.Item); 
					CheckForServerEncode(e.Item);
					break;
			}
			
			base.OnItemDataBound(e);
		}
		
		/// <summary>
		/// Validates the querystring passed from the server to retrieve it's sort and start conditions
		/// </summary>
		/// <param name="rQueryString"></param>
		/// <remarks>
		/// All querystrings should be run through this funciton so that the 
		/// datagrid can understand what to render out to the user
		/// </remarks>

		public void ValidateQueryString (NameValueCollection rQueryString)
		{
			//When doing postbacks QueryStrings are not preserved, but are available from the Form post.
			//This code captures that information so that state is maintained and DataGrids Sorts the correct
			//data after a state change.

			if ( rQueryString.HasKeys() )
			{
				foreach ( String s in rQueryString.Keys )
				{
					if (s == "GridName")
						sGridName_ = rQueryString["GridName"];

					if (s == this.ID + "NavOption")
						sNavOption_ = rQueryString[this.ID + "NavOption"];

					if (s == this.ID + "CurNavPage")
					{
						nCurNavPage_ = Convert.ToInt32(rQueryString[this.ID + "CurNavPage"]);
						CurrentPageIndex = nCurNavPage_;
					}

					if (s == this.ID + "RowDisplay")
					{
						nNumberRows_ = Convert.ToInt32(rQueryString[this.ID + "RowDisplay"]);
					}

					if (s == this.ID + "RDChanged")
					{
						bRowDisplayChanged = Convert.ToBoolean(rQueryString[this.ID + "RDChanged"]);
					}


					if (s == this.ID + "sortDir")
						sortDirection_ = rQueryString[this.ID + "sortDir"];

					if (s == this.ID + "sortOn")
						sortOnColumn_ = rQueryString[this.ID + "sortOn"];

					if (s == this.ID + "SortHeader")
						sortHeader_ = rQueryString[this.ID + "SortHeader"];

                    if (s == "fbFields")
                        fieldDisplay_ = rQueryString["fbFields"];

					if (s == this.ID + "StartCount")
						_startCnt = Convert.ToInt32(rQueryString[this.ID + "StartCount"]);

					if (s == this.ID + "EndCount")
						_endCnt = Convert.ToInt32(rQueryString[this.ID + "EndCount"]);

				}
			}

            // Runs after the loop so that a fbFields value from the query string overrides
            // FieldFilter.
            if(!String.IsNullOrEmpty(fieldDisplay_))
            {
                FilterColumns(fieldDisplay_);
            }
		}

        /// <summary>
        /// fields is '|'-separated and compared case-sensitively. A template column is hidden
        /// unless its TemplateName is listed, but one with a null TemplateName always stays. A
        /// bound column stays if its DataField or its whole MergeColumns string is listed, or if
        /// ForceDisplay is set. Other column types are never hidden here.
        /// </summary>
        private void FilterColumns(string fields)
        {
            string [] sfields = fields.Split(new char[] { '|' });

            foreach (DataGridColumn item in Columns)
            {
                bool bFound = false;
                RefTemplateColumn tempCol = item as RefTemplateColumn;
                if (null != tempCol)
                {
                    foreach (string s in sfields)
                    {
                        if (String.Compare(s, tempCol.TemplateName) == 0)
                        {
                            bFound = true;
                            break;
                        }
                    }

                    if ((!bFound) && (null != tempCol.TemplateName))
                        item.Visible = false;
                }
                else
                {
                    refBoundColumn boundCol = item as refBoundColumn;
                    if (null != boundCol)
                    {
                        foreach (string s in sfields)
                        {
                            if ((String.Compare(s, boundCol.DataField) == 0)
                                || (String.Compare(s, boundCol.MergeColumns) == 0))
                            {                                    
                                bFound = true;
                                break;
                            }
                        }                            
                        if ((!bFound) && (false == boundCol.ForceDisplay))
                            item.Visible = false;                            
                    }
                }
            }
        }

		/// <summary>
		/// Adds a rendered column to the collection of datagrid columns
		/// </summary>
		/// <param name="sDataName">The underlying data column in the datasource to display</param>
		/// <param name="sDisplayName">The name to render to the page as the heading to the column.</param>
		/// <remarks></remarks>
		///Adds a BoundColumn to the column collection.

		public void AddColumn(string sDataName, string sDisplayName)
		{
			//Adds a column to the column collection.
			bool bFound = false;
			// A column whose header text is already present is not added again, even if its data
			// field differs. The new column sorts on its own data field.
			foreach (DataGridColumn column in this.Columns)
			{
				if (column.HeaderText == sDisplayName)
				{
					bFound = true;
				}
			}

			if (!bFound)
			{
				BoundColumn bc = new BoundColumn();
				bc.DataField = sDataName;
				bc.HeaderText = sDisplayName;
				bc.SortExpression = bc.DataField;
				this.Columns.Add(bc);
			}	
		}
		
		private string GetColumnSortIcon(bool sortAscending)
		{
            var ict = sortAscending ? GridUtility.eImageType.SortAscending : GridUtility.eImageType.SortDescending;
            return string.Format("&nbsp;<img border=0 src='{0}'>",
                                 GridUtility.GetImageSource(ict));
		}

		private string BuildSortRedirectUrl(string headerText, string sortColumnName, bool ascending)
		{
			// remove all startrow and endrow querystring params since they cause us to view the wrong rows
			string table_count=this.ID + "StartCount" + "&" + this.ID + "EndCount" ;			

			string sRawUrl = UrlUtility.RequestScript();

			//If the sortOnColumn_ does not contain the same sortColumnName as the 
			//column header being sorted, set sortDirection to ascending.
			string sDir;
			// Clicking the column already sorted flips its direction. Any other column starts
			// ascending. Every sort link goes back to the first page.
			if(sortOnColumn_ == sortColumnName)
			{
				if(ascending) 
					sDir = "DESC";
				else
					sDir = "ASC";
			}
			else
				sDir = "ASC";

			string newParams = this.ID + "sortOn" + "=" + sortColumnName + "&" +
				this.ID + "sortDir" + "=" + sDir +  "&" + this.ID + "SortHeader" + "=" + headerText + "&" +  this.ID + "NavOption" + "=FIRST&" + this.ID + "CurNavPage=0";

			sRawUrl = UrlUtility.BuildHref(UrlUtility.RequestScript(), newParams, table_count);
			return sRawUrl;
		}
		
		private string setupSortAnchor(string headerText, string columnName, bool ascending)
		{
			// if the column already has an <a tag, just return
			int nIndex = headerText.IndexOf("<a");
			if (nIndex > -1)
				return headerText;

			StringBuilder builder = new StringBuilder();
			StringWriter writer = new StringWriter(builder);
			HtmlTextWriter tWriter = new HtmlTextWriter(writer);			
			//Added HttpUtility.Url Encode to get the sorting hyperlink to work properly when the header text
				//contained '%' Ror any other characters which needs to be encoded in the URL
			tWriter.AddAttribute(HtmlTextWriterAttribute.Href, BuildSortRedirectUrl(HttpUtility.UrlEncode(headerText), columnName, ascending));
			
			if (SortTarget.Length > 0)
			{
				tWriter.AddAttribute(HtmlTextWriterAttribute.Target, SortTarget);
			}

			tWriter.RenderBeginTag(HtmlTextWriterTag.A);

			tWriter.AddAttribute("color", "black");
			tWriter.RenderBeginTag(HtmlTextWriterTag.Font);
			tWriter.Write(headerText);
			tWriter.RenderEndTag();

			tWriter.RenderEndTag();

			return builder.ToString();
		}
				
		private void ConvertUTCDate(DataGridItem item)
		{
			CultureInfo culture;
			for (int i = 0; i < Columns.Count; i ++)
			{
				if (Columns[i] is refBoundColumn)
				{
					refBoundColumn column = (refBoundColumn)Columns[i];
                    // "&nbsp;" is what a bound cell holds for an empty value, so those cells are
                    // skipped. The offset is in minutes: -300 turns 14:00 into 09:00. The current
                    // user's identity must be a CoreIdentity or the cast throws. An empty
                    // DataFormatString uses the culture's default date format.
                    if (column.UTCColumn && item.Cells[i].Text != "&nbsp;")
                    {
                        String sConversionDate = ((refBoundColumn)Columns[i]).DataFormatString;
                        DateTime dtConverted = DateTime.Parse(item.Cells[i].Text);
                        culture = Thread.CurrentThread.CurrentCulture;
                        int nTzOffset = ((CoreIdentity)HttpContext.Current.User.Identity).Session.Company.TzOffset;
                        dtConverted = dtConverted.AddMinutes(nTzOffset);
                        if (String.Compare(sConversionDate, String.Empty) != 0)
                        {
                            item.Cells[i].Text = String.Format(culture, sConversionDate, dtConverted);
                        }
                        else
                        {
                            item.Cells[i].Text = dtConverted.ToString(culture);
                        }
                    }
				}
			}
		}

		private void CheckForServerEncode(DataGridItem item)
		{
			for (int i=0; i < Columns.Count; i ++)
			{
				if (Columns[i] is refBoundColumn)
				{
					bool convertToEncode = ((refBoundColumn)Columns[i]).ServerEncode;
					if(convertToEncode)
					{
						item.Cells[i].Text = this.Page.Server.HtmlEncode(item.Cells[i].Text);
					}
				}
			}
		}

		private void CheckForRowColumn(DataGridItem item)
		{
			for (int i=0; i < Columns.Count; i ++)
			{
				if (Columns[i] is refBoundColumn)
				{
					bool bIsRowColumn = ((refBoundColumn)Columns[i]).RowColumn;
					if(bIsRowColumn)
					{
						TableCell td = new TableCell();
						LiteralControl lName = new LiteralControl(GetRowColumn(item.Cells[i].Text));
						td.Controls.Add (lName);
						td.Height = Unit.Pixel(0);
						td.BorderWidth = Unit.Pixel(0);
						// The bound item has already been added to the table when this runs, so
						// Rows.Add places the extra row directly after it. The column is then
						// hidden, so its text shows only in the extra row.
						DataGridItem newLabel = new DataGridItem(item.ItemIndex + 1, 0, ListItemType.Item);
						newLabel.Cells.Add(td);
						Table grid = (Table)Controls[0];
						grid.Rows.Add(newLabel);   

						Columns[i].Visible = false;
					}
				}
			}
		}
		private void CheckForExpandoColumn(DataGridItem item)
		{
			for (int i=0; i<Columns.Count; i++)
			{
				if (Columns[i] is ButtonColumn)
				{
					GridUtility.eImageType sType = ((ButtonColumn)Columns[i]).ImageType;
					if (sType == GridUtility.eImageType.ExpandColumn)
					{
						TableCell td = new TableCell();
						// The hidden row and cell get ids "Row" and "hCell" followed by the item's
						// DataSetIndex. They span all columns, including hidden ones, and start
						// hidden with a loading text.
						LiteralControl lName = new LiteralControl(GetHiddenRow(item, Columns.Count,item.DataSetIndex));
						td.Controls.Add (lName);
						td.Height = Unit.Pixel(0);
						td.BorderWidth = Unit.Pixel(0);
						DataGridItem newLabel = new DataGridItem(item.ItemIndex + 1, 0, ListItemType.Item);
						newLabel.Cells.Add(td);
						Table grid = (Table)Controls[0];
						grid.Rows.Add(newLabel);   
					}
				}
			}
		}

		private string GetRowColumn(string Text)
		{
			StringBuilder sbReturn = new StringBuilder();																					
			StringWriter sWriter;
			HtmlTextWriter hWriter;

			sWriter = new StringWriter(sbReturn);
			hWriter = new HtmlTextWriter(sWriter);

			string sHtml = "";

			hWriter.RenderBeginTag(HtmlTextWriterTag.Tr); 

			hWriter.AddAttribute(HtmlTextWriterAttribute.Colspan, Columns.Count.ToString()); 
			hWriter.AddAttribute(HtmlTextWriterAttribute.Class, "GridCellNoBorder");
			hWriter.RenderBeginTag(HtmlTextWriterTag.Td);

			hWriter.Write(Text);

			hWriter.RenderEndTag(); //TD
			hWriter.RenderEndTag(); //TR

			sHtml = sbReturn.ToString();
			return sHtml;
		}

		private string GetHiddenRow(DataGridItem item, int colCount, string sParam)
		{
			StringBuilder sbReturn = new StringBuilder();																					
			StringWriter sWriter;
			HtmlTextWriter hWriter;

			sWriter = new StringWriter(sbReturn);
			hWriter = new HtmlTextWriter(sWriter);

			string sHtml = "";

			hWriter.AddAttribute(HtmlTextWriterAttribute.Id, "Row" + sParam);
			hWriter.AddAttribute(HtmlTextWriterAttribute.Style, "display:none;");
			hWriter.RenderBeginTag(HtmlTextWriterTag.Tr); 

			hWriter.AddAttribute(HtmlTextWriterAttribute.Colspan, colCount.ToString()); 
			hWriter.AddAttribute(HtmlTextWriterAttribute.Id, "hCell" + sParam);
			string cssClass = ItemStyle.CssClass;
			if (AddFirstLastCellCssClasses)
			{
				cssClass += " GridCellFirst GridCellLast";
			}
			hWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
			hWriter.RenderBeginTag(HtmlTextWriterTag.Td);

			hWriter.Write("&nbsp;" + Web_UI_WebControls.DataGrid_Loading);

			hWriter.RenderEndTag(); //TD
			hWriter.RenderEndTag(); //TR

			sHtml = sbReturn.ToString();
			return sHtml;
		}

		private string GetHiddenRow(DataGridItem item, int colCount, int Index)
		{
			string sParam = Index.ToString();
			return GetHiddenRow(item, colCount, sParam);
		}

		private void AddMenu(HtmlTextWriter write, string smenuName)
		{
			ArrayList aMenu = new ArrayList();
            GridUtility.eMenuType eMenuType;

			eMenuType = GridUtility.getTypefromMenuName(smenuName);

            // A name with no known menu type draws nothing.
            if (eMenuType == GridUtility.eMenuType.None)
                return;

            // check for the awful case of alert suppression.
            if (eMenuType == GridUtility.eMenuType.k_ALERT_SUPPRESSED)
            {
                DPMenu dsMenu = new DPMenu();                            
                ArrayList alCrashMenu = new ArrayList();
                alCrashMenu = DGPopupMenu.GetPopMenuArray(GridUtility.eMenuType.k_ALERT_CRASH);
                dsMenu.AddMenuItems(alCrashMenu);

                // cache crash download.
                aMenu = DGPopupMenu.GetPopMenuArray(eMenuType);
                foreach (String sMenu in aMenu)
                {
                    // MenuHandler, MenuId, MenuUrl, MenuResource, type, MenuIcon
                    String[] sMenuData = sMenu.Split(new char[] { '|' });
                    dsMenu.InsertMenuItem(sMenuData[0], sMenuData[1], sMenuData[2], sMenuData[3],
                        Convert.ToInt32(sMenuData[4]), sMenuData[5]);
                }

                // disable these indexes since we are doing suppressed  stuff
                dsMenu.SubVisible = "1,2,3,4";

                // we have to pack this in or the cached crash downloads go away.
                string sHack = @"<iframe ID=crashDL frameborder=0 scrolling=no src='about:blank' width=0 height=0 target='CrashViewer'></iframe>";
                write.Write(dsMenu.Draw(smenuName) + sHack);
                dsMenu.ClearMenu();

                // show crash download.
                ArrayList alSubMenu = new ArrayList();
                alSubMenu = DGPopupMenu.GetPopMenuArray(GridUtility.eMenuType.k_ALERT_SUPPRESSED_SUB);
                dsMenu.AddMenuItems(alSubMenu);

                write.Write(dsMenu.Draw("alertSubMenu"));
                return;
            }

			aMenu = DGPopupMenu.GetPopMenuArray(eMenuType);
			// Null menus returned for the cell are skipped.
			foreach (DPMenu dsMenu in DGPopupMenu.AddCellMenu(smenuName, aMenu)) {
				if (dsMenu != null) {
					write.Write(dsMenu.Draw(""));
				}
			}
		}

		/// <summary>
		/// Determines if two columns are bound together, adds the format string if so, and concats the underlying data to be displayed correctly
		/// </summary>
		/// <param name="item">DataGridItem filled with the data from a datasource.</param>
		private void CheckForMergedColumns(DataGridItem item)
		{
			for (int i = 0; i < Columns.Count; i ++)
			{
				if (Columns[i] is refBoundColumn)
				{
					string sMergeColumns = ((refBoundColumn)Columns[i]).MergeColumns;

					if (!String.IsNullOrEmpty(sMergeColumns))
					{
						string []barColumns = sMergeColumns.Split(new char[] { '|' });

						foreach (string sColumn in barColumns)
						{		
							// A merge only happens when MergeColumns holds a single
							// "field1;field2" pair with no '|'. The value must contain ';', or
							// Substring throws. If either field is empty, the cell keeps its bound
							// text.
							if (string.Compare(sColumn, sMergeColumns) == 0)
							{
								string sData1;
								string sData2;
								string sReturnData;
								sData1 = string.Empty;
								sData2 = string.Empty;
								sReturnData = string.Empty;
								int nPos = sColumn.IndexOf(";");
								string sField1 = sColumn.Substring(0, nPos);
								string sField2 = sColumn.Substring(nPos + 1);
								
								sData1 = DataBinder.Eval(item.DataItem, sField1).ToString();
								sData2 = DataBinder.Eval(item.DataItem, sField2).ToString();

								if (string.Compare(sData1, string.Empty) == 0 ||
									string.Compare(sData2, string.Empty) == 0)
								{
									break;
								}
								sReturnData = string.Format(
									((refBoundColumn)Columns[i]).MergeColumnsFormat,
									sData1,
									sData2);

								if (string.Compare(sReturnData, string.Empty) != 0)
								{
									item.Cells[i].Text = sReturnData;
								}
							}
						}
					}
				}
			}
		}
	}
}
