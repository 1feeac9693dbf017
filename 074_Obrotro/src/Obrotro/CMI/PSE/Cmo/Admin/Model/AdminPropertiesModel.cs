/*
 * Edits the properties of a single AdminCmo. The constructor takes the farm from the admin and
 * copies its values in through Initialize. Commit first has the view push its UI state into the
 * model, then writes the values back to the same cmo and saves it. Read-only flags are derived
 * from the farm's privilege and the admin's permission type. Dispose releases the attached view.
 * View must be set before Commit.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Admin.View;
using System.Collections.ObjectModel;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Cmo.Farm;

#region AdminPropertyModel
namespace Obrotro.CMI.PSE.Cmo.Admin.Model
{
    public class AdminPropertiesModel : AdminModel, IAdminPropertiesModel
    {
        private AdminCmo m_cmo;
        private IAdminPropertiesView m_view;

        /// <summary>
        /// A null admin passes a null farm to the base, and Initialize then throws
        /// ArgumentNullException.
        /// </summary>
        public AdminPropertiesModel(AdminCmo admin) : base(admin == null ? null : admin.Farm)
        {
            m_cmo = admin;
            Initialize(admin);
        }

        public bool AllPagesViewOnly
        {

            get
            {
                // Any farm privilege other than FullAdmin makes every page read-only.
                return (this.Farm.Privilege != PrivilegeType.FullAdmin);
            }
            // The value is always computed, so assignments are ignored.
            set { }
        }

        public bool PermissionsPageViewOnly
        {
            get
            {
                // The permissions page is editable only when the farm privilege is FullAdmin and
                // the admin is CustomAdmin. A FullAdmin farm editing a ViewOnly admin still gets
                // true here.
                return (AllPagesViewOnly || this.PermissionType != PrivilegeType.CustomAdmin);
            }
            set { }
        }

        /// <summary>
        /// The cmo's current permissions serve as the default set for custom admins.
        /// </summary>
        public override PermissionDictionary DefaultCustomPrivs
        {
            get { return m_cmo.Permissions; }
        }

        public AdminCmo TheAdmin
        {
            get { return m_cmo; }
        }

        /// <summary>
        /// Writes the data to the cmo.
        /// </summary>
        public void Commit()
        {
            // UpdateModel must come first so that WriteOutCmo copies the user's latest edits
            // rather than the values loaded at construction.
            m_view.UpdateModel();
            WriteOutCmo(m_cmo);
        }

        public void Rollback()
        {
        }

        public void CommitSucceeded()
        {
        }

        /// <summary>
        /// When the user cancels a control in the UI, they usually want to cancel their changes. But if we launched
        /// an external application, those changes will not be canceled. So roll back if requested.
        /// </summary>
        public void UserCanceled(bool rollback)
        {
            if (rollback)
            {
                Rollback();
            }
        }

        public void DialogCanceled()
        {
            // Asks the cmo to refresh when the whole dialog is cancelled.
            m_cmo.Refresh();
        }

        #region IAdminPropertyModel Members

        public void CreatePageList(IPropertyDialog editor)
        {
        }

        public void OnClose()
        {

        }

        public bool SupportsEdition(EditionVersion edition)
        {
            return TheAdmin.SupportsEdition(edition);
        }

        public ReadOnlyCollection<PageBase> PageList
        {
            get { throw new NotImplementedException("Method not implemented."); }
        }

        public event EventHandler PageListChanged
        {
            add { }
            remove { }
        }

        public IAdminPropertiesView View
        {
            get { return m_view; }
            set { m_view = value; }
        }

        public string ObjectName
        {
            get { return TheAdmin.Name; }
        }

        public event EventHandler ObjectNameChanged
        {
            add { }
            remove { }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The view is disposed only on an explicit Dispose call, never from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_view != null)
            {
                m_view.Dispose();
            }
        }

        ~AdminPropertiesModel()
        {
            Dispose(false);
        }

        #endregion
    }
}
#endregion
