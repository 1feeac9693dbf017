/*
 * Represents the Tarpon product node that belongs to no farm. It is persistent and uses global
 * resource strings for its description and name.
 */
using Obrotro.CMI.PSE.BaseClasses;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Product
{
    public class TarponProductCmo : NonFarmCmoBase
    {
        public TarponProductCmo() : base(TarponProductCmoType.Instance, IsTransientObject.No, ResString.GetGlobal("$TarponProductDesc"))
        {
        }

        public override CmoIdentifier CmoIdentifier
        {
            get
            {
                return new TarponProductCmoIdentifier();
            }
        }

        public override string Name
        {
            get
            {
                // The name is looked up each time it is read; it is not cached.
                return ResString.GetGlobal("$Tarpon_Product_Name");
            }
        }
    }
}
