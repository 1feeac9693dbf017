/*
 * Collects the choices made in the add-administrator wizard and turns them into new administrator
 * records for one farm. The constructor decides whether the local-administrators option is offered
 * and seeds the base model with a fresh AdminCmo. The view reads and writes SelectedUsers,
 * ShowLocalAdmins and AddLocalAdmins through bindings, then calls Commit. Commit builds one
 * AdminCmo per selected identity, adds one local-admins entry if requested, and writes them all in
 * a single WriteOutCmo call.
 */
using System.Collections.Generic;

using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Cmo.Admin.View;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;

namespace Obrotro.CMI.PSE.Cmo.Admin.Model
{
    public class AdminWizardModel : AdminModel, IAdminWizardModel
    {
        #region Implementation
        /// <summary>
        /// Starts as an empty collection rather than null, so Commit with nothing selected loops
        /// over no users; assigning null through the setter would make Commit's foreach throw.
        /// </summary>
        CollectionOfIIdentity m_selectedUsers = new CollectionOfIIdentity();
        bool m_showLocalAdmins;
        bool m_addLocalAdmins;
        public AdminWizardModel(Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm)
            : base(farm)
        {
            // The option is shown only when the farm has no local admins added yet, so it is
            // hidden once they exist.
            ShowLocalAdmins = !AdminCmo.FarmHasLocalAdminsAdded(farm);

            AdminCmo admin = AdminCmo.CreateNew(farm);
            Initialize(admin);
        }
        #endregion
        #region Overriden Methods
        public override PermissionDictionary DefaultCustomPrivs
        {
            get
            {
                // A new dictionary holding only the Save task is built on every read, so changing
                // one returned dictionary does not affect later reads.
                return new PermissionDictionary()
                {
                    { AdminTask.Save }
                };
            }
        }
        #endregion
        #region IAdminWizardModel Members
        public CollectionOfIIdentity SelectedUsers
        {
            get
            {
                return m_selectedUsers;
            }
            set
            {
                m_selectedUsers = value;
            }
        }
        public bool ShowLocalAdmins
        {
            get
            {
                return m_showLocalAdmins;
            }
            set
            {
                m_showLocalAdmins = value;
            }
        }
        public bool AddLocalAdmins
        {
            get
            {
                return m_addLocalAdmins;
            }
            set
            {
                m_addLocalAdmins = value;
            }
        }
        #endregion
        #region AdminModel Members
        public void Commit()
        {
            List<AdminCmo> accountsToAdd = new List<AdminCmo>();

            // Add selected users
            foreach (IIdentity selectedUser in SelectedUsers)
            {
                UserAccount account = UserAccount.FromIdentity(selectedUser);

                AdminCmo admin = AdminCmo.CreateNew(this.Farm, account.ID);
                admin.AAType = IMAUserPicker.GetAAType(account);
                admin.UserType = IMAUserPicker.GetUserType(account);
                accountsToAdd.Add(admin);
            }

            // Add local admin flag if selected
            if (AddLocalAdmins == true)
            {
                AdminCmo localAdmins = AdminCmo.CreateNewLocalAdmins(Farm);
                accountsToAdd.Add(localAdmins);
            }

            // Example: two selected users with AddLocalAdmins true give an array of three entries,
            // with the local-admins entry last; no users and no flag give an empty array.
            WriteOutCmo(accountsToAdd.ToArray());
        }
        #endregion
    }
}
