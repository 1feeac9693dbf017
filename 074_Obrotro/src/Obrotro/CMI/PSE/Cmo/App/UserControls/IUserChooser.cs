using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;

using Obrotro.CMI.CmiInterface;              // for CollectionOfIObjectPicker

namespace Obrotro.CMI.PSE.Cmo.App.UserControls
{
    /// <summary>
    /// Interface for user control used in Publish Dialog, and in User Chooser.
    /// </summary>
    public interface IUserChooser
    {
        /// <summary>
        /// Create the bindings beween app and control. 
        /// NOTE: This control is associated with the AppCmo, not the AppDataModel. This 
        /// is because the Users and User Grup list has been customized for this control only. 
        /// 
        /// On commit, this control will set the appropriate values in the Users and UserGroups data model object.
        /// </summary>
        /// <param name="appCmoBindings">The bindings.</param>
        /// <param name="dataModel">The data model.</param>
        void CreateBindings(DataSourceBindings appCmoBindings, AppDataModel dataModel);

        /// <summary>
        /// Update control from the model
        /// </summary>
        void UpdateFromModel();

        /// <summary>
        /// Set the object pickers. The object pickers can be different from the server to the app, so we need to support two sets.
        /// </summary>
        /// <param name="pickers">The pickers.</param>
        void SetObjectPickers(CollectionOfIObjectPicker pickers);

        /// <summary>
        /// Method that commits the edits to the data model.
        /// </summary>
        /// <param name="showUI">if set to <c>true</c> [show UI].</param>
        /// <returns>True if all fields are valid</returns>
        bool CommitToModel(bool showUI);

        /// <summary>
        /// The IsVisible determines if this control is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        bool IsVisible { get; set; }

        /// <summary>
        /// Raised when part of the data model changes.
        /// </summary>
        event EventHandler UsersListChanged;
    }
}
