/*
 * Identifies the product node by its type name alone, with a constant suffix that every instance
 * returns.
 */
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Product
{
    public class PSProductCmoIdentifier : CmoIdentifier
    {
        public PSProductCmoIdentifier() 
            : base(CmoTypeName.PRODUCT)
        {
        }

        public override string UniqueSuffix
        {
            get
            {
                return "88a3e772-c170-4921-b37e-31bb039d6c41";
            }
        }
    }
}
