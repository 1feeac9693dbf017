/*
 * Immutable width and height pair, shown read-only and expandable in a property grid with
 * localized labels for each field.
 */
using System.ComponentModel;

namespace Obrotro.CMI.PSE.Cmo.App
{
    // all the various sizes that no admins will ever manipulate
    [ReadOnly(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ReadOnlyModelSize
    {
        private int width;
        private int height;

        public ReadOnlyModelSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        [Description("$Prop_Desc_WindowSize_Width")]
        [DisplayName("$Prop_Name_WindowSize_Width")]
        public int Width { get { return width; } }

        [DisplayName("$Prop_Name_WindowSize_Height")]
        [Description("$Prop_Desc_WindowSize_Height")]
        public int Height { get { return height; } }

        public override string ToString()
        {
            // The collapsed text comes from the global "$ResolutionFormat" resource, formatted
            // with width then height.
            return Core.ServiceManager.Services.ResString.GetGlobal("$ResolutionFormat", width, height);
        }
    }
}
