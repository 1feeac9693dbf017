using System;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Forms.Common
{
    public static class PopupHandlerFactory
    {
        internal delegate IPopupHandler CreateInstanceDelegate(Object context);
        /// <summary>
        /// Both CreateInstance overloads go through this delegate, so replacing it changes what
        /// every caller receives.
        /// </summary>
        internal static CreateInstanceDelegate CreateInstanceMethod = CreateRealInstance;

        /// <summary>
        /// Factory method to instantiate a new IPopupHandler object instance.
        /// This object is based on a CommonDialog object that receives a Control instance as parameter in the constructor.
        /// </summary>
        /// <param name="parent">Parent control</param>
        /// <returns>New instance of IPopupHandler</returns>
        public static IPopupHandler CreateInstance(Control parent)
        {
            return CreateInstanceMethod(parent);
        }
        
        /// <summary>
        /// Factory method to instantiate a new IPopupHandler object instance.
        /// This object is based on a CommonDialog object that receives a DWCmiExtension instance as parameter in the constructor.
        /// </summary>
        /// <param name="extension">DWCmiExtension instance</param>
        /// <returns>New instance of IPopupHandler</returns>
        public static IPopupHandler CreateInstance(DWCmiExtension extension)
        {            
            return CreateInstanceMethod(extension);
        }

        /// <summary>
        /// A Control is tried before a DWCmiExtension. Any other type, including null, throws
        /// ArgumentException.
        /// </summary>
        static IPopupHandler CreateRealInstance(Object context)
        {
			 {
				Control parent = context as Control;
				if(parent != null) return new ControlPopupHandler(parent);
			}
			
			{
				DWCmiExtension extension = context as DWCmiExtension;
				if(extension != null) return new ExtensionPopupHandler(extension);
			}
			throw new ArgumentException("Context type invalid","context");
        }

        private class ControlPopupHandler : IPopupHandler
        {
            private Control m_parent;
            internal ControlPopupHandler(Control control)
            {
                m_parent = control;
            }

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
            }
        }

        private class ExtensionPopupHandler : IPopupHandler
        {
            private DWCmiExtension m_extension;
            internal ExtensionPopupHandler(DWCmiExtension extension)
            {
                m_extension = extension;
            }

            public DialogResult ShowDialog(CommonDialog dialog)
            {
                if (dialog == null)
                {
                    throw new ArgumentNullException("dialog");
                }
                // The owner is the extension's main window, read at the time of each call.
                return dialog.ShowDialog(m_extension.MainWindow);
            }

            public LaunchProgressResult StartProgress(ProgressDialog dialog)
            {
                if (dialog == null)
                {
                    throw new ArgumentNullException("dialog");
                }

                // Besides the main window, the extension's UI thread helper is also passed for the
                // progress dialog.
                return dialog.StartProgress(m_extension.MainWindow, m_extension.UiThreadHelper);
            }

            public void ShowError(string message, string title)
            {
            }
        }
    }
}
