using System.Windows.Forms;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Tasks
{
    namespace Legacy
    {
        /// <summary>
        /// This task is never actually used, but simply lets us launch CMC with
        /// the full server list as scope, so that users can use legacy tools available
        /// from Tools div.
        /// This can be removed after all legacy tasks have been removed.
        /// </summary>
        public class LegacyTask : BaseTask
        {
            /// <summary>
            /// Created on the first read of Instance. Every caller then shares this one object.
            /// </summary>
            private static LegacyTask s_instance = null;

            /// <summary>
            /// Constructor
            /// </summary>
            private LegacyTask() : base("$LegacyToolsName", "$LegacyToolsDescription")
            {
            }

            /// <summary>
            /// Instance property
            /// </summary>
            public static LegacyTask Instance
            {
                get
                {
                    if (s_instance == null)
                    {
                        s_instance = new LegacyTask();
                    }

                    return s_instance;
                }
            }        

            /// <summary>
            /// Invokes the task
            /// </summary>
            /// <param name="context">Can be of any type. Its use is up to you, but it can be used to indicate where the task was selected, eg MMC(Task / View), TaskPad</param>
            /// <param name="theObjects">The objects to which the task is being activated for, the framework passes your task all objects which match the task's SupportedCmoTypes()</param>
            /// <param name="iCmiExtension">To allow tasks to call any function in the extension itself (instead of delegation)</param>
            /// <returns>Return an IActiveContentTask if you want to run a task for IC to show or null if you just want to update the screen with controls</returns>
            public override ICmiTask Activate(object context, ICmiExtension iCmiExtension, CollectionOfICmo theObjects)
            {
                // We want to launch CMC to show the alerts
                ILegacyTool farmWideTool = FarmWideAlertsCmo.CmcLaunchTool;
                // CmcLaunchTool may be null. In that case nothing is launched and Activate returns
                // null.
                if (farmWideTool != null)
                {
                    // First add farm if the Farm-Wide-Alerts bar is in scope
                    if (theObjects.Count > 0 && (theObjects[0] is FarmWideAlertsBaseCmo == true))
                    {
                        // Only the first selected object is inspected. Its AlertRoot must be a
                        // Cmo, otherwise nothing is launched.
                        Cmo farm = ((FarmWideAlertsBaseCmo)theObjects[0]).AlertRoot as Cmo;
                        if (farm != null)
                        {
                            // Start from scratch because our configuration is going to change a lot for CMC
                            CollectionOfICmo serverCmos = new CollectionOfICmo(); 
                            // The scope is every discovered server in the farm, not the selected
                            // objects. Each value must be a server Cmo, or the cast in foreach
                            // throws InvalidCastException.
                            foreach(CmoTypes.Server.Cmo serverCmo in farm.DiscoveredObjectsLookup.RmServers.Values)
                            {
                                serverCmos.Add(serverCmo);
                            }
                            // Null is passed as the extension. The tool's result is returned as
                            // this task's result.
                            return farmWideTool.Activate(context, null, serverCmos);
                        }
                    }
                }            

                return null;
            }
        
            /// <summary>
            /// Specifies whether the task activates might show some UI,
            /// so its results may need to show in a separate window
            /// </summary>
            public override bool OpensInNewWindows
            {
                get
                {
                    // True because Activate hands off to another console window.
                    return true;
                }
            }
        }
    }
}
