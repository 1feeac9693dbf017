/*
 * Builds a page that takes over another page's ID, ordering and descriptive texts, marks both of
 * its titles with the global "$ObjectUnavailable" string, and shows an error icon with an optional
 * message. Both constructors are private, so Create is the way in: it builds the controls through
 * the constructor, then copies the source page's values.
 */
namespace Obrotro.CMI.PSE.CommonUI.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;


	using Obrotro.CMI.CmiLib;
	using Obrotro.CMI.CmiLib.CustomControls;
	using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

	using Obrotro.CMI.PSE;
	using Obrotro.CMI.PSE.BaseClasses;

    using Obrotro.CMI.PSE.Core.ServiceManager;
	using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
	using Obrotro.CMI.PSE.Core.Resources;


	using Obrotro.CMI.PSE.Core;


	/// <summary>
	/// Summary description for UnloadablePropertyPage.
	/// </summary>
	public class UnloadablePropertyPage : ValidatingPageBase
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
		private Obrotro.WinFormsControls.Forms.TLabel tLabel2;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private UnloadablePropertyPage() : this("PSE:Common:Unloadable")
		{
		}

        private UnloadablePropertyPage(string Id) : base(Id)
		{
			// InitializeComponent must run first because it creates pictureBox1, which the next
			// line fills with the small 32-bit error icon from the shared icon cache.
			this.InitializeComponent();
			
			this.pictureBox1.Image = ResIcon.GetCachedImage( IconId.Error, IconType.SmallIcon, IconColorDepth.Color32Bit );
		}

		/// <summary>
		/// Throws ArgumentNullException for a null source; a null or empty additionalInfo hides the
		/// second label instead of leaving it blank.
		/// </summary>
		public static UnloadablePropertyPage Create(PageBase source, string additionalInfo)
		{
			if (source==null)
			{
				throw new ArgumentNullException("source");
			}

			// The new page reuses the source's page ID, so both report the same ID.
			UnloadablePropertyPage toReturn = new UnloadablePropertyPage(source.PageID);

			toReturn.PagePriority = source.PagePriority;
			toReturn.PageStepIndent = source.PageStepIndent;

			toReturn.PropertyPageDescription = source.PropertyPageDescription;
			// Only the two titles are changed: each comes from the "$ObjectUnavailable" global
			// string, given the source's own title.
			toReturn.PropertyPageTitle = ResString.GetGlobal("$ObjectUnavailable", source.PropertyPageTitle); 


			toReturn.WizardHeaderDescription = source.WizardHeaderDescription;
			toReturn.WizardPageDescription = source.WizardPageDescription;
            toReturn.WizardPageTitle = ResString.GetGlobal("$ObjectUnavailable", source.WizardPageTitle); 

			toReturn.WizardStepCaption = source.WizardStepCaption;

			// set the text text
			if (!string.IsNullOrEmpty(additionalInfo))
			{
				toReturn.tLabel2.UText = additionalInfo;
			}
			else
			{
				toReturn.tLabel2.Visible = false;
			}

			return toReturn;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when disposing is true, not on the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnloadablePropertyPage));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.tLabel2 = new Obrotro.WinFormsControls.Forms.TLabel();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// tLabel1
			// 
			this.tLabel1.AccessibleName = null;
			resources.ApplyResources(this.tLabel1, "tLabel1");
			this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.tLabel1.MultiLine = true;
			this.tLabel1.Name = "tLabel1";
			this.tLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tLabel1.TruncatedToolTipText = null;
			this.tLabel1.UnTruncatedToolTipText = null;
			// 
			// tLabel2
			// 
			this.tLabel2.AccessibleName = null;
			resources.ApplyResources(this.tLabel2, "tLabel2");
			this.tLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.tLabel2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.tLabel2.MultiLine = true;
			this.tLabel2.Name = "tLabel2";
			this.tLabel2.TruncatedToolTipText = null;
			this.tLabel2.UnTruncatedToolTipText = null;
			// 
			// UnloadablePropertyPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.tLabel2);
			this.Controls.Add(this.tLabel1);
			this.Controls.Add(this.pictureBox1);
			this.Name = "UnloadablePropertyPage";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
