/*
 * Represents the product node that belongs to no farm. It is persistent and uses global resource
 * strings for its description and name.
 */
using Obrotro.CMI.PSE.BaseClasses;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Product
{
    public class PSProductCmo : NonFarmCmoBase
    {
        public PSProductCmo() : base(PSProductCmoType.Instance, IsTransientObject.No, ResString.GetGlobal("$PSProductDesc"))
        {
        }

        public override CmoIdentifier CmoIdentifier
        {
            get
            {
                return new PSProductCmoIdentifier();
            }
        }

        public override string Name
        {
            get
            {
                // The name is looked up each time it is read; it is not cached.
                return ResString.GetGlobal("$Cps_Product_Name");
            }
        }
    }
}
