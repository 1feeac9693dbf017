using System;
using System.Windows.Forms;

using Obrotro.CpsSdk.Streaming;

using Obrotro.MfcomClient;
using MetaFrameCOM;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.Cmo.OfflineSession
{
    /// <summary>
    /// Wraps an offline license checked out from the farm
    /// </summary>
    [Serializable]
    public class OfflineSessionCmo : CmoBase
    {
        OfflineLicense m_session;

        /// <summary>
        /// Standard constructor
        /// </summary>
        internal OfflineSessionCmo(FarmCmo farm, OfflineLicense session)
            : base(farm, OfflineSessionCmoType.Instance, IsTransientObject.Yes)
        {
			m_session       = session;
        }

        #region Implementation: CboBase

        /// <summary>
        /// CMO identifier
        /// </summary>
        public override CmoIdentifier CmoIdentifier
        {
            get { return new OfflineSessionCmoIdentifier(this); }
        }
        #endregion //Implementation: CboBase

        #region Implementation: CmoBase
        /// <summary>
        /// Unique identifier of the offline session (same as the user name)
        /// </summary>
        public override string Name
        {
			get { return m_session.UserName; }
        }

        /// <summary>
        /// Exposed for use in creating tasks.
        /// </summary>
        public OfflineLicense Session
        {
            get { return m_session; }
        }

		/// <summary>
        /// User property for TCO / Detail Pane
        /// </summary>
        [CmiDetailColumn(0, 100, "$OfflineSessionUser", true)]
        public string User
        {
            get { return m_session.UserName; }
        }

		/// <summary>
        /// LicenseType property for TCO / Detail Pane
        /// </summary>
        [CmiDetailColumn(0, 100, "$OfflineSessionLicenseType", true)]
        public string LicenseType
        {
			// The resource key is built from the enum name, so every LicenseModels value needs a
			// matching "$LicenseModel_" resource.
			get { return ResString.Get(PSESubsystem.CMOFARM, "$LicenseModel_" + m_session.LicenseModels.ToString()); }
        }
		
		/// <summary>
        /// Time Remaining property for TCO / Detail Pane
        /// </summary>
        [CmiDetailColumn(0, 100, "$OfflineSessionTimeRemaining", true)]
        public string TimeRemaining
        {
			get 
			{
				DateTime now         = DateTime.Now;
				// Expiry is checkout time plus the lease days. A checkout at 10:00 with a 30-day
				// lease expires at 10:00 thirty days later.
				DateTime expires     = m_session.LicenseCheckoutTime.AddDays(m_session.LicenseLeaseDays);
				// Exactly at expiry already counts as expired.
				if (expires.CompareTo(now) <= 0)
				{
					return ResString.Get(PSESubsystem.CMOFARM, "$LicenseExpired");
				}

				TimeSpan diff = expires.Subtract(now);

				// Seconds are dropped. Two days, three hours, four minutes and fifty seconds show
				// as 2, 3, 4, and under a minute left shows 0, 0, 0.
				return ResString.Get(PSESubsystem.CMOFARM, "$LicenseTimeRemaining", diff.Days, diff.Hours, diff.Minutes);
			}
		}

		/// <summary>
        /// License Expires property for TCO / Detail Pane
        /// </summary>
        [CmiDetailColumn(0, 100, "$OfflineSessionLicenseExpires", true)]
        public string LicenseExpires
        {
			get 
			{
				DateTime expires     = m_session.LicenseCheckoutTime.AddDays(m_session.LicenseLeaseDays);
				// "g" means short date plus short time in the current culture, the same format
				// LastLogOn uses.
				return expires.ToString("g", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat);
			}
		}

		/// <summary>
        /// Last Log In property for TCO / Detail Pane
        /// </summary>
        [CmiDetailColumn(0, 100, "$OfflineSessionLastLogin", true)]
        public string LastLogOn
        {
			get 
			{
				// Shows the license checkout time.
				return m_session.LicenseCheckoutTime.ToString("g", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat);
			}
		}

        #endregion //Implementation: CmoBase     
    }
} // Obrotro.CMI.PSE.Cmo.OfflineSession
