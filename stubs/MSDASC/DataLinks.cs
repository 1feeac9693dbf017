// Stand-in for Windows' OLE DB Data Links dialog (MSDASC, the OLE DB service components), which the report centre's
// database page (062) opens to make or edit the connection string of the summary database. A Windows COM component
// that Mono cannot create: here the dialog is one box where the user writes the connection string.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MSDASC
{
    public class DataLinksClass
    {
        private IntPtr m_hWnd;

        /// <summary>The window that owns the dialog.</summary>
        public IntPtr hWnd
        {
            get { return m_hWnd; }
            set { m_hWnd = value; }
        }

        /// <summary>Asks for a new connection string; the connection made from it, or null when the user cancels.</summary>
        public object PromptNew()
        {
            string connectionString = Prompt("");
            if (connectionString == null)
            {
                return null;
            }
            ADODB.Connection connection = new ADODB.ConnectionClass();
            connection.ConnectionString = connectionString;
            return connection;
        }

        /// <summary>Edits the connection's string in place; false when the user cancels.</summary>
        public bool PromptEdit(ref object connection)
        {
            ADODB.Connection edited = (ADODB.Connection)connection;
            string connectionString = Prompt(edited.ConnectionString);
            if (connectionString == null)
            {
                return false;
            }
            edited.ConnectionString = connectionString;
            return true;
        }

        /// <summary>The string the user writes and confirms, asked again while it does not parse; null on cancel.</summary>
        private string Prompt(string connectionString)
        {
            using (Form dialog = new Form())
            {
                TextBox text = new TextBox { Text = connectionString, Dock = DockStyle.Top };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(200, 40) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(290, 40) };
                dialog.Text = "Data Link Properties: connection string";
                dialog.ClientSize = new Size(380, 75);
                dialog.Controls.AddRange(new Control[] { ok, cancel, text });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                while (dialog.ShowDialog(Control.FromHandle(m_hWnd)) == DialogResult.OK)
                {
                    try
                    {
                        new ADODB.ConnectionClass().ConnectionString = text.Text;
                        return text.Text;
                    }
                    catch (ArgumentException e)
                    {
                        MessageBox.Show(dialog, e.Message, dialog.Text);
                    }
                }
                return null;
            }
        }
    }
}
