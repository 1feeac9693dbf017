using System.Windows.Forms;
using System.Collections.ObjectModel;

using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Admin.View;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Admin.Model
{
    // Defines what we need from a model to be used by the controls in the wizard and properties page
    public interface IAdminModel 
    {
        // Farm
        FarmCmo Farm
        {
            get;
        }

        // email address
        string Email
        {
            get;
            set;
        }

        // phone number for SMS
        string SmsNumber
        {
            get;
            set;
        }

        // gateway for sending messages to SMS
        string SmsGateway
        {
            get;
            set;
        }

        // Just a utility func to get all the general/common information from the model
        // The ReadOnlyCollection will have the Normal Gateway followed by all the other
        // gateways.
        ReadOnlyCollection<string> AllGateways
        {
            get;
        }

        // Is this admin enabled for PSE?
        bool AdminEnabled
        {
            get;
            set;
        }

        // Permission type
        PrivilegeType PermissionType
        {
            get;
            set;
        }

        // Root Folder: We need to the change the checked status of check boxes that are programatically set on the root node. (Like when someone checks one of the other boxes)
        TreeNode RootFolder
        {
            get;
            set;
        }

        PermissionDictionary DefaultCustomPrivs
        {
            get;
        }
    }

    // Defines what we need for the Admin Properties Page model
    // PagerManager is needed so we can tell the pages to refresh
    // SupportEditionChecks is needed so we can call CheckEdition
    public interface IAdminPropertiesModel : IAdminModel, 
        IPageManager,
        IDataModel,
        ISupportEditionChecks 
    {
        // Even if permissions can be edited, we don't allow that for this admin
        bool AllPagesViewOnly
        {
            get;
        }

        // This admin (who is not this user and a multi-administrator can have its permissions edited
        // They can not modfiy their general and they can't modify their notification
        bool PermissionsPageViewOnly 
        {
            get;
            // Unlike AllPagesViewOnly, this is settable, so the permissions page's view-only state
            // can change after the model is created.
            set;
        }

        /// <summary>
        /// The view is held through a settable property, so it can be attached or replaced after
        /// the model exists.
        /// </summary>
        IAdminPropertiesView View 
        {
            get;
            set;
        }
    }

    // Defines what we need for the Admin wizard model
    public interface IAdminWizardModel : IAdminModel
    {
        // commits changes
        void Commit();
    }
}
