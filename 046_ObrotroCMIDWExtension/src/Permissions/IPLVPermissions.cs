/*
 * States which server and farm CpsVersion values, and which DWPermissions values, are needed to
 * view and to edit something.
 */
#region using statements
#endregion using statements

namespace Obrotro.CMI.DWExtension.Permissions
{
    public interface IPLVPermissions
    {
        CpsVersion ServerVersionRequired
        {
            get;
        }

        CpsVersion FarmVersionRequired
        {
            get;
        }

        DWPermissions PermissionsRequiredToView
        {
            get;
        }

        DWPermissions PermissionsRequiredToEdit
        {
            get;
        }
    }
}
