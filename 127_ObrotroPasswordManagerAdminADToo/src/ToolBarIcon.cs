/*
 * Names the toolbar icons, zero-based, in order New through Delete.
 */
namespace Obrotro.PasswordManager.Admin.ADTool
{
    public enum ToolBarIcon
    {
        New,
        Open,
        Save,
        Import,
        Export,
        Delete,
   }
}
