/*
 * Shows a drop-down list of colours, each drawn as a 16×16 swatch followed by its name, with only
 * the swatch shown in the closed box. Owner drawing with variable row heights makes the control
 * ask OnMeasureItem for each item's size, and OnDrawItem then paints that item; items of any other
 * type fall back to the base ComboBox drawing and measuring. Measuring also widens the drop-down
 * so the longest measured name fits, and SelectedColour reads the colour back from the chosen
 * item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
    /// <summary>
    /// Combobox specialised to display a list of colours
    /// </summary>
    public class ColourComboBox : ComboBox
    {
        /// <summary>
        /// Pixel padding around the swatch and text, shared by drawing and measuring so painted
        /// rows fit their measured size.
        /// </summary>
        private static int c_verticalPadding = 1;
        private static int c_horizontalPadding = 1;
        private static Size c_imageSize = new Size(16, 16);
        /// <summary>
        /// Room kept in the drop-down width for a vertical scroll bar, in pixels.
        /// </summary>
        private const int scrollBarWidth = 16;

        public ColourComboBox()
        {
            // Variable owner drawing is what makes the control call OnMeasureItem once per item.
            this.DrawMode = DrawMode.OwnerDrawVariable;
            // With a non-editable list the closed box shows the selected item, which is painted
            // through OnDrawItem with the ComboBoxEdit state set.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// The currently selected colour, or 'transparent' if nothing is selected
        /// </summary>
        public System.Drawing.Color SelectedColour
        {
            get
            {
                // Index -1 means no selection; that case and a selected item that is not a
                // NamedColour both yield Transparent.
                if ((this.SelectedIndex >= 0))
                {
                    object item = Items[this.SelectedIndex];
                    if (item is NamedColour)
                    {
                        return ((NamedColour)item).Colour;
                    }
                }
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Method to provide custom drawing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Draw the appropriate item.
            if ((e.Index >= 0) && (e.Index < Items.Count))
            {
                object item = Items[e.Index];
                if (item is NamedColour)
                {
                    NamedColour namedColour = (NamedColour)item;

                    // Draw the actual item.
                    if ((e.State & DrawItemState.ComboBoxEdit) == 0)
                    {
                        e.DrawBackground();
                        e.DrawFocusRectangle();

                        // Draw the coloured block
                        using (Brush brush = new SolidBrush(namedColour.Colour))
                        {
                            // The swatch is inset one pixel from the row's top-left corner.
                            e.Graphics.FillRectangle(brush, e.Bounds.Left + c_horizontalPadding, e.Bounds.Top + c_verticalPadding, c_imageSize.Width, c_imageSize.Height);
                        }

                        // Draw the text
                        Brush brush2 = new SolidBrush(e.ForeColor);
                        try
                        {
                            // Text starts at Left + 1 + 16 + 2 = Left + 19, leaving a two-pixel
                            // gap after the swatch.
                            e.Graphics.DrawString(namedColour.Name, e.Font, brush2, new PointF(e.Bounds.Left + c_horizontalPadding + c_imageSize.Width + (2 * c_horizontalPadding), e.Bounds.Top + c_verticalPadding));
                        }
                        finally
                        {
                            if (brush2 != null)
                                brush2.Dispose();
                        }
                    }
                    else
                    {
                        // shown in the editbox - only show the coloured block
                        Brush brush = new SolidBrush(namedColour.Colour);
                        try
                        {
                            // In the closed box the swatch sits flush at the bounds' corner, with
                            // no background, focus rectangle or text drawn.
                            e.Graphics.FillRectangle(brush, e.Bounds.Left, e.Bounds.Top, c_imageSize.Width, c_imageSize.Height);
                        }
                        finally
                        {
                            if (brush != null)
                                brush.Dispose();
                        }
                    }
                }
                else
                    base.OnDrawItem(e);
            }
            else
                base.OnDrawItem(e);
        }

        /// <summary>
        /// Method to provide custom measurement
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if ((e.Index >= 0) && (e.Index < Items.Count))
            {
                object item = Items[e.Index];
                if (item is NamedColour)
                {
                    NamedColour namedColour = (NamedColour)item;
                    SizeF size = e.Graphics.MeasureString(namedColour.Name, this.Font);
                    // Example: a name measured 50.4 wide gives 1 + 16 + 2 + 50 = 69, since the
                    // fraction is truncated.
                    e.ItemWidth = c_horizontalPadding + c_imageSize.Height + (2 * c_horizontalPadding) + (int)size.Width;
                    // The drop-down width only grows: with ItemWidth 69 it becomes at least 69 + 1
                    // + 16 = 86, and a later, shorter name leaves it unchanged.
                    this.DropDownWidth = Math.Max(e.ItemWidth + c_horizontalPadding + scrollBarWidth, this.DropDownWidth);
                    this.Invalidate();
                    // Rows are never shorter than the swatch: a 13.8-high name gives max(16, 13.8)
                    // = 16, plus 2 padding, so 18.
                    e.ItemHeight = (int)Math.Max(c_imageSize.Height, size.Height) + (2 * c_verticalPadding);
                }
                else
                    base.OnMeasureItem(e);
            }
            else
                base.OnMeasureItem(e);
        }
    }
}
