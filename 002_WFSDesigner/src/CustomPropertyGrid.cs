/*
 * Extends the WinForms PropertyGrid so that workflow activities and connector hit-test results are
 * shown through a PropertyGridObjectWrapper, whose property list this grid builds itself. Setting
 * SelectedObject to one of those types runs RefreshProperties. It wraps every property descriptor
 * of the object, marks the ones whose custom binding editor is on, removes hidden ones, adds
 * browsable ones, and hands the list to the wrapper before the wrapper becomes the base selection.
 * When a designer host is set, a value-UI handler puts a switch icon next to bindable properties,
 * and clicking it toggles the editor override. That choice is remembered per activity and property
 * name in a set that outlives each selection. Other objects go straight to the base grid, and the
 * SelectedObject and SelectedObjects getters return the unwrapped objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace WFSDesigner
{
    /// <summary>
    /// Custom PropertyGrid Class
    /// </summary>
    public class CustomPropertyGrid : PropertyGrid
    {
        /// <summary>
        /// Each attribute here removes every property carrying it from the rebuilt list on the next
        /// wrapped selection.
        /// </summary>
        private AttributeCollection hiddenAttributes;
        /// <summary>
        /// Property names removed from the rebuilt list; starts as the one name set by
        /// InitHiddenProperties, and the setter replaces the whole array.
        /// </summary>
        private string[] hiddenProperties;
        /// <summary>
        /// Property names added back after hiding, so a name in both this and the hidden lists ends
        /// up in the list.
        /// </summary>
        private string[] browsableProperties;
        /// <summary>
        /// Rebuilt by RefreshProperties on each wrapped selection and handed to the wrapper;
        /// emptied, not replaced, on every rebuild.
        /// </summary>
        private List<PropertyDescriptor> propertyDescriptors = new List<PropertyDescriptor>();
        /// <summary>
        /// Keys of the form "ActivityName.PropertyName" whose custom binding editor is switched on;
        /// for example activity "delay1" with property "TimeoutDuration" gives
        /// "delay1.TimeoutDuration".
        /// </summary>
        private HashSet<string> hashSetEditorOverrides = new HashSet<string>();
        /// <summary>
        /// Keys whose OverrideEditor attribute has already turned the override on once, so the
        /// attribute is not applied again after the user switches it off.
        /// </summary>
        private HashSet<string> hashSetInitialEditorOverrides = new HashSet<string>();

        /// <summary>
        /// Non-null only while the selection is an Activity or ConnectorHitTestInfo; the
        /// SelectedObject getter uses it to return the unwrapped object.
        /// </summary>
        private PropertyGridObjectWrapper wrapper;
        /// <summary>
        /// Source of the IPropertyValueUIService; while it is null, selecting an activity attaches
        /// no switch icon handler.
        /// </summary>
        private IDesignerHost designerHost;

        public CustomPropertyGrid()
        {
            // Hides the commands pane under the grid.
            this.CommandsVisibleIfAvailable = false;
            this.InitHiddenProperties();
        }

        /// <summary>
        /// Add ShowEvents Button to control bar
        /// </summary>
        /// <param name="show">Whether the events button is shown</param>
        public void ShowEvents(bool show)
        {
            // Calls the protected base method so that callers outside the class can toggle the
            // events tab button.
            this.ShowEventsButton(show);
        }

        public List<PropertyDescriptor> PropertyDescriptors
        {
            get
            {
                return this.propertyDescriptors;
            }
        }
                
        /// <summary>
        /// Selects the property in the control
        /// </summary>
        /// <param name="propertyName"></param>
        public bool SelectProperty(string propertyName)
        {
            bool selected = false;

            if (this.SelectedObject != null)
            {
                GridItem currentItem = this.SelectedGridItem;
                // Climbing to the root lets the search cover every category and property, not just
                // the siblings of the current item.
                while (currentItem.Parent != null)
                {
                    currentItem = currentItem.Parent;
                }

                Stack<GridItem> gridItemStack = new Stack<GridItem>();
                gridItemStack.Push(currentItem);

                while (gridItemStack.Count > 0)
                {
                    GridItem checkedItem = gridItemStack.Pop();
                    // Category rows have no PropertyDescriptor, so they are only expanded and
                    // never matched.
                    if (checkedItem.PropertyDescriptor != null && checkedItem.PropertyDescriptor.Name == propertyName)
                    {
                        selected = checkedItem.Select();
                        break;
                    }

                    // Children are pushed in order, so the last child is checked first; with
                    // duplicate names, which match wins depends on this order.
                    foreach (GridItem gridItem in checkedItem.GridItems)
                    {
                        gridItemStack.Push(gridItem);
                    }
                }
            }

            return selected;
        }

        public IDesignerHost DesignerHost
        {
            get
            {
                return designerHost;
            }
            set
            {
                designerHost = value;
            }
        }

        /// <summary>
        /// Switch between SelectedObject and original SelectedObject
        /// </summary>
        public new object SelectedObject
        {
            get
            {
                object selectedObject = null;
                if (this.wrapper != null)
                {
                    selectedObject = this.wrapper.SelectedObject;
                }
                else
                {
                    selectedObject = base.SelectedObject;
                }

                return selectedObject;
            }
            set
            {
                // Only these two types get the wrapper and its rebuilt, filtered property list.
                if (value is Activity || value is ConnectorHitTestInfo)
                {
                    PropertyGridObjectWrapper obj = new PropertyGridObjectWrapper(value);
                    // The list must be built before it is assigned to the wrapper and before the
                    // wrapper is shown, or the grid would read an empty or stale list.
                    this.RefreshProperties(obj);
                    obj.PropertyDescriptors = this.propertyDescriptors;

                    if (designerHost != null)
                    {
                        IPropertyValueUIService uiService = designerHost.GetService(typeof(IPropertyValueUIService)) as IPropertyValueUIService;
                        if (uiService != null)
                        {
                            //Attach value UI provider
                            uiService.RemovePropertyValueUIHandler(new PropertyValueUIHandler(myPropertyValueUIHandler));
                            // Two delegates over the same method and instance compare equal, so
                            // the remove-then-add pair leaves one registration instead of one per
                            // selection.
                            uiService.AddPropertyValueUIHandler(new PropertyValueUIHandler(myPropertyValueUIHandler));
                        }
                    }
                    wrapper = obj;
                    // Assigned after the wrapper field so the getters already see the new wrapper
                    // when the base grid reacts to the change.
                    base.SelectedObject = obj;
                }
                else
                {
                    wrapper = null;
                    base.SelectedObject = value;
                    // The plain path drops the wrapper and clears the grid's Site.
                    this.Site = null;
                }
            }
        }
        
        /// <summary>
        /// Switch between SelectedObjects and original SelectedObjects
        /// </summary>
        public new object[] SelectedObjects
        {
            get
            {
                List<object> returnList = new List<object>();
                // Unwraps each wrapper back to the object it holds, so callers never see
                // PropertyGridObjectWrapper instances.
                foreach (object obj in base.SelectedObjects)
                {
                    if (obj is PropertyGridObjectWrapper)
                    {
                        PropertyGridObjectWrapper instance = (PropertyGridObjectWrapper)obj;
                        returnList.Add(instance.SelectedObject);
                    }
                    else
                    {
                        returnList.Add(obj);
                    }
                }
                return returnList.ToArray();
            }
        }

        /// <summary>
        /// Custom Property Grid Description windows Subclassing
        /// </summary>
        public int DescriptionWindowHeight
        {
            get
            {
                return 0;
            }
            set
            {
                SetDescriptionWindowHeight(value);
            }
        }

        /// <summary>
        /// Set Custom Property Grid Description windows Height
        /// </summary>
        private void SetDescriptionWindowHeight(int newHeight)
        {
            PropertyInfo prop = typeof(CustomPropertyGrid).GetProperty("Controls");
            //Get all the sub controls (have one sub control, type is Class PropertyGrid)
            if (prop != null)
            {
                ControlCollection controlCollection = prop.GetValue(this, null) as ControlCollection;
                if (controlCollection != null)
                {
                    foreach (Control propControl in controlCollection)
                    {
                        //Get all the sub controls for Class PropertyGrid
                        //(Three sub controls; Name is "PropertyTabs"(Toolbar), "DocComment"(Description) and "SplitterGridView"(Splitter), respectively)
                        Type type = propControl.GetType();
                        if (type.Name == "DocComment")
                        {
                            // The field is looked up on the base type of DocComment, as a
                            // non-public instance field.
                            FieldInfo userInfo = type.BaseType.GetField("userSized", BindingFlags.Instance | BindingFlags.NonPublic);
                            if (userInfo != null)
                            {
                                //Set flag to user defined
                                userInfo.SetValue(propControl, true);
                            }

                            PropertyInfo pInfo = propControl.GetType().GetProperty("Size", BindingFlags.Instance | BindingFlags.Public);
                            if (pInfo != null)
                            {
                                Size value = (Size)pInfo.GetValue(propControl, null);
                                Size newValue = new Size(value.Width, newHeight);
                                //Assign a new size to the property; in this case, we only assign height
                                pInfo.SetValue(propControl, newValue, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get selected property control description
        /// </summary>
        /// <param name="attrs">Selected property control attribute</param>
        /// <returns>Description</returns>
        private String GetSelectedObjectDescription(AttributeCollection attrs)
        {
            LocDescriptionAttribute locAttr = (LocDescriptionAttribute)attrs[typeof(LocDescriptionAttribute)];
            if (locAttr != null)
            {
                return locAttr.Description;
            }
            DescriptionAttribute attr = (DescriptionAttribute)attrs[typeof(DescriptionAttribute)];
            if (attr != null)
            {
                return attr.Description;
            }
            return "";
        }

        /// <summary>
        /// Refresh properties based on some criterion
        /// </summary>
        private void RefreshProperties(PropertyGridObjectWrapper propertyGridObjectWrapper)
        {
            this.propertyDescriptors.Clear();
            if (propertyGridObjectWrapper == null || propertyGridObjectWrapper.SelectedObject == null)
            {
                return;
            }

            //Show the properties in the dropdown
            BindingDropDownListEditor editor = new BindingDropDownListEditor();
            // Reads the properties of the wrapped object itself, not of the wrapper.
            PropertyDescriptorCollection pdcNew = TypeDescriptor.GetProperties(propertyGridObjectWrapper.SelectedObject);
            foreach (PropertyDescriptor descriptor in pdcNew)
            {
                PropertyGridObjectPropertyDescriptor pd = new PropertyGridObjectPropertyDescriptor(descriptor, editor, propertyGridObjectWrapper.SelectedObject);
                this.propertyDescriptors.Add(pd);
                if (propertyGridObjectWrapper.SelectedObject is Activity)
                {
                    Activity parentActivity = (Activity)propertyGridObjectWrapper.SelectedObject;
                    // The key uses the activity name, so the stored override follows the name, not
                    // the activity instance.
                    string key = parentActivity.Name + "." + descriptor.Name;
                    // A saved override wins. Otherwise the attribute turns the override on only
                    // the first time a key is seen, and the key is recorded in both sets.
                    if (this.hashSetEditorOverrides.Contains(key))
                    {
                        pd.OverrideEditor = true;
                    }
                    else
                    {
                        //An initial override can be set through the OverrideEditor attribute.
                        if (!this.hashSetInitialEditorOverrides.Contains(key) && (descriptor.Attributes[typeof(OverrideEditorAttribute)] != null))
                        {
                            this.hashSetInitialEditorOverrides.Add(key);
                            this.hashSetEditorOverrides.Add(key);
                            pd.OverrideEditor = true;
                        }
                    }
                }
            }

            //Refresh attributes
            if (this.hiddenAttributes != null)
            {
                foreach (Attribute attribute in this.hiddenAttributes)
                {
                    this.HideAttribute(propertyGridObjectWrapper, attribute);
                }
            }

            //Refresh properties
            PropertyDescriptorCollection originalPropertyDescriptors = TypeDescriptor.GetProperties(propertyGridObjectWrapper.SelectedObject);
            if (this.hiddenProperties != null)
            {
                foreach (string propertyName in this.hiddenProperties)
                {
                    try
                    {
                        // The indexer gives null for an unknown name, and HideProperty then finds
                        // nothing to remove; any exception is traced as a warning and the loop
                        // moves on.
                        PropertyDescriptor toHide = originalPropertyDescriptors[propertyName];
                        this.HideProperty(toHide);
                    }
                    catch(Exception ex)
                    {
                        TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Warning, ex, 8302);
                    }
                }
            }

            if (this.browsableProperties != null)
            {
                foreach (string propertyName in this.browsableProperties)
                {
                    try
                    {
                        // Runs after all hiding, so a browsable name is put back even if an
                        // attribute or a hidden name removed it; failures are traced as errors.
                        PropertyDescriptor toHide = originalPropertyDescriptors[propertyName];
                        this.ShowProperty(toHide);
                    }
                    catch (Exception ex)
                    {
                        TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8302);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the switch-editor item for wrapped, bindable properties whose real editor has an
        /// edit style, unless the current value is an ActivityBind. The icon shows whether the
        /// custom or the original editor is active.
        /// </summary>
        private void myPropertyValueUIHandler(ITypeDescriptorContext context, PropertyDescriptor propDesc, ArrayList itemList)
        {
            if (propDesc is PropertyGridObjectPropertyDescriptor)
            {
                PropertyGridObjectPropertyDescriptor descriptor = (PropertyGridObjectPropertyDescriptor)propDesc;
                if (descriptor.IsBindable())
                {
                    System.Drawing.Bitmap icon = null;
                    if (descriptor.OverrideEditor)
                    {
                        icon = Properties.Resources.PropertyValueUICustomBindEditor;
                    }
                    else
                    {
                        icon = Properties.Resources.PropertyValueUIOriginalBindEditor;
                    }

                    Type propertyType = null;

                    //obtain bindabled object type
                    if (this.SelectedObject != null && descriptor != null && descriptor.Wrapped != null)
                    {
                        // Reads the value from the unwrapped selection; a null value leaves
                        // propertyType null, which does not count as ActivityBind, so the item can
                        // still be added.
                        object wrappedObject = descriptor.GetValue(this.SelectedObject);
                        if (wrappedObject != null)
                        {
                            propertyType = wrappedObject.GetType();
                        }
                    }

                    UITypeEditor editor = descriptor.RealPropertyDescriptor.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
                    if (editor != null)
                    {
                        UITypeEditorEditStyle style = UITypeEditorEditStyle.None;
                        try
                        {
                            //Check if there are any defined editing styles for the type(context)
                            style = editor.GetEditStyle(context);
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8307);
                            try
                            {
                                style = editor.GetEditStyle();
                            }
                            catch (Exception e)
                            {
                                TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, e, 8307);
                            }
                        }
                        if (style != UITypeEditorEditStyle.None && propertyType != typeof(ActivityBind))
                        {
                            itemList.Add(new PropertyValueUIItem(icon, new PropertyValueUIItemInvokeHandler(this.myInvoke), Properties.Resources.SwitchEditor));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// invoke the custom UIItem
        /// </summary>
        /// <param name="context"></param>
        /// <param name="propDesc"></param>
        /// <param name="item"></param>
        private void myInvoke(ITypeDescriptorContext context, PropertyDescriptor propDesc, PropertyValueUIItem item)
        {
            if (propDesc is PropertyGridObjectPropertyDescriptor)
            {
                PropertyGridObjectPropertyDescriptor descriptor = (PropertyGridObjectPropertyDescriptor)propDesc;
                if (context.Instance is Activity)
                {
                    Activity a = (Activity)context.Instance;
                    string key = a.Name + "." + descriptor.Name;
                    if (descriptor.OverrideEditor)
                    {
                        // Only the override set is changed, not the initial set, so a key started
                        // by the attribute stays off on later selections.
                        descriptor.OverrideEditor = false;
                        if (this.hashSetEditorOverrides.Contains(key))
                        {
                            this.hashSetEditorOverrides.Remove(key);
                        }
                    }
                    else
                    {
                        descriptor.OverrideEditor = true;
                        this.hashSetEditorOverrides.Add(key);
                    }

                    // RefreshProperties builds new descriptors on each selection, so the set is
                    // what carries this choice over to the next selection of the same activity.
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// initialize the hidden attributes
        /// </summary>
        private void InitHiddenProperties()
        {
            // By default only "BaseActivityType" is hidden; the HiddenProperties setter can
            // replace it.
            this.hiddenProperties = new string[]{"BaseActivityType"};
        }

        /// <summary>
        /// Activity change .
        /// </summary>
        /// <param name="sender">Change sender</param>
        /// <param name="e">Change events param</param>
        public void componentChangeService_ComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            // Any component change redraws the grid so shown values stay current; the property
            // list itself is not rebuilt here.
            this.Refresh();
        }

        /// <summary>
        /// Gets or sets a collection of <see cref="Attribute"/> that will be used to hide the conrresponding properties from being displayed by the <see cref="PropertyGrid"/>
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public AttributeCollection HiddenAttributes
        {
            get { return this.hiddenAttributes; }
            set { this.hiddenAttributes = value; }
        }

        public string[] BrowsableProperties
        {
            get { return this.browsableProperties; }
            set { this.browsableProperties = value; }
        }
        
        /// <summary>
        /// Gets or sets a array of property names that specify which properties will be hidden in the PropertyGrid
        /// </summary>
        public string[] HiddenProperties
        {
            get { return this.hiddenProperties; }
            set { this.hiddenProperties = value; }
        }

        /// <summary>
        /// Hide/Show property
        /// </summary>
        /// <param name="attribute"></param>
        private void HideAttribute(PropertyGridObjectWrapper propertyGridObjectWrapper, Attribute attribute)
        {
            // Asks for just the selected object's properties that match the attribute and removes
            // each one from the list.
            PropertyDescriptorCollection attributeProperties = TypeDescriptor.GetProperties(propertyGridObjectWrapper.SelectedObject, new Attribute[] { attribute });
            if (attributeProperties == null || attributeProperties.Count == 0)
                return;

            foreach (PropertyDescriptor pd in attributeProperties)
            {
                HideProperty(pd);
            }
        }

        private void ShowAttribute(PropertyGridObjectWrapper propertyGridObjectWrapper, Attribute attribute)
        {
            // Mirror of HideAttribute; it adds each matching property that is not already in the
            // list.
            PropertyDescriptorCollection attributeProperties = TypeDescriptor.GetProperties(propertyGridObjectWrapper.SelectedObject, new Attribute[] { attribute });
            if (attributeProperties == null || attributeProperties.Count == 0)
                return;

            foreach (PropertyDescriptor pd in attributeProperties)
            {
                ShowProperty(pd);
            }
        }

        /// <summary>
        /// display a property
        /// </summary>
        /// <param name="property"></param>
        private void ShowProperty(PropertyDescriptor property)
        {
            // Contains keeps a descriptor from being added twice; it tests equality against the
            // entries already present.
            if (!this.propertyDescriptors.Contains(property))
            {
                this.propertyDescriptors.Add(property);
            }
        }

        /// <summary>
        /// hide a property
        /// </summary>
        /// <param name="property"></param>
        private void HideProperty(PropertyDescriptor property)
        {
            // Removes the entry only if one in the list is equal to the given descriptor; a null
            // or unknown descriptor changes nothing.
            if (this.propertyDescriptors.Contains(property))
            {
                this.propertyDescriptors.Remove(property);
            }
        }
    }
}
