/*
 * Holds the single product type descriptor, created eagerly. Unlike the module and process types,
 * it passes an extra true argument to the base.
 */
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Product
{
    public sealed class PSProductCmoType : CmoTypeBase
    {
        private PSProductCmoType() :
            base(typeof(PSProductCmo), CmoTypeName.PRODUCT, "$PSProductCmoType", true)
        {
        }

        static PSProductCmoType s_instance = new PSProductCmoType();
        public static PSProductCmoType Instance 
        { 
            get 
            {
                return s_instance;
            }
        }
    }
}
