/*
 * Builds IPopupHandler objects that show dialogs, progress runs and error messages against either
 * a WinForms Control or an Extension. Every public CreateInstance overload goes through the static
 * CreateInstanceMethod delegate, which by default picks a handler by the runtime type of the
 * context. Each handler keeps an optional localizer subsystem and, when it has a value, uses the
 * localizing ShowError overload.
 */
namespace Obrotro.CMI.PSE.Utils
{
    using System;
    using System.Windows.Forms;
    using Obrotro.CMI.PSE.Assembly;
    using Obrotro.CMI.PSE.CommonUI.Dialogs;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
    using Obrotro.CMI.PSE.Interfaces;
    using Obrotro.CMI.PSE.Core.ServiceManager;


    public static class PopupHandlerFactory
    {
        /// <summary>
        /// Passes null for the subsystem, which becomes an empty PSESubsystem?, so error messages
        /// take the non-localizing path.
        /// </summary>
        public static IPopupHandler CreateInstance(Control parent)
        {
            return PopupHandlerFactory.CreateInstanceMethod(parent, null);
        }

        public static IPopupHandler CreateInstance(Control parent, PSESubsystem localizerSubsystem)
        {
            return PopupHandlerFactory.CreateInstanceMethod(parent, localizerSubsystem);
        }

        public static IPopupHandler CreateInstance(Extension extension)
        {
            return PopupHandlerFactory.CreateInstanceMethod(extension, null);
        }

        public static IPopupHandler CreateInstance(Extension extension, PSESubsystem localizerSubsystem)
        {
            return PopupHandlerFactory.CreateInstanceMethod(extension, localizerSubsystem);
        }

        // Delegatize this function so it can be swapped out for unit tests
        internal delegate IPopupHandler CreateInstanceDelegate(object context, PSESubsystem? localizerSubsystem);

        /// <summary>
        /// Internal and writable: replacing it redirects every CreateInstance overload, so a test
        /// that swaps in CreateNullInstance must put CreateRealInstance back or later callers keep
        /// getting the substitute.
        /// </summary>
        internal static CreateInstanceDelegate CreateInstanceMethod = CreateRealInstance;

        /// <summary>
        /// Control is tested before Extension; any other context, including null, falls through to
        /// ArgumentException.
        /// </summary>
        private static IPopupHandler CreateRealInstance(object context, PSESubsystem? localizerSubsystem)
        {
            Control control = context as Control;
            if (control != null)
            {
                return new ControlPopupHandler(control, localizerSubsystem);
            }

            Extension extension = context as Extension;
            if (extension != null)
            {
                return new ExtensionPopupHandler(extension, localizerSubsystem);
            }

            throw new ArgumentException("Context type invalid", "context");
        }

        // Create a CreateInstanceDelegate for unit testing
        internal static IPopupHandler CreateNullInstance(object context, PSESubsystem? localizerSubsystem)
        {
            return new NullPopupHandler();
        }

        /// <summary>
        /// Gives callers a handler that shows nothing and answers every dialog with OK.
        /// </summary>
        public static IPopupHandler CreateNullInstance()
        {
            return new NullPopupHandler();
        }

        /// <summary>
        /// Uses the stored control as owner for every dialog, progress run and message.
        /// </summary>
        private class ControlPopupHandler : IPopupHandler
        {
            private Control m_parent;
            private PSESubsystem? m_localizerSubsystem;

            public ControlPopupHandler(Control control, PSESubsystem? localizerSubsystem)
            {
                m_parent = control;
                m_localizerSubsystem = localizerSubsystem;
            }

            /// <summary>
            /// A null dialog throws here instead of failing inside ShowDialog.
            /// </summary>
            public DialogResult ShowDialog(CommonDialog dialog)
            {
                if (dialog == null)
                {
                    throw new ArgumentNullException("dialog");
                }

                return dialog.ShowDialog(m_parent);
            }

            public LaunchProgressResult StartProgress(ProgressDialog dialog)
            {
                if (dialog == null)
                {
                    throw new ArgumentNullException("dialog");
                }

                return dialog.StartProgress(m_parent);
            }

            public void ShowError(string message, string title)
            {
                // The field is Nullable, so this test checks HasValue, and Value unwraps the
                // subsystem for the localizing overload.
                if (m_localizerSubsystem != null)
                {
                    Services.Message.ShowError(m_parent, m_localizerSubsystem.Value, message, title);
                }
                else
                {
                    Services.Message.ShowError(m_parent, message, title);
                }
            }
        }

        /// <summary>
        /// Shows everything over the extension's MainWindow; progress runs also get the extension's
        /// UiThreadHelper, which the Control handler does not pass.
        /// </summary>
        private class ExtensionPopupHandler : IPopupHandler
        {
            private Extension m_extension;
            private PSESubsystem? m_localizerSubsystem;

            public ExtensionPopupHandler(Extension extension, PSESubsystem? localizerSubsystem)
            {
                m_extension = extension;
                m_localizerSubsystem = localizerSubsystem;
            }

            public DialogResult ShowDialog(CommonDialog dialog)
            {
                if (dialog == null)
                {
                    throw new ArgumentNullException("dialog");
                }

                return dialog.ShowDialog(m_extension.MainWindow);
            }

            public LaunchProgressResult StartProgress(ProgressDialog dialog)
            {
                if (dialog == null)
                {
                    throw new ArgumentNullException("dialog");
                }

                return dialog.StartProgress(m_extension.MainWindow, m_extension.UiThreadHelper);
            }

            public void ShowError(string message, string title)
            {
                if (m_localizerSubsystem != null)
                {
                    Services.Message.ShowError(m_extension, m_localizerSubsystem.Value, message, title);
                }
                else
                {
                    Services.Message.ShowError(m_extension, message, title);
                }
            }
        }

        /// <summary>
        /// ShowDialog returns OK without opening the dialog, ShowError drops the message, and
        /// StartProgress hands the dialog to StartNoProgress instead of StartProgress.
        /// </summary>
        private class NullPopupHandler : IPopupHandler
        {
            public DialogResult ShowDialog(CommonDialog dialog)
            {
                return DialogResult.OK;
            }

            public LaunchProgressResult StartProgress(ProgressDialog dialog)
            {
                return dialog.StartNoProgress();
            }

            public void ShowError(string message, string title)
            {
            }
        }
    }
}
