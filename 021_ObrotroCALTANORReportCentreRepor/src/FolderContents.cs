/*
 * Groups selected object paths by folder and turns the grouping into a two-column table.
 * ProcessSelection, which the selection-taking constructors also run, expands a selection through
 * ReportParams.ProcessObjectSelection, splits each returned path at its last slash and hands the
 * folder and object to AddToFolder. AddToFolder files them in a sorted list of sorted lists, and
 * ProduceTable reads that shared state under the same lock to build one row per folder.
 */
using System;
using System.Collections;
using System.Data;

namespace Obrotro.CMI.ReportCentre.ReportTypes.ReportLib
{
    /// <summary>
    /// Summary description for FolderContents.
    /// </summary>
    public class FolderContents
    {
        /// <summary>
        /// Maps the folder text, including its trailing slash, to a SortedList whose keys are the
        /// object names. The values stay null, so the inner list works as a sorted set.
        /// </summary>
        SortedList folderContents = new SortedList();

        public FolderContents()
        {
        }

        public  void  ProcessSelection(Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSelection objectSelection, bool removeContentApps, Type proxyType)
        {
            string obj = null;
            int index;
            string name = null;

            ArrayList selected = ReportParams.ProcessObjectSelection(objectSelection, removeContentApps, proxyType);

            // The selection comes back as a list of lists of path strings, and null inner lists
            // are skipped.
            foreach (ArrayList arrayList in selected)
            {
                if (arrayList == null)
                    continue;

                foreach (string val in arrayList)
                {
                    // Split at the last slash: "Apps/Office/Word" gives folder "Apps/Office/" and
                    // object "Word". With no slash the index is -1, so the folder is the empty
                    // string and the object is the whole value.
                    index = val.LastIndexOf("/");
                    obj = val.Substring(index + 1);
                    name = val.Substring(0, index + 1);
                    AddToFolder(name, obj);
                }
            }
        }

        public void ProcessSelection(Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSelection objectSelection)
        {
            ProcessSelection(objectSelection, false, null);
        }

        public FolderContents(Interface.CommonTypes.ObjectSelector.ObjectSelection objectSelection, bool removeContentApps, Type proxyType)
        {
            ProcessSelection(objectSelection, removeContentApps, proxyType);
        }

        public FolderContents(Interface.CommonTypes.ObjectSelector.ObjectSelection objectSelection)
        {
            ProcessSelection(objectSelection, false, null);
        }

        /// <summary>
        /// Creates the folder's list on first use. A repeated object name in the same folder is
        /// ignored, so the counts shown later are of distinct names.
        /// </summary>
        public void AddToFolder(string fname, string oname)
        {
            SortedList folder;
            lock (folderContents.SyncRoot)
            {
                if (this.folderContents.ContainsKey(fname))
                {
                    folder = (SortedList)folderContents[fname];
                    if (!folder.ContainsKey(oname))
                    {
                        folder.Add(oname, null);
                    }
                }
                else
                {
                    folder = new SortedList();
                    this.folderContents.Add(fname, folder);
                    folder.Add(oname, null);
                }
            }
        }

        public DataTable ProduceTable(string tableTitle, string folderColumn, string objectColumn)
        {
            //create contents table
            DataTable tbContents = new DataTable(tableTitle);
            int folderCol = tbContents.Columns.IndexOf(tbContents.Columns.Add(folderColumn, typeof(string)));
            int objectCol = tbContents.Columns.IndexOf(tbContents.Columns.Add(objectColumn, typeof(string)));

            string folder;
            SortedList objects;
            System.Text.StringBuilder objList;
            DataRow dr;
            lock (folderContents.SyncRoot)
            {
                foreach (object obj in folderContents.Keys)
                {
                    folder = (String)obj;
                    objects = (SortedList)folderContents[folder];
                    objList = new System.Text.StringBuilder();
                    dr = tbContents.NewRow();
                    // The folder cell shows the object count after two spaces, e.g. "Apps/Office/
                    // (3)".
                    dr[folderCol] = folder + "  (" + objects.Count + ")";

                    foreach (String aObject in objects.Keys)
                    {
                        objList.Append(aObject);
                        objList.Append(", ");
                    }

                    if (objList.Length != 0)
                    {
                        // Names are joined with ", " and the text is cut at the last comma to drop
                        // the trailing separator, so "A, B, " becomes "A, B".
                        dr[objectCol] = objList.ToString().Substring(0, objList.ToString().LastIndexOf(","));
                        tbContents.Rows.Add(dr);
                    }
                }
            }
            return tbContents;
        }
    }
}
