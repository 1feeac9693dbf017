/*
 * Server property task that opens the property dialog on the SpeedScreen category page. It shows
 * the pages expanded and lists the task under the localized Properties menu name. The private
 * constructor allows only the instance that Instance creates on its first read and returns
 * thereafter.
 */
namespace Obrotro.CMI.PSE.Cmo.Server.Task.Properties
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Cmo.Server.PropertyPages;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

    public sealed class SpeedScreenTask : ServerPropertyTaskBase
    {
        #region private data members

        private static SpeedScreenTask s_instance;

        #endregion


        #region private constructors

        private SpeedScreenTask() : 
                base("$SpeedScreenCategoryTitle", "$SpeedScreenCategoryDesc")
        {
            // The starting page is taken from SpeedScreenCategoryPage.Id, so it matches whatever
            // id that page registers.
            StartingPageID = SpeedScreenCategoryPage.Id;
            ExpandedPages = ExpandPropertyPages.Always;
            MenuLocationLocalisedName = ResString.Get(PSESubsystem.COMMONPROPS, "$PropertiesMenuName");
        }
        #endregion


        #region public members

        public static SpeedScreenTask Instance
        {
            get			
            {
                if (null == s_instance)
                {
                    s_instance = new SpeedScreenTask();
                }
                return s_instance;
            }
        }
        #endregion
    }
}
