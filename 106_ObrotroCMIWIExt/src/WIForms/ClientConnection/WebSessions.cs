/*
 * Edits the web session timeout with a duration picker whose smallest unit is minutes. The
 * two-argument constructor stores the transaction, names the picker for accessibility, then loads
 * the timeout and its lower bound from the configuration. When PageValidate commits on OK, Apply
 * or Finish, the picker's Duration is written back to WebSessionTimeout.
 */
using UITests.Support;


using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;


namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    public partial class WebSessions : BasicPropertyPage
    {
        private const string PAGE_ID = "WIEXT:CLIENTCONNECTION:WEBSESSIONS";

        /// <summary>
        /// Set only by the two-argument constructor; Config casts its configuration on every
        /// access.
        /// </summary>
        private ITransaction<IWIConfiguration> m_ConfigTransaction;

        /// <summary>
        /// Builds the controls and accessible name only; no configuration is loaded.
        /// </summary>
        public WebSessions()
            : base(PAGE_ID)
        {
            InitializeComponent();

            MaintainAccessibility();
        }

        public
            WebSessions(Obrotro.CMI.WIExt.Forms.Property.CategoryPage parent,
                        ITransaction<IWIConfiguration> configTransaction)
            : base(parent, PAGE_ID)
        {
            InitializeComponent();

            m_ConfigTransaction = configTransaction;

            // The accessible name is set before loading, from the label text.
            MaintainAccessibility();
            PopulateFromData();
        }

        /// <summary>
        /// Only OK, Apply and Finish commit; ValidateInput's result is both the gate and the return
        /// value.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool rc = true;
            switch (navigation)
            {
                case EditorNavigation.OK:
                case EditorNavigation.Apply:
                case EditorNavigation.Finish:
                    {
                        if (rc = ValidateInput())
                        {
                            UpdateConfiguration();
                        }
                    }
                    break;

                default:
                    // Asked to Validate for an unknown reason...
                    break;
            }

            return rc;
        }

        void PopulateFromData()
        {
            u_TimeoutDuration.SmallestUnit = DurationPicker.Unit.Minutes;
            // The lower bound comes from the configuration and replaces the designer's 0; the
            // designer's Maximum stays unchanged.
            u_TimeoutDuration.Minimum = Config.MinimumWebSessionTimeout;
            u_TimeoutDuration.Duration = Config.WebSessionTimeout;

            UpdateControlStates();
        }

        protected override void UpdateConfiguration()
        {
            // The value written is exactly the picker's Duration, with no conversion on this page.
            Config.WebSessionTimeout = u_TimeoutDuration.Duration;
        }

        private void MaintainAccessibility()
        {
            u_TimeoutDuration.CtxAccessibilityName =
              UIStringsHelper.TrimAccessibleName(u_TimeoutLabel.Text);
        }


        /// <summary>
        /// Has no body, so calling it from PopulateFromData or anyControl_Changed changes nothing.
        /// </summary>
        void UpdateControlStates()
        {
        }


        IWIConfiguration45 Config
        {
            get
            {
                // Passing the IWIConfiguration so we have access to
                // legacy properties should we need them...!
                return (IWIConfiguration45)m_ConfigTransaction.Configuration;
            }
        }

        /// <summary>
        /// The designer attaches this handler to the picker's DataChanged event.
        /// </summary>
        private void anyControl_Changed(object sender, System.EventArgs e)
        {
            IsDirty = true;
            UpdateControlStates();
        }
    }
}
