/*
 * Copies a named file out of an RSAM payload to a temporary text file, reads it as tab-separated
 * rows into a DataTable shaped like the target SQL table, and bulk-inserts those rows. LoadFile
 * drives the steps in order: CreateDataTable reads the table's schema, FillDataTable parses the
 * copy, and SqlBulkCopy writes the rows. ConnectionString must be set before LoadFile, since both
 * the schema query and the bulk copy use it.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using Obrotro.ObtaNo.Data;
using System.Globalization;
using RSAM;

namespace Obrotro.ObtaNo.Loader
{
    public class BulkLoad
    {
        string _connectionString;
        /// <summary>
        /// Left at 0 unless set, which SqlBulkCopy treats as no time limit.
        /// </summary>
        int _bulkCopyTimeout;

        public BulkLoad()
        {
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public int BulkCopyTimeout
        {
            get { return _bulkCopyTimeout; }
            set { _bulkCopyTimeout = value; }
        }

        /// <summary>
        /// Returns 1 whenever it returns, including when the payload has no variable named fileName
        /// and nothing is loaded; failures surface only as exceptions, after the temporary copy is
        /// removed.
        /// </summary>
        public int LoadFile(int instID, IPayload payload, string loadDir, string fileName, string tableName)
        {
            string tmpFile = "";

            try
            {
                //bug 139232!  You throw a exception if it does not exist!
                if (payload.Vars.HasVar(fileName) == true)
                {
                    RSAM.File xFile = payload.GetFile(fileName);

                    // For instID 7 and fileName "data" this gives loadDir\7_data.txt, so each
                    // instance gets its own copy.
                    tmpFile = loadDir + @"\" + instID + "_" + fileName + ".txt";

                    //bug 136151 - this upload crashes because file is held open for exclusive access.
                    System.IO.File.Copy(xFile.ObjectPath, tmpFile, true); //rename was biting me here

                    DataTable tableData = new DataTable();
                    CreateDataTable(tableName, ref tableData);

                    //Bug 142964 !  Localize
                    tableData.Locale = CultureInfo.InvariantCulture;

                    FillDataTable(tableData, tmpFile);

                    using (SqlBulkCopy bulkCopy = new SqlBulkCopy(_connectionString, SqlBulkCopyOptions.Default))
                    {
                        bulkCopy.DestinationTableName = tableName;
                        bulkCopy.BulkCopyTimeout = _bulkCopyTimeout;
                        bulkCopy.WriteToServer(tableData);
                    }
                }
            }
            finally
            {
                try
                {
                    // An empty tmpFile means no copy was made; delete errors are swallowed so they
                    // never replace an exception from the load.
                    if (tmpFile.Length > 0 && System.IO.File.Exists(tmpFile))
                    {
                        System.IO.File.Delete(tmpFile);
                    }
                }
                catch
                {
                }
            }

            return 1;
        }

        void CreateDataTable(string tableName, ref DataTable dt)
        {
            DBHelper dbHelper = new DBHelper();
            dbHelper.ConnectionString = _connectionString;

            // SchemaOnly returns column metadata without reading any rows.
            using (SqlDataReader dr = dbHelper.ExecuteReader(CommandType.Text, "SELECT * FROM " + tableName, CommandBehavior.SchemaOnly))
            {
                DataTable tableSchema = dr.GetSchemaTable();
                foreach (DataRow dataRow in tableSchema.Rows)
                {
                    DataColumn column = new DataColumn();
                    column.ColumnName = dataRow["ColumnName"].ToString();
                    // The schema's DataType entry holds a Type, whose ToString gives a full name
                    // such as "System.Int32" that GetType resolves back.
                    column.DataType = Type.GetType(dataRow["DataType"].ToString());
                    column.Unique = false;
                    dt.Columns.Add(column);
                }
            }
        }


        static void FillDataTable(DataTable dt, string fileName)
        {
            using (StreamReader sr = new StreamReader(fileName))
            {
                string line;
                // Read lines from the file until the end of 
                // the file is reached.
                while ((line = sr.ReadLine()) != null)
                {
                    string[] columns = line.Split('\t');

                    DataRow dr = dt.NewRow();
                    // Field i goes to column ordinal i, matching the schema order. For "5\t\tabc"
                    // column 1 is skipped and stays DBNull; a line with more fields than columns
                    // makes dr[i] throw.
                    for (int i = 0; i < columns.Length; i++)
                    {
                        if (columns[i].Length > 0)
                        {
                            dr[i] = columns[i];
                        }
                    }

                    dt.Rows.Add(dr);
                }
            }
        }
    }
}
