/*
 * Shows a database configuration's server name, database name and advanced connection settings as
 * text in labels on a page. InitializeComponent builds the labels and takes their layout and
 * caption text from the page's resource file. LoadData then turns a configuration into display
 * strings: true and false become the shared Yes and No texts, times and packet size go through
 * unit format strings, and pool sizes become plain numbers. The label text is never read back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using Obrotro.CMI.PSE.Core.ServiceManager;
using PSESubsystem = Obrotro.CMI.PSE.Core.ServiceManager.Resources.PSESubsystem;
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog
{
    [SuppressUTOnClass(Core.Classes.UTTypes.NeedsTest, "Uses strings common with other pages")]
    internal class SQLSummaryPage : UserControl
    {
        /// <summary>
        /// The u_…Field labels are the ones LoadData writes to. The others, including the u_…Lbl
        /// captions, get their text only from resources.
        /// </summary>
        private TLabel u_DatabaseNameField;
        private TLabel u_DatabaseServerField;
        private TLabel label8;
        private TLabel label4;
        private TLabel label5;
        private TLabel label3;
        /// <summary>
        /// The panel holds the advanced options and their captions, while server, database name and
        /// their captions sit directly on the page.
        /// </summary>
        private Panel panel1;
        private TLabel u_EnlistField;
        private TLabel u_ConnectionResetField;
        private TLabel u_ConnectionLifetimeField;
        private TLabel u_MaxPoolSizeField;
        private TLabel u_MinPoolSizeField;
        private TLabel u_ConnectionPoolingField;
        private TLabel label13;
        private TLabel u_PacketSizeField;
        private TLabel label11;
        private TLabel u_ConnectionTimeoutField;
        private TLabel label9;
        private TLabel tLabel2;
        private TLabel u_UseEncryptionField;
        private TLabel u_minPoolSizeLbl;
        private TLabel u_maxPoolSizeLbl;
        private TLabel u_connectionLifeTimeLbl;
        private TLabel u_connectionResetLbl;
        private TLabel u_enlistLbl;
        private Container components;

        /// <summary>
        /// Without a config, the value fields keep their resource text until DBConfiguartion is
        /// set.
        /// </summary>
        public SQLSummaryPage()
        {
            // This has to run before anything else touches a label field, since it creates them
            // all.
            InitializeComponent();
            // The page takes keyboard focus only when a screen reader is on. This is read once, at
            // construction.
            TabStop = Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn;
        }

        /// <summary>
        /// This chains to the parameterless constructor first, so the labels exist before LoadData
        /// writes to them.
        /// </summary>
        public SQLSummaryPage(DBConfiguration config)
            : this()
        {
            LoadData(config);
        }

        /// <summary>
        /// These texts are fetched once, when the type is first used, so a later culture change
        /// does not alter them.
        /// </summary>
        private static string m_YesLabel = ResString.GetGlobal("$Yes");
        private static string m_NoLabel = ResString.GetGlobal("$No");
        /// <summary>
        /// The unit formats come from the subsystem's own resource set, while Yes and No come from
        /// the global strings.
        /// </summary>
        private static string m_BytesLabel = ResString.Get(PSESubsystem.PseCaltanorRes, "$BytesLabel");
        private static string m_SecondsLabel = ResString.Get(PSESubsystem.PseCaltanorRes, "$SecondsLabel");

        /// <summary>
        /// Each call with a non-null config overwrites all eleven value fields.
        /// </summary>
        private void LoadData(DBConfiguration config)
        {
            // A null config leaves every field as it is. A null after an earlier load therefore
            // keeps the old values showing.
            if (config != null)
            {
                // Names are shown exactly as given, with no formatting.
                u_DatabaseServerField.UText = config.SqlServerName;
                u_DatabaseNameField.UText = config.SqlDatabaseName;
                u_UseEncryptionField.UText = config.SqlServerAdvancedOptions.UseEncryption ? m_YesLabel : m_NoLabel;
                // m_SecondsLabel and m_BytesLabel are format strings filled with the value, so
                // they must hold a {0} placeholder or the number is dropped. For example, "{0}
                // seconds" with 30 gives "30 seconds".
                u_ConnectionTimeoutField.UText = string.Format(System.Globalization.CultureInfo.CurrentCulture, m_SecondsLabel, config.SqlServerAdvancedOptions.ConnectionTimeout);
                u_PacketSizeField.UText = string.Format(System.Globalization.CultureInfo.CurrentCulture, m_BytesLabel, config.SqlServerAdvancedOptions.PacketSize);
                u_ConnectionPoolingField.UText = config.SqlServerAdvancedOptions.ConnectionPooling ? m_YesLabel : m_NoLabel;
                // Pool sizes carry no unit and no group separator, so 1000 shows as "1000".
                u_MinPoolSizeField.UText = config.SqlServerAdvancedOptions.MinPoolSize.ToString(System.Globalization.CultureInfo.CurrentCulture);
                u_MaxPoolSizeField.UText = config.SqlServerAdvancedOptions.MaxPoolSize.ToString(System.Globalization.CultureInfo.CurrentCulture);
                // The lifetime reuses the seconds format used for the timeout.
                u_ConnectionLifetimeField.UText = string.Format(System.Globalization.CultureInfo.CurrentCulture, m_SecondsLabel, config.SqlServerAdvancedOptions.ConnectionLifetime);
                u_ConnectionResetField.UText = config.SqlServerAdvancedOptions.ConnectionReset ? m_YesLabel : m_NoLabel;
                u_EnlistField.UText = config.SqlServerAdvancedOptions.Enlist ? m_YesLabel : m_NoLabel;
            }
        }

        /// <summary>
        /// Write-only. Each set reloads every field, the same way the constructor's config does.
        /// </summary>
        public DBConfiguration DBConfiguartion
        {
            set
            {
                LoadData(value);
            }
        }

        /// <summary>
        /// components is released only on an explicit dispose, and the base class is disposed in
        /// every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both layouts are suspended while controls are added, so one layout pass at the end
        /// places everything.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SQLSummaryPage));
            this.u_DatabaseNameField = new TLabel();
            this.u_DatabaseServerField = new TLabel();
            this.label8 = new TLabel();
            this.label4 = new TLabel();
            this.label5 = new TLabel();
            this.label3 = new TLabel();
            this.panel1 = new Panel();
            this.u_enlistLbl = new TLabel();
            this.u_connectionResetLbl = new TLabel();
            this.u_connectionLifeTimeLbl = new TLabel();
            this.u_maxPoolSizeLbl = new TLabel();
            this.u_minPoolSizeLbl = new TLabel();
            this.u_UseEncryptionField = new TLabel();
            this.u_EnlistField = new TLabel();
            this.u_ConnectionResetField = new TLabel();
            this.u_ConnectionLifetimeField = new TLabel();
            this.u_MaxPoolSizeField = new TLabel();
            this.u_MinPoolSizeField = new TLabel();
            this.u_ConnectionPoolingField = new TLabel();
            this.u_PacketSizeField = new TLabel();
            this.u_ConnectionTimeoutField = new TLabel();
            this.label9 = new TLabel();
            this.label11 = new TLabel();
            this.tLabel2 = new TLabel();
            this.label13 = new TLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_DatabaseNameField
            // 
            resources.ApplyResources(this.u_DatabaseNameField, "u_DatabaseNameField");
            this.u_DatabaseNameField.BackColor = SystemColors.Control;
            this.u_DatabaseNameField.LinkArea = new LinkArea(0, 0);
            this.u_DatabaseNameField.Name = "u_DatabaseNameField";
            this.u_DatabaseNameField.TruncatedToolTipText = null;
            this.u_DatabaseNameField.UnTruncatedToolTipText = null;
            // 
            // u_DatabaseServerField
            // 
            resources.ApplyResources(this.u_DatabaseServerField, "u_DatabaseServerField");
            this.u_DatabaseServerField.BackColor = SystemColors.Control;
            this.u_DatabaseServerField.LinkArea = new LinkArea(0, 0);
            this.u_DatabaseServerField.Name = "u_DatabaseServerField";
            this.u_DatabaseServerField.TruncatedToolTipText = null;
            this.u_DatabaseServerField.UnTruncatedToolTipText = null;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = SystemColors.Control;
            this.label8.LinkArea = new LinkArea(0, 0);
            this.label8.Name = "label8";
            this.label8.TruncatedToolTipText = null;
            this.label8.UnTruncatedToolTipText = null;
            // 
            // label4
            // 
            this.label4.AccessibleName = null;
            this.label4.BackColor = SystemColors.Control;
            resources.ApplyResources(this.label4, "label4");
            this.label4.LinkArea = new LinkArea(0, 0);
            this.label4.Name = "label4";
            this.label4.TruncatedToolTipText = null;
            this.label4.UnTruncatedToolTipText = null;
            // 
            // label5
            // 
            this.label5.AccessibleName = null;
            this.label5.BackColor = SystemColors.Control;
            resources.ApplyResources(this.label5, "label5");
            this.label5.LinkArea = new LinkArea(0, 0);
            this.label5.Name = "label5";
            this.label5.TruncatedToolTipText = null;
            this.label5.UnTruncatedToolTipText = null;
            // 
            // label3
            // 
            this.label3.AccessibleName = null;
            this.label3.BackColor = SystemColors.Control;
            resources.ApplyResources(this.label3, "label3");
            this.label3.LinkArea = new LinkArea(0, 0);
            this.label3.Name = "label3";
            this.label3.TruncatedToolTipText = null;
            this.label3.UnTruncatedToolTipText = null;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_enlistLbl);
            this.panel1.Controls.Add(this.u_connectionResetLbl);
            this.panel1.Controls.Add(this.u_connectionLifeTimeLbl);
            this.panel1.Controls.Add(this.u_maxPoolSizeLbl);
            this.panel1.Controls.Add(this.u_minPoolSizeLbl);
            this.panel1.Controls.Add(this.u_UseEncryptionField);
            this.panel1.Controls.Add(this.u_EnlistField);
            this.panel1.Controls.Add(this.u_ConnectionResetField);
            this.panel1.Controls.Add(this.u_ConnectionLifetimeField);
            this.panel1.Controls.Add(this.u_MaxPoolSizeField);
            this.panel1.Controls.Add(this.u_MinPoolSizeField);
            this.panel1.Controls.Add(this.u_ConnectionPoolingField);
            this.panel1.Controls.Add(this.u_PacketSizeField);
            this.panel1.Controls.Add(this.u_ConnectionTimeoutField);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.tLabel2);
            this.panel1.Controls.Add(this.label13);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_enlistLbl
            // 
            this.u_enlistLbl.AccessibleName = null;
            this.u_enlistLbl.BackColor = SystemColors.Control;
            resources.ApplyResources(this.u_enlistLbl, "u_enlistLbl");
            this.u_enlistLbl.LinkArea = new LinkArea(0, 0);
            this.u_enlistLbl.Name = "u_enlistLbl";
            this.u_enlistLbl.TruncatedToolTipText = null;
            this.u_enlistLbl.UnTruncatedToolTipText = null;
            // 
            // u_connectionResetLbl
            // 
            this.u_connectionResetLbl.AccessibleName = null;
            this.u_connectionResetLbl.BackColor = SystemColors.Control;
            resources.ApplyResources(this.u_connectionResetLbl, "u_connectionResetLbl");
            this.u_connectionResetLbl.LinkArea = new LinkArea(0, 0);
            this.u_connectionResetLbl.Name = "u_connectionResetLbl";
            this.u_connectionResetLbl.TruncatedToolTipText = null;
            this.u_connectionResetLbl.UnTruncatedToolTipText = null;
            // 
            // u_connectionLifeTimeLbl
            // 
            this.u_connectionLifeTimeLbl.AccessibleName = null;
            this.u_connectionLifeTimeLbl.BackColor = SystemColors.Control;
            resources.ApplyResources(this.u_connectionLifeTimeLbl, "u_connectionLifeTimeLbl");
            this.u_connectionLifeTimeLbl.LinkArea = new LinkArea(0, 0);
            this.u_connectionLifeTimeLbl.Name = "u_connectionLifeTimeLbl";
            this.u_connectionLifeTimeLbl.TruncatedToolTipText = null;
            this.u_connectionLifeTimeLbl.UnTruncatedToolTipText = null;
            // 
            // u_maxPoolSizeLbl
            // 
            this.u_maxPoolSizeLbl.AccessibleName = null;
            this.u_maxPoolSizeLbl.BackColor = SystemColors.Control;
            resources.ApplyResources(this.u_maxPoolSizeLbl, "u_maxPoolSizeLbl");
            this.u_maxPoolSizeLbl.LinkArea = new LinkArea(0, 0);
            this.u_maxPoolSizeLbl.Name = "u_maxPoolSizeLbl";
            this.u_maxPoolSizeLbl.TruncatedToolTipText = null;
            this.u_maxPoolSizeLbl.UnTruncatedToolTipText = null;
            // 
            // u_minPoolSizeLbl
            // 
            this.u_minPoolSizeLbl.AccessibleName = null;
            this.u_minPoolSizeLbl.BackColor = SystemColors.Control;
            resources.ApplyResources(this.u_minPoolSizeLbl, "u_minPoolSizeLbl");
            this.u_minPoolSizeLbl.LinkArea = new LinkArea(0, 0);
            this.u_minPoolSizeLbl.Name = "u_minPoolSizeLbl";
            this.u_minPoolSizeLbl.TruncatedToolTipText = null;
            this.u_minPoolSizeLbl.UnTruncatedToolTipText = null;
            // 
            // u_UseEncryptionField
            // 
            resources.ApplyResources(this.u_UseEncryptionField, "u_UseEncryptionField");
            this.u_UseEncryptionField.BackColor = SystemColors.Control;
            this.u_UseEncryptionField.LinkArea = new LinkArea(0, 0);
            this.u_UseEncryptionField.Name = "u_UseEncryptionField";
            this.u_UseEncryptionField.TruncatedToolTipText = null;
            this.u_UseEncryptionField.UnTruncatedToolTipText = null;
            // 
            // u_EnlistField
            // 
            resources.ApplyResources(this.u_EnlistField, "u_EnlistField");
            this.u_EnlistField.BackColor = SystemColors.Control;
            this.u_EnlistField.LinkArea = new LinkArea(0, 0);
            this.u_EnlistField.Name = "u_EnlistField";
            this.u_EnlistField.TruncatedToolTipText = null;
            this.u_EnlistField.UnTruncatedToolTipText = null;
            // 
            // u_ConnectionResetField
            // 
            resources.ApplyResources(this.u_ConnectionResetField, "u_ConnectionResetField");
            this.u_ConnectionResetField.BackColor = SystemColors.Control;
            this.u_ConnectionResetField.LinkArea = new LinkArea(0, 0);
            this.u_ConnectionResetField.Name = "u_ConnectionResetField";
            this.u_ConnectionResetField.TruncatedToolTipText = null;
            this.u_ConnectionResetField.UnTruncatedToolTipText = null;
            // 
            // u_ConnectionLifetimeField
            // 
            resources.ApplyResources(this.u_ConnectionLifetimeField, "u_ConnectionLifetimeField");
            this.u_ConnectionLifetimeField.BackColor = SystemColors.Control;
            this.u_ConnectionLifetimeField.LinkArea = new LinkArea(0, 0);
            this.u_ConnectionLifetimeField.Name = "u_ConnectionLifetimeField";
            this.u_ConnectionLifetimeField.TruncatedToolTipText = null;
            this.u_ConnectionLifetimeField.UnTruncatedToolTipText = null;
            // 
            // u_MaxPoolSizeField
            // 
            resources.ApplyResources(this.u_MaxPoolSizeField, "u_MaxPoolSizeField");
            this.u_MaxPoolSizeField.BackColor = SystemColors.Control;
            this.u_MaxPoolSizeField.LinkArea = new LinkArea(0, 0);
            this.u_MaxPoolSizeField.Name = "u_MaxPoolSizeField";
            this.u_MaxPoolSizeField.TruncatedToolTipText = null;
            this.u_MaxPoolSizeField.UnTruncatedToolTipText = null;
            // 
            // u_MinPoolSizeField
            // 
            resources.ApplyResources(this.u_MinPoolSizeField, "u_MinPoolSizeField");
            this.u_MinPoolSizeField.BackColor = SystemColors.Control;
            this.u_MinPoolSizeField.LinkArea = new LinkArea(0, 0);
            this.u_MinPoolSizeField.Name = "u_MinPoolSizeField";
            this.u_MinPoolSizeField.TruncatedToolTipText = null;
            this.u_MinPoolSizeField.UnTruncatedToolTipText = null;
            // 
            // u_ConnectionPoolingField
            // 
            resources.ApplyResources(this.u_ConnectionPoolingField, "u_ConnectionPoolingField");
            this.u_ConnectionPoolingField.BackColor = SystemColors.Control;
            this.u_ConnectionPoolingField.LinkArea = new LinkArea(0, 0);
            this.u_ConnectionPoolingField.Name = "u_ConnectionPoolingField";
            this.u_ConnectionPoolingField.TruncatedToolTipText = null;
            this.u_ConnectionPoolingField.UnTruncatedToolTipText = null;
            // 
            // u_PacketSizeField
            // 
            resources.ApplyResources(this.u_PacketSizeField, "u_PacketSizeField");
            this.u_PacketSizeField.BackColor = SystemColors.Control;
            this.u_PacketSizeField.LinkArea = new LinkArea(0, 0);
            this.u_PacketSizeField.Name = "u_PacketSizeField";
            this.u_PacketSizeField.TruncatedToolTipText = null;
            this.u_PacketSizeField.UnTruncatedToolTipText = null;
            // 
            // u_ConnectionTimeoutField
            // 
            resources.ApplyResources(this.u_ConnectionTimeoutField, "u_ConnectionTimeoutField");
            this.u_ConnectionTimeoutField.BackColor = SystemColors.Control;
            this.u_ConnectionTimeoutField.LinkArea = new LinkArea(0, 0);
            this.u_ConnectionTimeoutField.Name = "u_ConnectionTimeoutField";
            this.u_ConnectionTimeoutField.TruncatedToolTipText = null;
            this.u_ConnectionTimeoutField.UnTruncatedToolTipText = null;
            // 
            // label9
            // 
            this.label9.AccessibleName = null;
            this.label9.BackColor = SystemColors.Control;
            resources.ApplyResources(this.label9, "label9");
            this.label9.LinkArea = new LinkArea(0, 0);
            this.label9.Name = "label9";
            this.label9.TruncatedToolTipText = null;
            this.label9.UnTruncatedToolTipText = null;
            // 
            // label11
            // 
            this.label11.AccessibleName = null;
            this.label11.BackColor = SystemColors.Control;
            resources.ApplyResources(this.label11, "label11");
            this.label11.LinkArea = new LinkArea(0, 0);
            this.label11.Name = "label11";
            this.label11.TruncatedToolTipText = null;
            this.label11.UnTruncatedToolTipText = null;
            // 
            // tLabel2
            // 
            this.tLabel2.AccessibleName = null;
            this.tLabel2.BackColor = SystemColors.Control;
            resources.ApplyResources(this.tLabel2, "tLabel2");
            this.tLabel2.LinkArea = new LinkArea(0, 0);
            this.tLabel2.Name = "tLabel2";
            this.tLabel2.TruncatedToolTipText = null;
            this.tLabel2.UnTruncatedToolTipText = null;
            // 
            // label13
            // 
            this.label13.AccessibleName = null;
            this.label13.BackColor = SystemColors.Control;
            resources.ApplyResources(this.label13, "label13");
            this.label13.LinkArea = new LinkArea(0, 0);
            this.label13.Name = "label13";
            this.label13.TruncatedToolTipText = null;
            this.label13.UnTruncatedToolTipText = null;
            // 
            // SQLSummaryPage
            // 
            this.Controls.Add(this.u_DatabaseNameField);
            this.Controls.Add(this.u_DatabaseServerField);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Name = "SQLSummaryPage";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
