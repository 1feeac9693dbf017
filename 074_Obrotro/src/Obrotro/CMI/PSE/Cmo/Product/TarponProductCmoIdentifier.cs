/*
 * Identifies the Tarpon product node by its type name alone, with a constant suffix that every
 * instance returns.
 */
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Product
{
    public class TarponProductCmoIdentifier : CmoIdentifier
    {
        public TarponProductCmoIdentifier() 
            : base(CmoTypeName.TARPONPRODUCT)
        {
        }

        public override string UniqueSuffix
        {
            get
            {
                return "D2D6D823-CED1-407b-BD4C-7CC556C72AAA";
            }
        }
    }
}
