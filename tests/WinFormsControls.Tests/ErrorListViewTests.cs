using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace WinFormsControls.Tests
{
    public class ErrorListViewTests
    {
        /// <summary>
        /// Discovery's Details: the list is placed hidden in its dialog and shown after the dialog. Its window is made
        /// only then, inside the dialog; one made earlier (by laying the list out) has no parent, and Mono leaves it
        /// outside the dialog, so Details showed nothing.
        /// </summary>
        [Fact]
        public void ErrorListShownAfterItsDialog_MakesItsWindowInTheDialog()
        {
            using (Form dialog = new Form())
            {
                ErrorListView errors = new ErrorListView();
                errors.Visible = false;
                errors.Size = new Size(480, 270);
                dialog.Controls.Add(errors);
                Assert.False(errors.IsHandleCreated);

                dialog.Show();
                errors.Visible = true;
                Assert.True(errors.IsHandleCreated);
                dialog.Close();
            }
        }
    }
}
