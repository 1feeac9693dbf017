/*
 * A modal dialog lets the user pick a single user or group from one or more farms and returns it
 * through Identity as a SimpleUser. Both data constructors chain to the parameterless one, so the
 * controls exist before the farms are stored. They then build a list of pickers and give it to the
 * selection control. The selection event turns the OK button on or off, and Identity wraps
 * whatever the control currently holds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Farm.Dialogs
{
    [SuppressUTOnField(Core.Classes.UTTypes.Framework, "Framework users pages are wrong", "u_selectedObject")]
    public class SingleUserChooserForm : Form
    {
        /// <summary>
        /// Every element must be a FarmCmo, because CreateObjectPickers casts each item to that
        /// type.
        /// </summary>
        private CollectionOfICmo m_farms;

        private IContainer components;
        private Button u_ok;
        private Button u_cancel;
        private Obrotro.CMI.CmiLib.CustomControls.SingleSelectUserGroupControl.SingleSelectUserGroupControl u_singleUser;
        private Panel panel1;

        /// <summary>
        /// This Form is specially for Permissions Order.  It will not return any DataSources.  Will not return any "AllUsers" perms
        /// </summary>
        public SingleUserChooserForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the buttons it hooks already exist.
            ButtonHandler.HookAllButtons(this);
        }
        public SingleUserChooserForm(CollectionOfICmo farms)
            : this()
        {
            m_farms = farms;
            // m_farms must be assigned first, since CreateObjectPickers iterates it.
            u_singleUser.ObjectPickerCollection = CreateObjectPickers();
        }

        public SingleUserChooserForm(FarmCmo farm)
            : this()
        {
            // create this collection of farms just to avoid having to overload this more than intended
            m_farms = new CollectionOfICmo();
            m_farms.Add(farm);
            u_singleUser.ObjectPickerCollection = CreateObjectPickers();
        }

        public SimpleUser Identity
        {
            get
            {
                // Builds a new SimpleUser from the control's current selection each time it is
                // read.
                return new SimpleUser(u_singleUser.SelectedObject);
            }
        }

        /// <summary>
        /// Two farms give two farm-named domain pickers plus one local picker, three in total. One
        /// farm gives one generically named picker plus the local picker. An empty collection gives
        /// an empty list with no local picker, because the extension stays null.
        /// </summary>
        private CollectionOfIObjectPicker CreateObjectPickers()
        {
            CollectionOfIObjectPicker searchStrategy = new CollectionOfIObjectPicker();

            Extension extension = null;

            foreach (ICmo icmo in m_farms)
            {
                FarmCmo farm = (FarmCmo)icmo;
                // Only the first farm's Extension is kept, and it feeds the single local picker
                // added after the loop.
                if (extension == null)
                {
                    extension = farm.Extension;
                }

                IMAUserPicker picker = new IMAUserPicker(farm, false);
                picker.HideAAType(AATypeFilter.LocalServers);

                // Only call it by the FarmName if we are querying access to multiple farms.
                if (m_farms.Count > 1)
                {
                    picker.DisplayName = Services.ResString.GetGlobal("$UserPicker_NtDomain_FarmSpecific", farm.Name);
                }
                else
                {
                    picker.DisplayName = Services.ResString.GetGlobal("$UserPicker_NtDomain");
                }

                searchStrategy.Add(picker);
            }

            if (extension != null)
            {
                LocalObjectPicker localPicker = new LocalObjectPicker(extension);
                localPicker.MultiSelect = false;
                localPicker.DisplayName = Services.ResString.GetGlobal("$UserPicker_Microsoft");
                searchStrategy.Add(localPicker);
            }

            return searchStrategy;
        }

        private void u_singleUser_ObjectSelectedEvent(object sender,
            Obrotro.CMI.CmiLib.CustomControls.SingleSelectUserGroupControl.SingleSelectUserGroupControl.SingleObjectSelectedEventArgs e)
        {
            // OK stays usable only while a selection exists.
            u_ok.Enabled = !(u_singleUser.SelectedObject == null);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SingleUserChooserForm));
            this.u_ok = new Button();
            this.u_cancel = new Button();
            this.u_singleUser = new Obrotro.CMI.CmiLib.CustomControls.SingleSelectUserGroupControl.SingleSelectUserGroupControl();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ok
            // 
            resources.ApplyResources(this.u_ok, "u_ok");
            this.u_ok.DialogResult = DialogResult.OK;
            this.u_ok.Name = "u_ok";
            this.u_ok.UseVisualStyleBackColor = true;
            // 
            // u_cancel
            // 
            resources.ApplyResources(this.u_cancel, "u_cancel");
            this.u_cancel.DialogResult = DialogResult.Cancel;
            this.u_cancel.Name = "u_cancel";
            this.u_cancel.UseVisualStyleBackColor = true;
            // 
            // u_singleUser
            // 
            resources.ApplyResources(this.u_singleUser, "u_singleUser");
            this.u_singleUser.Name = "u_singleUser";
            this.u_singleUser.ObjectSelectedEvent += new EventHandler<Obrotro.CMI.CmiLib.CustomControls.SingleSelectUserGroupControl.SingleSelectUserGroupControl.SingleObjectSelectedEventArgs>(this.u_singleUser_ObjectSelectedEvent);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_ok);
            this.panel1.Controls.Add(this.u_cancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // SingleUserChooserForm
            // 
            this.AcceptButton = this.u_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.u_cancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.u_singleUser);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SingleUserChooserForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
