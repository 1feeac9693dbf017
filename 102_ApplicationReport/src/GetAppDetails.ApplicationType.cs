using System;

using Obrotro.MfcomClient;

namespace ApplicationReport
{
    internal partial class GetAppDetails
    {
        /// <summary>
        /// The kind of a published application, from its object type and the settings it carries:
        /// content, an Installation Manager package, a published desktop, an application streamed to
        /// the client (and what it falls back to when streaming is not possible: the installed
        /// program, the Installation Manager package, or streaming to the server), an application
        /// streamed to the server, or an installed application.
        /// </summary>
        private ApplicationType GetApplicationType(MetaFrameCOM.IMetaFrameApplication6 app)
        {
            switch (app.AppType)
            {
                case MetaFrameCOM.MetaFrameObjectType.otCONDENSED_FILE:
                case MetaFrameCOM.MetaFrameObjectType.MFOT_CONTENT:
                    return ApplicationType.Content;
                case MetaFrameCOM.MetaFrameObjectType.otWINAPP_PACKAGE:
                    return ApplicationType.InstallationManagerPackagedApplication;
                case MetaFrameCOM.MetaFrameObjectType.WinStreamedApp:
                    MetaFrameCOM.IMetaFrameWinApp6 fallback = app.WinAppObject6;
                    if (fallback == null)
                        return ApplicationType.StreamedToDesktop;
                    m_comMgr.SetClientSecurity(fallback);
                    if (fallback.IMAppID != null)
                        return ApplicationType.StreamedToDesktop_FailOverTo_InstallationManagerPackagedApplication;
                    if (!String.IsNullOrEmpty(fallback.DefaultInitProg))
                        return ApplicationType.StreamedToDesktop_FailOverTo_InstalledApplication;
                    return ApplicationType.StreamedToDesktop_FailOverTo_StreamedToServer;
                case MetaFrameCOM.MetaFrameObjectType.Application:
                case MetaFrameCOM.MetaFrameObjectType.WinApp:
                case MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP:
                    MetaFrameCOM.IMetaFrameWinApp winApp = app.WinAppObject;
                    if (winApp != null && (winApp.PNAttributes & MetaFrameCOM.MFWinAppPNAttribute.PNFLAG_PSEUDODESKTOP) != 0)
                        return ApplicationType.DesktopApplication;
                    MetaFrameCOM.IMetaFrameStreamedApp streamed = app.StreamedAppObject;
                    if (streamed != null && !String.IsNullOrEmpty(streamed.DefaultPackageLocation))
                        return ApplicationType.StreamedToServer;
                    return ApplicationType.InstalledApplication;
                default:
                    return ApplicationType.Unknown;
            }
        }

        /// <summary>
        /// The name of the Installation Manager application that the package publishes, or an empty
        /// string (which leaves the cell blank) when the application names none.
        /// </summary>
        private string GetInstallationMgrAppName(MetaFrameCOM.IMetaFrameApplication6 app)
        {
            MetaFrameCOM.IMetaFrameWinApp6 winApp = app.WinAppObject6;
            if (winApp == null || winApp.IMAppID == null)
                return String.Empty;
            m_comMgr.SetClientSecurity(winApp);
            MetaFrameCOM.IMetaFrameID id = m_comFactory.GetIMAppId(m_comMgr, winApp);
            MetaFrameCOM.IMetaFrameIMApp imApp = m_comFactory.GetIMApp(m_comMgr, id.ID64);
            return imApp == null ? String.Empty : imApp.name;
        }
    }
}
