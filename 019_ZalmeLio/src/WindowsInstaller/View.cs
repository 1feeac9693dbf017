using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;

namespace ZalmeLio.WindowsInstaller
{
    /// <summary>
    /// Wraps a view handle that this object owns. Rows from Execute are fetched lazily through the
    /// returned enumerable, and the view holds one result set at a time.
    /// </summary>
    public sealed class View : IDisposable
    {
        private IntPtr _handle;
        private IntPtr _executeHandle;
        private bool _disposed;

        internal View(IntPtr handle)
        {
            _handle = handle;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the object is 
        /// reclaimed by garbage collection.
        /// </summary>
        ~View()
        {
            // Do not re-create Dispose().
            Dispose(false);
        }

        /// <summary>
        /// Closes the <see cref="View"/> object.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Closes the <see cref="View"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the managed handle for this <see cref="View"/> object.
        /// </summary>
        /// <remarks>Exercise caution when using the returned handle.  You must handle
        /// all situations where another party disposes this <see cref="View"/> object.
        /// </remarks>
        public IntPtr Handle
        {
            get
            {
                return _handle;
            }
        }

        /// <summary>
        /// Executes a database query.
        /// </summary>
        /// <returns>Returns an <see cref="IEnumerable"/>, where each member is a <see cref="Record"/>.</returns>
        public IEnumerable Execute()
        {
            CheckDisposed();

            // Same as Execute with no parameters.
            return this.InternalExecute(null);
        }

        /// <summary>
        /// Executes a database query using the given parameters.
        /// </summary>
        /// <param name="queryParams">Parameters to replace each (non-escaped) "?" in the query.</param>
        /// <returns>Returns an <see cref="IEnumerable"/>, where each member is a <see cref="Record"/>.</returns>
        /// <remarks>
        /// The query parameters will be marshaled to <see cref="Record"/>
        /// structures.  Consequently, each parameter must be marshalable to a native type.
        /// </remarks>
        public IEnumerable Execute(string[] queryParams)
        {
            CheckDisposed();

            // If there are no parameters, simply run the query.
            if ((queryParams == null) || (queryParams.Length == 0))
            {
                // A null or empty array runs the query without a parameter record.
                return this.InternalExecute(null);
            }

            // Create a record of the appropriate size to store the query parameters.
            IEnumerable result;
            // The record is disposed as soon as InternalExecute returns, before any row is
            // fetched. The returned enumerable holds no reference to it.
            using (Record record = new Record(queryParams.Length))
            {
                // Set each field in the record to be the the appropriate parameter.
                int recordIndex = 1;
                // Record fields are 1-based, so queryParams[0] goes to field 1 and replaces the
                // first "?".
                foreach (string param in queryParams)
                {
                    record.SetString(recordIndex++, param);
                }

                // Run the query.
                result = this.InternalExecute(record);
            }

            return result;
        }

        /// <summary>
        /// Executes a database query using the given parameters.
        /// </summary>
        /// <param name="queryParamsRecord">Parameters to replace each (non-escaped) "?" in the query.</param>
        /// <returns>Returns an <see cref="IEnumerable"/>, where each member is a <see cref="Record"/>.</returns>
        public IEnumerable Execute(Record queryParamsRecord)
        {
            CheckDisposed();

            // The caller keeps ownership of queryParamsRecord, and null runs the query without
            // parameters.
            return this.InternalExecute(queryParamsRecord);
        }

        /// <summary>
        /// Gets the column names and types for the current view.
        /// </summary>
        public ColumnInformation[] GetColumns()
        {
            CheckDisposed();

            string[] columnNames = this.GetColumnNames();
            string[] columnTypes = this.GetColumnTypes();

            // Names and types come from two separate native calls. A length mismatch throws
            // instead of pairing the columns partially.
            if (columnNames.Length != columnTypes.Length)
            {
                throw new InvalidOperationException();
            }

            ColumnInformation[] result = new ColumnInformation[columnNames.Length];

            for (int columnIndex = 0; columnIndex < columnNames.Length; columnIndex++)
            {
                result[columnIndex] = new ColumnInformation(columnNames[columnIndex], columnTypes[columnIndex]);
            }

            return result;
        }

        /// <summary>
        /// Gets the column names for the current view.
        /// </summary>
        public string[] GetColumnNames()
        {
            CheckDisposed();

            return this.GetColumnInformation(NativeMethods.MSICOLINFO.MSICOLINFO_NAMES);
        }

        /// <summary>
        /// Gets the column type strings for the current view.
        /// </summary>
        public string[] GetColumnTypes()
        {
            CheckDisposed();

            return this.GetColumnInformation(NativeMethods.MSICOLINFO.MSICOLINFO_TYPES);
        }

        /// <summary>
        /// Returns information about errors in view processing.
        /// </summary>
        public DatabaseErrorInformation GetError()
        {
            CheckDisposed();

            // Get the length of the buffer needed.
            int length = 0;
            StringBuilder buffer = new StringBuilder(null);
            // The first call passes an empty buffer to learn the length of the detail text.
            NativeMethods.MSIDBERROR result = NativeMethods.MsiViewGetError(_handle, buffer, ref length);

            // If the result was more data, make a new length and run again.
            if ((result != NativeMethods.MSIDBERROR.MSIDBERROR_NOERROR) &&
                (result == NativeMethods.MSIDBERROR.MSIDBERROR_MOREDATA))
            {
                buffer.EnsureCapacity(length);
                length++; // Increment for the terminating NULL.

                result = NativeMethods.MsiViewGetError(_handle, buffer, ref length);
            }

            // The native error value is cast straight to DatabaseError, so the enum numbers must
            // match it. buffer holds the detail text.
            return new DatabaseErrorInformation((DatabaseError)result, buffer.ToString());
        }

        /// <summary>
        /// Modifies a view, update a fetched handle, or insert a new record.
        /// </summary>
        /// <param name="modifyMode">Type of modify operation to perform.</param>
        /// <param name="record">Record for the modification.</param>
        public void Modify(ViewModifyMode modifyMode, Record record)
        {
            Utilities.CheckArgument(record, nameof(record));

            CheckDisposed();

            // The mode value is passed unchanged, so each ViewModifyMode number must equal the
            // native mode value. The record stays owned by the caller.
            int result = NativeMethods.MsiViewModify(_handle, (NativeMethods.MSIMODIFY)modifyMode, record.Handle);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        /// <summary>
        /// Release the result set of the view, if any.
        /// </summary>
        internal void ReleaseResults()
        {
            // Zeroing the handle after closing makes repeated calls do nothing.
            if (_executeHandle != IntPtr.Zero)
            {
                NativeMethods.MsiViewClose(_executeHandle);
                _executeHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Gets information about the current view.
        /// </summary>
        /// <param name="columnInfo">The columns for which to gather information.</param>
        /// <returns>An array of column names for the view.</returns>
        private string[] GetColumnInformation(NativeMethods.MSICOLINFO columnInfo)
        {
            IntPtr recordHandle = IntPtr.Zero;
            try
            {
                int result = NativeMethods.MsiViewGetColumnInfo(_handle, columnInfo, out recordHandle);
                if (result != 0)
                {
                    throw new Win32Exception(result);
                }

                // Borrowed wrapper: its Dispose leaves the handle open, and the finally block
                // below closes it exactly once, even when ToStringArray throws.
                using (Record record = new Record(recordHandle, false))
                {
                    // Column data starts at field 1, so array index 0 holds field 1.
                    return record.ToStringArray(1);
                }
            }
            finally
            {
                if (recordHandle != IntPtr.Zero)
                {
                    NativeMethods.MsiCloseHandle(recordHandle);
                    recordHandle = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Executes a view, internaly managing resources.
        /// </summary>
        /// <param name="queryParamsRecord">Parameters to replace each (non-escaped) "?" in the query.</param>
        /// <returns>Returns an <see cref="IEnumerable"/>, where each member is a <see cref="Record"/>.</returns>
        private IEnumerable InternalExecute(Record queryParamsRecord)
        {
            // Any earlier result set is closed first, so running Execute again affects enumerators
            // from the earlier call.
            this.ReleaseResults();

            IntPtr recordHandle = (queryParamsRecord == null) ? IntPtr.Zero : queryParamsRecord.Handle;
            int result = NativeMethods.MsiViewExecute(_handle, recordHandle);
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
            _executeHandle = _handle;
            // Nothing is fetched yet. Enumerating a second time does not re-run the query.
            return new ViewGetEnumerator(this);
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
                    // The result set is released before the view handle itself is closed.
                    this.ReleaseResults();

                    if (_handle != IntPtr.Zero)
                    {
                        NativeMethods.MsiCloseHandle(_handle);
                    }
                }
                catch (Exception e)
                {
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
        /// Each GetEnumerator call returns a new ViewEnumerator over the same view, and the query
        /// is not re-run.
        /// </summary>
        private sealed class ViewGetEnumerator : IEnumerable
        {
            View _view;

            public ViewGetEnumerator(View view)
            {
                _view = view;
            }

            public IEnumerator GetEnumerator()
            {
                return new ViewEnumerator(_view);
            }
        }
    }

    /// <summary>
    /// Fetches one row per MoveNext and owns each fetched record only until the next MoveNext or
    /// Dispose.
    /// </summary>
    internal sealed class ViewEnumerator : IDisposable, IEnumerator
    {
        private View _view;
        private Record _record;
        private bool _disposed;

        public ViewEnumerator(View view)
        {
            _view = view;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the object is 
        /// reclaimed by garbage collection.
        /// </summary>
        ~ViewEnumerator()
        {
            // Do not re-create Dispose().
            Dispose(false);
        }

        /// <summary>
        /// Releases the current record and the results of the <see cref="View"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region IEnumerator Implementation

        /// <summary>
        /// Advances the enumerator to the next element of the collection, and moves that element
        /// into the current element of the enumerator.
        /// </summary>
        /// <returns><see langword="true"/> if the enumerator was successfully advanced to the next element; 
        /// <see langword="false"/> if the enumerator has passed the end of the collection.</returns>
        public bool MoveNext()
        {
            this.CheckDisposed();

            // Clean up the last record.
            if (_record != null)
            {
                // Because the previous record is disposed here, a Record taken from Current is
                // disposed on the next MoveNext. Copy its values out before advancing.
                _record.Dispose();
                _record = null;
            }

            IntPtr queryRecordHandle = IntPtr.Zero;
            try
            {
                int result = NativeMethods.MsiViewFetch(_view.Handle, ref queryRecordHandle);
                if (result != 0)
                {
                    // Normal end of the rows. Current is null at this point because it was cleared
                    // above.
                    if (result == NativeMethods.ERROR_NO_MORE_ITEMS)
                    {
                        return false;
                    }
                    else
                    {
                        throw new Win32Exception(result);
                    }
                }

                // The wrapper takes ownership, so from here on its Dispose closes the handle.
                _record = new Record(queryRecordHandle, true);
            }
            catch (Exception)
            {
                // On an exception we must make sure not to leak a record (if one was
                // allocated.  Make sure to only do this if the Record has NOT yet been
                // created.  The record cannot be created if the underlying MsiViewFetch
                // call fails.
                if ((_record == null) && (queryRecordHandle != IntPtr.Zero))
                {
                    NativeMethods.MsiCloseHandle(queryRecordHandle);
                    queryRecordHandle = IntPtr.Zero;
                }

                throw;
            }

            return true;
        }

        /// <summary>
        /// Resetting the enumerator is not supported.
        /// </summary>
        public void Reset()
        {
            // To read the rows again, call Execute again.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the current element in the collection.
        /// </summary>
        /// <returns>The current element of the collection.</returns>
        /// <remarks>
        /// <para>
        /// The current element is undefined until <see cref="MoveNext"/> has been called.
        /// </para>
        /// <para>
        /// The caller must dispose of the returned <see cref="Record"/> object.
        /// </para>
        /// </remarks>
        public object Current
        {
            get
            {
                // Null before the first MoveNext and after MoveNext returns false.
                return _record;
            }
        }

        #endregion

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
                    // On the finalizer path _record and _view are left alone, because the Record
                    // has its own finalizer.
                    if (disposing)
                    {
                        if (_record != null)
                        {
                            _record.Dispose();
                        }

                        if (_view != null)
                        {
                            _view.ReleaseResults();
                        }
                    }
                }
                catch (Exception e)
                {
                    LocalDebug.WriteLine(e.ToString());
                }
            }
            finally
            {
                _view = null;
                _record = null;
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
