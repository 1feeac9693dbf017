/*
 * Shows which secure access routes a site uses: six route controls in two groups, client routes
 * (direct, alternate, translated) and gateway routes (SG direct, SG alternate, SG translated). The
 * designer gives all six the Direct icon, so the constructor gives each its own icon after
 * InitializeComponent. A caller then pushes state in through write-only setters:
 * AccessMethodsInUse switches each route on or off, and DefaultAccessMethod marks the default
 * route. Framework must be set before the edit link is clicked, because the click handler runs the
 * properties task through it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using static Obrotro.CMI.WIExt.Resources.IconLibrary;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.View
{
	/// <summary>
	/// A User Control to show the side-area of the Secure Access WI feature.
	/// This displays lets the user know what kinds of access are allowed on
	/// an instance.  The colour and description for the various access 
	/// methods are computed from the WI configuration.
	/// </summary>
	[UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public class RoutePicture : System.Windows.Forms.UserControl
	{
		private WinFormsControls.Forms.TLabel u_Desc;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// One route control per AccessMethod; the setters below address each of them by name.
		/// </summary>
		private Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl u_DirectRoute;
		private Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl u_AlternateRoute;
		private Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl u_TranslatedRoute;
		private Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl u_SGDirect;
		private Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl u_SGAltRoute;
		private Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl u_SGTranslatedRoute;
		private WinFormsControls.Forms.TLinkLabel u_EditClientAddressesLink;
        private System.Windows.Forms.PictureBox u_DefaultKeyImage;
        private System.Windows.Forms.Label u_DefaultKeyText;
        private System.Windows.Forms.Panel u_FixedDivider;
        /// <summary>
        /// Kept only so the edit link can run the properties task; nothing else here reads it.
        /// </summary>
        private CmiInterface.ICmiFramework m_Framework;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Create the side-picture control to show what routes are
		/// defined/enabled/disabled/not-defined.
		/// </summary>
		public RoutePicture()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// These must run after InitializeComponent, since the designer sets every ImageID to
			// Direct and would otherwise overwrite them.
			u_DirectRoute.ImageID = ImageID.Direct;
			u_AlternateRoute.ImageID = ImageID.Alternate;
			u_TranslatedRoute.ImageID = ImageID.Translated;
			u_SGDirect.ImageID = ImageID.SGDirect;
			u_SGAltRoute.ImageID = ImageID.SGAlternate;
			u_SGTranslatedRoute.ImageID = ImageID.SGTranslated;
		}

		/// <summary>
		/// Sets the different <code>AccessMethod</code> values that are in use.
		/// </summary>
		public System.Collections.IList AccessMethodsInUse
        {
            set
            {
                // Each route is enabled only if the list contains its AccessMethod, so a list
                // holding Direct and SGTranslated switches on u_DirectRoute and
                // u_SGTranslatedRoute and switches the other four off.
                u_DirectRoute.RouteEnabled = value.Contains(AccessMethod.Direct);
                u_AlternateRoute.RouteEnabled = value.Contains(AccessMethod.Alternate);
                u_TranslatedRoute.RouteEnabled = value.Contains(AccessMethod.Translated);

                u_SGDirect.RouteEnabled = value.Contains(AccessMethod.SGDirect);
                u_SGAltRoute.RouteEnabled = value.Contains(AccessMethod.SGAlternate);
                u_SGTranslatedRoute.RouteEnabled = value.Contains(AccessMethod.SGTranslated);
            }
        }

        /// <summary>
        /// Sets the default <code>AccessMethod</code> for this site.
        /// </summary>
        public AccessMethod DefaultAccessMethod
        {
            set
            {
                // Each flag comes from comparing value with one method, so setting Translated
                // marks only u_TranslatedRoute and clears a default set by an earlier call.
                u_DirectRoute.Default = (value == AccessMethod.Direct);
                u_AlternateRoute.Default = (value == AccessMethod.Alternate);
                u_TranslatedRoute.Default = (value == AccessMethod.Translated);

                u_SGDirect.Default = (value == AccessMethod.SGDirect);
                u_SGAltRoute.Default = (value == AccessMethod.SGAlternate);
                u_SGTranslatedRoute.Default = (value == AccessMethod.SGTranslated);
            }
        }
        
        /// <summary>
        /// Sets the <code>ICmiFramework</code> interface so that the picture
        /// can open the Secure Access properties - SecureAccessEditPropertiesTask.
        /// </summary>
        public ICmiFramework Framework
        {
            set
            {
                // Only stored; nothing is redrawn or validated when it is set.
                m_Framework = value;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed calls pass true; the designer container is then disposed, and the base
			// class is always called.
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutePicture));
			this.u_Desc = new WinFormsControls.Forms.TLabel();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.u_EditClientAddressesLink = new WinFormsControls.Forms.TLinkLabel();
			this.u_DefaultKeyText = new System.Windows.Forms.Label();
			this.u_FixedDivider = new System.Windows.Forms.Panel();
			this.u_DefaultKeyImage = new System.Windows.Forms.PictureBox();
			this.u_SGTranslatedRoute = new Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl();
			this.u_SGAltRoute = new Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl();
			this.u_SGDirect = new Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl();
			this.u_TranslatedRoute = new Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl();
			this.u_AlternateRoute = new Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl();
			this.u_DirectRoute = new Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SingleRouteCtrl();
			((System.ComponentModel.ISupportInitialize)(this.u_DefaultKeyImage)).BeginInit();
			this.SuspendLayout();
			// 
			// u_Desc
			// 
			this.u_Desc.AccessibleDescription = null;
			this.u_Desc.AccessibleName = null;
			resources.ApplyResources(this.u_Desc, "u_Desc");
			this.u_Desc.BackColor = System.Drawing.SystemColors.Window;
			this.u_Desc.BackgroundImage = null;
			this.u_Desc.Font = null;
			this.u_Desc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_Desc.MultiLine = true;
			this.u_Desc.Name = "u_Desc";
			this.u_Desc.TruncatedToolTipText = null;
			this.u_Desc.UnTruncatedToolTipText = null;
			// 
			// label5
			// 
			this.label5.AccessibleDescription = null;
			this.label5.AccessibleName = null;
			resources.ApplyResources(this.label5, "label5");
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Font = null;
			this.label5.Name = "label5";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// u_EditClientAddressesLink
			// 
			this.u_EditClientAddressesLink.AccessibleDescription = null;
			this.u_EditClientAddressesLink.AccessibleName = null;
			this.u_EditClientAddressesLink.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.u_EditClientAddressesLink, "u_EditClientAddressesLink");
			this.u_EditClientAddressesLink.Font = null;
			this.u_EditClientAddressesLink.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.u_EditClientAddressesLink.Name = "u_EditClientAddressesLink";
			this.u_EditClientAddressesLink.ShowTruncatedTextToolTip = true;
			this.u_EditClientAddressesLink.TabStop = true;
			this.u_EditClientAddressesLink.ToolTip = null;
			this.u_EditClientAddressesLink.TruncatedToolTipText = null;
			this.u_EditClientAddressesLink.UnTruncatedToolTipText = null;
			this.u_EditClientAddressesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_EditClientAddressesLink_LinkClicked);
			// 
			// u_DefaultKeyText
			// 
			this.u_DefaultKeyText.AccessibleDescription = null;
			this.u_DefaultKeyText.AccessibleName = null;
			resources.ApplyResources(this.u_DefaultKeyText, "u_DefaultKeyText");
			this.u_DefaultKeyText.Font = null;
			this.u_DefaultKeyText.Name = "u_DefaultKeyText";
			// 
			// u_FixedDivider
			// 
			this.u_FixedDivider.AccessibleDescription = null;
			this.u_FixedDivider.AccessibleName = null;
			resources.ApplyResources(this.u_FixedDivider, "u_FixedDivider");
			this.u_FixedDivider.BackColor = System.Drawing.Color.Black;
			this.u_FixedDivider.BackgroundImage = null;
			this.u_FixedDivider.Font = null;
			this.u_FixedDivider.Name = "u_FixedDivider";
			// 
			// u_DefaultKeyImage
			// 
			this.u_DefaultKeyImage.AccessibleDescription = null;
			this.u_DefaultKeyImage.AccessibleName = null;
			resources.ApplyResources(this.u_DefaultKeyImage, "u_DefaultKeyImage");
			this.u_DefaultKeyImage.BackgroundImage = null;
			this.u_DefaultKeyImage.Font = null;
			this.u_DefaultKeyImage.Image = global::Obrotro.CMI.WIExt.Properties.Resources._000_DefaultCheckmark_h256;
			this.u_DefaultKeyImage.ImageLocation = null;
			this.u_DefaultKeyImage.Name = "u_DefaultKeyImage";
			this.u_DefaultKeyImage.TabStop = false;
			// 
			// u_SGTranslatedRoute
			// 
			this.u_SGTranslatedRoute.AccessibleDescription = null;
			resources.ApplyResources(this.u_SGTranslatedRoute, "u_SGTranslatedRoute");
			this.u_SGTranslatedRoute.BackgroundImage = null;
			this.u_SGTranslatedRoute.Default = false;
			this.u_SGTranslatedRoute.Font = null;
			this.u_SGTranslatedRoute.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.Direct;
			this.u_SGTranslatedRoute.Name = "u_SGTranslatedRoute";
			this.u_SGTranslatedRoute.RouteEnabled = false;
			// 
			// u_SGAltRoute
			// 
			this.u_SGAltRoute.AccessibleDescription = null;
			resources.ApplyResources(this.u_SGAltRoute, "u_SGAltRoute");
			this.u_SGAltRoute.BackgroundImage = null;
			this.u_SGAltRoute.Default = false;
			this.u_SGAltRoute.Font = null;
			this.u_SGAltRoute.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.Direct;
			this.u_SGAltRoute.Name = "u_SGAltRoute";
			this.u_SGAltRoute.RouteEnabled = false;
			// 
			// u_SGDirect
			// 
			this.u_SGDirect.AccessibleDescription = null;
			resources.ApplyResources(this.u_SGDirect, "u_SGDirect");
			this.u_SGDirect.BackgroundImage = null;
			this.u_SGDirect.Default = false;
			this.u_SGDirect.Font = null;
			this.u_SGDirect.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.Direct;
			this.u_SGDirect.Name = "u_SGDirect";
			this.u_SGDirect.RouteEnabled = false;
			// 
			// u_TranslatedRoute
			// 
			this.u_TranslatedRoute.AccessibleDescription = null;
			resources.ApplyResources(this.u_TranslatedRoute, "u_TranslatedRoute");
			this.u_TranslatedRoute.BackgroundImage = null;
			this.u_TranslatedRoute.Default = false;
			this.u_TranslatedRoute.Font = null;
			this.u_TranslatedRoute.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.Direct;
			this.u_TranslatedRoute.Name = "u_TranslatedRoute";
			this.u_TranslatedRoute.RouteEnabled = false;
			// 
			// u_AlternateRoute
			// 
			this.u_AlternateRoute.AccessibleDescription = null;
			resources.ApplyResources(this.u_AlternateRoute, "u_AlternateRoute");
			this.u_AlternateRoute.BackgroundImage = null;
			this.u_AlternateRoute.Default = false;
			this.u_AlternateRoute.Font = null;
			this.u_AlternateRoute.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.Direct;
			this.u_AlternateRoute.Name = "u_AlternateRoute";
			this.u_AlternateRoute.RouteEnabled = false;
			// 
			// u_DirectRoute
			// 
			this.u_DirectRoute.AccessibleDescription = null;
			resources.ApplyResources(this.u_DirectRoute, "u_DirectRoute");
			this.u_DirectRoute.BackgroundImage = null;
			this.u_DirectRoute.Default = false;
			this.u_DirectRoute.Font = null;
			this.u_DirectRoute.ImageID = Obrotro.CMI.WIExt.Resources.IconLibrary.ImageID.Direct;
			this.u_DirectRoute.Name = "u_DirectRoute";
			this.u_DirectRoute.RouteEnabled = false;
			// 
			// RoutePicture
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = null;
			this.Controls.Add(this.u_FixedDivider);
			this.Controls.Add(this.u_EditClientAddressesLink);
			this.Controls.Add(this.u_DefaultKeyImage);
			this.Controls.Add(this.u_DefaultKeyText);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.u_SGTranslatedRoute);
			this.Controls.Add(this.u_SGAltRoute);
			this.Controls.Add(this.u_SGDirect);
			this.Controls.Add(this.u_TranslatedRoute);
			this.Controls.Add(this.u_AlternateRoute);
			this.Controls.Add(this.u_DirectRoute);
			this.Controls.Add(this.u_Desc);
			this.Font = null;
			this.Name = "RoutePicture";
			((System.ComponentModel.ISupportInitialize)(this.u_DefaultKeyImage)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        private void u_EditClientAddressesLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // m_Framework is only assigned by the Framework setter, so that setter must be called
            // before the link is used.
            m_Framework.ExecuteICmiTask(SecureAccessEditPropertiesTask.Instance);
        }
	}
}
