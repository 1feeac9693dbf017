/*
 * Identifies a farm's zone folder by its type name and farm name, with an empty unique suffix.
 */
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.ZoneFolder
{
    public class ZoneFolderCmoIdentifier : CmoIdentifier
    {
        public ZoneFolderCmoIdentifier(string farmName) : base(CmoTypeName.ZONEFOLDER, farmName) { }

        public override string UniqueSuffix
        {
            get { return ""; }
        }
    }
}
