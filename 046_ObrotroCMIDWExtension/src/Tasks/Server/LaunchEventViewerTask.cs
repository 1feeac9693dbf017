using System;
using System.Diagnostics;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;


namespace Obrotro.CMI.DWExtension.Tasks.Server
{
    /// <summary>
    /// Implements a task to drive EventViewer.
    /// </summary>
    public class LaunchEventViewerTask : CmiBasicTask
    {
        /// <summary>
        /// Created on the first read of Instance and shared by every caller.
        /// </summary>
        private static LaunchEventViewerTask s_instance = null;

        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Colorado,
            CpsVersion.Colorado,
            DWPermissions.None,
            DWPermissions.None
            );

        /// <summary>
        /// Constructor
        /// </summary>
        private LaunchEventViewerTask() 
            : base(3050, false, true, "$LaunchEventViewerTaskName", "$LaunchEventViewerTaskDescription")
        {
            // Set here because Activate starts external processes rather than showing a view.
            OpensInNewWindows = true;
        }

        /// <summary>
        /// Instance property
        /// </summary>
        public static LaunchEventViewerTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new LaunchEventViewerTask();
                }

                return s_instance;
            }
        }        

        /// <summary>
        /// Invokes the task
        /// </summary>
        /// <param name="context">Can be of any type. Its use is up to you, but it can be used to indicate where the task was selected, eg MMC(Task / View), TaskPad</param>
        /// <param name="theObjects">The objects to which the task is being activated for, the framework passes your task all objects which match the task's SupportedCmoTypes()</param>
        /// <param name="extension">To allow tasks to call any function in the extension itself (instead of delegation)</param>
        /// <returns>Return an IActiveContentTask if you want to run a task for IC to show or null if you just want to update the screen with controls</returns>
        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, ICmiFramework3 framework)
        {
            try
            {

                Cmo theCmo;
                ProcessStartInfo pInfo;
                Process p;                   
                
                // One Event Viewer process is started per selected object. An empty selection
                // starts none.
                foreach (ICmo _cmo in theObjects)
                {
                    theCmo = (Cmo) _cmo;
                    // The server name is passed as the command-line argument, so each viewer opens
                    // that machine's logs.
                    pInfo = new ProcessStartInfo(Environment.SystemDirectory + "\\eventvwr.exe", theCmo.Name);
                    p = new Process();
                    p.StartInfo = pInfo;
                    p.Start();
                }
            }
            catch (Exception e)
            {
                // Any failure, including an object that fails the cast, stops the loop. Viewers
                // already started stay open, and a single error box shows the exception message.
                extension.Framework.ShowErrorMessageBox(LocalisedString.Load("$LaunchEventViewerTaskErrorMessage"), LocalisedString.Load("$ErrorCaption"), LocalisedString.Load("$ErrorDetailMessage", new object[] { e.Message }));
            }

            // Always null: nothing further is left for the framework to run.
            return null;
        }

        public override IPLVPermissions Permissions { get { return plvPermissions; } }
    }
}
