/*
 * Shows a real CtxMessageBox modally and answers it from a WinForms Timer, whose ticks run on the
 * same UI thread while Show's message loop runs. The tick finds the open box and records its
 * visible buttons from left to right. It also notes whether any check box is visible, then clicks
 * the leftmost button so that Show returns.
 */
using System.Linq;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Xunit;

// Mono's WinForms is not safe on several threads at once: libgdiplus measures text of two forms at once and crashes.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinFormsControls.Tests
{
    public class MessageBoxTests
    {
        [Fact]
        public void YesNoQuestionShowsOnlyYesAndNoAndAnswersWithTheClickedButton()
        {
            CtxMessageBoxOptions options = new CtxMessageBoxOptions("The license server did not answer.\n\nAdd the shortcut anyway?", "Incorrect address");
            options.Buttons = CtxButton.Yes | CtxButton.No;
            options.Icon = MessageBoxIcon.Question;

            string[] shown = null;
            // Starts true, so the assertion fails if the tick never ran and never looked for a
            // check box.
            bool checkBoxShown = true;
            using (Timer answer = new Timer())
            {
                answer.Interval = 200;
                answer.Tick += delegate
                {
                    CtxMessageBox box = Application.OpenForms.OfType<CtxMessageBox>().FirstOrDefault();
                    if (box == null) return;
                    // Ticks before the box opens just return; once the box is found the timer
                    // stops, so the answer is given only once.
                    answer.Stop();
                    Button[] buttons = box.Controls.OfType<Button>().Where(b => b.Visible).OrderBy(b => b.Left).ToArray();
                    shown = buttons.Select(b => b.Text).ToArray();
                    checkBoxShown = box.Controls.OfType<CheckBox>().Any(c => c.Visible);
                    // buttons[0] is the leftmost visible button, Yes, and clicking it makes Show
                    // return CtxButton.Yes.
                    buttons[0].PerformClick();
                };
                answer.Start();

                Assert.Equal(CtxButton.Yes, CtxMessageBox.Show(options));
            }

            Assert.Equal(new[] { "&Yes", "&No" }, shown);
            Assert.False(checkBoxShown);
        }
    }
}
