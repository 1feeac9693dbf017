/*
 * Property attribute that looks up its localized name, description and category text in the
 * AppEditor resource set. Resource IDs are used as keys unchanged, except for parts belonging to
 * Size, which are looked up under a key prefixed with the type name.
 */
using System;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.WinFormsControls.PropertyGrid;
using System.Drawing;
using Obrotro.CMI.PSE.Cmo.App;

namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AppDisplayablePropertyAttribute : GalretiaDisplayablePropertyAttribute
    {
        public AppDisplayablePropertyAttribute() : base() {}

        public AppDisplayablePropertyAttribute( 
                  string localizedPropertyNameID, 
                  string localizedDescriptionID,
                  string localizedCategoryID,
                  Obrotro.WinFormsControls.PropertyGrid.IsExpandable isExpandable,
                  Obrotro.WinFormsControls.PropertyGrid.IsDynamicProperty isDynamicProperty) 
            : 
                base(   localizedPropertyNameID,
                        localizedDescriptionID,
                        localizedCategoryID,
                        isExpandable,
                        isDynamicProperty       )
        {
        }

        #region PropertyDisplayAttribute Members

        /// <summary>
        /// Looks up a single ID in the AppEditor resources, with no formatting arguments.
        /// </summary>
        public override string GetLocalisedString(string localizedStringID)
        {
            return ResString.Get(PSESubsystem.AppEditor, localizedStringID);
        }

        public override string GetLocalisedString(Type type, PropertyDisplayPart part, string curPartValue)
        {
            if (type == null)
            {
                throw new ArgumentNullException( "type" );
            }
            if (curPartValue == null)
            {
                throw new ArgumentNullException( "curPartValue" );
            }

            //
            // Determine how we'll create the string
            //
            if (type == typeof(Size))
            {
                // For a Size part named "Width", the key becomes "$Size_Width"; any other type
                // uses curPartValue as the key unchanged.
                string prefix = "$" + type.Name + "_";

                return ResString.Get( PSESubsystem.AppEditor, prefix + curPartValue );
            }
            else
            {
                return ResString.Get(PSESubsystem.AppEditor, curPartValue);
            }
        }

        #endregion
    }

}
