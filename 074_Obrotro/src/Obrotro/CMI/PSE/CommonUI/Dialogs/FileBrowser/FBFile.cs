/*
 * Wraps one path in the file browser and derives what the browser shows for it, with a trailing
 * backslash marking a folder. LastElement builds and caches an item for the last path segment,
 * choosing its image by depth and extension. AsList builds and caches one indented item per
 * segment for a path drop-down, reusing that same item at the end. CompareTo orders folders before
 * files, then by that item's text ignoring case.
 */
using System;
using System.Collections;
using System.Globalization;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser
{
    internal class FBFile : IComparable
    {
        internal FBFile(string path)
        {
            // A null path becomes empty, so later members never see null; an empty path is not a
            // folder.
            if (path == null) path = "";
            m_fullPath = path;
        }

        public bool IsFolder
        {
            get { return m_fullPath.EndsWith("\\"); }
        }

        public string FullPath
        {
            get { return m_fullPath; }
        }

        public override string ToString()
        {
            return FullPath;
        }

        public ImageComboBoxItem LastElement
        {
            get
            {
                if (m_lastElement == null)
                {
                    char[] sep = new char[] { '\\' };

                    string[] parts = m_fullPath.Split(sep);
                    string res = "";
                    int count = 0;
                    // Walks segments from the end, skipping empty ones left by doubled or trailing
                    // backslashes, keeping the last named segment as the text and counting at most
                    // three segments. Example: \\srv\share\a.exe gives res a.exe and stops at
                    // count 3 on srv.
                    for (int i = parts.Length - 1; i >= 0; --i)
                    {
                        if (parts[i].Length != 0)
                        {
                            if (res.Length == 0) res = parts[i];
                            ++count;
                            if (count == 3) break;
                        }
                    }

                    m_lastElement = new ImageComboBoxItem(res, 2);

                    // Depth picks the image: one segment or none gives 8, two give 7, and three or
                    // more give 1 for a folder or an extension-based image for a file.
                    if (count <= 1) m_lastElement.ImageIndex = 8;
                    else if (count == 2) m_lastElement.ImageIndex = 7;
                    else if (this.IsFolder) m_lastElement.ImageIndex = 1;
                    else
                    {
                        try
                        {
                            // Other extensions keep image 2 from the constructor, and so does a
                            // name with invalid path characters, which makes GetExtension throw.
                            switch (System.IO.Path.GetExtension(res.ToLower(CultureInfo.CurrentCulture)))
                            {
                                case ".exe":
                                    m_lastElement.ImageIndex = 3;
                                    break;
                                case ".dll":
                                    m_lastElement.ImageIndex = 4;
                                    break;
                                case ".msi":
                                case ".msp":
                                    m_lastElement.ImageIndex = 5;
                                    break;
                                case ".adf":
                                case ".wfs":
                                    m_lastElement.ImageIndex = 6;
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (ArgumentException)
                        { //Handles invalid path characters
                        }
                    }
                }
                return m_lastElement;
            }
        }

        public IList AsList()
        {
            if (m_list == null)
            {
                char[] sep = new char[] { '\\' };
                string[] parts = FullPath.Split(sep);

                m_list = new ArrayList(parts.Length);

                int indent = 0;
                int i = 0;
                for (; i < parts.Length - 1; ++i)
                {
                    if (parts[i].Length != 0) { m_list.Add(new ImageComboBoxItem(parts[i], 8, indent++)); break; }
                }
                // If the loop above found nothing, i already equals parts.Length - 1, so this skip
                // moves past the end and the next loops do nothing.
                ++i;
                for (; i < parts.Length - 1; ++i)
                {
                    if (parts[i].Length != 0) { m_list.Add(new ImageComboBoxItem(parts[i], 7, indent++)); break; }
                }
                ++i;
                for (; i < parts.Length - 1; ++i)
                {
                    if (parts[i].Length != 0) m_list.Add(new ImageComboBoxItem(parts[i], 1, indent++));
                }

                // A trailing backslash leaves this part empty, so a folder path ends with its last
                // named segment at image 1 instead of the LastElement item. Example:
                // \\srv\share\a.exe gives srv (8, indent 0), share (7, indent 1), a.exe (3, indent
                // 2).
                string last = parts[parts.Length - 1];
                if (last.Length != 0)
                {
                    ImageComboBoxItem c = this.LastElement;
                    // LastElement is cached, so this indent is set on the same item that CompareTo
                    // and other callers see.
                    c.IndentLevel = indent;
                    m_list.Add(c);
                }

                m_list.TrimToSize();
            }

            return m_list;
        }

        private string m_fullPath = "";
        private ImageComboBoxItem m_lastElement;
        private ArrayList m_list;

        private CaseInsensitiveComparer comp = CaseInsensitiveComparer.Default;

        #region IComparable Members

        public int CompareTo(object obj)
        {
            FBFile other = obj as FBFile;
            // Null or a non-FBFile argument sorts after this file.
            if (other == null) return -1;

            // A folder against a file gives -1, so folders list first.
            if (this.IsFolder == other.IsFolder)
                return comp.Compare(this.LastElement.Text, (other).LastElement.Text);
            else if (!this.IsFolder) return 1;
            return -1;
        }

        #endregion
    }
}
