
/*
 * Category node "BasicStreaming", nested under the Basic category. Its title and description keys
 * are built from its id, such as "$Category_Description_BasicStreaming".
 */
namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class BasicStreamingCategoryPage : BaseClasses.CategoryPageBase
    {
        public static string Id
        {
            get
            {
                return "BasicStreaming";
            }
        }

        public BasicStreamingCategoryPage()
            : base(BasicCategoryPage.Id, Id, Core.ServiceManager.Resources.PSESubsystem.Cmo, "$Category_Title_" + Id, "$Category_Description_" + Id)
        {
        }
    }
}
