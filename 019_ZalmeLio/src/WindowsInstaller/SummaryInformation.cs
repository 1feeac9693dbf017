using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;

namespace ZalmeLio.WindowsInstaller
{
    /// <summary>
    /// Wraps a summary information handle that this object owns. Reads and writes are limited to
    /// the ids in PropertyDataTypes and the types listed for them. Setters change only the open
    /// handle until Commit succeeds.
    /// </summary>
    public sealed class SummaryInformation : IDisposable
    {
        /// <summary>
        /// Fixed table mapping each id to its type. Every getter and setter rejects an id missing
        /// from it with ArgumentOutOfRangeException.
        /// </summary>
        private static readonly Dictionary<SummaryPropertyId, NativeMethods.VARENUM> PropertyDataTypes;

        private IntPtr _handle;
        private bool _disposed;

        static SummaryInformation()
        {
            // Initialize the dictionary.  This is a mapping of [PID ->
            // Data Type] for the msi-defined summary information
            // properties.
            PropertyDataTypes = new Dictionary<SummaryPropertyId, NativeMethods.VARENUM>();
            // Dictionary.Add throws on a repeated key, so listing an id twice makes the type
            // initializer fail and the whole class unusable. CodePage is the only VT_I2 entry; the
            // integer getter and setter accept it alongside the VT_I4 ids.
            PropertyDataTypes.Add(SummaryPropertyId.CodePage, NativeMethods.VARENUM.VT_I2);
            PropertyDataTypes.Add(SummaryPropertyId.Title, NativeMethods.VARENUM.VT_LPSTR);
            PropertyDataTypes.Add(SummaryPropertyId.Subject, NativeMethods.VARENUM.VT_LPSTR);
            PropertyDataTypes.Add(SummaryPropertyId.Author, NativeMethods.VARENUM.VT_LPSTR);
            PropertyDataTypes.Add(SummaryPropertyId.Keywords, NativeMethods.VARENUM.VT_LPSTR);
            PropertyDataTypes.Add(SummaryPropertyId.Comments, NativeMethods.VARENUM.VT_LPSTR);
            PropertyDataTypes.Add(SummaryPropertyId.Template, NativeMethods.VARENUM.VT_LPSTR);
            PropertyDataTypes.Add(SummaryPropertyId.LastAuthor, NativeMethods.VARENUM.VT_LPSTR);
            PropertyDataTypes.Add(SummaryPropertyId.RevisionNumber, NativeMethods.VARENUM.VT_LPSTR);
            PropertyDataTypes.Add(SummaryPropertyId.LastPrinted, NativeMethods.VARENUM.VT_FILETIME);
            PropertyDataTypes.Add(SummaryPropertyId.CreationTime, NativeMethods.VARENUM.VT_FILETIME);
            PropertyDataTypes.Add(SummaryPropertyId.LastSaveTime, NativeMethods.VARENUM.VT_FILETIME);
            PropertyDataTypes.Add(SummaryPropertyId.PageCount, NativeMethods.VARENUM.VT_I4);
            PropertyDataTypes.Add(SummaryPropertyId.WordCount, NativeMethods.VARENUM.VT_I4);
            PropertyDataTypes.Add(SummaryPropertyId.CharacterCount, NativeMethods.VARENUM.VT_I4);
            PropertyDataTypes.Add(SummaryPropertyId.ApplicationName, NativeMethods.VARENUM.VT_LPSTR);
            PropertyDataTypes.Add(SummaryPropertyId.Security, NativeMethods.VARENUM.VT_I4);
        }

        /// <summary>
        /// Takes ownership: the handle is closed by Dispose or by the finalizer.
        /// </summary>
        internal SummaryInformation(IntPtr handle)
        {
            _handle = handle;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the object is 
        /// reclaimed by garbage collection.
        /// </summary>
        ~SummaryInformation()
        {
            // Do not re-create Dispose().
            Dispose(false);
        }

        /// <summary>
        /// Closes the <see cref="SummaryInformation"/> object.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Closes the <see cref="SummaryInformation"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the managed handle for this <see cref="SummaryInformation"/> object.
        /// </summary>
        /// <remarks>Exercise caution when using the returned handle.  You must handle
        /// all situations where another party disposes this <see cref="SummaryInformation"/> object.
        /// </remarks>
        public IntPtr Handle
        {
            get
            {
                // Returns IntPtr.Zero after disposal, without a disposal check.
                return _handle;
            }
        }

        /// <summary>
        /// Gets the number of property streams in the summary information stream.
        /// </summary>
        public int PropertyCount
        {
            get
            {
                CheckDisposed();

                int propertyCount;
                int result = NativeMethods.MsiSummaryInfoGetPropertyCount(_handle, out propertyCount);
                if (result != 0)
                {
                    throw new Win32Exception(result);
                }

                return propertyCount;
            }
        }

        /// <summary>
        /// Reads a summary information stream property as an integer.
        /// </summary>
        /// <param name="propertyId">The identifier of the property to return.</param>
        /// <returns>Returns an integer.</returns>
        /// <remarks>Only summary information properties be retrieved.</remarks>
        public int GetPropertyValueInteger(SummaryPropertyId propertyId)
        {
            // Verify that the requested property id and return type are valid.
            if (!CheckPropertyIdAndType(propertyId, NativeMethods.VARENUM.VT_I2) &&
                !CheckPropertyIdAndType(propertyId, NativeMethods.VARENUM.VT_I4))
            {
                throw new ArgumentOutOfRangeException(nameof(propertyId));
            }

            // In every getter and setter the id is checked before disposal. A disposed object
            // given an unknown id therefore throws ArgumentOutOfRangeException, not
            // ObjectDisposedException.
            CheckDisposed();

            int variantType = (int)NativeMethods.VARENUM.VT_UNKNOWN;
            int integerValue = 0;
            FILETIME fileTimeValue;
            // Starts with an empty builder and a length of zero, because integer and time values
            // need no string buffer.
            StringBuilder stringBuilder = new StringBuilder(null);
            int stringLength = 0;

            // The native call fills all three outputs, but only the one matching variantType holds
            // the value.
            int result = NativeMethods.MsiSummaryInfoGetProperty(_handle, (int)propertyId,
                                        out variantType, out integerValue, out fileTimeValue,
                                        stringBuilder, ref stringLength);

            if (result != 0)
            {
                throw new Win32Exception(result);
            }

            // Sanity check the value type.
            if ((variantType != (int)NativeMethods.VARENUM.VT_I2) && (variantType != (int)NativeMethods.VARENUM.VT_I4))
            {
                // Any stored type other than VT_I2 or VT_I4 is rejected here, even for an id that
                // passed the table check.
                throw new InvalidOperationException();
            }

            return integerValue;
        }

        /// <summary>
        /// Reads a summary information stream property as a string.
        /// </summary>
        /// <param name="propertyId">The identifier of the property to return.</param>
        /// <returns>Returns a string value as an object.</returns>
        /// <remarks>Only summary information properties be retrieved.</remarks>
        public string GetPropertyValueString(SummaryPropertyId propertyId)
        {
            // Verify that the requested property id and return type are valid.
            if (!CheckPropertyIdAndType(propertyId, NativeMethods.VARENUM.VT_LPSTR))
            {
                throw new ArgumentOutOfRangeException(nameof(propertyId));
            }

            CheckDisposed();

            int variantType = (int)NativeMethods.VARENUM.VT_UNKNOWN;
            int integerValue = 0;
            FILETIME fileTimeValue;
            StringBuilder stringBuilder = new StringBuilder(null);
            int stringLength = 0;

            int result = NativeMethods.MsiSummaryInfoGetProperty(_handle, (int)propertyId,
                                        out variantType, out integerValue, out fileTimeValue,
                                        stringBuilder, ref stringLength);

            // The first call passes an empty buffer, so a non-empty value returns 234 with
            // stringLength set to its length without the terminator.
            if (result == 234) // ERROR_MORE_DATA
            {
                stringBuilder.EnsureCapacity(stringLength);
                stringLength++; // to accomadate the NULL char.

                // Repeats the call with the larger buffer. A failing result from this second call
                // falls through to the check below.
                result = NativeMethods.MsiSummaryInfoGetProperty(_handle, (int)propertyId,
                                            out variantType, out integerValue, out fileTimeValue,
                                            stringBuilder, ref stringLength);
            }

            // Covers the first call failing with a code other than 234 as well as a failing retry.
            if (result != 0)
            {
                throw new Win32Exception(result);
            }

            // Sanity check the value type.
            if (variantType != (int)NativeMethods.VARENUM.VT_LPSTR)
            {
                throw new InvalidOperationException();
            }

            // Return a value.
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reads a summary information stream property as a date and time.
        /// </summary>
        /// <param name="propertyId">The identifier of the property to return.</param>
        /// <returns>Returns a <see cref="DateTime"/> value.</returns>
        /// <remarks>Only summary information properties be retrieved.</remarks>
        public DateTime GetPropertyValueTime(SummaryPropertyId propertyId)
        {
            // Verify that the requested property id and return type are valid.
            if (!CheckPropertyIdAndType(propertyId, NativeMethods.VARENUM.VT_FILETIME))
            {
                throw new ArgumentOutOfRangeException(nameof(propertyId));
            }

            CheckDisposed();

            int variantType = (int)NativeMethods.VARENUM.VT_UNKNOWN;
            int integerValue = 0;
            FILETIME fileTimeValue;
            StringBuilder stringBuilder = new StringBuilder(null);
            int stringLength = 0;

            int result = NativeMethods.MsiSummaryInfoGetProperty(_handle, (int)propertyId,
                                        out variantType, out integerValue, out fileTimeValue,
                                        stringBuilder, ref stringLength);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }

            // Sanity check the value type.
            if (variantType != (int)NativeMethods.VARENUM.VT_FILETIME)
            {
                throw new InvalidOperationException();
            }

            // The low half goes through uint so a value with its top bit set is not sign-extended.
            // Example: a dwLowDateTime of -1 becomes 4294967295; kept as -1, it would set all 64
            // bits after the OR.
            long lowDateTime = (uint)fileTimeValue.dwLowDateTime;
            long highDateTime = fileTimeValue.dwHighDateTime;


            // Example: a high part of 1 and a low part of 5 give 4294967301 (0x100000005).
            long longDateTime = highDateTime << 32 | lowDateTime;

            // FromFileTime returns local time. The DateTime setter uses ToFileTime, which converts
            // to UTC, so a round trip keeps the same instant.
            return DateTime.FromFileTime(longDateTime);
        }

        /// <summary>
        /// Writes a summary information property as an integer.
        /// </summary>
        /// <param name="propertyId">The identifier of the property to set.</param>
        /// <param name="propertyValue">The integer value to set.</param>
        public void SetPropertyValue(SummaryPropertyId propertyId, int propertyValue)
        {
            if (!CheckPropertyIdAndType(propertyId, NativeMethods.VARENUM.VT_I2) &&
                !CheckPropertyIdAndType(propertyId, NativeMethods.VARENUM.VT_I4))
            {
                throw new ArgumentOutOfRangeException(nameof(propertyId));
            }

            CheckDisposed();

            // The native signature requires a FILETIME even for an integer value. This one stays
            // zeroed, and the string argument is null.
            FILETIME fileTimeValue = new FILETIME();

            // The type code sent comes from the table, so CodePage is written as VT_I2 and the
            // other integer ids as VT_I4.
            int result = NativeMethods.MsiSummaryInfoSetProperty(_handle, (int)propertyId,
                                        (int)PropertyDataTypes[propertyId], propertyValue,
                                        ref fileTimeValue, null);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Writes a summary information property as a string.
        /// </summary>
        /// <param name="propertyId">The identifier of the property to set.</param>
        /// <param name="propertyValue">The string value to set.</param>
        public void SetPropertyValue(SummaryPropertyId propertyId, string propertyValue)
        {
            if (!CheckPropertyIdAndType(propertyId, NativeMethods.VARENUM.VT_LPSTR))
            {
                throw new ArgumentOutOfRangeException(nameof(propertyId));
            }

            // Null is rejected, but an empty string is written as is.
            Utilities.CheckArgumentAllowEmpty(propertyValue, nameof(propertyValue));

            CheckDisposed();

            FILETIME fileTimeValue = new FILETIME();

            int result = NativeMethods.MsiSummaryInfoSetProperty(_handle, (int)propertyId,
                                        (int)PropertyDataTypes[propertyId], 0, ref fileTimeValue, propertyValue);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Writes a summary information property as a <see cref="DateTime"/> value.
        /// </summary>
        /// <param name="propertyId">The identifier of the property to set.</param>
        /// <param name="propertyValue">The <see cref="DateTime"/> value to set.</param>
        public void SetPropertyValue(SummaryPropertyId propertyId, DateTime propertyValue)
        {
            if (!CheckPropertyIdAndType(propertyId, NativeMethods.VARENUM.VT_FILETIME))
            {
                throw new ArgumentOutOfRangeException(nameof(propertyId));
            }

            CheckDisposed();

            FILETIME fileTimeValue = new FILETIME();

            // Convert the DateTime to a FILTIME format.
            long timeTicks = propertyValue.ToFileTime();

            // The int cast keeps the low 32 bits unchanged. Example: ticks of 0x100000005 give a
            // low part of 5 and a high part of 1.
            fileTimeValue.dwLowDateTime = (int)timeTicks;
            fileTimeValue.dwHighDateTime = (int)(timeTicks >> 32);

            int result = NativeMethods.MsiSummaryInfoSetProperty(_handle, (int)propertyId,
                                        (int)PropertyDataTypes[propertyId], 0, ref fileTimeValue, null);

            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Persists information to a package's summary information stream.
        /// </summary>
        public void Commit()
        {
            // Nothing set through this object reaches the package until this call succeeds.
            CheckDisposed();

            int result = NativeMethods.MsiSummaryInfoPersist(_handle);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Releases managed and unmanaged resources
        /// </summary> 
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            try
            {
                try
                {
                    // Only a non-zero handle is closed, and the finally block below zeroes it, so
                    // it is never closed twice.
                    if (_handle != IntPtr.Zero)
                    {
                        NativeMethods.MsiCloseHandle(_handle);
                    }
                }
                catch (Exception e)
                {
                    // Close failures are logged and swallowed, so Dispose never throws, including
                    // when called from the finalizer.
                    LocalDebug.WriteLine(e.ToString());
                }
            }
            finally
            {
                _handle = IntPtr.Zero;
                _disposed = true;
            }
        }

        /// <summary>
        /// Checks to see if the object has been disposed.  If it has, throws an
        /// <see cref="ObjectDisposedException"/>
        /// </summary>
        private void CheckDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Verifies a desired summary information property id
        /// and data type.
        /// </summary>
        /// <param name="propertyId">The summary information property id.</param>
        /// <param name="propertyType">The desired property data type.</param>
        /// <returns>
        /// Returns true if the specified <paramref name="propertyId"/> has the
        /// type equivalent to <paramref name="propertyType"/>; otherwise false.
        /// </returns>
        private static bool CheckPropertyIdAndType(SummaryPropertyId propertyId, NativeMethods.VARENUM propertyType)
        {
            // Only the msi-defined summary information properties are known.
            NativeMethods.VARENUM knownType = NativeMethods.VARENUM.VT_UNKNOWN;
            // On a miss, knownType stays VT_UNKNOWN, and the early return means that value is
            // never compared.
            if (!PropertyDataTypes.TryGetValue(propertyId, out knownType))
            {
                return false;
            }

            if (propertyType != knownType)
            {
                return false;
            }

            return true;
        }
    }
}
