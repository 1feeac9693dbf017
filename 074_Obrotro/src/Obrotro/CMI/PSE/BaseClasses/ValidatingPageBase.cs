using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Interfaces;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>A base class for all tool editor pages which validate data
    /// entry as much as possible.</summary>
    public class ValidatingPageBase : PageBase
    {
        #region Events

        /// <summary>
        /// Carries the current LastValidationState; it is raised on activation and whenever the
        /// bindings report a change.
        /// </summary>
        public event EventHandler<ValidChangedEventArgs> ValidChanged;

        #endregion Events

        #region Private Data

        IDataModel m_dataModel;

        DataSourceBindings m_bindings;

        bool m_initialized;

        #endregion Private Data

        #region Construction

        /// <summary>Default constructor for page deserialization.</summary>
        public ValidatingPageBase()
        {
            InitializeComponent();
        }

        /// <summary>Construct a page with a custom page ID.</summary>
        public ValidatingPageBase(string pageID)
            : base(pageID)
        {
            InitializeComponent();
        }

        #endregion Construction

        #region IsDirty extensions

        /// <summary>Indicate whether the page is dirty or not.</summary>
        public new bool IsDirty
        {
            get
            {
                return base.IsDirty;
            }

            set
            {
                base.IsDirty = value;
            }
        }

        #endregion IsDirty extensions

        #region Dynamic Page Properties

        /// <summary>True if the page can be included based on the data model.</summary>
        public virtual bool CanIncludePage(IDataModel dataModel)
        {
            // Override this to return false and the factory drops the page without a placeholder.
            return true;
        }

        /// <summary>Indicate the dynamic parent page.  For most control pages,
        /// this is not used (because the parent is the category page).</summary>
        public virtual string DynamicParentId
        {
            get
            {
                // Null makes the factory keep the explicit parent it was given.
                return null;
            }
        }

        #endregion Dynamic Page Properties

        #region Intrinsic Model Access

        /// <summary>Internal reference to the data model.</summary>
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Browsable(false)]
        public virtual IDataModel DataModel
        {
            get
            {
                return m_dataModel;
            }

            set
            {
                // Initialized reads false while the reassignment is in progress.
                m_initialized = false;

                // Bindings are created only when the previous model was null, so assigning null
                // and then a model creates them again.
                bool firstTime = (m_dataModel == null);
                m_dataModel = value;

                //Because CreateBindings may be overridden by the derived class
                //and subsequently may use the DataModel property, this creation
                //of bindings is best kept here in this setter as opposed to in the getter.
                if (firstTime)
                {
                    // Created after the model is stored, so an override of CreateBindings can read
                    // DataModel.
                    m_bindings = CreateBindings();
                }
                if (m_bindings != null)
                {
                    m_bindings.DataSource = value;
                    m_bindings.ViewSourceValueChanged += this.DirtyValueChanged;
                    m_bindings.LastValidationStateChanged += this.LastValidationStateChanged;
                }

                m_initialized = true;
            }
        }

        public virtual ValidationState LastValidationState
        {
            get
            {
                if (Bindings != null)
                {
                    return Bindings.LastValidationState;
                }
                // With no bindings the page counts as valid, so it never blocks navigation for
                // binding reasons.
                return ValidationState.Valid;
            }
        }

        public virtual string LastErrorMessage
        {
            get
            {
                if (Bindings != null)
                {
                    return Bindings.LastErrorMessage;
                }
                return null;
            }
        }

        protected virtual DataSourceBindings Bindings
        {
            get
            {
                return m_bindings;
            }
        }

        /// <summary>True following init of DataModel, false until the next DataModel
        /// assignment.</summary>
        protected bool Initialized
        {
            get
            {
                return m_initialized;
            }
        }

        #endregion Intrinsic Model Access

        #region OnActivate

        /// <summary>Just overriden to update the validity indicator.</summary>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Refresh the validity indicator on entry, even if no binding event has fired.
            OnValidChanged();

            // If the current focus is on the host form's cancel button (which happens
            // when you hit escape), set focus in the first editable control on the page.
            Form form = HostDialog as Form;
            if (form != null)
            {
                Button b = form.CancelButton as Button;
                if (b != null)
                {
                    // Escape leaves focus on Cancel; focus is moved into the page so that typing
                    // goes to the page, not the button.
                    if (b.Focused)
                    {
                        FocusFirst();
                    }
                }
            }

            base.PageActivate(navigation);
        }

        #endregion OnActivate

        #region Focus

        /// <summary>Override for the page... the default implementation on a page
        /// just sets the focus on the page itself.  This is not always helpful, so
        /// the subclass should override this to do something better.</summary>
        protected virtual void FocusFirst()
        {
            Focus();
        }

        #endregion Focus

        #region Validation

        /// <summary>Override of base functionality.  Returns the
        /// proper vlue depending on whether the undo or apply button is being pressed
        /// as well as the state of the page...  this can be somewhat complex because if validation is pending, the user
        /// should not be allowed to commit.  However, since the UI cannot be set as invalid, they must be able to move around.
        /// The backup is that they must end on a page where the bindings are in a valid state.</summary>
        public sealed override bool PageValidate(EditorNavigation navigation)
        {
            // If we are transitioning in a direction where the apply button was is active, (Finish, Ok, Apply, Next)
            // validate this new page.
            if (IsCommitAction(navigation))
            {
                // Step 1: PreSynchValidation (This is validation we can run without the bindings)
                if (!PreSyncValidate())
                {
                    // Validation stops at the first failing step. PageLeft and the base check are
                    // then skipped, and navigation is refused.
                    return false;
                }

                // Step 2: Bindings Synchronization/Validation
                if (!SyncBindings())
                {
                    // Post-sync checks run only after the bindings have pushed valid values into
                    // the model.
                    return false;
                }

                // Step 3: PostSync Validation (This may need to run after the bindings are synched. )
                if (!PostSyncValidate())
                {
                    return false;
                }
            }

            // If we are leaving a page for any reason, notify the page.
            if (IsLeaveAction(navigation))
            {
                // Apply and PropertyPage_Next validate but are not leave actions, so PageLeft does
                // not run for them.
                PageLeft();
            }

            // Call the base page transition.
            return base.PageValidate(navigation);
        }

        /// <summary>
        /// Method for pre-synchronization page validation. 
        /// </summary>
        /// <returns></returns>
        protected virtual bool PreSyncValidate()
        {
            return true;
        }

        /// <summary>
        /// Method for post-synchronization page validation. 
        /// </summary>
        /// <returns></returns>
        protected virtual bool PostSyncValidate()
        {
            return true;
        }

        /// <summary>Subclass called whenever the page is leaved.</summary>
        protected virtual void PageLeft()
        {
        }
        #endregion Validation

        #region Allow subclass to create bindings

        /// <summary>Subclasses can override and not have to wait for the DataModel to
        /// be initialized to establish bindings.</summary>
        protected virtual DataSourceBindings CreateBindings()
        {
            return null;
        }

        #endregion Allow subclass to create bindings

        #region ValidChanged event

        protected void OnValidChanged()
        {
            if (this.ValidChanged != null)
            {
                this.ValidChanged(this, new ValidChangedEventArgs(LastValidationState));
            }
        }

        #endregion ValidChanged event

        private void DirtyValueChanged(object sender, EventArgs e)
        {
            /// Whenever the binding control is changed it is assumed the page becomes
            /// dirty and needs saving.
            IsDirty = true;
        }

        private void LastValidationStateChanged(object sender, EventArgs e)
        {
            OnValidChanged();
        }

        private bool SyncBindings()
        {
            // If we have no bindings, there is nothing to synchronize
            if (Bindings == null)
            {
                // With no bindings there is nothing to synchronize, so the step passes.
                return true;
            }

            ValidationState state;
            string errorMessage;
            try
            {
                // Only changed values are written back; unchanged controls are not re-read.
                Bindings.SyncOnlyDirtyData(Sync.Strict);
                state = LastValidationState;
                errorMessage = LastErrorMessage;
            }
            catch (FormatException formatExcpt)
            {
                /// Some error occured when trying to read the data from the controls...
                /// a typical case would be a textbox was supposed to have a numeric
                /// value and didn't.  Give the user some feedback.
                state = ValidationState.Invalid;
                // Unparsable control text is treated as invalid, and the exception's message is
                // shown to the user.
                errorMessage = formatExcpt.Message;
            }

            if (state == ValidationState.Invalid)
            {
                if (errorMessage != null)
                {
                    /// It is not allowed to navigate if bindings are still in an
                    /// invalid state this point.  However, if the error message is
                    /// NULL, then this is just a marker that a custom descendant
                    /// binding handled it's own views of that.
                    ServiceManager.Services.Message.ShowError(this, errorMessage);
                }
                // An invalid state with a null message still blocks navigation, just without a
                // message box.
                return false;
            }
            return true;
        }

        protected override void OnLoad(EventArgs e)
        {
            ButtonHandler.HookAllButtons(this);
            base.OnLoad(e);
        }

        public static bool IsCommitAction(EditorNavigation navigation)
        {
            // Only forward and commit moves validate, so Previous and Cancel never block on
            // invalid input.
            if (navigation == EditorNavigation.PropertyPage_Next ||
                navigation == EditorNavigation.Wizard_Next ||
                navigation == EditorNavigation.Wizard_Finish ||
                navigation == EditorNavigation.PropertyPage_OK ||
                navigation == EditorNavigation.PropertyPage_Apply)
            {
                return true;
            }
            return false;
        }

        public static bool IsLeaveAction(EditorNavigation navigation)
        {
            switch (navigation)
            {
                // Wizard_Previous and PropertyPage_Previous notify the page without validating it.
                case EditorNavigation.Wizard_Next:
                case EditorNavigation.Wizard_Previous:
                case EditorNavigation.PropertyPage_Previous:
                case EditorNavigation.Wizard_Finish:
                case EditorNavigation.PropertyPage_OK:
                    {
                        return true;
                    }
            }
            return false;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        protected System.Windows.Forms.ErrorProvider errorProvider;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidatingPageBase));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // ValidatingPageBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.DisposeOnClose = false;
            this.Name = "ValidatingPageBase";
            this.PageStepIndent = 1;
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.MediumTall;
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #endregion Component Designer generated code
    }
}
