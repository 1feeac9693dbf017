/*
 * Represents a project tree entry for a source file whose icon depends on the file extension.
 * Names ending in .cs or .vb, matched case-insensitively, get their language icons, and any other
 * name gets a generic file icon.
 */
using System;
using DAL;
using WFSDesignerLibrary.Properties;
using System.Windows.Media;
using System.Windows;
using System.ComponentModel;
using System.Drawing;

namespace WFSDesignerLibrary
{
    public class ProjectCodeFile : ProjectEntry
    {
        public ProjectCodeFile() { }
        public ProjectCodeFile(String path)
            : base(path)
        { }

        /// <summary>
        /// Hidden from property grids.
        /// </summary>
        [Browsable(false)]
        public override System.Windows.Media.ImageSource TreeImage
        {

            // Recomputed on every read and also stored in treeImage. ToTreeImage converts the
            // System.Drawing bitmap from Resources into the WPF ImageSource this property returns.
            get
            {
                Bitmap b = null;
                if (Name.EndsWith(".cs", StringComparison.InvariantCultureIgnoreCase))
                {
                    b = Resources.VSProject_CSCodefile;
                }
                else
                {
                    if (Name.EndsWith(".vb", StringComparison.InvariantCultureIgnoreCase))
                    {
                        b = Resources.VSProject_VBCodefile;
                    }
                    else
                    {
                        b = Resources.VSProject_genericfile;
                    }
                }

                treeImage = ToTreeImage(b);
                return treeImage;

            }
        }
    }
}
