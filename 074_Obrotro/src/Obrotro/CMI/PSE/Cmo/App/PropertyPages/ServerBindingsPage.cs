using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>
    /// ServerBindingsPage - allows Configure the servers that will publish the application.
    /// </summary>
    internal partial class ServerBindingsPage : BaseServersPage
    {
        /// <summary>
        /// Id of the the <see cref="ServerBindingsPage"/>.
        /// </summary>
        public static string Id
        {
            get { return "ServerBindings"; }
        }

        /// <summary>
        /// Standard constructor which, in addition, initializes the page's UIController.
        /// </summary>
        public ServerBindingsPage()
            : base(Id)
        {
            InitializeComponent();
            // The warning icon is set here rather than in the designer; the designer already adds
            // it to the page, so it is present before the first activation.
            u_icon.Image = ResIcon.GetCachedImage(global::Obrotro.CMI.PSE.Core.Resources.IconId.Warning, global::Obrotro.CMI.PSE.Core.Resources.IconType.Page, global::Obrotro.CMI.PSE.Core.Resources.IconColorDepth.Bit32);
            Initialize();
        }

        /// <summary>
        /// Returns whether the page should be added to the wizard or not.
        /// </summary>
        /// <param name="dataModel">DataModel wired to be passed this page.</param>
        /// <returns>True if the page should be added to the wizard.</returns>
        public override Boolean CanIncludePage(IDataModel dataModel)
        {
            AppDataModel appDataModel = (AppDataModel)dataModel;
            // The page is offered only when the data model asks for a server binding page and the
            // farm grants ModifyApp; the cast throws if another data model type is passed.
            return appDataModel.HasServerBindingPage && appDataModel.Farm.HasPermission(AdminTask.ModifyApp);
        }

        #region BaseServersPage Overrides
        /// <summary>
        /// Create and return the UIController that will be used for this page.
        /// </summary>
        protected override UIController CreateUIController()
        {
            // Remove/Edit Button enablement follows the server selection.
            UIController uiController = new UIController();
            // Edit and Remove share the same enablement delegate, both keyed on the list's
            // SelectedIndices, so they always enable and disable together.
            uiController.Add(this.serversListView, "SelectedIndices", UIController.Delegates.ListViewToRemoveButton)
                .Add(this.editButton);
            uiController.Add(this.serversListView, "SelectedIndices", UIController.Delegates.ListViewToRemoveButton)
                .Add(this.removeButton);
            return uiController;
        }

        /// <summary>
        /// Get the ListView containing the servers.
        /// </summary>
        protected override ListView ServerListView { get { return this.serversListView; } }

        /// <summary>
        /// Get the count label (to have its site adjusted).
        /// </summary>
        protected override Obrotro.WinFormsControls.Forms.TLabel CountLbl { get { return this.countLbl; } }

        /// <summary>
        /// PageActivate override called when a page is activated and receives user focus.
        /// </summary>
        /// <param name="navigation">The returning or advancing state of the Navigation.</param>
        public override void PageActivate(EditorNavigation navigation)
        {
            bool showWarning = ShowIncompatibleServersWarning;
            // Whether u_icon is on the page records whether the warning is shown; u_icon and
            // u_warningLbl are always added and removed as a pair, so checking one is enough.
            bool hasWarning = this.Controls.Contains(u_icon);
            if (showWarning && !hasWarning)
            {
                // add the warning
                SuspendLayout();
                Controls.Add(u_icon);
                Controls.Add(u_warningLbl);
                // The list shrinks and the footer moves up by the label's height, e.g. a 26 px
                // label turns list height 200 into 174 and footer Y 240 into 214. The remove
                // branch undoes exactly this, so the label's height must not change while the
                // warning is shown.
                this.serversListView.Height -= u_warningLbl.Height;
                u_footer.Location = new Point(u_footer.Location.X, u_footer.Location.Y - u_warningLbl.Height);
                ResumeLayout(true);
            }
            else if (!showWarning && hasWarning)
            {
                // remove the warning
                SuspendLayout();
                Controls.Remove(u_icon);
                Controls.Remove(u_warningLbl);
                this.serversListView.Height += u_warningLbl.Height;
                u_footer.Location = new Point(u_footer.Location.X, u_footer.Location.Y + u_warningLbl.Height);
                ResumeLayout(true);
            }

            // The base runs after the layout is settled, so it sees the final list size.
            base.PageActivate(navigation);
        }

        /// <summary>
        /// This method is called prior to saving changes in the page.
        /// We want to not start saving until all calls to the database to get server lists are completed.
        /// </summary>
        /// <returns>True if OK to save changes.</returns>
        protected override Boolean PostSyncValidate()
        {
            // FTA argument checks run before the base validation; a failure stops the save here.
            if (!AppDataModel.ValidateFtaArgs(this, true))
            {
                return false;
            }
            return base.PostSyncValidate();
        }
        #endregion

        #region Miscellaneous Callbacks
        /// <summary>
        /// Create a ListViewItem with the given content.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="relativeLocation">Location of the sub directory relative to the Program Neighborhood folder.</param>
        /// <param name="appLocation">Location of the application.</param>
        /// <returns>The appropriately initialized ListViewItem.</returns>
        protected override ListViewItem CreateListViewItem(string serverName, string relativeLocation, string appLocation)
        {
            // The subitem order must match the designer's columns: name, relative location,
            // application location.
            return new ListViewItem(new string[] { serverName, relativeLocation, appLocation });
        }

        /// <summary>
        /// FocusAddButton.
        /// </summary>
        protected override void FocusAddButton()
        {
            this.addButton.Focus();
        }

        /// <summary>
        /// Add button clicked, Call AddServers() to launch the server picker dialog.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void addButton_Click(object sender, System.EventArgs e)
        {
            AddServers();
        }

        /// <summary>
        /// Edit button clicked, Call EditSelectedServers() to launch the folder edit page.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void editButton_Click(object sender, System.EventArgs e)
        {
            EditSelectedServers();
        }

        /// <summary>
        /// RemoveButton click event - remove the selected servers.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void removeButton_Click(object sender, System.EventArgs e)
        {
            RemoveSelectedServers();
        }

        /// <summary>
        /// DoubleClick Event on the ListView calls EditSelectedServers().
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void serversListView_DoubleClick(object sender, System.EventArgs e)
        {
            EditSelectedServers();
        }

        /// <summary>
        /// Import From File.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void importFromFileButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.ImportFromFile();
            }
            catch (Exception ex)
            {
                // Any import failure is reported as an XML read error and is not rethrown, so the
                // page stays open with its current list.
                Services.Exception.DisplayExceptionError(this, ex, Services.ResString.GetGlobal("$ErrorReadXmlFailed"), Services.ResString.GetGlobal("$ProductSuiteName"));
            }
        }
        #endregion
    }
}
