using System;
using System.Drawing;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Serialization;

namespace Obrotro.WorkflowStudio.CustomActivities
{
    /// <summary>
    /// The snippet pieces: a Snippet is a saved group of activities, SnippetActivity the toolbox
    /// class behind every snippet and SnippetToolboxItem what creates its activities.
    /// </summary>
    public static partial class CustomActivity
    {
        /// <summary>
        /// A saved group of activities: its markup (the Xoml element), a name, a description and a
        /// picture of the group, kept as Snippet elements in the user's snippets file.
        /// </summary>
        public class Snippet
        {
            private Bitmap bmp;

            [XmlAttribute]
            public string Id { get; set; }

            public string Name { get; set; }

            public string Description { get; set; }

            /// <summary>The activities' markup, inside an element named Xoml.</summary>
            public XmlElement Xoml { get; set; }

            /// <summary>The picture, stored in the file as PNG bytes.</summary>
            [XmlIgnore]
            public Bitmap Bmp
            {
                get { return bmp; }
                set { bmp = value; }
            }

            [XmlElement("Bmp")]
            public byte[] BmpData
            {
                get
                {
                    if (bmp == null)
                    {
                        return null;
                    }
                    using (MemoryStream stream = new MemoryStream())
                    {
                        bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        return stream.ToArray();
                    }
                }
                set
                {
                    bmp = (value == null || value.Length == 0) ? null : new Bitmap(new MemoryStream(value));
                }
            }

            /// <summary>The picture for WPF image controls, or null without one.</summary>
            [XmlIgnore]
            public ImageSource BmpSource
            {
                get
                {
                    byte[] data = BmpData;
                    if (data == null)
                    {
                        return null;
                    }
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = new MemoryStream(data);
                    image.EndInit();
                    return image;
                }
            }

            /// <summary>The name, as lists of snippets show it.</summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
