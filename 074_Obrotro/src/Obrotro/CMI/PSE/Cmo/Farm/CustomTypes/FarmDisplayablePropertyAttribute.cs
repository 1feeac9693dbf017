using System;
using Obrotro.WinFormsControls.PropertyGrid;
using Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Farm.CustomTypes
{
    /// <summary>
    /// An attribute identifying a property to include in the property grid
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FarmDisplayablePropertyAttribute : GalretiaDisplayablePropertyAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FarmDisplayablePropertyAttribute() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="propertyName">The name of the property this attribute represents</param>
        /// <param name="categoryName">The category that this property belongs to</param>
        public FarmDisplayablePropertyAttribute(string propertyName, string categoryName)
            : this(propertyName, categoryName, IsExpandable.NotExpandable, IsDynamicProperty.IsDynamic)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="propertyName">The name of the property this attribute represents</param>
        /// <param name="categoryName">The category that this property belongs to</param>
        public FarmDisplayablePropertyAttribute(string propertyName, string categoryName, IsDynamicProperty isDynamicProperty)
            : this(propertyName, categoryName, IsExpandable.NotExpandable, isDynamicProperty)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="propertyName">The name of the property this attribute represents</param>
        /// <param name="categoryName">The category that this property belongs to</param>
        public FarmDisplayablePropertyAttribute(string propertyName, string categoryName, IsExpandable isExpandable, IsDynamicProperty isDynamicProperty)
        {
            // Resource IDs are derived from the names: a property "Foo" in category "Bar" gets
            // "$Prop_Name_Foo", "$Prop_Desc_Foo" and "$Prop_Category_Bar". Renaming a property
            // therefore means renaming its resources too.
            LocalizedPropertyNameID = String.Format("$Prop_Name_{0}", propertyName);
            LocalizedDescriptionID = String.Format("$Prop_Desc_{0}", propertyName);
            LocalizedCategoryID = String.Format("$Prop_Category_{0}", categoryName);
            // Any value other than NotExpandable makes the property expandable.
            Expandable = (isExpandable == IsExpandable.NotExpandable ? false : true);
            IsDynamic = (isDynamicProperty == IsDynamicProperty.IsDynamic);
        }
        
        /*
         * Inherited from GalretiaDisplayablePropertyAttribute
         */
        public override string GetLocalisedString(string localizedStringID)
        {
            // Both overrides resolve IDs against the PSE subsystem's resources only.
            return ResString.Get(PSESubsystem.PSE, localizedStringID);
        }

        /*
         * Inherited from GalretiaDisplayablePropertyAttribute
         */
        public override string GetLocalisedString(Type type, PropertyDisplayPart part, string curPartValue)
        {
            // The type and part are ignored; the part's current value is itself taken as the
            // resource ID.
            return ResString.Get(PSESubsystem.PSE, curPartValue);
        }
    }
}
