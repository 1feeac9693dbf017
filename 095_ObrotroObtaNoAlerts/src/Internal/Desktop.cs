using System;
using System.ComponentModel;
using System.Security.AccessControl;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Represents a desktop.
    /// </summary>
    internal sealed class Desktop : IDisposable
    {
        private SafeDesktopHandle _handle;

        public Desktop(SafeDesktopHandle handle)
        {
            _handle = handle;
        }

        ~Desktop()
        {
            Close();
        }

        public void Close()
        {
            if (_handle != null)
            {
                _handle.Close();
                _handle = null;
            }
        }

        public void Dispose()
        {
            Close();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the DACL, owner and group of the desktop (not the SACL, which needs the security
        /// privilege).
        /// </summary>
        public DesktopSecurity GetAccessControl()
        {
            return new DesktopSecurity(_handle, AccessControlSections.Access | AccessControlSections.Owner | AccessControlSections.Group);
        }

        /// <summary>
        /// Retrieves the desktop assigned to the calling thread.
        /// </summary>
        public static Desktop GetThreadDesktop()
        {
            SafeDesktopHandle handle = NativeMethods.GetThreadDesktop(NativeMethods.GetCurrentThreadId());
            if (handle.IsInvalid)
            {
                throw new Win32Exception();
            }

            return new Desktop(handle);
        }

        public void SetAccessControl(DesktopSecurity desktopSecurity)
        {
            if (desktopSecurity == null)
            {
                throw new ArgumentNullException("desktopSecurity");
            }

            desktopSecurity.Persist(_handle);
        }
    }
}
