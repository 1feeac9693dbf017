/*
 * Tests how a query result returned as persisted recordset XML becomes a typed DataTable. The
 * conversion method is private, so the helper reaches it by reflection and rethrows its real
 * exception. The test can then check both the parsed table and the error raised for text that is
 * not XML.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Xunit;

namespace ReportCentre.Tests
{
    public class ReportLibTests
    {
        /// <summary>
        /// Three columns: c1 carries an rs:name, so its table column is named "Cpu Load". The
        /// second row has only Server, so its other cells must come out as DBNull.
        /// </summary>
        private const string Rowset =
            "<xml xmlns:s='uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882' xmlns:dt='uuid:C2F41010-65B3-11d1-A29F-00AA00C14882' xmlns:rs='urn:schemas-microsoft-com:rowset' xmlns:z='#RowsetSchema'>" +
            "<s:Schema id='RowsetSchema'><s:ElementType name='row' content='eltOnly'>" +
            "<s:AttributeType name='Server'><s:datatype dt:type='string'/></s:AttributeType>" +
            "<s:AttributeType name='c1' rs:name='Cpu Load'><s:datatype dt:type='int'/></s:AttributeType>" +
            "<s:AttributeType name='Sampled'><s:datatype dt:type='dateTime'/></s:AttributeType>" +
            "</s:ElementType></s:Schema>" +
            "<rs:data><z:row Server='srv1' c1='42' Sampled='2006-03-01T10:30:00'/><z:row Server='srv2'/></rs:data></xml>";

        private static void Load(string xml, DataSet ds)
        {
            // Creates the query object without running any constructor, since only the private
            // conversion method is used.
            object query = FormatterServices.GetUninitializedObject(typeof(QueryRMLocalDB));
            MethodInfo method = typeof(QueryRMLocalDB).GetMethod("XMLStringToDataTable", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                method.Invoke(query, new object[] { xml, ds, "Load" });
            }
            catch (TargetInvocationException e)
            {
                // Unwraps the reflection wrapper so Assert.Throws sees the conversion's own
                // exception type.
                throw e.InnerException;
            }
        }

        [Fact]
        public void RemoteQueryResult_PersistedRecordsetBecomesATypedTable()
        {
            DataSet ds = new DataSet();
            Load(Rowset, ds);

            DataTable table = ds.Tables["Load"];
            Assert.Equal(2, table.Rows.Count);
            // Column types come from each dt:type in the schema, not from the attribute text.
            Assert.Equal(typeof(int), table.Columns["Cpu Load"].DataType);
            Assert.Equal(42, table.Rows[0]["Cpu Load"]);
            Assert.Equal(new DateTime(2006, 3, 1, 10, 30, 0), table.Rows[0]["Sampled"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["Cpu Load"]);

            QueryRMLocalDB.QueryRMLocalDBException error = Assert.Throws<QueryRMLocalDB.QueryRMLocalDBException>(() => Load("not xml", new DataSet()));
            Assert.Equal(QueryRMLocalDB.QueryRMLocalDBException.Reason.InvalidXMLReturned, error.Cause);
        }
    }
}
