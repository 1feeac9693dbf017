/*
 * A task that opens an ICA remote console session to the selected server. One lazily created
 * instance is shared through Instance. The private constructor registers it as a single-selection,
 * non-common task of the CMO_SERVER subsystem with localised name and description keys, and gives
 * it a localised menu location name. ExecuteTask shows LaunchIcaRemoteConsoleDialog owned by the
 * main window and, on OK, passes the chosen size, colour depth and encryption to
 * IcaClientLauncher. A ServerException is logged and reported as an error that the server is not
 * available.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Server.Dialog;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Utils;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    //--------------------------------------------------------//
    /// <summary>
    /// This is a singleton object
    /// </summary>
    //--------------------------------------------------------//
    public class LaunchIcaRemoteConsoleTask : BasicTaskBase
    {
        #region static members

        //----------------------------------------------------//
        /// <summary>
        /// Static Member to Create a Singleton Object
        /// </summary>
        //----------------------------------------------------//
        private static LaunchIcaRemoteConsoleTask s_instance = null;

        #endregion

        #region ctors

        //----------------------------------------------------//
        /// <summary>
        /// ctor()
        /// </summary>
        //----------------------------------------------------//
        private LaunchIcaRemoteConsoleTask()
            : base(  IsMultiSelectable.No, 
                     IsACommonTask.No, 
                     PSESubsystem.CMO_SERVER, 
                     "$LaunchIcaRemoteConsoleTaskName",  
                     "$LaunchIcaRemoteConsoleTaskDesc",  
                     string.Empty
                  )
        {
            // The menu location name is resolved once, when the instance is built, from the
            // CMO_SERVER string table.
            this.MenuLocationLocalisedName = ServiceManager.Services.ResString.Get( PSESubsystem.CMO_SERVER, "$ConnectToServerMenu" );
            // Flagged to run on the UI thread; ExecuteTask creates a form and shows it modally.
            this.InvokeOnUIThread = true;
        }

        //----------------------------------------------------//
        /// <summary>
        /// Singleton Method of Getting an Instance of the Task
        /// </summary>
        //----------------------------------------------------//
        public static LaunchIcaRemoteConsoleTask
        Instance
        {
            get 
            {
                // Built on the first access and returned for every later one, so the menu setup in
                // the constructor runs only once.
                if ( s_instance == null )
                {
                    s_instance = new LaunchIcaRemoteConsoleTask();
                }

                return s_instance;
            }
        }
        #endregion

        #region execute
        //------------------------------------------------------------------------//
        /// <summary>
        /// This method is called to execute the task
        /// </summary>
        /// <param name="context"> ActivateContext </param>
        //------------------------------------------------------------------------//
        protected override
        void 
        ExecuteTask( ActivateContext context )
        {
            try
            {
                LaunchIcaRemoteConsoleDialog launchDialog = new LaunchIcaRemoteConsoleDialog();
                // Cancel, Escape or closing the window returns something other than OK, and then
                // nothing is launched.
                if ( DialogResult.OK == launchDialog.ShowDialog( context.CMIExtension.MainWindow ) )
                {
                    // launch the remote console by connecting to the desktop named '<servername>_ConsoleDesktop' and pass service account credentials
                    ServerCmo cmo = (ServerCmo)context.Cmos[0];
                    // Because the task is not multi-selectable, Cmos[0] is the single selected
                    // item, and it must be a ServerCmo for the cast to hold. For a server named
                    // SRV1 the argument becomes "InitialProgram=##SRV1_ConsoleDesktop".
                    IcaClientLauncher.LaunchIcaClient( cmo.CpsServer, false, "InitialProgram=##" + cmo.Name + "_ConsoleDesktop", 
                                         launchDialog.UserWidth, launchDialog.UserHeight, launchDialog.ColorDepths, launchDialog.EncryptionLevel );
                }
            }
            catch (CpsSdk.Exceptions.ServerException e)
            {
                // Only ServerException is caught here, and other exceptions leave the method. The
                // details are dumped first, because the message shown next is a fixed resource
                // string with no details.
                ServiceManager.Services.Exception.DumpException( e );
                ServiceManager.Services.Message.ShowError( context.CMIExtension, PSESubsystem.CMO_SERVER, "$ErrorServerNotAvailable" );
            }
        }
        #endregion
    }
}
