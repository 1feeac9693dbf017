using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;

using Obrotro.WI.Configuration.UI;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// The change view control
    /// </summary>
    [UITestsIgnoreMember("u_selectionLabel", IgnoreCategory.TabOrder)]
    public partial class ChangeViewControl : UserControl
    {
        #region Events

        /// <summary>
        /// Whenever the visible state of any item on the group box changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Handles event when anything on the page is changed")]
        public event EventHandler OnGroupBoxItemChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the group box's title
        /// </summary>
        [Category("Appearance")]
        [Description("The label for the control's group box")]
        [Localizable(true)]
        public string GroupboxTitle
        {
            get
            {
                return u_changeViewGroupBox.Text;
            }
            set
            {
                // Trimmed on set; null throws.
                u_changeViewGroupBox.Text = value.Trim();
            }
        }
        /// <summary>
        /// Gets a value whether to show the details view option or not
        /// </summary>
        [Description("Whether to show Deatils view option or not")]
        [Category("Appearance")]
        public bool ShowDetails
        {
            get
            {
                return u_detailsCB.Visible;
            }
            set
            {
                // Hiding the box leaves its checked state and its combo entry as they were; only
                // NoViewStyleChecked ignores it.
                u_detailsCB.Visible = value;
            }
        }
        /// <summary>
        /// Flag whether to show Tree option or not
        /// </summary>
        [Description("Whether to show Tree view option or not")]
        [Category("Appearance")]
        public bool ShowTree
        {
            get
            {
                return u_treeCB.Visible;
            }
            set
            {
                u_treeCB.Visible = value;
            }
        }
        /// <summary>
        /// Flag whether to show the groups view option or not
        /// </summary>
        [Description("Whether to show Groups view option or not")]
        [Category("Appearance")]
        public bool ShowGroups
        {
            get
            {
                return u_groupsCB.Visible;
            }
            set
            {
                u_groupsCB.Visible = value;
            }
        }
        /// <summary>
        /// Gets or sets the icons text
        /// </summary>
        [Description("The text for the icons view checkbox")]
        [Category("Appearance")]
        [Localizable(true)]
        public string IconsText
        {
            get
            {
                return u_iconsCB.Text;
            }
            set
            {
                u_iconsCB.Text = value.Trim();
            }
        }
        /// <summary>
        /// Gets or sets the list text
        /// </summary>
        [Description("The text for the list view checkbox")]
        [Category("Appearance")]
        [Localizable(true)]
        public string ListText
        {
            get
            {
                return u_listCB.Text;
            }
            set
            {
                u_listCB.Text = value.Trim();
            }
        }
        /// <summary>
        /// Gets or sets the default view text
        /// </summary>
        [Description("The text for the default view label")]
        [Category("Appearance")]
        [Localizable(true)]
        public string DefaultViewText
        {
            get
            {
                return u_defaultViewLabel.Text;
            }
            set
            {
                u_defaultViewLabel.Text = value.Trim();
            }
        }
        #endregion

        #region Private Members
        #region Crtors/Dtor
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeViewControl"/>  
        /// </summary>
        public ChangeViewControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which loads the label text. The accessible name is
            // copied once, so a later DefaultViewText does not update it.
            MaintainAccessibility();
        }
        #endregion
        #region Accessibility

        /// <summary>
        /// Ensures the controls display the correct accessible text in net 2.0
        /// </summary>
        private void MaintainAccessibility()
        {
            u_defaultViewCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_defaultViewLabel.Text);
        }

        #endregion

        #region Helpers

        #region Combo box data collection
        /// <summary>
        /// Gets or sets the default view style in the combo box
        /// </summary>
        private ViewStyles DefaultViewStyle
        {
            get
            {
                // Null when nothing is selected; UpdateComboItems relies on that.
                return (ViewStyles)u_defaultViewCombo.SelectedItem;
            }
            set
            {
                u_defaultViewCombo.SelectedItem = value;
            }
        }
        /// <summary>
        /// Adds a view style to the view style combo box if it is not already present
        /// </summary>
        /// <param name="viewStyle">The style to add</param>
        private void AddViewStyle(ViewStyles viewStyle)
        {
            // Keeps the combo free of duplicates when the array repeats a type, or when the
            // checkbox handler has already added the style.
            if (!u_defaultViewCombo.Items.Contains(viewStyle))
            {
                u_defaultViewCombo.Items.Add(viewStyle);
            }
        }
        /// <summary>
        /// Collects view style types from the selected view style checkboxes
        /// </summary>
        /// <returns>An ArrayList of view styles</returns>
        private ArrayList SelectedViewStyles()
        {
            ArrayList viewStyles = new ArrayList();
            // Reads the combo, not the checkboxes, so the saved order is combo insertion order.
            // Each entry is the ViewStyleType, not the ViewStyles wrapper.
            for (int index = 0; index < u_defaultViewCombo.Items.Count; index++)
            {
                viewStyles.Add(((ViewStyles)u_defaultViewCombo.Items[index]).ViewStyle);
            }
            return viewStyles;
        }

        #endregion Combo box data collection

        #region Populate from data
        /// <summary>
        /// Populates from a view style array and a default view style
        /// </summary>
        /// <param name="viewStyleArray"></param>
        /// <param name="defaultViewStyle"></param>
        public void PopulateFromData(IList viewStyleArray, ViewStyleType defaultViewStyle)
        {
            // Uncheck every box so that only the styles in the array end up checked
            u_iconsCB.Checked = false;
            u_listCB.Checked = false;
            u_detailsCB.Checked = false;
            u_treeCB.Checked = false;
            u_groupsCB.Checked = false;
            // Clear the items in the combo
            u_defaultViewCombo.Items.Clear();
            // Check the checkbox for each view style
            // and also populate the combo box while we are at it
            foreach (ViewStyleType viewStyleType in viewStyleArray)
            {
                ViewStyles viewStyle = ViewStyles.FromViewStyleType(viewStyleType);
                EnableViewStyleCBState(viewStyle);
                // EnableViewStyleCBState usually adds the style already through the CheckedChanged
                // handler. This call covers boxes that were already checked, which raise no event.
                AddViewStyle(viewStyle);
            }
            // The handler may already have selected the first entry; this replaces it with the
            // configured default, matched through Equals on a fresh ViewStyles instance.
            DefaultViewStyle = ViewStyles.FromViewStyleType(defaultViewStyle);
        }
        /// <summary>
        /// Update config data from control
        /// </summary>
        /// <param name="wiUIConfig">The configuration to update</param>
        public void UpdateConfiguration(IWIUIConfiguration50 wiUIConfig, bool isFullGraphics)
        {
            // Full graphics and compact settings are separate pairs in the configuration; only the
            // pair for this mode is written.
            if(isFullGraphics)
            {
                // If no view style is checked
                if (NoViewStyleChecked)
                {
                    // With nothing checked the saved list is never empty: it falls back to Details
                    // only. The default is set to the same value, so it is always in the list.
                    wiUIConfig.DefaultViewStyle = ViewStyleType.Details;
                    ArrayList viewStyles = new ArrayList(1);
                    viewStyles.Add(ViewStyleType.Details);
                    wiUIConfig.ViewStyles = viewStyles;
                }
                else
                {
                    wiUIConfig.ViewStyles = SelectedViewStyles();
                    // Needs a selection; UpdateComboItems selects the first entry whenever the
                    // combo has items and none is selected.
                    wiUIConfig.DefaultViewStyle = DefaultViewStyle.ViewStyle;   
                }
            }
            else
            {
                // If no view style is checked
                if (NoViewStyleChecked)
                {
                    // Compact mode falls back to List instead of Details.
                    wiUIConfig.DefaultCompactViewStyle = ViewStyleType.List;
                    ArrayList viewStyles = new ArrayList(1);
                    viewStyles.Add(ViewStyleType.List);
                    wiUIConfig.CompactViewStyles = viewStyles;
                }
                else
                {
                    wiUIConfig.CompactViewStyles = SelectedViewStyles();
                    wiUIConfig.DefaultCompactViewStyle = DefaultViewStyle.ViewStyle;
                }
            }
        }

        #endregion Populate from data

        #region Helpers for checkbox event handler

        /// <summary>
        /// Gets the view style with the given name
        /// </summary>
        /// <param name="checkBoxName">The name of the view style</param>
        /// <returns>The view style with the given name</returns>
        private ViewStyles GetViewStyleName(string checkBoxName)
        {
            ViewStyles viewStyle = null;
            // Matches the designer Name of each checkbox; any other name returns null.
            if (checkBoxName.Equals("u_iconsCB"))
            {
                viewStyle = ViewStyles.Icons;
            }
            else if (checkBoxName.Equals("u_listCB"))
            {
                viewStyle = ViewStyles.List;
            }
            else if (checkBoxName.Equals("u_detailsCB"))
            {
                viewStyle = ViewStyles.Details;
            }
            else if (checkBoxName.Equals("u_treeCB"))
            {
                viewStyle = ViewStyles.Tree;
            }
            else if (checkBoxName.Equals("u_groupsCB"))
            {
                viewStyle = ViewStyles.Groups;
            }
            return viewStyle;
        }
        /// <summary>
        /// Enable the checkbox state for the given view style name
        /// </summary>
        /// <param name="name">The view style name</param>
        private void EnableViewStyleCBState(ViewStyles name)
        {
            // Setting Checked to true raises CheckedChanged when the box was unchecked, which runs
            // the group box handler and adds the style to the combo. A style matching none of
            // these is ignored.
            if (name.Equals(ViewStyles.Icons))
            {
                u_iconsCB.Checked = true;
            }
            else if (name.Equals(ViewStyles.Details))
            {
                u_detailsCB.Checked = true;
            }
            else if (name.Equals(ViewStyles.List))
            {
                u_listCB.Checked = true;
            }
            else if (name.Equals(ViewStyles.Tree))
            {
                u_treeCB.Checked = true;
            }
            else if (name.Equals(ViewStyles.Groups))
            {
                u_groupsCB.Checked = true;
            }
        }

        #endregion Helpers for checkbox event handler

        /// <summary>
        /// Event handler to maintain the state of the connections groupbox
        /// and items on it
        /// </summary>
        private void u_changeViewGroupBox_StateChanged(object sender, EventArgs e)
        {
            // Add or remove view style from combo as required
            if (sender is CheckBox)
            {
                // Add or remove item from combo as required
                CheckBox checkBox = (CheckBox)sender;
                // The combo's SelectedIndexChanged also arrives here. It skips this branch and
                // only raises OnGroupBoxItemChanged.
                UpdateComboItems(GetViewStyleName(checkBox.Name), checkBox.Checked);
            }
            // Tell client that something changed so that she can respond as she
            // sees fit
            if (OnGroupBoxItemChanged != null)
                OnGroupBoxItemChanged(this, e);
        }

        /// <summary>
        /// Updates the items in the combo dependign on whether we wish to add items
        /// or remove items from the list
        /// </summary>
        /// <param name="viewStyle">The view style represented by the checkbox</param>
        /// <param name="add">True to indicatae we will add, false to indicate that we will remove</param>
        private void UpdateComboItems(ViewStyles viewStyle, bool add)
        {
            // If the removed style was selected, DefaultViewStyle reads null and the check below
            // selects the first remaining entry.
            if (add)
                AddViewStyle(viewStyle);
            else
                u_defaultViewCombo.Items.Remove(viewStyle);
            // See if we have enabled or disabled the default view style panel
            u_defaultViewPanel.Enabled = !NoViewStyleChecked;
            // See if no item has been selected at all, then set a selection of the first item
            if (u_defaultViewCombo.Items.Count > 0 && DefaultViewStyle == null)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, so subscribers can get
                // OnGroupBoxItemChanged twice for one checkbox change.
                u_defaultViewCombo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A property indicating whether no view style is checked
        /// </summary>
        public bool NoViewStyleChecked
        {
            get
            {
                // A hidden Tree, Details or Groups box counts as unchecked even if it is checked.
                // Icons and List have no Show property and always count.
                return !(
                        (u_treeCB.Visible && u_treeCB.Checked) ||
                        (u_detailsCB.Visible && u_detailsCB.Checked) ||
                        (u_groupsCB.Visible && u_groupsCB.Checked) ||
                        u_iconsCB.Checked ||
                        u_listCB.Checked);
            }
        }

        #endregion Helpers
        #endregion Private Mmeber
    }
}
