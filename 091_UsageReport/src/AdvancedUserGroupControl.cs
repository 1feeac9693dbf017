/*
 * A WinForms page that edits one UserGroupSelection property of a report: users and groups are
 * picked in userGroupPicker, and two radio buttons set the isWinNT flag. The host sets
 * EditableObject and then EditableProperty, and the property setter loads any existing selection
 * into the picker and buttons. Validate rejects an empty pick; otherwise it writes a new
 * UserGroupSelection back through the same PropertyInfo.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;

using static global::UsageReport.UsageReport;

namespace UsageReport
{
	[Obrotro.CMI.ReportCentre.Interface.WizardDescription("UserGroupSelection_WizardName",
		"UserGroupSelection_WizardDescription",
		StepDescriptionID = "UserGroupSelection_WizardStepDescription")]
	[Obrotro.CMI.ReportCentre.Interface.EditorDescription("UserGroupSelection_EditorName",
		 "UserGroupSelection_EditorDescription")]
    public class AdvancedUserGroupControl : System.Windows.Forms.UserControl, ICustomUI, ICategoryDescriptor
	{ 
        private GroupBox radioGroup;
        private RadioButton providerNT;
        private RadioButton providerAD;
        private IReportType theReport;
        private PropertyInfo theReportProp;
        private UserGroupPicker userGroupPicker;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Provider flag that Validate passes into the new UserGroupSelection; it starts true, so a
        /// fresh control shows the NT button checked.
        /// </summary>
        private bool isWinNT = true;

		public AdvancedUserGroupControl()
		{
			InitializeComponent();
            // This must follow InitializeComponent, because the radio buttons are only created
            // there.
            if (isWinNT)
                providerNT.Checked = true;
            else
                providerAD.Checked = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AdvancedUserGroupControl));
            this.radioGroup = new System.Windows.Forms.GroupBox();
            this.providerAD = new System.Windows.Forms.RadioButton();
            this.providerNT = new System.Windows.Forms.RadioButton();
            this.userGroupPicker = new UserGroupPicker();
            this.radioGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioGroup
            // 
            this.radioGroup.AccessibleDescription = resources.GetString("radioGroup.AccessibleDescription");
            this.radioGroup.AccessibleName = resources.GetString("radioGroup.AccessibleName");
            this.radioGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioGroup.Anchor")));
            this.radioGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioGroup.BackgroundImage")));
            this.radioGroup.Controls.Add(this.providerAD);
            this.radioGroup.Controls.Add(this.providerNT);
            this.radioGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioGroup.Dock")));
            this.radioGroup.Enabled = ((bool)(resources.GetObject("radioGroup.Enabled")));
            this.radioGroup.Font = ((System.Drawing.Font)(resources.GetObject("radioGroup.Font")));
            this.radioGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioGroup.ImeMode")));
            this.radioGroup.Location = ((System.Drawing.Point)(resources.GetObject("radioGroup.Location")));
            this.radioGroup.Name = "radioGroup";
            this.radioGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioGroup.RightToLeft")));
            this.radioGroup.Size = ((System.Drawing.Size)(resources.GetObject("radioGroup.Size")));
            this.radioGroup.TabIndex = ((int)(resources.GetObject("radioGroup.TabIndex")));
            this.radioGroup.TabStop = false;
            this.radioGroup.Text = resources.GetString("radioGroup.Text");
            this.radioGroup.Visible = ((bool)(resources.GetObject("radioGroup.Visible")));
            // 
            // providerAD
            // 
            this.providerAD.AccessibleDescription = resources.GetString("providerAD.AccessibleDescription");
            this.providerAD.AccessibleName = resources.GetString("providerAD.AccessibleName");
            this.providerAD.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("providerAD.Anchor")));
            this.providerAD.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("providerAD.Appearance")));
            this.providerAD.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("providerAD.BackgroundImage")));
            this.providerAD.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("providerAD.CheckAlign")));
            this.providerAD.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("providerAD.Dock")));
            this.providerAD.Enabled = ((bool)(resources.GetObject("providerAD.Enabled")));
            this.providerAD.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("providerAD.FlatStyle")));
            this.providerAD.Font = ((System.Drawing.Font)(resources.GetObject("providerAD.Font")));
            this.providerAD.Image = ((System.Drawing.Image)(resources.GetObject("providerAD.Image")));
            this.providerAD.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("providerAD.ImageAlign")));
            this.providerAD.ImageIndex = ((int)(resources.GetObject("providerAD.ImageIndex")));
            this.providerAD.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("providerAD.ImeMode")));
            this.providerAD.Location = ((System.Drawing.Point)(resources.GetObject("providerAD.Location")));
            this.providerAD.Name = "providerAD";
            this.providerAD.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("providerAD.RightToLeft")));
            this.providerAD.Size = ((System.Drawing.Size)(resources.GetObject("providerAD.Size")));
            this.providerAD.TabIndex = ((int)(resources.GetObject("providerAD.TabIndex")));
            this.providerAD.Text = resources.GetString("providerAD.Text");
            this.providerAD.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("providerAD.TextAlign")));
            this.providerAD.Visible = ((bool)(resources.GetObject("providerAD.Visible")));
            this.providerAD.CheckedChanged += new System.EventHandler(this.providerAD_CheckedChanged);
            // 
            // providerNT
            // 
            this.providerNT.AccessibleDescription = resources.GetString("providerNT.AccessibleDescription");
            this.providerNT.AccessibleName = resources.GetString("providerNT.AccessibleName");
            this.providerNT.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("providerNT.Anchor")));
            this.providerNT.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("providerNT.Appearance")));
            this.providerNT.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("providerNT.BackgroundImage")));
            this.providerNT.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("providerNT.CheckAlign")));
            this.providerNT.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("providerNT.Dock")));
            this.providerNT.Enabled = ((bool)(resources.GetObject("providerNT.Enabled")));
            this.providerNT.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("providerNT.FlatStyle")));
            this.providerNT.Font = ((System.Drawing.Font)(resources.GetObject("providerNT.Font")));
            this.providerNT.Image = ((System.Drawing.Image)(resources.GetObject("providerNT.Image")));
            this.providerNT.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("providerNT.ImageAlign")));
            this.providerNT.ImageIndex = ((int)(resources.GetObject("providerNT.ImageIndex")));
            this.providerNT.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("providerNT.ImeMode")));
            this.providerNT.Location = ((System.Drawing.Point)(resources.GetObject("providerNT.Location")));
            this.providerNT.Name = "providerNT";
            this.providerNT.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("providerNT.RightToLeft")));
            this.providerNT.Size = ((System.Drawing.Size)(resources.GetObject("providerNT.Size")));
            this.providerNT.TabIndex = ((int)(resources.GetObject("providerNT.TabIndex")));
            this.providerNT.Text = resources.GetString("providerNT.Text");
            this.providerNT.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("providerNT.TextAlign")));
            this.providerNT.Visible = ((bool)(resources.GetObject("providerNT.Visible")));
            this.providerNT.CheckedChanged += new System.EventHandler(this.providerNT_CheckedChanged);
            // 
            // userGroupPicker
            // 
            this.userGroupPicker.AccessibleDescription = resources.GetString("userGroupPicker.AccessibleDescription");
            this.userGroupPicker.AccessibleName = resources.GetString("userGroupPicker.AccessibleName");
            this.userGroupPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("userGroupPicker.Anchor")));
            this.userGroupPicker.AutoScroll = ((bool)(resources.GetObject("userGroupPicker.AutoScroll")));
            this.userGroupPicker.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("userGroupPicker.AutoScrollMargin")));
            this.userGroupPicker.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("userGroupPicker.AutoScrollMinSize")));
            this.userGroupPicker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("userGroupPicker.BackgroundImage")));
            this.userGroupPicker.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("userGroupPicker.Dock")));
            this.userGroupPicker.Enabled = ((bool)(resources.GetObject("userGroupPicker.Enabled")));
            this.userGroupPicker.Font = ((System.Drawing.Font)(resources.GetObject("userGroupPicker.Font")));
            this.userGroupPicker.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("userGroupPicker.ImeMode")));
            this.userGroupPicker.ListDisplayName = Resources.GetString("UserGroupSelectionName");
            this.userGroupPicker.Location = ((System.Drawing.Point)(resources.GetObject("userGroupPicker.Location")));
            this.userGroupPicker.MultiSelect = true;
            this.userGroupPicker.Name = "userGroupPicker";
            this.userGroupPicker.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("userGroupPicker.RightToLeft")));
            this.userGroupPicker.Size = ((System.Drawing.Size)(resources.GetObject("userGroupPicker.Size")));
            this.userGroupPicker.TabIndex = ((int)(resources.GetObject("userGroupPicker.TabIndex")));
            this.userGroupPicker.Visible = ((bool)(resources.GetObject("userGroupPicker.Visible")));
            // 
            // AdvancedUserGroupControl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.userGroupPicker);
            this.Controls.Add(this.radioGroup);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "AdvancedUserGroupControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.radioGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		public void OnActivate()
		{
		}

        private NavigationHandler _allowNavigation;
        public event NavigationHandler AllowNavigation
        {
            // Synchronized on an instance accessor locks the control, so concurrent subscribe and
            // unsubscribe calls cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _allowNavigation += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _allowNavigation -= value;
            }
        }

        public PropertyInfo EditableProperty
        {
            set
            {
                this.theReportProp = value;

                // The property is stored before this check, so a rejected property is still kept
                // in theReportProp after the exception.
                if (theReportProp.PropertyType != typeof(UserGroupSelection))
                    throw new ArgumentException();

                // The existing value is loaded only if EditableObject was set first; a null value,
                // or one of another type, leaves the picker and flag unchanged.
                if (theReport != null)
                {
                    UserGroupSelection selection = theReportProp.GetValue(theReport, null) as UserGroupSelection;
                    if (selection != null)
                    {
                        userGroupPicker.AllObjects = selection.Selection;
                        isWinNT = selection.IsWinNT;
                        if (isWinNT)
                            providerNT.Checked = true;
                        else
                            providerAD.Checked = true;
                    }
                }
            }
        }

        public IReportType EditableObject
        {
            set { theReport = value; }
        }

        #region ICategoryDescriptor Members

        /// <summary>
        /// The control is its own category descriptor, which supplies Order.
        /// </summary>
        public ICategoryDescriptor Category
        {
            get
            {
                return this;
            }
        }
        #endregion

        public ValidationError Validate(IReportType toValidate)
        {
            // at least one Selection
            if(userGroupPicker.AllObjects == null || userGroupPicker.AllObjects.Count == 0)
                return new ValidationError(null, Resources.GetString("ErrorNoUserSelected"));

            // The selection is written only after the non-empty check passes; a null return tells
            // the caller the page is valid.
            UserGroupSelection selection = new UserGroupSelection(userGroupPicker.AllObjects, isWinNT);
            theReportProp.SetValue(theReport, selection, null);
            return null;
        }

        #region ICategoryDescriptor Members


        public int Order
        {
            get
            {
                return 35;
            }
        }


        #endregion

        /// <summary>
        /// Each handler runs whenever its own button's checked state changes.
        /// </summary>
        private void providerNT_CheckedChanged(object sender, EventArgs e)
        {
            this.isWinNT = true;
        }

        private void providerAD_CheckedChanged(object sender, EventArgs e)
        {
            this.isWinNT = false;
        }



	}
}
