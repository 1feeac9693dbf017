using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Core.CommonUI.Dialogs.CredUI
{
    /// <summary>
    /// Implements a credential dialog that is used as a wrapper around Microsoft's CredentialUI dialog.
    /// </summary>
    internal sealed class MSCredentialDialog : ICredentialDialog, IDisposable
    {
        #region Private Member Variables

        private string m_target;
        private string m_caption;
        private string m_message;
        private string m_userName;
        private SecureString m_password;
        private bool m_alwaysShow;
        private bool m_readonlyUsername;
        private bool m_persistCredential = true;

        #endregion

        #region Constructors

        /// <summary>
        /// The setter shortens the target to MAX_DOMAIN_TARGET_LENGTH and stores null for an empty
        /// target.
        /// </summary>
        internal MSCredentialDialog(string target)
        {
            Target = target;
        }

        #endregion

        #region ICredentialDialog Members

        /// <summary>
        /// Displays a modal dialog allowing the user to enter a username
        /// and password for a secure network connection. 
        /// </summary>
        /// <param name="owner">Any object that implements IWin32Window</param>
        /// <returns>Either DialogResult.OK or DialogResult.Cancel</returns>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            DialogResult result;
            // The capacity matches the maximum passed to the native call. The current name is
            // filled in so the prompt shows it.
            StringBuilder userStringBuilder = new StringBuilder(NativeMethods.MAX_USERNAME_LENGTH);
            userStringBuilder.Append(UserName);
            // The native call writes the password into this fixed buffer of MAX_PASSWORD_LENGTH
            // chars, ended by a null char.
            char[] passwordArray = new char[NativeMethods.MAX_PASSWORD_LENGTH];
            bool credentialsSaved = false;

            NativeMethods.INFO info = GetInfo(owner);
            NativeMethods.Flags flags = GetFlags();

            // Each call starts with a new, empty password, so a cancelled prompt leaves Password
            // empty.
            m_password = new SecureString();
            // Pinned so the garbage collector cannot move the array while native code writes into
            // it.
            GCHandle arrayHandle = GCHandle.Alloc(passwordArray, GCHandleType.Pinned);

            try
            {
                NativeMethods.ReturnCodes code = NativeMethods.PromptForCredentials(ref info, Target, IntPtr.Zero, 0, userStringBuilder,
                    NativeMethods.MAX_USERNAME_LENGTH, passwordArray, NativeMethods.MAX_PASSWORD_LENGTH, ref credentialsSaved, flags);

                // Known error codes throw here. The finally block still unpins the buffer and
                // seals the password when that happens.
                result = GetDialogResult(code);

                if (result == DialogResult.OK)
                {
                    // Build the secure string.
                    foreach (char c in passwordArray)
                    {
                        // Copying stops at the first null char, and anything after the terminator
                        // is ignored.
                        if (c == '\0')
                        {
                            break;
                        }
                        else
                        {
                            m_password.AppendChar(c);
                        }
                    }
                }
            }
            finally
            {
                // Zero out the password buffer and de-allocate it.
                Array.Clear(passwordArray, 0, m_password.Length);
                // Freed in finally so the array is unpinned even when the prompt or the result
                // mapping throws.
                arrayHandle.Free();

                // Make the password read-only.
                m_password.MakeReadOnly();
            }

            if (result == DialogResult.OK)
            {
                // The user may have edited the name in the prompt. Reading it back through the
                // setter truncates it again, and any result other than OK clears it.
                UserName = userStringBuilder.ToString();
            }
            else
            {
                UserName = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Confirms whether credentials should or should not be persisted.
        /// </summary>
        /// <param name="valid">True if logon was successfull and credentials 
        /// should be persisted or false if logon failed and the attempted 
        /// credentials should be ignored.</param>
        public void ConfirmCredential(bool valid)
        {
            // Call the wrapper.
            NativeMethods.ConfirmCredentials(Target, valid);

            // The next ShowDialog is made to display the prompt, so a credential that failed to
            // log on is asked for again.
            if (!valid)
            {
                //always show the credential dialog if this credential was not saved successfully
                AlwaysShow = true;
            }
        }

        /// <summary>
        /// Get/Set the target for which to show the dialog.
        /// </summary>
        public string Target
        {
            get
            {
                return m_target;
            }
            private set
            {
                // An empty or null target is stored as null so nothing is passed for it.
                if (m_target != value)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        m_target = AddEllipsisIfNeeded(value, NativeMethods.MAX_DOMAIN_TARGET_LENGTH);
                    }
                    else
                    {
                        m_target = null;
                    }
                }
            }
        }

        /// <summary>
        /// Get/Set the dialog caption.
        /// </summary>
        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                if (m_caption != value)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        m_caption = AddEllipsisIfNeeded(value, NativeMethods.MAX_CAPTION_LENGTH);
                    }
                    else
                    {
                        m_caption = null;
                    }
                }
            }
        }

        /// <summary>
        /// Get/Set the message to be displayed in the dialog.
        /// </summary>
        public string Message
        {
            get
            {
                return m_message;
            }
            set
            {
                if (m_message != value)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        m_message = AddEllipsisIfNeeded(value, NativeMethods.MAX_MESSAGE_LENGTH);
                    }
                    else
                    {
                        m_message = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the user name.
        /// </summary>
        public string UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                if (m_userName != value)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        m_userName = AddEllipsisIfNeeded(value, NativeMethods.MAX_USERNAME_LENGTH);
                    }
                    else
                    {
                        // Unlike Target, Caption and Message, an empty or null user name is stored
                        // as string.Empty, so the getter returns a non-null string once it has
                        // been set.
                        m_userName = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the password in a secure string object.
        /// </summary>
        public SecureString Password
        {
            get
            {
                // Make a copy and return the copy.
                return m_password.Copy();
            }
        }

        /// <summary>
        /// Gets or sets whether the UserName is Read-Only.
        /// </summary>
        public bool ReadOnlyUserName
        {
            get
            {
                return m_readonlyUsername;
            }
            set
            {
                m_readonlyUsername = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the dialog has a checkbox for saving
        /// credentials. If this is set to false, AlwaysShow must also 
        /// be true.
        /// </summary>
        public bool EnablePersistableCredential
        {
            get
            {
                return m_persistCredential;
            }
            set
            {
                m_persistCredential = value;

                // Turning persistence off also forces AlwaysShow on. Turning it back on leaves
                // AlwaysShow as it was.
                if (!m_persistCredential)
                {
                    m_alwaysShow = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the dialog is always displayed. You 
        /// should always display the dialog if EnablePersistableCredentials
        /// is false.
        /// </summary>
        public bool AlwaysShow
        {
            get
            {
                return m_alwaysShow;
            }
            set
            {
                // AlwaysShow cannot be cleared while persistence is off. To clear it, enable
                // persistence first.
                if (!m_persistCredential && !value)
                {
                    throw new ArgumentException("Cannot set AlwaysShow to false when EnablePersistableCredential is false");
                }

                m_alwaysShow = value;
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Builds the INFO structure required by the Windows function.
        /// </summary>
        /// <returns>The initialized INFO structure.</returns>
        private NativeMethods.INFO GetInfo(IWin32Window owner)
        {
            // Intialize the structure.
            NativeMethods.INFO info = new NativeMethods.INFO();

            // Set the parent window if specified.
            if (owner != null)
            {
                // With a parent handle, the prompt is modal to the owner window.
                info.hwndParent = owner.Handle;
            }

            // Set the message if specified.
            if (!string.IsNullOrEmpty(Message))
            {
                info.pszMessageText = Message;
            }

            // Set the caption if specified.
            if (!string.IsNullOrEmpty(Caption))
            {
                info.pszCaptionText = Caption;
            }

            // Set the info structure size.
            info.cbSize = Marshal.SizeOf(info);

            return info;
        }

        /// <summary>
        /// Builds the Flags required by the Windows function.
        /// </summary>
        /// <returns>The initialized flags.</returns>
        private NativeMethods.Flags GetFlags()
        {
            // Every prompt asks for generic credentials and leaves out certificates.
            NativeMethods.Flags flags =
                NativeMethods.Flags.ExcludeCertificates |
                NativeMethods.Flags.GenericCredentials;

            if (AlwaysShow)
            {
                flags |= NativeMethods.Flags.AlwaysShowUI;
            }

            if (EnablePersistableCredential)
            {
                // ExpectConfirmation means ConfirmCredential must be called once the credentials
                // have been tried.
                flags |= NativeMethods.Flags.ShowSaveCheckBox |
                NativeMethods.Flags.ExpectConfirmation;
            }
            else
            {
                // DoNotPersist and ShowSaveCheckBox are never set together, since the two branches
                // exclude each other.
                flags |= NativeMethods.Flags.DoNotPersist;
            }

            if (ReadOnlyUserName)
            {
                flags |= NativeMethods.Flags.KeepUsername;
            }

            return flags;
        }

        /// <summary>
        /// Gets the dialog result for the given code.
        /// </summary>
        /// <param name="code">The code to be evaluated.</param>
        /// <returns>The DialogResult to be returned to the user.</returns>
        private static DialogResult GetDialogResult(NativeMethods.ReturnCodes code)
        {
            // Codes not listed below fall through to Cancel instead of throwing.
            DialogResult result = DialogResult.Cancel;

            switch (code)
            {
                case NativeMethods.ReturnCodes.Success:
                    result = DialogResult.OK;
                    break;

                case NativeMethods.ReturnCodes.Cancelled:
                    result = DialogResult.Cancel;
                    break;

                case NativeMethods.ReturnCodes.ErrorNoSuchLogonSession:
                    // Error codes surface as exceptions, not as a DialogResult.
                    throw new VerificationException("No such logon session.");

                case NativeMethods.ReturnCodes.ErrorInvalidAccountName:
                    throw new VerificationException("Invalid account name.");

                case NativeMethods.ReturnCodes.ErrorInsufficientBuffer:
                    throw new ArgumentException("Insufficient buffer.");

                case NativeMethods.ReturnCodes.ErrorInvalidParameter:
                    throw new ArgumentException("Invalid parameter.");

                case NativeMethods.ReturnCodes.ErrorInvalidFlags:
                    throw new ArgumentException("Invalid flags.");

                case NativeMethods.ReturnCodes.ErrorNotFound:
                    throw new VerificationException("Credentials not found.");
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Adds an ellipsis to the given string if it needs to be truncated
        /// according to the given length parameter.
        /// </summary>
        /// <param name="inputStr">The string to be returned.</param>
        /// <param name="maxLength">The maximum allowed length of the input string.</param>
        /// <returns>The string with an ellipsis if it needs one, otherwise the input string is returned.</returns>
        private static string AddEllipsisIfNeeded(string inputStr, int maxLength)
        {
            int origLen = inputStr.Length;

            if (origLen <= maxLength)
            {
                return inputStr;
            }

            // Example: with maxLength 100, a 150-char input keeps its first 97 chars plus "...",
            // exactly 100. Math.Max keeps the substring length from going negative when maxLength
            // is below 3.
            int subLen = Math.Max(0, maxLength - 3);
            return (inputStr.Substring(0, subLen) + "...");
        }

        #endregion

        #region IDisposible Members

        /// <summary>
        /// Clean up unmanaged resources.
        /// </summary>
        ~MSCredentialDialog()
        {
            // The finalizer passes false, so the SecureString is left to its own finalization and
            // not touched here.
            Dispose(false);
        }

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">True if disposing, false if finalizing.</param>
        private void Dispose(bool disposing)
        {
            if (disposing && m_password != null)
            {
                m_password.Dispose();
            }
        }

        #endregion

        #region Native Method Delegates

        /// <summary>
        /// A class that wraps the Windows CredUI methods.
        /// </summary>
        private static class NativeMethods
        {
            #region Constants

            /// <summary>
            /// These are lengths in chars. They set both the truncation limits and the buffer sizes
            /// given to the native call.
            /// </summary>
            public const int MAX_MESSAGE_LENGTH = 100;
            public const int MAX_CAPTION_LENGTH = 100;
            public const int MAX_GENERIC_TARGET_LENGTH = 100;
            public const int MAX_DOMAIN_TARGET_LENGTH = 100;
            public const int MAX_USERNAME_LENGTH = 100;
            public const int MAX_PASSWORD_LENGTH = 100;

            #endregion


            #region Structures


            // Structure containing credential UI information.
            public struct INFO
            {
                /// <summary>
                /// GetInfo sets cbSize to the marshalled size of this struct before the call.
                /// </summary>
                public int cbSize;
                public IntPtr hwndParent;
                [MarshalAs(UnmanagedType.LPWStr)]
                public string pszMessageText;
                [MarshalAs(UnmanagedType.LPWStr)]
                public string pszCaptionText;
                public IntPtr hbmBanner;
            }
            #endregion

            #region Interop

            [DllImport("credui", EntryPoint = "CredUIPromptForCredentialsW", CharSet = CharSet.Unicode)]
            public static extern ReturnCodes PromptForCredentials(ref INFO creditUR, string targetName, IntPtr reserved1,
                int iError, StringBuilder userName, int maxUserName, char[] password, int maxPassword,
                [MarshalAs(UnmanagedType.Bool)] ref bool pSave, Flags flags);

            [DllImport("credui.dll", EntryPoint = "CredUIConfirmCredentialsW", CharSet = CharSet.Unicode)]
            public static extern ReturnCodes ConfirmCredentials(string targetName, [MarshalAs(UnmanagedType.Bool)] bool confirm);

            #endregion

            #region Flags

            /// <summary>
            /// These values go straight to the native call, so each must keep its numeric value.
            /// </summary>
            [Flags]
            public enum Flags
            {
                IncorrectPassword = 0x00001,
                DoNotPersist = 0x00002,
                RequestAdministrator = 0x00004,
                ExcludeCertificates = 0x00008,
                RequireCertificate = 0x00010,
                ShowSaveCheckBox = 0x00040,
                AlwaysShowUI = 0x00080,
                RequireSmartcard = 0x00100,
                PasswordOnlyOk = 0x00200,
                ValidateUsername = 0x00400,
                CompleteUsername = 0x00800,
                Persist = 0x01000,
                ServerCredential = 0x04000,
                ExpectConfirmation = 0x20000,
                GenericCredentials = 0x40000,
                UsernameTargetCredentials = 0x80000,
                KeepUsername = 0x100000
            }
            #endregion

            #region Return Codes

            /// <summary>
            /// These are Win32 error codes returned by the prompt, e.g. 1223 for a cancelled
            /// dialog.
            /// </summary>
            public enum ReturnCodes
            {
                Success = 0,
                ErrorInvalidParameter = 87,
                ErrorInsufficientBuffer = 122,
                ErrorInvalidFlags = 1004,
                ErrorNotFound = 1168,
                Cancelled = 1223,
                ErrorNoSuchLogonSession = 1312,
                ErrorInvalidAccountName = 1315
            };
            #endregion


        }
        #endregion
    }
}
