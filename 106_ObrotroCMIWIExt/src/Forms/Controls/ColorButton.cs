/*
 * A user control made of one button that shows the current color as a filled square and lets the
 * user pick a new color from a color dialog. The color lives in one field, which the properties
 * and the click handler all write. A click opens the dialog with the current color already
 * selected. On OK it stores the chosen color, repaints the button and raises ColorChanged. The
 * paint handler draws the color as a square set in from the button's edges, with a black border.
 */
namespace Obrotro.CMI.WIExt.Forms.Controls
{
   using System;
   using System.ComponentModel;
   using System.Drawing;
   using System.Windows.Forms;

   public class ColorButton : UserControl
   {
      private Color m_ButtonColor;
      
      private string m_AccessibleName;

      private Button u_colorButton;
      private ColorDialog u_colorDialog;
      private Container components;

      public ColorButton()
      {
         InitializeComponent();
      }

      public Color ButtonColor
      {
         get{ return m_ButtonColor;}

         set
         {
            m_ButtonColor = value;
         }
      }

      public string HtmlName
      {
         get
         {
            // ColorTranslator.ToHtml gives either a known color name or a "#RRGGBB" string.
            return ColorTranslator.ToHtml( m_ButtonColor );
         }
         
         set
         {
            m_ButtonColor = ColorTranslator.FromHtml( value );
            // The accessible name is the prefix from CtxAccessibleName followed by the text just
            // passed in, so a prefix of "Fill " and "#FF0000" give "Fill #FF0000". Set the prefix
            // first, because a later change to the prefix does not rebuild this name.
            u_colorButton.AccessibleName = m_AccessibleName + value;
         }
      }
      public string CtxAccessibleName
      {
         get{ return m_AccessibleName; }
         set{ this.m_AccessibleName = value; }
      }
      

      protected override void Dispose( bool disposing )
      {
         if( disposing && ( components != null ) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code
      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
            this.u_colorButton = new System.Windows.Forms.Button();
            this.u_colorDialog = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // u_colorButton
            // 
            this.u_colorButton.Location = new System.Drawing.Point(0, 0);
            this.u_colorButton.Name = "u_colorButton";
            this.u_colorButton.TabIndex = 0;
            this.u_colorButton.Click += new System.EventHandler(this.u_colorButton_Click);
            this.u_colorButton.Paint += new System.Windows.Forms.PaintEventHandler(this.u_colorButton_Paint);
            // 
            // ColorButton
            // 
            this.Controls.Add(this.u_colorButton);
            this.Name = "ColorButton";
            this.Size = new System.Drawing.Size(73, 23);
            this.ResumeLayout(false);

      }
      #endregion
      public event EventHandler ColorChanged;

      private void u_colorButton_Click(object sender, EventArgs e)
      {
         // The dialog opens with the current color selected. On Cancel, nothing is stored and no
         // event is raised.
         u_colorDialog.Color = m_ButtonColor;
         DialogResult res = u_colorDialog.ShowDialog();
         if (res == DialogResult.OK)
         {
            m_ButtonColor = u_colorDialog.Color;
            u_colorButton.Invalidate(u_colorButton.ClientRectangle);            
            if (ColorChanged != null)
            {
               // The sender passed on is the inner button, not this control.
               ColorChanged(sender, e);
            }
         }
      }
      
      private void u_colorButton_Paint(object sender, PaintEventArgs e)
      {
         Rectangle clientRect = u_colorButton.ClientRectangle;
         // The square is inset by 6 pixels on each side, but only in a dimension larger than 12.
         // For example, a 75x23 button gives a 63x11 square at (6,6), while a button 10 high keeps
         // its full height.
         int shorten = 6; 
         int doubleShorten = shorten * 2;
         if (clientRect.Width > doubleShorten)
         {
            clientRect.Width -= (doubleShorten); 
            clientRect.X += (shorten);
         }
         if (clientRect.Height > doubleShorten)
         {
            clientRect.Height -= (doubleShorten); 
            clientRect.Y += (shorten);
         }
         // A disabled control, or an inset area with no size, draws no color square, so only the
         // plain button shows.
         if (this.Enabled && clientRect.Height > 0 && clientRect.Width > 0)
         {
            Graphics g = e.Graphics;

            Brush brush = new SolidBrush(m_ButtonColor);
            g.FillRectangle(brush, clientRect);

            Pen pen = new Pen(Color.Black);
            // DrawRectangle's outline reaches one pixel past the given width and height, so the
            // rectangle is shrunk by one to keep the border on top of the fill.
            clientRect.Height -= (1);
            clientRect.Width -= (1);
            g.DrawRectangle(pen, clientRect);            
         }
      }
   }
}
