namespace Obrotro.CMI.DWExtension.CmoTypes
{
    using CmiInterface;
    using CmiLib.Types.Alerts;
    using Obrotro.CMI.DWExtension.Localisation;
    using Obrotro.CMI.DWExtension.Tasks.Legacy;
    using Obrotro.CMI.DWExtension.Tasks.Server;
    using CmoTypes.Farm;
    using CmoTypes.Server;

    /// <summary>
    /// A Cmo class to represent an alert in farm wide alerts (that is the alert 
    /// is about an application or worker or server).
    /// 
    /// Predefined alerts must subclass this class to set the affected object and alert type.
    /// </summary>
    public abstract class FarmWideAlertsCmo : FarmWideAlertsBaseCmo
    {
        /// <summary>
        /// Shared by every alert. Set it before alerts are built, or their legacy tools task is
        /// dropped.
        /// </summary>
        private static ILegacyTool cmcLaunchTool;


        // ctor taking server cmo
        public FarmWideAlertsCmo(ICmo affectedObject, Farm.Cmo farmCmo, Server.Cmo serverCmo, AlarmState state, ICboType cboType, DWCmiExtension extension)
            : base(affectedObject, farmCmo, serverCmo, state, cboType, extension)
        {
            // When no launch tool is registered, the legacy tools task is removed from this alert,
            // matched by its localised name.
            if (CmcLaunchTool == null)
            {
                string taskName = Obrotro.CMI.DWExtension.Localisation.LocalisedString.Load("$LegacyToolsName");

                foreach (ICmiTask task in this.Tasks)
                {
                    if (task.LocalisedName == taskName)
                    {
                        // Only the first match is removed. The loop stops at once because the
                        // collection being enumerated has just changed.
                        Tasks.Remove(task);
                        break;
                    }
                }
            }        
        }

        public FarmWideAlertsCmo(ICboType cboType, DWCmiExtension extension)
            : base(cboType, extension)
        {
        }

        public static ILegacyTool CmcLaunchTool
        {
            get { return cmcLaunchTool; }
            set { cmcLaunchTool = value; }
        }
    } // FarmWideAlertsCmo

} // Obrotro.CMI.DWExtension.CmoTypes
