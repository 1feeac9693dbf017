using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;

namespace Obrotro.CMI.ReportCentreExtension.UI
{
    /// <summary>
    /// Basic functionality for a control that provides CMO selection allowing <see cref="ISelectedObject"/>s 
    /// to be filtered based on CMO type.
    /// </summary>
    public class ObjectSelectionBase : UserControl
    {

        private Container components = null;

        protected NavigationHandler m_Navigate = null;

        protected Collection<string> m_SelectionCMOTypeNames = new Collection<string>();
        
        protected Collection<string> m_FilteredCMOTypeNames = new Collection<string>();

        protected PropertyInfo m_Property = null;

        protected IReportType m_Object = null;

        protected ObjectSelection m_Selection;

        protected Dictionary<string, Type> m_SelectionProxies;

        protected Dictionary<string, Type> m_FilteredProxies;
        
        internal RCExtension m_RcExtension = null;

        protected string m_Description = "";

        public ObjectSelectionBase()
        {
            InitializeComponent();
        }

        #region Clean up resources

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            if (components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Generic Static Utility Methods

        /// <summary>
        /// Gets the production hierarchy the specific node resides in with the specific
        /// node at the end.
        /// </summary>
        /// <param name="node">The node to get all the parent names for.</param>
        /// <returns>The goid paths of all specified nodes parent nodes with the specified
        /// node goid path at the end.</returns>
        protected static StringBuilder GetFullName(CmoTreeNode node)
        {
            // Builds "Root/Child/Leaf" by recursing to the root first. The node passed in must not
            // be null.
            if (node.Parent == null)
            {
                return new StringBuilder (node.Cmo.Name);
            }
            else
            {
                return GetFullName (node.Parent).Append('/').Append(node.Cmo.Name);
            }
        }

        /// <summary>
        /// Gets the production hierarchy the specific node resides in with the specific
        /// node at the end.
        /// </summary>
        /// <param name="node">The node to get all the parent names for.</param>
        /// <returns>The goid paths of all specified nodes parent nodes with the specified
        /// node goid path at the end.</returns>
        protected static StringCollection GetFullID(CmoTreeNode node) 
        {
            // The recursion stops past the root, so identifiers are collected root first. A root
            // with goid A and a child with goid B give [A, B].
            if (node == null) 
            {
                return new StringCollection();
            }
            
            StringCollection goids = GetFullID(node.Parent);
            goids.Add(node.Cmo.GlobalObjectIdentifier);
            return goids;
        }

        #endregion


        #region Proxy Methods

        /// <summary>
        /// Initialises the list of proxies, based on the attributes set on the property being edited.
        /// </summary>
        protected void InitProxies()
        {
            // Any selection type attributes are consolidated into the proxies array. Any attributes that implement
            // SelectionType are consolidated into the m_Proxies array
            m_SelectionProxies = GetProxies(typeof(SelectionTypeAttribute));
            // Each name list is rebuilt from the keys of its dictionary so that the two always
            // match. m_Property must be set before this is called.
            m_SelectionCMOTypeNames.Clear();
            foreach (string typeName in m_SelectionProxies.Keys)
                m_SelectionCMOTypeNames.Add(typeName);

            m_FilteredProxies = GetProxies(typeof(FilteredTypeAttribute));
            m_FilteredCMOTypeNames.Clear();
            foreach (string typeName in m_FilteredProxies.Keys)
                m_FilteredCMOTypeNames.Add(typeName);
        }

        /// <summary>
        /// Get a dictionary that links the CMO type name as mentioned against the proxy object type that
        /// the CMO type references.  The attribute type must descend from <see cref="ProxyBaseAttribute"/>,
        /// and all attribute targets must be means for selection.
        /// </summary>
        /// <param name="attributeType">The attribute requested (the target of which is items for selection)</param>
        /// <returns>A dictionary of all proxies (CMO type name to <see cref="Type"/>).</returns>
        protected Dictionary<String, Type> GetProxies(Type attributeType)
        {
            Dictionary<String, Type> proxies = new Dictionary<String, Type>();
            // Only attributes declared directly on the property count, because inherit is false.
            // Each must derive from ProxyBaseAttribute or the foreach cast throws.
            foreach (ProxyBaseAttribute proxy in m_Property.GetCustomAttributes(attributeType, false))
            {
                // When a TypeName repeats, the last attribute returned wins.
                proxies[proxy.TypeName] = proxy.ProxyType;
            }
            return proxies;
        }

        /// <summary>
        /// Creates a <see cref="SelectedObject"/> instance from an <see cref="ISelectedObject"/> instance and
        /// a dictionary mapping CMO type name to <see cref="Type"/> objects.
        /// </summary>
        /// <param name="selectedObject">The <see cref="ISelectedObject"/> instance of the currently selected object.</param>
        /// <param name="cmoTypeNameToType">The mapping of CMO type name to <see cref="Type"/> objects.</param>
        /// <returns>The proxy object, or null if the CMO type maps to no proxy type.</returns>
        protected SelectedObject CreateProxy(ISelectedObject selectedObject, Dictionary<string, Type> cmoTypeNameToType)
        {
            Type proxyType = cmoTypeNameToType[selectedObject.TypeName];
			// A type name mapped to a null type yields no proxy.
			if (proxyType == null)
			{
				return null;
			}

            // Proxy types need a public parameterless constructor and must derive from
            // SelectedObject.
            ConstructorInfo proxyConstructor = proxyType.GetConstructor (Type.EmptyTypes);
            SelectedObject proxiedObject = (SelectedObject) proxyConstructor.Invoke (null);
            proxiedObject.TypeName = selectedObject.TypeName;
            proxiedObject.Name = selectedObject.Name;
            proxiedObject.FullName = selectedObject.FullName;
            proxiedObject.FullID = selectedObject.GoidPath;
            proxiedObject.LocalisedName = selectedObject.TypeLocalisedName;

            // Each public read/write proxy property is filled from the first Cmo that has a
            // property of the same name. The value's type must be assignable, or SetValue throws.
            foreach (PropertyInfo allProperties in proxyType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (allProperties.CanRead && allProperties.CanWrite)
                {
                    foreach (ICmo cmo in selectedObject.Cmos)
                    {
                        if (cmo.GetType ().GetProperty (allProperties.Name) != null)
                        {
                            object value = cmo.GetType ().GetProperty (allProperties.Name).GetValue (cmo, null);
                            allProperties.SetValue (proxiedObject, value, null);
                            break;
                        }
                    }
                }
            }
            return proxiedObject;
        }

        #endregion

        /// <summary>
        /// Sets the filtered selection to the <see cref="ISelectedObject"/>s that are valid according to the filter. If the
        /// filter is set to Descendants or Container, then any child objects of the selected values will be used. If the
        /// filter is set to None, no filtering will actually be performed - the selection will be treated
        /// as if there was no filter applied to it.
        /// </summary>
        /// <param name="selectedObjects">A collection of <see cref="ISelectedObject"/>s to filter.</param>
        protected void FilterSelection(Collection<ISelectedObject> selectedObjects)
        {
            List<SelectedObject> filteredObjects;

            // Filter types not listed here leave FilteredSelection unchanged.
            switch (m_Selection.FilterType)
            {
                case FilterType.None:
                    // None applies no filtering: the argument is ignored and the full
                    // selection is reused.
                    m_Selection.FilteredSelection = m_Selection.Selection;
                    break;
                case FilterType.Descendants:
                case FilterType.Container:
                    // The framework must implement ICmiFramework3. The final argument is true only
                    // for Container.
                    Collection<ISelectedObject> filteredList = (m_RcExtension.Framework as ICmiFramework3).ExpandSelection(selectedObjects, m_FilteredCMOTypeNames, m_Selection.FilterType == FilterType.Container);

                    filteredObjects = new List<SelectedObject>();

                    foreach (ISelectedObject selectedObject in filteredList)
                    {
                        // Expanded objects are proxied with the filtered map, so every type name
                        // they carry must appear among the FilteredType attributes.
                        filteredObjects.Add(CreateProxy(selectedObject, m_FilteredProxies));
                    }

                    m_Selection.FilteredSelection = filteredObjects.ToArray();
                    break;
            }
        }

        private void InitializeComponent()
        {
            ResourceManager resources = new System.Resources.ResourceManager(typeof(ObjectSelectionBase));
			// 
			// this
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ObjectSelectionBase";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
    }
}
