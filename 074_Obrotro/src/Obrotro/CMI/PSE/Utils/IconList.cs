/*
 * Keeps an ordered list of CtxIcon items together with a lazily built ImageList of 32x32, 32-bit
 * images made from each item's icon bytes. Every mutating member changes the list and then
 * disposes the cached ImageList, so the next read of the ImageList property rebuilds it from the
 * current contents. Read-only members pass straight through to the inner list. Dispose and the
 * finalizer release any cached ImageList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using Obrotro.CMI.PSE.Utils;
using System.IO;


namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// Represents a list of CtxIcon objects with a single ImageList that includes 
    /// all of those objects.
    /// </summary>
    public sealed class IconList : IList<CtxIcon>, IDisposable
    {
        private List<CtxIcon> iconList = new List<CtxIcon>();

        private ImageList imageList;

        /// <summary>
        /// Image positions match list positions because images are added in list order; after
        /// Insert(0, x) and a rebuild, x is image 0.
        /// </summary>
        public ImageList ImageList
        {
            get
            {
                if (imageList == null)
                {
                    imageList = new ImageList();
                    imageList.ImageSize = new System.Drawing.Size(32, 32);
                    imageList.ColorDepth = ColorDepth.Depth32Bit;
                    foreach (CtxIcon icon in iconList)
                    {
                        // Decodes from IconStream rather than IconImage, so an image set only
                        // through IconImage is not shown; a null IconStream makes the MemoryStream
                        // constructor throw.
                        using (MemoryStream imageStream = new MemoryStream(icon.IconStream))
                        {
                            using (System.Drawing.Icon icn = new System.Drawing.Icon(imageStream))
                            {
                                imageList.Images.Add(icn);
                            }
                        }
                    }
                }

                return imageList;
            }
        }

        /// <summary>
        /// Any reference a caller kept to the old ImageList is disposed here and must be fetched
        /// again.
        /// </summary>
        private void OnIconListChanged()
        {
            if (imageList != null)
            {
                imageList.Dispose();
                imageList = null;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (imageList != null)
            {
                imageList.Dispose();
                imageList = null;
            }

            // The cache is already released, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Runs only when Dispose was never called.
        /// </summary>
        ~IconList()
        {
            if (imageList != null)
            {
                imageList.Dispose();
            }
        }

        #region IList<CtxIcon> Members
        public int IndexOf(CtxIcon item)
        {
            return iconList.IndexOf(item);
        }

        public void Insert(int index, CtxIcon item)
        {
            iconList.Insert(index, item);

            OnIconListChanged();
        }

        public void RemoveAt(int index)
        {
            iconList.RemoveAt(index);

            OnIconListChanged();
        }

        public CtxIcon this[int index]
        {
            get
            {
                return iconList[index];
            }
            // Replacing an item invalidates the cache just like Add or Insert.
            set
            {
                iconList[index] = value;
                OnIconListChanged();
            }
        }

        #endregion

        #region ICollection<CtxIcon> Members

        public void Add(CtxIcon item)
        {
            iconList.Add(item);

            OnIconListChanged();
        }

        public void Clear()
        {
            iconList.Clear();
            OnIconListChanged();
        }

        public bool Contains(CtxIcon item)
        {
            return iconList.Contains(item);
        }

        public void CopyTo(CtxIcon[] array, int arrayIndex)
        {
            iconList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return iconList.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The cache is dropped even when the item was not found and the method returns false.
        /// </summary>
        public bool Remove(CtxIcon item)
        {
            bool result = iconList.Remove(item);
            OnIconListChanged();
            return result;
        }

        #endregion

        #region IEnumerable<CtxIcon> Members

        /// <summary>
        /// Uses List's enumerator, which throws if the list changes during enumeration.
        /// </summary>
        public IEnumerator<CtxIcon> GetEnumerator()
        {
            return iconList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return iconList.GetEnumerator();
        }

        #endregion
    }
}
