using System.Data;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using Obrotro.CMI.PSE.Cmo.Farm.AuditLog;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Interfaces;
using System;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog
{
    /// <summary>
    /// SQLAdvancedOptions
    ///
    /// This control allows users to set advanced database connection and connection pooling options.
    /// </summary>
    [SuppressUTOnClass(UTTypes.AccessibleName, "The designer won't let me set the AccessibleNames")]
    internal partial class SQLAdvancedOptionsPage : UserControl
    {
        private DataSourceBindings m_bindings;
        private UIController m_uiController;
        private SQLServerAdvancedOptions m_Options;

        /// <summary>
        /// Default constructor
        /// </summary>
        protected SQLAdvancedOptionsPage()
        {
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(u_PoolingCheckBox);
        }

        /// <summary>
        /// Public constructor
        /// </summary>
        public SQLAdvancedOptionsPage(SQLServerAdvancedOptions options)
            : this()
        {
            // Kept until Load, where it becomes the binding source.
            m_Options = options;
        }

        /// <summary>
        /// Event handler for when the form is loaded
        /// </summary>
        private void SQLAdvancedOptions_Load(object sender, System.EventArgs e)
        {
            // The designer file leaves CtxAccessibilityName empty on each IntegerUpDown, so the
            // names are read from this control's resources at load time instead.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SQLAdvancedOptionsPage));
            u_TimeOutControl.CtxAccessibilityName = resources.GetString("u_TimeOutControl.AccessibleName");
            u_packetSizeControl.CtxAccessibilityName = resources.GetString("u_packetSizeControl.AccessibleName");
            u_minPoolSizeControl.CtxAccessibilityName = resources.GetString("u_minPoolSizeControl.AccessibleName");
            u_maxPoolSizeControl.CtxAccessibilityName = resources.GetString("u_maxPoolSizeControl.AccessibleName");
            u_connectionLifeTimeControl.CtxAccessibilityName = resources.GetString("u_connectionLifeTimeControl.AccessibleName");

            // Built on Load rather than in the constructor, from whatever options object was
            // passed in. When only the protected constructor ran, m_Options is still null here.
            m_bindings = new DataSourceBindings(m_Options);
            m_bindings.Add("UseEncryption", u_UseEncryptionComboBox, "YesNo");
            m_bindings.Add("Enlist", u_enlistComboBox, "YesNo");
            m_bindings.Add("ConnectionReset", u_connectionResetComboBox, "YesNo");
            m_bindings.Add("ConnectionTimeout", u_TimeOutControl);
            m_bindings.Add("PacketSize", u_packetSizeControl);
            m_bindings.Add("MaxPoolSize", u_maxPoolSizeControl);
            m_bindings.Add("MinPoolSize", u_minPoolSizeControl);
            m_bindings.Add("ConnectionLifetime", u_connectionLifeTimeControl);
            m_bindings.Add("ConnectionPooling", u_PoolingCheckBox, "Checked");

            // The pooling controls are only enabled while pooling is checked.
            m_uiController = new UIController();
            m_uiController.Add(u_PoolingCheckBox, EnableChildrenWhen.MasterChecked)
                .Add(u_minPoolSizeControl, u_maxPoolSizeControl, u_connectionLifeTimeControl, u_connectionResetComboBox, u_enlistComboBox);

            // Keep the value on the left smaller than the value on the right
            m_uiController.Add(u_minPoolSizeControl, "Value",
                delegate(object o, UIControllerEventArgs args)
                {
                    // If our min pool size is greater than our max pool size, adjust accordingly
                    if ((int)((IntegerUpDown)args.Master).Value > u_maxPoolSizeControl.Value)
                    {
                        // Clamps min down to max, so min never exceeds max. With max at 50,
                        // entering 60 for min sets min back to 50.
                        u_minPoolSizeControl.Value = u_maxPoolSizeControl.Value;
                    }
                }
            );
            m_uiController.Add(u_maxPoolSizeControl, "Value",
                delegate(object o, UIControllerEventArgs args)
                {
                    // If our max pool size is less than our min pool size, adjust accordingly
                    if ((int)((IntegerUpDown)args.Master).Value < u_minPoolSizeControl.Value)
                    {
                        // Clamps max up to min, so max never falls below min. With min at 20,
                        // entering 10 for max sets max back to 20.
                        u_maxPoolSizeControl.Value = u_minPoolSizeControl.Value;
                    }
                }
            );

            m_uiController.Refresh();
        }

        /// <summary>
        /// Wire this event up to anything (e.g. error providers) that needs to know when a control's
        /// contents change.
        /// </summary>
        public event System.EventHandler ContentsChanged
        {
            // Covers the IntegerUpDown controls and the pooling check box only. The yes/no combo
            // boxes are not wired here; AnythingChanged covers them.
            add
            {
                u_TimeOutControl.TextChanged += value;
                u_packetSizeControl.TextChanged += value;
                u_maxPoolSizeControl.TextChanged += value;
                u_minPoolSizeControl.TextChanged += value;
                u_connectionLifeTimeControl.TextChanged += value;
                u_PoolingCheckBox.TextChanged += value;
            }
            // Must name the same controls as add, or a removed handler stays attached to the ones
            // left out.
            remove
            {
                u_TimeOutControl.TextChanged -= value;
                u_packetSizeControl.TextChanged -= value;
                u_maxPoolSizeControl.TextChanged -= value;
                u_minPoolSizeControl.TextChanged -= value;
                u_connectionLifeTimeControl.TextChanged -= value;
                u_PoolingCheckBox.TextChanged -= value;
            }
        }

        /// <summary>
        /// Makes sure the first control gets the focus.  That way the user can tab to the other controls first.
        /// </summary>
        public void FocusFirstControl()
        {
            u_TimeOutControl.Focus();
        }

        /// <summary>
        /// When a radio button changes or when the status
        /// of the text box changes, we need to fire an event so that enclosing
        /// dialogs, etc, can see that the settings have changed.
        /// </summary>
        public event System.EventHandler AnythingChanged
        {
            // ValueChanged, SelectedIndexChanged and CheckedChanged cover every bound field, so
            // any edit raises this event.
            add
            {
                u_packetSizeControl.ValueChanged += value;
                u_TimeOutControl.ValueChanged += value;
                u_enlistComboBox.SelectedIndexChanged += value;
                u_connectionResetComboBox.SelectedIndexChanged += value;
                u_connectionLifeTimeControl.ValueChanged += value;
                u_maxPoolSizeControl.ValueChanged += value;
                u_minPoolSizeControl.ValueChanged += value;
                u_PoolingCheckBox.CheckedChanged += value;
                u_UseEncryptionComboBox.SelectedIndexChanged += value;
            }
            // Must name the same controls and events as add, or a removed handler keeps firing
            // from the ones left out.
            remove
            {
                u_packetSizeControl.ValueChanged -= value;
                u_TimeOutControl.ValueChanged -= value;
                u_enlistComboBox.SelectedIndexChanged -= value;
                u_connectionResetComboBox.SelectedIndexChanged -= value;
                u_connectionLifeTimeControl.ValueChanged -= value;
                u_maxPoolSizeControl.ValueChanged -= value;
                u_minPoolSizeControl.ValueChanged -= value;
                u_PoolingCheckBox.CheckedChanged -= value;
                u_UseEncryptionComboBox.SelectedIndexChanged -= value;
            }
        }

        /// <summary>
        /// Copies the values from the form's controls into the bound options object.
        /// </summary>
        public void SyncData()
        {
            // m_bindings is only assigned in the Load handler, so this must not be called before
            // the control has loaded.
            m_bindings.SyncAllData(Sync.FromForm);
        }
    }
}
