/*
 * Lets the user pick one of three privilege levels with radio buttons and clear an admin flag with
 * a checkbox, and exposes both choices as properties. Changing the radio selection marks the page
 * dirty, has the folder library recompute permissions from the view's root folder and the model's
 * default custom privileges, and pushes the new type to the AdminView. Any failure in that step is
 * shown in an error dialog and does not propagate. The parameterless constructor builds the
 * controls and groups each radio button with its labels; the two-argument constructor adds the
 * controller and view, and when they are absent the type change only sets the dirty flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Cmo.Admin;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    internal partial class PrivTypePage : PageBase
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and TypeChanged then skips the
        /// permission recalculation.
        /// </summary>
        private IAdminController m_controller;
        /// <summary>
        /// Source of the root folder and default custom privileges for the recalculation, and the
        /// target of the PrivType update.
        /// </summary>
        private AdminView m_view;

        // perform one time initialization
        public PrivTypePage()
        {
            InitializeComponent();
            Obrotro.CMI.PSE.Core.Classes.ButtonHandler.HookAllButtons(this);
            // label1 is left without an accessible name; the other three take theirs from their
            // displayed text.
            label2.AccessibleName = label2.UText;
            label3.AccessibleName = label3.UText;
            label4.AccessibleName = label4.UText;

            // Each group ties one radio button's Checked state, through RadioButtonToTabStop, to
            // the labels chained after it; the custom button governs two labels.
            UIController controller = new UIController();
            controller.Add(u_viewButton, "Checked",
                UIController.Delegates.RadioButtonToTabStop)
                .Add(label1);
            controller.Add(u_fullButton, "Checked",
                UIController.Delegates.RadioButtonToTabStop)
                .Add(label2);
            controller.Add(u_customButton, "Checked",
                UIController.Delegates.RadioButtonToTabStop)
                .Add(label3)
                .Add(label4);
            // Runs after all three groups are registered.
            controller.InitializeController();
        }
        public PrivTypePage(IAdminController controller, AdminView view)
            : this()
        {
            m_controller = controller;
            m_view = view;
        }

        // properties

        public PrivilegeType PermissionType
        {
            get
            {
                // With no button checked, the getter falls through to the enum's default value.
                if (u_viewButton.Checked)
                    return PrivilegeType.ReadOnly;
                else if (u_fullButton.Checked)
                    return PrivilegeType.Full;
                else if (u_customButton.Checked)
                    return PrivilegeType.Custom;
                return default(PrivilegeType);
            }
            set
            {
                // Values other than the three named ones leave the buttons as they are; a value
                // that changes the selection raises CheckedChanged and so runs TypeChanged.
                PrivilegeType type = value;
                if (type == PrivilegeType.ReadOnly)
                    u_viewButton.Checked = true;
                else if (type == PrivilegeType.Full)
                    u_fullButton.Checked = true;
                else if (type == PrivilegeType.Custom)
                    u_customButton.Checked = true;
            }
        }

        /// <summary>
        /// Inverted view of the checkbox: true means the disable box is unchecked.
        /// </summary>
        public bool AdminEnabled
        {
            get
            {
                return !u_disableAdmin.Checked;
            }
            set
            {
                u_disableAdmin.Checked = !value;
            }
        }

        // event handlers

        private void u_viewButton_CheckedChanged(object sender, EventArgs e)
        {
            // Moving the selection raises CheckedChanged on both the cleared and the newly checked
            // button, so TypeChanged can run more than once per change.
            TypeChanged();
        }

        private void u_customButton_CheckedChanged(object sender, EventArgs e)
        {
            TypeChanged();
        }

        private void u_fullButton_CheckedChanged(object sender, EventArgs e)
        {
            TypeChanged();
        }

        private void TypeChanged()
        {
            try
            {
                PrivilegeType type = this.PermissionType;
                // Set before the recalculation, so the page counts as changed even if the
                // recalculation then throws.
                IsDirty = true;

                // recalc the permissions in the folder library if necessary
                if (m_controller != null)
                    FolderLibrary.RecalcPermissions(this.PermissionType,
                        m_view.PermissionsPage.RootFolder,
                        m_view.Model.DefaultCustomPrivs);

                // update the view controls
                if (m_view != null)
                    m_view.PrivType = type;
            }
            catch (System.Exception thrown)
            {
                // treat any error as nonfatal
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(
                    this, thrown,
                    ResString.Get(PSESubsystem.CMOADMIN,
                        "$FailedChangeTypeText"),
                    ResString.Get(PSESubsystem.CMOADMIN,
                        "$FailedChangeTypeTitle"));
            }
        }

        private void u_disableAdmin_CheckedChanged(object sender, EventArgs e)
        {
            // Any toggle of the checkbox only marks the page changed.
            IsDirty = true;
        }
    }
}
