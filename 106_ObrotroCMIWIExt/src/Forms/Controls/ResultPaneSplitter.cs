using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls;

namespace Obrotro.CMI.WIExt.Forms.Controls
{
    /// <summary>
    /// A splitter control that draws in the CMC Result Pane style
    /// </summary>
    public class ResultPaneSplitter : Splitter
    {
		/// <summary>
		/// Constructor
		/// </summary>
        public ResultPaneSplitter()
        {
            // Enable double-buffered custom painting
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // With UserPaint and AllPaintingInWmPaint, all drawing happens in OnPaint without a
            // separate background erase. ResizeRedraw repaints the whole gradient whenever the
            // size changes.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

		/// <summary>
		/// Overrides the Control's OnPaint() method to draw the splitter
		/// </summary>
		/// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Color color1 = SystemColors.ControlDark;
            Color color2 = SystemColors.ControlLightLight;
            Rectangle totalRectangle = new Rectangle(0, 0, this.Width, this.Height);
            Graphics g = e.Graphics;
            // Top and Bottom docked splitters use PaintVerticalColourGradient. Every other Dock
            // value, including None and Fill, uses the horizontal variant.
            switch (this.Dock)
            {
                case DockStyle.Top:
                case DockStyle.Bottom:
                    PaintingUtils.PaintVerticalColourGradient(color1, color2, totalRectangle, g);
                    break;
                default:
                    PaintingUtils.PaintHorizontalColourGradient(color1, color2, totalRectangle, g);
                    break;
            }
        }
    } // END class ResultPaneSplitter
}
