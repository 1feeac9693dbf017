/*
 * A user control that collects ICA client launch options: window width and height from two integer
 * spinners, and colour depth and encryption level from two drop-down lists. The constructor fills
 * each list by wrapping every enum value except the unknown one in a private item class. That
 * item's ToString supplies a localised display string, and the constructor then selects a default
 * entry. Read-only properties unwrap the selected item or convert the spinner value to int, so a
 * hosting dialog can read the user's choices once it closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog
{
    [SuppressUTOnClass(UTTypes.Encryption, "Encryption types are truly common")]
    public class LaunchIcaClientOptionsControl : UserControl
    {
        public LaunchIcaClientOptionsControl()
        {
            InitializeComponent();

            // Enum.GetValues returns the members sorted by value, so list order follows the
            // numeric values of ColorDepths and not the order the members are declared in.
            foreach (CpsSdk.Common.ColorDepths colors in Enum.GetValues(typeof(CpsSdk.Common.ColorDepths)))
            {
                // skip unknown
                if (colors != CpsSdk.Common.ColorDepths.DepthUnknown)
                {
                    this.colorsCombo.Items.Add(new ColorDepthItem(colors));
                }
            }
            // Index 1 is the second known depth once DepthUnknown is left out; the enum must
            // therefore yield at least two known depths, or this assignment throws
            // ArgumentOutOfRangeException.
            this.colorsCombo.SelectedIndex = 1;

            foreach (EncryptionLevel encryption in Enum.GetValues(typeof(EncryptionLevel)))
            {
                // skip unknown
                if (encryption != EncryptionLevel.Encryption_Unknown)
                {
                    this.encryptionCombo.Items.Add(new EncryptionItem(encryption));
                }
            }
            // Index 0 picks the lowest-valued known encryption level, so at least one level
            // besides Encryption_Unknown must exist.
            this.encryptionCombo.SelectedIndex = 0;            
        }

        public CpsSdk.Common.ColorDepths ColorDepths
        {
            get
            {
                // The constructor always sets a selection, and the DropDownList style allows only
                // list entries, so this cast holds as long as nothing else changes the list's
                // contents.
                return ((ColorDepthItem)this.colorsCombo.SelectedItem).ColorDepths;
            }
        }

        public EncryptionLevel EncryptionLevel
        {
            get
            {
                return ((EncryptionItem)this.encryptionCombo.SelectedItem).EncryptionLevel;
            }
        }

        //------------------------------------------------//
        /// <summary>
        /// width user has entered
        /// </summary>
        //------------------------------------------------//
        public int UserWidth
        {
            get
            {
                // The spinner holds a decimal; InitializeComponent bounds it to 320..8192 with 800
                // as the default, so the cast to int cannot overflow.
                return (int)this.widthVal.Value;
            }
        }

        //------------------------------------------------//
        /// <summary>
        /// height user has entered
        /// </summary>
        //------------------------------------------------//
        public int UserHeight
        {
            get
            {
                // Bounded to 200..8192 with a default of 600 by InitializeComponent, so the int
                // cast is exact.
                return (int)this.heightVal.Value;
            }
        }

        //------------------------------------------------//
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed;
        /// otherwise, false.
        /// </param>
        //------------------------------------------------//
        protected override void
        Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        //------------------------------------------------//
        /// <summary>
        /// Required method for Designer support - do not
        /// modify the contents of this method with the
        /// code editor.
        /// </summary>
        //------------------------------------------------//
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaunchIcaClientOptionsControl));
            this.windowSizeLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.widthLbl = new System.Windows.Forms.Label();
            this.widthVal = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.heightLbl = new System.Windows.Forms.Label();
            this.heightVal = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.colorsLbl = new System.Windows.Forms.Label();
            this.colorsCombo = new System.Windows.Forms.ComboBox();
            this.encryptionLbl = new System.Windows.Forms.Label();
            this.encryptionCombo = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.widthVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightVal)).BeginInit();
            this.SuspendLayout();
            // 
            // windowSizeLbl
            // 
            this.windowSizeLbl.AccessibleName = null;
            resources.ApplyResources(this.windowSizeLbl, "windowSizeLbl");
            this.windowSizeLbl.BackColor = System.Drawing.SystemColors.Control;
            this.windowSizeLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.windowSizeLbl.Name = "windowSizeLbl";
            this.windowSizeLbl.TruncatedToolTipText = null;
            this.windowSizeLbl.UnTruncatedToolTipText = null;
            // 
            // widthLbl
            // 
            resources.ApplyResources(this.widthLbl, "widthLbl");
            this.widthLbl.Name = "widthLbl";
            // 
            // widthVal
            // 
            resources.ApplyResources(this.widthVal, "widthVal");
            this.widthVal.Maximum = new decimal(new int[] {
            8192,
            0,
            0,
            0});
            this.widthVal.Minimum = new decimal(new int[] {
            320,
            0,
            0,
            0});
            this.widthVal.Name = "widthVal";
            this.widthVal.Value = new decimal(new int[] {
            800,
            0,
            0,
            0});
            // 
            // heightLbl
            // 
            resources.ApplyResources(this.heightLbl, "heightLbl");
            this.heightLbl.Name = "heightLbl";
            // 
            // heightVal
            // 
            resources.ApplyResources(this.heightVal, "heightVal");
            this.heightVal.Maximum = new decimal(new int[] {
            8192,
            0,
            0,
            0});
            this.heightVal.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.heightVal.Name = "heightVal";
            this.heightVal.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            // 
            // colorsLbl
            // 
            resources.ApplyResources(this.colorsLbl, "colorsLbl");
            this.colorsLbl.Name = "colorsLbl";
            // 
            // colorsCombo
            // 
            resources.ApplyResources(this.colorsCombo, "colorsCombo");
            this.colorsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorsCombo.FormattingEnabled = true;
            this.colorsCombo.Name = "colorsCombo";
            // 
            // encryptionLbl
            // 
            resources.ApplyResources(this.encryptionLbl, "encryptionLbl");
            this.encryptionLbl.Name = "encryptionLbl";
            // 
            // encryptionCombo
            // 
            resources.ApplyResources(this.encryptionCombo, "encryptionCombo");
            this.encryptionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encryptionCombo.FormattingEnabled = true;
            this.encryptionCombo.Name = "encryptionCombo";
            // 
            // LaunchIcaClientOptionsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.encryptionCombo);
            this.Controls.Add(this.encryptionLbl);
            this.Controls.Add(this.colorsCombo);
            this.Controls.Add(this.colorsLbl);
            this.Controls.Add(this.heightVal);
            this.Controls.Add(this.heightLbl);
            this.Controls.Add(this.widthVal);
            this.Controls.Add(this.widthLbl);
            this.Controls.Add(this.windowSizeLbl);
            this.Name = "LaunchIcaClientOptionsControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.widthVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightVal)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private Obrotro.WinFormsControls.Forms.TLabel windowSizeLbl;
        private System.Windows.Forms.Label widthLbl;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown widthVal;
        private System.Windows.Forms.Label heightLbl;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown heightVal;
        private System.Windows.Forms.Label colorsLbl;
        /// <summary>
        /// Holds only ColorDepthItem entries, which the ColorDepths property relies on when it
        /// casts.
        /// </summary>
        private System.Windows.Forms.ComboBox colorsCombo;
        private System.Windows.Forms.Label encryptionLbl;
        /// <summary>
        /// Holds only EncryptionItem entries, which the EncryptionLevel property relies on when it
        /// casts.
        /// </summary>
        private System.Windows.Forms.ComboBox encryptionCombo;

        /// <summary>
        /// Wraps one ColorDepths value so the combo can store the enum while showing localised text
        /// through ToString.
        /// </summary>
        private class ColorDepthItem
        {
            private CpsSdk.Common.ColorDepths depth;

            public ColorDepthItem(CpsSdk.Common.ColorDepths depth)
            {
                this.depth = depth;
            }

            public CpsSdk.Common.ColorDepths ColorDepths
            {
                get
                {
                    return depth;
                }
            }

            public override string ToString()
            {
                // The resource key is "$" followed by the enum member name, looked up in the
                // global string table.
                return ServiceManager.Services.ResString.GetGlobal("$" + depth.ToString());
            }
        }

        /// <summary>
        /// Same pattern as ColorDepthItem, applied to EncryptionLevel values.
        /// </summary>
        private class EncryptionItem
        {
            private EncryptionLevel enc;

            public EncryptionItem(EncryptionLevel enc)
            {
                this.enc = enc;
            }

            public EncryptionLevel EncryptionLevel
            {
                get
                {
                    return enc;
                }
            }

            public override string ToString()
            {
                // Unlike ColorDepthItem, this looks the "$"-prefixed member name up in the CMO_APP
                // subsystem table instead of the global one.
                return ServiceManager.Services.ResString.Get(PSESubsystem.CMO_APP, "$" + enc.ToString());
            }
        }
    }
}
