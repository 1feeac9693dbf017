/*
 * Edits one alternate package entry, made of a client IP range and a package file path, bound to
 * the AlternatePackage assigned through Package. The text boxes are bound through
 * DataSourceBindings, whose parse and validate handlers turn text into IPAddress values. The OK
 * handler checks both addresses, their order, overlap with the list given to AddOtherPackages, and
 * that the package file can be read. It then pushes the fields into the bound package and closes
 * with OK. Package must be set before OK is clicked, because the bindings exist only once its
 * setter has run. A package read by browsing is recorded so OK does not read it again.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Net;
using Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Resources;

namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    ////<summary>
    /// AlternatePackagePropertiesDialog
    ////</summary>
    /// <remarks>
    /// <para>
    /// The AlternatePackagePropertiesDialog is a user interface element that
    /// provides users the ability to associate a package with a client ip
    /// address range. Specifically, it provides input fields to provide the ip 
    /// range (start ip and end ip) and a file browse button to provide the
    /// application package to assign to the ip range.
    ///
    /// Upon close, it will verify that the input is correct. Specifically, it
    /// will ensure that the ip range is valid and that it does not overlap with
    /// another address range. Additionally, it will ensure that the application
    /// package provided is a valid PSE configuration file. Upon any error in
    /// these checks, an error message is displayed.
    /// </para>
    ////</remarks>
    public partial class AlternatePackagePropertiesDialog : Form
    {
        /// <summary>
        /// Browse and OK/Cancel form separate button groups. The popup handler created here is
        /// passed to both PackageReader calls.
        /// </summary>
        public AlternatePackagePropertiesDialog()
        {

            InitializeComponent();
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { browseButton });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { okButton, cancelButton });

            m_popupHandler = PopupHandlerFactory.CreateInstance(this, 
                                                                PSESubsystem.Applications);
        }

        public AlternatePackage Package
        {
            get { return m_package; }
            // Each assignment builds fresh bindings over the new package. The two IP bindings
            // share the same parse and validate handlers, while the package path binding gets
            // neither. The sync flag is set only after all three bindings are added.
            set
            {
                m_package = value;
                bindings = new DataSourceBindings(value);
                IBinding b = bindings.Add("StartIP", startIPTB, "Text");
                b.Parse += new ConvertEventHandler(ipParser);
                b.Validate += new EventHandler<ValidateEventArgs>(ipValidate);
                b = bindings.Add("EndIP", endIPTB, "Text");
                b.Parse += new ConvertEventHandler(ipParser);
                b.Validate += new EventHandler<ValidateEventArgs>(ipValidate);
                bindings.Add("AltPackage", altPackageTB, "Text");
                bindings.SetAutoSyncFlag(AutoSync.OnPropertyValidated);
            }
        }

        /// <summary>
        /// Replaces rather than appends the packages to test for overlap, and rejects null. The
        /// elements are copied into the field, so later changes to the caller's list are not seen.
        /// </summary>
        public void AddOtherPackages(IList<AlternatePackage> others)
        {
            if (others == null) throw new ArgumentNullException("others");
            m_otherPackages.Clear();
            m_otherPackages.AddRange(others);
        }

        private void ipParser(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType == typeof (IPAddress))
            {
                try
                {
                    e.Value = IPAddress.Parse((string) e.Value);
                }
                catch (FormatException fe)
                {
                    Services.Exception.DumpException(fe);
                    e.Value = null;
                }
            }
            else
            {
                e.Value = e.Value.ToString();
            }
        }

        /// <summary>
        /// A null value, as left by a failed parse, is invalid without calling the validator. Any
        /// invalid value gets the localized invalid-address message formatted with that value.
        /// </summary>
        private void ipValidate(object sender, ValidateEventArgs args)
        {
            if (args.Value == null)
            {
                args.IsValid = false;
            }
            else
            {
                string s = args.Value.ToString();
                args.IsValid = Services.Validation.IsValidIP(s);
            }
            if (!args.IsValid)
            {
                args.ErrorMessage = Services.ResString.GetGlobal("$ErrorInvalidIPAddressText", new object[] { args.Value });
            }
        }

        /// <summary>
        /// The getter parses the box on every read and throws FormatException if the text is not an
        /// address, so read it only after validation. The setter rejects null.
        /// </summary>
        public IPAddress StartIP
        {
            get { return IPAddress.Parse(startIPTB.Text); }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                startIPTB.Text = value.ToString();
            }
        }

        public IPAddress EndIP
        {
            get { return IPAddress.Parse(endIPTB.Text); }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                endIPTB.Text = value.ToString();
            }
        }

        public string AlternatePackage
        {
            get { return altPackageTB.Text.Trim(); }
            set { altPackageTB.Text = value; }
        }

        /// <summary>
        /// Returns true as soon as the range overlaps any other package's range. With no other
        /// packages it returns false.
        /// </summary>
        private bool CheckForOverlap(IPRange range)
        {
            foreach (AlternatePackage other in m_otherPackages)
            {
                if (Services.Validation.IPRangesOverlap(range, other.IPRange))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Each failed check shows its message, focuses the field at fault and returns without
        /// setting DialogResult, so the dialog stays open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (!(Services.Validation.IsValidIP(startIPTB.Text)))
            {
                string text = Services.ResString.GetGlobal("$ErrorInvalidIPAddressText", new object[] { startIPTB.Text });
                Services.Message.ShowError(this, text, "$ErrorInvalidIPAddressTitle");
                startIPTB.Focus();
                return;
            }
            IPAddress startIP = IPAddress.Parse(startIPTB.Text);
            if (startIP.GetAddressBytes()[0] == 0)
            {
                Services.Message.ShowError(this, "$ErrorIPRangeStartsWithZero");
                startIPTB.Focus();
                return;
            }

            if (!(Services.Validation.IsValidIP(endIPTB.Text)))
            {
                string text = Services.ResString.GetGlobal("$ErrorInvalidIPAddressText", new object[] { endIPTB.Text });
                Services.Message.ShowError(this, text, "$ErrorInvalidIPAddressTitle");
                endIPTB.Focus();
                return;
            }

            int startEndComparison = Services.Validation.CompareIPAddresses(StartIP, EndIP);
            if (startEndComparison > 0)
            {
                Services.Message.ShowError(this, "$ErrorIPRangeEndBeforeStartText", "$ErrorIPRangeEndBeforeStartTitle");
                endIPTB.Focus();
                return;
            }
            else if (startEndComparison == 0)
            {
                byte[] ipbytes = startIP.GetAddressBytes();
                if (ipbytes[3] == 0)
                {
                    Services.Message.ShowError(this, "$ErrorIPRangeHasNoAddresses");
                    endIPTB.Focus();
                    return;
                }
            }
            // StartIP and EndIP re-parse the boxes here, which cannot throw because both texts
            // passed IsValidIP above.
            IPRange range = new IPRange(StartIP, EndIP);
            if (CheckForOverlap(range))
            {
                Services.Message.ShowError(this, "$ErrorIPRangeOverlapText", "$ErrorIPRangeOverlapTitle");
                startIPTB.Focus();
                return;
            }

            // The file is read only if its path differs from the last one read successfully,
            // whether by browsing or by an earlier OK. A failed read leaves haveReadPackage
            // unchanged, so the next OK reads the file again.
            if (haveReadPackage != altPackageTB.Text)
            {
                SetCursor(Cursors.WaitCursor);
                ReadOnlyCollection<PackagedApp> apps = PackageReader.ReadPackagedApps(m_popupHandler, altPackageTB.Text);
                SetCursor(Cursors.Default);

                if (apps == null) // we don't really need the apps, just return if they're bad
                    return;

                haveReadPackage = altPackageTB.Text;
            }

            // Runs only after every check has passed, pushing all three fields into the bound
            // package, with the address fields going through ipParser.
            bindings.SyncAllData(Sync.SourceToDataSource);
        
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// OK is enabled only while all three boxes hold non-blank text. The content itself is
        /// checked on click.
        /// </summary>
        private void TB_TextChanged(object sender, EventArgs e)
        {
            okButton.Enabled = (startIPTB.Text.Trim().Length > 0
                                && endIPTB.Text.Trim().Length > 0
                                && altPackageTB.Text.Trim().Length > 0);
        }

        /// <summary>
        /// A cancelled or failed browse returns null and leaves the path box as it was. A
        /// successful browse also records the path, so OK skips reading the file again.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            SetCursor(Cursors.WaitCursor);
            string path;
            ReadOnlyCollection<PackagedApp> apps = PackageReader.BrowseForPackage(m_popupHandler, out path);
            SetCursor(Cursors.Default);
            if (apps != null)
            {
                altPackageTB.Text = path;
                haveReadPackage = path;
            }
        }

        /// <summary>
        /// Sets the cursor on the form and its direct child controls only. The IP text boxes inside
        /// the group box are not visited.
        /// </summary>
        private void SetCursor(Cursor cursor)
        {
            Cursor = cursor;
            foreach (Control c in Controls)
            {
                c.Cursor = cursor;
            }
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(AlternatePackagePropertiesDialog));
            this.instructionsLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.clientIPGroup = new System.Windows.Forms.GroupBox();
            this.endIPTB = new System.Windows.Forms.TextBox();
            this.endIPLbl = new System.Windows.Forms.Label();
            this.startIPTB = new System.Windows.Forms.TextBox();
            this.startIPLbl = new System.Windows.Forms.Label();
            this.altPackageLbl = new System.Windows.Forms.Label();
            this.altPackageTB = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.clientIPGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // instructionsLbl
            // 
            this.instructionsLbl.AccessibleName = null;
            manager.ApplyResources(this.instructionsLbl, "instructionsLbl");
            this.instructionsLbl.BackColor = System.Drawing.SystemColors.Control;
            this.instructionsLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.instructionsLbl.MultiLine = true;
            this.instructionsLbl.Name = "instructionsLbl";
            this.instructionsLbl.TruncatedToolTipText = null;
            this.instructionsLbl.UnTruncatedToolTipText = null;
            // 
            // clientIPGroup
            // 
            manager.ApplyResources(this.clientIPGroup, "clientIPGroup");
            this.clientIPGroup.Controls.Add(this.endIPTB);
            this.clientIPGroup.Controls.Add(this.endIPLbl);
            this.clientIPGroup.Controls.Add(this.startIPTB);
            this.clientIPGroup.Controls.Add(this.startIPLbl);
            this.clientIPGroup.Name = "clientIPGroup";
            this.clientIPGroup.TabStop = false;
            // 
            // endIPTB
            // 
            manager.ApplyResources(this.endIPTB, "endIPTB");
            this.endIPTB.Name = "endIPTB";
            this.endIPTB.TextChanged += new System.EventHandler(this.TB_TextChanged);
            // 
            // endIPLbl
            // 
            manager.ApplyResources(this.endIPLbl, "endIPLbl");
            this.endIPLbl.Name = "endIPLbl";
            // 
            // startIPTB
            // 
            manager.ApplyResources(this.startIPTB, "startIPTB");
            this.startIPTB.Name = "startIPTB";
            this.startIPTB.TextChanged += new System.EventHandler(this.TB_TextChanged);
            // 
            // startIPLbl
            // 
            manager.ApplyResources(this.startIPLbl, "startIPLbl");
            this.startIPLbl.Name = "startIPLbl";
            // 
            // altPackageLbl
            // 
            manager.ApplyResources(this.altPackageLbl, "altPackageLbl");
            this.altPackageLbl.Name = "altPackageLbl";
            // 
            // altPackageTB
            // 
            manager.ApplyResources(this.altPackageTB, "altPackageTB");
            this.altPackageTB.Name = "altPackageTB";
            this.altPackageTB.TextChanged += new System.EventHandler(this.TB_TextChanged);
            // 
            // browseButton
            // 
            manager.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // okButton
            // 
            manager.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            manager.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // AlternatePackagePropertiesDialog
            // 
            this.AcceptButton = this.okButton;
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.altPackageTB);
            this.Controls.Add(this.altPackageLbl);
            this.Controls.Add(this.clientIPGroup);
            this.Controls.Add(this.instructionsLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlternatePackagePropertiesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.clientIPGroup.ResumeLayout(false);
            this.clientIPGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        private Obrotro.WinFormsControls.Forms.TLabel instructionsLbl;
        private GroupBox clientIPGroup;
        private TextBox endIPTB;
        private Label endIPLbl;
        private TextBox startIPTB;
        private Label startIPLbl;
        private Label altPackageLbl;
        private TextBox altPackageTB;
        private Button browseButton;
        private Button okButton;
        private Button cancelButton;
        private DataSourceBindings bindings;

        /// <summary>
        /// Ranges the edited package must not overlap. Filled by AddOtherPackages and read by
        /// CheckForOverlap.
        /// </summary>
        private List<AlternatePackage> m_otherPackages = new List<AlternatePackage>();
        private ErrorProvider errorProvider;
        /// <summary>
        /// Path of the last package file read without error, compared with the path box on OK.
        /// </summary>
        private string haveReadPackage;
        private AlternatePackage m_package;
        private IPopupHandler m_popupHandler;
    }
}
