/*
 * Defines the FtaNotUpdated alert as a pair: a singleton type descriptor that registers the alert
 * class under its type name and resource key, and the alert class, which targets farm objects at
 * warning level and carries a fixed type GUID. The static PostAlert looks up the registered
 * prototype on the target's farm extension and posts it against the target and its farm.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Cmo;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CpsSdk.Base;

namespace Obrotro.CMI.PSE.Cmo.Alert
{
    public sealed class FtaNotUpdatedAlertType : CmoTypeBase
    {
        /// <summary>
        /// Unlike the application alert types, no subsystem argument is passed.
        /// </summary>
        private FtaNotUpdatedAlertType()
            : base(typeof(FtaNotUpdatedAlertCmo),
                   CmoTypeName.FTANOTUPDATEDALERT, "$FtaNotUpdatedAlertType")
        {
        }

        public static FtaNotUpdatedAlertType Instance { get { return s_instance; } }

        private static FtaNotUpdatedAlertType s_instance =
            new FtaNotUpdatedAlertType();
    }

    public class FtaNotUpdatedAlertCmo : AlertPrototypeBase
    {
        #region Methods

        /// <summary>
        /// Throws ArgumentNullException for a null target; otherwise posts with no detail text.
        /// </summary>
        public static void PostAlert(ICmoInFarm target)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            AlertPrototypeBase alert =
                target.Farm.Extension.AlertPrototype(CmoTypeName.FTANOTUPDATEDALERT);
            
            alert.PostAlert(target, target.Farm);
        }
        #endregion Methods

        #region Constructor

        /// <summary>
        /// Targets FarmCmoType and raises a warning-level alarm.
        /// </summary>
        internal FtaNotUpdatedAlertCmo(Extension ext)
            : base(ext, FtaNotUpdatedAlertType.Instance, FarmCmoType.Instance, 
                   AlarmState.alarmStateWarning)
        {
        }

        #endregion Constructor

        #region Properties

        public override Guid AlertTypeGUID
        {
            get { return FtaNotUpdatedAlertCmo.c_GUID; }
        }

        #endregion Properties

        /// <summary>
        /// Fixed identity for this alert kind, returned by AlertTypeGUID.
        /// </summary>
        private static readonly Guid c_GUID =
            new Guid("{6E19DDF5-47A5-49af-85B3-B86C93734840}");
    }
}
