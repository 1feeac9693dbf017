namespace Obrotro.CMI.PSE.CommonUI.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// This <see cref="T:System.Windows.Forms.ComboBox"/> allows image to be
    /// displayed along with the text paired with those images.
    /// </summary>
    public class ImageCombo : System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// How many pixels are reserved at the bottom of the item for the separator.
        /// </summary>
        private const int separatorHeight = 3;

        /// <summary>
        /// Exactly how many padding pixels above and below the text for each item in the list.
        /// If you change this, you also need to change the separatorHeight!! Magic!!.
        /// </summary>
        private const int verticalItemPadding = 4;

        /// <summary>
        /// This <see cref="T:System.Windows.Forms.ImageList"/> maintains
        /// the images that are displayed in the list.
        /// </summary>
        private ImageList imageList;

        /// <summary>
        /// This class initializes the <see cref="T:System.Windows.Forms.ComboBox.DrawMode"/>
        /// property to be <see cref="DrawMode.OwnerDrawVariable"/>
        /// </summary>
        public ImageCombo() : base()
        {
            // Variable mode makes Windows Forms call OnMeasureItem per item, so separator items
            // can be taller than the rest.
            this.DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// This property sets the <see cref="T:System.Windows.Forms.ImageList"/>
        /// associated with this <see cref="T:System.Windows.Forms.ImageCombo"/>
        /// </summary>
        public ImageList ImageList
        {
            set { imageList = value; }

            get { return imageList; }
        }

        /// <summary>
        /// Ensures owner draw for items painted on the image in addition
        /// to paining the text associated with that item.
        /// </summary>
        /// <param name="e">The item painted</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Background and focus rectangle come first so the image and text are painted over
            // them.
            e.DrawBackground();
            e.DrawFocusRectangle();

            // Determine the number of pixels to indent the item to make space for the image.
            int iconPadding = 0;
            if (this.ImageList != null) iconPadding = this.ImageList.ImageSize.Width;

            // The text box starts past the image column so the text never overlaps the icon.
            Rectangle shiftedRect = new Rectangle(e.Bounds.Left + iconPadding, e.Bounds.Top, e.Bounds.Right - iconPadding, e.Bounds.Bottom);

            // A negative index means no item, as when the edit portion is painted empty; the
            // control's own Text is drawn instead.
            if (e.Index < 0)
            {
                TextRenderer.DrawText(e.Graphics, this.Text, e.Font, shiftedRect, e.ForeColor, e.BackColor, TextFormatFlags.Default);
            }
            else
            {
                ImageComboItem iItem = this.Items[e.Index] as ImageComboItem;
                if (iItem != null)
                {
                    // Keeps the text out of the strip reserved for the separator line.
                    if (iItem.IsSeparator) shiftedRect.Height -= separatorHeight;

                    // Get the image drawn, as long as its valid (i.e. not '-1')
                    if (iItem.ImageIndex != -1 && this.ImageList != null) this.ImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, iItem.ImageIndex);

                    // Then draw the item text into our shifted box
                    TextRenderer.DrawText(e.Graphics, iItem.Text, e.Font, shiftedRect, e.ForeColor, e.BackColor, TextFormatFlags.Default);

                    // The separator is drawn only in the drop-down list, never in the edit box
                    // that shows the selection.
                    if (iItem.IsSeparator && (e.State & DrawItemState.ComboBoxEdit) == 0)
                    {
                        // Draw separator at the bottom of the item
                        Rectangle sepRectangle = new Rectangle(e.Bounds.Left, e.Bounds.Bottom - separatorHeight, e.Bounds.Width, separatorHeight);

                        // The strip is cleared to the control's back colour before the line goes
                        // on it.
                        using (Brush backBrush = new SolidBrush(this.BackColor))
                        {
                            e.Graphics.FillRectangle(backBrush, sepRectangle);
                        }

                        // With a strip 3 pixels high, Top + 1 and Bottom - 2 are the same row, so
                        // the line is horizontal; another separatorHeight would tilt it.
                        e.Graphics.DrawLine(SystemPens.ControlText,
                                            sepRectangle.Left + 2, sepRectangle.Top + 1, 
                                            sepRectangle.Right - 2, sepRectangle.Bottom - 2);
                    }
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, this.Items[e.Index].ToString(), e.Font, shiftedRect, e.ForeColor, e.BackColor, TextFormatFlags.Default);
                }
            }
            // Base call last so DrawItem handlers paint on top of the item.
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Ensures that the items in the list are big enough to have the image
        /// for that item displayed.
        /// </summary>
        /// <param name="e">The item being measured </param>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Example: text 13 pixels high gives an item 17 high; a separator item adds 3 more,
            // giving 20.
            object item = this.Items[e.Index];
            Size size = TextRenderer.MeasureText(item.ToString(), this.Font);
            e.ItemHeight = size.Height + verticalItemPadding;
            e.ItemWidth = size.Width;

            ImageComboItem iItem = item as ImageComboItem;
            if (iItem != null)
            {
                // A width is added only for a real image index; -1 adds nothing.
                if (iItem.ImageIndex >= 0)
                    e.ItemWidth += this.ImageList.Images[iItem.ImageIndex].Width;

                if (iItem.IsSeparator)
                    e.ItemHeight += separatorHeight;
            }
        }

        /// <summary>
        /// Forces a control's handle to be recreated.  This is used to ensure that the dropdown
        /// list in a comboBox is totally erased, and it will force all items to be redrawn using
        /// the correct dimentions.
        /// </summary>
        /// <param name="nextStep">Something to do after the handle has recreated.  This is typically
        ///                        something that will touch the handle so it gets created.</param>
        public void ForceCloseDropDown(MethodInvoker nextStep)
        {
            // Recreating the handle closes and clears the drop-down, so every item is measured and
            // drawn again.
            RecreateHandle();
            // Queued rather than called, so nextStep runs on the new handle after the current
            // message finishes.
            if (nextStep != null) BeginInvoke(nextStep);
        }

        /// <summary>
        /// Forces the dropdown part of the combobox to open.  This would typically be done after a 
        /// handle recreation.
        /// </summary>
        public void ForceOpenDropDown()
        {
            // Needs a created handle; typically used as the nextStep of ForceCloseDropDown.
            DroppedDown = true;
        }
    }
}
