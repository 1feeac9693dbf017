/*
 * Dialog that shows a summary message in a label and the detail lines in a read-only rich text
 * box. Callers set Message and call AddErrors before showing the form, because the Load handler
 * measures the label text. If the message does not fit, the label becomes single-line with the
 * full text in a tooltip, or, when a screen reader is on, the label grows and the text box shifts
 * down. The close button is both AcceptButton and CancelButton, so Enter and Esc also close the
 * form.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

#pragma warning disable CA1031

namespace Obrotro.WinFormsControls.Forms
{
   internal class ErrorDetailsForm : System.Windows.Forms.Form
   {
      private System.Windows.Forms.Button u_CloseButton;
      private System.Windows.Forms.RichTextBox u_errorTextBox;
      private TLabel u_errorDescriptionLabel;
      /// <summary>
      /// InitializeComponent never assigns this field, so the null check in Dispose skips it.
      /// </summary>
      private System.ComponentModel.Container components = null;

      public ErrorDetailsForm()
      {
         InitializeComponent();
      }

      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDetailsForm));
         this.u_CloseButton = new System.Windows.Forms.Button();
         this.u_errorTextBox = new System.Windows.Forms.RichTextBox();
         this.u_errorDescriptionLabel = new TLabel();
         this.SuspendLayout();
         // 
         // u_CloseButton
         // 
         resources.ApplyResources(this.u_CloseButton, "u_CloseButton");
         this.u_CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.u_CloseButton.Name = "u_CloseButton";
         this.u_CloseButton.Click += new System.EventHandler(this.u_CloseButton_Click);
         // 
         // u_errorTextBox
         // 
         resources.ApplyResources(this.u_errorTextBox, "u_errorTextBox");
         this.u_errorTextBox.Name = "u_errorTextBox";
         this.u_errorTextBox.ReadOnly = true;
         // 
         // u_errorDescriptionLabel
         // 
         this.u_errorDescriptionLabel.AccessibleName = resources.GetString("u_errorDescriptionLabel.AccessibleName");
         resources.ApplyResources(this.u_errorDescriptionLabel, "u_errorDescriptionLabel");
         this.u_errorDescriptionLabel.BackColor = System.Drawing.SystemColors.Control;
         this.u_errorDescriptionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
         this.u_errorDescriptionLabel.MultiLine = true;
         this.u_errorDescriptionLabel.Name = "u_errorDescriptionLabel";
         this.u_errorDescriptionLabel.TruncatedToolTipText = resources.GetString("u_errorDescriptionLabel.TruncatedToolTipText");
         this.u_errorDescriptionLabel.UnTruncatedToolTipText = resources.GetString("u_errorDescriptionLabel.UnTruncatedToolTipText");
         // 
         // ErrorDetailsForm
         // 
         this.AcceptButton = this.u_CloseButton;
         resources.ApplyResources(this, "$this");
         this.CancelButton = this.u_CloseButton;
         this.Controls.Add(this.u_errorTextBox);
         this.Controls.Add(this.u_errorDescriptionLabel);
         this.Controls.Add(this.u_CloseButton);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "ErrorDetailsForm";
         this.ShowInTaskbar = false;
         this.Load += new System.EventHandler(this.ErrorDetailsForm_Load);
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      /// <summary>
      /// The message to be displayed when this form opens.
      /// </summary>
      public string Message
      {
         get
         {
            // The Load handler reads this text to decide on truncation, so a later change is not
            // re-measured.
            return u_errorDescriptionLabel.UText;
         }
         set
         {
            u_errorDescriptionLabel.UText = value;
         }
      }

      /// <summary>
      /// Adds errors to be displayed when this form opens.
      /// </summary>
      /// <param name="errorList">List of errors to be added.</param>
      public void AddErrors(StringCollection errorList)
      {
         if(errorList == null)
         {
            throw new ArgumentNullException("errorList");
         }

         // An empty collection leaves the existing text untouched; use Clear to empty the box.
         if (errorList.Count > 0)
         {
            u_errorTextBox.Text = errorList[0];
            // Entries are joined with a blank line between them, for example "A", "B", "C" gives
            // "A\n\nB\n\nC".
            for(int i = 1; i < errorList.Count; i++)
            {
               u_errorTextBox.Text = u_errorTextBox.Text + "\n\n" + errorList[i];
            }
         }
      }

      /// <summary>
      /// Remove all error messages.
      /// </summary>
      public void Clear()
      {
         u_errorTextBox.Clear();
      }

      /// <summary>
      /// Close the form when the close button is clicked.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void u_CloseButton_Click(object sender, EventArgs e)
      {
         Close();
      }

      /// <summary>
      /// Determine if there is hidden text.  If so, make it visible.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void ErrorDetailsForm_Load(object sender, EventArgs e)
      {
         Graphics g = this.CreateGraphics();
         // The text is measured while wrapped to the label's width; if the height, rounded up,
         // exceeds the label's height, the text would be cut off. For example, 41.2 becomes 42,
         // which exceeds a height of 40.
         SizeF textSize = g.MeasureString(u_errorDescriptionLabel.UText, u_errorDescriptionLabel.Font, u_errorDescriptionLabel.Width);
         if (Math.Ceiling(textSize.Height) > u_errorDescriptionLabel.Height)
         {
            if (! Accessibility.IsScreenReaderOn)
            {
               // The label switches to a single line, and the full text goes into a new tooltip.
               u_errorDescriptionLabel.MultiLine = false;
               u_errorDescriptionLabel.ToolTip = new ToolTip();
               u_errorDescriptionLabel.TruncatedToolTipText = u_errorDescriptionLabel.UText;
            }
            else
            {
               // The label is made 1 pixel taller than the measured height. The text box then sits
               // 6 pixels below the label and is resized so its bottom edge stays where it was.
               int height = (int) Math.Ceiling(textSize.Height)+1;
               u_errorDescriptionLabel.Height = height;
               // The bottom edge is captured before the move because moving the box changes
               // Location.Y. For example, Y 60 plus height 100 gives 160; if the label at Y 10
               // becomes 43 tall, the box is placed at Y 59 with height 101.
               int bottomPosition = u_errorTextBox.Height + u_errorTextBox.Location.Y;
               u_errorTextBox.Location = new Point(u_errorDescriptionLabel.Location.X, u_errorDescriptionLabel.Location.Y + u_errorDescriptionLabel.Height + 6);
               u_errorTextBox.Height = bottomPosition - u_errorTextBox.Location.Y;
            }
         }
         // Releases the Graphics object created above for measuring.
         g.Dispose();
      }
   }
}
