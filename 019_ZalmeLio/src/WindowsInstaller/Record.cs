using System;
using System.Runtime.InteropServices;
using System.Text;
using System.ComponentModel;

namespace ZalmeLio.WindowsInstaller
{
    /// <summary>
    /// Wraps one native record handle and closes it on dispose only when _closeHandle is set.
    /// </summary>
    public sealed class Record : IDisposable
    {
        private IntPtr _handle;
        private bool _disposed = false;
        /// <summary>
        /// False when the handle is borrowed from a caller that closes it itself, as
        /// View.GetColumnInformation does. Dispose then leaves the handle open.
        /// </summary>
        private bool _closeHandle = true;

        /// <summary>
        /// Creates and initializes an <see cref="Record"/> structure.
        /// </summary>
        /// <param name="fieldCount">The number of fields the record will contain.</param>
        public Record(int fieldCount)
        {
            _handle = NativeMethods.MsiCreateRecord(fieldCount);
            // The create call returns only a handle, so a zero handle is reported as code 8.
            if (_handle == IntPtr.Zero)
            {
                throw new Win32Exception(8); // ERROR_NOT_ENOUGH_MEMORY
            }
        }

        /// <summary>
        /// Initializes a <see cref="Record"/> object.
        /// </summary>
        /// <param name="handle">Handle returned by MSI with a record allocated.</param>
        internal Record(IntPtr handle, bool takeOwnership)
        {
            _handle = handle;
            // With takeOwnership false, closing is left to the caller, but the handle is still
            // used until this object is disposed.
            _closeHandle = takeOwnership;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the object is 
        /// reclaimed by garbage collection.
        /// </summary>
        ~Record()
        {
            // Do not re-create Dispose().
            Dispose(false);
        }

        /// <summary>
        /// Closes the <see cref="Record"/> object.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Closes the <see cref="Record"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once the handle is released the finalizer has nothing left to do, so it is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the managed handle for this <see cref="Record"/> object.
        /// </summary>
        /// <remarks>Exercise caution when using the returned handle.  You must handle
        /// all situations where another party disposes this <see cref="Record"/> object.
        /// </remarks>
        public IntPtr Handle
        {
            get
            {
                // Returns IntPtr.Zero after disposal and never throws ObjectDisposedException.
                return _handle;
            }
        }

        /// <summary>
        /// Determines whether a record field is null.
        /// </summary>
        /// <param name="fieldIndex">Index of the field.</param>
        /// <returns><see langword="true"/> if the field is null; otherwise <see langword="false"/>.</returns>
        public bool IsNull(int fieldIndex)
        {
            CheckDisposed();

            return NativeMethods.MsiRecordIsNull(_handle, fieldIndex);
        }

        /// <summary>
        /// Gets the integer value of a record field.
        /// </summary>
        /// <param name="fieldIndex">Index of the field.</param>
        /// <returns>The integer value of the field.</returns>
        public int GetInteger(int fieldIndex)
        {
            CheckDisposed();

            // A null field is rejected here before the read, so the int.MinValue check below only
            // catches fields that hold non-integer data.
            if (NativeMethods.MsiRecordIsNull(_handle, fieldIndex))
            {
                throw new InvalidOperationException();
            }

            int value = NativeMethods.MsiRecordGetInteger(_handle, fieldIndex);
            // int.MinValue is the "no integer" marker, so this overload can never return
            // int.MinValue itself.
            if (value == int.MinValue)
            {
                // The field does not hold an integer.
                throw new InvalidOperationException();
            }

            return value;
        }

        /// <summary>
        /// Gets the integer value of a record field, or a default value if the field holds no integer.
        /// </summary>
        /// <param name="fieldIndex">Index of the field.</param>
        /// <param name="defaultValue">The value returned when the field holds no integer.</param>
        /// <returns>The integer value of the field, or <paramref name="defaultValue"/>.</returns>
        public int GetInteger(int fieldIndex, int defaultValue)
        {
            CheckDisposed();

            int value = NativeMethods.MsiRecordGetInteger(_handle, fieldIndex);
            // There is no null check here. Any field that reads back as int.MinValue, and only
            // such a field, yields defaultValue.
            return (value == int.MinValue) ? defaultValue : value;
        }

        /// <summary>
        /// Gets the string value of a record field.
        /// </summary>
        /// <param name="fieldIndex">Index of the field.</param>
        /// <returns>The string value of the field.</returns>
        public string GetString(int fieldIndex)
        {
            CheckDisposed();

            if (NativeMethods.MsiRecordIsNull(_handle, fieldIndex))
            {
                throw new InvalidOperationException();
            }

            // Unlike GetString(int, string), a null field throws here. An empty non-null field
            // still returns string.Empty.
            return ReadFieldString(fieldIndex);
        }

        /// <summary>
        /// Gets the string value of a record field, or a default value if the field is null.
        /// </summary>
        /// <param name="fieldIndex">Index of the field.</param>
        /// <param name="defaultValue">The value returned when the field is null.</param>
        /// <returns>The string value of the field, or <paramref name="defaultValue"/>.</returns>
        public string GetString(int fieldIndex, string defaultValue)
        {
            CheckDisposed();

            if (NativeMethods.MsiRecordIsNull(_handle, fieldIndex))
            {
                return defaultValue;
            }

            return ReadFieldString(fieldIndex);
        }

        /// <summary>
        /// Reads bytes from a stream field of the record.
        /// </summary>
        /// <param name="fieldIndex">Index of the field.</param>
        /// <param name="buffer">The buffer receiving the data.</param>
        /// <param name="offset">The offset in <paramref name="buffer"/> at which to store the data.</param>
        /// <param name="count">The maximum number of bytes to read.</param>
        /// <returns>The number of bytes read.</returns>
        public int ReadStream(int fieldIndex, byte[] buffer, int offset, int count)
        {
            // The cast selects the object overload, so only null is rejected and an empty array
            // passes.
            Utilities.CheckArgument((object)buffer, nameof(buffer));

            CheckDisposed();

            IntPtr nativeBuffer = IntPtr.Zero;
            try
            {
                // With count zero, no native buffer is allocated and a zero pointer goes to the
                // native call. Whatever it writes to bytesRead is returned without copying
                // anything.
                bool copyData = (buffer != null) && (count != 0);
                if (copyData)
                {
                    nativeBuffer = Marshal.AllocHGlobal(count);
                }

                // On the way in this is the capacity of the native buffer. On the way out it is
                // the number of bytes read, which is all that gets copied and returned.
                int bytesRead = count;
                int result = NativeMethods.MsiRecordReadStream(_handle, fieldIndex, nativeBuffer, ref bytesRead);
                if (result != 0)
                {
                    throw new Win32Exception(result);
                }

                if (copyData)
                {
                    // Copies only bytesRead bytes. offset plus bytesRead must fit in buffer, or
                    // Marshal.Copy throws.
                    Marshal.Copy(nativeBuffer, buffer, offset, bytesRead);
                }

                return bytesRead;
            }
            finally
            {
                // Runs on both success and failure, so the native buffer is freed even when the
                // read throws.
                if (nativeBuffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(nativeBuffer);
                    nativeBuffer = IntPtr.Zero;
                }
            }
        }
        
        /// <summary>
        /// Sets the record fields.
        /// </summary>
        /// <param name="fieldIndex">Index of the field to set.</param>
        /// <param name="fieldValue">Integer field value (use MSI_NULL to clear field to null).</param>
        public void SetInteger(int fieldIndex, int fieldValue)
        {
            CheckDisposed();

            int result = NativeMethods.MsiRecordSetInteger(_handle, fieldIndex, fieldValue);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Sets the record fields.
        /// </summary>
        /// <param name="fieldIndex">Index of the field to set.</param>
        /// <param name="filePath">The path of the file to stream into the record.</param>
        public void SetStream(int fieldIndex, string filePath)
        {
            CheckDisposed();

            int result = NativeMethods.MsiRecordSetStream(_handle, fieldIndex, filePath);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Sets the record fields.
        /// </summary>
        /// <param name="fieldIndex">Index of the field to set.</param>
        /// <param name="fieldValue">String field value.</param>
        public void SetString(int fieldIndex, string fieldValue)
        {
            CheckDisposed();

            int result = NativeMethods.MsiRecordSetString(_handle, fieldIndex, fieldValue);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Gets the current size of the data in the indicated field of a handle.
        /// </summary>
        /// <param name="fieldIndex">Index of the field.</param>
        /// <returns>Number of characters in the string.</returns>
        public int GetDataSize(int fieldIndex)
        {
            CheckDisposed();

            return NativeMethods.MsiRecordDataSize(_handle, fieldIndex);
        }

        /// <summary>
        /// Clears a record of any non-persistent data.
        /// </summary>
        public void ClearData()
        {
            CheckDisposed();

            int result = NativeMethods.MsiRecordClearData(_handle);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Gets the number of fields that the <see cref="Record"/> object contains.
        /// </summary>
        public int FieldCount
        {
            get
            {
                CheckDisposed();

                int result = NativeMethods.MsiRecordGetFieldCount(_handle);
                // -1 is how the native call reports a bad handle, so it is mapped to code 6.
                if (result == -1)
                {
                    throw new Win32Exception(6); // ERROR_INVALID_HANDLE
                }

                return result;
            }
        }

        internal string[] ToStringArray(int startIndex)
        {
            // FieldCount is the highest 1-based field index, so the range startIndex..FieldCount
            // holds FieldCount + 1 - startIndex entries. Example: 3 fields read from index 1 give
            // 3 entries; read from index 0 they give 4.
            int count = (this.FieldCount + 1) - startIndex;
            string[] result = new string[count];

            for (int realLoop = 0; realLoop < count; realLoop++)
            {
                // Conver the real loop index into the array into the MSI index
                // for the record.
                int msiIndex = realLoop + startIndex;

                // Null fields become string.Empty, so a null field and an empty field cannot be
                // told apart in the result.
                result[realLoop] = this.IsNull(msiIndex) ? string.Empty : this.GetString(msiIndex);
            }

            return result;
        }

        /// <summary>
        /// Reads the string data of a non-null field.
        /// </summary>
        /// <param name="fieldIndex">Index of the field.</param>
        /// <returns>The string value of the field.</returns>
        private string ReadFieldString(int fieldIndex)
        {
            int length = NativeMethods.MsiRecordDataSize(_handle, fieldIndex);
            // A zero size returns string.Empty without a second native call.
            if (length == 0)
            {
                return string.Empty;
            }

            // Example: a 5-character value gets a builder and a length of 6.
            length++; // Increment for the terminating NULL.
            StringBuilder buffer = new StringBuilder(length);

            int result = NativeMethods.MsiRecordGetString(_handle, fieldIndex, buffer, ref length);
            if (result == 234) // ERROR_MORE_DATA
            {
                length++; // Increment for the terminating NULL.
                buffer = new StringBuilder(length);
                result = NativeMethods.MsiRecordGetString(_handle, fieldIndex, buffer, ref length);
            }

            if (result != 0)
            {
                throw new Win32Exception(result);
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Releases managed and unmanaged resources
        /// </summary> 
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // This guard makes Dispose repeatable and keeps the finalizer from closing a handle
            // that is already closed.
            if (_disposed)
            {
                return;
            }

            try
            {
                try
                {
                    // Borrowed handles (_closeHandle false) are never closed here.
                    if (_closeHandle && (_handle != IntPtr.Zero))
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
                // Reset even if closing threw, so the same handle is never closed twice.
                _handle = IntPtr.Zero;
                _closeHandle = false;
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
    }
}
