/*
 * Tests three WinForms controls on their own, without showing a form. It checks which tooltip text
 * TLinkLabel offers as its truncation changes with its size. It also checks that
 * HeightAdjustingLabel's height follows its wrapped DisplayText, and that IntegerUpDown rounds
 * decimal values to whole numbers. Each control is disposed through using.
 */
using System.Drawing;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace WinFormsControls.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void CutLinkLabelOffersFullTextUnlessTruncatedTextIsSet()
        {
            using (TLinkLabel label = new TLinkLabel())
            {
                // AutoSize is turned off first so the fixed 40-pixel width stays in force and the
                // text cannot fit, which is what makes IsTruncated true.
                label.AutoSize = false;
                label.Size = new Size(40, 20);
                label.Text = "A label text far too long for forty pixels";
                label.UnTruncatedToolTipText = "whole";

                Assert.True(label.IsTruncated);
                // With only UnTruncatedToolTipText set, a truncated label offers its whole Text as
                // the tooltip, not the untruncated text.
                Assert.Equal(label.Text, label.CurrentToolTipText);

                label.TruncatedToolTipText = "cut";
                Assert.Equal("cut", label.CurrentToolTipText);

                // Widening the label to 2000 pixels ends the truncation, so the tooltip switches
                // back to UnTruncatedToolTipText.
                label.Size = new Size(2000, 20);
                Assert.False(label.IsTruncated);
                Assert.Equal("whole", label.CurrentToolTipText);
            }
        }

        [Fact]
        public void HeightAdjustingLabelGrowsWithWrappedText()
        {
            using (HeightAdjustingLabel label = new HeightAdjustingLabel())
            {
                label.Width = 80;
                label.DisplayText = "One";
                // The height with one short word is the baseline; the long text, wrapped at 80
                // pixels, takes more lines and so must give a larger height.
                int oneLine = label.Height;

                label.DisplayText = "One two three four five six seven eight nine ten eleven twelve";
                Assert.True(label.Height > oneLine);
                Assert.Equal("One two three four five six seven eight nine ten eleven twelve", label.DisplayText);
            }
        }

        [Fact]
        public void IntegerUpDownRoundsToWholeNumberWithinBounds()
        {
            using (IntegerUpDown upDown = new IntegerUpDown())
            {
                upDown.Minimum = 0;
                upDown.Maximum = 10;
                upDown.Value = 5.6m;
                // 5.6 comes back as 6; 9.5 rounds to 10, which equals Maximum, so no clamping
                // changes it.
                Assert.Equal(6m, upDown.Value);

                upDown.Value = 9.5m;
                Assert.Equal(10m, upDown.Value);
            }
        }
    }
}
