using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    /// <summary>
    /// Provides functionality for showing message boxes and navigation frames.
    /// </summary>
    public class MessageBoxService : ServiceBase, IMessageBoxService
    {
        /// <summary>
        /// Initializes this service.
        /// </summary>
        /// <returns>True when succesful, False otherwise.</returns>
        protected override bool InitializeServiceImp()
        {
            return true;
        }

        /// <summary>
        /// Unloads this service.
        /// </summary>
        protected override void UnloadServiceImp()
        {
        }

        /// <summary>
        /// Displays an error message box.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        public void ShowError(CMIExtension ext, string messageOrMessageId)
        {
            // Subsystem Unknown makes message and title resolve from the global resource table,
            // and the title defaults to the localized product suite name.
            ShowError(ext, PSESubsystem.Unknown, messageOrMessageId, ProductSuiteName);
        }

        /// <summary>
        /// Displays an error message box.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        public void ShowError(CMIExtension ext, string messageOrMessageId, string titleOrTitleId)
        {
            // The caller's title is kept, and PSESubsystem.Unknown sends both strings to the
            // global resource table rather than a subsystem table.
            ShowError(ext, PSESubsystem.Unknown, messageOrMessageId, titleOrTitleId);
        }

        /// <summary>
        /// Displays an error message box.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="subsystem">The subsytem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        public void ShowError(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId)
        {
            // Only the title is defaulted here; the given subsystem still decides which resource
            // table resolves the message and the default title.
            ShowError(ext, subsystem, messageOrMessageId, ProductSuiteName);
        }

        /// <summary>
        /// Displays an error message box.
        /// The message will be looked up in the resources for this subsystem.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="subsystem">The subsytem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        public void ShowError(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId)
        {
            // This check runs before MainWindow and UiThreadHelper are read, so a null extension
            // fails with an argument exception and shows no dialog.
            if (ext == null)
                throw new ArgumentNullException("ext");

            // The extension's main window owns the dialog, and its UiThreadHelper decides whether
            // the call has to be marshalled to the UI thread.
            this.ShowError(ext.MainWindow, ext.UiThreadHelper, subsystem, messageOrMessageId, titleOrTitleId);
        }

        /// <summary>
        /// Displays an error message box.
        /// Typically used in a stand-alone tester environment.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        public void ShowError(Control parent, string messageOrMessageId)
        {
            // This is the same as the extension overload, but the control is both the owner and
            // the invoker, and the title defaults to the product suite name.
            ShowError(parent, messageOrMessageId, ProductSuiteName);
        }

        /// <summary>
        /// Displays an error message box.
        /// Typically used in a stand-alone tester environment.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        public void ShowError(Control parent, string messageOrMessageId, string titleOrTitleId)
        {
            // Unknown subsystem means both the message and the title resolve from the global
            // resource table.
            ShowError(parent, PSESubsystem.Unknown, messageOrMessageId, titleOrTitleId);
        }

        /// <summary>
        /// Displays an error message box.
        /// Typically used in a stand-alone tester environment.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        public void ShowError(Control parent, PSESubsystem subsystem, string messageOrMessageId)
        {
            // The title defaults to the product suite name, and the given subsystem's table
            // resolves both strings.
            ShowError(parent, subsystem, messageOrMessageId, ProductSuiteName);
        }

        /// <summary>
        /// Displays an error message box.
        /// Typically used in a stand-alone tester environment.
        /// The message is looked up in the resources of this subsystem.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        public void ShowError(Control parent, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId)
        {
            // Every Control implements ISynchronizeInvoke, so this cast always succeeds. A null
            // parent gets through it and fails later in ShowDialog at InvokeRequired.
            ShowError(parent, (ISynchronizeInvoke)parent, subsystem, messageOrMessageId, titleOrTitleId);
        }

        /// <summary>
        /// Displays an error message box.
        /// Typically used in a stand-alone tester environment.
        /// The message is looked up in the resources of this subsystem.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="invoker">An ISynchronizeInvoke-derived object used to marshall the call to the UI thread, if required.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        void ShowError(IWin32Window parent, ISynchronizeInvoke invoker, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId)
        {
            // Localizing happens on the calling thread before any marshalling, so a null message
            // or title throws to the caller even off the UI thread.
            var options = CreateOptions(subsystem, messageOrMessageId, titleOrTitleId, MessageBoxIcon.Error, parent);
            // The pressed button is thrown away because error boxes report nothing back.
            ShowDialog(invoker, options);
        }

        /// <summary>
        /// Displays a warning message box.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="messageOrMessageId">The warning string to display.</param>
        public void ShowWarning(CMIExtension ext, string messageOrMessageId)
        {
            // Subsystem Unknown and the product suite name title are filled in through the
            // three-argument overload.
            ShowWarning(ext, messageOrMessageId, ProductSuiteName);
        }

        /// <summary>
        /// Displays a warning message box.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="messageOrMessageId">The warning string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        public void ShowWarning(CMIExtension ext, string messageOrMessageId, string titleOrTitleId)
        {
            // Unknown subsystem sends message and title to the global resource table.
            ShowWarning(ext, PSESubsystem.Unknown, messageOrMessageId, titleOrTitleId);
        }

        /// <summary>
        /// Displays a warning message box.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The warning string to display.</param>
        public void ShowWarning(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId)
        {
            // Only the title is defaulted; the given subsystem picks the resource table.
            ShowWarning(ext, subsystem, messageOrMessageId, ProductSuiteName);
        }

        /// <summary>
        /// Displays a warning message box.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The warning string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        public void ShowWarning(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId)
        {
            // This check runs before MainWindow and UiThreadHelper are read, so a null extension
            // throws an argument exception and shows no dialog.
            if (ext == null)
                throw new ArgumentNullException("ext");

            // The extension's main window owns the dialog, and its UiThreadHelper marshals the
            // call when the caller is off the UI thread.
            this.ShowWarning(ext.MainWindow, ext.UiThreadHelper, subsystem, messageOrMessageId, titleOrTitleId);
        }

        /// <summary>
        /// Displays a warning message box.
        /// Typically used in a stand-alone tester environment.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        public void ShowWarning(Control parent, string messageOrMessageId)
        {
            // The control acts as both owner and invoker, and the title defaults to the product
            // suite name.
            ShowWarning(parent, messageOrMessageId, ProductSuiteName);
        }

        /// <summary>
        /// Displays a warning message box.
        /// Typically used in a stand-alone tester environment.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        public void ShowWarning(Control parent, string messageOrMessageId, string titleOrTitleId)
        {
            // Unknown subsystem means global resource lookup for both strings.
            ShowWarning(parent, PSESubsystem.Unknown, messageOrMessageId, titleOrTitleId);
        }

        /// <summary>
        /// Displays a warning message box.
        /// Typically used in a stand-alone tester environment.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        public void ShowWarning(Control parent, PSESubsystem subsystem, string messageOrMessageId)
        {
            // The title defaults to the product suite name, resolved through the given subsystem's
            // table.
            ShowWarning(parent, subsystem, messageOrMessageId, ProductSuiteName);
        }

        /// <summary>
        /// Displays a warning message box.
        /// Typically used in a stand-alone tester environment.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        public void ShowWarning(Control parent, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId)
        {
            // Every Control implements ISynchronizeInvoke, so the cast always succeeds. The parent
            // must not be null because ShowDialog reads InvokeRequired from it.
            ShowWarning(parent, (ISynchronizeInvoke)parent, subsystem, messageOrMessageId, titleOrTitleId);
        }

        /// <summary>
        /// Displays a warning message box.
        /// Typically used in a stand-alone tester environment.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="invoker">An ISynchronizeInvoke-derived object used to marshall the call to the UI thread, if required.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        void ShowWarning(IWin32Window parent, ISynchronizeInvoke invoker, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId)
        {
            // The only difference from ShowError is the Warning icon. Null message or title still
            // throws before anything is shown.
            var options = CreateOptions(subsystem, messageOrMessageId, titleOrTitleId, MessageBoxIcon.Warning, parent);
            // The pressed button is thrown away, as it is for error boxes.
            ShowDialog(invoker, options);
        }

        /// <summary>
        /// Displays a confirm message box.
        /// The icon for the message box is a question mark.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="defaultButton">The default button of the message box.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirm(CMIExtension ext, string messageOrMessageId, CtxButton defaultButton)
        {
            // The title defaults to the product suite name and the subsystem to Unknown, so the
            // global resource table is used.
            return ShowConfirm(ext, messageOrMessageId, ProductSuiteName, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box.
        /// The icon for the message box is a question mark.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        /// <param name="defaultButton">The default button of the messagebox.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirm(CMIExtension ext, string messageOrMessageId, string titleOrTitleId, CtxButton defaultButton)
        {
            // Unknown subsystem means global resource lookup for the message and title.
            return ShowConfirm(ext, PSESubsystem.Unknown, messageOrMessageId, titleOrTitleId, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box.
        /// The icon for the message box is a question mark.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="defaultButton">The default button of the messagebox.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirm(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, CtxButton defaultButton)
        {
            // Only the title is defaulted here; the given subsystem picks the resource table.
            return ShowConfirm(ext, subsystem, messageOrMessageId, ProductSuiteName, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box.
        /// The icon for the message box is a question mark.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the message box.</param>
        /// <param name="defaultButton">The default button of the messagebox.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirm(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId, CtxButton defaultButton)
        {
            // This check runs before MainWindow and UiThreadHelper are read; a null extension
            // throws instead of asking the user.
            if (ext == null)
                throw new ArgumentNullException("ext");

            // The extension's main window owns the dialog and its UiThreadHelper marshals the call
            // when needed; the answer comes back through that path.
            return ShowConfirm(ext.MainWindow, ext.UiThreadHelper, subsystem, messageOrMessageId, titleOrTitleId, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box with Yes as the default button.
        /// </summary>
        public bool ShowConfirm(Control parent, string messageOrMessageId, string titleOrTitleId)
        {
            return ShowConfirm(parent, messageOrMessageId, titleOrTitleId, CtxButton.Yes);
        }

        /// <summary>
        /// Displays a confirm message box with the product suite name as title and Yes as the
        /// default button.
        /// </summary>
        public bool ShowConfirm(Control parent, string messageOrMessageId)
        {
            return ShowConfirm(parent, messageOrMessageId, CtxButton.Yes);
        }

        /// <summary>
        /// Displays a confirm message box.
        /// Typically used in a stand-alone tester environment.
        /// The icon for the message box is a quesiton mark.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="defaultButton">The default button of the message box.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirm(Control parent, string messageOrMessageId, CtxButton defaultButton)
        {
            // The control acts as both owner and invoker, and the title defaults to the product
            // suite name.
            return ShowConfirm(parent, messageOrMessageId, ProductSuiteName, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box.
        /// Typically used in a stand-alone tester environment.
        /// The icon for the message box is a quesiton mark.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the mesasge box.</param>
        /// <param name="defaultButton">The default button of the message box.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirm(Control parent, string messageOrMessageId, string titleOrTitleId, CtxButton defaultButton)
        {
            // Unknown subsystem means global resource lookup for the message and title.
            return ShowConfirm(parent, PSESubsystem.Unknown, messageOrMessageId, titleOrTitleId, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box.
        /// Typically used in a stand-alone tester environment.
        /// The icon for the message box is a quesiton mark.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="defaultButton">The default button of the message box.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirm(Control parent, PSESubsystem subsystem, string messageOrMessageId, CtxButton defaultButton)
        {
            // The title defaults to the product suite name, resolved through the given subsystem's
            // table.
            return ShowConfirm(parent, subsystem, messageOrMessageId, ProductSuiteName, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box.
        /// Typically used in a stand-alone tester environment.
        /// The icon for the message box is a quesiton mark.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the mesasge box.</param>
        /// <param name="defaultButton">The default button of the message box.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirm(Control parent, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId, CtxButton defaultButton)
        {
            // Every Control implements ISynchronizeInvoke, so the cast always succeeds. The parent
            // must not be null because ShowDialog reads InvokeRequired from it.
            return ShowConfirm(parent, (ISynchronizeInvoke)parent, subsystem, messageOrMessageId, titleOrTitleId, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box.
        /// Typically used in a stand-alone tester environment.
        /// The icon for the message box is a quesiton mark.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="invoker">An ISynchronizeInvoke-derived object used to marshall the call to the UI thread, if required.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the mesasge box.</param>
        /// <param name="defaultButton">The default button of the message box.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        bool ShowConfirm(IWin32Window parent, ISynchronizeInvoke invoker, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId, CtxButton defaultButton)
        {
            var options = CreateOptions(subsystem, messageOrMessageId, titleOrTitleId, MessageBoxIcon.Question, parent);
            // Only Yes and No are offered, which is why the result reduces cleanly to a bool.
            options.Buttons = CtxButton.Yes | CtxButton.No;
            // defaultButton is passed through as given and is not checked against Yes or No.
            options.DefaultButton = defaultButton;

            // Every result other than Yes counts as false, however the dialog was closed.
            return (ShowDialog(invoker, options) == CtxButton.Yes);
        }
        /// <summary>
        /// Displays a confirm message box widgh expandable details region
        /// Typically used in a stand-alone tester environment.
        /// The icon for the message box is a quesiton mark.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="detailsMessageOrMessageId">The hidden message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the mesasge box.</param>
        /// <param name="defaultButton">The default button of the message box.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirmWithDetails(Control parent, PSESubsystem subsystem, string messageOrMessageId, string detailsMessageOrMessageId, string titleOrTitleId, CtxButton defaultButton)
        {
            // The control acts as both owner and invoker. The details text follows the same
            // resource lookup rule as the message.
            return ShowConfirmWithDetails(parent, (ISynchronizeInvoke)parent, subsystem, messageOrMessageId, detailsMessageOrMessageId, titleOrTitleId, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box widgh expandable details region
        /// The icon for the message box is a quesiton mark.
        /// </summary>
        /// <param name="ext">The CMI extension calling this function.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="detailsMessageOrMessageId">The hidden message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the mesasge box.</param>
        /// <param name="defaultButton">The default button of the message box.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        public bool ShowConfirmWithDetails(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, string detailsMessageOrMessageId, string titleOrTitleId, CtxButton defaultButton)
        {
            // This check runs before MainWindow and UiThreadHelper are read; a null extension
            // throws before the details text is looked up.
            if (ext == null)
                throw new ArgumentNullException("ext");

            // The extension's window and UiThreadHelper take the place of a Control parent.
            return ShowConfirmWithDetails(ext.MainWindow, ext.UiThreadHelper, subsystem, messageOrMessageId, detailsMessageOrMessageId, titleOrTitleId, defaultButton);
        }

        /// <summary>
        /// Displays a confirm message box widgh expandable details region
        /// Typically used in a stand-alone tester environment.
        /// The icon for the message box is a quesiton mark.
        /// </summary>
        /// <param name="parent">The parent of this message box.</param>
        /// <param name="invoker">An ISynchronizeInvoke-derived object used to marshall the call to the UI thread, if required.</param>
        /// <param name="subsystem">The subsystem id of the calling extension.</param>
        /// <param name="messageOrMessageId">The message string to display.</param>
        /// <param name="detailsMessageOrMessageId">The hidden message string to display.</param>
        /// <param name="titleOrTitleId">The title string of the mesasge box.</param>
        /// <param name="defaultButton">The default button of the message box.</param>
        /// <returns>True if user select "Yes", False otherwise.</returns>
        bool ShowConfirmWithDetails(IWin32Window parent, ISynchronizeInvoke invoker, PSESubsystem subsystem, string messageOrMessageId, string detailsMessageOrMessageId, string titleOrTitleId, CtxButton defaultButton)
        {
            var options = CreateOptions(subsystem, messageOrMessageId, titleOrTitleId, MessageBoxIcon.Question, parent);
            options.Buttons = CtxButton.Yes | CtxButton.No;
            options.DefaultButton = defaultButton;
            // The details text is resolved with the same subsystem rule as the message. Unlike the
            // message and title, it is not checked for null here.
            options.Details = LocalizeString(subsystem, detailsMessageOrMessageId);

            // Every result other than Yes counts as false.
            return (ShowDialog(invoker, options) == CtxButton.Yes);
        }

        /// <summary>
        /// Retrieves the localized product suite name from the PSECore resource.
        /// </summary>
        /// <returns>The localized string.</returns>
        static string ProductSuiteName
        {
            // This is read on every call, so the default title follows the current global
            // resources. CreateOptions then passes this already localized text through
            // LocalizeString again, as it does with any title a caller supplies.
            get { return Services.ResString.GetGlobal("$ProductSuiteName"); }
        }

        /// <summary>
        /// Create options for show message box.
        /// </summary>
        /// <param name="subsystem">The sub system id for the calling extension.</param>
        /// <param name="messageOrMessageId">Message or message id.</param>
        /// <param name="titleOrTitleId">Title or title id.</param>
        /// <param name="icon">Message box icon.</param>
        /// <returns></returns>
        static CtxMessageBoxOptions CreateOptions(PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId, MessageBoxIcon icon, IWin32Window parent)
        {
            // Null checks are done here once for every public overload, so a missing message or
            // title fails before any resource lookup.
            if (messageOrMessageId == null)
                throw new ArgumentNullException("messageOrMessageId");

            if (titleOrTitleId == null)
                throw new ArgumentNullException("titleOrTitleId");

            // The title and message use the same subsystem, so one call never mixes the global
            // table with a subsystem table.
            var title = LocalizeString(subsystem, titleOrTitleId);
            var message = LocalizeString(subsystem, messageOrMessageId);

            // CenterParent puts the box over the owner window passed in.
            return new CtxMessageBoxOptions(message, title) { Parent = parent, StartPosition = FormStartPosition.CenterParent, Icon = icon };
        }

        static string LocalizeString(PSESubsystem subsystem, string s)
        {
            // Unknown selects the global table; any other subsystem reads from its own table.
            return (subsystem == PSESubsystem.Unknown) ? Services.ResString.GetGlobal(s) : Services.ResString.Get(subsystem, s);
        }

        /// <summary>
        /// The signature matches ShowDialog so that Invoke can call back into the same method on
        /// the UI thread.
        /// </summary>
        private delegate CtxButton ShowDialogDelegate(ISynchronizeInvoke invoker, CtxMessageBoxOptions options);

        CtxButton ShowDialog(ISynchronizeInvoke invoker, CtxMessageBoxOptions options)
        {
            // Off the UI thread, Invoke blocks until the UI thread has run ShowDialog and returns
            // the boxed button. In the re-entered call InvokeRequired is false, so it falls
            // through to the show.
            if (invoker.InvokeRequired)
                return (CtxButton)invoker.Invoke(new ShowDialogDelegate(ShowDialog), new object[] { invoker, options });    // recursive

            // This only runs on the invoker's thread.
            return CtxMessageBox.Show(options);
        }
    }
}
