/*
 * A user control made of a filename text box and a Browse button that opens a file dialog. The
 * title, filter and button text properties pass straight through to the inner dialog and button,
 * and Text reads and writes the text box. When the user picks a file and clicks OK, its path is
 * written into the text box. The text box's TextChanged event is what raises DataChanged, so typed
 * text, browsed files and values set through Text all reach subscribers the same way.
 */
namespace Obrotro.CMI.WIExt.Forms.Controls
{
   using System;
   using System.ComponentModel;
   using System.Drawing;
   using System.Windows.Forms;

   using UITests.Support;

   /// <summary>
   /// UI FilePicker control.
   /// 
   /// Contains a textbox and a browse button.
   /// </summary>
   [UITestsIgnoreClass(UITests.Support.IgnoreCategory.AccessibleName)]
   public class FilePicker : UserControl
   {
      private IContainer components;
      private Button u_Browse;
      private TextBox u_Filename;
      private OpenFileDialog u_OpenFileDialog;

      /// <summary>
      /// Constructor required for Designer support.
      /// </summary>
      public FilePicker()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Title of the open file dialog.
      /// </summary>
      [Localizable(true)]
      [Description("The title for the open file dialog")]
      [Category("Appearance")]
      public string OpenFileTitle
      {
         get
         {
            return u_OpenFileDialog.Title;
         }

         set
         {
            u_OpenFileDialog.Title = value;
         }
      }

      /// <summary>
      /// Filter of the open file dialog.
      /// </summary>
      [Category("Appearance")]
      [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [Localizable(true)]
      [Description("The file filter to display in the Open file dialog after selecting Browse. For example C# (*.cs) | All Files (*.*)|*.*")]
      public string OpenFileFilter
      {
         get
         {
            return u_OpenFileDialog.Filter;
         }

         set
         {
            // OpenFileDialog expects pairs of description and pattern separated by "|". A string
            // that does not follow this form makes the dialog throw when it is set.
            u_OpenFileDialog.Filter = value;
         }
      }

      /// <summary>
      /// Text of the browse button.
      /// </summary>
      [Description("Browse button text.  Use this to ensure the button has a unique shortcut key on the parent control/form")]
      [Category("Appearance")]
      [Localizable(true)]
      public string UText
      {
         get
         {
            return u_Browse.Text;
         }

         set
         {
            // An ampersand in the text marks the next letter as the button's shortcut key.
            u_Browse.Text = value;
         }
      }

      /// <summary>
      /// Accessible name of the Filename textbox.
      /// </summary>
      public string CtxAccessibilityName
      {
         get
         {
            return u_Filename.AccessibleName;
         }

         set
         {
            u_Filename.AccessibleName = value;
         }
      }

      /// <summary>
      /// Exposes the Text property of the Filename textbox.
      /// </summary>
      public override string Text
      {
         get
         {
            // The getter trims spaces at both ends but the setter stores the text as given, so
            // setting "  a.txt " reads back as "a.txt".
            return u_Filename.Text.Trim();
         }

         set
         {
            u_Filename.Text = value;
         }
      }

      /// <summary>
      /// Occurs when a UI control value has changed by the user.
      /// 
      /// This occurs when the filename changes text. Not based on network
      /// operations.
      /// </summary>
      [Localizable(true)]
      [Category("Action")]
      [Description("Fires an event when a UI control value has changed by the user")]
      public event EventHandler DataChanged;

      private void u_Browse_Click(object sender, System.EventArgs e)
      {
         // The dialog starts with whatever name is in the box, trimmed or not.
         u_OpenFileDialog.FileName = u_Filename.Text;
         DialogResult result = u_OpenFileDialog.ShowDialog();
         if (result == DialogResult.OK)
         {
            // On Cancel the box is left unchanged and no DataChanged is raised.
            u_Filename.Text = u_OpenFileDialog.FileName;
         }
      }

      private void u_Filename_TextChanged(object sender, System.EventArgs e)
      {
         if (DataChanged != null)
         {
            // The sender is the inner text box. This also fires when code sets Text.
            DataChanged(sender, e);
         }
      }

      #region Component Designer generated code
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilePicker));
         this.u_Browse = new System.Windows.Forms.Button();
         this.u_Filename = new System.Windows.Forms.TextBox();
         this.u_OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
         this.SuspendLayout();
         // 
         // u_Browse
         // 
         resources.ApplyResources(this.u_Browse, "u_Browse");
         this.u_Browse.Name = "u_Browse";
         this.u_Browse.UseVisualStyleBackColor = true;
         this.u_Browse.Click += new System.EventHandler(this.u_Browse_Click);
         // 
         // u_Filename
         // 
         resources.ApplyResources(this.u_Filename, "u_Filename");
         this.u_Filename.Name = "u_Filename";
         this.u_Filename.TextChanged += new System.EventHandler(this.u_Filename_TextChanged);
         // 
         // u_OpenFileDialog
         // 
         resources.ApplyResources(this.u_OpenFileDialog, "u_OpenFileDialog");
         // 
         // FilePicker
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.u_Browse);
         this.Controls.Add(this.u_Filename);
         this.Name = "FilePicker";
         this.ResumeLayout(false);
         this.PerformLayout();
      }
      #endregion
   }
}
