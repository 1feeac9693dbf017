// Stand-in for SelbeVel.WFStudio.CredentialManager (a credential prompt library): Connect shows a
// small dialog asking for the user name and password of a target, hands them to the success
// callback, and returns them; a cancelled dialog returns null.
using System.Drawing;
using System.Windows.Forms;

namespace SelbeVel.WFStudio.CredentialManager
{
    public delegate void OnSuccess(Credentials credentials);

    public class Credentials
    {
        public Credentials(string userId, string password)
        {
            UserId = userId;
            Password = password;
        }

        public string UserId { get; private set; }

        public string Password { get; private set; }
    }

    public static class CredentialManager
    {
        public static Credentials Connect(string prompt, string targetName, Form owner, OnSuccess onSuccess)
        {
            using (Form dialog = new Form())
            {
                dialog.Text = targetName;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                dialog.ClientSize = new Size(320, 130);
                dialog.MinimizeBox = dialog.MaximizeBox = false;
                Label message = new Label { Text = prompt, Location = new Point(8, 8), Size = new Size(304, 20) };
                Label userLabel = new Label { Text = "User name:", Location = new Point(8, 36), Size = new Size(80, 20) };
                TextBox user = new TextBox { Location = new Point(96, 34), Size = new Size(216, 20) };
                Label passwordLabel = new Label { Text = "Password:", Location = new Point(8, 64), Size = new Size(80, 20) };
                TextBox password = new TextBox { Location = new Point(96, 62), Size = new Size(216, 20), UseSystemPasswordChar = true };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(156, 96) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(237, 96) };
                dialog.Controls.AddRange(new Control[] { message, userLabel, user, passwordLabel, password, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return null;
                Credentials credentials = new Credentials(user.Text, password.Text);
                if (onSuccess != null)
                    onSuccess(credentials);
                return credentials;
            }
        }
    }
}
