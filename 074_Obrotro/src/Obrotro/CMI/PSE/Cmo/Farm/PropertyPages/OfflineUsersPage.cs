/*
 * A farm property page for editing the OfflineUsers identity collection of the FarmPropertyModel
 * through a UserGroupControl. The constructor starts the control with an empty collection.
 * CreateBindings adds a domain user picker and a local picker for the farm, creates a
 * UserVerifier, and subscribes to list changes. PageActivate loads the model's users and sets a
 * loaded flag. PostSyncValidate writes the control's collection back only when that flag is set.
 * The page is offered only when farm settings are editable and ApplicationStreaming is supported
 * for the model's edition.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
	/// <summary>
	/// Offline Users page.
	/// </summary>
	public class OfflineUsersPage : ValidatingPageBase
	{
		#region Properties 

		/// <summary>
		/// The page id.
		/// </summary>
		// PSE:OfflineAccess:OfflineUsersPage = Offline Users Page
		public static new string Id
		{
			// Hides the base Id with the fixed page key that the constructor passes to the base
			// class.
			get
			{
				return "PSE:OfflineAccess:OfflineUsersPage";
			}
		}
		#endregion Properties 

		#region Constructors 

		/// <summary>
		/// Constructor.
		/// </summary>
		public OfflineUsersPage()
			:
			base(Id)
		{
			InitializeComponent();

			// This empty collection is replaced in PageActivate. Until then it must not reach the
			// model, which is why m_userGroupControlLoaded exists.
			userGroupControl.AllObjects		= new CollectionOfIIdentity();
			userGroupControl.ListDisplayName = Services.ResString.GetGlobal("$ConfiguredUsers");

			u_icon.Image = Services.ResIcon.GetCachedImage(Core.Resources.IconId.Warning,
				Core.Resources.IconType.Warning,
				Core.Resources.IconColorDepth.Color8);

		}
		#endregion Constructors 

		#region Methods 
		/// <summary>
		/// Creates the data model binding "contract" for each
		/// UI control that this page needs to manage when
		/// BindDataModel() is called.
		/// </summary>
		protected override DataSourceBindings CreateBindings()
		{
			FarmCmo     farm = ((FarmPropertyModel)DataModel).Farm;

			// The pickers and the verifier both need the Farm of the data model, so they are built
			// here and not in the constructor.
			userGroupControl.ObjectPickerCollection = CreateObjectPickers(farm, userGroupControl);
			m_userVerifier = new UserVerifier(farm);

			// Changes are only observed after this subscription. Assigning AllObjects in
			// PageActivate is how the page loads the list.
			userGroupControl.UsersListChanged += OnUsersListChanged;

			return base.CreateBindings();
		}

		/// <summary>
		/// Creates two pickers: an NT picker and a Local Users/Groups picker
		/// </summary>
		private static CollectionOfIObjectPicker CreateObjectPickers(FarmCmo farm, UserGroupControl ugc)
		{
			CollectionOfIObjectPicker   pickers = new CollectionOfIObjectPicker();
			IMAUserPicker               specificUserPicker = new IMAUserPicker(farm, ugc);

			specificUserPicker.DisplayName = Services.ResString.GetGlobal("$UserPicker_NtDomain");
			pickers.Add(specificUserPicker);


			// The local picker uses farm.Extension and allows more than one selection. The domain
			// picker is added first.
			LocalObjectPicker           localPicker = new LocalObjectPicker(farm.Extension, ugc);

			localPicker.MultiSelect = true;
			localPicker.DisplayName = Services.ResString.GetGlobal("$UserPicker_Microsoft");

			pickers.Add(localPicker);


			return pickers;
		}

		/// <summary>
		/// Populates list of user accounts options being a member of the
		/// current offline access group.
		/// </summary>
		public override void PageActivate(EditorNavigation navigation)
		{
			FarmPropertyModel   model = (FarmPropertyModel)DataModel;

			userGroupControl.AllObjects = model.OfflineUsers;

			// Once this is set, every later PostSyncValidate writes the control's collection into
			// the model.
			m_userGroupControlLoaded = true;

			base.PageActivate(navigation);
		}

		/// <summary>
		/// Stores the configured users in the data model once the list has been loaded.
		/// </summary>
		protected override bool PostSyncValidate()
		{
			// If the page was never activated, the model keeps its own OfflineUsers rather than
			// receiving the empty collection from the constructor.
			if (m_userGroupControlLoaded)
			{
				FarmPropertyModel   model = (FarmPropertyModel)DataModel;

				model.OfflineUsers = userGroupControl.AllObjects;
			}

			return base.PostSyncValidate();
		}

		/// <summary>
		/// Raised when a change in the users list occurs.
		/// </summary>
		private void OnUsersListChanged(object sender, EventArgs e)
		{
			CollectionOfIIdentity   identityCollection = userGroupControl.AllObjects;

			// verify users
			if(!m_userVerifier.VerifyUsers(identityCollection))
			{
				m_userVerifier.ShowError(this, CtxButton.OK);
			}

			userGroupControl.AllObjects = identityCollection;

			IsDirty = true;
		}

		/// <summary>
		/// Returns true if this page can manage offline sessions.
		/// </summary>
		public override bool CanIncludePage(IDataModel dataModel)
		{
			if (dataModel == null)
			{
				throw new ArgumentNullException("dataModel");
			}

			// The casts throw if dataModel does not implement IUseFarmSettings or
			// ISupportEditionChecks.
			if (!((IUseFarmSettings)dataModel).CanEditSettings)
			{
				return false;
			}

			return LicensableFeature.ApplicationStreaming.IsSupportedOn(
				((ISupportEditionChecks)dataModel));
		}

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::Obrotro.CMI.PSE.Cmo.Farm.PropertyPages.OfflineUsersPage));
			this.instructionsLinkLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
			this.userGroupControl = new Obrotro.CMI.CmiLib.CustomControls.UserGroupControl.UserGroupControl();
			this.numberOfUsersLinkLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
			this.u_icon = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_icon)).BeginInit();
			this.SuspendLayout();
			// 
			// instructionsLinkLbl
			// 
			resources.ApplyResources(this.instructionsLinkLbl, "instructionsLinkLbl");
			this.instructionsLinkLbl.Name = "instructionsLinkLbl";
			this.instructionsLinkLbl.TabStop = true;
			this.instructionsLinkLbl.UseCompatibleTextRendering = true;
			// 
			// userGroupControl
			// 
			resources.ApplyResources(this.userGroupControl, "userGroupControl");
			this.userGroupControl.MultiSelect = true;
			this.userGroupControl.Name = "userGroupControl";
			// 
			// numberOfUsersLinkLbl
			// 
			resources.ApplyResources(this.numberOfUsersLinkLbl, "numberOfUsersLinkLbl");
			this.numberOfUsersLinkLbl.Name = "numberOfUsersLinkLbl";
			this.numberOfUsersLinkLbl.TabStop = true;
			this.numberOfUsersLinkLbl.UseCompatibleTextRendering = true;
			// 
			// u_icon
			// 
			resources.ApplyResources(this.u_icon, "u_icon");
			this.u_icon.Name = "u_icon";
			this.u_icon.TabStop = false;
			// 
			// OfflineUsersPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.u_icon);
			this.Controls.Add(this.numberOfUsersLinkLbl);
			this.Controls.Add(this.userGroupControl);
			this.Controls.Add(this.instructionsLinkLbl);
			this.Name = "OfflineUsersPage";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Methods 

		#region Fields 
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Core.CommonUI.Controls.HelpLinkLabel instructionsLinkLbl;
		private UserGroupControl userGroupControl;
		private Core.CommonUI.Controls.HelpLinkLabel numberOfUsersLinkLbl;
		private System.Windows.Forms.PictureBox u_icon;
		/// <summary>
		/// User object verifier.
		/// </summary>
		private UserVerifier        m_userVerifier;
		/// <summary>
		/// False until PageActivate has loaded the model's users into userGroupControl, and never
		/// reset afterwards.
		/// </summary>
		private bool                m_userGroupControlLoaded;
		#endregion Fields 
	}
}
