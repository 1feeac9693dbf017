/*
 * Checks that a managed list view keeps its rows when only its parent form is disabled, and
 * empties itself once the view itself is disabled. The row is added after the form is shown, so
 * the list already exists on screen.
 */
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Xunit;

namespace WIExtension.Tests
{
    public class ManagedListTests
    {
        [Fact]
        public void AListKeepsItsRowsWhileItsFormIsDisabledAndClearsWhenItselfIsDisabled()
        {
            CustomManagedListView view = new CustomManagedListView();
            using (Form form = new Form())
            {
                form.Controls.Add(view);
                form.Show();
                view.ManagedList.Items.Add(new ListViewItem("Farm1"));

                // Mono disables the owner form while a dialog it opened (a farm's Edit) is shown.
                form.Enabled = false;
                Assert.Equal(1, view.ManagedList.Items.Count);

                form.Enabled = true;
                view.Enabled = false;
                Assert.Equal(0, view.ManagedList.Items.Count);
            }
        }
    }
}
