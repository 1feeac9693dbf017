namespace Obrotro.CMI.WIExt.Forms.Controls.Design
{
    using System;
    using System.ComponentModel.Design;

    /// <summary>
    /// Edits a string[] value as a list of strings.
    /// </summary>
    public class SpecialAddressesEditor : CollectionEditor
    {
        public SpecialAddressesEditor(Type type) : base(type)
        {
            // Items are of type String
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof(String);
        }

        protected override Object CreateInstance(Type itemType)
        {
            // Each new entry starts as this placeholder text, which the user then overwrites.
            return "<new address>";
        }

        protected override Object[] GetItems(Object editValue)
        {
            // editValue must be a string[]. Any other type throws here, and null throws at Length.
            string[] currentArray = (string[])editValue;
            Object[] enumArray = new object[currentArray.Length];

            // The CollectionEditor manages instances of objects, not the strings themselves,
            // so parpage that aspect out to avoid the confusion.  Also, using CopyTo would
            // not work because it attempts an assignment operation
            Array.Copy(currentArray, enumArray, enumArray.Length);
            return enumArray;
        }

        protected override Object SetItems(Object editValue, Object[] value)
        {
            // The CollectionEditor manages instances of objects, not the strings themselves,
            // so parpage that aspect out to avoid the confusion
            string[] newArray = new string[value.Length];

            // Using CopyTo does not work because it attempts to cast to a string incorrectly
            Array.Copy(value, newArray, value.Length);
            // Returns a new array and leaves editValue unchanged, so the caller must take the
            // returned value. Array.Copy throws InvalidCastException if an item is not a string.
            return newArray;
        }
    }

}
