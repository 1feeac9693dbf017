/*
 * Presents a chosen set of property descriptors to a Windows Forms PropertyGrid in place of an
 * object's own properties, and adjusts how each of those properties is edited.
 * PropertyGridObjectWrapper implements ICustomTypeDescriptor: GetProperties returns only the
 * descriptors placed in PropertyDescriptors, while name, attributes, converter and events come
 * from the selected object through TypeDescriptor. PropertyGridObjectPropertyDescriptor wraps
 * another descriptor and forwards nearly every member. It also picks a supplied editor for
 * bindable workflow properties, swaps some converters for CustomActivityBindTypeConverter, and can
 * force every instance read-only through a static flag. GetPropertyOwner hands the grid the
 * selected object, which the descriptors then read and write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Common
{
    public class PropertyGridObjectWrapper : DependencyObject, ICustomTypeDescriptor
    {
        private object selectedObject;
        /// <summary>
        /// Filled by callers. It starts empty, so the grid shows no properties until descriptors
        /// are added or the list is replaced.
        /// </summary>
        private List<PropertyDescriptor> propertyDescriptors = new List<PropertyDescriptor>();

        public PropertyGridObjectWrapper(object selectedObject)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            this.selectedObject = selectedObject;
        }

        /// <summary>
        /// Changing it redirects GetPropertyOwner and the type-level metadata, but not the object
        /// held by descriptors that were built earlier.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.selectedObject;
            }
            set
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                this.selectedObject = value;
            }
        }

        /// <summary>
        /// The getter returns the live list, so callers may add descriptors in place; each
        /// GetProperties call copies it.
        /// </summary>
        public List<PropertyDescriptor> PropertyDescriptors
        {
            get
            {
                return this.propertyDescriptors;
            }
            set
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                this.propertyDescriptors = value;
            }
        }

        /// <summary>
        /// A null or empty filter returns everything. Otherwise a property is kept only when its
        /// attributes match every filter attribute. AttributeCollection counts a missing attribute
        /// as its default, so a descriptor with no BrowsableAttribute still passes a
        /// Browsable(true) filter.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            if (attributes == null || attributes.Length == 0)
            {
                return GetProperties();
            }

            List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
            PropertyDescriptorCollection props = GetProperties();
            foreach (PropertyDescriptor property in props)
            {
                if (property.Attributes.Contains(attributes))
                {
                    properties.Add(property);
                }
            }

            PropertyDescriptorCollection retProps = new PropertyDescriptorCollection(properties.ToArray());
            return retProps;
        }

        #region ICustomTypeDescriptor Members

        public PropertyDescriptorCollection GetProperties()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // The true flag makes the collection read-only, and ToArray snapshots the list, so
            // later list changes do not alter a collection already handed out.
            PropertyDescriptorCollection properties = new PropertyDescriptorCollection(this.propertyDescriptors.ToArray(), true);
            return properties;
        }

        /// <summary>
        /// Whatever descriptor is asked about, the owner is the selected object, so the grid passes
        /// that object as the component to GetValue and SetValue.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return this.selectedObject;
        }

        #endregion

        #region ICustomTypeDescriptor Members


        public AttributeCollection GetAttributes()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // The true argument bypasses any ICustomTypeDescriptor on the selected object and
            // reads the metadata from its type and registered providers.
            return TypeDescriptor.GetAttributes(this.selectedObject, true);
        }

        public string GetClassName()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return TypeDescriptor.GetClassName(this.selectedObject, true);
        }

        public string GetComponentName()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return TypeDescriptor.GetComponentName(this.selectedObject, true);
        }

        public TypeConverter GetConverter()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            TypeConverter converter = TypeDescriptor.GetConverter(this.selectedObject, true);

            return converter;
        }

        public EventDescriptor GetDefaultEvent()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return TypeDescriptor.GetDefaultEvent(this.selectedObject, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return TypeDescriptor.GetDefaultProperty(this.selectedObject, true);
        }


        public object GetEditor(Type editorBaseType)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            // Unlike the other members, this asks about the wrapper itself, not the selected
            // object.
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return TypeDescriptor.GetEvents(this.selectedObject, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return TypeDescriptor.GetEvents(this.selectedObject, true);
        }

        #endregion
    }

    public class PropertyGridObjectPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Descriptor that receives every forwarded call.
        /// </summary>
        private PropertyDescriptor wrapped;
        /// <summary>
        /// Replacement editor, returned for bindable properties when the conditions in GetEditor
        /// hold.
        /// </summary>
        private Object editor;
        /// <summary>
        /// Object whose current value GetEditor inspects. It is fixed at construction and
        /// independent of the component the grid passes in.
        /// </summary>
        private Object selectedObject;
        private Boolean overrideEditor;

        /// <summary>
        /// The MemberDescriptor base constructor copies the wrapped descriptor's name and
        /// attributes.
        /// </summary>
        public PropertyGridObjectPropertyDescriptor(PropertyDescriptor wrapped, Object editor, Object selectedObject)
            : base((MemberDescriptor)wrapped)
        {
            this.wrapped = wrapped;
            this.editor = editor;
            this.selectedObject = selectedObject;
        }

        /// <summary>
        /// Reads, by reflection, an instance property named by
        /// EnglishOnly.Property_RealPropertyDescriptor on the wrapped descriptor's runtime type,
        /// public or not. It returns null when that type has no such property or its value is not a
        /// PropertyDescriptor.
        /// </summary>
        public  PropertyDescriptor RealPropertyDescriptor
        {
            get
            {
                System.Reflection.PropertyInfo pi = this.Wrapped.GetType().GetProperty(EnglishOnly.Property_RealPropertyDescriptor,
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.Instance);
                if (pi != null)
                {
                    PropertyDescriptor wrapped = pi.GetValue(this.Wrapped, null) as PropertyDescriptor;
                    return wrapped;
                }
                return null;
            }
        }


        /// <summary>
        /// When true, GetEditor returns the replacement editor for bindable properties even if the
        /// wrapped editor is not a BindUITypeEditor.
        /// </summary>
        public Boolean OverrideEditor
        {
            get
            {
                return this.overrideEditor;
            }
            set
            {
                this.overrideEditor = value;
            }
        }


        public System.ComponentModel.PropertyDescriptor Wrapped
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped;
            }
        }

        /// <summary>
        /// Any one of three tests makes the property bindable: its type is ActivityBind, its
        /// converter is an ActivityBindTypeConverter, or its component type is a DependencyObject
        /// that registers a non-meta dependency property of this name. A missing inner descriptor
        /// means false.
        /// </summary>
        public Boolean IsBindable()
        {
            PropertyDescriptor realDesc = this.RealPropertyDescriptor;
            if (realDesc == null)
            {
                return false;
            }
            Boolean bindable = false;
            if (realDesc.PropertyType == typeof(ActivityBind))
            {
                bindable = true;
            }
            if (realDesc.Converter is ActivityBindTypeConverter)
            {
                bindable = true;
            }
            // FromName yields null when no dependency property of that name is registered for the
            // component type, and the check below then fails.
            DependencyProperty dp = DependencyProperty.FromName(realDesc.Name, realDesc.ComponentType);

            if (typeof(DependencyObject).IsAssignableFrom(realDesc.ComponentType) && dp != null && dp.DefaultMetadata.IsMetaProperty == false)
            {
                bindable = true;
            }
            return bindable;
        }

        public override object GetEditor(Type editorBaseType)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            //Get the real editor
            System.Reflection.PropertyInfo pi = this.Wrapped.GetType().GetProperty(EnglishOnly.Property_RealPropertyDescriptor,
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.Instance);
            // Descriptors without the inner property keep their own editor.
            if (pi == null)
            {
                return this.wrapped.GetEditor(editorBaseType);
            }
            PropertyDescriptor realDesc = pi.GetValue(this.Wrapped, null) as PropertyDescriptor;


            // IsBindable reads the same inner descriptor. When it is null, bindable is false and
            // the && stops before realDesc.Converter is touched.
            Boolean bindable = IsBindable();
            // The value is read from the object given at construction, and only its runtime type
            // is used.
            Object value = this.wrapped.GetValue(this.selectedObject);
            Type valueType = null;
            if (value != null)
            {
                valueType = value.GetType();
            }
            //Detect bind and return the appropriate editor
            if (bindable && realDesc.Converter.GetStandardValuesSupported() == false)
            {
                // First case: a bindable property without standard values gets the replacement
                // editor when the wrapped editor is a BindUITypeEditor or OverrideEditor is set.
                if (this.wrapped.GetEditor(editorBaseType) is BindUITypeEditor)
                {
                    return this.editor;
                }
                else
                {
                    if (this.overrideEditor)
                    {
                        return this.editor;
                    }
                    else
                    {
                        return this.wrapped.GetEditor(editorBaseType);
                    }
                }
            }
            else if (bindable && realDesc.Converter.GetStandardValuesSupported() && valueType == typeof(ActivityBind))
            {
                // Second case: a bindable property with standard values, such as a dropdown list,
                // switches to the replacement editor only while its current value is an
                // ActivityBind; a plain value keeps the wrapped editor.
                if (this.wrapped.GetEditor(editorBaseType) is BindUITypeEditor)
                {
                    return this.editor;
                }
                else
                {
                    if (this.overrideEditor)
                    {
                        return this.editor;
                    }
                    else
                    {
                        return this.wrapped.GetEditor(editorBaseType);
                    }
                }
            }

            // Non-bindable properties, and bindable ones with standard values that currently hold
            // a plain value, keep the wrapped editor.
            return this.wrapped.GetEditor(editorBaseType);
        }

        /// <summary>
        /// Static, so setting it makes IsReadOnly true for every instance in the application
        /// domain, across all grids, until it is reset.
        /// </summary>
        public static bool ReadOnlyOverride = false;
        public override bool CanResetValue(object component)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return this.wrapped.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            object value = this.wrapped.GetValue(component);
            return value;
        }

        public override void ResetValue(object component)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            this.wrapped.ResetValue(component);
        }

        /// <summary>
        /// Forwards to the wrapped descriptor; IsReadOnly is not consulted here.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            this.wrapped.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return this.wrapped.ShouldSerializeValue(component);
        }

        public override void AddValueChanged(object component, EventHandler handler)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            this.wrapped.AddValueChanged(component, handler);
        }

        /// <summary>
        /// Equality and hash code are those of the wrapped descriptor: Equals(x) answers as
        /// wrapped.Equals(x) would, and GetHashCode matches it.
        /// </summary>
        public override bool Equals(object obj)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return this.wrapped.Equals(obj);
        }

        /// <summary>
        /// Child properties come from the wrapped descriptor unwrapped, so nested rows get none of
        /// the editor or converter changes.
        /// </summary>
        public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return this.wrapped.GetChildProperties(instance, filter);
        }

        public override int GetHashCode()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            return this.wrapped.GetHashCode();
        }

        public override void RemoveValueChanged(object component, EventHandler handler)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            this.wrapped.RemoveValueChanged(component, handler);
        }

        public override string ToString()
        {
            return this.wrapped.ToString();
        }

        /// <summary>
        /// Read live from the wrapped descriptor rather than from the copy the base constructor
        /// took.
        /// </summary>
        public override AttributeCollection Attributes
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.Attributes;
            }
        }

        public override string Category
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.Category;
            }
        }

        public override Type ComponentType
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.ComponentType;
            }
        }

        public override TypeConverter Converter
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                var convType = this.wrapped.Converter.GetType().Name;
                // Each read returns a new CustomActivityBindTypeConverter for an
                // ActivityBindTypeConverter, or for a converter whose type name, without
                // namespace, equals EnglishOnly.Const_ConditionTypeConverter. Other converters
                // pass through unchanged.
                if (this.wrapped.Converter is ActivityBindTypeConverter)
                {
                    return new CustomActivityBindTypeConverter();
                }
                if (this.wrapped.Converter.GetType().Name == EnglishOnly.Const_ConditionTypeConverter)
                {
                    return new CustomActivityBindTypeConverter();
                }
                TypeConverter converter = this.wrapped.Converter;
                return converter;
            }
        }

        public override string Description
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.Description;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                // The static override wins over the wrapped descriptor's own value.
                if (PropertyGridObjectPropertyDescriptor.ReadOnlyOverride)
                {
                    return true;
                }
                return this.wrapped.IsReadOnly;
            }
        }

        public override Type PropertyType
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.PropertyType;
            }
        }

        public override bool IsLocalizable
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.IsLocalizable;
            }
        }

        public override bool SupportsChangeEvents
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.SupportsChangeEvents;
            }
        }

        public override bool DesignTimeOnly
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.DesignTimeOnly;
            }
        }

        public override string DisplayName
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.DisplayName;
            }
        }


        public override bool IsBrowsable
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.IsBrowsable;
            }
        }


        public override string Name
        {
            get
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
                return this.wrapped.Name;
            }
        }

    }
}
