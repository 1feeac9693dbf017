/*
 * A read-only WinForms summary page that shows an Oracle database configuration: the net service
 * name, the advanced options (Unicode, pooling, min and max pool size, connection lifetime,
 * enlist) and the user name. Values arrive either through the configuration constructor, which
 * loads the configuration and then its credentials, or through two write-only properties that each
 * call one LoadData overload. True and false values are shown with the shared Yes/No strings, and
 * passing null leaves the affected labels as they were.
 */
using System.Globalization;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog
{
    [SuppressUTOnClassAttribute(UTTypes.AccessibilityTest,
        "Uses strings common with other pages")]
    internal class OracleSummaryPage : UserControl
    {
        /// <summary>
        /// Builds the controls with their resource text, which the value labels keep until a
        /// LoadData overload writes to them.
        /// </summary>
        public OracleSummaryPage()
        {
            InitializeComponent();
            // The page is read-only, so it takes keyboard focus only when a screen reader is on.
            this.TabStop = Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn;
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent first; without it the label fields would
        /// still be null and LoadData would throw.
        /// </summary>
        public OracleSummaryPage(DBConfiguration config)
            : this()
        {
            // The two overloads write different labels, so the order of these calls does not
            // change what is shown.
            LoadData(config);
            // config must not be null here: config.DBCredentials is read before any null check, so
            // a null throws NullReferenceException, while the overloads themselves tolerate null.
            LoadData(config.DBCredentials);
        }

        /// <summary>
        /// Loads database configuration information into labels
        /// on the summary page.
        /// </summary>
        private void LoadData(DBConfiguration config)
        {
            // A null config leaves every label as it was, showing designer text or an earlier
            // load.
            if (config != null)
            {
                u_NetServiceField.UText = config.OracleServiceName;
                // OracleAdvancedOptions is read without a check; if it is null this throws after
                // the service name label has already changed.
                u_UnicodeField.UText = config.OracleAdvancedOptions.Unicode ? m_YesLabel : m_NoLabel;
                u_ConnectionPoolingField.UText = config.OracleAdvancedOptions.ConnectionPooling ? m_YesLabel : m_NoLabel;
                // Formatted with CurrentCulture, which is a different setting from the UI culture
                // used for resources.
                u_MinPoolSizeField.UText = config.OracleAdvancedOptions.MinPoolSize.ToString(CultureInfo.CurrentCulture);
                u_MaxPoolSizeField.UText = config.OracleAdvancedOptions.MaxPoolSize.ToString(CultureInfo.CurrentCulture);
                // The resource is used as a composite format string with ConnectionLifetime as
                // argument {0}; a placeholder index above 0 throws FormatException.
                u_ConnectionLifetimeField.UText = string.Format(CultureInfo.CurrentCulture, m_SecondsLabel,
                    config.OracleAdvancedOptions.ConnectionLifetime);
                u_EnlistField.UText = config.OracleAdvancedOptions.Enlist ? m_YesLabel : m_NoLabel;
            }
        }

        /// <summary>
        /// Loads database credentials into labels on the summary page.
        /// </summary>
        private void LoadData(DBCredentials credentials)
        {
            // Null credentials leave the user name label unchanged, as the configuration overload
            // does with its labels.
            if (credentials != null)
            {
                u_UserNameField.UText = credentials.UserName;
            }
        }

        /// <summary>
        /// Write-only; each setter refreshes only its own labels, so setting the configuration does
        /// not update the user name.
        /// </summary>
        public DBConfiguration DBConfiguartion
        {
            set { LoadData(value); }
        }

        /// <summary>
        /// Write-only; it refreshes only the user name label and leaves the configuration labels as
        /// they were.
        /// </summary>
        public DBCredentials DBCredentials
        {
            set { LoadData(value); }
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing is true only for an explicit Dispose call, so managed components are
            // released only then.
            if (disposing)
            {
                // components starts as null, so this check keeps Dispose from throwing.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call always runs and releases the control and its child labels.
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleSummaryPage));
            this.u_NetServiceField = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label4 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label3 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_enlistLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_connectionLifeTimeLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_maxPoolSizeLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_minPoolSizeLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_EnlistField = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ConnectionLifetimeField = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_MaxPoolSizeField = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_MinPoolSizeField = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ConnectionPoolingField = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label13 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_UnicodeField = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label11 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_UserNameField = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_NetServiceField
            // 
            resources.ApplyResources(this.u_NetServiceField, "u_NetServiceField");
            this.u_NetServiceField.BackColor = System.Drawing.SystemColors.Control;
            this.u_NetServiceField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_NetServiceField.Name = "u_NetServiceField";
            this.u_NetServiceField.TruncatedToolTipText = null;
            this.u_NetServiceField.UnTruncatedToolTipText = null;
            // 
            // label4
            // 
            this.label4.AccessibleName = null;
            this.label4.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.label4, "label4");
            this.label4.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label4.Name = "label4";
            this.label4.TruncatedToolTipText = null;
            this.label4.UnTruncatedToolTipText = null;
            // 
            // label3
            // 
            this.label3.AccessibleName = null;
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.label3, "label3");
            this.label3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label3.Name = "label3";
            this.label3.TruncatedToolTipText = null;
            this.label3.UnTruncatedToolTipText = null;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_enlistLbl);
            this.panel1.Controls.Add(this.u_connectionLifeTimeLbl);
            this.panel1.Controls.Add(this.u_maxPoolSizeLbl);
            this.panel1.Controls.Add(this.u_minPoolSizeLbl);
            this.panel1.Controls.Add(this.u_EnlistField);
            this.panel1.Controls.Add(this.u_ConnectionLifetimeField);
            this.panel1.Controls.Add(this.u_MaxPoolSizeField);
            this.panel1.Controls.Add(this.u_MinPoolSizeField);
            this.panel1.Controls.Add(this.u_ConnectionPoolingField);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.u_UnicodeField);
            this.panel1.Controls.Add(this.label11);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_enlistLbl
            // 
            this.u_enlistLbl.AccessibleName = null;
            this.u_enlistLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_enlistLbl, "u_enlistLbl");
            this.u_enlistLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_enlistLbl.Name = "u_enlistLbl";
            this.u_enlistLbl.TruncatedToolTipText = null;
            this.u_enlistLbl.UnTruncatedToolTipText = null;
            // 
            // u_connectionLifeTimeLbl
            // 
            this.u_connectionLifeTimeLbl.AccessibleName = null;
            this.u_connectionLifeTimeLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_connectionLifeTimeLbl, "u_connectionLifeTimeLbl");
            this.u_connectionLifeTimeLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_connectionLifeTimeLbl.Name = "u_connectionLifeTimeLbl";
            this.u_connectionLifeTimeLbl.TruncatedToolTipText = null;
            this.u_connectionLifeTimeLbl.UnTruncatedToolTipText = null;
            // 
            // u_maxPoolSizeLbl
            // 
            this.u_maxPoolSizeLbl.AccessibleName = null;
            this.u_maxPoolSizeLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_maxPoolSizeLbl, "u_maxPoolSizeLbl");
            this.u_maxPoolSizeLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_maxPoolSizeLbl.Name = "u_maxPoolSizeLbl";
            this.u_maxPoolSizeLbl.TruncatedToolTipText = null;
            this.u_maxPoolSizeLbl.UnTruncatedToolTipText = null;
            // 
            // u_minPoolSizeLbl
            // 
            this.u_minPoolSizeLbl.AccessibleName = null;
            this.u_minPoolSizeLbl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_minPoolSizeLbl, "u_minPoolSizeLbl");
            this.u_minPoolSizeLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_minPoolSizeLbl.Name = "u_minPoolSizeLbl";
            this.u_minPoolSizeLbl.TruncatedToolTipText = null;
            this.u_minPoolSizeLbl.UnTruncatedToolTipText = null;
            // 
            // u_EnlistField
            // 
            resources.ApplyResources(this.u_EnlistField, "u_EnlistField");
            this.u_EnlistField.BackColor = System.Drawing.SystemColors.Control;
            this.u_EnlistField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_EnlistField.Name = "u_EnlistField";
            this.u_EnlistField.TruncatedToolTipText = null;
            this.u_EnlistField.UnTruncatedToolTipText = null;
            // 
            // u_ConnectionLifetimeField
            // 
            resources.ApplyResources(this.u_ConnectionLifetimeField, "u_ConnectionLifetimeField");
            this.u_ConnectionLifetimeField.BackColor = System.Drawing.SystemColors.Control;
            this.u_ConnectionLifetimeField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_ConnectionLifetimeField.Name = "u_ConnectionLifetimeField";
            this.u_ConnectionLifetimeField.TruncatedToolTipText = null;
            this.u_ConnectionLifetimeField.UnTruncatedToolTipText = null;
            // 
            // u_MaxPoolSizeField
            // 
            resources.ApplyResources(this.u_MaxPoolSizeField, "u_MaxPoolSizeField");
            this.u_MaxPoolSizeField.BackColor = System.Drawing.SystemColors.Control;
            this.u_MaxPoolSizeField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MaxPoolSizeField.Name = "u_MaxPoolSizeField";
            this.u_MaxPoolSizeField.TruncatedToolTipText = null;
            this.u_MaxPoolSizeField.UnTruncatedToolTipText = null;
            // 
            // u_MinPoolSizeField
            // 
            resources.ApplyResources(this.u_MinPoolSizeField, "u_MinPoolSizeField");
            this.u_MinPoolSizeField.BackColor = System.Drawing.SystemColors.Control;
            this.u_MinPoolSizeField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MinPoolSizeField.Name = "u_MinPoolSizeField";
            this.u_MinPoolSizeField.TruncatedToolTipText = null;
            this.u_MinPoolSizeField.UnTruncatedToolTipText = null;
            // 
            // u_ConnectionPoolingField
            // 
            resources.ApplyResources(this.u_ConnectionPoolingField, "u_ConnectionPoolingField");
            this.u_ConnectionPoolingField.BackColor = System.Drawing.SystemColors.Control;
            this.u_ConnectionPoolingField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_ConnectionPoolingField.Name = "u_ConnectionPoolingField";
            this.u_ConnectionPoolingField.TruncatedToolTipText = null;
            this.u_ConnectionPoolingField.UnTruncatedToolTipText = null;
            // 
            // label13
            // 
            this.label13.AccessibleName = null;
            this.label13.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.label13, "label13");
            this.label13.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label13.Name = "label13";
            this.label13.TruncatedToolTipText = null;
            this.label13.UnTruncatedToolTipText = null;
            // 
            // u_UnicodeField
            // 
            resources.ApplyResources(this.u_UnicodeField, "u_UnicodeField");
            this.u_UnicodeField.BackColor = System.Drawing.SystemColors.Control;
            this.u_UnicodeField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_UnicodeField.Name = "u_UnicodeField";
            this.u_UnicodeField.TruncatedToolTipText = null;
            this.u_UnicodeField.UnTruncatedToolTipText = null;
            // 
            // label11
            // 
            this.label11.AccessibleName = null;
            this.label11.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.label11, "label11");
            this.label11.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label11.Name = "label11";
            this.label11.TruncatedToolTipText = null;
            this.label11.UnTruncatedToolTipText = null;
            // 
            // u_UserNameField
            // 
            resources.ApplyResources(this.u_UserNameField, "u_UserNameField");
            this.u_UserNameField.BackColor = System.Drawing.SystemColors.Control;
            this.u_UserNameField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_UserNameField.Name = "u_UserNameField";
            this.u_UserNameField.TruncatedToolTipText = null;
            this.u_UserNameField.UnTruncatedToolTipText = null;
            // 
            // label2
            // 
            this.label2.AccessibleName = null;
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.label2, "label2");
            this.label2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label2.Name = "label2";
            this.label2.TruncatedToolTipText = null;
            this.label2.UnTruncatedToolTipText = null;
            // 
            // tLabel1
            // 
            resources.ApplyResources(this.tLabel1, "tLabel1");
            this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.tLabel1.Name = "tLabel1";
            this.tLabel1.TruncatedToolTipText = null;
            this.tLabel1.UnTruncatedToolTipText = null;
            // 
            // OracleSummaryPage
            // 
            this.Controls.Add(this.tLabel1);
            this.Controls.Add(this.u_UserNameField);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.u_NetServiceField);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Name = "OracleSummaryPage";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Caption labels get their text only from resources, while the u_ fields ending in Field
        /// are the ones that LoadData overwrites.
        /// </summary>
        TLabel label4;
        TLabel label3;
        Panel panel1;
        private TLabel u_EnlistField;
        private TLabel u_ConnectionLifetimeField;
        private TLabel u_MaxPoolSizeField;
        private TLabel u_MinPoolSizeField;
        private TLabel u_ConnectionPoolingField;
        private TLabel label13;
        private TLabel label11;
        private TLabel u_NetServiceField;
        private TLabel u_UnicodeField;
        private TLabel u_UserNameField;
        private TLabel label2;
        private TLabel tLabel1;
        private TLabel u_minPoolSizeLbl;
        private TLabel u_maxPoolSizeLbl;
        private TLabel u_connectionLifeTimeLbl;
        private TLabel u_enlistLbl;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Static fields are resolved once per type, so later culture changes do not reach these
        /// strings.
        /// </summary>
        private static string m_YesLabel = ResString.GetGlobal("$Yes");
        private static string m_NoLabel = ResString.GetGlobal("$No");
        /// <summary>
        /// Unlike the Yes/No strings, this one comes from the subsystem's Common resources and is
        /// used as a format string with one argument.
        /// </summary>
        private static string m_SecondsLabel = ResString.Get(Obrotro.CMI.PSE.Core.ServiceManager.Resources.PSESubsystem.Common, "$SecondsLabel");
    }
}
