/*
 * Wizard page where the user builds a list of server names: typed names are upper-cased and added
 * once, the local computer's name can be added with one button, and selected entries can be
 * removed. Each add or remove keeps two pieces of state in step with the list. The host dialog's
 * Next button is enabled only while the list has entries, and the add-local button is disabled
 * while the local computer name is listed. The list is read and replaced through ServerNames, and
 * PageValidate refuses forward navigation while it is empty.
 */
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Extension;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Utils.Discovery
{
    [Obrotro.CMI.PSE.Core.Classes.SuppressUTOnClassAttribute(Obrotro.CMI.PSE.Core.Classes.UTTypes.CMO)]
    public class DiscoveryPage : PageBase
	{
        private Container components;
        private Button u_RemoveButton;
        private Button u_AddButton;
        private Button u_AddLocalButton;
        private ListBox u_ServerListBox;
        private Label u_ServersLabel;

        /// <summary>
        /// Localized texts loaded from the page's resources in InitializeComponent; the constructor
        /// and u_AddButton_Click read them by key, and StringDictionary gives null for a key it
        /// does not hold.
        /// </summary>
        private StringDictionary u_strings;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

		/// <summary>
		/// The list box is set to sorted and multi-select, so ServerNames returns names in sorted
		/// order rather than insertion order, and Remove can take several entries at once.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DiscoveryPage));
            this.u_RemoveButton = new System.Windows.Forms.Button();
            this.u_AddButton = new System.Windows.Forms.Button();
            this.u_AddLocalButton = new System.Windows.Forms.Button();
            this.u_ServerListBox = new System.Windows.Forms.ListBox();
            this.u_ServersLabel = new System.Windows.Forms.Label();
            this.u_strings = new StringDictionary();
            this.SuspendLayout();
            // 
            // u_RemoveButton
            // 
            resources.ApplyResources(this.u_RemoveButton, "u_RemoveButton");
            this.u_RemoveButton.Name = "u_RemoveButton";
            this.u_RemoveButton.Click += new System.EventHandler(this.u_RemoveButton_Click);
            // 
            // u_AddButton
            // 
            resources.ApplyResources(this.u_AddButton, "u_AddButton");
            this.u_AddButton.Name = "u_AddButton";
            this.u_AddButton.Click += new System.EventHandler(this.u_AddButton_Click);
            // 
            // u_AddLocalButton
            // 
            resources.ApplyResources(this.u_AddLocalButton, "u_AddLocalButton");
            this.u_AddLocalButton.Name = "u_AddLocalButton";
            this.u_AddLocalButton.Click += new System.EventHandler(this.u_AddLocalButton_Click);
            // 
            // u_ServerListBox
            // 
            resources.ApplyResources(this.u_ServerListBox, "u_ServerListBox");
            this.u_ServerListBox.Name = "u_ServerListBox";
            this.u_ServerListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.u_ServerListBox.Sorted = true;
            this.u_ServerListBox.SelectedIndexChanged += new System.EventHandler(this.u_ServerListBox_SelectedIndexChanged);
            // 
            // u_ServersLabel
            // 
            resources.ApplyResources(this.u_ServersLabel, "u_ServersLabel");
            this.u_ServersLabel.Name = "u_ServersLabel";
            // 
            // u_strings
            // 
            u_strings["Cps_DiscoveryPage_Description"] = resources.GetString("Cps_DiscoveryPage_Description");
            u_strings["Tarpon_DiscoveryPage_Description"] = resources.GetString("Tarpon_DiscoveryPage_Description");
            u_strings["AddServerPrompt"] = resources.GetString("AddServerPrompt");
            u_strings["AddServerTitle"] = resources.GetString("AddServerTitle");
            // 
            // DiscoveryPage
            // 
            this.Controls.Add(this.u_RemoveButton);
            this.Controls.Add(this.u_AddButton);
            this.Controls.Add(this.u_AddLocalButton);
            this.Controls.Add(this.u_ServerListBox);
            this.Controls.Add(this.u_ServersLabel);
            this.Name = "DiscoveryPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
		}

        public DiscoveryPage() : base()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(u_AddButton, u_AddLocalButton, u_RemoveButton);
            // The key is built from the extension mode's name, e.g. a mode named Cps reads
            // "Cps_DiscoveryPage_Description"; a mode other than the two loaded in
            // InitializeComponent yields a null description.
            WizardPageDescription = u_strings[CMIExtension.ExtensionMode.ToString() + "_DiscoveryPage_Description"];
        }
            
        #region Overrides of PageBase

        /// <summary>
        /// Runs each time the page is shown, so it re-syncs Next with the list, which the
        /// ServerNames setter leaves alone. Focus goes to the list with its first entry selected,
        /// or to the add-local button when the list is empty.
        /// </summary>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Enable the Next button if servers have been added
            HostDialog.EnableButton(EditorButton.Next, u_ServerListBox.Items.Count > 0);

            if (u_ServerListBox.Items.Count > 0)
            {
                u_ServerListBox.SelectedIndex = 0;
                u_ServerListBox.Focus();
            }
            else
            {
                u_AddLocalButton.Focus();
            }
        }

        /// <summary>
        /// Moving forward (Next, or Finish where this page is the last) with an empty list is refused
        /// with an error. Any other navigation, such as Back, always passes.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // return if the next or finish button was clicked
            if ((navigation == EditorNavigation.Next || navigation == EditorNavigation.Finish) && (u_ServerListBox.Items.Count == 0))
            {
                Services.Message.ShowError(this, "$Configuration_Error");
                return false;
            }
            return true;
        }

        #endregion

		#region Misc EventHandlers

		private void u_ServerListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With multi-select, SelectedIndices counts every selected row, so Remove stays usable
			// while any row is selected.
			u_RemoveButton.Enabled = u_ServerListBox.SelectedIndices.Count > 0;
		}

		#endregion

		#region Button handling code

		private void u_RemoveButton_Click(object sender, System.EventArgs e)
		{
			// make a copy of the selected items list, since we can't iterate while removing the items
			ArrayList itemsSelected = new ArrayList(u_ServerListBox.SelectedItems);

			// assuming multi-select is on, iterate through all the items
			// and remove them from the listbox.
			foreach (object item in itemsSelected)
			{
				u_ServerListBox.Items.Remove(item);
			}

            // Re-enables add-local only if the removed entries included the local computer name.
            u_AddLocalButton.Enabled = !u_ServerListBox.Items.Contains(SystemInformation.ComputerName);

            // Removing the last entry disables Next, matching the check in PageValidate.
            HostDialog.EnableButton(EditorButton.Next, u_ServerListBox.Items.Count > 0);
		}

		private void u_AddButton_Click(object sender, System.EventArgs e)
		{
	        // Construct a new TextEntryBox
			TextEntryBox textEntryBox = new TextEntryBox(u_strings["AddServerPrompt"], u_strings["AddServerTitle"]);

			// only add if the return is OK and the new text is non-empty 
			textEntryBox.RequireText = true;

			DialogResult dlgResult = textEntryBox.ShowDialog(this);
			if (dlgResult == DialogResult.OK)
			{
				// Upper-casing happens before the duplicate check, so typing "srv1" when "SRV1" is
				// listed adds nothing; Contains uses ordinary case-sensitive string equality.
				string newServer = textEntryBox.NewText.ToUpper(CultureInfo.CurrentCulture);
                if (!u_ServerListBox.Items.Contains(newServer))
                {
                    u_ServerListBox.Items.Add(newServer);

                    HostDialog.EnableButton(EditorButton.Next, true);

                    // A typed name equal to the local computer name counts as the local entry and
                    // disables add-local, so it cannot be listed a second time.
                    if (newServer == SystemInformation.ComputerName)
                    {
                        u_AddLocalButton.Enabled = false;
                    }
                }
			}
		}

		/// <summary>
		/// No duplicate check is made here; this relies on the button being disabled whenever the
		/// local name is already in the list.
		/// </summary>
		private void u_AddLocalButton_Click(object sender, System.EventArgs e)
		{
			u_ServerListBox.Items.Add(SystemInformation.ComputerName);
			u_AddLocalButton.Enabled = false;

			HostDialog.EnableButton(EditorButton.Next, true);
		}

		#endregion

		#region Props

		/// <summary>
		/// The getter returns a new ArrayList in the list's sorted order, so changing it leaves the
		/// page untouched. The setter replaces the contents: null leaves an empty list with
		/// add-local enabled. Otherwise each element must be a string or the foreach cast throws,
		/// and the first entry is selected.
		/// </summary>
		public IList ServerNames
		{
			get 
			{
				return new ArrayList(u_ServerListBox.Items);
			}
			set
			{
                IList serverNames = value;
                u_ServerListBox.Items.Clear();

                if (serverNames == null)
                {
                    u_AddLocalButton.Enabled = true;
                    return;
                }

                u_AddLocalButton.Enabled = !serverNames.Contains(SystemInformation.ComputerName);
    
				foreach(string serverName in serverNames)
				{
					u_ServerListBox.Items.Add(serverName);
				}
				if (u_ServerListBox.Items.Count > 0)
				{
					u_ServerListBox.SelectedIndex = 0;
				}
			}
		}
		#endregion
	}
}
