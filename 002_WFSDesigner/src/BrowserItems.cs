using System.Drawing;
using System.IO;

namespace WFSDesigner
{
    /// <summary>
    /// One place of the Add Reference browser's "Look in" list: a special folder, a drive or a
    /// folder on the way to the current one, indented by LeftMargin under its parent. Tag marks
    /// the places that are no folder on disk ("Network", "Computer").
    /// </summary>
    public class BrowserComboItem
    {
        public string Text { get; set; }

        public Bitmap ItemBitmap { get; set; }

        public string Path { get; set; }

        public int LeftMargin { get; set; }

        public object Tag { get; set; }
    }

    /// <summary>
    /// One file or folder shown in the Add Reference browser's list.
    /// </summary>
    public class BrowserListItem
    {
        public BrowserListItem(FileSystemInfo info)
        {
            this.Info = info;
        }

        public FileSystemInfo Info { get; private set; }
    }
}
