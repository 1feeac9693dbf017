/*
 * Checks the root page built for the snap-in's root node, where each product panel holds a single
 * label with the product's name and description on separate lines. The shared StartedConsole
 * fixture supplies the snap-in. All walks the control tree depth first, so panels nested at any
 * depth are found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Controls.ProductNode;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The console's root page, as the snap-in gives it for its root node.</summary>
    public class RootPageTests : IClassFixture<StartedConsole>
    {
        private readonly StartedConsole m_console;

        public RootPageTests(StartedConsole console)
        {
            m_console = console;
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Each product's panel names its product above its description.</summary>
        [Fact]
        public void EachProductsPanel_NamesTheProductAboveItsDescription()
        {
            Control page = m_console.Snapin.CreateResultControl(m_console.Snapin.RootNode);

            string[] texts = All(page).OfType<ProductPiecePanel>().Select(p => p.Controls.OfType<TLabel>().Single().UText).ToArray();

            // Six panels are expected. Each text must contain a line break after at least one
            // character, so no product name is empty.
            Assert.Equal(6, texts.Length);
            Assert.Contains("Secure Access" + Environment.NewLine + "Gives users secure access from outside the network.", texts);
            Assert.All(texts, t => Assert.True(t.IndexOf(Environment.NewLine, StringComparison.Ordinal) > 0, t));
        }
    }
}
