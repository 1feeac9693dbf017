using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace Obrotro.ObtaNo.Alerts.Internal
{
    /// <summary>
    /// Represents a wrapper class for a window station handle.
    /// </summary>
    internal class SafeWindowStationHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SafeWindowStationHandle"/> class with default properties.
        /// </summary>
        public SafeWindowStationHandle()
            : base(true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SafeWindowStationHandle"/> class with the specified ownership attribute.
        /// </summary>
        /// <param name="ownsHandle"><b>true</b> to release the handle during the finalization phase; otherwise, <b>false</b>.</param>
        internal SafeWindowStationHandle(bool ownsHandle)
            : base(ownsHandle)
        {
        }

        /// <summary>
        /// When overridden in a derived class, executes the code required to free the handle.
        /// </summary>
        /// <returns><b>true</b> if the handle is released successfully; otherwise, <b>false</b>.</returns>
        protected override bool ReleaseHandle()
        {
            // Runs at most once, through Close, Dispose or finalization, and only for an owned
            // handle that is not 0 or -1. Unowned instances never get here, so a window station
            // handle the system lends out is not closed by this wrapper.
            return NativeMethods.CloseWindowStation(handle);
        }
    }

    /// <summary>
    /// Represents a wrapper class for an unowned window station handle.
    /// </summary>
    internal sealed class SafeWindowStationHandleUnowned : SafeWindowStationHandle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SafeWindowStationHandle"/> class with ownership set to <b>false</b>.
        /// </summary>
        public SafeWindowStationHandleUnowned()
            : base(false)
        {
        }
    }
}
