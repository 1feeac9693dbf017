/*
 * Declares a disposable credential prompt. Callers set the caption, message and user name, show it
 * modally over an owner, read the SecureString password, and can report whether the credential was
 * valid through ConfirmCredential.
 */
using System;
using System.Windows.Forms;
using System.Security;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    public interface ICredentialDialog : IDisposable
    {
        DialogResult ShowDialog(IWin32Window owner);

        void ConfirmCredential(bool valid);

        string Target   { get; }
        string Caption  { get; set; }
        string Message  { get; set; }
        string UserName { get; set; }
        SecureString Password { get; }

        bool ReadOnlyUserName           { get; set; }
        bool EnablePersistableCredential { get; set; }
        bool AlwaysShow { get; set; }        
    }

}
