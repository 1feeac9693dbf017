/*
 * Shows the company knowledge articles for an alert or alert prototype's type GUID, loading them
 * from a company database without blocking the UI. Initialise stores the extension, the alert
 * object and the farm object, subscribes to the database's change events and calls refresh.
 * refresh starts an asynchronous GetKnowledgeArticle call through a delegate's BeginInvoke. The
 * completion callback runs off the UI thread and marshals either the articles or a DBException
 * back with Invoke. The CompanyKnowledgeStatus setter switches between the four child views. F5 on
 * any descendant, the database change events and the error view's refresh request all re-run
 * refresh.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.KBArticles;
using System.Runtime.Remoting.Messaging;
using System.ComponentModel;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Exceptions;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using System.Threading;
using MetaFrameCOM;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers
{
    /// <summary>
    /// A rollover control for the CompanyKnowledge.
    /// </summary>
    public class CompanyKnowledgeRolloverControl : System.Windows.Forms.UserControl
    {
        //used as callback for BeginInvoke
        private delegate CollectionOfKnowledgeArticle LoadCompanyKnowledgeDelegate(Guid guid);
        /// <summary>
        /// Wraps ProcessDatabaseChanged so the database change handlers can run it on the UI thread
        /// through Invoke.
        /// </summary>
        private delegate void ProcessDatabaseChangedDelegate();
        /// <summary>
        /// Signature used to marshal a loaded collection from the worker callback back to the UI
        /// thread.
        /// </summary>
        private delegate void fillCompanyKnowledgeArticlesDelegate(CollectionOfKnowledgeArticle companyArticles);
        /// <summary>
        /// Signature used to marshal a DBException from the worker callback to the UI thread.
        /// </summary>
        private delegate void fillCompanyKnowledgeGeneralErrorDelegate(DBException exception);
        private CompanyKnowledgeLoadProgress u_companyKnowledgeLoadProgress;
        private KnowledgeArticleGeneralError u_knowledgeArticleGeneralError;

        /// <summary>
        /// Each value chooses which child view the CompanyKnowledgeStatus setter shows;
        /// NotConfigured hides all four.
        /// </summary>
        public enum CompanyKnowledgeStatusTypes { NotConfigured, Loading, Loaded, GeneralError, Empty };
        private KnowledgeArticleCollectionControl u_knowledgeArticleCollectionControl;

        private CMIExtension m_cmiExtension;
        /// <summary>
        /// Taken from the farm object's alert scope; on a first Initialise with no farm object it
        /// stays null and no database events are subscribed.
        /// </summary>
        private CompanyDatabase m_companyDatabase;
        /// <summary>
        /// refresh only loads when this is set, and fillCompanyKnowledgeGeneralError reads its
        /// administrator information for the privilege check.
        /// </summary>
        private CmoTypes.Farm.Cmo m_farmCmo;
        private ICmo m_cmo;
        /// <summary>
        /// Backs IsCompanyKnowledgeLoading; only that property's setter changes it.
        /// </summary>
        private bool m_isCompanyKnowledgeLoading;
        private AsyncResult m_asyncResult;
        private TLabel u_noArticlesLbl;
        private System.ComponentModel.Container components;
        private CompanyKnowledgeStatusTypes m_CompanyKnowledgeStatus;

        /// <summary>
        /// The designer sets the error view's Readonly to false, so these settings must follow
        /// InitializeComponent to take effect; the error view's refresh request is routed to
        /// refresh.
        /// </summary>
        public CompanyKnowledgeRolloverControl()
        {
            InitializeComponent();
            this.u_knowledgeArticleCollectionControl.Selectable = false;
            this.u_knowledgeArticleGeneralError.Selectable = false;
            this.u_companyKnowledgeLoadProgress.Selectable = false;
            this.u_knowledgeArticleGeneralError.Readonly = true;
            this.u_knowledgeArticleGeneralError.RefreshArticles += new EventHandler(OnKnowledgeArticleGeneralErrorRefreshArticlesHandler);
            this.u_knowledgeArticleCollectionControl.ParentDialogActive = true;
        }

        /// <summary>
        /// IAlert2 is tested before IAlertPrototype, so an object implementing both reports the
        /// IAlert2 GUID; any other object, or null, yields Guid.Empty.
        /// </summary>
        public Guid AlertTypeGuid
        {
            get
            {
                if (m_cmo is IAlert2)
                    return ((IAlert2)m_cmo).AlertTypeGUID;
                else if (m_cmo is IAlertPrototype)
                    return ((IAlertPrototype)m_cmo).AlertTypeGUID;
                else
                    return System.Guid.Empty;
            }
        }

        public bool IsCompanyKnowledgeLoading
        {
            get { return m_isCompanyKnowledgeLoading; }
            set
            {
                // Only a real change touches the progress view, so setting the same value twice
                // does nothing.
                if (m_isCompanyKnowledgeLoading != value)
                {
                    m_isCompanyKnowledgeLoading = value;

                    if (m_isCompanyKnowledgeLoading)
                    {
                        u_companyKnowledgeLoadProgress.Visible = true;
                    }
                    else
                    {
                        u_companyKnowledgeLoadProgress.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Must run before the control can show anything, because refresh needs m_farmCmo and the
        /// database. With a null farm object on a first call, no database is taken, no change
        /// events are hooked and refresh loads nothing.
        /// </summary>
        public void Initialise(CMIExtension cmiExtension, ICmo cmo, CmoTypes.Farm.Cmo farmCmo)
        {
            m_cmiExtension = cmiExtension;
            m_cmo = cmo;

            if (farmCmo != null)
            {
                m_farmCmo = farmCmo;
                m_companyDatabase = m_farmCmo.AlertScope.CompanyDatabase;
            }

            if (m_companyDatabase != null)
            {
                m_companyDatabase.DatabaseConfigurationChanged += new EventHandler(OnDatabaseConfigurationChangedHandler);
                m_companyDatabase.DatabaseContentsChanged += new EventHandler(OnDatabaseContentsChangedHandler);
            }
            refresh();
        }

        private bool CheckCmo(ICmo cmo)
        {
            if (cmo is IAlert2)
            {
                return true;
            }
            else if (cmo is IAlertPrototype)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Refresh the contents of the rollover
        /// </summary>
        public void refresh()
        {
            // Old articles are cleared on every call, even when the alert type is empty and
            // nothing new will be loaded.
            u_knowledgeArticleCollectionControl.ClearArticles();

            Guid alertTypeGuid = System.Guid.Empty;
            
            if (m_cmo is IAlert2)
            {
                alertTypeGuid = ((IAlert2)m_cmo).AlertTypeGUID;
            }
            else if (m_cmo is IAlertPrototype)
            {
                alertTypeGuid = ((IAlertPrototype)m_cmo).AlertTypeGUID;
            }

            // Loading needs both a non-empty type GUID and a farm object; for example, an ICmo
            // that implements neither alert interface gives Guid.Empty and skips the load.
            if ((!alertTypeGuid.Equals(System.Guid.Empty)) && (m_farmCmo != null))
            {
                CompanyKnowledgeStatus = CompanyKnowledgeStatusTypes.Loading;

                // Without a database configuration, the progress view shows an empty server name
                // instead of the designer's placeholder.
                if (m_companyDatabase.DBConfig != null)
                {
                    u_companyKnowledgeLoadProgress.ServerName = m_companyDatabase.DBConfig.DatabaseServerName;
                }
                else
                {
                    u_companyKnowledgeLoadProgress.ServerName = "";
                }

                beginLoadCompanyKnowledge();
            }
        }

        private void cancel()
        {
            if (m_asyncResult != null)
            {
                m_asyncResult.AsyncWaitHandle.Close();
                m_asyncResult = null;
            }
        }

        /// <summary>
        /// An unset connection string stops here with NotConfigured, which hides every view, so no
        /// asynchronous call is started.
        /// </summary>
        private void beginLoadCompanyKnowledge()
        {
            if (!m_companyDatabase.IsConnectionStringSet)
            {
                CompanyKnowledgeStatus = CompanyKnowledgeStatusTypes.NotConfigured;
                return;
            }

            CompanyKnowledgeStatus = CompanyKnowledgeStatusTypes.Loading;

            // The callback runs on a thread-pool thread when GetKnowledgeArticle finishes, so
            // nothing on the UI thread waits for the query.
            AsyncCallback asyncCallback = new AsyncCallback(this.endLoadCompanyKnowledge);
            LoadCompanyKnowledgeDelegate loadCompanyKnowledge = new LoadCompanyKnowledgeDelegate(m_companyDatabase.GetKnowledgeArticle);

            // The GUID is read through AlertTypeGuid at call time. No state object is passed,
            // because the callback recovers the delegate from the AsyncResult to call EndInvoke.
            loadCompanyKnowledge.BeginInvoke(AlertTypeGuid, asyncCallback, null);
        }

        /// <summary>
        /// We should no longer need this IsHandleCreated loop but we have seen
        /// exceptions with a null exception block. Therefore something is causing
        /// us to leave BeingInvoke and specifying the callback but have killed the
        /// control before issuing endLoadCompanyKnowledge. We get endLoadCompanyKnowledge
        /// but the control is dead so we fall into here with no way of issue an
        /// callback.
        /// </summary>
        /// <param name="result"></param>
        private void endLoadCompanyKnowledge(IAsyncResult result)
        {
            //retrieve the result
            LoadCompanyKnowledgeDelegate del = (LoadCompanyKnowledgeDelegate)((AsyncResult)result).AsyncDelegate;
            CollectionOfKnowledgeArticle articles;

            try
            {
                // EndInvoke rethrows any exception raised by GetKnowledgeArticle here. Only
                // DBException is caught and turned into the error view; other types propagate out
                // of this callback.
                articles = del.EndInvoke(result);
            }
            catch (DBException exception)
            {
                try
                {
                    // Invoke blocks this worker thread until fillCompanyKnowledgeGeneralError has
                    // run on the UI thread.
                    Invoke(new fillCompanyKnowledgeGeneralErrorDelegate(fillCompanyKnowledgeGeneralError), exception);
                }
                catch (InvalidOperationException)
                {
                    // Control.Invoke requires that the handle for the control already exists.
                }
                // After a database error, the article-delivery loop below is never reached.
                return;
            }
            //loop until disposing - this condition determines when giving up
            do
            {
                //loop while handle not created - this condition determines when trying again
                if (IsHandleCreated)
                {
                    //run the delegate - bingo!
                    try
                    {
                        // Invoke waits until the UI thread has added every article. For example, a
                        // handle created 30 ms after the query ends is found after about three 10
                        // ms sleeps; if the control is disposed first, the loop ends and the
                        // articles are dropped.
                        Invoke(new fillCompanyKnowledgeArticlesDelegate(fillCompanyKnowledgeArticles), articles);
                    }
                    catch (InvalidOperationException)
                    {
                        // Control.Invoke requires that the handle for the control already exists.
                        // we should continue handler way whether IsHandleCreated ready or not, just as exception handled here.
                    }
                    // Leaves after one attempt whether Invoke succeeded or threw, so the articles
                    // are delivered at most once.
                    break;
                }
                //allow other stuff to proceed - don't torch the processor with this idle loop
                Thread.Sleep(10);
            }
            while (!Disposing && !IsDisposed);
            //after dispose everything goes away and we don't care anyway as everything has been disposed of
        }

        /// <summary>
        /// Runs on the UI thread. The last argument tells PopulateDialog whether the administrator
        /// holds the METRAME_LIC_KNOWLEDGECENTER_ALL privilege, which needs m_farmCmo to be set.
        /// </summary>
        private void fillCompanyKnowledgeGeneralError(DBException exception)
        {
            CompanyKnowledgeStatus = CompanyKnowledgeStatusTypes.GeneralError;
            u_knowledgeArticleGeneralError.PopulateDialog(exception, m_companyDatabase, m_farmCmo.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameAdminPrivilege.METRAME_LIC_KNOWLEDGECENTER_ALL));
        }

        /// <summary>
        /// A null collection and an empty one both end in Empty, which shows the no-articles label.
        /// Otherwise every article is added in collection order and VisibleControls(false) is
        /// applied before Loaded makes the filled list visible.
        /// </summary>
        private void fillCompanyKnowledgeArticles(CollectionOfKnowledgeArticle companyArticles)
        {
            if ((companyArticles != null) && (companyArticles.Count > 0))
            {
                foreach (KnowledgeArticle article in companyArticles)
                {
                    u_knowledgeArticleCollectionControl.AddArticle(article, true);
                }
                u_knowledgeArticleCollectionControl.VisibleControls(false);
                CompanyKnowledgeStatus = CompanyKnowledgeStatusTypes.Loaded;
            }
            else
            {
                CompanyKnowledgeStatus = CompanyKnowledgeStatusTypes.Empty;
            }
        }

        public CompanyKnowledgeStatusTypes CompanyKnowledgeStatus
        {
            get
            {
                return m_CompanyKnowledgeStatus;
            }
            set
            {
                // The value is stored first, and each case sets all four views, so what is visible
                // depends only on the latest status and never on earlier ones.
                m_CompanyKnowledgeStatus = value;

                switch (m_CompanyKnowledgeStatus)
                {
                    case CompanyKnowledgeStatusTypes.NotConfigured:

                        u_companyKnowledgeLoadProgress.Visible = false;
                        u_knowledgeArticleGeneralError.Visible = false;
                        u_knowledgeArticleCollectionControl.Visible = false;
                        u_noArticlesLbl.Visible = false;

                        break;

                    case CompanyKnowledgeStatusTypes.Loading:

                        u_companyKnowledgeLoadProgress.Visible = true;
                        u_knowledgeArticleGeneralError.Visible = false;
                        u_knowledgeArticleCollectionControl.Visible = false;
                        u_noArticlesLbl.Visible = false;

                        break;
                    case CompanyKnowledgeStatusTypes.Loaded:
                        u_companyKnowledgeLoadProgress.Visible = false;
                        u_knowledgeArticleGeneralError.Visible = false;
                        u_knowledgeArticleCollectionControl.Visible = true;
                        u_noArticlesLbl.Visible = false;
                        break;

                    case CompanyKnowledgeStatusTypes.GeneralError:

                        u_companyKnowledgeLoadProgress.Visible = false;
                        u_knowledgeArticleGeneralError.Visible = true;
                        u_knowledgeArticleCollectionControl.Visible = false;
                        u_noArticlesLbl.Visible = false;

                        break;

                    case CompanyKnowledgeStatusTypes.Empty:

                        u_companyKnowledgeLoadProgress.Visible = false;
                        u_knowledgeArticleGeneralError.Visible = false;
                        u_knowledgeArticleCollectionControl.Visible = false;
                        u_noArticlesLbl.Visible = true;

                        break;
                }
            }

        }

        [Conditional("DEBUG")]
        private void assertInitialised()
        {

        }

        #region IDisposable members
        /// <summary>
        /// Override bass class to implement Dispose cleanup.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing removes the database's references to this control, so later database
            // events no longer reach handlers that would Invoke on a disposed control.
            if (disposing)
            {
                cancel();
                if (m_companyDatabase != null)
                {
                    // A new delegate instance removes the earlier subscription, because delegates
                    // compare equal by target and method.
                    m_companyDatabase.DatabaseConfigurationChanged -= new EventHandler(OnDatabaseConfigurationChangedHandler);
                    m_companyDatabase.DatabaseContentsChanged -= new EventHandler(OnDatabaseContentsChangedHandler);
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer Code - DO NOT ADD CODE BELOW HERE

        /// <summary>
        /// Creates the four child views that the constructor and the status setter use afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyKnowledgeRolloverControl));
            this.u_companyKnowledgeLoadProgress = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.CompanyKnowledgeLoadProgress();
            this.u_knowledgeArticleGeneralError = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.KnowledgeArticleGeneralError();
            this.u_knowledgeArticleCollectionControl = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.KnowledgeArticleCollectionControl();
            this.u_noArticlesLbl = new TLabel();
            this.SuspendLayout();
            // 
            // u_companyKnowledgeLoadProgress
            // 
            resources.ApplyResources(this.u_companyKnowledgeLoadProgress, "u_companyKnowledgeLoadProgress");
            this.u_companyKnowledgeLoadProgress.BackColor = System.Drawing.SystemColors.Window;
            this.u_companyKnowledgeLoadProgress.DockPadding.Bottom = 4;
            this.u_companyKnowledgeLoadProgress.DockPadding.Left = 4;
            this.u_companyKnowledgeLoadProgress.DockPadding.Right = 4;
            this.u_companyKnowledgeLoadProgress.DockPadding.Top = 16;
            this.u_companyKnowledgeLoadProgress.Name = "u_companyKnowledgeLoadProgress";
            this.u_companyKnowledgeLoadProgress.ServerName = "UNKNOWN";
            // 
            // u_knowledgeArticleGeneralError
            // 
            resources.ApplyResources(this.u_knowledgeArticleGeneralError, "u_knowledgeArticleGeneralError");
            this.u_knowledgeArticleGeneralError.BackColor = System.Drawing.SystemColors.Window;
            this.u_knowledgeArticleGeneralError.DockPadding.All = 8;
            this.u_knowledgeArticleGeneralError.Name = "u_knowledgeArticleGeneralError";
            this.u_knowledgeArticleGeneralError.Readonly = false;
            // 
            // u_knowledgeArticleCollectionControl
            // 
            resources.ApplyResources(this.u_knowledgeArticleCollectionControl, "u_knowledgeArticleCollectionControl");
            this.u_knowledgeArticleCollectionControl.BackColor = System.Drawing.SystemColors.Window;
            this.u_knowledgeArticleCollectionControl.Name = "u_knowledgeArticleCollectionControl";
            // 
            // u_noArticlesLbl
            // 
            resources.ApplyResources(this.u_noArticlesLbl, "u_noArticlesLbl");
            this.u_noArticlesLbl.BackColor = System.Drawing.SystemColors.Window;
            this.u_noArticlesLbl.LinkArea = new LinkArea(0, 0);
            this.u_noArticlesLbl.MultiLine = true;
            this.u_noArticlesLbl.Name = "u_noArticlesLbl";
            // 
            // CompanyKnowledgeRolloverControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_knowledgeArticleCollectionControl);
            this.Controls.Add(this.u_noArticlesLbl);
            this.Controls.Add(this.u_knowledgeArticleGeneralError);
            this.Controls.Add(this.u_companyKnowledgeLoadProgress);
            this.Name = "CompanyKnowledgeRolloverControl";
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers
        void OnRefreshClicked(object sender, EventArgs e)
        {
            refresh();
        }

        /// <summary>
        /// Invoke runs refresh on the UI thread and blocks the thread that raised the event until
        /// refresh returns.
        /// </summary>
        private void OnDatabaseConfigurationChangedHandler(object sender, EventArgs e)
        {
            Invoke(new ProcessDatabaseChangedDelegate(ProcessDatabaseChanged));
        }

        /// <summary>
        /// Contents changes take the same reload path as configuration changes.
        /// </summary>
        private void OnDatabaseContentsChangedHandler(object sender, EventArgs e)
        {
            Invoke(new ProcessDatabaseChangedDelegate(ProcessDatabaseChanged));
        }

        private void ProcessDatabaseChanged()
        {
            refresh();
        }

        /// <summary>
        /// Every descendant is hooked to this handler, so F5 reloads wherever focus sits inside the
        /// rollover.
        /// </summary>
        private void OnKeyDownHandler(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                refresh();
            }
        }

        /// <summary>
        /// This also runs for the four children added in InitializeComponent, so they and their
        /// existing children are hooked during construction.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // We need to make sure that the KeyDown event handler is hooked up on all descendant controls, not just what WinForms
            //  gives us for free (ie: just for this parent control and it's direct children)
            HookDescendantControlEvents(e.Control);
            base.OnControlAdded(e);			// just default behaviour
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            // We need to make sure that the KeyDown event handler is removed on all descendant controls, not just what WinForms
            //  gives us for free (ie: just for this parent control and it's direct children)
            UnhookDescendantControlEvents(e.Control);
            base.OnControlRemoved(e);		// just default behaviour
        }

        /// <summary>
        /// Fires for controls added later anywhere below a hooked control, which extends the hooks
        /// to the new subtree.
        /// </summary>
        private void OnDescendantControlAddedHandler(object sender, ControlEventArgs e)
        {
            HookDescendantControlEvents(e.Control);
        }

        private void OnDescendantControlRemovedHandler(object sender, ControlEventArgs e)
        {
            UnhookDescendantControlEvents(e.Control);
        }

        /// <summary>
        /// Recursive way to hook descendant controls
        /// </summary>
        private void HookDescendantControlEvents(Control control)
        {
            // Each control receives all three handlers before its existing children are walked.
            // Controls added later are picked up by the ControlAdded handler registered here.
            control.KeyDown += new KeyEventHandler(OnKeyDownHandler);
            control.ControlAdded += new ControlEventHandler(OnDescendantControlAddedHandler);
            control.ControlRemoved += new ControlEventHandler(OnDescendantControlRemovedHandler);

            foreach (Control child in control.Controls)
            {
                HookDescendantControlEvents(child);
            }
        }

        /// <summary>
        /// Recursive way to unhook descendant controls
        /// </summary>
        private void UnhookDescendantControlEvents(Control control)
        {
            // Children are unhooked before their parent, the reverse of hooking. Each -= removes
            // one copy of a handler, so a control hooked twice needs two unhooks.
            foreach (Control child in control.Controls)
            {
                UnhookDescendantControlEvents(child);
            }

            control.KeyDown -= new KeyEventHandler(OnKeyDownHandler);
            control.ControlAdded -= new ControlEventHandler(OnDescendantControlAddedHandler);
            control.ControlRemoved -= new ControlEventHandler(OnDescendantControlRemovedHandler);
        }

        /// <summary>
        /// Raised by the error view, which the constructor wires up; a retry reloads through
        /// refresh and passes through Loading again.
        /// </summary>
        private void OnKnowledgeArticleGeneralErrorRefreshArticlesHandler(object sender, EventArgs e)
        {
            refresh();
        }

        #endregion Event Handlers
    }
}
