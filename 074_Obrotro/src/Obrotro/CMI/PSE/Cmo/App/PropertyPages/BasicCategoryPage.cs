
/*
 * Top-level category node with id "Basic", no parent and no description; its title key is
 * "$Category_Title_Basic".
 */
namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class BasicCategoryPage : BaseClasses.CategoryPageBase
    {
        public static string Id
        {
            get
            {
                return "Basic";
            }
        }

        public BasicCategoryPage()
            : base(Id, Core.ServiceManager.Resources.PSESubsystem.Cmo, "$Category_Title_" + Id)
        {
        }

    }
}
