using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using Obrotro.Diagnostics;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.CmiFramework.Controls.Initialisation
{
    /// <summary>
    /// Implements a modal dialog box which is displayed while the framework is busy
    /// creating installable items, or while it performs core-plugin negotiation.
    /// </summary>
    [DebuggerDisplay("Do not funceval")]
    internal class InitialisationDialog : Form
    {
        /// <summary>
        /// Exposes a method that allows an InitialisationDialog object to be injected
        /// into a framework instance.
        /// </summary>
        public static readonly InitialisationDialogFactoryDelegate Create = CreateInitialisationDialog;

        /// <summary>
        /// Instructs the Shell to make this window the foreground window.
        /// </summary>
        /// <param name="hwnd">
        /// The window to bring to the foreground.
        /// </param>
        /// <returns>
        /// False if there is no window with the specified handle, or if the
        /// calling application does not have access to the appropriate
        /// operating system resources.  True otherwise.
        /// </returns>
        [DllImport( "user32", SetLastError = true )]
        static extern Boolean SetForegroundWindow( IntPtr hwnd );


        /// <summary>
        /// Provides a delegate prototype for a method which constructs an
        /// InitialisationDialog instance on demand.
        /// </summary>
        /// <param name="framework">
        /// The framework instance to be associated with the InitialisationDialog.
        /// </param>
        /// <param name="owner">
        /// The user interface object to which the InitialisationDialog should be modal.
        /// </param>
        /// <returns>
        /// An InitialisationDialog instance.
        /// </returns>
        public delegate InitialisationDialog InitialisationDialogFactoryDelegate(CmiFramework framework, IWin32Window owner);

        /// <summary>
        /// A delegate matching the UpdateProgress method.
        /// </summary>
        private delegate void UpdateProgressDelegate(string itemInitialising);

        /// <summary>
        /// A delegate matching the Complete method.
        /// </summary>
        private delegate void CompleteDelegate();

        private Label u_infoLbl1;
        private Label u_infoLbl2;
        private Obrotro.WinFormsControls.Forms.ActivityBar u_progressBar;
        private CmiFramework m_Framework;
        private IWin32Window m_owner;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Prevents the default constructor from being invoked.
        /// </summary>
        protected InitialisationDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Callback used to construct an InitialisationDialog instance.
        /// </summary>
        /// <param name="framework">
        /// The framework instance being initialised.
        /// </param>
        /// <param name="owner">
        /// The parent of the dialog.
        /// </param>
        /// <returns>
        /// An InitialisationDialog instance.
        /// </returns>
        private static InitialisationDialog CreateInitialisationDialog(CmiFramework framework, IWin32Window owner)
        {
            // Reached through the static Create field, so a framework can be given this factory or
            // another one.
            return new InitialisationDialog(framework, owner);
        }

        /// <summary>
        /// Initialises a new instance of the
        /// <see cref="T:Obrotro.CMI.CmiFramework.Controls.Initialisation.InitialisationDialog" />
        /// class.
        /// </summary>
        /// <param name="framework">
        /// The framework instance being initialised.
        /// </param>
        /// <param name="owner">
        /// The parent of the dialog.
        /// </param>
        public InitialisationDialog(CmiFramework framework, IWin32Window owner)
            : this()
        {
            // Receives the scale deltas from ScaleCore.
            m_Framework = framework;
            // Used as the owner for ShowDialog, so the dialog stays modal to this window.
            m_owner = owner;
        }

        #region Public API

        /// <summary>
        /// Displays the modal progress dialog over the top of the parent form
        /// or control.
        /// </summary>
        public void ShowProgress()
        {
            // InvokeRequired is false until the window handle exists, so the first call runs
            // ShowDialog on whichever thread makes it. That thread then owns the dialog, and later
            // calls from other threads are marshalled to it.
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread stays blocked until the modal
                // dialog closes.
                Invoke(new MethodInvoker(ShowProgress));
            }
            else
            {
                // Start the animation before ShowDialog, because ShowDialog does not return until
                // the dialog is closed.
                u_progressBar.Start();
                ShowDialog(m_owner);

            }
        }

        /// <summary>
        /// Updates the plugin label with the name of the latest plugin to have
        /// been initialised.
        /// </summary>
        /// <param name="itemInitialising">
        /// The name of the plugin.
        /// </param>
        public void UpdateProgress(string itemInitialising)
        {
            if (InvokeRequired)
            {
                // Marshal the name to the dialog's thread, because the label may only be changed
                // on the thread that created it.
                Invoke(
                    new UpdateProgressDelegate(UpdateProgress),
                    new object[] { itemInitialising }
                    );
            }
            else
            {
                u_infoLbl2.Text = itemInitialising;
            }
        }

        /// <summary>
        /// Informs the progress bar that initialisation has completed.
        /// </summary>
        public void Complete()
        {
            if (InvokeRequired)
            {
                Invoke(new CompleteDelegate(Complete));
            }
            else
            {
                // This only changes the activity bar. The dialog stays open until CloseDialog is
                // called.
                u_progressBar.Complete();
            }
        }

        /// <summary>
        /// A delegate matching the CloseDialog method.
        /// </summary>
        private delegate void CloseDialogDelegate(IWin32Window parent);

        /// <summary>
        /// Closes the initialisation dialog.
        /// </summary>
        public void CloseDialog(IWin32Window parent)
        {
            if (InvokeRequired)
            {
                CloseDialogDelegate handler = new CloseDialogDelegate(CloseDialog);
                // The caller is blocked until the dialog has closed on its own thread.
                Invoke(handler, new object[] { parent });
            }
            else
            {
                // Bring the parent to the foreground before closing, so focus goes back to it and
                // not to another application's window. The parent must not be null because its
                // Handle is read, and the result of the call is not checked.
                SetForegroundWindow(parent.Handle);

                Close();
            }
        }

        #endregion

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InitialisationDialog));
            u_infoLbl1 = new Label();
            u_infoLbl2 = new Label();
            u_progressBar = new Obrotro.WinFormsControls.Forms.ActivityBar();
            SuspendLayout();
            // 
            // u_infoLbl1
            // 
            u_infoLbl1.AccessibleDescription = resources.GetString( "u_infoLbl1.AccessibleDescription" );
            u_infoLbl1.AccessibleName = resources.GetString( "u_infoLbl1.AccessibleName" );
            u_infoLbl1.Anchor = (AnchorStyles)( resources.GetObject( "u_infoLbl1.Anchor" ) );
            u_infoLbl1.AutoSize = ( (bool)( resources.GetObject( "u_infoLbl1.AutoSize" ) ) );
            u_infoLbl1.Dock = (DockStyle)( resources.GetObject( "u_infoLbl1.Dock" ) );
            u_infoLbl1.Enabled = ( (bool)( resources.GetObject( "u_infoLbl1.Enabled" ) ) );
            u_infoLbl1.Font = (System.Drawing.Font)( resources.GetObject( "u_infoLbl1.Font" ) );
            u_infoLbl1.Image = (System.Drawing.Image)( resources.GetObject( "u_infoLbl1.Image" ) );
            u_infoLbl1.ImageAlign = (ContentAlignment)( resources.GetObject( "u_infoLbl1.ImageAlign" ) );
            u_infoLbl1.ImageIndex = ( (int)( resources.GetObject( "u_infoLbl1.ImageIndex" ) ) );
            u_infoLbl1.ImeMode = (ImeMode)( resources.GetObject( "u_infoLbl1.ImeMode" ) );
            u_infoLbl1.Location = (System.Drawing.Point)( resources.GetObject( "u_infoLbl1.Location" ) );
            u_infoLbl1.Name = "u_infoLbl1";
            u_infoLbl1.RightToLeft = (RightToLeft)( resources.GetObject( "u_infoLbl1.RightToLeft" ) );
            u_infoLbl1.Size = (System.Drawing.Size)( resources.GetObject( "u_infoLbl1.Size" ) );
            u_infoLbl1.TabIndex = ( (int)( resources.GetObject( "u_infoLbl1.TabIndex" ) ) );
            u_infoLbl1.Text = resources.GetString( "u_infoLbl1.Text" );
            u_infoLbl1.TextAlign = (ContentAlignment)( resources.GetObject( "u_infoLbl1.TextAlign" ) );
            u_infoLbl1.Visible = ( (bool)( resources.GetObject( "u_infoLbl1.Visible" ) ) );
            // 
            // u_infoLbl2
            // 
            u_infoLbl2.AccessibleDescription = resources.GetString( "u_infoLbl2.AccessibleDescription" );
            u_infoLbl2.AccessibleName = resources.GetString( "u_infoLbl2.AccessibleName" );
            u_infoLbl2.Anchor = (AnchorStyles)( resources.GetObject( "u_infoLbl2.Anchor" ) );
            u_infoLbl2.AutoSize = ( (bool)( resources.GetObject( "u_infoLbl2.AutoSize" ) ) );
            u_infoLbl2.Dock = (DockStyle)( resources.GetObject( "u_infoLbl2.Dock" ) );
            u_infoLbl2.Enabled = ( (bool)( resources.GetObject( "u_infoLbl2.Enabled" ) ) );
            u_infoLbl2.Font = (System.Drawing.Font)( resources.GetObject( "u_infoLbl2.Font" ) );
            u_infoLbl2.Image = (System.Drawing.Image)( resources.GetObject( "u_infoLbl2.Image" ) );
            u_infoLbl2.ImageAlign = (ContentAlignment)( resources.GetObject( "u_infoLbl2.ImageAlign" ) );
            u_infoLbl2.ImageIndex = ( (int)( resources.GetObject( "u_infoLbl2.ImageIndex" ) ) );
            u_infoLbl2.ImeMode = (ImeMode)( resources.GetObject( "u_infoLbl2.ImeMode" ) );
            u_infoLbl2.Location = (System.Drawing.Point)( resources.GetObject( "u_infoLbl2.Location" ) );
            u_infoLbl2.Name = "u_infoLbl2";
            u_infoLbl2.RightToLeft = (RightToLeft)( resources.GetObject( "u_infoLbl2.RightToLeft" ) );
            u_infoLbl2.Size = (System.Drawing.Size)( resources.GetObject( "u_infoLbl2.Size" ) );
            u_infoLbl2.TabIndex = ( (int)( resources.GetObject( "u_infoLbl2.TabIndex" ) ) );
            u_infoLbl2.Text = resources.GetString( "u_infoLbl2.Text" );
            u_infoLbl2.TextAlign = (ContentAlignment)( resources.GetObject( "u_infoLbl2.TextAlign" ) );
            u_infoLbl2.Visible = ( (bool)( resources.GetObject( "u_infoLbl2.Visible" ) ) );
            // 
            // u_progressBar
            // 
            u_progressBar.AccessibleDescription = resources.GetString( "u_progressBar.AccessibleDescription" );
            u_progressBar.AccessibleName = resources.GetString( "u_progressBar.AccessibleName" );
            u_progressBar.Anchor = (AnchorStyles)( resources.GetObject( "u_progressBar.Anchor" ) );
            u_progressBar.BackgroundImage = (System.Drawing.Image)( resources.GetObject( "u_progressBar.BackgroundImage" ) );
            u_progressBar.Dock = (DockStyle)( resources.GetObject( "u_progressBar.Dock" ) );
            u_progressBar.Enabled = ( (bool)( resources.GetObject( "u_progressBar.Enabled" ) ) );
            u_progressBar.Font = (System.Drawing.Font)( resources.GetObject( "u_progressBar.Font" ) );
            u_progressBar.ImeMode = (ImeMode)( resources.GetObject( "u_progressBar.ImeMode" ) );
            u_progressBar.Location = (System.Drawing.Point)( resources.GetObject( "u_progressBar.Location" ) );
            u_progressBar.Name = "u_progressBar";
            u_progressBar.RightToLeft = (RightToLeft)( resources.GetObject( "u_progressBar.RightToLeft" ) );
            u_progressBar.Size = (System.Drawing.Size)( resources.GetObject( "u_progressBar.Size" ) );
            u_progressBar.TabIndex = ( (int)( resources.GetObject( "u_progressBar.TabIndex" ) ) );
            u_progressBar.Text = resources.GetString( "u_progressBar.Text" );
            u_progressBar.Visible = ( (bool)( resources.GetObject( "u_progressBar.Visible" ) ) );
            // 
            // InitialisationDialog
            // 
            AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
            AccessibleName = resources.GetString( "$this.AccessibleName" );
            AutoScaleBaseSize = (System.Drawing.Size)( resources.GetObject( "$this.AutoScaleBaseSize" ) );
            AutoScroll = ( (bool)( resources.GetObject( "$this.AutoScroll" ) ) );
            AutoScrollMargin = (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMargin" ) );
            AutoScrollMinSize = (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMinSize" ) );
            BackgroundImage = (System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) );
            ClientSize = (System.Drawing.Size)( resources.GetObject( "$this.ClientSize" ) );
            ControlBox = false;
            this.Controls.Add(u_progressBar);
            this.Controls.Add(u_infoLbl2);
            this.Controls.Add(u_infoLbl1);
            Enabled = ( (bool)( resources.GetObject( "$this.Enabled" ) ) );
            Font = (System.Drawing.Font)( resources.GetObject( "$this.Font" ) );
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) );
            ImeMode = (ImeMode)( resources.GetObject( "$this.ImeMode" ) );
            Location = (System.Drawing.Point)( resources.GetObject( "$this.Location" ) );
            MaximizeBox = false;
            MaximumSize = (System.Drawing.Size)( resources.GetObject( "$this.MaximumSize" ) );
            MinimizeBox = false;
            MinimumSize = (System.Drawing.Size)( resources.GetObject( "$this.MinimumSize" ) );
            Name = "InitialisationDialog";
            RightToLeft = (RightToLeft)( resources.GetObject( "$this.RightToLeft" ) );
            ShowInTaskbar = false;
            StartPosition = (FormStartPosition)( resources.GetObject( "$this.StartPosition" ) );
            Text = resources.GetString( "$this.Text" );
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// A WinForms method that is used to scale a window and its controls
        /// when changing DPIs.
        /// </summary>
        /// <param name="dx">
        /// The change in the horizontal dimension of the window.
        /// </param>
        /// <param name="dy">
        /// The change in the vertical dimension of the window.
        /// </param>
        /// <remarks>
        /// This method sets scale information that is used to scale background images and
        /// the size of plugin panels.
        /// </remarks>
        protected override void ScaleCore(
            float dx,
            float dy
            )
        {
            // Scale the form and its controls before passing the factors on, so the framework gets
            // the same dx and dy already applied here. A form built through the protected
            // constructor has no framework, so nothing is forwarded for it.
            base.ScaleCore(dx, dy);

            // the initialisation dialog is modal so will not receive OnDpiChanged because it is
            // on the wrong thread so we need to detect change in the dialog monitor settings (i.e scaling, display etc)
            // update the CMI Framework so that the layout of the main UI can be adjusted
            if (m_Framework != null)
            {
                m_Framework.ScaleDeltaX = dx;
                m_Framework.ScaleDeltaY = dy;
            }
        }
    }
}
