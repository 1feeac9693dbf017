/*
 * Wraps a Windows Installer database handle. The constructor is private, so the static Open
 * overloads are the only way to get an instance, and each one goes through InternalOpen, which
 * either stores the native handle or disposes the half-built object and rethrows. Each operation
 * checks for disposal, calls one Msi* function with the handle and turns a nonzero return code
 * into a Win32Exception carrying that code. Dispose, Close and the finalizer all end in
 * Dispose(bool), which closes the handle once.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace ZalmeLio.WindowsInstaller
{
	public sealed class Database : IDisposable
	{
		/// <summary>
		/// The mode's integer value is passed as the pointer-sized persist argument, not as a
		/// pointer to a string.
		/// </summary>
		public static Database Open(string filePath, DatabaseOpenMode openMode)
		{
			Utilities.CheckArgument(filePath, "filePath");
			Database database = new Database();
			database.InternalOpen(filePath, new IntPtr((int)openMode));
			return database;
		}
		public static Database Open(string filePath, DatabaseOpenMode openMode, bool patchFile)
		{
			Utilities.CheckArgument(filePath, "filePath");
			// Setting patchFile adds 16 to the mode value, so a mode of 1 is sent as 17; without
			// it the mode goes through unchanged.
			IntPtr persist = (patchFile ? new IntPtr((int)openMode + 16) : new IntPtr((int)openMode));
			Database database = new Database();
			database.InternalOpen(filePath, persist);
			return database;
		}
		/// <summary>
		/// This overload passes a second file path as the persist argument, so the path is first
		/// copied into unmanaged memory as a UTF-16 string.
		/// </summary>
		public static Database Open(string filePath, string persistFilePath)
		{
			Utilities.CheckArgument(filePath, "filePath");
			Utilities.CheckArgument(persistFilePath, "persistFilePath");
			IntPtr persistFilePathPtr = IntPtr.Zero;
			Database result;
			try
			{
				persistFilePathPtr = Marshal.StringToHGlobalUni(persistFilePath);
				Database database = new Database();
				database.InternalOpen(filePath, persistFilePathPtr);
				result = database;
			}
			finally
			{
				// The unmanaged copy is freed whether the open succeeded or threw.
				if (persistFilePathPtr != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(persistFilePathPtr);
					persistFilePathPtr = IntPtr.Zero;
				}
			}
			return result;
		}
		~Database()
		{
			this.Dispose(false);
		}
		/// <summary>
		/// Close is another name for Dispose; calling either a second time has no further effect.
		/// </summary>
		public void Close()
		{
			this.Dispose();
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Handle is not guarded by CheckDisposed and returns IntPtr.Zero after disposal. Other
		/// instances read it when this database is passed to them as a reference or merge database.
		/// </summary>
		public IntPtr Handle
		{
			get
			{
				return this._handle;
			}
		}
		public void ApplyTransform(string transformFilePath, TransformError errorConditions)
		{
			Utilities.CheckArgument(transformFilePath, "transformFilePath");
			this.CheckDisposed();
			int errorCode = NativeMethods.MsiDatabaseApplyTransform(this._handle, transformFilePath, (int)errorConditions);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
		public void CreateTransformSummaryInformation(Database referenceDatabase, string transformFilePath, TransformError errorConditions, TransformValidate validation)
		{
			Utilities.CheckArgument(referenceDatabase, "referenceDatabase");
			Utilities.CheckArgument(transformFilePath, "transformFilePath");
			this.CheckDisposed();
			int errorCode = NativeMethods.MsiCreateTransformSummaryInfo(this._handle, referenceDatabase.Handle, transformFilePath, (int)errorConditions, (int)validation);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
		public void Export(string tableName, string folderPath, string fileName)
		{
			Utilities.CheckArgument(tableName, "tableName");
			Utilities.CheckArgument(folderPath, "folderPath");
			Utilities.CheckArgument(fileName, "fileName");
			this.CheckDisposed();
			int errorCode = NativeMethods.MsiDatabaseExport(this._handle, tableName, folderPath, fileName);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
		public void GenerateTransform(Database referenceDatabase, string transformFilePath)
		{
			Utilities.CheckArgument(referenceDatabase, "referenceDatabase");
			Utilities.CheckArgument(transformFilePath, "transformFilePath");
			this.CheckDisposed();
			int errorCode = NativeMethods.MsiDatabaseGenerateTransform(this._handle, referenceDatabase.Handle, transformFilePath, 0, 0);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
		public DatabaseState State
		{
			get
			{
				this.CheckDisposed();
				// Error is the only state that throws, with code 6. Any other value is cast
				// straight to DatabaseState, so the two enums have to keep the same numeric
				// values.
				NativeMethods.MSIDBSTATE databaseState = NativeMethods.MsiGetDatabaseState(this._handle);
				if (databaseState == NativeMethods.MSIDBSTATE.MSIDBSTATE_ERROR)
				{
					throw new Win32Exception(6);
				}
				return (DatabaseState)databaseState;
			}
		}
		public string[] GetPrimaryKeys(string tableName)
		{
			Utilities.CheckArgument(tableName, "tableName");
			this.CheckDisposed();
			IntPtr hRecord = IntPtr.Zero;

			string[] primaryKeys;
			try
			{
				int errorCode = NativeMethods.MsiDatabaseGetPrimaryKeys(this._handle, tableName, out hRecord);
				if (errorCode != 0)
				{
					throw new Win32Exception(errorCode);
				}
				// The finally block below closes hRecord after the strings have been read, and
				// also when reading them throws.
				using (Record record = new Record(hRecord, false))
				{
					primaryKeys = record.ToStringArray(1);
				}
			}
			finally
			{
				if (hRecord != IntPtr.Zero)
				{
					NativeMethods.MsiCloseHandle(hRecord);
					hRecord = IntPtr.Zero;
				}
			}
			return primaryKeys;
		}
		public void Import(string folderPath, string fileName)
		{
			Utilities.CheckArgument(folderPath, "folderPath");
			Utilities.CheckArgument(fileName, "fileName");
			this.CheckDisposed();
			int errorCode = NativeMethods.MsiDatabaseImport(this._handle, folderPath, fileName);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
		public Condition IsTablePersistent(string tableName)
		{
			Utilities.CheckArgument(tableName, "tableName");
			this.CheckDisposed();
			// As with State, only the error value throws code 6; every other value is cast
			// directly to Condition.
			NativeMethods.MSICONDITION tablePersistence = NativeMethods.MsiDatabaseIsTablePersistent(this._handle, tableName);
			if (tablePersistence == NativeMethods.MSICONDITION.MSICONDITION_ERROR)
			{
				throw new Win32Exception(6);
			}
			return (Condition)tablePersistence;
		}
		public void Merge(Database mergeDatabase, string tableName)
		{
			Utilities.CheckArgument(mergeDatabase, "mergeDatabase");
			Utilities.CheckArgument(tableName, "tableName");
			this.CheckDisposed();
			int errorCode = NativeMethods.MsiDatabaseMerge(this._handle, mergeDatabase.Handle, tableName);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
		public SummaryInformation OpenSummaryInformation(bool writable)
		{
			this.CheckDisposed();
			IntPtr hSummaryInfo = IntPtr.Zero;
			SummaryInformation result;
			try
			{
				// No path is given, so the call reads this open database. A writable request
				// passes int.MaxValue and a read-only request passes 0.
				int errorCode = NativeMethods.MsiGetSummaryInformation(this._handle, null, writable ? 2147483647 : 0, out hSummaryInfo);
				if (errorCode != 0)
				{
					throw new Win32Exception(errorCode);
				}
				result = new SummaryInformation(hSummaryInfo);
			}
			catch (Exception)
			{
				// If anything fails, including the SummaryInformation constructor, a handle
				// already obtained is closed before the exception is rethrown. On success the
				// handle stays open for the returned object.
				if (hSummaryInfo != IntPtr.Zero)
				{
					NativeMethods.MsiCloseHandle(hSummaryInfo);
					hSummaryInfo = IntPtr.Zero;
				}
				throw;
			}
			return result;
		}
		public View OpenView(string query)
		{
			Utilities.CheckArgument(query, "query");
			this.CheckDisposed();
			IntPtr hView = IntPtr.Zero;
			View result;
			try
			{
				int errorCode = NativeMethods.MsiDatabaseOpenView(this._handle, query, out hView);
				if (errorCode != 0)
				{
					throw new Win32Exception(errorCode);
				}
				// From here on the View holds hView. The catch below closes it only if this
				// constructor throws.
				result = new View(hView);
			}
			catch (Exception)
			{
				if (hView != IntPtr.Zero)
				{
					NativeMethods.MsiCloseHandle(hView);
					hView = IntPtr.Zero;
				}
				throw;
			}
			return result;
		}
		public void Commit()
		{
			this.CheckDisposed();
			int errorCode = NativeMethods.MsiDatabaseCommit(this._handle);
			if (errorCode != 0)
			{
				throw new Win32Exception(errorCode);
			}
		}
		private Database()
		{
		}
		/// <summary>
		/// A failure leaves the object disposed before the exception propagates, so no Open
		/// overload returns an instance after a nonzero open result.
		/// </summary>
		private void InternalOpen(string filePath, IntPtr persist)
		{
			try
			{
				int errorCode = NativeMethods.MsiOpenDatabase(filePath, persist, out this._handle);
				if (errorCode != 0)
				{
					throw new Win32Exception(errorCode);
				}
			}
			catch (Exception)
			{
				this.Dispose();
				throw;
			}
		}
		/// <summary>
		/// The disposing argument is not consulted, so the explicit and finalizer paths do the same
		/// work. An exception from closing is only traced. The finally block still clears the
		/// handle and sets the flag, so a failed close is not retried.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (this._disposed)
			{
				return;
			}
			try
			{
				try
				{
					if (this._handle != IntPtr.Zero)
					{
						NativeMethods.MsiCloseHandle(this._handle);
					}
				}
				catch (Exception ex)
				{
					LocalDebug.WriteLine(ex.ToString());
				}
			}
			finally
			{
				this._handle = IntPtr.Zero;
				this._disposed = true;
			}
		}
		/// <summary>
		/// Each method that calls into the database starts with this guard. The exception names the
		/// runtime type, which is Database.
		/// </summary>
		private void CheckDisposed()
		{
			if (this._disposed)
			{
				throw new ObjectDisposedException(base.GetType().Name);
			}
		}
		private IntPtr _handle;
		private bool _disposed;
	}
}
