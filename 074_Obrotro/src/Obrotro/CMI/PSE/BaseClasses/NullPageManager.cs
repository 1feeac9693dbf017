/*
 * Provides a do-nothing IPageManager through one shared Instance: it builds no pages, has no
 * object name, and commits or closes nothing.
 */
using System;
using System.Collections.ObjectModel;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.BaseClasses
{
    public class NullPageManager: IPageManager
    {
        static NullPageManager m_instance = new NullPageManager();
        /// <summary>
        /// PageList returns this one empty read-only list every time, so callers get an empty list
        /// rather than null.
        /// </summary>
        static private ReadOnlyCollection<PageBase> m_pageList_ro =
            new ReadOnlyCollection<PageBase>(new PageBase[] { });

        public static NullPageManager Instance
        {
            get
            {
                return m_instance;
            }
        }

        private NullPageManager() { }
        public virtual void CreatePageList(IPropertyDialog editor) { }
        public ReadOnlyCollection<PageBase> PageList { get { return m_pageList_ro; } }
        public void OnClose() { }
        /// <summary>
        /// The empty accessors discard every subscription, so handlers are never kept or called.
        /// </summary>
        public event EventHandler PageListChanged { add { } remove { } }
        public void Commit() { }
        public string ObjectName { get { return null; } }
        public event EventHandler ObjectNameChanged { add { } remove { } }
    }
}
