/*
 * Declares the msi.dll entry points and the native numbers they take or return, so that managed
 * wrappers can call Windows Installer through P/Invoke. Database, view, record and summary handles
 * come back as IntPtr through out or ref parameters, and each one is released with MsiCloseHandle.
 * A typical query runs MsiDatabaseOpenView, then MsiViewExecute, then MsiViewFetch in a loop until
 * ERROR_NO_MORE_ITEMS. String outputs share one pattern: the caller passes a StringBuilder and its
 * capacity in characters, and grows the buffer and calls again when the result does not fit.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalmeLio.WindowsInstaller
{
    /// <summary>
    /// The Windows Installer functions (msi.dll) and native values that the wrappers in this
    /// namespace call. msi.dll exists on Windows only.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The loader resolves this library at the first call of any method, so a missing msi.dll
        /// only shows up then, as a DllNotFoundException.
        /// </summary>
        private const string MsiDll = "msi.dll";

        /// <summary>
        /// MsiViewFetch returns this when no rows remain, so a fetch loop ends on it instead of
        /// treating it as a failure.
        /// </summary>
        internal const int ERROR_NO_MORE_ITEMS = 259;

        /// <summary>
        /// Native code keeps only a function pointer to the handler, so the caller must hold a
        /// reference to the delegate for as long as it is registered, or the garbage collector may
        /// free it.
        /// </summary>
        internal delegate int INSTALLUI_HANDLER(IntPtr pvContext, int iMessageType, [MarshalAs(UnmanagedType.LPWStr)] string szMessage);

        /// <summary>
        /// These are the data-type codes that MsiSummaryInfoGetProperty reports in puiDataType and
        /// MsiSummaryInfoSetProperty takes in uiDataType; the numbers match the OLE VARTYPE codes.
        /// </summary>
        internal enum VARENUM
        {
            VT_EMPTY = 0,
            VT_NULL = 1,
            VT_I2 = 2,
            VT_I4 = 3,
            VT_UNKNOWN = 13,
            VT_LPSTR = 30,
            VT_FILETIME = 64
        }

        /// <summary>
        /// The message type sits in the high byte of iMessageType and the lower bits carry extra
        /// flags, so a handler masks with 0xFF000000 before comparing; for example, 0x02000030
        /// masks to INSTALLMESSAGE_WARNING.
        /// </summary>
        internal enum INSTALLMESSAGE
        {
            INSTALLMESSAGE_FATALEXIT = 0x00000000,
            INSTALLMESSAGE_ERROR = 0x01000000,
            INSTALLMESSAGE_WARNING = 0x02000000,
            INSTALLMESSAGE_USER = 0x03000000,
            INSTALLMESSAGE_INFO = 0x04000000,
            INSTALLMESSAGE_FILESINUSE = 0x05000000,
            INSTALLMESSAGE_RESOLVESOURCE = 0x06000000,
            INSTALLMESSAGE_OUTOFDISKSPACE = 0x07000000,
            INSTALLMESSAGE_ACTIONSTART = 0x08000000,
            INSTALLMESSAGE_ACTIONDATA = 0x09000000,
            INSTALLMESSAGE_PROGRESS = 0x0A000000,
            INSTALLMESSAGE_COMMONDATA = 0x0B000000,
            INSTALLMESSAGE_INITIALIZE = 0x0C000000,
            INSTALLMESSAGE_TERMINATE = 0x0D000000,
            INSTALLMESSAGE_SHOWDIALOG = 0x0E000000
        }

        /// <summary>
        /// Each bit is 1 shifted by the high byte of the matching INSTALLMESSAGE; for example,
        /// ERROR is 0x01000000, whose high byte is 1, giving 1 &lt;&lt; 1 = 2. The combined value
        /// is cast to int for dwMessageFilter and dwLogMode.
        /// </summary>
        [Flags]
        internal enum INSTALLLOGMODE
        {
            INSTALLLOGMODE_FATALEXIT = 1 << 0,
            INSTALLLOGMODE_ERROR = 1 << 1,
            INSTALLLOGMODE_WARNING = 1 << 2,
            INSTALLLOGMODE_USER = 1 << 3,
            INSTALLLOGMODE_INFO = 1 << 4,
            INSTALLLOGMODE_RESOLVESOURCE = 1 << 6,
            INSTALLLOGMODE_OUTOFDISKSPACE = 1 << 7,
            INSTALLLOGMODE_ACTIONSTART = 1 << 8,
            INSTALLLOGMODE_ACTIONDATA = 1 << 9,
            INSTALLLOGMODE_PROGRESS = 1 << 10,
            INSTALLLOGMODE_COMMONDATA = 1 << 11,
            INSTALLLOGMODE_INITIALIZE = 1 << 12,
            INSTALLLOGMODE_TERMINATE = 1 << 13,
            INSTALLLOGMODE_LOGONLYONERROR = 1 << 14
        }

        /// <summary>
        /// MsiSetInternalUI returns the previous level, so a caller can put it back after an
        /// install.
        /// </summary>
        internal enum INSTALLUILEVEL
        {
            INSTALLUILEVEL_NOCHANGE = 0,
            INSTALLUILEVEL_DEFAULT = 1,
            INSTALLUILEVEL_NONE = 2,
            INSTALLUILEVEL_BASIC = 3,
            INSTALLUILEVEL_REDUCED = 4,
            INSTALLUILEVEL_FULL = 5
        }

        /// <summary>
        /// MsiConfigureProductEx takes this type directly, while MsiQueryProductState returns a
        /// plain int that is compared after a cast; -1 means the product is not known.
        /// </summary>
        internal enum INSTALLSTATE
        {
            INSTALLSTATE_UNKNOWN = -1,
            INSTALLSTATE_ABSENT = 2,
            INSTALLSTATE_LOCAL = 3,
            INSTALLSTATE_SOURCE = 4,
            INSTALLSTATE_DEFAULT = 5
        }

        /// <summary>
        /// A database opened for writing keeps its changes only after MsiDatabaseCommit.
        /// </summary>
        internal enum MSIDBSTATE
        {
            MSIDBSTATE_ERROR = -1,
            MSIDBSTATE_READ = 0,
            MSIDBSTATE_WRITE = 1
        }

        /// <summary>
        /// MsiDatabaseIsTablePersistent returns TRUE for a stored table, FALSE for a temporary one
        /// and NONE when no such table exists.
        /// </summary>
        internal enum MSICONDITION
        {
            MSICONDITION_FALSE = 0,
            MSICONDITION_TRUE = 1,
            MSICONDITION_NONE = 2,
            MSICONDITION_ERROR = 3
        }

        /// <summary>
        /// Chooses whether MsiViewGetColumnInfo fills its record with column names or with column
        /// type codes.
        /// </summary>
        internal enum MSICOLINFO
        {
            MSICOLINFO_NAMES = 0,
            MSICOLINFO_TYPES = 1
        }

        /// <summary>
        /// MOREDATA means the column-name buffer given to MsiViewGetError was too small.
        /// </summary>
        internal enum MSIDBERROR
        {
            MSIDBERROR_INVALIDARG = -3,
            MSIDBERROR_MOREDATA = -2,
            MSIDBERROR_FUNCTIONERROR = -1,
            MSIDBERROR_NOERROR = 0
        }

        /// <summary>
        /// These modes apply to a record that was fetched from the same view; after a VALIDATE mode
        /// fails, MsiViewGetError reports the offending columns.
        /// </summary>
        internal enum MSIMODIFY
        {
            MSIMODIFY_SEEK = -1,
            MSIMODIFY_REFRESH = 0,
            MSIMODIFY_INSERT = 1,
            MSIMODIFY_UPDATE = 2,
            MSIMODIFY_ASSIGN = 3,
            MSIMODIFY_REPLACE = 4,
            MSIMODIFY_MERGE = 5,
            MSIMODIFY_DELETE = 6,
            MSIMODIFY_INSERT_TEMPORARY = 7,
            MSIMODIFY_VALIDATE = 8,
            MSIMODIFY_VALIDATE_NEW = 9,
            MSIMODIFY_VALIDATE_FIELD = 10,
            MSIMODIFY_VALIDATE_DELETE = 11
        }

        [DllImport(MsiDll)]
        internal static extern int MsiCloseHandle(IntPtr hAny);

        /// <summary>
        /// szPersist is an IntPtr rather than a string, so that either a pointer to an output path
        /// or a predefined open-mode value can be passed.
        /// </summary>
        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiOpenDatabase(string szDatabasePath, IntPtr szPersist, out IntPtr phDatabase);

        [DllImport(MsiDll)]
        internal static extern int MsiDatabaseCommit(IntPtr hDatabase);

        [DllImport(MsiDll)]
        internal static extern MSIDBSTATE MsiGetDatabaseState(IntPtr hDatabase);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiDatabaseApplyTransform(IntPtr hDatabase, string szTransformFile, int iErrorConditions);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiCreateTransformSummaryInfo(IntPtr hDatabase, IntPtr hDatabaseReference, string szTransformFile, int iErrorConditions, int iValidation);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiDatabaseGenerateTransform(IntPtr hDatabase, IntPtr hDatabaseReference, string szTransformFile, int iReserved1, int iReserved2);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiDatabaseExport(IntPtr hDatabase, string szTableName, string szFolderPath, string szFileName);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiDatabaseImport(IntPtr hDatabase, string szFolderPath, string szFileName);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiDatabaseGetPrimaryKeys(IntPtr hDatabase, string szTableName, out IntPtr phRecord);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern MSICONDITION MsiDatabaseIsTablePersistent(IntPtr hDatabase, string szTableName);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiDatabaseMerge(IntPtr hDatabase, IntPtr hDatabaseMerge, string szTableName);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiDatabaseOpenView(IntPtr hDatabase, string szQuery, out IntPtr phView);

        /// <summary>
        /// A zero uiUpdateCount opens the summary read-only; a larger value allows up to that many
        /// property updates before MsiSummaryInfoPersist.
        /// </summary>
        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiGetSummaryInformation(IntPtr hDatabase, string szDatabasePath, int uiUpdateCount, out IntPtr phSummaryInfo);

        [DllImport(MsiDll)]
        internal static extern int MsiSummaryInfoGetPropertyCount(IntPtr hSummaryInfo, out int puiPropertyCount);

        /// <summary>
        /// Only the output that matches puiDataType is meaningful. pcchValueBuf goes in as the
        /// buffer capacity and comes back as the string length, so a second call with a larger
        /// StringBuilder recovers a value that did not fit.
        /// </summary>
        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiSummaryInfoGetProperty(IntPtr hSummaryInfo, int uiProperty, out int puiDataType, out int piValue, out System.Runtime.InteropServices.ComTypes.FILETIME pftValue, StringBuilder szValueBuf, ref int pcchValueBuf);

        /// <summary>
        /// Because the FILETIME is passed by ref, a caller setting a string or integer property
        /// still passes a dummy FILETIME.
        /// </summary>
        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiSummaryInfoSetProperty(IntPtr hSummaryInfo, int uiProperty, int uiDataType, int iValue, ref System.Runtime.InteropServices.ComTypes.FILETIME pftValue, string szValue);

        [DllImport(MsiDll)]
        internal static extern int MsiSummaryInfoPersist(IntPtr hSummaryInfo);

        /// <summary>
        /// Pass IntPtr.Zero when the query has no ? markers; otherwise the record's fields fill the
        /// markers in order.
        /// </summary>
        [DllImport(MsiDll)]
        internal static extern int MsiViewExecute(IntPtr hView, IntPtr hRecord);

        /// <summary>
        /// Each successful fetch hands back a new record handle, which the caller closes before or
        /// after fetching the next one.
        /// </summary>
        [DllImport(MsiDll)]
        internal static extern int MsiViewFetch(IntPtr hView, ref IntPtr phRecord);

        [DllImport(MsiDll)]
        internal static extern int MsiViewModify(IntPtr hView, MSIMODIFY eModifyMode, IntPtr hRecord);

        /// <summary>
        /// Resets the view so it can be executed again; the view handle itself still needs
        /// MsiCloseHandle.
        /// </summary>
        [DllImport(MsiDll)]
        internal static extern int MsiViewClose(IntPtr hView);

        [DllImport(MsiDll)]
        internal static extern int MsiViewGetColumnInfo(IntPtr hView, MSICOLINFO eColumnInfo, out IntPtr phRecord);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern MSIDBERROR MsiViewGetError(IntPtr hView, StringBuilder szColumnNameBuffer, ref int pcchBuf);

        /// <summary>
        /// Unlike most entry points here, this returns IntPtr.Zero on failure instead of an error
        /// code.
        /// </summary>
        [DllImport(MsiDll)]
        internal static extern IntPtr MsiCreateRecord(int cParams);

        [DllImport(MsiDll)]
        internal static extern int MsiRecordGetFieldCount(IntPtr hRecord);

        /// <summary>
        /// The native return is a 4-byte Win32 BOOL, which this attribute marshals to bool.
        /// </summary>
        [DllImport(MsiDll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool MsiRecordIsNull(IntPtr hRecord, int iField);

        [DllImport(MsiDll)]
        internal static extern int MsiRecordDataSize(IntPtr hRecord, int iField);

        /// <summary>
        /// A null field reads as int.MinValue, so MsiRecordIsNull is the way to tell null from a
        /// stored value.
        /// </summary>
        [DllImport(MsiDll)]
        internal static extern int MsiRecordGetInteger(IntPtr hRecord, int iField);

        [DllImport(MsiDll)]
        internal static extern int MsiRecordSetInteger(IntPtr hRecord, int iField, int iValue);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiRecordGetString(IntPtr hRecord, int iField, StringBuilder szValueBuf, ref int pcchValueBuf);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiRecordSetString(IntPtr hRecord, int iField, string szValue);

        /// <summary>
        /// pcbDataBuf goes in as the buffer size in bytes and comes back as the number of bytes
        /// read; repeated calls read the stream in chunks until zero bytes come back.
        /// </summary>
        [DllImport(MsiDll)]
        internal static extern int MsiRecordReadStream(IntPtr hRecord, int iField, IntPtr szDataBuf, ref int pcbDataBuf);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiRecordSetStream(IntPtr hRecord, int iField, string szFilePath);

        [DllImport(MsiDll)]
        internal static extern int MsiRecordClearData(IntPtr hRecord);

        [DllImport(MsiDll)]
        internal static extern INSTALLUILEVEL MsiSetInternalUI(INSTALLUILEVEL dwUILevel, IntPtr phWnd);

        /// <summary>
        /// Returns the previously installed handler, so the caller can restore it afterwards.
        /// </summary>
        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern INSTALLUI_HANDLER MsiSetExternalUI(INSTALLUI_HANDLER puiHandler, int dwMessageFilter, IntPtr pvContext);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiEnableLog(int dwLogMode, string szLogFile, int dwLogAttributes);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiInstallProduct(string szPackagePath, string szCommandLine);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiConfigureProductEx(string szProduct, int iInstallLevel, INSTALLSTATE eInstallState, string szCommandLine);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiQueryProductState(string szProduct);

        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        internal static extern int MsiGetProductInfo(string szProduct, string szProperty, StringBuilder lpValueBuf, ref int pcchValueBuf);
    }
}
