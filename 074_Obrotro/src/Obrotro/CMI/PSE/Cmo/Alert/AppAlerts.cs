/*
 * Checks an application object for configuration problems and posts warning alerts against it,
 * using alert prototypes looked up by type name on the farm's extension. AppDiscovered runs the
 * no-users, no-servers and incompatible-server checks; AppChanged runs those and then a per-server
 * check that the application's executable is present. Each alert kind pairs a singleton type
 * class, which registers the alert class, type name, subsystem and resource key, with an alert
 * class that holds a fixed type GUID and the static check logic. Per-server alerts put the server
 * name into a formatted resource message, while the no-users and no-servers alerts post with no
 * detail text.
 */
namespace Obrotro.CMI.PSE.Cmo.Alert
{
    using System;
    using System.IO;
    using System.Globalization;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CpsSdk.Base;
    using Obrotro.CpsSdk.Common;
    using Obrotro.CpsSdk.Servers;
    using Obrotro.CpsSdk.Exceptions;
    using Obrotro.CMI.PSE.Cmo.App;
    using Obrotro.CMI.PSE.Cmo.App.CustomTypes;

    using Obrotro.CMI.PSE.Assembly;
    using Obrotro.CMI.PSE.BaseClasses;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

    /// <summary>
    /// Shared base for the application alerts: it fixes the target type to applications and the
    /// alarm state to warning, and holds the detail-free posting helper.
    /// </summary>
    public abstract class AppAlert : AlertPrototypeBase
    {
        /// <summary>
        /// The three checks run independently, so one app can receive several alerts. A null app is
        /// rejected by the first ExamineApp call with ArgumentNullException.
        /// </summary>
        public static void AppDiscovered(AppCmo app)
        {
            // check for app with no users
            if (AppWithoutUsersAlertCmo.ExamineApp(app))
            {
                // Posted against the app and its farm without a server name.
                AppAlert.PostAlert(CmoTypeName.APPNOUSERSALERT, app);
            }
            
            // check for app with no servers
            if (AppWithoutServersAlertCmo.ExamineApp(app))
            {
                AppAlert.PostAlert(CmoTypeName.APPNOSERVERSALERT, app);
            }

            // check for app with incompatible server binding
            AppWithIncompatibleServerAlertCmo.PostAlerts(app);
        }

        /// <summary>
        /// Adds the executable check to AppDiscovered's checks; that check queries the file system
        /// of each bound server.
        /// </summary>
        public static void AppChanged(AppCmo app)
        {
            if (app == null)
            {
                throw new System.ArgumentNullException("app");
            }

            AppAlert.AppDiscovered(app);

            // check for missing .EXE
            AppNotFoundOnServerAlertCmo.PostAlerts(app);
        }

        /// <summary>
        /// Looks up the prototype for alertType on every call rather than caching it.
        /// </summary>
        private static void PostAlert(CmoTypeName alertType, AppCmo app)
        {
            AlertPrototypeBase alert = app.Farm.Extension.AlertPrototype(alertType);

            alert.PostAlert(app, app.Farm);
        }

        /// <summary>
        /// Every subclass targets AppCmoType at warning level.
        /// </summary>
        internal AppAlert(Extension ext, ICboType type)
            : base(ext, type, AppCmoType.Instance, Obrotro.CMI.CmiInterface.AlarmState.alarmStateWarning)
        {
        }
    }

    /// <summary>
    /// The private constructor and static instance make this the one descriptor for the not-found
    /// alert.
    /// </summary>
    public sealed class AppNotFoundOnServerAlertType : CmoTypeBase
    {
        public static AppNotFoundOnServerAlertType Instance
        {
            get
            {
                return AppNotFoundOnServerAlertType.s_instance;
            }
        }

        private static AppNotFoundOnServerAlertType s_instance =
            new AppNotFoundOnServerAlertType();

        private AppNotFoundOnServerAlertType()
            : base(typeof(AppNotFoundOnServerAlertCmo),
                CmoTypeName.APPNOTFOUNDALERT,
                PSESubsystem.APPALERTS,
                "$AppNotFoundAlert")
        {
        }
    }
    
    public class AppNotFoundOnServerAlertCmo : AppAlert
    {
        /// <summary>
        /// Fixed identity for this alert kind, returned by AlertTypeGUID.
        /// </summary>
        private static readonly System.Guid c_GUID = new Guid("{08E91CB9-3579-44a4-8EEB-EDE158116D23}");

        public override System.Guid AlertTypeGUID
        {
            get { return AppNotFoundOnServerAlertCmo.c_GUID; }
        }

        /// <summary>
        /// Posts at most one alert per server binding of an installed application, each naming that
        /// binding's server.
        /// </summary>
        public static void PostAlerts(AppCmo app)
        {
            // sanity checks

            if (app == null)
            {
                throw new System.ArgumentNullException("app");
            }

            // Only applications installed on servers are checked. All others return without posting.
            if (app.AppTypes.Contains(AppProtocolTypes.InstalledIca) == false)
            {
                // alert does not apply
                return;
            }

            // call QueryDirEntries indirectly so that the debugger
            // won't catch any exceptions which are thrown.  Generally
            // a file not found exceptions would not indicate an error,
            // since we depend on this method to throw this exception
            // to detect that a file is missing.
            AlertPrototypeBase prototype = app.Farm.Extension.AlertPrototype(CmoTypeName.APPNOTFOUNDALERT);

            // check each server binding
            foreach (AppServerBinding binding in app.ServerBindings)
            {
                // Used both as the key into the farm's server collection and as the server named
                // in the alert text.
                string serverName = binding.ServerName;

                string fileName;
                // The binding's own command line wins over the app's default. For example, a
                // binding with an empty command line on an app whose command line is set checks
                // the app's executable; if both are empty, the alert is posted at once without
                // querying the server.
                if (String.IsNullOrEmpty(binding.CommandLine) == false)
                {
                    // check the file on the individual server

                    fileName = Obrotro.CMI.PSE.Core.ServiceManager.Services.File.GetExecutable(binding.CommandLine);
                }
                else if (String.IsNullOrEmpty(app.CommandLine) == false)
                {
                    // check the default command line

                    fileName = Obrotro.CMI.PSE.Core.ServiceManager.Services.File.GetExecutable(app.CommandLine);
                }
                else
                {
                    // no command line - file is not present, post an alert
                    PostAlert(prototype, app, serverName);
                    // Moves to the next binding without querying.
                    continue;
                }

                // The query runs only when the executable name differs, case-insensitively under
                // the current UI culture, from its short-name form; when the two compare equal,
                // that server is neither queried nor alerted.
                if (String.Compare(fileName, Obrotro.CMI.PSE.Core.ServiceManager.Services.File.GetShortFileName(fileName), true,
                    CultureInfo.CurrentUICulture) != 0)
                {
                    try
                    {
                        // Servers absent from the farm's server collection are skipped without an
                        // alert.
                        if (app.Farm.Servers.Contains(serverName) == true)     // don't check for non-ICA servers
                        {
                            // Called through the QueryDirEntriesMethod field rather than directly,
                            // so whatever delegate the field holds decides how the directory is
                            // read.
                            DirEntryCollection dir = QueryDirEntriesMethod(app.Farm.Servers[serverName].CpsServer, fileName);
                            // The file counts as present only when the query returns exactly one
                            // entry whose lowest Attributes bit is set; a null result, zero or
                            // several entries, or a clear bit each post the alert.
                            if (dir == null || dir.Count != 1 || ((int)dir[0].Attributes & 1) == 0)
                            {
                                PostAlert(prototype, app, serverName);
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        // check to see if it's a file not found exception
                        ServerException se = e as ServerException;
                        // Only a ServerException wrapping an ImaException with one of the two
                        // error codes below leads to an alert; any other exception is dumped and
                        // the server gets no alert.
                        if (se != null)
                        {
                            ImaException ie = se.InnerException as ImaException;
                            if (ie != null)
                            {
                                // path or file not found
                                if (ie.ErrorCode == unchecked((int)0x80270001) ||
                                    ie.ErrorCode == unchecked((int)0x80270002))
                                {
                                    // post alert
                                    PostAlert(prototype, app, serverName);
                                    // Skips the dump and moves to the next binding.
                                    continue;
                                }
                            }
                        }

                        // it's some other exception which wasn't expected - dump it for debugging purposes
                        Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the server name into the app-not-found specific message from the alerts
        /// subsystem.
        /// </summary>
        private static void PostAlert(AlertPrototypeBase prototype, AppCmo app, string server)
        {
            prototype.PostAlert(app, app.Farm,
                ResString.Get(PSESubsystem.APPALERTS, "$AppNotFoundAlertSpecific",
                server));
        }

        /// <summary>
        /// Matches the QueryDirEntries helper below, so tests or other code in the assembly can
        /// supply a replacement.
        /// </summary>
        internal delegate DirEntryCollection QueryDirEntriesDelegate(Obrotro.CpsSdk.Server server, string path);
        /// <summary>
        /// Not readonly, so reassigning it changes how every later PostAlerts call reads server
        /// directories.
        /// </summary>
        internal static AppNotFoundOnServerAlertCmo.QueryDirEntriesDelegate QueryDirEntriesMethod =
            new QueryDirEntriesDelegate(QueryDirEntries);
        internal static DirEntryCollection QueryDirEntries(Obrotro.CpsSdk.Server server, string path)
        {
            // Passes null as the second argument to the server query.
            return server.QueryDirEntries(path, null);
        }

        internal AppNotFoundOnServerAlertCmo(Extension ext)
            : base(ext, AppNotFoundOnServerAlertType.Instance)
        {
        }
    }

    /// <summary>
    /// Singleton descriptor for the incompatible-server alert, built the same way as the other type
    /// classes here.
    /// </summary>
    public sealed class AppWithIncompatibleServerAlertType : CmoTypeBase
    {
        public static AppWithIncompatibleServerAlertType Instance
        {
            get
            {
                return AppWithIncompatibleServerAlertType.s_instance;
            }
        }

        private static AppWithIncompatibleServerAlertType s_instance =
            new AppWithIncompatibleServerAlertType();

        private AppWithIncompatibleServerAlertType()
            : base(typeof(AppWithIncompatibleServerAlertCmo),
                CmoTypeName.APPBADSERVERALERT,
                PSESubsystem.APPALERTS,
                "$AppWithIncompatibleServerAlert")
        {
        }
    }
    
    public class AppWithIncompatibleServerAlertCmo : AppAlert
    {
        /// <summary>
        /// Fixed identity for this alert kind, returned by AlertTypeGUID.
        /// </summary>
        private static readonly System.Guid c_GUID = new Guid("{2766FBF5-72DC-47a0-9180-0A9238B48804}"); 

        public override System.Guid AlertTypeGUID
        {
            get { return AppWithIncompatibleServerAlertCmo.c_GUID; }
        }

        /// <summary>
        /// Unlike the not-found check, this one applies to every app type, and it posts once for
        /// each binding whose server the app will not accept.
        /// </summary>
        public static void PostAlerts(AppCmo app)
        {
            // sanity checks

            if (app == null)
            {
                throw new System.ArgumentNullException("app");
            }

            // Fetched once and shared by all bindings in the loop.
            AlertPrototypeBase prototype = app.Farm.Extension.AlertPrototype(CmoTypeName.APPBADSERVERALERT);

            // check each server binding to see if it exports the application
            foreach (AppServerBinding binding in app.ServerBindings)
            {
                // Acceptance is decided by the app from the binding's server object, not from its
                // name.
                if (app.CanAcceptServer(binding.CpsServer) == false)
                {
                    PostAlert(prototype, app, binding.ServerName);
                }
            }
        }

        private static void PostAlert(AlertPrototypeBase prototype, AppCmo app, string server)
        {
            prototype.PostAlert(app, app.Farm,
                ResString.Get(PSESubsystem.APPALERTS, "$AppWithIncompatibleServerAlertSpecific",
                server));
        }

        internal AppWithIncompatibleServerAlertCmo(Extension ext)
            : base(ext, AppWithIncompatibleServerAlertType.Instance)
        {
        }
    }

    public sealed class AppWithoutServersAlertType : CmoTypeBase
    {
        public static AppWithoutServersAlertType Instance
        {
            get
            {
                return AppWithoutServersAlertType.s_instance;
            }
        }

        private static AppWithoutServersAlertType s_instance =
            new AppWithoutServersAlertType();

        private AppWithoutServersAlertType()
            : base(typeof(AppWithoutServersAlertCmo),
                CmoTypeName.APPNOSERVERSALERT,
                PSESubsystem.APPALERTS,
                "$AppWithoutServersAlert")
        {
        }
    }
	
    /// <summary>
    /// Flags applications that can be bound to servers but have none.
    /// </summary>
    public class AppWithoutServersAlertCmo : AppAlert
    {
        private static readonly System.Guid c_GUID = new Guid("{A2DE9FC6-C20D-4345-88D3-26735008BB5A}"); 

        public override System.Guid AlertTypeGUID
        {
            get { return AppWithoutServersAlertCmo.c_GUID; }
        }

        /// <summary>
        /// For example, an app type supporting either server bindings or servers with zero bindings
        /// returns true; a type supporting neither returns false even with zero bindings.
        /// </summary>
        public static bool ExamineApp(AppCmo app)
        {
            // sanity checks

            if (app == null)
            {
                throw new System.ArgumentNullException("app");
            }

            return (app.AppTypeSupportsServerBindings || app.AppTypeSupportsServers) && app.ServerBindings.Count == 0;
        }

        internal AppWithoutServersAlertCmo(Extension ext)
            : base(ext, AppWithoutServersAlertType.Instance)
        {
        }
    }
	
    public sealed class AppWithoutUsersAlertType : CmoTypeBase
    {
        public static AppWithoutUsersAlertType Instance
        {
            get
            {
                return AppWithoutUsersAlertType.s_instance;
            }
        }

        private static AppWithoutUsersAlertType s_instance =
            new AppWithoutUsersAlertType();

        private AppWithoutUsersAlertType()
            : base(typeof(AppWithoutUsersAlertCmo),
                CmoTypeName.APPNOUSERSALERT,
                PSESubsystem.APPALERTS,
                "$AppWithoutUsersAlert")
        {
        }
    }

    /// <summary>
    /// Flags non-anonymous applications that have no users.
    /// </summary>
    public class AppWithoutUsersAlertCmo : AppAlert
    {
        private static readonly System.Guid c_GUID = new Guid("{2385275E-6E7A-4b17-AD77-383D8BB22130}"); 

        public override System.Guid AlertTypeGUID
        {
            get { return AppWithoutUsersAlertCmo.c_GUID; }
        }

        /// <summary>
        /// Returns true only for a non-anonymous app whose user count is still zero after loading
        /// its users.
        /// </summary>
        public static bool ExamineApp(AppCmo app)
        {
            // sanity checks

            if (app == null)
            {
                throw new System.ArgumentNullException("app");
            }

            // Anonymous apps are never flagged, whatever their user count.
            if (app.Anonymous)
            {
                return false;
            }

            // A zero count is rechecked after FillOutUsers, so the result rests on the count after
            // that call; a non-zero count skips the load.
            if (app.UsersCount == 0)
            {
                app.FillOutUsers();
            }

            return app.UsersCount == 0;
        }

        internal AppWithoutUsersAlertCmo(Extension ext)
            : base(ext, AppWithoutUsersAlertType.Instance)
        {
        }
    }
}
