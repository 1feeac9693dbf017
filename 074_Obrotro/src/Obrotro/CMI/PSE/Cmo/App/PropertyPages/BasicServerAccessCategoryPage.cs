
/*
 * Category node "BasicServerAccess", nested under the Basic category. Its title and description
 * keys are built from its id, such as "$Category_Title_BasicServerAccess".
 */
namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class BasicServerAccessCategoryPage : BaseClasses.CategoryPageBase
    {
        public static string Id
        {
            get
            {
                return "BasicServerAccess";
            }
        }

        public BasicServerAccessCategoryPage()
            : base(BasicCategoryPage.Id, Id, Core.ServiceManager.Resources.PSESubsystem.Cmo, "$Category_Title_" + Id, "$Category_Description_" + Id)
        {
        }
    }
}
