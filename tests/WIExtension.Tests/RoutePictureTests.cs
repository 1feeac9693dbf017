/*
 * Builds the Secure Access route picture and checks its labels and their placement without showing
 * it. Labels are gathered from the picture's direct children and from one level of their children,
 * and empty ones are dropped. Each label must fit its own width as TextRenderer measures its text
 * in its font. Every direct child must lie inside the picture and overlap no sibling.
 */
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.View;
using Xunit;

namespace WIExtension.Tests
{
    public class RoutePictureTests
    {
        /// <summary>The Secure Access pane's picture: every label and route name says its words whole, none over another.</summary>
        [Fact]
        public void SecureAccessPictureShowsEveryLabelWholeAndApart()
        {
            using (RoutePicture picture = new RoutePicture())
            {
                Label[] labels = picture.Controls.OfType<Control>().SelectMany(c => c is Label ? new[] { c } : c.Controls.OfType<Control>())
                    .OfType<Label>().Where(l => l.Text.Length > 0).ToArray();

                Assert.Contains(labels, l => l.Text == "Gateway translated");
                Assert.Contains(labels, l => l.Text == "Web Interface");
                Assert.All(labels, l => Assert.True(TextRenderer.MeasureText(l.Text, l.Font).Width <= l.Width, l.Text + " is cut"));
                Control[] placed = picture.Controls.OfType<Control>().ToArray();
                Assert.All(placed, c => Assert.True(c.Right <= picture.Width && c.Bottom <= picture.Height, c.Name + " is out of sight"));
                Assert.DoesNotContain(placed, c => placed.Any(o => o != c && o.Bounds.IntersectsWith(c.Bounds)));
            }
        }
    }
}
