using System.Windows.Forms;
using Obrotro.WinFormsControls.Wizard;
using Xunit;

namespace WinFormsControls.Tests
{
    public class WizardSkipTests
    {
        private class SkippingWizard : WizardBase
        {
            public void Click(Button button) { button.PerformClick(); Application.DoEvents(); }
            public Button NextButton { get { return Next; } }
            public Button BackButton { get { return Back; } }
        }

        /// <summary>
        /// A page that skips the page after it (as Start trace session's settings file skips Configure settings): Next leads
        /// past it, the title counts the pages on the way and names the one shown, and Back returns to the page that skipped.
        /// </summary>
        [Fact]
        public void NextPastASkippedPageCountsItsWayAndBackReturnsToThePageThatSkipped()
        {
            using (SkippingWizard wizard = new SkippingWizard())
            {
                WizardPage first = new WizardPage(), skipped = new WizardPage(), last = new WizardPage();
                wizard.Title = "Wizard";
                wizard.AddWizardPage(first);
                wizard.AddWizardPage(skipped);
                wizard.AddWizardPage(last);
                first.SetNextPage(2);
                wizard.Show();
                Assert.Equal("Wizard (1/2)", wizard.Text);

                wizard.Click(wizard.NextButton);
                Assert.Same(last, wizard.CurrentPage);
                Assert.Equal("Wizard (2/2)", wizard.Text);
                wizard.Click(wizard.BackButton);
                Assert.Same(first, wizard.CurrentPage);
                Assert.Equal("Wizard (1/2)", wizard.Text);
            }
        }
    }
}
