/*
 * Provides a wizard or editor page for choosing the log-database connection that a report uses.
 * The user either picks a stored connection from the shared LDBConnectionCache or builds a new one
 * through the OLE DB Data Links COM dialog. The host must set EditableProperty and EditableObject
 * before OnLoad. Control events then funnel into UpdateState, which writes the chosen connection
 * into that property by reflection, refreshes the details list and raises AllowNavigation. A new
 * connection is checked by ValidateDBConnection, which leaves its outcome in static
 * LogDBConnection fields. Validate and the error dialogs later read those fields.
 */
namespace ConfigurationLoggingReport
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;


    using Obrotro.CMI.ReportCentre.Interface;
    using Obrotro.CMI.ReportCentre.Interface.CustomUI;
    using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

    using static global::ConfigurationLoggingReport.ConfigurationLogging;

    /// <summary>
    /// Custom UI step responsible for choosing a log database connection.
    /// </summary>
    [WizardDescription("LDBConnectionPage_WizardName", "LDBConnectionPage_WizardDescription", StepDescriptionID="LDBConnectionPage_WizardStep")]
    [EditorDescription("LDBConnectionPage_EditorName", "LDBConnectionPage_EditorDescription")]
    public class LDBConnectionPage : UserControl, ICustomUI, ICategoryDescriptor
    {
        #region Fields and constructor

        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Handlers registered through AllowNavigation. EnableNext invokes them with whether the
        /// host may move past this step.
        /// </summary>
        private NavigationHandler m_Navigate = null;

        /// <summary>
        /// The property on m_Object that holds the connection. EditableProperty accepts only
        /// properties whose type is exactly LDBDatabaseConnection, and UpdateState writes the
        /// selection back through it.
        /// </summary>
        private PropertyInfo m_Property = null;
        /// <summary>
        /// The report object whose property is edited. OnLoad throws if this or m_Property is still
        /// null.
        /// </summary>
        private IReportType m_Object = null;

        private Button u_Create;
        private ComboBox u_ConnectionBox;
        private Label u_labelNewName;
        private GroupBox u_DetailsGroup;
        private Label u_ProviderLabel;
        private Label u_PropertiesLabel;
        private ListView u_Properties;
        private ColumnHeader u_NameColumn;
        private ColumnHeader u_ValueColumn;
        private RadioButton u_UseExisting;
        private RadioButton u_CreateNew;
        private TextBox u_NewConnectionName;
        private Button u_Edit;
        private Panel u_ExistingConnectionPanel;
        private Panel u_NewConnectionPanel;
        private TextBox u_Provider2;
        private TextBox u_AdviceTwo;
        /// <summary>
        /// Resolved once per process from the Data Links ProgID and shared by every page instance.
        /// Each page creates its own COM object lazily through DataLinks.
        /// </summary>
        private static Type c_DataLinksType = Type.GetTypeFromProgID("datalinks");
        /// <summary>
        /// Created on first use by DataLinks and reused for every later prompt on this page.
        /// </summary>
        private object m_DataLinks = null;

        /// <summary>
        /// The connection being built in create-new mode. It is null when nothing is pending, and
        /// it is passed to the edit dialog on a second click of the create button.
        /// </summary>
        private LDBDatabaseConnection m_newConnection = null;
        /// <summary>
        /// Set once a new connection passes validation. OnValidating then switches the page to
        /// existing-connection mode and clears it, and u_UseExisting_CheckedChanged uses it to
        /// decide whether to drop the pending state.
        /// </summary>
        private bool m_NewConnectionSaved = false;
        /// <summary>
        /// Set and cleared together with m_NewConnectionSaved.
        /// </summary>
        private bool m_newConnectionValid = false;
        /// <summary>
        /// Result of the last database check. Validate reports an error built from
        /// LogDBConnection.lastDBError while this is false.
        /// </summary>
        private bool m_ConnectionValidated = false;
        /// <summary>
        /// True only while OnValidating runs. UpdateState returns at once and
        /// u_UseExisting_CheckedChanged keeps the pending state, so the control changes
        /// OnValidating makes do not rewrite the property or navigation.
        /// </summary>
        private bool m_InOnValidating = false;
        /// <summary>
        /// True only for the duration of the PromptEdit dialog call in EditConnection.
        /// </summary>
        private bool m_InEditConnection = false;

        /// <summary>
        /// Indicates whether the changes to the connection should be
        /// generalized or not. Simple edit should disable the 'Apply to
        /// all edit' option.
        /// </summary>
        private delegate bool ConfirmEdit(LDBDatabaseConnection conn);

        /// <summary>
        /// Constructor for the custom UI.
        /// </summary>
        public LDBConnectionPage()
        {
            // Must run first, because every following line reads controls that it creates.
            InitializeComponent();

            // Accessible names come from the label texts with the mnemonic ampersand stripped, so
            // "&Provider" would be read out as "Provider".
            u_ConnectionBox.AccessibleName = u_UseExisting.Text.Replace("&", "");
            u_Provider2.AccessibleName = u_ProviderLabel.Text.Replace("&", "");
            u_Properties.AccessibleName = u_PropertiesLabel.Text.Replace("&", "");
            
            // With an empty cache there is nothing to pick, so the existing-connection option is
            // disabled and the page opens in create-new mode.
            if (LDBConnectionCache.Instance.Values.Count == 0)
            {
                // There is no stored connection, so the user must complete the form for a new one
                u_UseExisting.Checked = false;
                u_UseExisting.Enabled = false;
                u_CreateNew.Checked = true;
            }
            else
            {
                // The combo box is Sorted, so names appear alphabetically rather than in cache
                // order.
                foreach (LDBDatabaseConnection conn in LDBConnectionCache.Instance.Values)
                {
                    u_ConnectionBox.Items.Add(conn.Name);
                }

                u_UseExisting.Checked = true;
                u_CreateNew.Checked = false;
            }

            // Replaces whatever caption ApplyResources gave the button with the program's own
            // resource string.
            u_Create.Text = ProgramResources.GetString("$CreateConnection");
            m_newConnection = null;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not from a finalizer pass.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LDBConnectionPage));
            u_ConnectionBox = new ComboBox();
            u_Create = new Button();
            u_UseExisting = new RadioButton();
            u_CreateNew = new RadioButton();
            u_labelNewName = new Label();
            u_NewConnectionName = new TextBox();
            u_DetailsGroup = new GroupBox();
            u_Provider2 = new TextBox();
            u_Properties = new ListView();
            u_NameColumn = new ColumnHeader();
            u_ValueColumn = new ColumnHeader();
            u_PropertiesLabel = new Label();
            u_ProviderLabel = new Label();
            u_Edit = new Button();
            u_NewConnectionPanel = new Panel();
            u_AdviceTwo = new TextBox();
            u_ExistingConnectionPanel = new Panel();
            u_DetailsGroup.SuspendLayout();
            u_NewConnectionPanel.SuspendLayout();
            u_ExistingConnectionPanel.SuspendLayout();
            SuspendLayout();

            // 
            // u_ConnectionBox
            // 

            resources.ApplyResources(u_ConnectionBox, "u_ConnectionBox");
            u_ConnectionBox.DropDownStyle = ComboBoxStyle.DropDownList;
            u_ConnectionBox.Name = "u_ConnectionBox";
            u_ConnectionBox.Sorted = true;
            u_ConnectionBox.SelectedIndexChanged += new EventHandler(u_ConnectionBox_SelectedIndexChanged);
            u_ConnectionBox.TextChanged += new EventHandler(OnExistingConnectionChanged);

            // 
            // u_Create
            // 

            resources.ApplyResources(u_Create, "u_Create");
            u_Create.Name = "u_Create";
            u_Create.Click += new EventHandler(u_OnNewConnection);

            // 
            // u_UseExisting
            // 

            resources.ApplyResources(u_UseExisting, "u_UseExisting");
            u_UseExisting.Name = "u_UseExisting";
            u_UseExisting.TabStop = true;
            u_UseExisting.CheckedChanged += new EventHandler(u_UseExisting_CheckedChanged);

            // 
            // u_CreateNew
            // 

            resources.ApplyResources(u_CreateNew, "u_CreateNew");
            u_CreateNew.Checked = true;
            u_CreateNew.Name = "u_CreateNew";
            u_CreateNew.TabStop = true;
            u_CreateNew.CheckedChanged += new EventHandler(OnRadioNewSDBConnection_CheckedChanged);

            // 
            // u_labelNewName
            // 

            resources.ApplyResources(u_labelNewName, "u_labelNewName");
            u_labelNewName.Name = "u_labelNewName";

            // 
            // u_NewConnectionName
            // 

            resources.ApplyResources(u_NewConnectionName, "u_NewConnectionName");
            u_NewConnectionName.Name = "u_NewConnectionName";
            u_NewConnectionName.TextChanged += new EventHandler(OnNewConnectionNameChanged);

            // 
            // u_DetailsGroup
            // 

            resources.ApplyResources(u_DetailsGroup, "u_DetailsGroup");
            u_DetailsGroup.Controls.Add(u_Provider2);
            u_DetailsGroup.Controls.Add(u_Properties);
            u_DetailsGroup.Controls.Add(u_PropertiesLabel);
            u_DetailsGroup.Controls.Add(u_ProviderLabel);
            u_DetailsGroup.Name = "u_DetailsGroup";
            u_DetailsGroup.TabStop = false;

            // 
            // u_Provider2
            // 

            u_Provider2.BackColor = SystemColors.Control;
            u_Provider2.BorderStyle = BorderStyle.None;
            resources.ApplyResources(u_Provider2, "u_Provider2");
            u_Provider2.Name = "u_Provider2";
            u_Provider2.TabStop = false;

            // 
            // u_Properties
            // 

            resources.ApplyResources(u_Properties, "u_Properties");
            u_Properties.Columns.AddRange(new ColumnHeader[] {u_NameColumn, u_ValueColumn});
            u_Properties.FullRowSelect = true;
            u_Properties.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            u_Properties.MultiSelect = false;
            u_Properties.Name = "u_Properties";
            u_Properties.Sorting = SortOrder.Ascending;
            u_Properties.TabStop = false;
            u_Properties.UseCompatibleStateImageBehavior = false;
            u_Properties.View = System.Windows.Forms.View.Details;

            // 
            // u_NameColumn
            // 

            resources.ApplyResources(u_NameColumn, "u_NameColumn");

            // 
            // u_ValueColumn
            // 

            resources.ApplyResources(u_ValueColumn, "u_ValueColumn");

            // 
            // u_PropertiesLabel
            // 

            resources.ApplyResources(u_PropertiesLabel, "u_PropertiesLabel");
            u_PropertiesLabel.Name = "u_PropertiesLabel";

            // 
            // u_ProviderLabel
            // 

            resources.ApplyResources(u_ProviderLabel, "u_ProviderLabel");
            u_ProviderLabel.Name = "u_ProviderLabel";

            // 
            // u_Edit
            // 

            resources.ApplyResources(u_Edit, "u_Edit");
            u_Edit.Name = "u_Edit";
            u_Edit.Click += new EventHandler(OnEdit);

            // 
            // u_NewConnectionPanel
            // 

            resources.ApplyResources(u_NewConnectionPanel, "u_NewConnectionPanel");
            u_NewConnectionPanel.Controls.Add(u_AdviceTwo);
            u_NewConnectionPanel.Controls.Add(u_NewConnectionName);
            u_NewConnectionPanel.Controls.Add(u_labelNewName);
            u_NewConnectionPanel.Controls.Add(u_Create);
            u_NewConnectionPanel.Name = "u_NewConnectionPanel";

            // 
            // u_AdviceTwo
            // 

            u_AdviceTwo.BackColor = SystemColors.Control;
            u_AdviceTwo.BorderStyle = BorderStyle.None;
            resources.ApplyResources(u_AdviceTwo, "u_AdviceTwo");
            u_AdviceTwo.Name = "u_AdviceTwo";
            u_AdviceTwo.ReadOnly = true;
            u_AdviceTwo.TabStop = false;

            // 
            // u_ExistingConnectionPanel
            // 

            u_ExistingConnectionPanel.Controls.Add(u_ConnectionBox);
            u_ExistingConnectionPanel.Controls.Add(u_Edit);
            resources.ApplyResources(u_ExistingConnectionPanel, "u_ExistingConnectionPanel");
            u_ExistingConnectionPanel.Name = "u_ExistingConnectionPanel";

            // 
            // LDBConnectionPage
            // 

            resources.ApplyResources(this, "$this");
            BackColor = SystemColors.Control;
            Controls.Add(u_ExistingConnectionPanel);
            Controls.Add(u_NewConnectionPanel);
            Controls.Add(u_DetailsGroup);
            Controls.Add(u_CreateNew);
            Controls.Add(u_UseExisting);
            Name = "LDBConnectionPage";
            Validating += new System.ComponentModel.CancelEventHandler(OnValidating);
            u_DetailsGroup.ResumeLayout(false);
            u_DetailsGroup.PerformLayout();
            u_NewConnectionPanel.ResumeLayout(false);
            u_NewConnectionPanel.PerformLayout();
            u_ExistingConnectionPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        #region ICustomUI Members

        /// <summary>
        /// Gets the category descriptor for the UI.
        /// </summary>
        public ICategoryDescriptor Category
        { 
            get
            { 
                // The page acts as its own category descriptor.
                return this;
            }
        }

        /// <summary>
        /// Gets the description for the step.
        /// </summary>
        public string Description
        {
            get
            {
                // Returns the localised description of the category type attached to the edited
                // property. The result is an empty string before EditableProperty is set or when
                // the property has no category.
                if (m_Property != null)
                {
                    Type uiType = ArgumentCategoryAttribute.GetCategoryType(m_Property);
                    if (uiType != null)
                    {
                        return Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute.GetLocalisedDescription(uiType);
                    }
                    return "";
                }
                return "";
            }
        }
    

        /// <summary>
        /// Performs navigation between steps.
        /// </summary>
        public event NavigationHandler AllowNavigation
        {
            // Explicit accessors keep all handlers in m_Navigate so that EnableNext can raise
            // them.
            add
            {
                m_Navigate += value;
            }
            remove
            {
                m_Navigate -= value;
            }
        }


        /// <summary>
        /// The object for which the UI is to be used.
        /// </summary>
        public IReportType EditableObject
        {
            set
            {
                // Write-only. It must be assigned before OnLoad, which reads the current value
                // through m_Property.
                m_Object = value;
            }

        }

        /// <summary>
        /// The property the UI is editing.
        /// </summary>
        public PropertyInfo EditableProperty
        {
            set
            {
                // The exact-type comparison also rejects properties typed as a subclass or base of
                // LDBDatabaseConnection.
                if (value.PropertyType != typeof(LDBDatabaseConnection))
                {
                    throw new ArgumentException();
                }

                m_Property = value;
                Type uiType = ArgumentCategoryAttribute.GetCategoryType(m_Property);
                if (uiType != null)
                {
                    // The control's Name becomes the localised category name, or an empty string
                    // when the property has no category.
                    this.Name = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute.GetLocalisedName(uiType);
                }
                else
                {
                    this.Name = "";
                }

            }
        }

        /// <summary>
        /// Callback when the page becomes active.
        /// </summary>
        public void OnActivate()
        {
            // The focus calls run before UpdateState, which re-syncs the edited property and the
            // Next state every time the step is shown.
            u_ExistingConnectionPanel.Focus();
            u_UseExisting.Focus();
            UpdateState();
        }


        /// <summary>
        /// Gets the order in which the UI is placed in the wizard.
        /// </summary>
        public int Order
        {
            // Always 1, so the host places this step first among steps with higher order values.
            get { return 1; }
        }

        #endregion

        #region Methods

        private object DataLinks 
        { 
            get 
            { 
                // Lazy creation means the COM object is built only when a dialog is first needed.
                if (m_DataLinks == null) 
                { 
                    m_DataLinks = Activator.CreateInstance(c_DataLinksType); 
                } 
                return m_DataLinks; 
            } 
        } 


        /// <summary>
        /// Shows the Data Links "new connection" dialog owned by this page's window. It returns
        /// true only when the user confirms, storing the result as m_newConnection named from the
        /// text box.
        /// </summary>
        private bool CreateConnectionString()
        {
            // Setting hWnd parents the dialog to this control so it stays modal to the page.
            c_DataLinksType.InvokeMember("hWnd", BindingFlags.SetProperty, null, DataLinks, new object[] { this.Handle }); 
            // A null result is treated as the user cancelling, and the method then returns false
            // without touching m_newConnection.
            object connStruct = c_DataLinksType.InvokeMember("PromptNew", BindingFlags.InvokeMethod, null, DataLinks, null);
            if (connStruct != null)
            {
                // The connection string is read late-bound from the COM result and stored
                // encrypted. Every reader in this class decrypts it again with
                // DBMSInfo.DecryptConnectionString.
                m_newConnection = new LDBDatabaseConnection(u_NewConnectionName.Text, DBMSInfo.EncryptConnectionString((string)((dynamic)connStruct).ConnectionString));

                if (m_newConnection == null)
                {
                    return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null comfirmation function for LDBConnectionCache updates, used
        /// during simple edits of a LDBDatabaseConnection, which dont allow
        /// for propagating changes to other provided LDBDatabaseConnections
        /// </summary>
        private static bool NullConfirmation(LDBDatabaseConnection conn)
        {
            // Returns true unconditionally, so EditConnection's loop ends after the first dialog
            // the user confirms.
            return true;
        }

        /// <summary>
        /// Non-null confirmation routine used for editing of a LDBDatabaseConnection,
        /// allowing provided connections to be updated as well
        /// </summary>
        private bool ApplyToAll(LDBDatabaseConnection conn)
        {
            // Also returns true unconditionally, so passing it from OnEdit gives the same
            // single-pass behaviour as NullConfirmation.
            return true;
        }

        /// <summary>
        /// Simple Edit - don't allow propagating changes to other provided connections
        /// </summary>
        private LDBDatabaseConnection EditConnection(LDBDatabaseConnection oldConnection)
        {
            // A simple edit uses NullConfirmation.
            return EditConnection(oldConnection, new ConfirmEdit(NullConfirmation));
        }

        /// <summary>
        /// Opens the Data Links edit dialog pre-filled with the decrypted old string. When the user
        /// confirms, it returns a new connection with the same name and the re-encrypted edited
        /// string. It returns null on cancel, and the dialog repeats while confirmed rejects the
        /// result.
        /// </summary>
        private LDBDatabaseConnection EditConnection(LDBDatabaseConnection oldConnection, ConfirmEdit confirmed)
        {
            try
            {
                LDBDatabaseConnection newConnection = null;
                // Parents the dialog to this page, as in CreateConnectionString.
                c_DataLinksType.InvokeMember("hWnd", BindingFlags.SetProperty, null, DataLinks, new object[] { this.Handle });

                // PromptEdit edits an existing connection object in place, so an ADODB.Connection
                // is created to carry the old string into the dialog.
                dynamic conn = Activator.CreateInstance(Type.GetTypeFromProgID("ADODB.Connection"));
                conn.ConnectionString = DBMSInfo.DecryptConnectionString(oldConnection.ConnectionString);
                object connStruct = conn;

                bool DialogResult;

                do
                {
                    // Reset on each pass so that a cancelled dialog makes the method return null.
                    newConnection = null;

                    m_InEditConnection = true;
                    // PromptEdit returns true when the user confirms; connStruct then holds the
                    // edited connection string.
                    DialogResult = (bool)c_DataLinksType.InvokeMember("PromptEdit", BindingFlags.InvokeMethod, 
                                                                      null, DataLinks, 
                                                                      new object[] { connStruct });
                    if (DialogResult)
                    {
                        conn = connStruct;
                        newConnection = new LDBDatabaseConnection(oldConnection.Name, DBMSInfo.EncryptConnectionString((string)conn.ConnectionString));
                    }
                    m_InEditConnection = false;
                    // The edit button is re-enabled after every dialog, whichever way it closed.
                    u_Edit.Enabled = true;
                } while ((newConnection != null) && !confirmed(newConnection));

                return newConnection;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Handler for creating a new connection, or editing the pending new connection.
        /// </summary>
        private void u_OnNewConnection(object sender, EventArgs e)
        {
            Trace.WriteLine("In u_OnNewConnection.");
            // ValidateName is used as returning an error message or null. A non-empty name it
            // rejects is reported and the dialog is not opened; an empty name passes this check.
            if (u_NewConnectionName.Text.Length != 0 && LDBConnectionCache.ValidateName(u_NewConnectionName.Text) != null)
            {
                // ValidateName is called a second time to obtain the message text for the dialog.
                MessageBox.Show(LDBConnectionCache.ValidateName(u_NewConnectionName.Text),
                                 ProgramResources.GetString("$MessageDialogCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                u_NewConnectionName.Focus();
                return;
            }

            // No pending connection means a fresh create. Otherwise the click reopens the pending
            // connection in the edit dialog.
            if (m_newConnection == null)
            {
                m_NewConnectionSaved = false;
                m_newConnectionValid = false;
                // If the user cancels the new-connection dialog, nothing else happens and the
                // flags stay cleared.
                if (CreateConnectionString())
                {
                    bool isValid;
                    bool giveUp = false;
                    // The loop repeats validate, then report, then edit until the connection
                    // passes or the user cancels an edit. Each failure shows a message chosen from
                    // lastDBError and reopens the dialog pre-filled with the failing string.
                    do
                    {
                        isValid = ValidateDBConnection(m_newConnection);
                        if (isValid)
                        {
                            // A valid connection goes into the shared cache and the combo box
                            // immediately, before OnValidating switches the page to existing mode.
                            LDBConnectionCache.Update(m_newConnection);
                    
                            u_ConnectionBox.Items.Add(m_newConnection.Name);

                            UpdateState();

                        }
                        else
                        {
                            Trace.WriteLine("OnNewConnection: NOT valid connection. LogDBConnection.lastDBError: " + LogDBConnection.lastDBError);
                            String dbErrorMsg = "";
                            String dbErrorCaption = "";
                            // lastDBError is a static field on LogDBConnection, so this switch
                            // reads whatever the validation just performed left there.
                            switch (LogDBConnection.lastDBError)
                            {
                                case LogDBConnection.ConfigLogError.failureVersion:
                                    dbErrorMsg = ProgramResources.GetString("$DBVersionUnsupported");
                                    dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                                    break;
                                case LogDBConnection.ConfigLogError.failureVersionLevel:
                                    dbErrorMsg = ProgramResources.GetString("$DBVersionLevelUnsupported");
                                    dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                                    break;
                                case LogDBConnection.ConfigLogError.failureSelectStatement:
                                    dbErrorMsg = ProgramResources.GetString("$DBSelectError");
                                    dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                                    break;
                                case LogDBConnection.ConfigLogError.failureStoredProcCall:
                                    dbErrorMsg = ProgramResources.GetString("$DBStoredProcCallError");
                                    dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                                    break;
                                case LogDBConnection.ConfigLogError.failureNoAvailableSchemas:
                                    dbErrorMsg = ProgramResources.GetString("$DBNoSchemasError");
                                    dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                                    break;
                                case LogDBConnection.ConfigLogError.failureConnectDB:
                                    // The Data Links dialog writes "Persist Security Info=True"
                                    // when saving the password is allowed. If that exact,
                                    // case-sensitive text is missing, the user is told to allow
                                    // saving the password instead of getting the generic message.
                                    if (!DBMSInfo.DecryptConnectionString(m_newConnection.ConnectionString).Contains("Persist Security Info=True"))
                                    {
                                        dbErrorMsg = ProgramResources.GetString("$DBConnectionAllowSavePassword");
                                    }
                                    else
                                    {
                                        dbErrorMsg = ProgramResources.GetString("$DBConnectionInvalid");
                                    }
                                    dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                                    break;
                                case LogDBConnection.ConfigLogError.failure:
                                    dbErrorMsg = ProgramResources.GetString("$DBConnectionInvalid");
                                    dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                                    break;
                                default:
                                    dbErrorMsg = ProgramResources.GetString("$DBConnectionInvalid");
                                    dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                                    break;
                            }
                            MessageBox.Show(dbErrorMsg, dbErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);


                            LDBDatabaseConnection connEdit = EditConnection(m_newConnection);
                            if (connEdit == null)
                            {
                                // Editing was cancelled or validation is deemed impossible
                                giveUp = true;
                                // Cancelling an edit discards the pending connection, so the next
                                // click starts a fresh create.
                                m_newConnection = null;
                            }
                            else
                            {
                                
                                m_newConnection = connEdit;
                            }
                        }
                    }
                    while (!isValid && !giveUp);

                    // Success publishes the connection as the shared selection, marks it saved and
                    // validated, and enables Next.
                    if (!giveUp)
                    {
                        LogDBConnection.ui_SelectedDatabaseConnection = m_newConnection;
                        m_NewConnectionSaved = true;
                        m_newConnectionValid = true;
                        m_ConnectionValidated = true;
                        EnableNext(true);
                    }
                }
            }
            else
            {
                // Editing an existing pending connection does not loop. The validation result is
                // kept in m_ConnectionValidated, so Validate reports a failure later.
                LDBDatabaseConnection connEdit = EditConnection(m_newConnection);
                if (connEdit != null)
                {
                    
                    m_newConnection = connEdit;
                    m_ConnectionValidated = ValidateDBConnection(connEdit);
                    LogDBConnection.ui_SelectedDatabaseConnection = connEdit;
                    UpdateState();
                }
            }
        }

        private void EnableNext(bool enableNext)
        {
            // With no subscribers, EnableNext does nothing.
            if (m_Navigate != null)
            {
                m_Navigate(this, enableNext);
            }
        }

        private void OnExistingConnectionChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void OnRadioNewSDBConnection_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void OnNewConnectionNameChanged(object sender, EventArgs e)
        {
            // Keeps the pending connection's name in step with the text box, so ValidateControl
            // and UpdateState see the typed name.
            if (m_newConnection != null)
            {
                m_newConnection.Name = u_NewConnectionName.Text;
            }

            UpdateState();
        }

        /// <summary>
        /// Runs when the page loses focus to validation. It re-checks the selection in existing
        /// mode and turns a saved new connection into the selected existing one.
        /// </summary>
        private void OnValidating(object sender, CancelEventArgs args)
        {
            m_InOnValidating = true;

            if (u_UseExisting.Checked)
            {
                // This checks the shared selection last set by UpdateProperties or
                // u_OnNewConnection. A null selection makes ValidateDBConnection catch the
                // resulting exception and return false.
                m_ConnectionValidated = ValidateDBConnection(LogDBConnection.ui_SelectedDatabaseConnection);
            }

            if (m_NewConnectionSaved)
            {
                if (m_newConnection != null)
                {
                    u_UseExisting.Enabled = true;
                    // These changes raise CheckedChanged and SelectedIndexChanged. Because
                    // m_InOnValidating is true, UpdateState returns early and
                    // u_UseExisting_CheckedChanged keeps the pending state.
                    u_UseExisting.Checked = true;
                    // Selecting by name works because u_OnNewConnection added this name to the
                    // combo box when the connection was validated.
                    u_ConnectionBox.SelectedItem = m_newConnection.Name;
                    m_newConnection = null;
                }
                u_NewConnectionName.Text = "";
                m_NewConnectionSaved = false;
                m_newConnectionValid = false;
            }

            m_InOnValidating = false;
        }

        private void u_ConnectionBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        /// <summary>
        /// Updates visible and enabled state
        /// </summary>
        private void UpdateState()
        {
            // Skipped during OnValidating so that its own control changes do not rewrite the
            // edited property or navigation.
            if (m_InOnValidating)
            {
                return;
            }

            u_Edit.Enabled = true;
            u_Edit.Visible = true;

            // In existing mode, the first cached connection whose name equals the selected combo
            // item is written to the property and shown. When no item is selected, nothing
            // matches, and the property and Next state are left as they were.
            if (u_UseExisting.Checked)
            {
                u_ExistingConnectionPanel.Enabled = true;
                u_NewConnectionPanel.Enabled = false;
                foreach (LDBDatabaseConnection conn in LDBConnectionCache.Instance.Values)
                {
                    if (conn.Name == (string)u_ConnectionBox.SelectedItem)
                    {
                        m_Property.SetValue(m_Object, conn, null);
                        UpdateProperties(conn);
                        EnableNext(true);
                        break;
                    }
                }
            }
            else
            {
                u_ExistingConnectionPanel.Enabled = false;
                u_NewConnectionPanel.Enabled = true;
                // The create button is enabled only when a name has been typed.
                if (u_NewConnectionName.Text.Equals(string.Empty))
                {
                    u_Create.Enabled = false;
                }
                else
                {
                    u_Create.Enabled = true;
                }
                // A pending connection is written to the property, and Next is enabled only if its
                // name is non-empty.
                if (m_newConnection != null)
                {
                    m_Property.SetValue(m_Object, m_newConnection, null);
                    if (m_newConnection.Name.Equals(string.Empty))
                    {
                        EnableNext(false);
                    }
                    else
                    {
                        EnableNext(true);
                    }

                    // When ValidateName accepts the pending name, the connection is committed to
                    // the cache and the pending state and text box are cleared.
                    if (LDBConnectionCache.ValidateName(m_newConnection.Name) == null)
                    {
                        LDBConnectionCache.Update(m_newConnection);
                        m_newConnection = null;
                        u_NewConnectionName.Text = "";
                    }
                }
                else
                {
                    // Without a pending connection the property is set to null and Next is
                    // disabled, so create-new mode cannot advance with nothing built.
                    m_Property.SetValue(m_Object, null, null);
                    EnableNext(false);
                }
                // Shows the pending connection's details, or empties the list when none is
                // pending.
                UpdateProperties(m_newConnection);
            }
        }

        /// <summary>
        /// Updates the provider and properties to reflect the current connection string,
        /// and updates current log DB connection
        /// </summary>
        /// <param name="connection">The new current connection</param>
        private void UpdateProperties(LDBDatabaseConnection connection)
        {
            // The list and provider box are cleared first, so a null connection leaves both empty.
            u_Properties.SuspendLayout();
            u_Properties.Items.Clear();
            u_Provider2.Text = string.Empty;

            if (connection != null)
            {
                // The decrypted string is parsed, so the provider and properties shown are the
                // ones that string resolves to.
                System.Data.OleDb.OleDbConnectionStringBuilder conn = new System.Data.OleDb.OleDbConnectionStringBuilder(DBMSInfo.DecryptConnectionString(connection.ConnectionString));
                u_Provider2.Text = conn.Provider;

                try
                {
                    foreach (string name in conn.Keys)
                    {
                        // Password, Window Handle and Provider are left out of the list (compared
                        // case-insensitively); Provider already has its own box.
                        if (!name.Equals("Password", StringComparison.OrdinalIgnoreCase) && !name.Equals("Window Handle", StringComparison.OrdinalIgnoreCase) && !name.Equals("Provider", StringComparison.OrdinalIgnoreCase))
                        {
                            // Convert.ToString turns each builder value into display text.
                            u_Properties.Items.Add(new ListViewItem(new string[] { name, Convert.ToString(conn[name]) }));
                        }
                    }
                }
                catch (COMException)
                {
                }
                // A width of -1 sizes each column to its longest entry.
                u_Properties.Columns[0].Width = u_Properties.Columns[1].Width = -1;
                // Only a non-null connection replaces the shared selection that OnValidating and
                // ValidateDBConnection later use.
                LogDBConnection.ui_SelectedDatabaseConnection = connection;
            }
            u_Properties.ResumeLayout();
        }

        /// <summary>
        /// Allow the user to edit a connection - special case for 'Configuration Logging'
        /// if there are more than one available connections, by default we'd edit all of
        /// the connections of similar type, which would get confusing - it should at least
        /// could be added for any arbitrary test, but should state somehow which other
        /// connections will be edited in this case
        /// </summary>
        private void OnEdit(object sender, EventArgs args)
        {
            // Finds the cached connection matching the selected name and opens it in the edit
            // dialog. Cancelling leaves the cache untouched; confirming updates the cache and lets
            // UpdateState re-read it by name.
            foreach (LDBDatabaseConnection conn in LDBConnectionCache.Instance.Values)
            {
                if (conn.Name == (string)u_ConnectionBox.SelectedItem)
                {
                    LDBDatabaseConnection newConnection;

                    newConnection = EditConnection(conn, new ConfirmEdit(ApplyToAll));
                    if (newConnection == null)
                    {
                        break;
                    }

                    // The edited connection keeps the old name, so the cache update replaces the
                    // entry the combo box already lists.
                    LDBConnectionCache.Update(newConnection);
                    UpdateState();
                    break;
                }
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Provides the ability to overload the default validation provided by the .NET
        /// wizard control. The base class definition must be called.
        /// </summary>
        /// <param name="toValidate">
        /// The object to validate. This is the same object as that set in the
        /// WizardController.EditableObject property.
        /// </param>
        public ValidationError Validate(IReportType toValidate)
        {
            try
            {
                // The message depends on the last database check, through the static lastDBError,
                // rather than on toValidate. A null return means the step is valid.
                if (!m_ConnectionValidated)
                {
                    String dbErrorMsg = "";
                    String dbErrorCaption = "";
                    switch (LogDBConnection.lastDBError)
                    {
                        case LogDBConnection.ConfigLogError.failureVersion:
                            dbErrorMsg = ProgramResources.GetString("$DBVersionUnsupported");
                            dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                            break;
                        case LogDBConnection.ConfigLogError.failureVersionLevel:
                            dbErrorMsg = ProgramResources.GetString("$DBVersionLevelUnsupported");
                            dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                            break;
                        case LogDBConnection.ConfigLogError.failureSelectStatement:
                            dbErrorMsg = ProgramResources.GetString("$DBSelectError");
                            dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                            break;
                        case LogDBConnection.ConfigLogError.failureStoredProcCall:
                            dbErrorMsg = ProgramResources.GetString("$DBStoredProcCallError");
                            dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                            break;
                        case LogDBConnection.ConfigLogError.failureNoAvailableSchemas:
                            dbErrorMsg = ProgramResources.GetString("$DBNoSchemasError");
                            dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                            break;
                        // Unlike the check in u_OnNewConnection, the password hint is given only
                        // when a pending new connection exists. Failures on an existing connection
                        // get the generic message.
                        case LogDBConnection.ConfigLogError.failureConnectDB:
                            dbErrorMsg = ProgramResources.GetString("$DBConnectionInvalid");
                            if (m_newConnection != null &&
                                !DBMSInfo.DecryptConnectionString(m_newConnection.ConnectionString).Contains("Persist Security Info=True"))
                            {
                                dbErrorMsg = ProgramResources.GetString("$DBConnectionAllowSavePassword");
                            }
                            dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                            break;
                        case LogDBConnection.ConfigLogError.failure:
                            dbErrorMsg = ProgramResources.GetString("$DBConnectionInvalid");
                            dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                            break;
                        default:
                            dbErrorMsg = ProgramResources.GetString("$DBConnectionInvalid");
                            dbErrorCaption = ProgramResources.GetString("$DBConnectionInvalidCaption");
                            break;
                    }
                    return new ValidationError(null, dbErrorMsg);
                }

            }
            catch (Exception e)
            {
                // Any exception is shown to the user, and the method then falls through to return
                // null.
                MessageBox.Show(ProgramResources.GetString("ErrorUnexpectedError") + " " + e.Message, ProgramResources.GetString("ErrorDialogCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// Provides the ability to overload the validation specific to this custom UI.
        /// The base class definition should not be called.
        /// </summary>
        /// <returns>null if there is no validation error</returns>
        public ValidationError ValidateControl()
        {
            // Checks apply only in create-new mode. The order is: nothing pending, then a name
            // already in the cache, then an empty name.
            if (u_CreateNew.Checked)
            {
                if (m_newConnection == null)
                {
                    return new ValidationError(null, ProgramResources.GetString("$NoNewConnection"));
                }
                foreach (LDBDatabaseConnection conn in LDBConnectionCache.Instance.Values)
                {
                    if (conn.Name == m_newConnection.Name)
                    {
                        return new ValidationError(null, ProgramResources.GetString("$DuplicateDBConnName"));
                    }
                }
                if (m_newConnection.Name == string.Empty)
                {
                    return new ValidationError(null, ProgramResources.GetString("$NoNewConnection"));
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Requires EditableProperty and EditableObject to be set first. It selects the property's
        /// current connection in the combo box, or the first alphabetical entry when there is none.
        /// </summary>
        protected override void OnLoad(EventArgs args)
        {
            //initialize report parameters
            if (m_Property == null || m_Object == null)
            {
                throw new InvalidOperationException();
            }

            // Changing the selection raises SelectedIndexChanged, so UpdateState runs and writes
            // the selection back to the property.
            LDBDatabaseConnection conn = (LDBDatabaseConnection)m_Property.GetValue(m_Object, null);
            if (conn != null)
            {
                u_ConnectionBox.SelectedItem = conn.Name;
            }
            else
            {
                if (u_ConnectionBox.Items.Count > 0)
                {
                    u_ConnectionBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Connects with the decrypted string, then checks the server version and the schema
        /// access. It returns true only when every step succeeds, and records a version failure in
        /// LogDBConnection.lastDBError.
        /// </summary>
        protected bool ValidateDBConnection(LDBDatabaseConnection p_DatabaseConn)
        {
            bool l_IsValid = false;
            LogDBConnection l_LDB;
            LogDBConnection.ConfigLogError l_LDBError;
            String errorMsg;

            try
            {
                l_LDB = new LogDBConnection();
                // Connection details such as database type and version land in static
                // LogDBConnection fields that the next checks read.
                l_LDBError = l_LDB.connectToLDB(DBMSInfo.DecryptConnectionString(p_DatabaseConn.ConnectionString));
                if (l_LDBError != LogDBConnection.ConfigLogError.success)
                {
                    Trace.WriteLine("ValidateDBconnection: Received logdberror from connectToLDB().");
                    return l_IsValid;
                }

                // Rejects SQL Server major versions below 8 and Oracle below 9 as failureVersion,
                // disconnecting before returning false.
                if (((LogDBConnection.m_DatabaseType == LogDatabaseType.SQLServer) && (LogDBConnection.m_DBProviderVersion < 8)) ||
                    ((LogDBConnection.m_DatabaseType == LogDatabaseType.Oracle) && (LogDBConnection.m_DBProviderVersion < 9)))
                {
                    LogDBConnection.lastDBError = LogDBConnection.ConfigLogError.failureVersion;
                    l_LDBError = l_LDB.disconnFromLDB();
                    if (l_LDBError != LogDBConnection.ConfigLogError.success)
                    {
                        errorMsg = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ProgramResources.GetString("ErrorGetCountsSP");
                        errorMsg += "\n" + LogDBConnection.lastEx.Message;
                    }
                    return l_IsValid;
                }
                // Minor-level rules: SQL Server 8 with a level below 760 fails, as does an Oracle
                // version strictly between 9 and 9.2 or between 10 and 10.2. For example, 9.1
                // fails, while 9, 9.2 and 11 pass.
                if (((LogDBConnection.m_DatabaseType == LogDatabaseType.SQLServer) &&
                     (LogDBConnection.m_DBProviderVersion == 8) && (LogDBConnection.m_DBProviderVersionLevel < 760)) ||
                    ((LogDBConnection.m_DatabaseType == LogDatabaseType.Oracle) && (((LogDBConnection.m_DBProviderVersion > 9) && (LogDBConnection.m_DBProviderVersion < 9.2m)) ||
                     ((LogDBConnection.m_DBProviderVersion > 10) && (LogDBConnection.m_DBProviderVersion < 10.2m)))))
                {
                    LogDBConnection.lastDBError = LogDBConnection.ConfigLogError.failureVersionLevel;
                    return l_IsValid;
                }
                // The record starts zeroed and empty and is filled by GetSchemaInfo through the
                // ref argument.
                SchemaInfoRec schemaand = new SchemaInfoRec();
                schemaand.databaseType = 0;
                schemaand.schemaVersion = 0;
                schemaand.farmName = "";

                // SQL Server is accepted when its schema information can be read. Other database
                // types are accepted when available schemas can be listed, and they disconnect
                // afterwards.
                if (LogDBConnection.m_DatabaseType == LogDatabaseType.SQLServer)
                {
                    Trace.WriteLine("ValidateDBConnection: Calling GetSchemaInfo()");
                    l_LDBError = l_LDB.GetSchemaInfo(ref schemaand);
                    if (l_LDBError != LogDBConnection.ConfigLogError.success)
                    {
                        l_IsValid = false;
                    }
                    else
                    {
                        l_IsValid = true;
                    }
                }
                else
                {
                    Trace.WriteLine("ValidateDBConnection: Calling GetAvailableSchemas()");
                    l_LDBError = l_LDB.GetAvailableSchemas();
                    if (l_LDBError != LogDBConnection.ConfigLogError.success)
                    {
                        errorMsg = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ProgramResources.GetString("GetFarmNameSP");
                        errorMsg += "\n" + LogDBConnection.lastEx.Message;
                        Trace.WriteLine(errorMsg);
                        l_IsValid = false;
                    }
                    else
                    {
                        l_IsValid = true;
                    }

                    l_LDBError = l_LDB.disconnFromLDB();
                    if (l_LDBError != LogDBConnection.ConfigLogError.success)
                    {
                        errorMsg = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ProgramResources.GetString("ErrorGetCountsSP");
                        errorMsg += "\n" + LogDBConnection.lastEx.Message;
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception, including a null connection argument, is traced with its message,
                // stack and inner message, and the check reports false.
                String innerMessage = "Inner Exception Message:";
                if (e.InnerException != null)
                {
                    innerMessage += e.InnerException.Message;
                }
                Trace.WriteLine(String.Concat( "Exception in LDBConnectionPage.ValidateDBConnection(): ", e.Message, ": ", e.StackTrace, "\n", innerMessage));
                l_IsValid = false;
            }
            return l_IsValid;
        }

        /// <summary>
        /// Runs on both check and uncheck. After a new connection has been saved, and outside
        /// OnValidating, it drops the pending connection and clears the name box.
        /// </summary>
        private void u_UseExisting_CheckedChanged(object sender, EventArgs e)
        {
            if (m_NewConnectionSaved)
            {
                if (!m_InOnValidating)
                {
                    m_newConnection = null;
                    u_NewConnectionName.Text = "";
                }
            }
        }
    }
}
