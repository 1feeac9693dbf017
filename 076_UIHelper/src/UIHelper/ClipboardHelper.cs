/*
 * Turns a list of data rows into tab-separated text with a caption header line, and puts that text
 * on the clipboard as plain text. Items may be DataRow objects or IDataConverter objects that
 * supply one; any other item is skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL;
using System.Windows;


namespace UIHelper
{
    public static class ClipboardHelper
    {
        public static string CopyRowsToDataObject(IList selectedItems)
        {
            // Built by concatenation, and every field, captions included, is followed by a tab.
            // Example: columns A and B with one row (1, null) give "A\tB\t", a newline, "1\t\t", a
            // newline.
            string sb = string.Empty;
            int cnt = 0;
            foreach (var rw in selectedItems)
            {

                if (rw != null)
                {
                    DataRow dr = null;
                    if (rw is IDataConverter)
                    {
                        IDataConverter dc = (IDataConverter)rw;
                        dr = dc.GetData();
                    }
                    if (rw is DataRow)
                    {
                        dr = (DataRow)rw;
                    }
                    if (dr != null)
                    {


                        // cnt counts every item, null or not, so captions are written only when
                        // the first item yields a row, and they come from that row's table.
                        if (cnt == 0)
                        {
                            foreach (DataColumn col in dr.Table.Columns)
                            {
                                sb += col.Caption + "\t";
                            }
                            sb += Environment.NewLine;
                        }



                        foreach (var ite in dr.ItemArray)
                        {
                            if (ite == null)
                            {
                                sb += "\t";
                            }
                            else
                            {
                                sb += ite.ToString() + "\t";
                            }


                        }
                        sb += Environment.NewLine;
                    }

                }
                cnt++;
            }
            return sb;
        }

        public static void CopyRows(IList selectedItems)
        {

            DataObject dataObject = new DataObject();
            string data = CopyRowsToDataObject(selectedItems);
            dataObject.SetData(DataFormats.Text, data);
            Clipboard.SetDataObject(dataObject);


        }
    }
}
