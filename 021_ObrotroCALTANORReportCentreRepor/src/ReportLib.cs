using System;
using System.Text;
using System.IO;
using System.Globalization;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Collections;
using System.Reflection;
using System.Resources;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using ObjectSelection = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSelection;
using SelectedObject = Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.SelectedObject;


namespace Obrotro.CMI.ReportCentre.ReportTypes.ReportLib
{
    /// <summary>
    /// Provides extra functionality to common report parameters that don't nicely fit with the ReportParam class.
    /// </summary>
    public class ReportParams
    {
        /// <summary>
        /// Processes an <see cref="ObjectSelection"/> and gets the item for each farm object in that selection, regardless of whether it is in a folder.
        /// </summary>
        /// <param name="selection">The highest-level selection for a report. Make sure this is the right selection and is for a farm object rather than the date/time selector.</param>
        /// <param name="tbl">A <see cref="DataTable"/> object to which the selection is to be added.</param>
        /// <param name="removeFilteredApps">Determines whether filtered apps should be removed from the table</param>
        /// <param name="proxyType">The type object of the proxy class being used to filter apps.  If removeFilteredApps is set, then this must be non-null and support the IsFilteredApp method</param>
        public static void AddSelectionToTable(ObjectSelection selection, DataTable tbl, bool removeFilteredApps, Type proxyType)
        {
            ArrayList items = ReportParams.ProcessObjectSelection(selection, removeFilteredApps, proxyType);
            if (items == null)
            {
                return;
            }
            // Only enable Filtering if Proxy type supports IsFilteredApp method.
            if (removeFilteredApps)
            {
                // removeFilteredApps was passed by value to ProcessObjectSelection, so the same
                // check is repeated here. Without it, a null proxyType would be dereferenced
                // below.
                if (proxyType == null || proxyType.GetMethod("IsFilteredApp") == null)
                {
                    removeFilteredApps = false;
                }
            }
            SelectedObject[] objectsInSelection = selection.Selection;
            int i = 0;
            foreach (ArrayList thisItem in items)
            {
                // Create a new row for this rep object
                DataRow row = tbl.NewRow();
                // Ensure we include the top level object
                if (thisItem == null)
                {
                    // i indexes Selection in step with items, which works because
                    // ProcessObjectSelection adds exactly one entry per top-level object, in the
                    // same order.
                    SelectedObject selObj = objectsInSelection[i];
                    if (removeFilteredApps)
                    {
                        bool bFilteredApp = false;
                        try
                        {
                            // A MissingMethodException leaves bFilteredApp false, so the object is
                            // kept in the table.
                            bFilteredApp = (bool)proxyType.InvokeMember("IsFilteredApp",
                                BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance,
                                null, selObj, null);
                        }
                        catch (MissingMethodException)
                        {
                        }
                        if (! bFilteredApp)
                        {
                            // row[0] is set to a string, so the table's first column must accept
                            // strings.
                            row[0] = ReportParams.FarmRelativeName(selObj.FullName);
                            tbl.Rows.Add(row);
                        }
                    }
                    else
                    {
                        row[0] = ReportParams.FarmRelativeName(selObj.FullName);
                        tbl.Rows.Add(row);
                    }
                }
                else
                {
                    // A folder gets one summary row, such as "Apps/Office/  (3)", where the number
                    // counts the distinct unfiltered children found for it. The children get no
                    // rows of their own, and the folder row is added even when the count is zero.
                    row[0] = ReportParams.FarmRelativeName(objectsInSelection[i].FullName) + "/  (" + thisItem.Count + ")";
                    tbl.Rows.Add(row);
                }
                i++;
            }

            // This marks the new rows as Unchanged so that the table does not report them as
            // pending additions.
            tbl.AcceptChanges();
        }

        /// <summary>
        /// Processes an <see cref="ObjectSelection"/> and gets the item for each farm object in that selection, regardless of whether it is in a folder.
        /// </summary>
        /// <param name="selection">The highest-level selection for a report. Make sure this is the right selection and is for a farm object rather than the date/time selector.</param>
        /// <param name="tbl">A <see cref="DataTable"/> object to which the selection is to be added.</param>
        public static void AddSelectionToTable(ObjectSelection selection, DataTable tbl)
        {
            ReportParams.AddSelectionToTable(selection, tbl, false, null);
        }

        
        /// <summary>
        /// Generates a string suitable for printing when a report was generated.
        /// </summary>
        /// <param name="time">Time to format</param>
        /// <returns>A string in the format 3/21/2005 5:20:37 PM +08:00</returns>
        public static string FormatGenerationTime(DateTime time)
        {
            string s = time.ToString();
            // If time is already UTC, ToUniversalTime returns the same value, so the bias is zero
            // and the suffix is " +00:00".
            DateTime utc = time.ToUniversalTime();
            if (time >= utc) { s += " +"; } else { s += " -"; }
            TimeSpan bias = time - utc;
            // Duration() removes the sign, and the first five characters of the TimeSpan text are
            // hh:mm. An 8 hour bias gives "08:00:00", which becomes "08:00". This relies on the
            // bias being under a day, so that no day part is printed.
            s += bias.Duration().ToString().Substring(0, 5);
            return s;
        }

        /// <summary>
        /// Generates a string suitable for printing when a report was generated.
        /// </summary>
        /// <param name="localTime">Local time to format</param>
        /// <param name="utcBias">Bias between utc and local time (utc minus local). Negative is <b>ahead</b> of utc time (eg. Australia), Positive is <b>behind</b> (eg. US)</param>
        /// <returns>A string in the format 3/21/2005 5:20:37 PM +08:00</returns>
        public static string FormatGenerationTime(DateTime localTime, TimeSpan utcBias)
        {
            // Hours and minutes are each padded to two digits and joined by the culture's time
            // separator. A 5h30m bias under a ":" separator prints "05:30". Math.Abs makes the
            // digits unsigned, so the sign comes only from the second argument.
            return string.Format("{0} {1}{2:D2}{4}{3:D2}", localTime.ToString(), utcBias<=TimeSpan.Zero ? "+" : "-", Math.Abs(utcBias.Hours), Math.Abs(utcBias.Minutes), DateTimeFormatInfo.CurrentInfo.TimeSeparator);
        }

        /// <summary>
        /// Strips the first two elements of a full display name and returns it, to get the name as it appears in the Hypervisor or Farm name.
        /// </summary>
        /// <param name="objectFullName">The full name of the object (as found in the fullName item of the ObjectSelection)</param>
        /// <returns>Farm-relative name</returns>
        public static string FarmRelativeName(string objectFullName)
        {
            // This drops everything up to and including the second "/". For example,
            // "Farm/Zone/Apps/Word" gives "Apps/Word". With one slash only the part after it is
            // kept, and with no slash IndexOf gives -1, so the whole string comes back unchanged.
            string farmless = objectFullName.Substring(objectFullName.IndexOf("/") + 1);
            string objOnly = farmless.Substring(farmless.IndexOf("/") + 1);
            return objOnly;
        }

        /// <summary>
        /// Processes an <see cref="ObjectSelection"/> and gets the item for each farm object in that selection, regardless of whether it is in a folder.
        /// </summary>
        /// <param name="selection">The highest-level selection for a report. Make sure this is the right selection and is for a farm object rather than the date/time selector.</param>
        /// <param name="removeFilteredApps">Determines whether filtered apps should be removed from the selection.</param>
        /// <param name="proxyType">The type object of the proxy class being used to filter apps.  If removeFilteredApps is set, then this must be non-null and support the IsFilteredApp method</param>
        /// <returns>An ArrayList containing an ArrayList for each of the top-level objects. Each ArrayList then contains selections that are within the relevant folder, or <code>null</code> if the top-level object was not a folder.</returns>
        public static ArrayList ProcessObjectSelection(ObjectSelection selection, bool removeFilteredApps, Type proxyType)
        {
            SelectedObject[] objects = selection.Selection;
            SelectedObject[] filteredObjects = selection.FilteredSelection;

            int count = objects.Length;

            if (count < 1)
            {
                // This returns null rather than an empty list when nothing is selected, so callers
                // must allow for a null result.
                return null;
            }

            // Only enable Filtering if Proxy type supports IsFilteredApp method.
            if (removeFilteredApps)
            {
                if (proxyType == null || proxyType.GetMethod("IsFilteredApp") == null)
                {
                    removeFilteredApps = false;
                }
            }

            // The list gets one entry per top-level object in selection order. Non-folders get a
            // null entry, and folders get a list of farm-relative child names.
            ArrayList retVal = new ArrayList(count);
            foreach (SelectedObject so in objects)
            {
                // If this selection is a folder, process all the items within.
                ArrayList thisItem = null;
                // The duplicate set is rebuilt for each top-level object, so an item is counted
                // once per folder. It can still be counted under two selected folders that
                // overlap.
                Hashtable visitedObjects = new Hashtable();
                // Only these two type names count as folders. Any other type is treated as a
                // single object with a null entry.
                if (so.TypeName.Equals("APPFOLDER") || so.TypeName.Equals("SERVERFOLDER"))
                {
                    thisItem = new ArrayList();
                    string myFolder = so.FullName + "/";
                    foreach (SelectedObject childObject in filteredObjects)
                    {
                        // The trailing slash in myFolder keeps a sibling such as "F/Folder10/x"
                        // out of "F/Folder1". The prefix test also takes items in nested
                        // subfolders, while the subfolder entries themselves are skipped, so only
                        // leaf objects are counted.
                        if (! childObject.TypeName.Equals("APPFOLDER") && ! childObject.TypeName.Equals("SERVERFOLDER") && childObject.FullName.StartsWith(myFolder))
                        {
                            // Don't count duplicates
                            if (! visitedObjects.ContainsKey(childObject.FullName))
                            {
                                // The name is recorded before the filter test, so a repeated entry
                                // for an app that was filtered out is skipped without calling
                                // IsFilteredApp again.
                                visitedObjects.Add(childObject.FullName, childObject.FullName);
                                if (removeFilteredApps)
                                {
                                    bool bFilteredApp = false;
                                    try
                                    {
                                        bFilteredApp = (bool)proxyType.InvokeMember("IsFilteredApp",
                                            BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance,
                                            null, childObject, null);
                                    }
                                    catch (MissingMethodException)
                                    {
                                    }
                                    if (!bFilteredApp)
                                    {
                                        thisItem.Add(ReportParams.FarmRelativeName(childObject.FullName));
                                    }
                                }
                                else
                                {
                                    thisItem.Add(ReportParams.FarmRelativeName(childObject.FullName));
                                }
                            }
                        }
                    }
                }
                retVal.Add(thisItem);
            }
            return retVal;
        }

        /// <summary>
        /// Processes an <see cref="ObjectSelection"/> and gets the item for each farm object in that selection, regardless of whether it is in a folder.
        /// </summary>
        /// <param name="selection">The highest-level selection for a report. Make sure this is the right selection and is for a farm object rather than the date/time selector.</param>
        /// <returns>An ArrayList containing an ArrayList for each of the top-level objects. Each ArrayList then contains selections that are within the relevant folder, or <code>null</code> if the top-level object was not a folder.</returns>
        public static ArrayList ProcessObjectSelection(ObjectSelection selection)
        {
            return ProcessObjectSelection(selection, false, null);
        }

        /// <summary>
        /// Check whether the given selections are valid or whether they have been invalidate and need to be reselected
        /// This is important because plugins may delete an app after a filter has been applied on it.
        /// </summary>
        /// <param name="selection">An array of ObjectSelection items.</param>
        /// <returns>Indicates if all the selections are still valid.</returns>
        public static bool SelectionsStillValid(params ObjectSelection[] selection)
        {
            // An empty array has nothing to fail on, so it counts as valid.
            foreach (ObjectSelection sel in selection)
            {
                // Return false if the selection was made but no FilteredSelection which 
                // is the real list of objects
                if (sel.FilteredSelection.Length < 1)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the User that will be printed in reports
        /// </summary>
        /// <returns>The user name</returns>
        public static string UserString()
        {
            string user = Environment.UserName;
            string domain = Environment.ExpandEnvironmentVariables("%USERDOMAIN%");
            if (domain != null && !domain.Equals(""))
            {
                return domain + "\\" + user;
            }
            return user;
        }
    } // ReportParams

    #region Xslt reports
    /// <summary>
    /// Provides a format, based on an XSL translation of XML data for reporting
    /// Protected memebers are XmlReportFormat-specific
    /// Dialogs should provide setting panels for the Xml stylesheet
    /// Template is XSL filename (id)
    /// </summary>
    [Serializable]
    public abstract class XsltReportFormat : ITemplatisedFormat
    {
        private string m_Template;
        /// <summary>
        /// The compiled transform is not serialized, so after deserialization it is null and is
        /// rebuilt from Template on first use.
        /// </summary>
        [NonSerialized]
        private XslCompiledTransform m_Transform;
        // Constructor
        /// <summary>
        /// Constructor - needs XSL template file
        /// </summary>
        /// <param name="xsltFile">Name of XSL template to use</param>
        protected XsltReportFormat(string xsltFile)
        {
            Template = xsltFile;
        }
        // Methods
        /// <summary>
        /// Provides string (class) identifier for this format
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return DirectoryName;
        }
        /// <summary>
        /// Transforms the input stream using an XSL transform, writes the transformed document out via TextWriter
        /// </summary>
        /// <param name="xmlInput">Stream of raw XML data</param>
        /// <param name="outputFileName">File to write XSL transformed output to.</param>
        /// <param name="arguments">New arguments for the XSLT</param>
        protected virtual void TransformXml(Stream xmlInput, string outputFileName, XsltArgumentList arguments)
        {
            XmlDocument inputDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the input are not
            // fetched.
            inputDoc.XmlResolver = null;
            inputDoc.Load(xmlInput);
            TransformXml(inputDoc, outputFileName, arguments);
        }
        /// <summary>
        /// Gets the object used to perform the transformation
        /// </summary>
        protected virtual XslCompiledTransform Transformer
        {
            get
            {
                if (m_Transform == null)
                {
                    m_Transform = new XslCompiledTransform();
                    // The stylesheet is compiled once per instance and reused until Template
                    // changes.
                    m_Transform.Load(Template);
                }
                return m_Transform;
            }
        }

        /// <summary>
        /// Transforms a document using an XSL transform, writes the transformed document out via TextWriter
        /// </summary>
        /// <param name="document">Stream of raw XML data</param>
        /// <param name="outputFileName">File to write XSL transformed output to.</param>
        /// <param name="arguments">New arguments for the XSLT</param>
        protected virtual void TransformXml(IXPathNavigable document, string outputFileName, XsltArgumentList arguments)
        {
            // Ensure that the decimal point character is translated into current culture
            if (arguments == null)
            {
                arguments = new XsltArgumentList();
            }
            // The caller's own value wins. The culture separator is only supplied when none was
            // given, for example "," under de-DE, so the stylesheet can format numbers to match.
            if (arguments.GetParam("decimal-point-char", "") == null)
            {
                arguments.AddParam("decimal-point-char", "", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            }

            // FileMode.Create overwrites an existing report, and FileShare.None keeps other
            // readers out until the transform ends.
            using (FileStream outputFile = new FileStream(outputFileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Transformer.Transform(document, arguments, outputFile);
                outputFile.Close();
            }
        }
        /// <summary>
        /// Transforms a document using an XSL transform, writes the transformed document out via TextWriter
        /// </summary>
        /// <param name="xmlInput">Stream of raw XML data</param>
        /// <param name="outputFileName">File to write XSL transformed output to.</param>
        protected virtual void TransformXml(Stream xmlInput, string outputFileName)
        {
            TransformXml(xmlInput, outputFileName, null);
        }

        // Properties
        /// <summary>
        /// Gets or sets the Template
        /// </summary>
        public string Template
        {
            get
            {
                return m_Template;
            }
            set
            {
                m_Template = value;
                // Clearing the cache makes the next access to Transformer load the new stylesheet
                // instead of the old one.
                m_Transform = null;
            }
        }
        /// <summary>
        /// Gets the base directory in which to save templates of this type.
        /// </summary>
        public abstract string DirectoryName
        {
            get;
        }
    } // Xslt Log Format
    /// <summary>
    /// Writes output in CSV format, ensures output is in ascii for compatibility
    /// </summary>
    /// <remarks></remarks>
    [Serializable]
    public abstract class CSVXsltReportFormat : XsltReportFormat
    {
        /// <summary>
        /// Constructor - needs XSL template file
        /// </summary>
        /// <param name="xsltFile">Name of XSL template to use</param>
        protected CSVXsltReportFormat(string xsltFile) : base(xsltFile)
        {
        }

        public override string DirectoryName
        {
            get
            {
                // This name also serves as the format's ToString value.
                return "CSV";
            }
        }

        /// <summary>
        /// Transforms a document using an XSL transform, writes the transformed document out as a byte stream
        /// </summary>
        /// <param name="xmlInput">Stream of raw XML data</param>
        /// <param name="outputFileName">File to write XSL transformed output to.</param>
        /// <param name="arguments">New arguments for the XSLT</param>
        protected override void TransformXml(Stream xmlInput, string outputFileName, XsltArgumentList arguments)
        {
            // Outline: Transform the Xml Document by setting arguments first,
            // Convert the result to ascii encoding to ensure we have a Csv file
            // for compatibility
            // Create byte streams
            FileStream outputFile = null;
            BinaryWriter writer = null;
            try
            {
                if (arguments == null)
                {
                    arguments = new XsltArgumentList();
                }
                // This mirrors the base class so that CSV output gets the same decimal separator
                // parameter.
                if (arguments.GetParam("decimal-point-char", "") == null)
                {
                    arguments.AddParam("decimal-point-char", "", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                }

                // Convert Xml Document to XmlDocument
                XmlDocument inputDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the input are not
                // fetched here either.
                inputDoc.XmlResolver = null;
                inputDoc.Load(xmlInput);
                // The whole transform result is held in memory before any bytes are written, so
                // the output file is only created after the transform succeeds.
                StringWriter stringWriter = new StringWriter();
                Transformer.Transform(inputDoc, arguments, stringWriter);

                // Want CSV to be Ascii encoded
                Encoding ascii = Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.ANSICodePage);
                Encoder asciiEncoder = ascii.GetEncoder();

                // Split data into lines.
                string output = stringWriter.ToString();
                // The text is split on LF and each piece gets CRLF appended, so the lines in the
                // file always end in CRLF.
                string[] transformedLines = output.Split('\n');

                outputFile = new FileStream(outputFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                writer = new BinaryWriter(outputFile);

                // Write data into output file, line by line
                // to ensure it is translated correctly
                foreach (string line in transformedLines)
                {
                    string modifiedLine = line + "\r\n";
                    char[] chars = modifiedLine.ToCharArray();
                    // Passing flush=true finishes each line on its own, so no encoder state
                    // carries over into the next line.
                    byte[] bytes = new byte[asciiEncoder.GetByteCount(chars, 0, chars.Length, true)];
                    asciiEncoder.GetBytes(chars, 0, chars.Length, bytes, 0, true);
                    writer.Write(bytes);
                }

            }
            catch (Exception)
            {
                // The output file is closed in the finally block before the exception propagates.
                throw;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
                if (outputFile != null)
                {
                    outputFile.Close();
                }
            }
        }
    } // CsvXslt Log Format
    
    #endregion // Xslt reports

}
