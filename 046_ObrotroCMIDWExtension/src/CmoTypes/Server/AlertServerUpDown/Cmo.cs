namespace Obrotro.CMI.DWExtension.CmoTypes.Server.AlertServerUpDown
{
    using System;
    using Obrotro.CMI;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.DWExtension;
    using Obrotro.CMI.DWExtension.BaseTypes;
    using Localisation;


    /// <summary>
    /// Cmo to represent an RM alerts
    /// </summary>
    public class Cmo : FarmWideAlertsBaseCmo
    {
        #region Constructors

        /// <summary>
        /// This is used to create a trigger alerts object
        /// </summary>
        /// <param name="farm">the farm this alert is on</param>
        /// <param name="serverCmo">serverCmo prompting this alerts</param>
        /// <param name="alarmState">AlarmState for this alerts</param>
        /// <param name="extension">The extension</param>
        public Cmo(Farm.Cmo farm, Server.Cmo serverCmo, AlarmState alarmState, DWCmiExtension extension)
            :
                base(
                    serverCmo, // The affected object
                    farm,
                    serverCmo, // The culprit
                    alarmState,
                    CmoType.Instance,
                    extension)
        {
        }

        /// <summary>
        /// This is used to create an outstanding alert from db
        /// </summary>
        /// <param name="extension">The extension</param>
        public Cmo(DWCmiExtension extension)
            :
                base(
                    CmoType.Instance,
                    extension)
        {
        }

        #endregion Constructors

        #region ICmoBase Members

        /// <summary>
        /// Gets the server up/down alert GUID.
        /// </summary>
        public override Guid AlertTypeGUID
        {
            get { return CmoType.Instance.AlertGUID; }
        }

        /// <summary>
        /// Gets the alert unique identifier
        /// </summary>
        public override string GlobalObjectIdentifier
        {
            get
            {
                // A unique name is need as part of the full discovery signatures
                if (AffectedObject != null)
                {
                    // commonly we use the alertType then the global object identifier of its AffectedObject
                    return "RMSERVERUPDOWNALERT_" + AffectedObject.GlobalObjectIdentifier;
                }

                return "RMSERVERUPDOWNALERT";
            }
        }

        /// <summary>
        /// Gets the name of the CmiObject.
        /// </summary>
        public override string Name
        {
            get
            {
                return LocalisedString.Load("$ServerAlertUpDown");
            }
        }

        /// <summary>
        /// Gets the localised description of the CmiObject.
        /// </summary>
        public override string LocalisedDescription
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the Severity of the alert
        /// </summary>
        public override AlarmState Severity
        {
            get
            {
                return AlarmState.Critical;
            }
        }

        /// <summary>
        /// Gets the alert object type
        /// </summary>
        public override ICboType AffectedObjectType
        {
            get
            {
                return Server.CmoType.Instance;
            }
        }

        #endregion ICmoBase Members
    }
}
