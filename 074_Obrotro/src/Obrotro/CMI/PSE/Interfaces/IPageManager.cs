using System;
using System.Collections.ObjectModel;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Allows containment and management of multiple pages in a tabbed editor.
    /// </summary>
    public interface IPageManager
    {
        /// <summary>
        /// Create the list of pages that this manager will handle.
        /// </summary>
        void CreatePageList( IPropertyDialog editor );
        
        /// <summary>
        /// Get the list of pages that this object handles.
        /// </summary>
        ReadOnlyCollection<PageBase> PageList { get; }
        
        /// <summary>
        /// Respond to closure of the manager.
        /// </summary>
        void OnClose();
        
        /// <summary>
        /// Occurs when the list of pages changes.
        /// </summary>
        event EventHandler PageListChanged;
        
        /// <summary>
        /// Commit the data that is presented on the managed pages.
        /// </summary>
        void Commit();

        /// <summary>
        /// Get the name of the object being managed.
        /// </summary>
        string ObjectName { get; }

        /// <summary>
        /// Event that the object name has changed. Pages can be notified that object name has changed.
        /// </summary>
        event EventHandler ObjectNameChanged;
    }
}
