using LPE = Obrotro.ObtaNo.Licensing.LPENative;

namespace Obrotro.ObtaNo.Licensing
{
    class GracePeriodLogic
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public GracePeriodLogic()
        {
        }

        /// <summary>
        /// Determines whether a grace license is granted. If the grace period has
        /// expired, the user's license is released.
        /// </summary>
        /// <param name="lpeCore">The licensing core to query.</param>
        /// <param name="userName">The user whose license is released if no grace is granted.</param>
        /// <returns>True if the grace period is still in effect; False otherwise.</returns>
        public bool GraceLicenseGranted(LicensingCore lpeCore, string userName)
        {
            int timeLeft;
            // Only the return value decides, and timeLeft is never read. Zero or any negative
            // value, including failure codes, releases the user's licence before false is
            // returned.
            int rc = lpeCore.GetGracePeriodInfo(out timeLeft);
            if (rc > 0)
            {
                return true;
            }
            else
            {
                lpeCore.LpeReleaseLicense(userName);
                return false;
            }
        }
    }
}
