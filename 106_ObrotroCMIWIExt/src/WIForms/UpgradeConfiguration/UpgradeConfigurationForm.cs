/*
 * Lists configurable items with checkboxes so the user can choose which of them to include. Every
 * item starts checked, and the OK button is enabled only while at least one stays checked. Each
 * list item carries its IConfigurable in Tag, which GetSelectedItems returns.
 */
using UITests.Support;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Management;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.UpgradeConfiguration
{
    public partial class UpgradeConfigurationForm : BasicForm
    {
        #region Constructors
        public UpgradeConfigurationForm()
        {
            //Do not use, Required for Windows form designer
            InitializeComponent();
            // Runs after InitializeComponent so FormDescription and the list view exist; the
            // list's accessible name comes from the form description.
            MaintainAccessibility();
        }
        /// <summary>
        /// Each element of configurables must be an IConfigurable, since PopulateFromData casts
        /// every element in its foreach.
        /// </summary>
        public UpgradeConfigurationForm(ArrayList configurables)
        : this()
        {
            m_configurables = configurables;
            // set the ListView's shared image list
            // each new ListViewItem that's added to the ListView will be assigned 
            // an image from this list depending on the listviewitem's ImageIndex property
            u_listView.SmallImageList = IconLibrary.GetStandardImageList();
            // Needs SmallImageList set first so that the ImageIndex values it assigns point into
            // the standard image list.
            PopulateFromData();
        }
        #endregion

        #region local functions
        private void MaintainAccessibility()
        {
            u_listView.AccessibleName = UIStringsHelper.TrimAccessibleName(FormDescription);
        }

        private void PopulateFromData()
        {
            foreach (IConfigurable configLeaf in m_configurables)
            {
                string sDisplayName = configLeaf.CompoundDisplayName;
                ListViewItem item = new ListViewItem(sDisplayName);
                
                // select every item by default
                item.Checked = true;
                
                // assign the appropriate image
                item.ImageIndex = IconLibrary.ImageListIndex(configLeaf);

                item.Tag = configLeaf;
                u_listView.Items.Add(item);
            }
        }

        #endregion

        #region public functions
        /// <summary>
        /// Returns the Tag objects of the checked items in list order, or an empty list if none are
        /// checked; with three items and the second unchecked, the result holds the first and
        /// third.
        /// </summary>
        internal ArrayList GetSelectedItems()
        {
            ArrayList selectedItems = new ArrayList();
            foreach (ListViewItem item in u_listView.Items)
            {
                if (item.Checked)
                {
                    IConfigurable configObj = (IConfigurable)item.Tag;
                    selectedItems.Add(configObj);
                }
            }
            
            return selectedItems;
        }
        #endregion

        #region eventhandlers
        private void u_listView_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            // Recomputed on every check change: unchecking the last checked item disables OK, and
            // checking any item enables it again.
            OkButton.Enabled = (u_listView.CheckedItems.Count > 0);
        }

        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        #endregion


    }
}
