/*
 * Extends the two-list picker with a location box above the lists. Whenever the location is set,
 * whether from the browse button, by leaving the box or from code, the left list is rebuilt from
 * the profiles found in that folder. Profiles already in the right list are skipped, so
 * SetSelectedProfiles and ProfilesLocation give the same lists in either order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Dialog of LinkedProfilesEditor: a folder of saved profiles (each one a subfolder holding
    /// &lt;name&gt;.profile, as ProfileApplication saves them) and the profiles checked in it.
    /// </summary>
    public class LinkedProfilesSelector : ItemsSelector
    {
        private TextBox uxLocation = new TextBox();

        public LinkedProfilesSelector()
        {
            Text = Resources.PropName_LinkedProfiles;
            Button browse = new Button();
            browse.Text = "...";
            browse.Dock = DockStyle.Right;
            browse.Width = 30;
            // Opens the folder dialog at the current location and applies the new folder only on
            // OK.
            browse.Click += delegate
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    dlg.SelectedPath = ProfilesLocation;
                    if (dlg.ShowDialog(this) == DialogResult.OK) ProfilesLocation = dlg.SelectedPath;
                }
            };
            uxLocation.Dock = DockStyle.Fill;
            // Leaving the box reads the folder again, even when the text did not change.
            uxLocation.Leave += delegate { ProfilesLocation = uxLocation.Text; };
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            // The top strip is exactly one text box high; the browse button docks right and the
            // box fills the rest.
            top.Height = uxLocation.PreferredHeight;
            top.Controls.Add(uxLocation);
            top.Controls.Add(browse);
            Controls.Add(top);
        }

        /// <summary>
        /// The folder searched for profiles; setting it lists the profiles found there as available.
        /// </summary>
        public string ProfilesLocation
        {
            get { return uxLocation.Text; }
            set
            {
                uxLocation.Text = value;
                // The old folder's entries are cleared first, so a null, empty or missing folder
                // leaves the left list empty.
                ClearAvailable();
                if (!string.IsNullOrEmpty(value) && Directory.Exists(value))
                {
                    foreach (string dir in Directory.GetDirectories(value))
                    {
                        string name = Path.GetFileName(dir);
                        // A subfolder counts only when it holds a file named after itself, e.g. a
                        // folder Alpha with a file named Alpha.profile inside it, and only when
                        // Alpha is not already chosen.
                        if (File.Exists(Path.Combine(dir, name + ".profile"))
                            && Array.IndexOf(GetSelectedItems(), name) < 0)
                        {
                            AddItems(new string[] { name });
                        }
                    }
                }
            }
        }

        public void SetSelectedProfiles(string[] profiles)
        {
            InitializeSelectedItems(profiles);
            // Drops the chosen names from the left list, in case the location was set before this
            // call.
            RemoveAvailable(profiles);
        }

        public string[] GetSelectedProfiles()
        {
            return GetSelectedItems();
        }
    }
}
