/*
 * Builds typed keys that name a keyed object's type, one of its KeyAttribute properties and a
 * value, written as "Type:PropertyName=PropertyValue". FromString resolves the type part at run
 * time and builds the matching TypedKey<T> by reflection. The TypedKey<T> constructors pick the
 * property by name, from a key string or from the primary key, then convert the value to that
 * property's type. Equality and hashing both compare the ToString form.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk
{           
    [Serializable]
    [ComVisible(false)]
    public abstract class TypedKeyBase
    {
        // We have to move this declaration up here to avoid the static intialize order problem
        protected static readonly string RootNamespace = typeof(FarmConnection).Namespace;
        /// <summary>
        /// For "Widget:Id=7" the groups are type "Widget", propName "Id" and propValue "7"; the
        /// type part is optional, and because propName is greedy a value containing '=' is split at
        /// the last '='.
        /// </summary>
        protected static readonly Regex KeyStringRegEx = new Regex(@"^(?:(?<type>.+):)?(?<propName>.+)=(?<propValue>.+)$");

        /// <summary>
        /// Type of keyed object the key refers to, set once by the constructor.
        /// </summary>
        private Type m_type;
        /// <summary>
        /// Null until a derived constructor calls one of the Initialize methods.
        /// </summary>
        private PropertyInfo m_property;
        /// <summary>
        /// Already converted to the property's type by InitializePropertyValue.
        /// </summary>
        private object m_propertyValue;
        private bool m_isPrimary;

        /// <summary>
        /// Unlike the TypedKey&lt;T&gt;(string) constructor, this needs the type part, since it
        /// alone decides which generic TypedKey&lt;T&gt; to create.
        /// </summary>
        public static TypedKeyBase FromString(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(LocalisedStrings.GetString("ERROR_KEY_BAD_STRING"));
            }
            
            // Try the "Type:PropertyName=PropertyValue" format
            Match m = KeyStringRegEx.Match(key);
            // Groups.Count is always 4 for this pattern (whole match plus three named groups), so
            // the type length test is what rejects strings like "Id=7".
            if (m.Success && m.Groups.Count == 4 && m.Groups["type"].ToString().Length > 0)
            {
                // Looks the name up case-insensitively in this assembly under RootNamespace,
                // returning null instead of throwing when nothing matches.
                Type type = Assembly.GetExecutingAssembly().GetType(RootNamespace + "." + m.Groups["type"].ToString(), false, true);
                if (type == null)
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_TYPE", m.Groups["type"].ToString()));
                }
                if (!type.IsSubclassOf(typeof(KeyedObject)))
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_TYPE", m.Groups["type"].ToString()));
                }
                try
                {
                    Type reflectedType = typeof(TypedKey<>).MakeGenericType(type);
                    // Binds to the (propName, value) constructor, which does the property and
                    // value checks.
                    return (TypedKeyBase)Activator.CreateInstance(reflectedType, m.Groups["propName"].ToString(), m.Groups["propValue"].ToString());
                }
                catch (TargetInvocationException e)
                {
                    // Unwraps reflection's wrapper so callers get the constructor's own
                    // ArgumentException.
                    throw e.InnerException;
                }
            }

            throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_STRING"));

        }


        protected TypedKeyBase(Type type)
        {
            m_type = type;
        }
        
        public virtual Type Type
        {
            get { return m_type; }
        }

        public virtual String PropertyName
        {
            get { return m_property.Name; }
        }

        public virtual Object Value
        {
            get { return m_propertyValue; }
        }

        public virtual Boolean IsPrimary
        {
            get { return m_isPrimary; }
        }

        /// <summary>
        /// Uses the simple type name and the reflected property name, so a key parsed from
        /// "widget:id=7" prints as "Widget:Id=7" when the type is Widget and its property is Id.
        /// </summary>
        public override String ToString()
        {
            return m_type.Name + ":" + m_property.Name + "=" + m_propertyValue.ToString();
        }

        public override Boolean Equals(Object obj)
        {
            TypedKeyBase key = obj as TypedKeyBase;

            if (key == null)
            {
                return false;
            }

            // Keys compare equal when their printed forms match, so two keys with the same type
            // name, property and value text are equal.
            return ToString() == key.ToString();
        }

        public override Int32 GetHashCode()
        {
            // Hashes the same string Equals compares, keeping both consistent.
            return ToString().GetHashCode();
        }


        /// <summary>
        /// Requires m_property to be set first. The value goes through its string form, so 7 or "7"
        /// becomes an int 7 for an Int32 property, while "abc" fails conversion and is reported as
        /// ArgumentException.
        /// </summary>
        protected void InitializePropertyValue(Object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            try
            {
                m_propertyValue = Convert.ChangeType(value.ToString(), m_property.PropertyType);                
            }
            catch (Exception)
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_VALUE", value.ToString(), m_property.ToString()));                
            }
        }


        protected void InitializePropertyByName(String propName)
        {
            // Matches public instance properties ignoring case, so "id" finds Id.
            PropertyInfo prop = m_type.GetProperty(propName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (prop == null)
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_STRING"));
            }
            // Only attributes declared directly on the property count (inherit = false);
            // AttributeUsage allows at most one.
            Object[] attrs = prop.GetCustomAttributes(typeof(KeyAttribute), false);
            if (attrs == null || attrs.Length == 0)
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_PROPERTY", propName, m_type.Name));
            }
            
            m_isPrimary = (attrs[0] as KeyAttribute).Primary;
            m_property = prop;
        }


        /// <summary>
        /// Caller supplies an already chosen property; no KeyAttribute check is made here.
        /// </summary>
        protected void InitializeProperty(PropertyInfo prop, Boolean isPrimary)
        {
            m_property = prop;
            m_isPrimary = isPrimary;
        }        


        internal static String NullableToString(TypedKeyBase key)
        {
            if (key != null)
            {
                return key.ToString();
            }
            else
            {
                return null;
            }
        }
    }

    [Serializable]
    [ComVisible(false)]
    public class TypedKey<T> : TypedKeyBase
        where T : KeyedObject
    {

        /// <summary>
        /// Lets a string such as "Id=7" be assigned directly to a TypedKey&lt;T&gt;.
        /// </summary>
        public static implicit operator TypedKey<T>(String key)
        {
            return new TypedKey<T>(key);
        }

        public TypedKey(String propName, Object value)
            : base(typeof(T))
        {
            if (String.IsNullOrEmpty(propName))
            {
                throw new ArgumentNullException(LocalisedStrings.GetString("ERROR_KEY_NULL_INVALID"));
            }
            // Only the name is trimmed; the value is converted as given.
            propName = propName.Trim();

            InitializePropertyByName(propName);
            InitializePropertyValue(value);
        }

        public TypedKey(String key)
            : base(typeof(T))
        {
            // Try the "Type:PropertyName=PropertyValue" format
            Match m = KeyStringRegEx.Match(key);
            if (m.Success && m.Groups.Count == 4)
            {
                String propType = m.Groups["type"].ToString();
                
                // The type part is optional here, but if present it must equal T's simple name
                // ignoring case.
                if (propType.Length > 0 && !propType.Equals(typeof(T).Name, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_TYPE", m.Groups[1].ToString()));
                }

                String propName = m.Groups["propName"].ToString();
                String propValue = m.Groups["propValue"].ToString();

                propName = propName.Trim();

                // The regex needs at least one character, so this catches names that are only
                // whitespace, such as "  =5".
                if (String.IsNullOrEmpty(propName))
                {
                    throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_PROPERTY", propName, typeof(T).Name));
                }

                InitializePropertyByName(propName);
                InitializePropertyValue(propValue);
            }
            else
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_BAD_STRING"));
            }
        }

        /// <summary>
        /// Picks the first public property, in reflection order, whose KeyAttribute has Primary
        /// set, and pairs it with value.
        /// </summary>
        public TypedKey(Object value)
            : base(typeof(T))
        {                            
            Boolean found = false;
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            foreach (PropertyInfo prop in props)
            {
                Object[] attrs = prop.GetCustomAttributes(typeof(KeyAttribute), false);
                foreach (KeyAttribute attr in attrs)
                {
                    if (attr.Primary == true)
                    {
                        InitializeProperty(prop, true);
                        found = true;
                        // Leaves the attribute loop; the check below then leaves the property
                        // loop.
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
            if (!found)
            {                
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_KEY_NO_PRIMARY", typeof(T).ToString()));
            }

            InitializePropertyValue(value);
        }
    }    
}
