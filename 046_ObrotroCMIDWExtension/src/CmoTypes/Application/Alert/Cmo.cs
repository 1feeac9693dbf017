/*
 * Defines the farm-wide alert raised about an application. The main constructor passes the
 * application Cmo to the base twice, as the affected object and as the object that raised the
 * alert. The class fixes the alert's severity, type GUID, affected-object type and localised name
 * and description. Its identifier is built from the affected application's identifier, so alerts
 * about the same application share one identifier. The serialisation constructor leaves the
 * affected object unset.
 */
namespace Obrotro.CMI.DWExtension.CmoTypes.Application.Alert
{
    using System;
    using System.Resources;
    using CmiInterface;
    using CmiLib.Types.Alerts;
    using Obrotro.CMI.DWExtension.Localisation;
    using Obrotro.CMI.DWExtension.Tasks.Legacy;
    using Obrotro.CMI.DWExtension.Tasks.Server;
    using CmoTypes.Farm;

    /// <summary>
    /// A Cmo class to represent an alert in farm wide alerts about an application.
    /// </summary>
    [Serializable]
    public class Cmo : CmoTypes.FarmWideAlertsBaseCmo
    {
        /// <summary>
        /// Returned as AlertTypeGUID; the base class uses its uppercase text as the key when it
        /// looks up the knowledge base article.
        /// </summary>
        private static readonly Guid c_GUID = new Guid("{2FD80472-3F55-4ca1-BFBD-9100DE5692BD}");

        // ctor taking application cmo
        public Cmo(Obrotro.CMI.DWExtension.CmoTypes.Application.Cmo affectedObject, Farm.Cmo alertRoot, AlarmState state, DWCmiExtension extension)
            : base(affectedObject, alertRoot, affectedObject, state, CmoType.Instance, extension)
        {
        }

        // this ctor is used only in serialisation, and should not be called elsewhere
        public Cmo(DWCmiExtension extension)
            : base(CmoType.Instance, extension)
        {
        }

        #region properties

        public override Guid AlertTypeGUID
        {
            get { return c_GUID; }
        }

        public override string GlobalObjectIdentifier
        {
            get
            {
                // With an affected object whose identifier is "X", the result is "RMAPPALERT_X".
                // An instance from the serialisation constructor has no affected object and gives
                // "RMAPPALERT_PROTOTYPE".
                if (AffectedObject != null)
                    return "RMAPPALERT_" + AffectedObject.GlobalObjectIdentifier;
                else
                    return "RMAPPALERT_PROTOTYPE";
            }
        }

        public override string Name
        {
            get { return LocalisedString.Load("$AppAlertCmoName"); }
        }

        public override string LocalisedDescription
        {
            get { return LocalisedString.Load("$AppAlertCmoDescription"); }
        }

        #region IBaseAlert properties
        public override AlarmState Severity
        {
            // Fixed for every application alert, whatever AlarmState was passed to the
            // constructor; the base stores that value separately and can change it later.
            get { return AlarmState.Serious; }
        }

        public override ICboType AffectedObjectType
        {
            get { return CmoTypes.Application.CmoType.Instance; }
        }
        #endregion
        #endregion
    } // Cmo
} // Obrotro.CMI.DWExtension.CmoTypes.Application.Alert
