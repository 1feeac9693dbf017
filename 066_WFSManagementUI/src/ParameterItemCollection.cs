/*
 * Lets a property grid show a list of ParameterItem objects as though each item were a property of
 * the list. ParameterItemCollection implements ICustomTypeDescriptor and passes every query to
 * TypeDescriptor's defaults, except GetProperties. GetProperties builds one
 * PropertyCollectionPropertyDescriptor for each index. Each descriptor reads the item's name, type
 * and value, and writes its value, through collection[index], so it always works on the item
 * stored at that position. ParameterItemConverter turns an item into its Name when a string is
 * requested, and otherwise keeps the expandable default behaviour.
 */
namespace WFSManagementUI
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Conversions to string return only the item's Name, so a grid cell shows "Timeout" rather
    /// than the type name. Every other conversion goes to ExpandableObjectConverter.
    /// </summary>
    public class ParameterItemConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is ParameterItem)
            {
                ParameterItem m = (ParameterItem)value;
                return m.Name;
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }

    public class ParameterItemCollection : System.Collections.ObjectModel.Collection<ParameterItem>, ICustomTypeDescriptor
    {
        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Returns the collection rather than the component it is given, since the descriptors
        /// resolve values by index on this collection.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// The attribute filter is ignored, so every item is returned whatever filter the caller
        /// passes.
        /// </summary>
        public System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            return GetProperties();
        }

        public System.ComponentModel.PropertyDescriptorCollection GetProperties()
        {
            // Descriptors capture indexes, not items, so they must be rebuilt after items are
            // added or removed. An index past the end makes collection[index] throw
            // ArgumentOutOfRangeException.
            PropertyDescriptorCollection descriptors = new PropertyDescriptorCollection(null);
            for (int i = 0; i < Items.Count; i++)
            {
                PropertyCollectionPropertyDescriptor pd = new PropertyCollectionPropertyDescriptor(this, i);
                descriptors.Add(pd);
            }
            return descriptors;
        }
    }

    /// <summary>
    /// Exposes the item at one fixed position of a ParameterItemCollection as a property. The
    /// internal Name is position based, while DisplayName shows the item's own Name, so two items
    /// with the same Name still get distinct descriptors.
    /// </summary>
    public class PropertyCollectionPropertyDescriptor : PropertyDescriptor
    {
        private ParameterItemCollection collection = null;
        private int index = -1;

        /// <summary>
        /// For index 2 the property name is "#2". The invariant culture keeps the digits the same
        /// whatever the UI culture is.
        /// </summary>
        public PropertyCollectionPropertyDescriptor(ParameterItemCollection collection, int index) :
            base("#" + index.ToString(CultureInfo.InvariantCulture), null)
        {
            this.collection = collection;
            this.index = index;
        }

        public ParameterItem Item
        {
            get { return collection[index]; }
        }

        public override AttributeCollection Attributes
        {
            get
            {
                AttributeCollection attrs = new AttributeCollection();
                return attrs;
            }
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override Type ComponentType
        {
            get { return collection.GetType(); }
        }

        public override string DisplayName
        {
            get
            {
                ParameterItem m = collection[index];
                return m.Name;
            }
        }

        public override string Description
        {
            get { return ""; }
        }

        /// <summary>
        /// The component argument is not used; the value always comes from the item stored at this
        /// index.
        /// </summary>
        public override object GetValue(object component)
        {
            return collection[index].Value;
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override string Name
        {
            get { return "#" + index.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The grid picks its editor from the item's declared ItemType (string by default), not
        /// from the runtime type of the current value.
        /// </summary>
        public override Type PropertyType
        {
            get { return collection[index].ItemType; }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override void SetValue(object component, object value)
        {
            // Goes through the item's Value setter, which also sets its IsDirty flag.
            collection[index].Value = value;
        }
    }
}
