/*
 * Checks page insertion in the wizard. Page numbers count from one, so inserting at 2 places the
 * page between the two pages already added, and the inserted page gets the wizard as its host.
 */
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Xunit;

namespace ConsoleLib.Tests
{
    public class WizardDialogTests
    {
        [Fact]
        public void InsertPageTakesAPageNumberFromOneAndRefusesANumberPastTheLastPage()
        {
            using (WizardDialog wizard = new WizardDialog())
            {
                PageBase first = new PageBase("first");
                PageBase second = new PageBase("second");
                PageBase inserted = new PageBase("inserted");
                PageBase appended = new PageBase("appended");
                wizard.AddPage(first);
                wizard.AddPage(second);

                Assert.True(wizard.InsertPage(2, inserted));
                // With three pages, 4 lies past the last page, so false is returned and the page
                // is not appended.
                Assert.False(wizard.InsertPage(4, appended));

                Assert.Equal(new IEditorPage[] { first, inserted, second }, wizard.Pages);
                Assert.Same(wizard, inserted.HostDialog);
            }
        }
    }
}
