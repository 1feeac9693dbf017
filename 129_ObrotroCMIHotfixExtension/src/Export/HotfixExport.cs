/*
 * Exports collections of CMO objects to a file as tab-separated text, comma-separated values or a
 * simple HTML page. ExportWorker picks a writer from the file extension and opens the file. For
 * each non-empty collection it reads the properties marked with CmiDetailColumnAttribute by
 * reflection and orders them by column number. Every writer gets the same call order:
 * BeginDocument once; then, for each table, BeginTable with the header cells, TableEntry once per
 * object and EndTable; and finally EndDocument. CmoProperty carries one cell's property name,
 * localised header and raw value from the worker to the writers.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
using System.Web;
using System.Web.UI;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension;


namespace Obrotro.CMI.HotfixExtension.Export
{
    /// <summary>
    /// Writes the export as text: a title and two blank lines, then for each table a caption line,
    /// a header row and data rows whose cells are each followed by a tab.
    /// </summary>
    public class CmoTextWriter : IExportWriter
    {
        TextWriter m_writer;

        public CmoTextWriter()
        {
        }

        #region IExportWriter Members

        public bool BeginDocument(TextWriter stream, string title)
        {
            // Keeps the caller's stream for all later calls without closing it, so BeginDocument
            // must run before any other member.
            m_writer = stream;
            m_writer.WriteLine(title);
            m_writer.WriteLine();
            m_writer.WriteLine();
            return true;
        }

        public bool EndDocument()
        {
            return true;
        }

        public bool BeginTable(string columnTitle, System.Collections.ICollection columns)
        {
            m_writer.WriteLine(columnTitle);

            // Each header cell is the property's localised name followed by a tab. For example,
            // columns Name and Size give Name, tab, Size, tab on one line.
            foreach (CmoProperty property in columns)
            {
                m_writer.Write(property.LocalizedName);
                m_writer.Write("\t");
            }
            m_writer.WriteLine();

            return true;
        }

        public bool TableEntry(System.Collections.ICollection columnsEntry)
        {
            foreach (CmoProperty property in columnsEntry)
            {
                // A null property value is written as an empty cell.
                m_writer.Write(Convert.ToString(property.Value));
                m_writer.Write("\t");
            }
            m_writer.WriteLine();

            return true;
        }

        public bool EndTable()
        {
            // Two blank lines separate a table from whatever follows it.
            m_writer.WriteLine();
            m_writer.WriteLine();

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Same layout as the text writer, but cells are separated by commas and data values pass
    /// through Quote.
    /// </summary>
    public class CsvWriter : IExportWriter
    {
        TextWriter m_writer;

        public CsvWriter()
        {
        }

        #region IExportWriter Members

        public bool BeginDocument(TextWriter stream, string title)
        {
            m_writer = stream;
            m_writer.WriteLine(title);
            m_writer.WriteLine();
            m_writer.WriteLine();
            return false;
        }

        public bool EndDocument()
        {
            return true;
        }

        public bool BeginTable(string columnTitle, ICollection columns)
        {
            m_writer.WriteLine(columnTitle);

            foreach (CmoProperty property in columns)
            {
                m_writer.Write(property.LocalizedName);
                m_writer.Write(",");
            }
            m_writer.WriteLine();

            return true;
        }

        public bool TableEntry(ICollection columnsEntry)
        {
            foreach (CmoProperty property in columnsEntry)
            {
                // Convert.ToString turns a null value into an empty string, so Quote never
                // receives null here.
                m_writer.Write(Quote(Convert.ToString(property.Value)));
                m_writer.Write(",");
            }
            m_writer.WriteLine();

            return true;
        }

        public bool EndTable()
        {
            m_writer.WriteLine();
            m_writer.WriteLine();

            return true;
        }
        #endregion

        /// <summary>
        /// Wraps a value in double quotes only when it holds a comma, a quote or a line break,
        /// doubling any quote inside. Example: a,b becomes "a,b" and say "hi" becomes "say ""hi""",
        /// while abc is returned unchanged.
        /// </summary>
        private static string Quote(string value)
        {
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }

    /// <summary>
    /// Drives a whole export. The constructor fixes the output file, title, writer kind and list of
    /// CMO collections, and Export writes them all in one call.
    /// </summary>
    public class ExportWorker
    {

        private string m_filename;
        private string m_title;
        private System.Collections.ArrayList m_listOfICmoCollections;
        IExportWriter m_writer;

        public ExportWorker(string filename, string title, System.Collections.ArrayList listOfICmoCollections)
        {
            m_filename = filename;
            m_title = title;
            // The extension test ignores case: .htm and .html choose HTML, and .csv chooses CSV.
            // Every other name, including .txt and names without an extension, falls back to the
            // tab-separated text writer.
            if (m_filename.ToLower().EndsWith(".htm") || (m_filename.ToLower().EndsWith(".html")))
            {
                m_writer = new HtmlWriter();
            }
            else if (m_filename.ToLower().EndsWith(".csv"))
            {
                m_writer = new CsvWriter();
            }
            else if (m_filename.ToLower().EndsWith(".txt"))
            {
                m_writer = new CmoTextWriter();
            }
            else
            {
                m_writer = new CmoTextWriter();
            }
            m_listOfICmoCollections = listOfICmoCollections;
        }

        public bool Export()
        {
            StreamWriter outputStream = null;

            try
            {
                // Creates or overwrites the file, encoding it with Encoding.Default.
                outputStream = new StreamWriter(m_filename, false, System.Text.Encoding.Default);
            }
            catch (Exception ex)
            {
                // When the file cannot be created, the error is logged, a localised message is
                // shown, and Export returns false without writing anything.
                HotfixExtension.Trace.LogErrMsg("Export failed to create file  {0}", ex.ToString());
                string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                string msg = LocalisedString.Load("Hotfix_Global_", "$ErrorExportFileFailure");
                CtxMessageBox.Show(msg, title, CtxButton.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // From here Export returns true once all tables are written. The writers' boolean
            // results do not change it.
            m_writer.BeginDocument(outputStream, m_title);

            foreach (CollectionOfICmo collectionOfICmo in m_listOfICmoCollections)
            {
                // Empty collections produce no table at all, not even a caption.
                if (collectionOfICmo.Count > 0)
                {
                    // Get the CMO column data.
                    SortedList columnData = GetColumnInfo(collectionOfICmo[0]);
                    // The caption comes from the first object's type name and the header cells
                    // from that object's columns.
                    m_writer.BeginTable(collectionOfICmo[0].CboType.LocalisedName,
                                        columnData.Values);

                    // Fill the table contents (data)
                    foreach (CmiInterface.ICmo component in collectionOfICmo)
                    {
                        // Column data is rebuilt by reflection for each object, and the first
                        // object, already used for the header, also becomes the first data row.
                        columnData = GetColumnInfo(component);
                        m_writer.TableEntry(columnData.Values);
                    }

                    m_writer.EndTable();
                }
            }

            m_writer.EndDocument();
            // Closing the stream flushes the buffered text to the file. None of the writers closes
            // it themselves.
            outputStream.Close();
            return true;
        }

        /// <summary>
        /// Collects one CmoProperty per public property carrying CmiDetailColumnAttribute, keyed by
        /// its column number as a string. SortedList orders those keys as text, so columns 1, 2 and
        /// 10 come out as 1, 10, 2.
        /// </summary>
        private SortedList GetColumnInfo(Obrotro.CMI.CmiInterface.ICmo cmo)
        {
            SortedList sortedList = new SortedList();

            PropertyInfo[] properties = cmo.GetType().GetProperties();

            foreach (PropertyInfo property in properties)
            {
                // Inherited attributes count too. A property without the attribute is skipped, and
                // of several matching attributes only the first is used.
                CmiInterface.CmiDetailColumnAttribute[] colAttribute = property.GetCustomAttributes(typeof(CmiInterface.CmiDetailColumnAttribute), true) as CmiInterface.CmiDetailColumnAttribute[];
                if (colAttribute.Length > 0)
                {
                    // get Localised name
                    string localizedName = HotfixExtension.Extension.GetLocalisedStringForID(colAttribute[0].ColumnLocalisedNameID);
                    // Two properties with the same column number share a key, so the one
                    // enumerated later replaces the earlier.
                    sortedList[colAttribute[0].ColumnNumber.ToString()] = new CmoProperty(property.Name, localizedName, property.GetValue(cmo, null));
                }
            }
            return sortedList;
        }
    }
    /// <summary>
    /// Writes the export as an HTML page with one bordered table per collection, each inside a
    /// paragraph and preceded by a bold caption.
    /// </summary>
    public class HtmlWriter : IExportWriter
    {
        private System.Web.UI.HtmlTextWriter m_writer;
        private string m_title;
        public HtmlWriter()
        {
        }
        #region IExportWriter Members

        public bool BeginDocument(TextWriter stream, string title)
        {
            // Wraps the caller's stream, indenting three spaces per level. The stream itself stays
            // owned by the caller.
            m_writer = new System.Web.UI.HtmlTextWriter(stream, "   ");
            m_title = title;
            m_writer.WriteFullBeginTag("html");
            m_writer.WriteLine();
            m_writer.WriteLine();
            m_writer.WriteFullBeginTag("head");
            m_writer.WriteLine();
            m_writer.WriteFullBeginTag("title");
            m_writer.Write(title);
            m_writer.WriteEndTag("title");
            m_writer.WriteLine();
            m_writer.WriteEndTag("head");
            m_writer.WriteLine();
            m_writer.WriteLine();
            m_writer.WriteFullBeginTag("body");
            m_writer.WriteLine();
            return true;
        }

        public bool EndDocument()
        {
            m_writer.WriteEndTag("body");
            m_writer.WriteLine();
            m_writer.WriteEndTag("html");
            return true;
        }

        public bool BeginTable(string columnTitle, ICollection columns)
        {
            // Indent rises four times and falls once here, leaving the rows three levels deeper.
            // EndTable takes those three back and TableEntry ends at the level it started, so
            // these calls must stay paired.
            m_writer.Indent++;
            m_writer.WriteFullBeginTag("p");
            m_writer.WriteLine();
            m_writer.Indent++;
            m_writer.WriteFullBeginTag("b");
            m_writer.Write(columnTitle);
            m_writer.WriteEndTag("b");
            m_writer.WriteLine();
            m_writer.WriteBeginTag("table");
            m_writer.WriteAttribute("border", "1");
            m_writer.WriteAttribute("cellspacing", "1");
            m_writer.WriteAttribute("cellpadding", "3");
            // The table's opening tag is closed by hand because WriteBeginTag leaves it open for
            // the attributes written above.
            m_writer.Write('>');
            m_writer.WriteLine();
            m_writer.Indent++;
            m_writer.WriteFullBeginTag("tr");
            m_writer.WriteLine();
            m_writer.Indent++;

            foreach (CmoProperty property in columns)
            {
                m_writer.WriteFullBeginTag("th");
                m_writer.WriteLine();
                m_writer.Indent++;
                m_writer.WriteLine(property.LocalizedName);
                m_writer.Indent--;
                m_writer.WriteEndTag("th");
                m_writer.WriteLine();
            }
            m_writer.Indent--;
            m_writer.WriteEndTag("tr");
            m_writer.WriteLine();
            return true;
        }

        /// <summary>
        /// Emits one row with a td cell per property, each value on its own indented line. A null
        /// value becomes an empty cell.
        /// </summary>
        public bool TableEntry(ICollection columnsEntry)
        {
            m_writer.WriteFullBeginTag("tr");
            m_writer.WriteLine();
            m_writer.Indent++;

            foreach (CmoProperty property in columnsEntry)
            {
                m_writer.WriteFullBeginTag("td");
                m_writer.WriteLine();
                m_writer.Indent++;
                m_writer.WriteLine(Convert.ToString(property.Value));
                m_writer.Indent--;
                m_writer.WriteEndTag("td");
                m_writer.WriteLine();
            }
            m_writer.Indent--;
            m_writer.WriteEndTag("tr");
            m_writer.WriteLine();
            return true;
        }

        public bool EndTable()
        {
            m_writer.Indent--;
            m_writer.WriteEndTag("table");
            m_writer.WriteLine();
            m_writer.Indent--;
            m_writer.WriteEndTag("p");
            m_writer.WriteLine();
            m_writer.Indent--;
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Read-only holder for one exported cell. The writers read LocalizedName for header cells and
    /// Value for data cells.
    /// </summary>
    public class CmoProperty
    {
        private string m_name;
        private string m_localizedName;
        private object m_value;

        public CmoProperty(string name, string localizedName, object objectValue)
        {
            m_name = name;
            m_localizedName = localizedName;
            m_value = objectValue;
        }

        public string Name { get { return m_name; } }
        public string LocalizedName { get { return m_localizedName; } }
        public object Value { get { return m_value; } }

    }

}
