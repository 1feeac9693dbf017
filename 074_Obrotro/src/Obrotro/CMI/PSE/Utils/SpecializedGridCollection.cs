/*
 * Presents a read-only list to a property grid as one pseudo-property per element by implementing
 * ICustomTypeDescriptor. GetProperties creates a CollectionPropertyDescriptor for each index. Each
 * descriptor reads its element, display name and description from the owning collection and its
 * IInfoProvider at the moment they are requested. The remaining descriptor members fall back to
 * default TypeDescriptor behaviour for this object, and every value is read-only.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Obrotro.CMI.PSE.Utils
{
    [ReadOnly(true)]
    public class SpecializedGridCollection<T> : ICustomTypeDescriptor
    {
        /// <summary>
        /// Supplies the text for each element; index is the element's zero-based position in the
        /// collection.
        /// </summary>
        public interface IInfoProvider
        {
            string GetDisplayName(T item, int index);
            string GetDescription(T item, int index);
        }

        IInfoProvider infoProvider;
        ReadOnlyCollection<T> collection;

        public SpecializedGridCollection(IList<T> list, IInfoProvider infoProvider)
        {
            this.infoProvider = infoProvider;
            // The list is wrapped rather than copied, so changes made through the original list
            // reference show up here.
            collection = new ReadOnlyCollection<T>(list);
        }

        #region ICustomTypeDescriptor Members

        public PropertyDescriptorCollection GetProperties()
        {
            // A new set is built on each call; an empty list gives an empty set, so the grid shows
            // no child rows.
            PropertyDescriptorCollection collection = new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.collection.Count; ++i)
            {
                CollectionPropertyDescriptor d =
                  new CollectionPropertyDescriptor(this, i);
                collection.Add(d);
            }
            return collection;
        }

        public ReadOnlyCollection<T> Collection
        {
            get { return collection; }
        }

        public AttributeCollection GetAttributes()
        {
            // Passing true makes TypeDescriptor skip this object's own ICustomTypeDescriptor
            // implementation, which avoids calling back into these methods; the same applies to
            // the calls below.
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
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

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, so every element is always listed.
            return GetProperties();
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        class CollectionPropertyDescriptor : PropertyDescriptor
        {
            SpecializedGridCollection<T> collection;
            int index;

            /// <summary>
            /// The base name is fixed from the provider at construction, while Name and DisplayName
            /// ask the provider again on each read.
            /// </summary>
            public CollectionPropertyDescriptor(SpecializedGridCollection<T> coll, int idx)
                : 
                base(coll.infoProvider.GetDisplayName(coll.Collection[idx], idx), null)
            {
                this.collection = coll;
                this.index = idx;
            }

            /// <summary>
            /// Reads the element by index on every access, so it reflects whatever the list
            /// currently holds at that position.
            /// </summary>
            T TheObject { get { return collection.Collection[index]; } }

            IInfoProvider InfoProvider { get { return collection.infoProvider; } }

            public override string Description
            {
                get { return InfoProvider.GetDescription(TheObject, index); }
            }

            public override string DisplayName
            {
                get { return InfoProvider.GetDisplayName(TheObject, index); }
            }

            public override object GetValue(object component)
            {
                return TheObject;
            }

            public override AttributeCollection Attributes
            {
                get
                {
                    // Adds a description attribute and a default value attribute to the element
                    // when it lacks them, then queries again so the returned set includes the
                    // added ones.
                    AttributeCollection objAttrs = TypeDescriptor.GetAttributes(TheObject);
                    EnsureDescriptionAttribute(objAttrs);
                    EnsureDefaultValueAttribute(objAttrs);
                    return TypeDescriptor.GetAttributes(TheObject);
                }
            }

            void EnsureDescriptionAttribute(AttributeCollection objAttrs)
            {
                // Checking first means repeated reads of Attributes add each attribute to an
                // element only once.
                foreach (Attribute attr in objAttrs)
                {
                    if (attr is DescriptionAttribute)
                        return;
                }
                TypeDescriptor.AddAttributes(
                  TheObject, new Attribute[] { new DescriptionAttribute(
                      this.Description) });
            }

            void EnsureDefaultValueAttribute(AttributeCollection objAttrs)
            {
                foreach (Attribute attr in objAttrs)
                {
                    if (attr is DefaultValueAttribute)
                        return;
                }
                // The element's ToString text becomes its default value.
                TypeDescriptor.AddAttributes(
                  TheObject, new Attribute[] { new DefaultValueAttribute(
                      this.TheObject.ToString()) });
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override Type ComponentType
            {
                get { return collection.GetType(); }
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override string Name
            {
                get { return DisplayName; }
            }

            public override Type PropertyType
            {
                // Uses the element's runtime type, so the grid applies that type's own converter
                // and attributes, such as the expandable converter on AlternatePackageGridItem.
                get { return TheObject.GetType(); }
            }

            public override void ResetValue(object component)
            {
                return;
            }

            /// <summary>
            /// Writes and resets are ignored, matching IsReadOnly returning true.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                return;
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }
}
