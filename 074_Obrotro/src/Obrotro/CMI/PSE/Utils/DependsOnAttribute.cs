/*
 * Lets a property state conditions on other values of the same object, and filters a
 * TypeDescriptor property list down to the properties whose conditions hold. Each attribute names
 * either another property with an expected value or, with the LicensableFeature: prefix, a
 * licensable feature, along with the display contexts it applies to. GetPropertiesWithDependencies
 * walks every descriptor, reads its attributes through reflection and calls ShowProperty on each.
 */
namespace Obrotro.CMI.PSE.Utils
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Collections.Generic;
    using System.Reflection;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
    using Obrotro.WinFormsControls.PropertyGrid;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Interfaces;

    /// <summary>
    /// AllowMultiple lets one property carry several conditions, all of which must pass; Inherited,
    /// with the inherit flag used when reading them, keeps base-class conditions in force.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public sealed class DependsOnAttribute : Attribute
    {
        private PropertyDisplayContext m_context;
        private string m_propertyName;
        private object m_expectedValue;
        private LicensableFeature m_licensableFeature;

        /// <summary>
        /// Shorthand for a boolean dependency: the named property must equal true, in both Single
        /// and Multi contexts.
        /// </summary>
        public DependsOnAttribute(string propertyName)
            : this(propertyName, true)
        {
        }

        public DependsOnAttribute(string propertyName, object expectedValue)
            : this(PropertyDisplayContext.Single | PropertyDisplayContext.Multi, propertyName, expectedValue)
        {
        }

        public DependsOnAttribute(PropertyDisplayContext context, string propertyName)
            : this(context, propertyName, true)
        {
        }

        public DependsOnAttribute(PropertyDisplayContext context, string propertyName, object expectedValue)
        {
            m_context = context;
            m_propertyName = propertyName;
            m_expectedValue = expectedValue;

            // The full name, prefix included, is the lookup key; once a feature is set,
            // ShowProperty never reads m_expectedValue.
            if (m_propertyName.StartsWith("LicensableFeature:"))
            {
                m_licensableFeature = LicensableFeature.GetByName[m_propertyName];
            }
        }

        /// <summary>
        /// Example: an attribute built with Single|Multi passes the AND test for either flag, while
        /// one built with Single alone returns false for Multi, which hides the property in that
        /// context.
        /// </summary>
        private bool ShowProperty(object obj, PropertyDisplayContext context)
        {
            // Return early if this attribute doesn't apply to the given context
            if ((m_context & context) == 0)
            {
                return false;
            }

            // Feature checks need the object itself to implement ISupportEditionChecks; any other
            // object throws instead of hiding the property.
            if (m_licensableFeature != null)
            {
                ISupportEditionChecks checks = obj as ISupportEditionChecks;
                if (checks == null)
                {
                    throw new ArgumentException("obj does not implement ISupportEditionChecks", "obj");
                }
                return m_licensableFeature.IsSupportedOn(checks);
            }

            Type type = obj.GetType();
            // Public and non-public, static and instance flags are all given, so a private
            // property can drive visibility.
            PropertyInfo pi = type.GetProperty(m_propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

            if (pi == null)
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Object does not have property {0}", m_propertyName), "obj");
            }

            object currentObjectValue;
            try
            {
                // A getter that throws is logged through the exception service and counts as a
                // failed condition, so the property is hidden and the exception does not
                // propagate.
                currentObjectValue = pi.GetValue(obj, null);
            }
            catch (System.Exception ex)
            {
                Core.ServiceManager.Services.Exception.DumpException(ex);
                return false;
            }

            // Null matches only a null expected value; otherwise Equals on the current value
            // decides, so a boxed int 1 does not match an expected long 1L.
            if (currentObjectValue == null)
            {
                return (m_expectedValue == null);
            }

            return currentObjectValue.Equals(m_expectedValue);
        }

        // Returns a new collection built by filtering the names in a PropertyDescriptorCollection
        // based on the DependsOnAttributes attached. This allows for dynamic property display in a PropertyGrid.
        public static PropertyDescriptorCollection GetPropertiesWithDependencies(object obj, PropertyDisplayContext context)
        {
            List<PropertyDescriptor> displayedPropertyDescriptors = new List<PropertyDescriptor>();
            Type type = obj.GetType();

            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(obj))
            {
                // A displayable property is shown unless one of its DependsOnAttributes hides it; any
                // other property only where it has a DependsOnAttribute and all of them pass.
                PropertyInfo property = type.GetProperty(pd.Name);
                bool showProperty = Attribute.IsDefined(property, typeof(GalretiaDisplayablePropertyAttribute), true);
                Attribute[] dependsOnAttributes = Attribute.GetCustomAttributes(property, typeof(DependsOnAttribute), true);
                foreach (DependsOnAttribute attr in dependsOnAttributes)
                {
                    showProperty = attr.ShowProperty(obj, context);
                    // All attributes must have "ShowProperty == true" to show the property,
                    // so we can stop early if ShowProperty returns false.
                    if (!showProperty)
                    {
                        break;
                    }
                }

                if (showProperty)
                {
                    displayedPropertyDescriptors.Add(pd);
                }
            }

            // The true argument makes the returned collection read-only.
            return new PropertyDescriptorCollection(displayedPropertyDescriptors.ToArray(), true);
        }
    }
}
