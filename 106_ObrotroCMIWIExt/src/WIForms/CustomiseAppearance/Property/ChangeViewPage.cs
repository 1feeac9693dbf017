/*
 * Property page that selects which view styles are offered in the full-graphics and compact
 * layouts. The transaction constructor reads the UI configuration and fills two ChangeViewControl
 * instances, one per layout. ValidateInput decides which layouts need at least one style: both
 * when layout customisation is allowed, otherwise those the site layout uses. UpdateConfiguration
 * writes both controls back, with a flag that tells the full set (true) from the compact set
 * (false). Item changes in either control are forwarded to PageDataChanged.
 */
using System;
using System.Windows.Forms;

using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;

using UITests.Support;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    /// <summary>
    /// Property page for choosing the view styles of each layout.
    /// </summary>
    [UITestsIgnoreMember("u_selectionLabel", IgnoreCategory.TabOrder)]
    public class ChangeViewPage : BasicPropertyPage
    {
        #region Constants

        /// <summary>
        /// Page identifier passed to the base page.
        /// </summary>
        private const string c_PageID = "WIEXT:CUSTOMISEAPPEARANCE.PROPERTY.CHANGEVIEWPAGE";

        #endregion

        #region Private Fields

        /// <summary>
        /// Only the transaction constructor sets this. With the parameterless constructor it stays
        /// null, and any use of UIConfig would fail.
        /// </summary>
        private ITransaction m_configTransaction;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel u_flowPane;
        /// <summary>
        /// Compact-layout styles; the designer hides its details, groups and tree options.
        /// </summary>
        private ChangeViewControl u_lowGraphicsControl;
        /// <summary>
        /// Full-graphics styles, with details, groups and tree options shown.
        /// </summary>
        private ChangeViewControl u_fullGraphicsControl;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ChangeViewPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with configtransaction param
        /// </summary>
        public ChangeViewPage(ITransaction configTransaction)
            : base(c_PageID)
        {
            // Must come before PopulateViewStyles, because the two view controls are created here.
            InitializeComponent();

            m_configTransaction = configTransaction;
            // Throws InvalidCastException if the UI configuration does not implement
            // IWIUIConfiguration50.
            IWIUIConfiguration50 wiUIConfig = (IWIUIConfiguration50)UIConfig;                        
            PopulateViewStyles(wiUIConfig);
        }

        #endregion


        #region Private Methods

        private void PopulateViewStyles(IWIUIConfiguration50 wiUIConfig)
        {
            // Each control gets its own style list and default: ViewStyles for full graphics,
            // CompactViewStyles for compact.
            u_fullGraphicsControl.PopulateFromData(wiUIConfig.ViewStyles, wiUIConfig.DefaultViewStyle);
            u_lowGraphicsControl.PopulateFromData(wiUIConfig.CompactViewStyles, wiUIConfig.DefaultCompactViewStyle);
        }

        /// <summary>
        /// Validate the input field
        /// </summary>
        protected override bool ValidateInput()
        {
            IWIUIConfiguration50 wiUIConfig = (IWIUIConfiguration50)UIConfig;

            string errorMessage = null;            

            // When users may change layout, either layout may be used, so both controls need a
            // selection whatever SiteLayout is.
            if (wiUIConfig.AllowCustomizeLayout)
            {
                //when customize layout is allowed, no view style should be unchecked for both as layout is allowed to be changed
                if (u_fullGraphicsControl.NoViewStyleChecked || u_lowGraphicsControl.NoViewStyleChecked)
                {
                    errorMessage = errorMessage = "$AutofitViewStyles_NoViewStyleSelected";
                }
            }
            else
            {
                // Only the set used by the site layout is required. For example, lowGraphics with
                // no full-graphics style checked still passes. Layout values not listed leave
                // errorMessage null, so they pass.
                switch (wiUIConfig.SiteLayout)
                {                    
                    case LayoutType.normalGraphics: //for normal graphics view, full screen view style should be checked
                        if (u_fullGraphicsControl.NoViewStyleChecked)
                        {
                            errorMessage = "$NormalViewStyles_NoViewStyleSelected";
                        }
                        break;

                    case LayoutType.lowGraphics: //for compact view, compact view styles should be checked
                        if (u_lowGraphicsControl.NoViewStyleChecked)
                        {
                            errorMessage = "$CompactViewStyles_NoViewStyleSelected";
                        }
                        break;

                    case LayoutType.Auto: //for auto view, both should be checked
                        if (u_fullGraphicsControl.NoViewStyleChecked || u_lowGraphicsControl.NoViewStyleChecked)
                        {
                            errorMessage = "$AutofitViewStyles_NoViewStyleSelected";
                        }
                        break;
                }
            }

            // The first failing rule's message is shown, and the page reports invalid.
            if (errorMessage != null)
            {
                MessageBoxHelper.WarningBox(errorMessage);
                return false;
            }

            return true;
           
        }

        /// <summary>
        /// Update the configuration
        /// </summary>
        protected override void UpdateConfiguration()
        {
            // true marks the full-graphics set and false the compact set. Both are written on
            // every update.
            u_fullGraphicsControl.UpdateConfiguration((IWIUIConfiguration50)UIConfig,true);
            u_lowGraphicsControl.UpdateConfiguration((IWIUIConfiguration50)UIConfig, false);
        }

        #endregion
         #region Properties

        private IUIConfiguration UIConfig
        {
            get
            {
                // Reads the UI section through the transaction's current configuration. The cast
                // throws if that configuration is not an IWIConfiguration50.
                return ((IWIConfiguration)(IWIConfiguration50)m_configTransaction.Configuration).UIConfiguration;
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Overriden PageDataChanged function
        /// </summary>
        protected override void PageDataChanged(object sender, EventArgs e)
        {
            // Only forwards to the base page; both view controls raise this through
            // OnGroupBoxItemChanged.
            base.PageDataChanged(sender, e);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. It places both view controls in one panel, sets their Show
        /// options and wires their change events to PageDataChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeViewPage));
            this.u_flowPane = new System.Windows.Forms.Panel();
            this.u_lowGraphicsControl = new ChangeViewControl();
            this.u_fullGraphicsControl = new ChangeViewControl();
            this.u_flowPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_flowPane
            // 
            resources.ApplyResources(this.u_flowPane, "u_flowPane");
            this.u_flowPane.Controls.Add(this.u_lowGraphicsControl);
            this.u_flowPane.Controls.Add(this.u_fullGraphicsControl);
            this.u_flowPane.Name = "u_flowPane";
            // 
            // u_lowGraphicsControl
            // 
            resources.ApplyResources(this.u_lowGraphicsControl, "u_lowGraphicsControl");
            this.u_lowGraphicsControl.Name = "u_lowGraphicsControl";
            this.u_lowGraphicsControl.ShowDetails = false;
            this.u_lowGraphicsControl.ShowGroups = false;
            this.u_lowGraphicsControl.ShowTree = false;
            this.u_lowGraphicsControl.OnGroupBoxItemChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_fullGraphicsControl
            // 
            resources.ApplyResources(this.u_fullGraphicsControl, "u_fullGraphicsControl");
            this.u_fullGraphicsControl.Name = "u_fullGraphicsControl";
            this.u_fullGraphicsControl.ShowDetails = true;
            this.u_fullGraphicsControl.ShowGroups = true;
            this.u_fullGraphicsControl.ShowTree = true;
            this.u_fullGraphicsControl.OnGroupBoxItemChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // ChangeViewPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_flowPane);
            this.Name = "ChangeViewPage";
            this.u_flowPane.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
