
/*
 * Category node "AdvancedStreaming", nested under the Advanced category. Its title and description
 * keys are built from its id, such as "$Category_Description_AdvancedStreaming".
 */
namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class AdvancedStreamingCategoryPage : BaseClasses.CategoryPageBase
    {
        public static string Id
        {
            get
            {
                return "AdvancedStreaming";
            }
        }

        public AdvancedStreamingCategoryPage()
            : base(AdvancedCategoryPage.Id, Id, Core.ServiceManager.Resources.PSESubsystem.Cmo, "$Category_Title_" + Id, "$Category_Description_" + Id)
        {
        }
    }
}
