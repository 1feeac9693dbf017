
/*
 * Top-level category node with id "Advanced", no parent and no description; its title key is
 * "$Category_Title_Advanced".
 */
namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class AdvancedCategoryPage : BaseClasses.CategoryPageBase
    {
        public static string Id
        {
            get
            {
                return "Advanced";
            }
        }

        public AdvancedCategoryPage()
            : base(Id, Core.ServiceManager.Resources.PSESubsystem.Cmo, "$Category_Title_" + Id)
        {
        }
    }
}
