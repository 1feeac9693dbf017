/*
 * Builds the license profile string for a user from the licensing models the component supports.
 * GetSupportedLicenseModels fixes the model flags to CCU. GetLicenseProfile tests each flag of
 * that value and appends one "NAME#scope" entry for each flag that is set, in the order SERVER,
 * NUCCU, RN, CCU.
 */
using System.Text;
using LPE = Obrotro.ObtaNo.Licensing.LPENative;

namespace Obrotro.ObtaNo.Licensing
{
    sealed class LicenseHelpers
    {
        private LicenseHelpers() { }

        public static LPE.LicensingModel GetSupportedLicenseModels()
        {            
            return LPE.LicensingModel.CCU;
        }
        /// <summary>
        /// This function returns the value in textuall format.
        /// </summary>
        /// <returns>The license profile string.</returns>
        public static string GetLicenseProfile(string userName)
        {
            LPE.LicensingModel profile = GetSupportedLicenseModels();

            // The scope is just the user name, so every entry carries the same value after the
            // '#'.
            string LicenseScope = userName;

            var licenseProfile = new StringBuilder();
            if ((profile & LPE.LicensingModel.Server) == LPE.LicensingModel.Server)
            {
                licenseProfile.Append("SERVER");
                licenseProfile.Append("#");
                licenseProfile.Append(LicenseScope);
                licenseProfile.Append(",");
            }

            if ((profile & LPE.LicensingModel.NUCCU) == LPE.LicensingModel.NUCCU)
            {
                licenseProfile.Append("NUCCU");
                licenseProfile.Append("#");
                licenseProfile.Append(userName);
                licenseProfile.Append(",");
            }

            if ((profile & LPE.LicensingModel.RN) == LPE.LicensingModel.RN)
            {
                licenseProfile.Append("RN");
                licenseProfile.Append("#");
                licenseProfile.Append(userName);
                licenseProfile.Append(",");
            }

            // The CCU entry comes last and gets no trailing comma, while each earlier entry ends
            // with one. With only the CCU bit set, user name "user1" gives "CCU#user1".
            if ((profile & LPE.LicensingModel.CCU) == LPE.LicensingModel.CCU)
            {
                licenseProfile.Append("CCU");
                licenseProfile.Append("#");
                licenseProfile.Append(LicenseScope);
            }

            return licenseProfile.ToString();
        }
    }
}
