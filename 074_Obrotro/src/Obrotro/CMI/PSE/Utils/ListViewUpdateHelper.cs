using System;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// Used to temporarily clear Sorting and suppress list box paints while adding
    /// many items to the list box. Use a using statement to scope the update.
    /// 
    /// From the docs: 
    /// Thoughtful use of the BeginUpdate and EndUpdate methods enables you to add a large 
    /// number of items to a ListView control without the control being repainted each 
    /// time an item is added. Calling the BeginUpdate method prevents the control from 
    /// painting until the EndUpdate method is called.
    /// 
    /// Sorting during the BeginUpdate/EndUpdate seems to be a big performance problem.
    /// </summary>
    public class ListViewUpdateHelper : IDisposable
    {
        private ListView u_listView;
        private SortOrder u_sortOrder;

        #region Constructor/Destructor
        /// <summary>
        /// Sorting is saved before it is cleared so that Dispose can put back the caller's order.
        /// </summary>
        private ListViewUpdateHelper(ListView listView)
        {
            u_listView = listView;
            u_listView.BeginUpdate();
            u_sortOrder = u_listView.Sorting;
            // With Sorting set to None, added items are not re-sorted one by one. Restoring it on
            // dispose sorts once.
            u_listView.Sorting = SortOrder.None;
        }

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="listView"></param>
        /// <returns></returns>
        public static ListViewUpdateHelper CreateInstance(ListView listView)
        {
            if (listView == null)
            {
                throw new ArgumentNullException("listView");
            }
            return new ListViewUpdateHelper(listView);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The list is touched only on explicit Dispose, because the finalizer runs on the
            // finalizer thread and a control must not be used there. If the helper is never
            // disposed, the list stays unsorted and suspended.
            if (disposing)
            {
                // Sorting is restored before EndUpdate, so the single re-sort happens while
                // painting is still suppressed.
                u_listView.Sorting = u_sortOrder;
                u_listView.EndUpdate();
            }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~ListViewUpdateHelper()
        {
            Dispose(false);
        }

        #endregion
    }
}
