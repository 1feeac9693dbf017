
/*
 * Category node "AdvancedServerAccess", nested under the Advanced category. Its title and
 * description keys are built from its id, such as "$Category_Title_AdvancedServerAccess".
 */
namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class AdvancedServerAccessCategoryPage : BaseClasses.CategoryPageBase
    {
        public static string Id
        {
            get
            {
                return "AdvancedServerAccess";
            }
        }

        public AdvancedServerAccessCategoryPage()
            : base(AdvancedCategoryPage.Id, Id, Core.ServiceManager.Resources.PSESubsystem.Cmo, "$Category_Title_" + Id, "$Category_Description_" + Id)
        {
        }
    }
}
