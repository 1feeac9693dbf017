/*
 * Attribute for server properties shown in a property grid. It builds resource IDs for the name,
 * description and category by prefixing the given names, and looks up all texts in the property
 * control custom types resources. For example, propertyName "Foo" and categoryName "Bar" give
 * "$Prop_Name_Foo", "$Prop_Desc_Foo" and "$Prop_Category_Bar". The shorter constructors default to
 * not expandable and, where not given, not dynamic. The type-aware lookup ignores type and part
 * and resolves curPartValue directly as a resource ID.
 */
namespace Obrotro.CMI.PSE.Cmo.Server.CustomTypes
{
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using Obrotro.WinFormsControls.PropertyGrid;
    using System;

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ServerDisplayablePropertyAttribute : GalretiaDisplayablePropertyAttribute
    {
        public ServerDisplayablePropertyAttribute()
        {
        }

        public ServerDisplayablePropertyAttribute(string propertyName, string categoryName) : this(propertyName, categoryName, IsExpandable.NotExpandable, IsDynamicProperty.NotDynamic)
        {
        }

        public ServerDisplayablePropertyAttribute(string propertyName, string categoryName, IsDynamicProperty isDynamicProperty) : this(propertyName, categoryName, IsExpandable.NotExpandable, isDynamicProperty)
        {
        }

        public ServerDisplayablePropertyAttribute(string propertyName, string categoryName, IsExpandable isExpandable, IsDynamicProperty isDynamicProperty)
        {
            base.LocalizedPropertyNameID = string.Format("$Prop_Name_{0}", propertyName);
            base.LocalizedDescriptionID = string.Format("$Prop_Desc_{0}", propertyName);
            base.LocalizedCategoryID = string.Format("$Prop_Category_{0}", categoryName);
            base.Expandable = isExpandable == IsExpandable.Expandable;
            base.IsDynamic = isDynamicProperty == IsDynamicProperty.Dynamic;
        }

        public override string GetLocalisedString(string localizedStringID) => 
            Services.ResString.Get(PSESubsystem.PropertyControlCustomTypes, localizedStringID);

        public override string GetLocalisedString(Type type, PropertyDisplayPart part, string curPartValue) => 
            Services.ResString.Get(PSESubsystem.PropertyControlCustomTypes, curPartValue);
    }
}
