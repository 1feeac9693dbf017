/*
 * Covers web-control helpers: script include paths under a fake request context, RefDataGrid
 * paging, and RefTemplateColumn cell building. The script test sets HttpContext.Current from a
 * SimpleWorkerRequest whose application path is "/", and it clears that context in a finally block
 * so later tests never see it.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.WebControls;
using Obrotro.ObtaNo.Web.UI;
using Obrotro.ObtaNo.Web.UI.WebControls;
using Xunit;

namespace MonitoringWeb.Tests
{
    public class WebControlsTests
    {
        [Fact]
        public void ScriptIncludesOfTheSiteServedAtTheRootStartWithOneSlash()
        {
            // The application path is "/", so joining it with the scripts folder must not produce
            // "//".
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "default.aspx", "", TextWriter.Null));
            try
            {
                Assert.Contains("src='/_common/scripts/Popup.js'", JavaScriptUtils.RegisterJavaScriptIncludes());
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void RefDataGrid_KeepsTheRowsPerPageAskedForWhenTheDataHasMoreRows()
        {
            DataTable table = new DataTable();
            table.Columns.Add("name");
            // Eight rows is more than one five-row page, which is the case where the page size
            // could change.
            for (int i = 0; i < 8; i++)
                table.Rows.Add("row" + i);
            RefDataGrid grid = new RefDataGrid();
            grid.SetDataGridData(table);
            grid.SetPageCount = 5;
            // Building the grid must leave the page size that was asked for in place.
            grid.GetDataGrid();
            Assert.Equal(5, grid.PageSize);
        }

        [Fact]
        public void RefTemplateColumn_ItemRowKeepsItsTextBoxBesideTheItemTemplate()
        {
            RefTemplateColumn column = new RefTemplateColumn();
            column.TextBoxItemTemplate = new CreateItemTemplateTextBox("", "note", false);
            column.ItemTemplate = new CompiledTemplateBuilder(container => container.Controls.Add(new Label()));
            TableCell cell = new TableCell();
            // An Item row gets the column's text box as well as the controls from its
            // ItemTemplate.
            column.InitializeCell(cell, 0, ListItemType.Item);
            Assert.Single(cell.Controls.OfType<TextBox>());
            Assert.Single(cell.Controls.OfType<Label>());
        }
    }
}
