/*
 * Server property task that opens the property dialog on the memory and CPU category page. Its
 * pages are always expanded and it is listed under the localized Properties menu name. The only
 * instance is created by Instance on its first read.
 */
namespace Obrotro.CMI.PSE.Cmo.Server.Task.Properties
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Cmo.Server.PropertyPages;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

    public sealed class MemoryAndCPUTask : ServerPropertyTaskBase 
    {
        #region private data members

		private static MemoryAndCPUTask s_instance;

		#endregion


		#region private constructors

		private MemoryAndCPUTask() : 
				base("$MemoryAndCPUCategoryTitle", "$MemoryAndCPUCategoryDesc")
		{
			// The starting page comes from the page class's Id member rather than a literal, so
			// the task follows that page's id.
			StartingPageID = MemoryAndCPUCategoryPage.Id;
			ExpandedPages = ExpandPropertyPages.Always;
			MenuLocationLocalisedName = ResString.Get(PSESubsystem.COMMONPROPS, "$PropertiesMenuName");
		}
		#endregion


		#region public members

		public static MemoryAndCPUTask Instance
		{
			get			
			{
				if (null == s_instance)
				{
					s_instance = new MemoryAndCPUTask();
				}
				return s_instance;
			}
		}
		#endregion
    }
}
