/*
 * Shows a server's log as a three-column list in a console result pane. The log is fetched
 * asynchronously through ServerLogManager, first when the control loads and again on each refresh.
 * The reply arrives in RMServerLogReciever, which moves it onto the UI thread. RMServerLogReply
 * then either shows an error box or hands the text chunks to LoadControl, which splits them into
 * lines and each line into fields around " - ". Refresh availability and the Copy task, offered
 * only while rows are selected, reach the console through IExtensionView and the single
 * menus-and-verbs callback. m_Disposed is checked before a reply touches the controls, because a
 * reply can arrive after disposal.
 */
#region File Notes

#endregion File Notes

#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

#endregion Using

#region Namespace
namespace Obrotro.CMI.DWExtension.Controls
{
    #region Class
    public class ServerLogControl : System.Windows.Forms.UserControl, Obrotro.CMI.CmiInterface.IExtensionView
    {
        #region Private / Protected Constants

        #endregion Private / Protected Constants

        #region Private / Protected Static Variables

        #endregion Private / Protected Static Variables

        #region Private / Protected Static Methods

        #endregion Private / Protected Static Methods

        #region Private / Protected Constructors and Destructor
        /// <summary>
        /// Used only through this() from the public constructor, so the designer controls exist
        /// before the constructor body wires them up.
        /// </summary>
        private ServerLogControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion Private / Protected Constructors and Destructor

        #region Private / Protected Instance Variables
        /// <summary>
        /// Its Name picks the server whose log is fetched and is put into error messages.
        /// </summary>
        Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo m_Server;

        /// <summary>
        /// Only its Framework is used, to show the error message box when a fetch fails.
        /// </summary>
        DWCmiExtension m_Extension;

        // Menus In Result Pane
        private Obrotro.CMI.CmiInterface.MenuAndVerbsChangedCallback
            m_menuAndVerbsChangeCallback = null;

        // Tasks In Result Pane
        Obrotro.CMI.CmiInterface.CollectionOfICmiTask m_CmiTasks = null;

        /// <summary>
        /// Splits each log line into columns in LoadControl and joins columns again in
        /// CopyToClipboard, so copied rows keep the field layout of the log.
        /// </summary>
        static readonly string s_LogSeperator = " - ";

        /// <summary>
        /// Reported to the console through CanBeRefreshed. OnRefresh clears it, and each reply,
        /// loaded or failed, sets it again.
        /// </summary>
        bool m_RefreshEnabled = false;
        /// <summary>
        /// Set at the start of Dispose and checked by RMServerLogReply, LoadControl and OnRefresh,
        /// so that a reply queued by BeginInvoke after disposal changes nothing.
        /// </summary>
        bool m_Disposed = false;
        /// <summary>
        /// Stays false until the first reply, loaded or failed. Until then OnResize leaves the
        /// status label at the narrower width that keeps it clear of the activity bar.
        /// </summary>
        bool m_Loaded = false;

        #region Controls
        private System.Windows.Forms.ContextMenu u_ContextMenu;
        private System.Windows.Forms.MenuItem u_CopyMenuItem;
        private Obrotro.WinFormsControls.Forms.ResultPaneListView u_ListView;
        private System.Windows.Forms.ColumnHeader u_ColumnHeader1;
        private System.Windows.Forms.ColumnHeader u_ColumnHeader2;
        private System.Windows.Forms.ColumnHeader u_ColumnHeader3;
        private Obrotro.WinFormsControls.Forms.TLabel u_StatusLabel;
        private Obrotro.WinFormsControls.Forms.ActivityBar u_ActivityBar;
        private Obrotro.WinFormsControls.CmiStyleForms.Header3 u_headerTitle;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.Panel u_serverLogPanel;
        private System.ComponentModel.Container components;
        #endregion Controls

        #endregion Private / Protected Instance Variables

        #region Private / Protected Instance Methods

        #region Tasks

        // All tasks that this control supports
        class CopyTask : Obrotro.CMI.DWExtension.Tasks.Server.BaseTask
        {
            /// <summary>
            /// Shared with the owning control, so the task copies whatever rows are selected at the
            /// moment it is activated.
            /// </summary>
            System.Windows.Forms.ListView m_ListView;

            public CopyTask(System.Windows.Forms.ListView list)
                : base("$CopyTaskName", "$RMServerLogCopyDescription")
            {
                m_ListView = list;
            }

            /// <summary>
            /// Placed in the result pane rather than the action pane that BaseTask defaults to.
            /// </summary>
            public override Obrotro.CMI.CmiInterface.TaskType TaskType // gets or sets the Task type
            {
                get { return (Obrotro.CMI.CmiInterface.TaskType.ResultPaneTask); }
            }

            // Whether the action can be applied to multiple selected Cmos
            public override bool CommonTask
            {
                get { return (false); }
            }

            /// <summary>
            /// Ignores the context, extension and objects it is given and copies the selected rows.
            /// Returning null means no view or object is opened.
            /// </summary>
            public override Obrotro.CMI.CmiInterface.ICmiTask Activate(object context,
                Obrotro.CMI.CmiInterface.ICmiExtension extension,
                Obrotro.CMI.CmiInterface.CollectionOfICmo theObjects)
            {
                ServerLogControl.CopyToClipboard(m_ListView);
                return (null); // no cmo is activated 
            }
        }

        #endregion Tasks
        #endregion Private / Protected Instance Methods

        #region Auto-Generated Methods
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Set before any child is disposed, so a reply still waiting in the message queue
            // finds the flag and returns.
            m_Disposed = true;
            if (disposing)
            {
                // The header is disposed explicitly here, and the components container, when there
                // is one, afterwards.
                this.u_headerTitle.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerLogControl));
            this.u_ContextMenu = new System.Windows.Forms.ContextMenu();
            this.u_CopyMenuItem = new System.Windows.Forms.MenuItem();
            this.u_ListView = new Obrotro.WinFormsControls.Forms.ResultPaneListView();
            this.u_ColumnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.u_ColumnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.u_ColumnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.u_ActivityBar = new Obrotro.WinFormsControls.Forms.ActivityBar();
            this.u_StatusLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_serverLogPanel = new System.Windows.Forms.Panel();
            this.u_headerTitle = new Obrotro.WinFormsControls.CmiStyleForms.Header3();
            this.u_serverLogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ContextMenu
            // 
            this.u_ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.u_CopyMenuItem});
            // 
            // u_CopyMenuItem
            // 
            resources.ApplyResources(this.u_CopyMenuItem, "u_CopyMenuItem");
            this.u_CopyMenuItem.Index = 0;
            this.u_CopyMenuItem.Click += new System.EventHandler(this.u_CopyMenuItem_Click);
            // 
            // u_ListView
            // 
            resources.ApplyResources(this.u_ListView, "u_ListView");
            this.u_ListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_ListView.CausesValidation = false;
            this.u_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_ColumnHeader1,
            this.u_ColumnHeader2,
            this.u_ColumnHeader3});
            this.u_ListView.ContextMenu = this.u_ContextMenu;
            this.u_ListView.DrawFocusRectangle = false;
            this.u_ListView.FullRowSelect = true;
            this.u_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.u_ListView.HideSelection = false;
            this.u_ListView.IsSelectable = true;
            this.u_ListView.Name = "u_ListView";
            this.u_ListView.UseCompatibleStateImageBehavior = false;
            this.u_ListView.View = System.Windows.Forms.View.Details;
            this.u_ListView.ContextMenuShow += new Obrotro.WinFormsControls.Forms.ResultPaneListView.ContextMenuShowHandler(this.u_ContextMenu_Show);
            this.u_ListView.SelectedIndexChanged += new System.EventHandler(this.u_ListView_SelectedIndexChanged);
            // 
            // u_ColumnHeader1
            // 
            resources.ApplyResources(this.u_ColumnHeader1, "u_ColumnHeader1");
            // 
            // u_ColumnHeader2
            // 
            resources.ApplyResources(this.u_ColumnHeader2, "u_ColumnHeader2");
            // 
            // u_ColumnHeader3
            // 
            resources.ApplyResources(this.u_ColumnHeader3, "u_ColumnHeader3");
            // 
            // u_ActivityBar
            // 
            resources.ApplyResources(this.u_ActivityBar, "u_ActivityBar");
            this.u_ActivityBar.BackColor = System.Drawing.Color.White;
            this.u_ActivityBar.Name = "u_ActivityBar";
            // 
            // u_StatusLabel
            // 
            this.u_StatusLabel.AccessibleName = null;
            this.u_StatusLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.u_StatusLabel, "u_StatusLabel");
            this.u_StatusLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_StatusLabel.Name = "u_StatusLabel";
            this.u_StatusLabel.TruncatedToolTipText = null;
            this.u_StatusLabel.UnTruncatedToolTipText = null;
            // 
            // u_serverLogPanel
            // 
            resources.ApplyResources(this.u_serverLogPanel, "u_serverLogPanel");
            this.u_serverLogPanel.Controls.Add(this.u_headerTitle);
            this.u_serverLogPanel.Controls.Add(this.u_ListView);
            this.u_serverLogPanel.Name = "u_serverLogPanel";
            // 
            // u_headerTitle
            // 
            this.u_headerTitle.CollapseExpandButtonVisible = true;
            resources.ApplyResources(this.u_headerTitle, "u_headerTitle");
            this.u_headerTitle.Expanded = true;
            this.u_headerTitle.LinkToolTipText = null;
            this.u_headerTitle.Name = "u_headerTitle";
            this.u_headerTitle.Style = Obrotro.WinFormsControls.CmiStyleForms.HeaderStyle.Normal;
            this.u_headerTitle.ToolTip = null;
            this.u_headerTitle.UTitleText = null;
            // 
            // ServerLogControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.u_serverLogPanel);
            this.Controls.Add(this.u_StatusLabel);
            this.Controls.Add(this.u_ActivityBar);
            this.Name = "ServerLogControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ServerLogControl_Load);
            this.u_serverLogPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion Auto-Generated Methods

        #region Public Constructors and Destructor

        /// <summary>
        /// Builds the one CopyTask around u_ListView and keeps it for the control's lifetime;
        /// ActionTasks decides when to expose it. The log is not fetched here but in the Load
        /// handler.
        /// </summary>
        public ServerLogControl(DWCmiExtension extension,
                                Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server)
            : this()
        {
            // Keeps the control from taking focus itself.
            this.SetStyle(ControlStyles.Selectable, false);

            m_CmiTasks = new Obrotro.CMI.CmiInterface.CollectionOfICmiTask();
            m_CmiTasks.Add(new CopyTask(u_ListView));

            m_Extension = extension;
            m_Server = server;

            // Hide collapse button and icon from header
            u_headerTitle.CollapseExpandButtonVisible = false;
            u_headerTitle.LinkVisible = false;
        }

        #endregion Public Constructors and Destructor

        #region Delegates

        #region WMI Delegates

        /// <summary>
        /// Has the same signature as RMServerLogReply, so BeginInvoke can queue that method with
        /// the four reply values packed in an object array.
        /// </summary>
        delegate void RMServerLogReplyDelegate(System.Array chunks,
                                                  Obrotro.CMI.DWExtension.WMI.WMIBase.State state,
                                                  uint errorCode,
                                                  string exceptionMessage);

        /// <summary>
        /// Passed to GetRMServerLog as the reply callback. The InvokeRequired test handles calls
        /// from a worker thread, and BeginInvoke returns without waiting for the UI thread.
        /// </summary>
        void RMServerLogReciever(System.Array chunks,
                               Obrotro.CMI.DWExtension.WMI.WMIBase.State state,
                               uint errorCode,
                               string exceptionMessage)
        {
            if (InvokeRequired == true)
            {
                // Ensure it is called on the Main Thread
                BeginInvoke(new RMServerLogReplyDelegate(RMServerLogReply),
                                        new object[] { chunks, state, errorCode, exceptionMessage });
            }
            else
            {
                RMServerLogReply(chunks, state, errorCode, exceptionMessage);
            }
        }

        /// <summary>
        /// Method to be called on to process the results returned. This method is called
        /// from the main thread only.
        /// </summary>
        void RMServerLogReply(System.Array chunks,
                                Obrotro.CMI.DWExtension.WMI.WMIBase.State state,
                                uint errorCode,
                                string exceptionMessage)
        {
            // A reply that arrives after disposal is dropped.
            if (m_Disposed == false)
            {
                // Any state other than MetricsValid is treated as a failure, and the chunks are
                // then ignored.
                if (state != Obrotro.CMI.DWExtension.WMI.WMIBase.State.MetricsValid)
                {
                    // Error
                    ShowLoadingStatus(false);
                    // Lets OnResize manage the status label again, and offers refresh again so
                    // that the log can be fetched once more.
                    m_Loaded = true;
                    m_RefreshEnabled = true;
                    // Tells the console to read CanBeRefreshed again, now that refresh is enabled.
                    if (m_menuAndVerbsChangeCallback != null)
                        m_menuAndVerbsChangeCallback();
                    string errorMessage, errorDetails, errorTitle;

                    // get the Error Caption
                    errorTitle = Obrotro.CMI.DWExtension.Localisation.LocalisedString.Load("$ErrorCaption");

                    // Builds the user message and the detail text from the state, the error code,
                    // the exception text and the server name.
                    Obrotro.CMI.DWExtension.WMI.WMIBase.StateMessage(state, errorCode,
                        exceptionMessage, m_Server.Name, out errorMessage, out errorDetails);

                    // Show the message box
                    m_Extension.Framework.ShowErrorMessageBox(errorMessage,
                                                                       errorTitle,
                                                                       errorDetails);
                }
                else
                {
                    // Success - Display the results. An empty log comes with no chunks.
                    LoadControl(chunks != null ? chunks : new string[0]);
                }
            }
        }
        #endregion WMI Delegates

        #endregion Delegates

        #region Private / Protected Properties
        #endregion Private / Protected Properties

        #region Private / Protected Instance Methods

        /// <summary>
        /// Rebuilds the list from the text chunks of the reply, one row per line. No chunks, an
        /// empty log, leave the list empty.
        /// </summary>
        void LoadControl(System.Array chunks)
        {
            // The m_Disposed check is repeated here because LoadControl also stands on its own as
            // a method.
            if (m_Disposed == false)
            {
                // Load the control in the main thread
                if (chunks != null)
                {
                    // For every chunk we break it down into lines of text
                    string lastLine = null;
                    // Counts down to the last chunk, whose last line need not end in '\n'.
                    int chunksLeft = chunks.Length;

                    // Repaint is held off while the list is rebuilt. Clearing first makes a
                    // refresh replace the rows instead of appending to them.
                    u_ListView.BeginUpdate();
                    u_ListView.Items.Clear();

                    // Each element of the array is cast to string. A trailing '\r' left by
                    // Split('\n') is removed later when each field is trimmed.
                    foreach (string chunk in chunks)
                    {
                        string[] lines = chunk.Split('\n');
                        chunksLeft--;
                        if (lines.Length > 0)
                        {
                            // We have received at least some lines 
                            // So save the last line which may be incomplete
                            // This line will be added to the beginning of 
                            // next chunk of lines
                            string partialLastLine = lines.GetValue(lines.Length - 1) as string;

                            // The last element is held back as the partial line. If the chunk ends
                            // with '\n', that element is empty and nothing is carried over. The last
                            // chunk's last element, the newest line, is a row of its own unless empty.
                            int lineCount = (chunksLeft == 0 && partialLastLine.Length > 0) ? lines.Length : lines.Length - 1;
                            // Example: chunks "a - b - c\nd - e" and " - f\n". The first chunk
                            // adds row a|b|c and carries over "d - e". The second splits into " -
                            // f" and "". It is the last chunk, but its last element is empty, so
                            // one line is read, joined to make "d - e - f", and added as row
                            // d|e|f.
                            for (int i = 0; i < lineCount; i++)
                            {
                                // If the last chunk did not contain a delimiter then the first element of
                                // this chunk will be the remainder of the last element from the previous chunk. Need to append.
                                string sLine = lines.GetValue(i) as string;
                                // Only the first line of a chunk is joined to the carried text,
                                // and only when that text is not empty.
                                if (i == 0 && lastLine != null && lastLine.Length > 0)
                                {
                                    sLine = lastLine + sLine;
                                }

                                ListViewItem lvi = null;

                                int startPos = 0;

                                // Fields 0 and 1 each end at the next separator, and field 2 takes
                                // the rest of the line. So "t - Info - a - b" gives "t", "Info"
                                // and "a - b". When no separator is found, the field is empty and
                                // startPos stays where it was, so "plain text" gives "", "" and
                                // "plain text".
                                for (int j = 0; j < 3; j++)
                                {
                                    int nextPos;
                                    if (j != 2)
                                        nextPos = sLine.IndexOf(s_LogSeperator, startPos);
                                    else
                                        nextPos = sLine.Length;

                                    string strLine = null;

                                    if (nextPos == -1)
                                        strLine = "";
                                    else
                                    {
                                        strLine = sLine.Substring(startPos, nextPos - startPos).Trim();

                                        // Moves past the separator, so the next search and field
                                        // start after " - ".
                                        startPos = nextPos + s_LogSeperator.Length;
                                    }

                                    // The first field becomes the item text and the others become
                                    // sub-items, which matches the three column headers.
                                    if (j == 0)
                                        lvi = new ListViewItem(strLine);
                                    else
                                    {
                                        if (lvi != null)
                                            lvi.SubItems.Add(strLine);
                                    }
                                }

                                u_ListView.Items.Add(lvi);
                            }

                            lastLine = partialLastLine;
                        }
                    }

                    // Scrolls to the newest line, the last one added.
                    if (u_ListView.Items.Count > 0)
                        u_ListView.EnsureVisible(u_ListView.Items.Count - 1);

                    u_ListView.EndUpdate();

                    // Stop the activity bar
                    ShowLoadingStatus(false);
                    // From now on OnResize keeps the status label at full width.
                    m_Loaded = true;

                    // Enable the refresh menu option
                    m_RefreshEnabled = true; // enable refresh
                    // Selecting the last row raises SelectedIndexChanged, and its handler calls
                    // the callback. With no rows nothing is raised, so the callback is called
                    // directly to make the console see refresh enabled.
                    if (u_ListView.Items.Count > 0)
                    {
                        ListViewItem lastItem = u_ListView.Items[u_ListView.Items.Count - 1];
                        lastItem.Selected = true;
                        lastItem.Focused = true;
                    }
                    else if (m_menuAndVerbsChangeCallback != null)
                        m_menuAndVerbsChangeCallback();
                }
            }
        }

        /// <summary>
        /// Clears focus as well as selection on every selected row.
        /// </summary>
        void ClearListSelection()
        {
            // Deselect all Items
            foreach (ListViewItem lvi in u_ListView.SelectedItems)
            {
                lvi.Selected = false;
                lvi.Focused = false;
            }
        }

        #region Menu / ActionMenu Handlers
        /// <summary>
        /// Copy is enabled only while rows are selected. The menu opens at the mouse position,
        /// relative to the list.
        /// </summary>
        private void u_ContextMenu_Show(object sender, System.Windows.Forms.MouseEventArgs args)
        {
            u_CopyMenuItem.Enabled = u_ListView.SelectedIndices.Count > 0;
            u_ContextMenu.Show(u_ListView, new Point(args.X, args.Y));
        }

        private void u_CopyMenuItem_Click(object sender, System.EventArgs e)
        {
            CopyToClipboard(u_ListView);
        }

        /// <summary>
        /// Static so that CopyTask can call it with its own list reference. Each selected row
        /// becomes one line with its fields joined by " - ", so row 12:00|Info|Started becomes
        /// "12:00 - Info - Started". An ArgumentOutOfRangeException stops the loop, and the text
        /// built so far is still copied.
        /// </summary>
        private static void CopyToClipboard(System.Windows.Forms.ListView list)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                foreach (ListViewItem lvi in list.SelectedItems)
                {
                    sb.Append(lvi.Text);
                    for (int i = 1; i < lvi.SubItems.Count; i++)
                    {
                        sb.Append(s_LogSeperator);
                        sb.Append(lvi.SubItems[i].Text);
                    }
                    sb.Append(System.Environment.NewLine);
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // nop
            }

            // With no selection nothing is built, and the clipboard is left unchanged.
            if (sb.Length > 0)
            {
                // Use this since it copies and flushes the clipboard. Flushing the clipboard
                // means the clipboard data is available once the program context is lost.
                System.Windows.Forms.Clipboard.SetDataObject(sb.ToString(), true);
            }
        }

        #endregion Menu / ActionMenu Handlers

        #endregion Private / Protected Instance Methods

        #region Public Methods

        #region Window Manipulators

        /// <summary>
        /// While loading, the status label ends where the activity bar begins. Once loaded, it runs
        /// to the right edge of the control, matching OnResize.
        /// </summary>
        void ShowLoadingStatus(bool loading)
        {
            if (loading == true)
            {
                u_StatusLabel.UText = Localisation.LocalisedString.Load("$RMServerLogLoadingMessage");
                // Start activity bar
                u_StatusLabel.Width = u_ActivityBar.Left - u_StatusLabel.Left;
                u_ActivityBar.Start();
            }
            else
            {
                u_StatusLabel.UText = Localisation.LocalisedString.Load("$RMServerLogReceivedMessage");
                u_StatusLabel.Width = this.Width - u_StatusLabel.Left;
                // Stop activity bar
                u_ActivityBar.Stop();
            }
        }


        #endregion Window Manipulators

        #region Functions to add menu and control callbacks

        // Menus and Verbs changed Callback
        public void AddMenusAndVerbsChangeCallback(Obrotro.CMI.CmiInterface.MenuAndVerbsChangedCallback
            menuChangeCallback)
        {
            // Only one callback is kept, and a later call replaces the earlier one. Reply
            // handling, refresh and selection changes all call it so the console re-reads the
            // view's properties.
            m_menuAndVerbsChangeCallback = menuChangeCallback;
        }

        #endregion Functions to add menu and control callbacks

        #endregion Public Methods

        #region Implementation of IExtensionView
        /// <summary>
        /// Delete and print are not offered. The setters ignore any value.
        /// </summary>
        public bool CanBeDeleted
        {
            get { return false; }
            set { }
        }

        public bool CanBePrinted
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Returns the Copy task only while rows are selected, otherwise null. Selection changes
        /// call the menus-and-verbs callback so this is read again.
        /// </summary>
        public Obrotro.CMI.CmiInterface.CollectionOfICmiTask ActionTasks
        {
            get
            {
                if (u_ListView.SelectedIndices.Count > 0)
                    return m_CmiTasks;
                return null;
            }
            set { }
        }

        /// <summary>
        /// False until the first reply arrives and while a refresh is running. The setter is
        /// ignored.
        /// </summary>
        public bool CanBeRefreshed
        {
            get { return m_RefreshEnabled; }
            set { }
        }

        public void OnCmosModified(Obrotro.CMI.CmiInterface.CollectionOfICmo changedCmos,
                                    Obrotro.CMI.CmiInterface.NotificationFlags notificationFlags)
        {

        }

        public void OnDelete()
        {

        }

        /// <summary>
        /// Refresh is disabled and the console told before the request goes out, so a second
        /// refresh cannot begin until the reply re-enables it. Each request uses a new
        /// ServerLogManager.
        /// </summary>
        public void OnRefresh()
        {
            if (m_Disposed == false)
            {
                ShowLoadingStatus(true);
                m_RefreshEnabled = false; // disable refresh

                if (m_menuAndVerbsChangeCallback != null)
                    m_menuAndVerbsChangeCallback();

                // Get the Server Log
                Obrotro.CMI.DWExtension.WMI.ServerLogManager smgr =
                    new Obrotro.CMI.DWExtension.WMI.ServerLogManager(m_Server.Name);
                smgr.GetRMServerLog(new Obrotro.CMI.DWExtension.WMI.ServerLogManager.RMServerLogReplyDelegate(
                    RMServerLogReciever));
            }
        }

        /// <summary>
        /// Before the first reply the label width is left to ShowLoadingStatus, so it stays clear
        /// of the running activity bar.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (m_Loaded)
                u_StatusLabel.Width = this.Width - u_StatusLabel.Left;
        }

        public void OnPrint()
        {

        }

        #endregion Implementation of IExtensionView

        /// <summary>
        /// Lets the console re-read ActionTasks, which depends on whether anything is selected.
        /// </summary>
        private void u_ListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_menuAndVerbsChangeCallback != null)
                m_menuAndVerbsChangeCallback();
        }

        /// <summary>
        /// Starts the first fetch. Refresh stays disabled until its reply comes.
        /// </summary>
        private void ServerLogControl_Load(object sender, System.EventArgs e)
        {
            // Start the activity bar
            ShowLoadingStatus(true);

            // Get the Server Log
            Obrotro.CMI.DWExtension.WMI.ServerLogManager smgr =
                new Obrotro.CMI.DWExtension.WMI.ServerLogManager(m_Server.Name);
            // The same request as OnRefresh, sent with the same reply callback. Refresh is already
            // false from its field initializer.
            smgr.GetRMServerLog(new Obrotro.CMI.DWExtension.WMI.ServerLogManager.RMServerLogReplyDelegate(
                RMServerLogReciever));
        }
    }
    #endregion Class
}
#endregion Namespace
