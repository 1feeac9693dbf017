using System;
using System.ComponentModel;
using System.Security.AccessControl;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Represents a window station.
    /// </summary>
    internal sealed class WindowStation : IDisposable
    {
        /// <summary>
        /// Set to null by Close, so a second Close or Dispose does nothing.
        /// </summary>
        private SafeWindowStationHandle _handle;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowStation"/> class.
        /// </summary>
        public WindowStation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowStation"/> class with the specified handle.
        /// </summary>
        /// <param name="handle">The handle to wrap.</param>
        public WindowStation(SafeWindowStationHandle handle)
        {
            _handle = handle;
        }

        /// <summary>
        /// Finalizes the object.
        /// </summary>
        ~WindowStation()
        {
            // Reached only when Dispose was not called, because Dispose suppresses finalization.
            Close();
        }

        /// <summary>
        /// Closes the window station and releases resources.
        /// </summary>
        public void Close()
        {
            if (_handle != null)
            {
                // For an unowned handle, this marks the wrapper closed without closing the native
                // handle.
                _handle.Close();
                _handle = null;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="WindowStation"/>.
        /// </summary>
        public void Dispose()
        {
            Close();
            // The finalizer is suppressed because Close has already released the handle.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets a <see cref="WindowStationSecurity"/> object that represents the access control list (ACL) entries.
        /// </summary>
        /// <returns>A <see cref="WindowStationSecurity"/> object for the specified access type.</returns>
        public WindowStationSecurity GetAccessControl()
        {
            // Reads the DACL, owner and group but not the SACL, since reading the audit section
            // needs the security privilege.
            return GetAccessControl(AccessControlSections.Access | AccessControlSections.Owner | AccessControlSections.Group);
        }

        /// <summary>
        /// Gets a <see cref="WindowStationSecurity"/> object that represents the access control list (ACL) entries
        /// for the specified sections.
        /// </summary>
        /// <param name="includeSections">One or more of the <see cref="AccessControlSections"/> values that specifies which groups of
        /// security information to get.</param>
        /// <returns>A <see cref="WindowStationSecurity"/> object.</returns>
        public WindowStationSecurity GetAccessControl(AccessControlSections includeSections)
        {
            return new WindowStationSecurity(_handle, includeSections);
        }

        /// <summary>
        /// Retrieves a handle to the window station assigned to the current process.
        /// </summary>
        /// <returns>A handle to the window station.</returns>
        public static WindowStation GetProcessWindowStation()
        {
            SafeWindowStationHandle handle = NativeMethods.GetProcessWindowStation();
            // IsInvalid is true for 0 or -1, and the exception carries the last Win32 error.
            if (handle.IsInvalid)
            {
                throw new Win32Exception();
            }

            return new WindowStation(handle);
        }

        /// <summary>
        /// Sets owner, primary group, discretionary access control list (DACL), or system access control list (SACL)
        /// in the specified <see cref="WindowStationSecurity"/> object to the specified window station.
        /// </summary>
        /// <param name="winstaSecurity">A <see cref="WindowStationSecurity"/> object that represents the changes to apply.</param>
        public void SetAccessControl(WindowStationSecurity winstaSecurity)
        {
            if (winstaSecurity == null)
            {
                throw new ArgumentNullException("winstaSecurity");
            }

            // Writes only the sections changed since the descriptor was read. An unchanged
            // descriptor writes nothing.
            winstaSecurity.Persist(_handle);
        }
    }
}
