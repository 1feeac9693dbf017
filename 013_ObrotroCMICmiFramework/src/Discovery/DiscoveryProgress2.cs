/*
 * Runs one discovery transaction behind a progress dialog that also lists discovery errors and
 * warnings and lets the user accept or cancel the outcome. The constructor routes the request's
 * status callback, the transaction's completion event and the framework's DiscoveryErrorAdded
 * event to this form. The first activation starts a worker thread that resets the controls on the
 * UI thread and then queues the transaction. Every cross-thread callback is marshalled through
 * Invoke. m_complete is the shared gate: OnClosing refuses to close until it is true, and Complete
 * sets it once and enables the buttons from the error, warning and abort state.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.CMI.CmiFramework.Discovery.Controls;
using Obrotro.CMI.CmiInterface;
using ErrorMessageType = Obrotro.WinFormsControls.Forms.ErrorMessageType;

namespace Obrotro.CMI.CmiFramework.Discovery
{
    /// <summary>
    /// Summary description for DiscoveryProgress.
    /// </summary>
    internal class DiscoveryProgress2 : Form, IDiscoveryDialog
    {
        /// <summary>
        /// Lets OnDiscoveryErrorAdded re-invoke itself on the UI thread.
        /// </summary>
        private delegate void DiscoveryErrorAddedDelegate(ErrorListViewItem error);

        /// <summary>
        /// VMARGIN is the vertical gap in pixels used around the activity control and the error
        /// list. ERROR_HEIGHT is the height the error list gets when details are shown.
        /// </summary>
        private const int VMARGIN = 8;
        private const int ERROR_HEIGHT = 269;
        private DiscoveryActivity u_discoActivity;
        private System.Windows.Forms.PictureBox u_collapsePicture;
        private System.Windows.Forms.Button u_showDetails;
        private Obrotro.WinFormsControls.Forms.ErrorListView u_discoErrors;
        private System.Windows.Forms.PictureBox u_expandPicture;
        private System.Windows.Forms.Button u_CancelDiscovery;
        private System.Windows.Forms.Button u_AcceptDiscovery;
        private System.Windows.Forms.PictureBox u_collapsePictureGrey;
        private System.Windows.Forms.PictureBox u_expandPictureGrey;
        /// <summary>
        /// Whether the error list is expanded. The details button toggles it, and errors or severe
        /// errors force it on.
        /// </summary>
        private bool m_showDetails = false;
        /// <summary>
        /// False while discovery runs. OnClosing cancels every close until it is true, and Complete
        /// does its work only on the call that sets it.
        /// </summary>
        private bool m_complete = false;
        private CmiFramework m_framework;
        private DiscoveryRequest m_discoveryRequest;
        private DiscoveryTransaction m_discoveryTransaction;
        private DiscoveryResults m_discoveryResults;
        private System.ComponentModel.Container components = null;
        private bool m_forceDialogClose = false;
        private IDictionary m_settings;
        private bool m_activated = false;
        /// <summary>
        /// Set by the Cancel button so an aborted run closes the dialog when Complete arrives.
        /// Using the activity control's stop leaves it false.
        /// </summary>
        private bool m_cancelRequested = false;

        internal DiscoveryProgress2( CmiFramework framework, DiscoveryRequest discoveryRequest, bool forceDialogClose )
            : this(framework, discoveryRequest)
        {
            m_forceDialogClose = forceDialogClose;
        }

        internal DiscoveryProgress2( CmiFramework framework )
            : this(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework))
        {}

        internal DiscoveryProgress2( CmiFramework framework, DiscoveryRequest discoveryRequest )
        {
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_framework = framework;
            m_discoveryRequest = discoveryRequest;
            m_discoveryRequest.DiscoveryStatusCallback = new DiscoveryStatusCallback( this.DoProgress );
            m_discoveryTransaction = new DiscoveryTransaction( m_discoveryRequest );
            m_discoveryTransaction.DiscoveryCompleted += new Obrotro.CMI.CmiFramework.Discovery.DiscoveryCompletedEventHandler(OnDiscoveryCompletedHandler);

            // Gives the details button its collapsed image before the form is first shown.
            SetDetailsImage();
            // Errors can be raised from other threads, and the handler marshals them itself. The
            // subscription is removed again in FormClosed.
            m_framework.DiscoveryErrorAdded += new Obrotro.CMI.CmiFramework.Discovery.DiscoveryErrorAddedHandler(this.OnDiscoveryErrorAdded);

            m_settings = m_framework.DiscoverySettings;
            if (m_settings.Contains("ShowCompleteDialog"))
            {
                // The stored value drives the activity control's close-when-finished flag, and
                // Complete and CloseDialog write that flag back.
                u_discoActivity.CloseOnFinish = ((bool)m_settings["ShowCompleteDialog"]);
            }

            framework.DiscoveredViewTree.OnExpand();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscoveryProgress2));
            this.u_showDetails = new System.Windows.Forms.Button();
            this.u_collapsePicture = new System.Windows.Forms.PictureBox();
            this.u_expandPicture = new System.Windows.Forms.PictureBox();
            this.u_CancelDiscovery = new System.Windows.Forms.Button();
            this.u_AcceptDiscovery = new System.Windows.Forms.Button();
            this.u_collapsePictureGrey = new System.Windows.Forms.PictureBox();
            this.u_expandPictureGrey = new System.Windows.Forms.PictureBox();
            this.u_discoErrors = new Obrotro.WinFormsControls.Forms.ErrorListView();
            this.u_discoActivity = new Obrotro.CMI.CmiFramework.Discovery.Controls.DiscoveryActivity();
            ((System.ComponentModel.ISupportInitialize)(this.u_collapsePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_expandPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_collapsePictureGrey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_expandPictureGrey)).BeginInit();
            this.SuspendLayout();
            // 
            // u_showDetails
            // 
            resources.ApplyResources(this.u_showDetails, "u_showDetails");
            this.u_showDetails.Name = "u_showDetails";
            this.u_showDetails.Click += new System.EventHandler(this.u_showDetails_Click);
            // 
            // u_collapsePicture
            // 
            resources.ApplyResources(this.u_collapsePicture, "u_collapsePicture");
            this.u_collapsePicture.Name = "u_collapsePicture";
            this.u_collapsePicture.TabStop = false;
            // 
            // u_expandPicture
            // 
            resources.ApplyResources(this.u_expandPicture, "u_expandPicture");
            this.u_expandPicture.Name = "u_expandPicture";
            this.u_expandPicture.TabStop = false;
            // 
            // u_CancelDiscovery
            // 
            resources.ApplyResources(this.u_CancelDiscovery, "u_CancelDiscovery");
            this.u_CancelDiscovery.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_CancelDiscovery.Name = "u_CancelDiscovery";
            this.u_CancelDiscovery.Click += new System.EventHandler(this.u_CancelDiscovery_Click);
            // 
            // u_AcceptDiscovery
            // 
            resources.ApplyResources(this.u_AcceptDiscovery, "u_AcceptDiscovery");
            this.u_AcceptDiscovery.Name = "u_AcceptDiscovery";
            this.u_AcceptDiscovery.Click += new System.EventHandler(this.u_AcceptDiscovery_Click);
            // 
            // u_collapsePictureGrey
            // 
            resources.ApplyResources(this.u_collapsePictureGrey, "u_collapsePictureGrey");
            this.u_collapsePictureGrey.Name = "u_collapsePictureGrey";
            this.u_collapsePictureGrey.TabStop = false;
            // 
            // u_expandPictureGrey
            // 
            resources.ApplyResources(this.u_expandPictureGrey, "u_expandPictureGrey");
            this.u_expandPictureGrey.Name = "u_expandPictureGrey";
            this.u_expandPictureGrey.TabStop = false;
            // 
            // u_discoErrors
            // 
            resources.ApplyResources(this.u_discoErrors, "u_discoErrors");
            this.u_discoErrors.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.u_discoErrors.Name = "u_discoErrors";
            // 
            // u_discoActivity
            // 
            resources.ApplyResources(this.u_discoActivity, "u_discoActivity");
            this.u_discoActivity.CloseOnFinish = false;
            this.u_discoActivity.Name = "u_discoActivity";
            this.u_discoActivity.ShowStopDiscovery = false;
            this.u_discoActivity.StopDiscoveryClicked += new System.EventHandler(this.StopDiscovery);
            // 
            // DiscoveryProgress2
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.u_expandPictureGrey);
            this.Controls.Add(this.u_collapsePictureGrey);
            this.Controls.Add(this.u_AcceptDiscovery);
            this.Controls.Add(this.u_CancelDiscovery);
            this.Controls.Add(this.u_expandPicture);
            this.Controls.Add(this.u_discoErrors);
            this.Controls.Add(this.u_collapsePicture);
            this.Controls.Add(this.u_showDetails);
            this.Controls.Add(this.u_discoActivity);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiscoveryProgress2";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DiscoveryProgress2_FormClosed);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DiscoveryProgress2_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.u_collapsePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_expandPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_collapsePictureGrey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_expandPictureGrey)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void u_showDetails_Click(object sender, System.EventArgs e)
        {
            m_showDetails = !m_showDetails;
            ResizeForm();
        }

        /// <summary>
        /// Picks one of four images held in picture boxes: collapse when details are shown, expand
        /// otherwise, and the grey variant whenever the button is disabled. It has to run again
        /// after Enabled or m_showDetails changes.
        /// </summary>
        private void SetDetailsImage()
        {
            if (m_showDetails)
            {
                if (this.u_showDetails.Enabled)
                {
                    u_showDetails.Image = this.u_collapsePicture.Image;
                }
                else
                {
                    u_showDetails.Image = this.u_collapsePictureGrey.Image;
                }
            }
            else
            {
                if (this.u_showDetails.Enabled)
                {
                    u_showDetails.Image = this.u_expandPicture.Image;
                }
                else
                {
                    u_showDetails.Image = this.u_expandPictureGrey.Image;
                }
            }
        }

        private void ResizeForm()
        {
            this.SuspendLayout();

            // Height minus ClientSize.Height is the title bar and border. Both margins and the
            // activity control are added to that. Example: a form 300 high with a 270 high client
            // area and a 150 high activity control gives 30 + 16 + 150 = 196. With details shown
            // the new height is 196 + 8 + 269 = 473.
            int buttonVSpace = this.Height - this.ClientSize.Height
                + 2 * DiscoveryProgress2.VMARGIN
                + this.u_discoActivity.Height;
            Size newSize;

            this.SetDetailsImage();
            if (m_showDetails)
            {
                u_discoErrors.Visible = true;
                u_discoErrors.Height = ERROR_HEIGHT;

                newSize = new Size(this.Width, buttonVSpace + DiscoveryProgress2.VMARGIN + u_discoErrors.Height);
            }
            else
            {
                u_discoErrors.Visible = false;

                newSize = new Size(this.Width, buttonVSpace);
            }
            this.Size = newSize;

            this.ResumeLayout(false);
            // Layout is resumed without an immediate layout pass, so Resize handling is raised
            // directly to react to the new size.
            this.OnResize(new EventArgs());
        }

        protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Each layout pass reapplies the computed height, so the form size follows the details
            // state and the activity control rather than the designer size.
            ResizeForm();
        }

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);

            // Activated fires whenever the form regains focus, so the flag limits discovery to the
            // first activation.
            if (!m_activated)
            {
                m_activated = true;

                System.Threading.Thread DiscoveryThread = new System.Threading.Thread(new ThreadStart(this.BeginDiscovery));

                DiscoveryThread.Start();
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!m_complete)
            {
                // Every close, including one from Close(), is refused until Complete has set
                // m_complete. Complete sets it before any Close() call of its own.
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        private void StopDiscovery(Object sender, EventArgs e)
        {
            // After completion there is nothing to abort. Before it, the dialog stays open with
            // Accept off and Cancel on, and Complete later shows the cancelled state.
            if (!m_complete)
            {
                m_discoveryTransaction.Abort();
                u_AcceptDiscovery.Enabled = false;
                u_CancelDiscovery.Enabled = true;
            }
        }

        private void u_CancelDiscovery_Click(object sender, System.EventArgs e)
        {
            // The flag is set before aborting, so that when Complete handles the aborted run it
            // closes the dialog.
            m_cancelRequested = true;
            u_discoActivity.StopDiscovery();
            m_discoveryTransaction.Abort();
            m_framework.CompleteDiscovery( false, m_discoveryRequest, m_discoveryResults );
            // If the run has not completed yet, CloseDialog does nothing, and the closing is left
            // to Complete once the abort is reported.
            CloseDialog();
        }

        private void u_AcceptDiscovery_Click(object sender, System.EventArgs e)
        {
            // Accept is turned on only by Complete, so the results stored by
            // OnDiscoveryCompletedHandler are available here.
            m_framework.CompleteDiscovery( true, m_discoveryRequest, m_discoveryResults );
            CloseDialog();
        }

        private void UiBeginDiscovery()
        {
            u_discoActivity.Initialize();
            u_discoErrors.Clear();

            u_AcceptDiscovery.Enabled = false;
            u_CancelDiscovery.Enabled = true;
        }

        private void BeginDiscovery()
        {
            // This runs on the worker thread. Invoke is synchronous, so the controls are reset
            // before the transaction is queued, and no progress or error from this run reaches
            // them ahead of the reset.
            m_complete = false;
            this.Invoke(new MethodInvoker(this.UiBeginDiscovery));
            m_framework.DiscoveryManager.QueueDiscovery(m_discoveryTransaction);
        }

        private void OnDiscoveryErrorAdded(ErrorListViewItem error)
        {
            // Errors raised off the UI thread are re-sent through Invoke and handled again in the
            // else branch.
            if (this.InvokeRequired)
            {
                object[] args = new object[]{ error };

                this.Invoke(new DiscoveryProgress2.DiscoveryErrorAddedDelegate(this.OnDiscoveryErrorAdded), args);
            }
            else
            {
                // Any message enables the details button, even after completion, but only messages
                // arriving before completion are added to the list.
                this.u_showDetails.Enabled = true;
                this.SetDetailsImage();
                if (!m_complete)
                {
                    this.u_discoErrors.AddError(error);
                    // Errors and severe errors open the details automatically. Other types, such
                    // as warnings, are listed without expanding.
                    if (error.Type == ErrorMessageType.Error || error.Type == ErrorMessageType.SevereError)
                    {
                        m_showDetails = true;
                        ResizeForm();
                    }
                }
            }
        }

        #region IDiscoveryDialog Members

        /// <summary>
        /// Discovery status has changed
        /// </summary>
        public void DoProgress( int numDiscovered, int total )
        {
            if( this.InvokeRequired )
            {
                object[] args = new object[]{ numDiscovered, total };
                this.Invoke( new DoProgressDelegate(this.DoProgress), args );
            }
            else
            {
                // Progress arriving after completion is ignored, so it can't overwrite the final
                // count shown by DiscoveryComplete.
                if( !m_complete )
                {
                    u_discoActivity.UpdateProgress(numDiscovered);
                }
            }
        }//doProgress

        /// <summary>
        /// Discovery has completed...Move to next step.
        /// </summary>
        public void Complete(int numDiscovered)
        {
            if (this.InvokeRequired)
            {
                object[] args = new object[] { numDiscovered };
                this.Invoke(new CompleteDelegate(this.Complete), args);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                // Only the call that sets m_complete does the work. Any later call just sets and
                // resets the cursor.
                if (!m_complete)
                {
                    m_complete = true;

                    lock (m_settings.SyncRoot)
                    {
                        m_settings["ShowCompleteDialog"] = u_discoActivity.CloseOnFinish;
                    }

                    // Example: with only warnings and no abort, Accept and Cancel are both on.
                    // With no messages and no abort, Accept is on and Cancel is off. Any error or
                    // an abort turns Accept off and Cancel on.
                    u_AcceptDiscovery.Enabled = !u_discoErrors.ErrorsExist && !(m_discoveryTransaction.Aborted);
                    u_CancelDiscovery.Enabled = u_discoErrors.ErrorsExist || u_discoErrors.WarningsExist || m_discoveryTransaction.Aborted;
                    if(u_AcceptDiscovery.Enabled)
                    {
                        this.AcceptButton = u_AcceptDiscovery;
                    }

                    if (!m_discoveryTransaction.Aborted)
                    {
                        u_discoActivity.DiscoveryComplete(numDiscovered);

                        // Closing automatically needs either the close-when-finished flag or
                        // m_forceDialogClose, and also a run with no errors and no warnings.
                        // Otherwise the user has to choose Accept or Cancel.
                        if (u_discoActivity.CloseOnFinish || m_forceDialogClose)
                        {
                            if (!u_discoErrors.ErrorsExist && !u_discoErrors.WarningsExist)
                            {
                                // The run is accepted on the user's behalf, just as the Accept
                                // button would do.
                                m_framework.CompleteDiscovery(true, m_discoveryRequest, m_discoveryResults);

                                this.Close();
                            }
                        }
                        this.Text = LocalisedString.Load("Framework_", "$Discovery_Complete");
                    }
                    else
                    {
                        u_discoActivity.StopDiscovery();
                        this.Text = LocalisedString.Load("Framework_", "$Discovery_Cancelled");
                        
                        // m_complete is already true here, so OnClosing lets an aborted run close.
                        // After Stop alone the dialog stays open so the user can press Cancel.
                        if (m_cancelRequested)
                        {
                            this.Close();
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
            }
        }//Complete

        private void CloseDialog()
        {
            // Before completion the request is ignored, because OnClosing would cancel it anyway.
            if (m_complete)
            {
                lock (m_settings.SyncRoot)
                {
                    m_settings["ShowCompleteDialog"] = u_discoActivity.CloseOnFinish;
                }
                this.Close();
            }
        }
        #endregion

        private void OnDiscoveryCompletedHandler(Object sender, DiscoveryCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                DiscoveryCompletedEventHandler d = new DiscoveryCompletedEventHandler(this.OnDiscoveryCompletedHandler);
                object[] args = new object[] { sender, e };
                this.Invoke(d, args);
            }
            else
            {
                // Results are stored before Complete, so a later Accept or automatic close passes
                // them to the framework.
                m_discoveryResults = e.Results;
                Complete(e.NumberDiscovered);
            }
        }
        private void DiscoveryProgress2_HelpRequested(object sender, HelpEventArgs helpEvent)
        {
            // Marking the event handled stops the help request from going on to a parent control.
            CmiFramework.ShowHelpTopic(null);
            helpEvent.Handled = true;
        }

        private void DiscoveryProgress2_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Detaching stops the framework from calling this closed form's handler for later
            // errors.
            m_framework.DiscoveryErrorAdded -= new Obrotro.CMI.CmiFramework.Discovery.DiscoveryErrorAddedHandler(this.OnDiscoveryErrorAdded);
        }
    }
}
