using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs
{
    /// <summary>
    /// Summary description for ShadowForm.
    /// </summary>
    public class ShadowForm : Form
    {
        #region DWShadowForm Members

        #region Class Level Variables

        /// <summary>
        /// A state bit indicating the keyboard scan state for the key pressed without any modifiers
        /// </summary>
        private const byte KBDBASE = 0;

        /// <summary>
        /// A state bit indicating the keyboard scan state for the shift key pressed
        /// </summary>
        private const byte KBDSHIFT = 1;

        /// <summary>
        /// A state bit indicating the keyboard scan state for the control key pressed
        /// </summary>
        private const byte KBDCTRL = 2;

        /// <summary>
        /// A state bit indicating the keyboard scan state for the alt key pressed
        /// </summary>
        private const byte KBDALT = 0x04;

        private System.Windows.Forms.Button u_OKButton;
        private System.Windows.Forms.Button u_CancelButton;
        private System.Windows.Forms.Label u_HotKeyLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_SequenceLabel;
        private System.Windows.Forms.CheckBox u_ShiftBox;
        private System.Windows.Forms.CheckBox u_CtrlBox;
        private System.Windows.Forms.CheckBox u_AltBox;
        private System.Windows.Forms.ComboBox u_HotKeyCombo;
        private System.Windows.Forms.GroupBox u_GgroupBox1;
        private Obrotro.WinFormsControls.Forms.TLabel u_HelpText;
        private Extension m_extension;
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary u_strings;
        private System.Windows.Forms.CheckBox u_hideInvalidBox;
        /// <summary>
        /// Needed to sort the items in the combobox
        /// </summary>
        private IList<HK> m_listOfKeys;
        private System.ComponentModel.Container components;
        #endregion Class Level Variables

        #region Constructors

        /// <summary>
        /// Private constructor, builds the form and the list of keys
        /// </summary>
        private ShadowForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Now, let's group some buttons together for keyboard accessibility
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_hideInvalidBox });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_AltBox, u_CtrlBox, u_ShiftBox });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_OKButton, u_CancelButton });

            u_SequenceLabel.AccessibleName = u_GgroupBox1.Text;

            // This list has to be filled before anything calls PopulateComboBox. The designer sets
            // the checkboxes before it attaches CheckedChanged, so no handler runs during
            // InitializeComponent.
            m_listOfKeys = new List<HK>();

            // First empty record
            m_listOfKeys.Add(new HK(Keys.None, String.Empty));

            // Now 0-9
            for (Keys k = Keys.D0; k <= Keys.D9; k++)
            {
                // Keys.D0 to Keys.D9 are named "D0" to "D9", so dropping the first character
                // leaves the digit, e.g. "D7" gives "7".
                m_listOfKeys.Add(new HK(k, k.ToString().Substring(1))); // To cut off the first "D"
            }

            // Now, A-Z
            for (Keys k = Keys.A; k <= Keys.Z; k++)
            {
                m_listOfKeys.Add(new HK(k));
            }


            // String array of the key names to be added
            string strKeyName = u_strings["ShadowKeyNames"];

            // ShadowKeyNames must hold at least 18 comma-separated names, in the order of the adds
            // below. Fewer names throw IndexOutOfRangeException.
            string[] arrKeys = strKeyName.Split(',');

            // Add them one by one
            int nCnt = 0;

            m_listOfKeys.Add(new HK(Keys.Back, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Delete, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Down, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.End, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Enter, arrKeys[nCnt++]));
            // F1 to F12 show their enum names and take no entry from arrKeys.
            for (Keys k = Keys.F1; k <= Keys.F12; k++)
            {
                m_listOfKeys.Add(new HK(k));
            }
            m_listOfKeys.Add(new HK(Keys.Home, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Insert, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Left, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Subtract, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.PageDown, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.PageUp, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Add, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Snapshot, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Right, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Space, arrKeys[nCnt++]));
            // Kept so the constructor can select it. With the designer defaults (Ctrl only, hide
            // invalid on), Multiply passes the filter.
            HK hkMult = new HK(Keys.Multiply, arrKeys[nCnt++]);
            m_listOfKeys.Add(hkMult);
            m_listOfKeys.Add(new HK(Keys.Tab, arrKeys[nCnt++]));
            m_listOfKeys.Add(new HK(Keys.Up, arrKeys[nCnt++]));

            // The combo is empty here, so SelectedHK reads null and no earlier selection is
            // restored.
            PopulateComboBox();
            SelectedHK = hkMult;
        }

        /// <summary>
        /// Constructor as it should be
        /// </summary>
        /// <param name="extension"></param>
        public ShadowForm(Extension extension)
            : this()
        {
            m_extension = extension;
        }

        #endregion Constructors

        #region Clean up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Clean Up

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShadowForm));
            this.u_OKButton = new System.Windows.Forms.Button();
            this.u_CancelButton = new System.Windows.Forms.Button();
            this.u_HotKeyLabel = new System.Windows.Forms.Label();
            this.u_SequenceLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ShiftBox = new System.Windows.Forms.CheckBox();
            this.u_CtrlBox = new System.Windows.Forms.CheckBox();
            this.u_AltBox = new System.Windows.Forms.CheckBox();
            this.u_HotKeyCombo = new System.Windows.Forms.ComboBox();
            this.u_GgroupBox1 = new System.Windows.Forms.GroupBox();
            this.u_HelpText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.u_hideInvalidBox = new System.Windows.Forms.CheckBox();
            this.u_GgroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_OKButton
            // 
            resources.ApplyResources(this.u_OKButton, "u_OKButton");
            this.u_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_OKButton.Name = "u_OKButton";
            this.u_OKButton.Click += new System.EventHandler(this.u_OKButton_Click);
            // 
            // u_CancelButton
            // 
            resources.ApplyResources(this.u_CancelButton, "u_CancelButton");
            this.u_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_CancelButton.Name = "u_CancelButton";
            // 
            // u_HotKeyLabel
            // 
            resources.ApplyResources(this.u_HotKeyLabel, "u_HotKeyLabel");
            this.u_HotKeyLabel.Name = "u_HotKeyLabel";
            // 
            // u_SequenceLabel
            // 
            this.u_SequenceLabel.AccessibleName = null;
            this.u_SequenceLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_SequenceLabel, "u_SequenceLabel");
            this.u_SequenceLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_SequenceLabel.Name = "u_SequenceLabel";
            this.u_SequenceLabel.TruncatedToolTipText = null;
            this.u_SequenceLabel.UnTruncatedToolTipText = null;
            // 
            // u_ShiftBox
            // 
            resources.ApplyResources(this.u_ShiftBox, "u_ShiftBox");
            this.u_ShiftBox.Name = "u_ShiftBox";
            this.u_ShiftBox.CheckedChanged += new System.EventHandler(this.CheckboxChanged);
            // 
            // u_CtrlBox
            // 
            this.u_CtrlBox.Checked = true;
            this.u_CtrlBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_CtrlBox, "u_CtrlBox");
            this.u_CtrlBox.Name = "u_CtrlBox";
            this.u_CtrlBox.CheckedChanged += new System.EventHandler(this.CheckboxChanged);
            // 
            // u_AltBox
            // 
            resources.ApplyResources(this.u_AltBox, "u_AltBox");
            this.u_AltBox.Name = "u_AltBox";
            this.u_AltBox.CheckedChanged += new System.EventHandler(this.CheckboxChanged);
            // 
            // u_HotKeyCombo
            // 
            resources.ApplyResources(this.u_HotKeyCombo, "u_HotKeyCombo");
            this.u_HotKeyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_HotKeyCombo.FormattingEnabled = true;
            this.u_HotKeyCombo.Name = "u_HotKeyCombo";
            this.u_HotKeyCombo.SelectedIndexChanged += new System.EventHandler(this.u_HotKeyCombo_SelectedIndexChanged);
            // 
            // u_GgroupBox1
            // 
            resources.ApplyResources(this.u_GgroupBox1, "u_GgroupBox1");
            this.u_GgroupBox1.Controls.Add(this.u_hideInvalidBox);
            this.u_GgroupBox1.Name = "u_GgroupBox1";
            this.u_GgroupBox1.TabStop = false;
            // 
            // u_HelpText
            // 
            this.u_HelpText.AccessibleName = null;
            resources.ApplyResources(this.u_HelpText, "u_HelpText");
            this.u_HelpText.BackColor = System.Drawing.SystemColors.Control;
            this.u_HelpText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_HelpText.MultiLine = true;
            this.u_HelpText.Name = "u_HelpText";
            this.u_HelpText.TruncatedToolTipText = null;
            this.u_HelpText.UnTruncatedToolTipText = null;
            // 
            // u_strings
            // 
            this.u_strings["ShadowKeyNames"] = resources.GetString("ShadowKeyNames");
            // 
            // u_hideInvalidBox
            // 
            this.u_hideInvalidBox.Checked = true;
            this.u_hideInvalidBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_hideInvalidBox, "u_hideInvalidBox");
            this.u_hideInvalidBox.Name = "u_hideInvalidBox";
            this.u_hideInvalidBox.CheckedChanged += new System.EventHandler(this.CheckboxChanged);
            // 
            // ShadowForm
            // 
            this.AcceptButton = this.u_OKButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_CancelButton;
            this.Controls.Add(this.u_HelpText);
            this.Controls.Add(this.u_AltBox);
            this.Controls.Add(this.u_CtrlBox);
            this.Controls.Add(this.u_ShiftBox);
            this.Controls.Add(this.u_SequenceLabel);
            this.Controls.Add(this.u_HotKeyLabel);
            this.Controls.Add(this.u_HotKeyCombo);
            this.Controls.Add(this.u_OKButton);
            this.Controls.Add(this.u_CancelButton);
            this.Controls.Add(this.u_GgroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShadowForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ShadowForm_HelpRequested);
            this.u_GgroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #endregion DWShadowForm Members

        /// <summary>
        /// Get the currently selected hot key
        /// </summary>
        public string HotKeyVK
        {
            get
            {
                // Lowercase hex of the virtual key, e.g. Keys.Multiply (0x6A) gives "6a". After
                // construction the combo always has a selection, so this is not null.
                return SelectedHK.Code;
            }
        }

        /// <summary>
        /// Getter, retrieves/sets the selected hot key
        /// </summary>
        private HK SelectedHK
        {
            get
            {
                return u_HotKeyCombo.SelectedItem as HK;
            }
            set
            {
                // HK does not override Equals, so this matches only the same instances taken from
                // m_listOfKeys.
                if (u_HotKeyCombo.Items.Contains(value))
                {
                    u_HotKeyCombo.SelectedItem = value;
                }
                else
                {
                    // Index 0 is the empty Keys.None entry. It passes every filter, so this
                    // fallback always lands on it when the earlier key has been filtered out.
                    if (u_HotKeyCombo.Items.Count > 0)
                        u_HotKeyCombo.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Calculate the modifier keys from set checkboxes
        /// </summary>
        public string HotKeyModifiers
        {
            get
            {
                // Hex with no padding: Ctrl alone gives "2", Ctrl+Alt gives "6", Shift+Ctrl+Alt
                // gives "7", and no modifier gives "0".
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:x}", HotKeyModifiersByte);
            }
        }

        /// <summary>
        /// Get the modifier keys, translated into byte
        /// </summary>
        private byte HotKeyModifiersByte
        {
            get
            {
                // Starts at KBDBASE (no modifiers). Each checked box ORs in its own bit.
                byte modifiers = 0;
                if (u_ShiftBox.Checked)
                    modifiers |= KBDSHIFT;
                if (u_CtrlBox.Checked)
                    modifiers |= KBDCTRL;
                if (u_AltBox.Checked)
                    modifiers |= KBDALT;
                return modifiers;
            }
        }

        /// <summary>
        /// Use collection of known working keyboard hotkey string
        /// (maps to VK table) and current key combination to further
        /// filter down to a list of valid options.
        /// </summary>
        private void CheckboxChanged(object sender, EventArgs e)
        {
            PopulateComboBox();
        }

        private void u_HotKeyCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK stays disabled while the empty entry is selected.
            u_OKButton.Enabled = SelectedHK.Keys != Keys.None;
        }

        private void PopulateComboBox()
        {
            // Save the user's selections
            HK selected = SelectedHK;

            // Clean up
            u_HotKeyCombo.Items.Clear();

            // Init variables
            byte keyCombo = HotKeyModifiersByte;
            // With the box unchecked every key is listed and the filter is skipped.
            bool displayAllKeys = !u_hideInvalidBox.Checked;

            // Populate the list of allowed keystrokes
            foreach (HK k in m_listOfKeys)
            {
                // Order follows m_listOfKeys, so the empty entry is always first.
                if (displayAllKeys || IsKeyCombinationValid(keyCombo, k))
                {
                    u_HotKeyCombo.Items.Add(k);
                }
            }

            // Restore the previous selection
            if (selected != null) SelectedHK = selected;
        }

        private void u_OKButton_Click(object sender, EventArgs e)
        {
        }

        #region Context help

        /// <summary>
        /// Help button was clicked on one of the form controls
        /// </summary>
        private void ShadowForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // Only the parameterless constructor leaves m_extension null. Help is then not shown,
            // but the request is still marked handled.
            if (m_extension != null)
                m_extension.Framework.ShowHelp(String.Empty);

            // Let the system know, no default Help window should be launched
            hlpevent.Handled = true;
        }

        #endregion Context help

        #region Validate Key Combinations

        /// <summary>
        /// Helper class to contain name(+friendname)/keycode pair
        /// </summary>
        private class HK
        {
            /// <summary>
            /// String to display for the key
            /// </summary>
            private string m_KeyStr;

            /// <summary>
            /// Hexadecimal code of the key, exactly as it should be stored in the registry
            /// </summary>
            private string m_Code;

            /// <summary>
            /// Virtual key
            /// </summary>
            private Keys m_Key;

            /// <summary>
            /// Constructor, that calculates Code automatically
            /// </summary>
            /// <param name="key"></param>
            public HK(Keys key)
            {
                m_Key = key;
                m_KeyStr = key.ToString();
                // Every key used here is at most 0xFF, so "x2" always gives two digits, e.g.
                // Keys.A (65) gives "41" and Keys.None gives "00".
                m_Code = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:x2}", System.Convert.ToInt32(key, System.Globalization.CultureInfo.CurrentCulture));
            }

            /// <summary>
            /// Constructor that takes other name, instead of the enum's name
            /// </summary>
            /// <param name="key"></param>
            /// <param name="name"></param>
            public HK(Keys key, String name)
            {
                m_Key = key;
                m_KeyStr = name;
                m_Code = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:x2}", Convert.ToInt32(key, System.Globalization.CultureInfo.CurrentCulture));
            }

            /// <summary>
            /// Public getter for the code
            /// </summary>
            public string Code
            {
                get
                {
                    return m_Code;
                }
            }

            /// <summary>
            /// Public getter for the key
            /// </summary>
            public Keys Keys
            {
                get
                {
                    return m_Key;
                }
            }

            /// <summary>
            /// Override for the ToString, returns the display name of the key
            /// </summary>
            public override string ToString()
            {
                // The combo box shows items through ToString.
                return m_KeyStr;
            }
        }

        /// <summary>
        /// Before the keys are offered to the user, we need to check which key/modifier combinations are verified to work
        /// </summary>
        /// <param name="modifiers">Modifiers: alt, shift, ctrl</param>
        /// <param name="hk">Key name plus the virtual key code as hex string</param>
        /// <returns>True, if the combination is usable</returns>
        private static bool IsKeyCombinationValid(byte modifiers, HK hk)
        {
            // Combinations with no modifier or with several modifiers are always accepted
            if (modifiers != KBDALT && modifiers != KBDCTRL && modifiers != KBDSHIFT)
                return true;

            // Check to see if this is a key that cannot be used only as the single key
            Keys key = hk.Keys;
            // Reached only with exactly one modifier. F2 and Snapshot are never offered alone with
            // Shift, Ctrl or Alt.
            if (key == Keys.F2 || key == Keys.Snapshot)
                return false;

            // Now, make sure that usable keys are used with correct modifiers
            if (modifiers == KBDALT)
                return !(key == Keys.Add || key == Keys.Subtract || key == Keys.Tab);
            // Alt alone rejects Add, Subtract and Tab; Ctrl or Shift alone rejects F1 and F3. So
            // Alt+Tab is hidden while Ctrl+Tab is offered.
            if (key == Keys.F1 || key == Keys.F3)
                return false;

            // Did not match other criteria
            return true;
        }

        #endregion Validate Key Combinations
    }
}
