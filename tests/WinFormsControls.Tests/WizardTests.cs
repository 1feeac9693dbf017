/*
 * Checks WizardBase's page navigation through a subclass that exposes its Next and Back buttons.
 * Pages are added and the form is shown, then Next is clicked with PerformClick. The tests then
 * read Current, CurrentPage and the visibility of each button.
 */
using Obrotro.WinFormsControls.Wizard;
using Xunit;

namespace WinFormsControls.Tests
{
    public class WizardTests
    {
        private class TwoPageWizard : WizardBase
        {
            /// <summary>
            /// These members give the tests a way to click Next and to read the visibility of both
            /// buttons.
            /// </summary>
            public void ClickNext() { Next.PerformClick(); }
            public bool NextShown { get { return Next.Visible; } }
            public bool BackShown { get { return Back.Visible; } }
        }

        [Fact]
        public void NextMovesToSecondPageWhichOffersBackAndFinish()
        {
            using (TwoPageWizard wizard = new TwoPageWizard())
            {
                WizardPage first = new WizardPage();
                WizardPage second = new WizardPage();
                wizard.AddWizardPage(first);
                wizard.AddWizardPage(second);
                // The form is shown before the checks, because a child control's Visible reads
                // false while its form is hidden.
                wizard.Show();

                Assert.Same(first, wizard.CurrentPage);
                Assert.False(wizard.BackShown);

                wizard.ClickNext();

                Assert.Equal(1, wizard.Current);
                Assert.Same(second, wizard.CurrentPage);
                Assert.True(wizard.BackShown);
                // On the last page Next is hidden, since that page offers Finish instead.
                Assert.False(wizard.NextShown);
            }
        }

        [Fact]
        public void ASinglePageOffersFinishRatherThanNext()
        {
            using (TwoPageWizard wizard = new TwoPageWizard())
            {
                wizard.AddWizardPage(new WizardPage());
                wizard.Show();

                Assert.False(wizard.NextShown);
            }
        }
    }
}
