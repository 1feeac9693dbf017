/*
 * Server property task that opens the property dialog on the page PSE:ServerDefault:LicenseServer.
 * It shows the pages expanded and lists the task under the localized Properties menu name. The
 * private constructor blocks outside construction, so the only instance comes from Instance, which
 * creates it on its first read.
 */
namespace Obrotro.CMI.PSE.Cmo.Server.Task.Properties
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

    public sealed class LicenseServerTask : ServerPropertyTaskBase
    {
        #region private data members

		private static LicenseServerTask s_instance;

		#endregion


		#region private constructors

		private LicenseServerTask() : 
				base("$LicenseServerTaskName", "$LicenseServerTaskDesc")
		{
			StartingPageID = "PSE:ServerDefault:LicenseServer";
			ExpandedPages = ExpandPropertyPages.Always;
			MenuLocationLocalisedName = ResString.Get(PSESubsystem.COMMONPROPS, "$PropertiesMenuName");
		}
		#endregion


		#region public members

		public static LicenseServerTask Instance
		{
			get			
			{
				if (null == s_instance)
				{
					s_instance = new LicenseServerTask();
				}
				return s_instance;
			}
		}
		#endregion
    }
}
