using System;
using System.IO;
using System.Collections.Generic;

using System.Drawing;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
    /// <summary>
    /// Reads the directory of an ICO stream and rebuilds chosen images as single-image Icons. The
    /// stream must stay open, seekable and positioned at the file's start when this is constructed.
    /// </summary>
    public class IconExtractor
    {
        /// <summary>
        /// This sub-class keeps track of the information in the first 6 bytes
        /// each icon file.  This is the header and includes how many icons there are
        /// as well as the type.
        /// </summary>
        private class IconDirectory
        {
            // Reserved (must be 0)
            private ushort idReserved;

            // Resource Type (1 for icons)
            private ushort idType;

            // How many images?
            private ushort idCount;

            public IconDirectory(Stream resourceStream)
            {
                // now read in the values from the resource stream
                BinaryReader br = new BinaryReader(resourceStream);

                // The three fields fill the 6-byte header, read little-endian. The reader is left
                // undisposed because disposing it would close the shared stream.
                idReserved = br.ReadUInt16();
                idType = br.ReadUInt16();
                idCount = br.ReadUInt16();
            }

            public ushort RESERVED
            {
                get
                {
                    return idReserved;
                }
            }

            public ushort TYPE
            {
                get
                {
                    return idType;
                }
            }

            public ushort COUNT
            {
                get
                {
                    return idCount;
                }
            }
        }

        /// <summary>
        /// Each icon file has one of these structures for each icon.  They are right after the
        /// directory and are of this structure size.  The number of structures encapsulated in the
        /// file can be calculated by taking the count from the icon directory.
        /// </summary>
        private class IconDirEntry
        {
            /// <summary>
            /// Width, in pixels, of the image
            /// </summary>
            private byte bWidth;
            
            /// <summary>
            /// Height, in pixels, of the image
            /// </summary>
            private byte bHeight;
            /// <summary>
            /// Number of colors in image (0 if >=8bpp)
            /// </summary>
            private byte bColorCount;
            private byte bReserved;

            private ushort wPlanes;   // Color Planes
            private ushort wBitCount; // Bits per pixel

            private uint dwBytesInRes;  // How many bytes in this resource?
            private uint dwImageOffset; // Where in the file is this image?

            public IconDirEntry(Stream resourceStream)
            {
                // now read in the values from the resource stream
                BinaryReader br = new BinaryReader(resourceStream);

                // Each entry takes 16 bytes: four single bytes, two UInt16 and two UInt32. In the
                // ICO format a width or height byte of 0 stands for 256.
                bWidth = br.ReadByte();
                bHeight = br.ReadByte();
                bColorCount = br.ReadByte();
                bReserved = br.ReadByte();
                wPlanes = br.ReadUInt16();
                wBitCount = br.ReadUInt16();
                dwBytesInRes = br.ReadUInt32();
                dwImageOffset = br.ReadUInt32();
            }

            public byte WIDTH
            {
                get
                {
                    return bWidth;
                }
            }

            public byte HEIGHT
            {
                get
                {
                    return bHeight;
                }
            }

            public byte NCOLORS
            {
                get
                {
                    return bColorCount;
                }
            }

            public ushort NPLANES
            {
                get
                {
                    return wPlanes;
                }
            }

            public ushort DEPTH
            {
                get
                {
                    return wBitCount;
                }
            }

            public uint NBYTES
            {
                get
                {
                    return dwBytesInRes;
                }
            }

            public uint OFFSET
            {
                get
                {
                    return dwImageOffset;
                }
            }
        }

        public IconExtractor(Stream stream)
        {
            iconStream = stream;
            // Entries follow the header directly, so COUNT entries fill bytes 6 to 6 + 16 × COUNT.
            // For example, 3 images end at byte 54.
            iconDir = new IconDirectory(iconStream);
            // A COUNT of 0 leaves the list empty, and every lookup then returns null.
            iconList = new List<IconDirEntry>(iconDir.COUNT);
            for (int i = 0; i < iconDir.COUNT; i++)
            {
                IconDirEntry entDir = new IconDirEntry(iconStream);
                iconList.Add(entDir);
            }
        }

        private Stream iconStream;
        private IconDirectory iconDir;
        private List<IconDirEntry> iconList;

        /// <summary>
        /// Requires exact width, height and bit depth, and the first match in file order wins.
        /// </summary>
        private bool FindIcon(Size size, int colorDepth, out int index)
        {
            index = iconList.FindIndex(delegate(IconDirEntry ent)
            {
                Size itemsize = new Size(ent.WIDTH, ent.HEIGHT);
                if (itemsize != size)
                {
                    return false;
                }
                if (ent.DEPTH != colorDepth)
                {
                    return false;
                }
                return true;
            });
            return index >= 0;
        }

        private Icon ExtractIcon(int index)
        {
            IconDirEntry ent = iconList[index];
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            
            // Writes a one-image ICO header: reserved 0, the source's type and a count of 1.
            ushort zero = 0;
            bw.Write(zero);
            bw.Write(iconDir.TYPE);
            
            ushort one = 1;
            bw.Write(one);
            
            bw.Write(ent.WIDTH);
            bw.Write(ent.HEIGHT);
            bw.Write(ent.NCOLORS);

            byte byte_zero = 0;
            // The entry's reserved byte is written as 0 whatever the source held.
            bw.Write(byte_zero);

            bw.Write(ent.NPLANES);
            bw.Write(ent.DEPTH);
            bw.Write(ent.NBYTES);
            // The 6 header bytes plus the 12 entry bytes written so far put Position at 18. Adding
            // the 4 bytes of this field gives 22, where the image data begins.
            uint theOffset = ((uint)(ms.Position) + 4);
            bw.Write(theOffset);

            byte[] data = new byte[ent.NBYTES];
            // Moves the source stream's Position; anything else reading the same stream sees it
            // changed.
            iconStream.Position = (long)ent.OFFSET;
            iconStream.Read(data, 0, (int)ent.NBYTES);
            bw.Write(data);

            bw.Flush();

            // Rewound so Icon reads the rebuilt file from its start.
            ms.Position = 0;

            return new Icon(ms);
        }

        /// <summary>
        /// This method returns the number of icons encapsulated in 
        /// this class.
        /// </summary>
        public int COUNT
        {
            get
            {
                return iconDir.COUNT;
            }
        }


        /// <summary>
        /// This method looks for and extracts an icon out of the file 
        /// stream that was passed into the constructor of this class.
        /// </summary>
        /// <param name="size">The size of the icon to return</param>
        /// <param name="colordepth">The color depth of the icon to return.
        /// Some standard values are 1, 4, 8, 16, or 32.</param>
        /// <returns>Returns an icon if the exact size and color depth are 
        /// found.  If not then it returns null.</returns>
        public Icon GetIcon(Size size, int colordepth)
        {
            int index;
            if (!FindIcon(size, colordepth, out index))
            {
                return null;
            }

            return ExtractIcon(index);
        }

        /// <summary>
        /// This method looks for an icon with the best fit for using on the default 
        /// screen resolution.  The method calls other methods in an order that is 
        /// seen as being best to scale up or down.
        /// </summary>
        /// <param name="size">The desired size of the icon</param>
        /// <param name="colorDepth">The desired color depth of the icon</param>
        /// <returns>Returns an icon of the same width if there is one, otherwise the
        /// closest larger one, otherwise the closest smaller one.
        /// Returns null if there is no icon at all.</returns>
        public Icon GetBestIcon(Size size, int colorDepth)
        {
            // Only width decides the tier and height is ignored. Within each tier,
            // FindBestInSubset chooses by depth.
            int index = FindSameSize(size, colorDepth);
            if (index >= 0)
            {
                return ExtractIcon(index);
            }

            index = FindLargerSize(size, colorDepth);
            if (index >= 0)
            {
                return ExtractIcon(index);
            }

            index = FindSmallerSize(size, colorDepth);
            if (index >= 0)
            {
                return ExtractIcon(index);
            }

            return null;
        }

        /// <summary>
        /// This method finds the best index of a collection of icons by 
        /// first finding the right color depth, then just looking for the
        /// closest color depth.
        /// </summary>
        /// <param name="colorDepth">The desired color depth of the icon</param>
        /// <param name="results">The collection of results from another method</param>
        /// <returns>Returns the index in the real bigger collection (iconList)
        /// if the result is found, otherwise return -1.</returns>
        private int FindBestInSubset(int colorDepth, List<IconDirEntry> results)
        {
            // The earliest entry with exact depth wins first. Failing that, the latest entry below
            // the depth is taken, then the latest above it. For example, depths sorted 4, 8, 32
            // with 16 requested give 8.
            int index = results.FindIndex(delegate(IconDirEntry ent)
            {
                return ent.DEPTH == colorDepth;
            });
            if (index >= 0)
            {
                // IconDirEntry uses reference equality, so IndexOf maps the subset entry back to
                // its position in iconList.
                return iconList.IndexOf(results[index]);
            }
            index = results.FindLastIndex(delegate(IconDirEntry ent)
            {
                return ent.DEPTH < colorDepth;
            });
            if (index >= 0)
            {
                return iconList.IndexOf(results[index]);
            }
            index = results.FindLastIndex(delegate(IconDirEntry ent)
            {
                return ent.DEPTH > colorDepth;
            });
            if (index >= 0)
            {
                return iconList.IndexOf(results[index]);
            }

            return -1;
        }

        private class IconDirEntCompareSize:IComparer<IconDirEntry>
        {
            public int Compare(IconDirEntry entry1, IconDirEntry entry2)
            {
                // Compares width only. List.Sort is not stable, so entries of equal width keep no
                // particular order.
                if (entry1.WIDTH == entry2.WIDTH)
                {
                    return 0;
                }
                else if (entry1.WIDTH > entry2.WIDTH)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        private class IconDirEntCompareColorDepth : IComparer<IconDirEntry>
        {
            public int Compare(IconDirEntry entry1, IconDirEntry entry2)
            {
                // Compares bit depth only, with the same unstable ordering among equal depths.
                if (entry1.DEPTH == entry2.DEPTH)
                {
                    return 0;
                }
                else if (entry1.DEPTH > entry2.DEPTH)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// This method is followed by other methods that can do a similar
        /// search but in reversed directions.  This allows us to pick the
        /// icon that needs only minimal scaling to satisfy the size needed.
        /// </summary>
        /// <param name="size">The desired size of the icon</param>
        /// <param name="colorDepth">The desired color depth of the icon</param>
        /// <returns>Returns the closest icon index that is > the width.</returns>
        private int FindLargerSize(Size size, int colorDepth)
        {
            List<IconDirEntry> found = iconList.FindAll(delegate(IconDirEntry ent)
            {
                // Compared as the stored byte, so a 256-pixel image, stored as 0, never counts as
                // larger.
                return ent.WIDTH > size.Width;
            });
            if (found.Count == 0)
            {
                return -1;
            }
            else if (found.Count > 0)
            {
                // Ascending width, so the first exact-depth match is the narrowest larger icon.
                found.Sort(new IconDirEntCompareSize());
            }
            return FindBestInSubset(colorDepth, found);
        }

        /// <summary>
        /// This method is followed by other methods that can do a similar
        /// search but in reversed directions.  This allows us to pick the
        /// icon that needs only minimal scaling to satisfy the size needed.
        /// </summary>
        /// <param name="size">The desired size of the icon</param>
        /// <param name="colorDepth">The desired color depth of the icon</param>
        /// <returns>Returns the closest icon index that is &lt; the width.</returns>
        private int FindSmallerSize(Size size, int colorDepth)
        {
            List<IconDirEntry> found = iconList.FindAll(delegate(IconDirEntry ent)
            {
                return ent.WIDTH < size.Width;
            });
            if (found.Count == 0)
            {
                return -1;
            }
            else if (found.Count > 0)
            {
                found.Sort(new IconDirEntCompareSize());
                // Descending width, so the first exact-depth match is the widest smaller icon.
                found.Reverse();
            }
            return FindBestInSubset(colorDepth, found);
        }

        /// <summary>
        /// This method collects the icons that match the width exactly
        /// and picks the best color depth among them.
        /// </summary>
        /// <param name="size">The desired size of the icon</param>
        /// <param name="colorDepth">The desired color depth of the icon</param>
        /// <returns>Returns an index in the collection of icons that has the 
        /// same width, or -1 if there is none.</returns>
        private int FindSameSize(Size size, int colorDepth)
        {
            List<IconDirEntry> found = iconList.FindAll(delegate(IconDirEntry ent)
            {
                return ent.WIDTH == size.Width;
            });
            if (found.Count == 0)
            {
                return -1;
            }
            else if (found.Count > 0)
            {
                // Ascending depth, so the below-depth fallback picks the highest depth under the
                // request.
                found.Sort(new IconDirEntCompareColorDepth());
            }
            return FindBestInSubset(colorDepth, found);
        }
    }
}
