/*
 * Assembles the property pages for editing an administrator and binds them to an admin model.
 * AdminView creates the privilege-type and permissions pages, plus an alert contact page only when
 * the farm reports an RM server, and maps model properties to page properties by name.
 * AdminPropertiesView adds those pages to a property dialog, drives view-only mode and
 * synchronises the pages with the model on request. Both follow the dispose pattern, releasing the
 * pages they created.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Admin.Model;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
	public abstract class AdminView : IAdminView, IDisposable
	{
        internal AlertContactPage AlertContactPage { get { return m_alertContactPage; } set { m_alertContactPage = value; } }
        internal PrivTypePage PrivTypePage { get { return m_privTypePage; } set { m_privTypePage = value; } }
        internal PermissionsPage PermissionsPage { get { return m_permissionsPage; } set { m_permissionsPage = value; } }
        internal IAdminModel Model { get { return m_model; } }
        protected DataSourceBindings Bindings { get { return m_bindings; } set { m_bindings = value; } }
        private DataSourceBindings m_bindings;
        private AlertContactPage m_alertContactPage;
        private PrivTypePage m_privTypePage;
        private PermissionsPage m_permissionsPage;
        private IAdminModel m_model;

        /// <summary>
        /// The model must be stored first because PermissionsPage is built from Model.Farm. The
        /// page's root folder is handed to the model before any bindings are set up.
        /// </summary>
        protected void Initialize(IAdminModel model, IAdminController controller)
        {
            m_model = model;
            PrivTypePage = new PrivTypePage(controller, this);
            PermissionsPage = new PermissionsPage(controller, Model.Farm);
            Model.RootFolder = PermissionsPage.RootFolder;

            Bindings = new DataSourceBindings(Model);
            Bindings.Add("PermissionType", PrivTypePage, "PermissionType");
            Bindings.Add("AdminEnabled", PrivTypePage, "AdminEnabled");
            // Without an RM server there is no alert contact page and no email or SMS bindings, so
            // AlertContactPage stays null and later code checks for that.
            if (Model.Farm.IsRmServerPresentInFarm)
            {
                AlertContactPage = new AlertContactPage(controller, model.AllGateways);
                Bindings.Add("Email", AlertContactPage, "AdminEmail");
                Bindings.Add("SmsNumber", AlertContactPage, "SmsNumber");
                Bindings.Add("SmsGateway", AlertContactPage, "SmsGateway");
            }

        }

        public virtual PrivilegeType PrivType
        {
            get { return PrivTypePage.PermissionType; }
            set
            {
                PrivTypePage.PermissionType = value;
                // Only Custom makes the permissions tree editable.
                PermissionsPage.ReadOnly = !(value == PrivilegeType.Custom);
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Pages are released only from Dispose, not from the finalizer; a null page means it was
        /// never created.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
				if( m_alertContactPage != null )
                    m_alertContactPage.Dispose();
                if (m_privTypePage != null)
                    m_privTypePage.Dispose();
                if (m_permissionsPage != null)
                    m_permissionsPage.DisposeForReal(); // Unfortunate hack to get around holding onto PermissionsPage
            }
        }

        ~AdminView()
        {
            Dispose(false);
        }
        #endregion
    }

	public class AdminPropertiesView : AdminView, IAdminPropertiesView
	{
        protected IAdminPropertiesModel PropModel { get { return Model as IAdminPropertiesModel; } }

		public AdminPropertiesView(IPropertyDialog dialog)
		{
			m_dialog = dialog;
		}

		public void Initialize(IAdminPropertiesModel model)
		{
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}
		    // The view is attached to the model before the shared setup runs.
		    model.View = this;
            Initialize(model, new AdminController());
            Bindings.Add("PermissionsPageViewOnly", PermissionsPage, "ReadOnly");
            // Pages are added in order: alert contact (if any), privilege type, then permissions.
            if (this.AlertContactPage != null)
            {
                m_dialog.AddPage(AlertContactPage);
            }
            m_dialog.AddPage(PrivTypePage);
            m_dialog.AddPage(PermissionsPage);
			ViewOnly = model.AllPagesViewOnly; 

		}

		/// <summary>
		/// Disables the alert contact and privilege type pages; the permissions page's read-only
		/// state comes from its own binding.
		/// </summary>
		public bool ViewOnly
		{
			set
			{
                if( this.AlertContactPage != null )
    				AlertContactPage.Enabled = !value;
				PrivTypePage.Enabled = !value;
			}
		}

        public void UpdateModel()
        {
            // Marshals to the dialog's UI thread when called from another thread, then syncs the
            // bindings in both directions.
            if (((Control)m_dialog).InvokeRequired)
            {
                ((Control)m_dialog).Invoke(new MethodInvoker(UpdateModel));
                return;
            }
            Bindings.SyncAllData(Sync.Both);
        }

	    protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private readonly IPropertyDialog m_dialog;
	}
}
