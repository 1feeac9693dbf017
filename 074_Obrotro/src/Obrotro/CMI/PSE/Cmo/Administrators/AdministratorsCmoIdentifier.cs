/*
 * Identifies the farm's administrators node by the ADMINISTRATORS type name and the farm name,
 * with an empty UniqueSuffix, so nothing beyond the farm name tells two apart.
 */
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using CpsSdkCommon = Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Administrators
{
    public class AdministratorsCmoIdentifier : CmoIdentifier
    {
        public AdministratorsCmoIdentifier(string farmName)
            : base(CmoTypeName.ADMINISTRATORS, farmName) 
        {
        }

        public override string UniqueSuffix
        {
            get { return ""; }
        }
    }
}
