/*
 * Lets an object hand out its IPLVPermissions requirements through one read-only property.
 */
#region using statements
#endregion using statements

namespace Obrotro.CMI.DWExtension.Permissions
{
    public interface IPLVPermissionsProvider
    {
        IPLVPermissions Permissions
        {
            get;
        }
    }
}
