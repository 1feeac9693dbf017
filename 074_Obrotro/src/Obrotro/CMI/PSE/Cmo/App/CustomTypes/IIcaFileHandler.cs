/*
 * Declares the members a Windows Forms owner uses to browse for a path, confirm a directory or
 * overwrite, and get a default path.
 */
namespace Obrotro.CMI.PSE.Cmo.App.CustomTypes
{
    public interface IIcaFileHandler
    {
        string Browse(System.Windows.Forms.Form owner, string currentSelection);
        bool HasBrowsePermission { get; }
        bool ConfirmDirectory(System.Windows.Forms.Form owner, string path);
        bool ConfirmOverwrite(System.Windows.Forms.Form owner, string path);
        string DefaultPath { get;}
    }
}
