/*
 * Holds one editable parameter: a name, a value and the type that value should have, plus a flag
 * that records whether the value has changed. Every assignment to Value after construction sets
 * the flag, while the constructor clears it so a new item starts unchanged. The TypeConverter
 * attribute makes property grids show the item by its Name.
 */
namespace WFSManagementUI
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [TypeConverterAttribute(typeof(ParameterItemConverter))]
    public class ParameterItem
    {
        public ParameterItem(string name, object value, Type itemType)
        {
            this.Name = name;
            // Assigning through the Value property also sets IsDirty to true.
            this.Value = value;
            this.ItemType = itemType;

            // Cleared last on purpose: the Value assignment above has just set the flag, and
            // moving this line earlier would leave every new item marked as changed.
            this.IsDirty = false;
        }

        private bool isDirty;
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private object itemValue = "";
        public object Value
        {
            get { return itemValue; }
            // Marks the item changed on every assignment, even when the same value is written
            // again, because no comparison with the old value is made.
            set
            { 
                itemValue = value;
                this.IsDirty = true;
            }
        }

        private Type itemType = typeof(string);
        public Type ItemType
        {
            get { return itemType; }
            set { itemType = value; }
        }
    }
}
