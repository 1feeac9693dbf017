/*
 * Holds the single farm CMO type, which the base registers with type name "FARM" and title key
 * "$Farm".
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.COM;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.DWExtension.CmoTypes.Farm
{
    public class CmoType : CmoTypeBase
    {
        /// <summary>
        /// The private constructor leaves s_instance as the only instance.
        /// </summary>
        private CmoType()
            : base(typeof(Cmo), "FARM", "$Farm", true)
        {
        }

        public static CmoType Instance
        {
            get
            {
                return s_instance;
            }
        }

        private static CmoType s_instance = new CmoType();
    }
}
