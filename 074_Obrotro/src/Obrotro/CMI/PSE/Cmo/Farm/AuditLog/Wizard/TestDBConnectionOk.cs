/*
 * Shows a fixed-size dialog that reports a successful database connection test. Its single
 * Continue button acts as both the accept and the cancel button, so Enter, Escape, or a click all
 * close the dialog with DialogResult.Yes.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;


namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Wizard
{
   public class TestDBConnectionOk : System.Windows.Forms.Form
   {
      private System.Windows.Forms.Button u_ContinueButton;
      private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
      private System.ComponentModel.Container components = null;
      private PictureBox pictureBox1;

      public TestDBConnectionOk()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();

         // Load the Successful Test Connection Icon into the Picture Box

         pictureBox1.Image = ResIcon.GetCachedImage(IconId.Ok, IconType.SmallIcon, IconColorDepth.ColorDepth8);
      }

      #region Windows Form Designer generated code

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestDBConnectionOk));
         this.u_ContinueButton = new System.Windows.Forms.Button();
         this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.SuspendLayout();
         //
         // u_ContinueButton
         //
         this.u_ContinueButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
         resources.ApplyResources(this.u_ContinueButton, "u_ContinueButton");
         this.u_ContinueButton.Name = "u_ContinueButton";
         //
         // tLabel1
         //
         this.tLabel1.AccessibleName = null;
         this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
         this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
         resources.ApplyResources(this.tLabel1, "tLabel1");
         this.tLabel1.Name = "tLabel1";
         this.tLabel1.TruncatedToolTipText = null;
         this.tLabel1.UnTruncatedToolTipText = null;
         //
         // pictureBox1
         //
         resources.ApplyResources(this.pictureBox1, "pictureBox1");
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.TabStop = false;
         //
         // TestDBConnectionOk
         //
         this.AcceptButton = this.u_ContinueButton;
         resources.ApplyResources(this, "$this");
         this.CancelButton = this.u_ContinueButton;
         this.Controls.Add(this.pictureBox1);
         this.Controls.Add(this.tLabel1);
         this.Controls.Add(this.u_ContinueButton);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "TestDBConnectionOk";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion
   }
}
