/*
 * Lets the user pick the database connection for a report property, either from those in
 * DBConnectionCache or by building a new one in the OLE DB Data Links dialog, which is driven
 * late-bound through reflection. Every radio, combo and text change funnels into UpdateState.
 * UpdateState writes the chosen DatabaseConnection to m_Property on m_Object, refreshes the
 * details list and raises AllowNavigation to enable or disable Next. EditableProperty and
 * EditableObject must both be set before the control loads, or OnLoad throws. Connection strings
 * are kept encrypted and are decrypted only to load them into ADODB connection objects.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;
using DescriptionAttribute = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute;

using ADODB;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI
{
	/// <summary>
	/// UI widget for DatabaseConnection property.
	/// </summary>
	[Obrotro.CMI.ReportCentre.Interface.CustomUI.Form]
	[DefaultUI("Obrotro.CMI.ReportCentre.Interface.DatabaseConnection,RCInterfaceV1")]
	public class DBConnectionPage : UserControl, ICustomUI, ICategoryDescriptor
	{
		/// <summary>
		/// Called by EditConnection after each accepted Data Links edit; returning false shows the
		/// dialog again.
		/// </summary>
		private delegate bool ConfirmEdit(DatabaseConnection conn);

		/// <summary>
		/// Shared type used for every late-bound InvokeMember call on the Data Links object.
		/// </summary>
		private static Type         c_DataLinksType = typeof(MSDASC.DataLinksClass);

		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Handlers added through AllowNavigation; EnableNext raises them with true or false.
        /// </summary>
        private Obrotro.CMI.ReportCentre.Interface.CustomUI.NavigationHandler m_Navigate;
        /// <summary>
        /// Set through EditableProperty; its type is always DatabaseConnection, and UpdateState
        /// writes the selection into it.
        /// </summary>
        private System.Reflection.PropertyInfo m_Property;
        private Obrotro.CMI.ReportCentre.Interface.IReportType m_Object;
		private System.Windows.Forms.Button u_Create;
		private System.Windows.Forms.ComboBox u_ConnectionBox;
		/// <summary>
		/// Created on first use by the DataLinks property and then reused.
		/// </summary>
		private Object m_DataLinks;
        /// <summary>
        /// Connection built with the Create button, holding an encrypted string; stays null until
        /// Data Links returns one, and goes back to null whenever the name box is emptied.
        /// </summary>
        private Obrotro.CMI.ReportCentre.Interface.DatabaseConnection m_newConnection;
		private System.Windows.Forms.Label u_labelNewName;
		private System.Windows.Forms.GroupBox u_DetailsGroup;
		private System.Windows.Forms.Label u_ProviderLabel;
		private Obrotro.WinFormsControls.Forms.TLabel u_Provider;
		private System.Windows.Forms.Label u_PropertiesLabel;
		private System.Windows.Forms.ListView u_Properties;
		private System.Windows.Forms.ColumnHeader u_NameColumn;
		private System.Windows.Forms.ColumnHeader u_ValueColumn;
		private System.Windows.Forms.RadioButton u_UseExisting;
		private System.Windows.Forms.RadioButton u_CreateNew;
		private System.Windows.Forms.TextBox u_NewConnectionName;
		private System.Windows.Forms.Button u_Edit;
		private Obrotro.WinFormsControls.Forms.TLabel u_Advice2;
		private Panel u_ExistingConnectionPanel;
		private Panel u_NewConnectionPanel;

		/// <summary>
		/// Constructor
		/// </summary>
		public DBConnectionPage ()
		{
			// Must run first, because every following line uses the controls it creates.
			InitializeComponent();
			// Mono validates the page whenever the wizard selects the page that holds it again (on each activation),
			// so its message box would come back for ever; Next stays disabled until a connection is made.
			CausesValidation = false;

			// Initialise accessibility.
			u_ConnectionBox.AccessibleName = u_UseExisting.Text.Replace("&","");
			// Strips the mnemonic marker from label captions, so a caption such as "&Provider:"
			// becomes "Provider:".
			u_Provider.AccessibleName = u_ProviderLabel.Text.Replace("&","");
			u_Properties.AccessibleName = u_PropertiesLabel.Text.Replace("&","");

			// With an empty cache there is nothing to pick, so the existing option is disabled and
			// create-new is forced.
			if (DBConnectionCache.Instance.Values.Count == 0)
			{
				u_UseExisting.Checked = false;
				u_UseExisting.Enabled = false;
				u_CreateNew.Checked = true;
			}
			else
			{
				// The combo is Sorted, so names appear alphabetically whatever the cache order.
				foreach (DatabaseConnection conn in DBConnectionCache.Instance.Values)
				{
					u_ConnectionBox.Items.Add (conn.Name);
				}

				u_UseExisting.Checked = true;
				u_CreateNew.Checked = false;
			}

            // CreateConnectionString switches this caption to the edit text once a new connection
            // exists.
            u_Create.Text = LocalisedString.Load( "ReportCentre_ReportTypeGenerateTask_", "$CreateConnection" );

			// start as we mean to go on...
			m_newConnection = null;
		}

		#region Overloaded methods

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ResourceManager resources = new ResourceManager(typeof(DBConnectionPage));
            this.u_ConnectionBox = new System.Windows.Forms.ComboBox();
            this.u_Create = new System.Windows.Forms.Button();
            this.u_UseExisting = new System.Windows.Forms.RadioButton();
            this.u_CreateNew = new System.Windows.Forms.RadioButton();
            this.u_labelNewName = new System.Windows.Forms.Label();
            this.u_NewConnectionName = new System.Windows.Forms.TextBox();
            this.u_DetailsGroup = new System.Windows.Forms.GroupBox();
            this.u_Properties = new System.Windows.Forms.ListView();
            this.u_NameColumn = new System.Windows.Forms.ColumnHeader();
            this.u_ValueColumn = new System.Windows.Forms.ColumnHeader();
            this.u_PropertiesLabel = new System.Windows.Forms.Label();
            this.u_Provider = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ProviderLabel = new System.Windows.Forms.Label();
            this.u_Edit = new System.Windows.Forms.Button();
            this.u_Advice2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_NewConnectionPanel = new System.Windows.Forms.Panel();
            this.u_ExistingConnectionPanel = new System.Windows.Forms.Panel();
            this.u_DetailsGroup.SuspendLayout();
            this.u_NewConnectionPanel.SuspendLayout();
            this.u_ExistingConnectionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ConnectionBox
            // 
            this.u_ConnectionBox.AccessibleDescription = resources.GetString("u_ConnectionBox.AccessibleDescription");
            this.u_ConnectionBox.AccessibleName = resources.GetString("u_ConnectionBox.AccessibleName");
            this.u_ConnectionBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ConnectionBox.Anchor")));
            this.u_ConnectionBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectionBox.BackgroundImage")));
            this.u_ConnectionBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ConnectionBox.Dock")));
            this.u_ConnectionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_ConnectionBox.Enabled = ((bool)(resources.GetObject("u_ConnectionBox.Enabled")));
            this.u_ConnectionBox.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionBox.Font")));
            this.u_ConnectionBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ConnectionBox.ImeMode")));
            this.u_ConnectionBox.IntegralHeight = ((bool)(resources.GetObject("u_ConnectionBox.IntegralHeight")));
            this.u_ConnectionBox.ItemHeight = ((int)(resources.GetObject("u_ConnectionBox.ItemHeight")));
            this.u_ConnectionBox.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionBox.Location")));
            this.u_ConnectionBox.MaxDropDownItems = ((int)(resources.GetObject("u_ConnectionBox.MaxDropDownItems")));
            this.u_ConnectionBox.MaxLength = ((int)(resources.GetObject("u_ConnectionBox.MaxLength")));
            this.u_ConnectionBox.Name = "u_ConnectionBox";
            this.u_ConnectionBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ConnectionBox.RightToLeft")));
            this.u_ConnectionBox.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectionBox.Size")));
            this.u_ConnectionBox.Sorted = true;
            this.u_ConnectionBox.TabIndex = ((int)(resources.GetObject("u_ConnectionBox.TabIndex")));
            this.u_ConnectionBox.Text = resources.GetString("u_ConnectionBox.Text");
            this.u_ConnectionBox.Visible = ((bool)(resources.GetObject("u_ConnectionBox.Visible")));
            this.u_ConnectionBox.TextChanged += new System.EventHandler(this.OnExistingConnectionChanged);
            this.u_ConnectionBox.SelectedIndexChanged += new System.EventHandler(this.u_ConnectionBox_SelectedIndexChanged);
            // 
            // u_Create
            // 
            this.u_Create.AccessibleDescription = resources.GetString("u_Create.AccessibleDescription");
            this.u_Create.AccessibleName = resources.GetString("u_Create.AccessibleName");
            this.u_Create.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Create.Anchor")));
            this.u_Create.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Create.BackgroundImage")));
            this.u_Create.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Create.Dock")));
            this.u_Create.Enabled = ((bool)(resources.GetObject("u_Create.Enabled")));
            this.u_Create.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_Create.FlatStyle")));
            this.u_Create.Font = ((System.Drawing.Font)(resources.GetObject("u_Create.Font")));
            this.u_Create.Image = ((System.Drawing.Image)(resources.GetObject("u_Create.Image")));
            this.u_Create.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Create.ImageAlign")));
            this.u_Create.ImageIndex = ((int)(resources.GetObject("u_Create.ImageIndex")));
            this.u_Create.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Create.ImeMode")));
            this.u_Create.Location = ((System.Drawing.Point)(resources.GetObject("u_Create.Location")));
            this.u_Create.Name = "u_Create";
            this.u_Create.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Create.RightToLeft")));
            this.u_Create.Size = ((System.Drawing.Size)(resources.GetObject("u_Create.Size")));
            this.u_Create.TabIndex = ((int)(resources.GetObject("u_Create.TabIndex")));
            this.u_Create.Text = resources.GetString("u_Create.Text");
            this.u_Create.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Create.TextAlign")));
            this.u_Create.Visible = ((bool)(resources.GetObject("u_Create.Visible")));
            this.u_Create.Click += new System.EventHandler(this.u_OnNewConnection);
            // 
            // u_UseExisting
            // 
            this.u_UseExisting.AccessibleDescription = resources.GetString("u_UseExisting.AccessibleDescription");
            this.u_UseExisting.AccessibleName = resources.GetString("u_UseExisting.AccessibleName");
            this.u_UseExisting.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_UseExisting.Anchor")));
            this.u_UseExisting.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_UseExisting.Appearance")));
            this.u_UseExisting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_UseExisting.BackgroundImage")));
            this.u_UseExisting.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_UseExisting.CheckAlign")));
            this.u_UseExisting.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_UseExisting.Dock")));
            this.u_UseExisting.Enabled = ((bool)(resources.GetObject("u_UseExisting.Enabled")));
            this.u_UseExisting.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_UseExisting.FlatStyle")));
            this.u_UseExisting.Font = ((System.Drawing.Font)(resources.GetObject("u_UseExisting.Font")));
            this.u_UseExisting.Image = ((System.Drawing.Image)(resources.GetObject("u_UseExisting.Image")));
            this.u_UseExisting.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_UseExisting.ImageAlign")));
            this.u_UseExisting.ImageIndex = ((int)(resources.GetObject("u_UseExisting.ImageIndex")));
            this.u_UseExisting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_UseExisting.ImeMode")));
            this.u_UseExisting.Location = ((System.Drawing.Point)(resources.GetObject("u_UseExisting.Location")));
            this.u_UseExisting.Name = "u_UseExisting";
            this.u_UseExisting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_UseExisting.RightToLeft")));
            this.u_UseExisting.Size = ((System.Drawing.Size)(resources.GetObject("u_UseExisting.Size")));
            this.u_UseExisting.TabIndex = ((int)(resources.GetObject("u_UseExisting.TabIndex")));
            this.u_UseExisting.Text = resources.GetString("u_UseExisting.Text");
            this.u_UseExisting.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_UseExisting.TextAlign")));
            this.u_UseExisting.Visible = ((bool)(resources.GetObject("u_UseExisting.Visible")));
            // 
            // u_CreateNew
            // 
            this.u_CreateNew.AccessibleDescription = resources.GetString("u_CreateNew.AccessibleDescription");
            this.u_CreateNew.AccessibleName = resources.GetString("u_CreateNew.AccessibleName");
            this.u_CreateNew.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_CreateNew.Anchor")));
            this.u_CreateNew.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_CreateNew.Appearance")));
            this.u_CreateNew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_CreateNew.BackgroundImage")));
            this.u_CreateNew.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_CreateNew.CheckAlign")));
            this.u_CreateNew.Checked = true;
            this.u_CreateNew.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_CreateNew.Dock")));
            this.u_CreateNew.Enabled = ((bool)(resources.GetObject("u_CreateNew.Enabled")));
            this.u_CreateNew.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_CreateNew.FlatStyle")));
            this.u_CreateNew.Font = ((System.Drawing.Font)(resources.GetObject("u_CreateNew.Font")));
            this.u_CreateNew.Image = ((System.Drawing.Image)(resources.GetObject("u_CreateNew.Image")));
            this.u_CreateNew.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_CreateNew.ImageAlign")));
            this.u_CreateNew.ImageIndex = ((int)(resources.GetObject("u_CreateNew.ImageIndex")));
            this.u_CreateNew.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_CreateNew.ImeMode")));
            this.u_CreateNew.Location = ((System.Drawing.Point)(resources.GetObject("u_CreateNew.Location")));
            this.u_CreateNew.Name = "u_CreateNew";
            this.u_CreateNew.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_CreateNew.RightToLeft")));
            this.u_CreateNew.Size = ((System.Drawing.Size)(resources.GetObject("u_CreateNew.Size")));
            this.u_CreateNew.TabIndex = ((int)(resources.GetObject("u_CreateNew.TabIndex")));
            this.u_CreateNew.TabStop = true;
            this.u_CreateNew.Text = resources.GetString("u_CreateNew.Text");
            this.u_CreateNew.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_CreateNew.TextAlign")));
            this.u_CreateNew.Visible = ((bool)(resources.GetObject("u_CreateNew.Visible")));
            this.u_CreateNew.CheckedChanged += new System.EventHandler(this.OnRadioNewSDBConnection_CheckedChanged);
            // 
            // u_labelNewName
            // 
            this.u_labelNewName.AccessibleDescription = resources.GetString("u_labelNewName.AccessibleDescription");
            this.u_labelNewName.AccessibleName = resources.GetString("u_labelNewName.AccessibleName");
            this.u_labelNewName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_labelNewName.Anchor")));
            this.u_labelNewName.AutoSize = ((bool)(resources.GetObject("u_labelNewName.AutoSize")));
            this.u_labelNewName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_labelNewName.Dock")));
            this.u_labelNewName.Enabled = ((bool)(resources.GetObject("u_labelNewName.Enabled")));
            this.u_labelNewName.Font = ((System.Drawing.Font)(resources.GetObject("u_labelNewName.Font")));
            this.u_labelNewName.Image = ((System.Drawing.Image)(resources.GetObject("u_labelNewName.Image")));
            this.u_labelNewName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_labelNewName.ImageAlign")));
            this.u_labelNewName.ImageIndex = ((int)(resources.GetObject("u_labelNewName.ImageIndex")));
            this.u_labelNewName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_labelNewName.ImeMode")));
            this.u_labelNewName.Location = ((System.Drawing.Point)(resources.GetObject("u_labelNewName.Location")));
            this.u_labelNewName.Name = "u_labelNewName";
            this.u_labelNewName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_labelNewName.RightToLeft")));
            this.u_labelNewName.Size = ((System.Drawing.Size)(resources.GetObject("u_labelNewName.Size")));
            this.u_labelNewName.TabIndex = ((int)(resources.GetObject("u_labelNewName.TabIndex")));
            this.u_labelNewName.Text = resources.GetString("u_labelNewName.Text");
            this.u_labelNewName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_labelNewName.TextAlign")));
            this.u_labelNewName.Visible = ((bool)(resources.GetObject("u_labelNewName.Visible")));
            // 
            // u_NewConnectionName
            // 
            this.u_NewConnectionName.AccessibleDescription = resources.GetString("u_NewConnectionName.AccessibleDescription");
            this.u_NewConnectionName.AccessibleName = resources.GetString("u_NewConnectionName.AccessibleName");
            this.u_NewConnectionName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_NewConnectionName.Anchor")));
            this.u_NewConnectionName.AutoSize = ((bool)(resources.GetObject("u_NewConnectionName.AutoSize")));
            this.u_NewConnectionName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_NewConnectionName.BackgroundImage")));
            this.u_NewConnectionName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_NewConnectionName.Dock")));
            this.u_NewConnectionName.Enabled = ((bool)(resources.GetObject("u_NewConnectionName.Enabled")));
            this.u_NewConnectionName.Font = ((System.Drawing.Font)(resources.GetObject("u_NewConnectionName.Font")));
            this.u_NewConnectionName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_NewConnectionName.ImeMode")));
            this.u_NewConnectionName.Location = ((System.Drawing.Point)(resources.GetObject("u_NewConnectionName.Location")));
            this.u_NewConnectionName.MaxLength = ((int)(resources.GetObject("u_NewConnectionName.MaxLength")));
            this.u_NewConnectionName.Multiline = ((bool)(resources.GetObject("u_NewConnectionName.Multiline")));
            this.u_NewConnectionName.Name = "u_NewConnectionName";
            this.u_NewConnectionName.PasswordChar = ((char)(resources.GetObject("u_NewConnectionName.PasswordChar")));
            this.u_NewConnectionName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_NewConnectionName.RightToLeft")));
            this.u_NewConnectionName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_NewConnectionName.ScrollBars")));
            this.u_NewConnectionName.Size = ((System.Drawing.Size)(resources.GetObject("u_NewConnectionName.Size")));
            this.u_NewConnectionName.TabIndex = ((int)(resources.GetObject("u_NewConnectionName.TabIndex")));
            this.u_NewConnectionName.Text = resources.GetString("u_NewConnectionName.Text");
            this.u_NewConnectionName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_NewConnectionName.TextAlign")));
            this.u_NewConnectionName.Visible = ((bool)(resources.GetObject("u_NewConnectionName.Visible")));
            this.u_NewConnectionName.WordWrap = ((bool)(resources.GetObject("u_NewConnectionName.WordWrap")));
            this.u_NewConnectionName.TextChanged += new System.EventHandler(this.OnNewConnectionNameChanged);
            // 
            // u_DetailsGroup
            // 
            this.u_DetailsGroup.AccessibleDescription = resources.GetString("u_DetailsGroup.AccessibleDescription");
            this.u_DetailsGroup.AccessibleName = resources.GetString("u_DetailsGroup.AccessibleName");
            this.u_DetailsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_DetailsGroup.Anchor")));
            this.u_DetailsGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_DetailsGroup.BackgroundImage")));
            this.u_DetailsGroup.Controls.Add(this.u_Properties);
            this.u_DetailsGroup.Controls.Add(this.u_PropertiesLabel);
            this.u_DetailsGroup.Controls.Add(this.u_Provider);
            this.u_DetailsGroup.Controls.Add(this.u_ProviderLabel);
            this.u_DetailsGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_DetailsGroup.Dock")));
            this.u_DetailsGroup.Enabled = ((bool)(resources.GetObject("u_DetailsGroup.Enabled")));
            this.u_DetailsGroup.Font = ((System.Drawing.Font)(resources.GetObject("u_DetailsGroup.Font")));
            this.u_DetailsGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_DetailsGroup.ImeMode")));
            this.u_DetailsGroup.Location = ((System.Drawing.Point)(resources.GetObject("u_DetailsGroup.Location")));
            this.u_DetailsGroup.Name = "u_DetailsGroup";
            this.u_DetailsGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_DetailsGroup.RightToLeft")));
            this.u_DetailsGroup.Size = ((System.Drawing.Size)(resources.GetObject("u_DetailsGroup.Size")));
            this.u_DetailsGroup.TabIndex = ((int)(resources.GetObject("u_DetailsGroup.TabIndex")));
            this.u_DetailsGroup.TabStop = false;
            this.u_DetailsGroup.Text = resources.GetString("u_DetailsGroup.Text");
            this.u_DetailsGroup.Visible = ((bool)(resources.GetObject("u_DetailsGroup.Visible")));
            // 
            // u_Properties
            // 
            this.u_Properties.AccessibleDescription = resources.GetString("u_Properties.AccessibleDescription");
            this.u_Properties.AccessibleName = resources.GetString("u_Properties.AccessibleName");
            this.u_Properties.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("u_Properties.Alignment")));
            this.u_Properties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Properties.Anchor")));
            this.u_Properties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Properties.BackgroundImage")));
            this.u_Properties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_NameColumn,
            this.u_ValueColumn});
            this.u_Properties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Properties.Dock")));
            this.u_Properties.Enabled = ((bool)(resources.GetObject("u_Properties.Enabled")));
            this.u_Properties.Font = ((System.Drawing.Font)(resources.GetObject("u_Properties.Font")));
            this.u_Properties.FullRowSelect = true;
            this.u_Properties.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.u_Properties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Properties.ImeMode")));
            this.u_Properties.LabelWrap = ((bool)(resources.GetObject("u_Properties.LabelWrap")));
            this.u_Properties.Location = ((System.Drawing.Point)(resources.GetObject("u_Properties.Location")));
            this.u_Properties.MultiSelect = false;
            this.u_Properties.Name = "u_Properties";
            this.u_Properties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Properties.RightToLeft")));
            this.u_Properties.Size = ((System.Drawing.Size)(resources.GetObject("u_Properties.Size")));
            this.u_Properties.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.u_Properties.TabIndex = ((int)(resources.GetObject("u_Properties.TabIndex")));
            this.u_Properties.Text = resources.GetString("u_Properties.Text");
            this.u_Properties.View = System.Windows.Forms.View.Details;
            this.u_Properties.Visible = ((bool)(resources.GetObject("u_Properties.Visible")));
            // 
            // u_NameColumn
            // 
            this.u_NameColumn.Text = resources.GetString("u_NameColumn.Text");
            this.u_NameColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_NameColumn.TextAlign")));
            this.u_NameColumn.Width = ((int)(resources.GetObject("u_NameColumn.Width")));
            // 
            // u_ValueColumn
            // 
            this.u_ValueColumn.Text = resources.GetString("u_ValueColumn.Text");
            this.u_ValueColumn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_ValueColumn.TextAlign")));
            this.u_ValueColumn.Width = ((int)(resources.GetObject("u_ValueColumn.Width")));
            // 
            // u_PropertiesLabel
            // 
            this.u_PropertiesLabel.AccessibleDescription = resources.GetString("u_PropertiesLabel.AccessibleDescription");
            this.u_PropertiesLabel.AccessibleName = resources.GetString("u_PropertiesLabel.AccessibleName");
            this.u_PropertiesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_PropertiesLabel.Anchor")));
            this.u_PropertiesLabel.AutoSize = ((bool)(resources.GetObject("u_PropertiesLabel.AutoSize")));
            this.u_PropertiesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_PropertiesLabel.Dock")));
            this.u_PropertiesLabel.Enabled = ((bool)(resources.GetObject("u_PropertiesLabel.Enabled")));
            this.u_PropertiesLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_PropertiesLabel.Font")));
            this.u_PropertiesLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_PropertiesLabel.Image")));
            this.u_PropertiesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_PropertiesLabel.ImageAlign")));
            this.u_PropertiesLabel.ImageIndex = ((int)(resources.GetObject("u_PropertiesLabel.ImageIndex")));
            this.u_PropertiesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_PropertiesLabel.ImeMode")));
            this.u_PropertiesLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_PropertiesLabel.Location")));
            this.u_PropertiesLabel.Name = "u_PropertiesLabel";
            this.u_PropertiesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_PropertiesLabel.RightToLeft")));
            this.u_PropertiesLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_PropertiesLabel.Size")));
            this.u_PropertiesLabel.TabIndex = ((int)(resources.GetObject("u_PropertiesLabel.TabIndex")));
            this.u_PropertiesLabel.Text = resources.GetString("u_PropertiesLabel.Text");
            this.u_PropertiesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_PropertiesLabel.TextAlign")));
            this.u_PropertiesLabel.Visible = ((bool)(resources.GetObject("u_PropertiesLabel.Visible")));
            // 
            // u_Provider
            // 
            this.u_Provider.AccessibleDescription = resources.GetString("u_Provider.AccessibleDescription");
            this.u_Provider.AccessibleName = resources.GetString("u_Provider.AccessibleName");
            this.u_Provider.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Provider.Anchor")));
            this.u_Provider.AutoScroll = ((bool)(resources.GetObject("u_Provider.AutoScroll")));
            this.u_Provider.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_Provider.AutoScrollMargin")));
            this.u_Provider.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_Provider.AutoScrollMinSize")));
            this.u_Provider.BackColor = System.Drawing.SystemColors.Control;
            this.u_Provider.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Provider.BackgroundImage")));
            this.u_Provider.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Provider.Dock")));
            this.u_Provider.Enabled = ((bool)(resources.GetObject("u_Provider.Enabled")));
            this.u_Provider.Font = ((System.Drawing.Font)(resources.GetObject("u_Provider.Font")));
            this.u_Provider.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Provider.ImeMode")));
            this.u_Provider.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_Provider.Location = ((System.Drawing.Point)(resources.GetObject("u_Provider.Location")));
            this.u_Provider.Name = "u_Provider";
            this.u_Provider.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Provider.RightToLeft")));
            this.u_Provider.Size = ((System.Drawing.Size)(resources.GetObject("u_Provider.Size")));
            this.u_Provider.TabIndex = ((int)(resources.GetObject("u_Provider.TabIndex")));
            this.u_Provider.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.u_Provider.TruncatedToolTipText = resources.GetString("u_Provider.TruncatedToolTipText");
            this.u_Provider.UnTruncatedToolTipText = resources.GetString("u_Provider.UnTruncatedToolTipText");
            this.u_Provider.UText = resources.GetString("u_Provider.UText");
            this.u_Provider.Visible = ((bool)(resources.GetObject("u_Provider.Visible")));
            // 
            // u_ProviderLabel
            // 
            this.u_ProviderLabel.AccessibleDescription = resources.GetString("u_ProviderLabel.AccessibleDescription");
            this.u_ProviderLabel.AccessibleName = resources.GetString("u_ProviderLabel.AccessibleName");
            this.u_ProviderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ProviderLabel.Anchor")));
            this.u_ProviderLabel.AutoSize = ((bool)(resources.GetObject("u_ProviderLabel.AutoSize")));
            this.u_ProviderLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ProviderLabel.Dock")));
            this.u_ProviderLabel.Enabled = ((bool)(resources.GetObject("u_ProviderLabel.Enabled")));
            this.u_ProviderLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_ProviderLabel.Font")));
            this.u_ProviderLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_ProviderLabel.Image")));
            this.u_ProviderLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ProviderLabel.ImageAlign")));
            this.u_ProviderLabel.ImageIndex = ((int)(resources.GetObject("u_ProviderLabel.ImageIndex")));
            this.u_ProviderLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ProviderLabel.ImeMode")));
            this.u_ProviderLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_ProviderLabel.Location")));
            this.u_ProviderLabel.Name = "u_ProviderLabel";
            this.u_ProviderLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ProviderLabel.RightToLeft")));
            this.u_ProviderLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_ProviderLabel.Size")));
            this.u_ProviderLabel.TabIndex = ((int)(resources.GetObject("u_ProviderLabel.TabIndex")));
            this.u_ProviderLabel.Text = resources.GetString("u_ProviderLabel.Text");
            this.u_ProviderLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ProviderLabel.TextAlign")));
            this.u_ProviderLabel.Visible = ((bool)(resources.GetObject("u_ProviderLabel.Visible")));
            // 
            // u_Advice2
            // 
            this.u_Advice2.AccessibleDescription = resources.GetString("u_Advice2.AccessibleDescription");
            this.u_Advice2.AccessibleName = resources.GetString("u_Advice2.AccessibleName");
            this.u_Advice2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Advice2.Anchor")));
            this.u_Advice2.AutoScroll = ((bool)(resources.GetObject("u_Advice2.AutoScroll")));
            this.u_Advice2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_Advice2.AutoScrollMargin")));
            this.u_Advice2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_Advice2.AutoScrollMinSize")));
            this.u_Advice2.BackColor = System.Drawing.SystemColors.Control;
            this.u_Advice2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Advice2.BackgroundImage")));
            this.u_Advice2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Advice2.Dock")));
            this.u_Advice2.Enabled = ((bool)(resources.GetObject("u_Advice2.Enabled")));
            this.u_Advice2.Font = ((System.Drawing.Font)(resources.GetObject("u_Advice2.Font")));
            this.u_Advice2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Advice2.ImeMode")));
            this.u_Advice2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_Advice2.Location = ((System.Drawing.Point)(resources.GetObject("u_Advice2.Location")));
            this.u_Advice2.MultiLine = true;
            this.u_Advice2.Name = "u_Advice2";
            this.u_Advice2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Advice2.RightToLeft")));
            this.u_Advice2.Size = ((System.Drawing.Size)(resources.GetObject("u_Advice2.Size")));
            this.u_Advice2.TabIndex = ((int)(resources.GetObject("u_Advice2.TabIndex")));
            this.u_Advice2.TruncatedToolTipText = resources.GetString("u_Advice2.TruncatedToolTipText");
            this.u_Advice2.UnTruncatedToolTipText = resources.GetString("u_Advice2.UnTruncatedToolTipText");
            this.u_Advice2.UText = resources.GetString("u_Advice2.UText");
            this.u_Advice2.Visible = ((bool)(resources.GetObject("u_Advice2.Visible")));
            // 
            // u_Edit
            // 
            this.u_Edit.AccessibleDescription = resources.GetString("u_Edit.AccessibleDescription");
            this.u_Edit.AccessibleName = resources.GetString("u_Edit.AccessibleName");
            this.u_Edit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Edit.Anchor")));
            this.u_Edit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Edit.BackgroundImage")));
            this.u_Edit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Edit.Dock")));
            this.u_Edit.Enabled = ((bool)(resources.GetObject("u_Edit.Enabled")));
            this.u_Edit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_Edit.FlatStyle")));
            this.u_Edit.Font = ((System.Drawing.Font)(resources.GetObject("u_Edit.Font")));
            this.u_Edit.Image = ((System.Drawing.Image)(resources.GetObject("u_Edit.Image")));
            this.u_Edit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Edit.ImageAlign")));
            this.u_Edit.ImageIndex = ((int)(resources.GetObject("u_Edit.ImageIndex")));
            this.u_Edit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Edit.ImeMode")));
            this.u_Edit.Location = ((System.Drawing.Point)(resources.GetObject("u_Edit.Location")));
            this.u_Edit.Name = "u_Edit";
            this.u_Edit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Edit.RightToLeft")));
            this.u_Edit.Size = ((System.Drawing.Size)(resources.GetObject("u_Edit.Size")));
            this.u_Edit.TabIndex = ((int)(resources.GetObject("u_Edit.TabIndex")));
            this.u_Edit.Text = resources.GetString("u_Edit.Text");
            this.u_Edit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Edit.TextAlign")));
            this.u_Edit.Visible = ((bool)(resources.GetObject("u_Edit.Visible")));
            this.u_Edit.Click += new System.EventHandler(this.OnEdit);
            // 
            // u_NewConnectionPanel
            // 
            this.u_NewConnectionPanel.AccessibleDescription = resources.GetString("u_NewConnectionPanel.AccessibleDescription");
            this.u_NewConnectionPanel.AccessibleName = resources.GetString("u_NewConnectionPanel.AccessibleName");
            this.u_NewConnectionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_NewConnectionPanel.Anchor")));
            this.u_NewConnectionPanel.AutoScroll = ((bool)(resources.GetObject("u_NewConnectionPanel.AutoScroll")));
            this.u_NewConnectionPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_NewConnectionPanel.AutoScrollMargin")));
            this.u_NewConnectionPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_NewConnectionPanel.AutoScrollMinSize")));
            this.u_NewConnectionPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_NewConnectionPanel.BackgroundImage")));
            this.u_NewConnectionPanel.Controls.Add(this.u_NewConnectionName);
            this.u_NewConnectionPanel.Controls.Add(this.u_labelNewName);
            this.u_NewConnectionPanel.Controls.Add(this.u_Create);
            this.u_NewConnectionPanel.Controls.Add(this.u_Advice2);
            this.u_NewConnectionPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_NewConnectionPanel.Dock")));
            this.u_NewConnectionPanel.Enabled = ((bool)(resources.GetObject("u_NewConnectionPanel.Enabled")));
            this.u_NewConnectionPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_NewConnectionPanel.Font")));
            this.u_NewConnectionPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_NewConnectionPanel.ImeMode")));
            this.u_NewConnectionPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_NewConnectionPanel.Location")));
            this.u_NewConnectionPanel.Name = "u_NewConnectionPanel";
            this.u_NewConnectionPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_NewConnectionPanel.RightToLeft")));
            this.u_NewConnectionPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_NewConnectionPanel.Size")));
            this.u_NewConnectionPanel.TabIndex = ((int)(resources.GetObject("u_NewConnectionPanel.TabIndex")));
            this.u_NewConnectionPanel.Text = resources.GetString("u_NewConnectionPanel.Text");
            this.u_NewConnectionPanel.Visible = ((bool)(resources.GetObject("u_NewConnectionPanel.Visible")));
            // 
            // u_ExistingConnectionPanel
            // 
            this.u_ExistingConnectionPanel.AccessibleDescription = resources.GetString("u_ExistingConnectionPanel.AccessibleDescription");
            this.u_ExistingConnectionPanel.AccessibleName = resources.GetString("u_ExistingConnectionPanel.AccessibleName");
            this.u_ExistingConnectionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ExistingConnectionPanel.Anchor")));
            this.u_ExistingConnectionPanel.AutoScroll = ((bool)(resources.GetObject("u_ExistingConnectionPanel.AutoScroll")));
            this.u_ExistingConnectionPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ExistingConnectionPanel.AutoScrollMargin")));
            this.u_ExistingConnectionPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ExistingConnectionPanel.AutoScrollMinSize")));
            this.u_ExistingConnectionPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ExistingConnectionPanel.BackgroundImage")));
            this.u_ExistingConnectionPanel.Controls.Add(this.u_ConnectionBox);
            this.u_ExistingConnectionPanel.Controls.Add(this.u_Edit);
            this.u_ExistingConnectionPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ExistingConnectionPanel.Dock")));
            this.u_ExistingConnectionPanel.Enabled = ((bool)(resources.GetObject("u_ExistingConnectionPanel.Enabled")));
            this.u_ExistingConnectionPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_ExistingConnectionPanel.Font")));
            this.u_ExistingConnectionPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ExistingConnectionPanel.ImeMode")));
            this.u_ExistingConnectionPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_ExistingConnectionPanel.Location")));
            this.u_ExistingConnectionPanel.Name = "u_ExistingConnectionPanel";
            this.u_ExistingConnectionPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ExistingConnectionPanel.RightToLeft")));
            this.u_ExistingConnectionPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_ExistingConnectionPanel.Size")));
            this.u_ExistingConnectionPanel.TabIndex = ((int)(resources.GetObject("u_ExistingConnectionPanel.TabIndex")));
            this.u_ExistingConnectionPanel.Text = resources.GetString("u_ExistingConnectionPanel.Text");
            this.u_ExistingConnectionPanel.Visible = ((bool)(resources.GetObject("u_ExistingConnectionPanel.Visible")));
            // 
            // DBConnectionPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_ExistingConnectionPanel);
            this.Controls.Add(this.u_NewConnectionPanel);
            this.Controls.Add(this.u_DetailsGroup);
            this.Controls.Add(this.u_CreateNew);
            this.Controls.Add(this.u_UseExisting);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "DBConnectionPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
            this.u_DetailsGroup.ResumeLayout(false);
            this.u_NewConnectionPanel.ResumeLayout(false);
            this.u_ExistingConnectionPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion


		#region Implementation of ICustomUI

        /// <summary>
        /// Category
        /// </summary>
        public string Description
        {
            // Localised description of the property's category type; empty string before
            // EditableProperty is set or when the property has no category.
            get
            {
                if (m_Property != null)
                {
                    Type type = ArgumentCategoryAttribute.GetCategoryType(m_Property);
                    if (type != null)
                        return DescriptionAttribute.GetLocalisedDescription(type);
                    return "";
                }
                return "";
            }
        }

        public IReportType EditableObject
        {
            // Write-only; the report object whose property this page edits, needed by OnLoad and
            // UpdateState.
            set { m_Object = value; }
        }

        public PropertyInfo EditableProperty
        {
            set
            {
                // Any other property type is rejected; a null value fails earlier, with a
                // NullReferenceException on PropertyType.
                if (value.PropertyType != typeof(DatabaseConnection))
                {
                    throw new ArgumentException();
                }
                m_Property = value;

                // The control's Name becomes the localised category name, or empty when there is
                // no category.
                Type type = ArgumentCategoryAttribute.GetCategoryType(m_Property);
                if (type != null)
                {
                    this.Name = DescriptionAttribute.GetLocalisedName(type);
                }
                else
                {
                    this.Name = "";
                }
            }
        }

        public event NavigationHandler AllowNavigation
        {
            add { m_Navigate += value; }
            remove { m_Navigate -= value; }
        }

        /// <summary>
        /// Runs each time the page is shown, re-writing the current choice to the property and
        /// re-raising navigation.
        /// </summary>
        public void OnActivate()
        {
            UpdateState();
        }

        public ICategoryDescriptor Category
        {
            get { return this; }
        }

		/// <summary>
		/// Order
		/// </summary>
		public int Order
		{
			get
			{
				// First ArgumentOrdinalAttribute, inherited ones included; Int32.MinValue when
				// there is none. Needs m_Property set.
				object[] attributes = m_Property.GetCustomAttributes(typeof(ArgumentOrdinalAttribute), true);
				if (attributes.Length > 0)
					return (attributes[0] as ArgumentOrdinalAttribute).Ordinal;
				return System.Int32.MinValue;
			}
		}

		#endregion

		#region Implementation

        /// <summary>
		/// Property Link object
		/// </summary>
		private Object DataLinks
		{
			get
			{
				if (m_DataLinks == null)
				{
					m_DataLinks = Activator.CreateInstance (c_DataLinksType);
				}

				return m_DataLinks;
			}
		}

		/// <summary>
		/// Creates an OLE DB connection string
		/// </summary>
		private void CreateConnectionString()
		{
			// parent the data link dialog to this control
            c_DataLinksType.InvokeMember("hWnd", BindingFlags.SetProperty, null, DataLinks, new object[]{this.Handle});

			// get the new connection string
			Object updatedConnectionString = c_DataLinksType.InvokeMember ("PromptNew", BindingFlags.InvokeMethod, null, DataLinks, null);

			// A null result leaves m_newConnection and the button caption unchanged.
			if (updatedConnectionString != null)
			{
                // The returned COM object is cast to an ADODB connection to read its string, which
                // is encrypted before storing; the name is the text box content at this moment.
                m_newConnection = new DatabaseConnection(u_NewConnectionName.Text, EncryptConnectionString(((_Connection)(Connection)updatedConnectionString).ConnectionString));
                u_Create.Text = LocalisedString.Load("ReportCentre_ReportTypeGenerateTask_", "$EditConnection");
                // Pushes the new connection into the property and, given a non-empty name, enables
                // Next.
                UpdateState();
			}
		}

        /// <summary>
        /// Accepts every edit, so EditConnection's loop runs at most once.
        /// </summary>
        private static bool NullConfirmation(DatabaseConnection conn)
        {
            return true;
        }

        private bool ApplyToAll(DatabaseConnection conn)
        {
            // Yes/No box defaulting to No; answering No makes EditConnection show the dialog
            // again.
            CtxButton result = CtxMessageBox.Show(
                    LocalisedString.Load("ReportCentre_Specification_", "$DBChangeConfirmation", conn.Name),
                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                    CtxButton.Yes | CtxButton.No, CtxButton.No, MessageBoxIcon.Exclamation);
            return result == CtxButton.Yes;
        }

        private DatabaseConnection EditConnection(DatabaseConnection oldConnection)
        {
            // Overload that needs no confirmation, used for the not-yet-saved new connection.
            return EditConnection(oldConnection, new ConfirmEdit(NullConfirmation));
        }

        private DatabaseConnection EditConnection(DatabaseConnection oldConnection, ConfirmEdit confirmed)
        {
            try
            {
                DatabaseConnection result = null;
                /// A connection is represented by a COM object, so create one
                ADODB.Connection conn = new ADODB.ConnectionClass();
                // Decrypted so the Data Links dialog shows the real settings.
                conn.ConnectionString = DecryptConnectionString(oldConnection.ConnectionString);

                /// prompt for changes
                object modifiableConn = conn;
                bool bOK;

                // Each pass shows PromptEdit. Cancel yields null and ends the loop. OK builds a
                // connection that keeps the old name and stores the edited string encrypted. The
                // loop repeats only while the confirmation rejects it; for example, OK then No
                // shows the dialog again.
                do
                {
                    result = null;
                    // DO NOT re-enter this called back into h/ware inventory (one CoInitialize per thread) 
                    bOK = (bool)c_DataLinksType.InvokeMember ("PromptEdit", BindingFlags.InvokeMethod, null, DataLinks, new object[]{modifiableConn});

                    if (bOK)
                    {
                        conn = (ADODB.Connection)modifiableConn;
                        result = new DatabaseConnection(oldConnection.Name,EncryptConnectionString(conn.ConnectionString));
                    }

                } while ((result != null) && !confirmed(result));

                // Null means the user cancelled; otherwise it is a new object and oldConnection is
                // left unchanged.
                return result;
            }
            catch(Exception)
            {
                // Rethrows unchanged, so COM errors reach the caller.
                throw;
            }
        }

		/// <summary>
		/// Handler for New connection button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void u_OnNewConnection(object sender, EventArgs e)
		{
			// The first click creates a connection; later clicks edit the one already built,
			// without confirmation.
			if (m_newConnection == null)
                CreateConnectionString();
            else
            {
                DatabaseConnection conn = EditConnection(m_newConnection);
                if (conn != null)
                {
                    m_newConnection = conn;
                    UpdateState();
                }
            }
		}

		/// <summary>
		/// Enables or disables navigation to the next page
		/// </summary>
        private void EnableNext(bool enableNext)
        {
            // Does nothing when no handler is attached.
            if (m_Navigate != null)
                m_Navigate(this, enableNext);
        }

        private void OnExistingConnectionChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

		/// <summary>
		/// Handler for Radio Buttons
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnRadioNewSDBConnection_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
		}

		/// <summary>
		/// Handler for Datasource TextChanged event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNewConnectionNameChanged(object sender, EventArgs e)
		{
			// Emptying the name discards the built connection, so it must be created again; any
			// other change renames it in place.
			if (u_NewConnectionName.Text.Equals(string.Empty))
				m_newConnection = null;
			else if (m_newConnection != null)
				m_newConnection.Name = u_NewConnectionName.Text;

            UpdateState();
		}

		/// <summary>
		/// Perform final validation steps
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnValidating (Object sender, CancelEventArgs args)
		{
			// The error is only shown, never used to cancel, so focus can always leave the page.
			ValidationError failure = ValidateControl();

			if (failure != null)
			{
                CtxMessageBox.Show(
                    failure.Description, 
                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                    CtxButton.OK, MessageBoxIcon.Exclamation);
			}

			// override the cancel property
			args.Cancel = false;

			// reset
			u_NewConnectionName.Focus();
		}

		/// <summary>
		/// Handler for the existing connection selection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void u_ConnectionBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateState();
		}

		/// <summary>
		/// Sets control and or application state depending upon selected item and/or radio button
		/// </summary>
		private void UpdateState ()
		{
			// Edit is usable only in existing mode; OnLoad decides whether it is visible at all.
			u_Edit.Enabled = u_UseExisting.Checked;

			if (u_UseExisting.Checked)
			{
				u_ExistingConnectionPanel.Enabled  = true;
				u_NewConnectionPanel.Enabled       = false;

				// Matches the combo selection by name; with no selection nothing matches and the
				// property and Next stay as they were.
				foreach (DatabaseConnection connection in DBConnectionCache.Instance.Values)
				{
					if (connection.Name == (string)u_ConnectionBox.SelectedItem)
					{
						// this will trigger the model to validate the control.
						m_Property.SetValue (m_Object, connection, null);
						// update the details box
						UpdateProperties (connection);
                        EnableNext(true);
						break;
					}
				}
			}
			else
			{
				u_ExistingConnectionPanel.Enabled = false;
				u_NewConnectionPanel.Enabled      = true;

				// Create needs a non-empty name.
				if (u_NewConnectionName.Text.Equals(string.Empty))
                    u_Create.Enabled = false;
				else
					u_Create.Enabled = true;

				if (m_newConnection != null)
				{
					// this will trigger the model to validate the control.
					m_Property.SetValue (m_Object, m_newConnection, null);

					// A connection whose name is empty keeps Next disabled.
					if (m_newConnection.Name.Equals(string.Empty))
						EnableNext(false);
					else
						EnableNext(true);
				}
				else
				{
					// this will trigger the model to validate the control.
					m_Property.SetValue (m_Object, null, null);

					EnableNext(false);
				}

				// update the details box
				UpdateProperties (m_newConnection);
			}
		}
     
  
		/// <summary>
		/// Examines the connection string and populates the details box
		/// </summary>
		/// <param name="connection"></param>
		private void UpdateProperties (DatabaseConnection connection)
		{
			// Rebuilds the details view: clears rows and provider, then parses the decrypted
			// string with ADODB to read the provider and property list. A null connection leaves
			// the view empty.
			u_Properties.SuspendLayout();

			// clear the existing contents in the datalink detail fields
			u_Properties.Items.Clear();
			u_Provider.UText = string.Empty;

			if (connection != null)
			{
				ADODB.Connection conn = new ADODB.ConnectionClass();
				conn.ConnectionString = DecryptConnectionString(connection.ConnectionString);

				// update provider the new value
				u_Provider.UText = conn.Provider;

				ADODB.Properties  datalinks = conn.Properties;

				// A COMException while listing stops silently, keeping rows already added.
				// Afterwards both column widths are set to -1, which sizes them to their content.
				try
				{
					// list the property goodies
					foreach (ADODB.Property property in datalinks)
					{
						// Password and Window Handle are never listed.
						if (!property.Name.Equals("Password")
							&& !property.Name.Equals("Window Handle"))
                            u_Properties.Items.Add(
                            new ListViewItem(
                            new string[] { property.Name, Convert.ToString(property.Value) }));
					}
				}
				catch (COMException)
				{
					// Not sure how we get this - may be vaild value so don't pop up dialog
				}

				// Autosize set the width of list columns
				u_Properties.Columns[0].Width = u_Properties.Columns[1].Width = -1;
			}
		}

         /// <summary>
         /// Handler for Edit button
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="args"></param>
         private void OnEdit(object sender, EventArgs args)
         {
             // Edits the cached connection matching the combo selection, asking for confirmation
             // after each OK.
             foreach (DatabaseConnection c in DBConnectionCache.Instance.Values)
             {
                 if (c.Name == (string)u_ConnectionBox.SelectedItem)
                 {
                     DatabaseConnection d = EditConnection(c, new ConfirmEdit(ApplyToAll));
                     // did the user cancel?
                     if (d == null)
                     {
                         break;
                     }
                     // Saves the edited connection in the cache; UpdateState then writes it to the
                     // property and refreshes details.
                     DBConnectionCache.Update(d);
                     UpdateState();
                     break;
                 }
             }
         }

         #endregion

         #region IPluginUIBase implementation

         /// <summary>
         /// Validation - called during Save
         /// </summary>
         /// <param name="toValidate"></param>
         /// <returns></returns>
         public ValidationError Validate(IReportType toValidate)
         {
             // Always succeeds here; the page's checks live in ValidateControl.
             return null;
         }

        /// <summary>
        /// Controld-specific validation - called by Validating event
        /// </summary>
        /// <returns></returns>
        public ValidationError ValidateControl()
        {
            // See if we are trying to create a new connection
            if (u_CreateNew.Checked)
            {
                // Must have a new connection
                if (m_newConnection == null)
                {
                    // Only create-new mode is checked, in order: a connection exists, its name is
                    // not already cached, and its name is not empty. Existing mode always passes.
                    return new ValidationError(null, LocalisedString.Load("ReportCentre_Error_", "$NoNewConnection"));
                }

                // must have a unique connection name
                foreach (DatabaseConnection connection in DBConnectionCache.Instance.Values)
                {
                        // String == is ordinal and case-sensitive, so "Sales" does not clash with
                        // a cached "sales".
                        if (connection.Name == m_newConnection.Name)
                        {
                            return new ValidationError(null, LocalisedString.Load("ReportCentre_Error_", "$DuplicateDBConnName"));
                        }
                }

                // must have a name
                if (m_newConnection.Name == string.Empty)
                {
                    return new ValidationError(null, LocalisedString.Load("ReportCentre_Error_", "$NoNewConnection"));
                }
            }
            return null;
        }

        #region Load Handler

        protected override void OnLoad(EventArgs args)
        {
            // EditableProperty and EditableObject must both be set before loading.
            if (m_Property == null || m_Object == null)
            {
                throw new InvalidOperationException();
            }

            // Preselects the property's current connection by name, otherwise the first sorted
            // entry; changing the selection fires UpdateState.
            DatabaseConnection conn = (DatabaseConnection)m_Property.GetValue(m_Object, null);
            if (conn != null)
            {
                u_ConnectionBox.SelectedItem = conn.Name;
            }
            else if (u_ConnectionBox.Items.Count > 0)
            {
                u_ConnectionBox.SelectedIndex = 0;
            }

            bool editor = false;
            // Walks up to the nearest Wizard.EditorPage; Edit is shown only when its context
            // reports InEditor.
            for (Control parent = this.Parent; parent != null; parent = parent.Parent)
            {
                Wizard.EditorPage page = parent as Wizard.EditorPage;
                if (page != null)
                {
                    editor = page.Context.InEditor;
                    break;
                }
            }

            u_Edit.Visible = editor;

            base.OnLoad(args);
        }
        #endregion

        /// <summary>
        /// Every connection string this page stores goes through here, and through
        /// DecryptConnectionString before it reaches ADODB.
        /// </summary>
        public static string EncryptConnectionString(string connectionString)
        {
            return StringCryptography.ProtectString(connectionString);
        }

        public static string DecryptConnectionString(string connectionString)
        {
            return StringCryptography.UnprotectString(connectionString);
        }


        #endregion
    }
}
