/*
 * Holds the single Tarpon product type descriptor, created eagerly. Like the other product type,
 * it passes an extra true argument to the base.
 */
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Product
{
    public sealed class TarponProductCmoType : CmoTypeBase
    {
        private TarponProductCmoType() :
            base(typeof(TarponProductCmo), CmoTypeName.TARPONPRODUCT, "$TarponProductCmoType", true)
        {
        }

        static TarponProductCmoType s_instance = new TarponProductCmoType();
        public static TarponProductCmoType Instance 
        { 
            get 
            {
                return s_instance;
            }
        }
    }
}
