/*
 * Checks the data layer's helpers and row mapping: reading a workflow's name, class and
 * description from a folder holding a XOML file, turning error codes into messages, and building
 * category, deployment and user items from data rows. Each test builds its own input, in memory or
 * in a temporary folder, and shares no state with the others.
 */
using System;
using System.Data;
using System.IO;
using DAL;
using Xunit;

namespace WorkflowStudio.Tests
{
    public class DalRulesTests
    {
        [Theory]
        [InlineData("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n")]
        [InlineData("")]
        public void XomlHelperReadsTheWorkflowElementWithOrWithoutADeclaration(string declaration)
        {
            // A Guid in the folder name keeps repeated or parallel runs apart; the finally block
            // removes the folder even when an assertion fails.
            string dir = Path.Combine(Path.GetTempPath(), "wfs-xoml-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The same root element follows either the declaration or nothing, and the x
                // prefix is bound to the XAML namespace so that x:Class and x:Name can be read.
                File.WriteAllText(Path.Combine(dir, "Flow.xoml"),
                    declaration +
                    "<SequentialWorkflowActivity x:Class=\"Sales.Flow\" x:Name=\"Flow\" Description=\"Posts orders\" " +
                    "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" />");

                // The helpers are given the folder, not the file, and must find Flow.xoml in it.
                Assert.Equal("Flow", XomlHelper.ParseName(dir));
                Assert.Equal("Sales.Flow", XomlHelper.ParseClassName(dir));
                Assert.Equal("Posts orders", XomlHelper.ParseDescription(dir));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ErrorCodesMapToTheirMessagesInAnyCaseAndUnknownCodesPassThrough()
        {
            // A known code must give a real message rather than echo the code; its upper-case form
            // must give the same message, and an unknown code comes back unchanged.
            string known = ErrorUtil.LookupError("{addworkflow:alreadyexists}");

            Assert.False(string.IsNullOrEmpty(known));
            Assert.NotEqual("{addworkflow:alreadyexists}", known);
            Assert.Equal(known, ErrorUtil.LookupError("{ADDWORKFLOW:ALREADYEXISTS}"));
            Assert.Equal("{Some:Other}", ErrorUtil.LookupError("{Some:Other}"));
        }

        [Fact]
        public void RowsBecomeUnchangedItemsAndAddNewMarksAdded()
        {
            SQLDataProvider provider = new SQLDataProvider("localhost", "WFStore");
            ServerCategories categories = new ServerCategories(provider);
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("ParentID", typeof(int));
            table.Columns.Add("ID", typeof(int));
            // Columns are Name, ParentID, ID in that order, so this row is Name "Web", ParentID 1,
            // ID 7.
            table.Rows.Add("Web", 1, 7);

            // A row read in gives an item marked Unchanged, while AddNew appends a second item
            // marked Added.
            categories.CreateObjectFromDataRow(table.Rows[0]);
            categories.AddNew(new ServerCategory("Batch", 0, 7));

            Assert.Equal("Web", categories[0].Name);
            Assert.Equal(7, categories[0].ID);
            Assert.Equal(DataRowState.Unchanged, categories[0].RowState);
            Assert.Equal(DataRowState.Added, categories[1].RowState);
        }

        [Fact]
        public void DeploymentItemRowReadsBackWithItsUser()
        {
            DeploymentDataItems items = new DeploymentDataItems(new SQLDataProvider("localhost", "WFStore"));

            // The row GetData builds from an item is read back into an item with the same server
            // and user.
            items.CreateObjectFromDataRow(new DeploymentDataItem("web1", "CORP\\ann").GetData());

            Assert.Equal("web1", items[0].Server);
            Assert.Equal("CORP\\ann", items[0].UserName);
        }

        [Fact]
        public void UserRowsMapDatabaseRolesAndAccountNames()
        {
            Users users = new Users(new SQLDataProvider("localhost", "WFStore"));
            DataTable table = new DataTable();
            table.Columns.Add("MemberName", typeof(string));
            table.Columns.Add("FullName", typeof(string));
            table.Columns.Add("DbRole", typeof(string));
            // The roles differ in case ("administrators", "Operators") yet must map to Admin and
            // Operator; the first user's MemberName is kept as its store name, while
            // GetUserFromFullName drops the domain part of "CORP\ann" to give "ann".
            table.Rows.Add("CORP_ann", "CORP\\ann", "administrators");
            table.Rows.Add("bob", "bob", "Operators");

            users.CreateObjectFromDataRow(table.Rows[0]);
            users.CreateObjectFromDataRow(table.Rows[1]);

            Assert.Equal(RoleType.Admin, users[0].Role);
            Assert.Equal(RoleType.Operator, users[1].Role);
            Assert.Equal("ann", users[0].GetUserFromFullName());
            Assert.Equal("CORP_ann", users[0].DataStoreUserName);
            Assert.Equal("bob", users[1].GetUserFromFullName());
        }
    }
}
