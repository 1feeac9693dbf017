/*
 * Gives objects shown in a property grid translated names, descriptions, categories and display
 * values by wrapping their ComponentModel descriptors. GlobalizedObject stands in for the
 * displayed object and answers descriptor queries from it, except GetProperties, which wraps every
 * property in a GlobalizedPropertyDescriptor. GlobalizedExpandableObjectConverter does the same
 * for nested objects, so their sub-properties are translated too. Each wrapped descriptor hands
 * reads, writes and resets to the original descriptor and builds resource keys from
 * PropertyGridResManager.Prefix, the component type name and the item, caching most looked-up text
 * on first use.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Resources;
using Obrotro.PasswordManager.Admin.CommonControls.Properties;
using System.Collections.Specialized;
using System.Runtime.Remoting;

namespace Obrotro.PasswordManager.Admin.CommonControls.PropertyGrid
{
#region ColElmtExpandableObjectConverter
    /// <summary>
    /// Chosen by GlobalizedPropertyDescriptor.Converter for properties whose TypeConverterAttribute
    /// names this class, so expanding such a nested object lists its properties through
    /// GlobalizedPropertyDescriptor.
    /// </summary>
    public class GlobalizedExpandableObjectConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Built on the first GetProperties call and returned on every later one, whatever value or
        /// attributes are passed then.
        /// </summary>
        private PropertyDescriptorCollection globalizedProps;

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            if (globalizedProps == null)
            {
                // The flag is TypeDescriptor's noCustomTypeDesc argument: an ordinary value is
                // described from its type metadata, while a value implementing
                // ICustomTypeDescriptor is asked for its own property list.
                bool recurse = true;
                if (value is ICustomTypeDescriptor)
                {
                    recurse = false;
                }
                PropertyDescriptorCollection tmpProps = TypeDescriptor.GetProperties(value, attributes, recurse);
                globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor oPd in tmpProps)
                {
                    globalizedProps.Add(new GlobalizedPropertyDescriptor(oPd));
                }
            }
            return globalizedProps;
        }
    }
#endregion


#region Globalized Object Descriptor
    /// <summary>
    /// Helper class for globalized components
    /// </summary>
    class GlobalizedObject : ICustomTypeDescriptor
    {

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Target of every forwarded query; each forwarding call except GetProperties(Attribute[])
        /// passes noCustomTypeDesc true, so TypeDescriptor reads the inner object's type metadata
        /// rather than any custom descriptor of its own. GetPropertyOwner returns it so the grid
        /// reads and writes values on the inner object, not on this wrapper.
        /// </summary>
        private object innerObj;
        /// <summary>
        /// Shared by both GetProperties overloads: whichever runs first fills it, and later calls
        /// of either return that list regardless of the attributes filter.
        /// </summary>
        private PropertyDescriptorCollection globalizedProps;

        /// <summary>
        /// Constructor. Keeps the instance of original object.
        /// </summary>
        /// <param name="obj">Original object.</param>
        public GlobalizedObject(object obj)
        {
            innerObj = obj;
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(innerObj, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(innerObj, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(innerObj, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(innerObj, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(innerObj, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(innerObj, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(innerObj, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(innerObj, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(innerObj, true);
        }

        /// <summary>
        /// Returns the globalized property descriptors.
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection tmpProps = TypeDescriptor.GetProperties(innerObj, attributes, false);
                globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor oPd in tmpProps)
                {
                    globalizedProps.Add(new GlobalizedPropertyDescriptor(oPd));
                }
            }
            return globalizedProps;
        }

        /// <summary>
        /// Returns the globalized property descriptors.
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties()
        {
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection tmpProps = TypeDescriptor.GetProperties(innerObj, true);
                globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor oPd in tmpProps)
                {
                    globalizedProps.Add(new GlobalizedPropertyDescriptor(oPd));
                }
            }
            return globalizedProps;
        }


        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return innerObj;
        }
        #endregion

        /// <summary>
        /// Returns the original object this GlobalizedObject represents
        /// </summary>
        public object InnerObj
        {
            get
            {
                return innerObj;
            }
        }


    }

#endregion

#region Localized Extension Descriptor
    /// <summary>
    /// Decorates an existing PropertyDescriptor: type information, reset, set and serialization
    /// checks go to the base descriptor, while DisplayName, Description, Category and some values
    /// come from the PropertyGridResManager resources. For a property Timeout on a class Policy the
    /// name key is Prefix followed by "Policy_Timeout", the category key is Prefix + "Category_" +
    /// category, and value keys are Prefix + "Global_" + value text.
    /// </summary>
    class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        #region variables
        /// <summary>
        /// Localised strings resource base name.
        /// </summary>
        private const string mpmExtensionResBaseFile = "Obrotro.PasswordManager.UI.Localisation.LocalisedStrings";

        private string extensionPrefix = PropertyGridResManager.Prefix;
        private string categoryPrefix;
        private string globalPrefix;
        private System.ComponentModel.PropertyDescriptor _basePropertyDescriptor;
        /// <summary>
        /// An empty string means not looked up yet, and each getter fills its field on first read.
        /// A lookup returning null stores null, which the null check then treats as done, so null
        /// stays cached and is returned from then on.
        /// </summary>
        private string localizedName = "";
        private string localizedDescription = "";
        private string localizedValue = "";
        private string localizedCategory = "";
        /// <summary>
        /// Taken from PropertyGridResManager.Instance when the descriptor is created; every lookup
        /// below goes through it.
        /// </summary>
        private ResourceManager m_resourceManager = PropertyGridResManager.Instance;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="basePropertyDescriptor">Source property descriptor class.</param>
        public GlobalizedPropertyDescriptor(System.ComponentModel.PropertyDescriptor basePropertyDescriptor)
            : base(basePropertyDescriptor)
        {
            _basePropertyDescriptor = basePropertyDescriptor;
            this.categoryPrefix = this.extensionPrefix + "Category_";
            this.globalPrefix = this.extensionPrefix + "Global_";
        }

        public override Type ComponentType
        {
            get
            {
                return _basePropertyDescriptor.ComponentType;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return _basePropertyDescriptor.IsReadOnly;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return _basePropertyDescriptor.PropertyType;
            }
        }

        public override bool CanResetValue(object component)
        {
            return _basePropertyDescriptor.CanResetValue(component);
        }

        public override void ResetValue(object component)
        {
            _basePropertyDescriptor.ResetValue(component);
            // Clearing the cached text makes the next GetValue look up the text for the new value.
            localizedValue = "";
        }

        public override void SetValue(object component, object value)
        {
            _basePropertyDescriptor.SetValue(component, value);
            localizedValue = "";
        }

        public override bool ShouldSerializeValue(object component)
        {
            return _basePropertyDescriptor.ShouldSerializeValue(component);
        }

        /// <summary>
        /// Overridden <see cref="System.ComponentModel.PropertyDescriptor.Name"/> property.
        /// </summary>
        public override string Name
        {
            get
            {
                return _basePropertyDescriptor.Name;
            }
        }

        /// <summary>
        /// Overridden <see cref="System.ComponentModel.PropertyDescriptor.Converter"/> property.
        /// </summary>
        public override System.ComponentModel.TypeConverter Converter
        {
            
            // Matches only when the attribute's type name string is exactly
            // "GlobalizedExpandableObjectConverter"; an attribute built from a Type stores an
            // assembly-qualified name and falls through to the base converter. A new converter is
            // returned on each read, so its property cache lives only as long as the caller holds
            // it.
            get
            {
                // attempt to determine whether the type converter should be replaced.
                foreach (Attribute o in _basePropertyDescriptor.Attributes)
                {
                    if (o is TypeConverterAttribute)
                    {
                        string converterName = ((TypeConverterAttribute)o).ConverterTypeName;
                        switch (converterName)
                        {
                            case "GlobalizedExpandableObjectConverter":
                                return new GlobalizedExpandableObjectConverter();
                        }
                    }
                }
                return _basePropertyDescriptor.Converter;
            }
        }

        /// <summary>
        /// When the property's EditorAttribute names a type beginning with
        /// Obrotro.PasswordManager.Admin.CommonUI.Form_CollectionEditor, that editor is created by
        /// name from the Obrotro.PasswordManager.Admin.CommonUI assembly, whatever editorBaseType
        /// asks for, and a fresh instance comes back on each call; if the assembly or type cannot
        /// be loaded, Activator throws. Otherwise the base lookup for editorBaseType applies.
        /// </summary>
        public override object GetEditor(Type editorBaseType)
        {
            System.Object theEd = null;

            Attribute att = this.Attributes[typeof(EditorAttribute)];
            if (att != null && ((EditorAttribute)att).EditorTypeName.StartsWith("Obrotro.PasswordManager.Admin.CommonUI.Form_CollectionEditor"))
            {
                ObjectHandle handle = Activator.CreateInstance("Obrotro.PasswordManager.Admin.CommonUI", "Obrotro.PasswordManager.Admin.CommonUI.Form_CollectionEditor");
                theEd = handle.Unwrap();
            }

            if (theEd == null)
                theEd = base.GetEditor(editorBaseType);

            return theEd;
        }

        /// <summary>
        /// Overridden <see cref="System.ComponentModel.PropertyDescriptor.DisplayName"/> property.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // The key is extensionPrefix + ComponentType.Name + "_" + the base DisplayName.
                // Exceptions from the lookup are swallowed and leave the field empty, so the next
                // read tries again and the grid shows an empty name meanwhile.
                if (localizedName != null && localizedName.Length == 0)
                {
                    string itemName = this._basePropertyDescriptor.DisplayName;
                    string componentTypeName = this.ComponentType.Name;

                    try
                    {
                        string resourceName = extensionPrefix+componentTypeName+"_"+itemName;
                        localizedName = LocalizedResourceManager.GetString(resourceName);
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                }
                return localizedName;
            }
        }

        /// <summary>
        /// Overridden <see cref="ComponentModel.PropertyDescriptor.Description"/> property.
        /// </summary>
        public override string Description
        {

            get
            {
                // The key suffix is the DescriptionAttribute text, not the property name; without
                // such an attribute the field stays empty and an empty description is returned.
                // Unlike DisplayName, lookup exceptions are not caught here.
                if (localizedDescription != null && localizedDescription.Length == 0)
                {
                    foreach (Attribute att in this._basePropertyDescriptor.Attributes)
                    {
                        if (att is DescriptionAttribute)
                        {
                            string componentTypeName = this.ComponentType.Name;
                            string descriptionName = ((DescriptionAttribute)att).Description;
                            string resourceName = extensionPrefix + componentTypeName + "_" + descriptionName;
                            localizedDescription = LocalizedResourceManager.GetString(resourceName);
                            break;
                        }
                    }
                }
                return localizedDescription;
            }
        }

        /// <summary>
        /// Overridden <see cref="ComponentModel.PropertyDescriptor.GetValue"/> method.
        /// </summary>
        /// <param name="component">The object to get the original value of.</param>
        /// <returns>The converted value.</returns>
        public override object GetValue(object component)
        {
            // Booleans are looked up on every read with key globalPrefix + "True" or "False", and
            // that text is not cached.
            object val = _basePropertyDescriptor.GetValue(component);
            // Localize bool values.
            if (val is bool)
                return LocalizedResourceManager.GetString(globalPrefix + val.ToString());

            if (val is StringCollection)
            {
                // Joins the items with commas and drops the trailing one: {"a","b"} gives "a,b",
                // and an empty collection gives an empty string.
                StringBuilder sb = new StringBuilder();
                foreach (string item in (StringCollection)val)
                    sb.Append(item).Append(',');
                string list = sb.ToString();
                if (list.Length > 0)
                    list = list.Substring(0, list.Length - 1);
                return list;
            }

            // IsLocalizable comes from the property's LocalizableAttribute; other values are
            // returned unchanged.
            if (!this.IsLocalizable)
                return val;

            // The text is looked up from the first value read, and later reads return it until the
            // value is set or reset through this descriptor.
            if (localizedValue != null && localizedValue.Length == 0)
            {
                string itemValue = Convert.ToString(val);
                localizedValue = LocalizedResourceManager.GetString(globalPrefix + itemValue);
            }

            return localizedValue;
        }

        /// <summary>
        /// Overridden <see cref="ComponentModel.PropertyDescriptor.Category"/> property.
        /// </summary>
        public override string Category
        {
            get
            {
                if (localizedCategory != null && localizedCategory.Length == 0)
                {
                    string category = "";

                    // First find the category in which this property is to be displayed in.
                    foreach (Attribute att in this._basePropertyDescriptor.Attributes)
                    {
                        // Exact type comparison, so an attribute derived from CategoryAttribute is
                        // skipped, and with no exact match the property falls to "Misc".
                        if (att.GetType().Equals(typeof(CategoryAttribute)))
                        {
                            category = ((CategoryAttribute)att).Category;
                            break;
                        }
                    }

                    if (category.Length == 0) // In case if no category found for the current property use "Misc".
                        category = "Misc";

                    // E.g. category "Misc" gives key categoryPrefix + "Misc", that is Prefix +
                    // "Category_Misc".
                    localizedCategory = LocalizedResourceManager.GetString(categoryPrefix + category);
                }
                return localizedCategory;
            }
        }
        /// <summary>
        ///  Helper property which returns the resource manager for the property grid strings.
        /// </summary>
        private ResourceManager LocalizedResourceManager
        {
            get
            {
                return m_resourceManager;
            }
        }


    }
#endregion

}
