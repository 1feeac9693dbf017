using System;

namespace ZalmeLio.WindowsInstaller
{
    #region Delegates

    /// <summary>
    /// A delegate for the <see cref="WindowsInstaller.InstallError"/> event.
    /// </summary>
    public delegate void InstallerMessageBoxEventHandler(object sender, InstallerMessageBoxEventArgs e);

    /// <summary>
    /// A delegate for the <see cref="WindowsInstaller.ShowInformation"/> event.
    /// </summary>
    public delegate void InstallerInformationEventHandler(object sender, InstallerInformationEventArgs e);

    /// <summary>
    /// A delegate for the progress informational events.
    /// </summary>
    public delegate void InstallerProgressEventHandler(object sender, InstallerProgressEventArgs e);

    /// <summary>
    /// A delegate for the install begin and end events.
    /// </summary>
    public delegate void InstallerEventHandler(object sender, InstallerEventArgs e);

    /// <summary>
    /// A delegate for delegates that can provide cancel instructions to the installer.
    /// </summary>
    public delegate void InstallerCancelStateEventHandler(object sender, InstallerCancelStateEventArgs e);

    /// <summary>
    /// A delegate for delegates that are provided script and action data.
    /// </summary>
    public delegate void InstallerActionDataEventHandler(object sender, InstallerActionDataEventArgs e);

    /// <summary>
    /// A delegate for the <see cref="WindowsInstaller.ActionStart"/> event.
    /// </summary>
    public delegate void InstallerActionStartEventHandler(object sender, InstallerActionStartEventArgs e);

    #endregion

    #region Enumerations

    /// <summary>
    /// The values the <see cref="Session.EvaluateCondition"/> method can return.
    /// </summary>
    public enum Condition
    {
        /// <summary>
        /// The evaluated condition expression is False.
        /// </summary>
        False = 0,
        /// <summary>
        /// The evaluated condition expression is True.
        /// </summary>
        True = 1,
        /// <summary>
        /// A logical expression cannot be determined based on which properties are defined.
        /// </summary>
        None = 2
    }

    /// <summary>
    /// The modes used to open an MSI database.
    /// </summary>
    public enum DatabaseOpenMode
    {
        /// <summary>
        /// Open a database read-only, no persistent changes.
        /// </summary>
        OpenRead,
        /// <summary>
        /// Open a database read/write in transaction mode.
        /// </summary>
        OpenReadWrite,
        /// <summary>
        /// Open a database read/write in direct mode.
        /// </summary>
        OpenReadWriteDirect,
        /// <summary>
        /// Open a database to create a new file of type install database.
        /// </summary>
        Create,
        /// <summary>
        /// Open a database to create a file in direct mode.
        /// </summary>
        CreateDirect
    }

    /// <summary>
    /// The states an MSI database can be in.
    /// </summary>
    public enum DatabaseState
    {
        /// <summary>
        /// The database is open read-only.
        /// </summary>
        Read = 0,
        /// <summary>
        /// The database is open for writing.
        /// </summary>
        Write = 1
    }

    /// <summary>
    /// The installation levels of a product.
    /// </summary>
    public enum InstallLevel
    {
        /// <summary>
        /// The authored default installation level.
        /// </summary>
        Default = 0,
        /// <summary>
        /// The minimum installation level.
        /// </summary>
        Minimum = 1,
        /// <summary>
        /// The maximum installation level.
        /// </summary>
        Maximum = 65535
    }

    /// <summary>
    /// The values for the return value of the <see cref="View.GetError"/>.
    /// </summary>
    public enum DatabaseError
    {
        /// <summary>
        /// An argument that was not valid was passed to the function.
        /// </summary>
        InvalidArgument = -3,
        /// <summary>
        /// ppcchDetail is too small for the error string returned.  Actual length is passed in ppcchDetail
        /// (without terminating NULL character).
        /// </summary>
        MoreData = -2,
        /// <summary>
        /// A dependent function could not complete successfully.
        /// </summary>
        FunctionError = -1,
        /// <summary>
        /// No error, function completed successfully, but there was no extended information to return.
        /// </summary>
        NoError = 0,
        /// <summary>
        /// A write attempting to create a duplicate primary key (or record identifier).  This error is
        /// returned even if the missing column or field was allowed to be null.
        /// </summary>
        DuplicateKey = 1,
        /// <summary>
        /// A write cannot be done because a column or field is missing a value that is required.
        /// </summary>
        Required = 2,
        /// <summary>
        /// The column type (reference) exceeds the limit of its associated database.
        /// </summary>
        BadLink = 3,
        /// <summary>
        /// The column value is more than the maximum allowed.
        /// </summary>
        Overflow = 4,
        /// <summary>
        /// The column value is less than the minimum allowed.
        /// </summary>
        Underflow = 5,
        /// <summary>
        /// The column value or field value is not included in a column's defined set.
        /// </summary>
        NotInSet = 6,
        /// <summary>
        /// A symbol list does not contain a valid legacy version number.
        /// </summary>
        BadVersion = 7,
        /// <summary>
        /// The string does not have the required case.
        /// </summary>
        BadCase = 8,
        /// <summary>
        /// Supplied upgradeCode or productCode is not a string in proper GUID format.
        /// </summary>
        BadGuid = 9,
        /// <summary>
        /// View.GetError casts the native error value straight to this enum, so every number here
        /// must stay equal to the native code. Members without a summary rely on this just the
        /// same.
        /// </summary>
        BadWildcard = 10,
        /// <summary>
        /// Identifier field is not a non-empty string that consists of alphanumeric, underscore, dot, or
        /// nonpaired squiggle ("~") characters, and has a letter or underscore as its first character.
        /// </summary>
        BadIdentifier = 11,
        BadLanguage = 12,
        /// <summary>
        /// Filename field does not supply a filename in valid DOS 8.3 format: FILENAME.EXT, FILENAME, or
        /// FILENAME.EXT|SHORTNAME
        /// </summary>
        BadFileName = 13,
        BadPath = 14,
        BadCondition = 15,
        BadFormatted = 16,
        BadTemplate = 17,
        /// <summary>
        /// The string is not null-terminated, or the value contains "|", ".", or '..'. or a filename
        /// contains "*" or "?".
        /// </summary>
        BadDefaultDirectory = 18,
        /// <summary>
        /// The Name field for the Registry table is an invalid string for that field.
        /// </summary>
        BadRegistryPath = 19,
        /// <summary>
        /// The custom action source is not valid.
        /// </summary>
        BadCustomSource = 20,
        /// <summary>
        /// The values are explicit, so reordering members is harmless, but changing a number is
        /// not.
        /// </summary>
        BadProperty = 21,
        MissingData = 22,
        BadCategory = 23,
        BadKeyTable = 24,
        BadMaxMinValues = 25,
        BadCabinet = 26,
        BadShortcut = 27,
        /// <summary>
        /// The string exceeds the length allowed for its column.
        /// </summary>
        StringOverflow = 28,
        BadLocalizedAttribute = 29
    }

    /// <summary>
    /// The modes in which a view can be modified.
    /// </summary>
    public enum ViewModifyMode
    {
        /// <summary>
        /// Fetches a new record that contains the next set of data values
        /// from a view.  The record can then be used for updating or
        /// deleting.
        /// </summary>
        Seek,
        /// <summary>
        /// Refresh the current values in the record from the database.
        /// </summary>
        Refresh,
        /// <summary>
        /// Insert the record into the database.  This will fail if the view
        /// already contains a record with the same primary keys.
        /// </summary>
        Insert,
        /// <summary>
        /// Validate all values in the record for a valid type.  Types
        /// validated: string length, null values, and integer values in range.
        /// Picks up validation dependencies from the _Validation table.
        /// In most cases, the ValidatePostInsert mode should be used instead of
        /// this mode since no allowance will be made for a newly inserted record's key to
        /// allow nulls in its non-key columns.
        /// </summary>
        ValidateNew,
        /// <summary>
        /// Validate all methods in the create record for a valid type except null
        /// values.  Types validated: string length and integer values in range.
        /// Picks up validation dependencies from the _Validation table.
        /// </summary>
        Validate,
        /// <summary>
        /// Update the non-primary keys of the tuple corresponding to the primary keys in the given record.
        /// Only non-primary key fields are updated.
        /// </summary>
        Update,
        /// <summary>
        /// Assigns a new or existing primary, temporary or binary record
        /// stream from the view to a field in the supplied record.  The
        /// record tracks the assigned field so that that it can be updated.
        /// </summary>
        Assign,
        /// <summary>
        ///  Applicable only to JOIN views.  Goes row by row through a
        ///  a join view and performs a validity check on each record.
        /// </summary>
        Merge,
        /// <summary>
        /// Remove the row from the database.
        /// </summary>
        Delete,
        /// <summary>
        /// Insert a record into the database. Allow in-place update or temporary
        /// column specification (using #column).
        /// </summary>
        InsertTemporary,
        /// <summary>
        /// Validate a record against a database that has already been modified
        /// using the same handle.
        /// </summary>
        ValidateField,
        /// <summary>
        /// Validate a newly inserted record that may be missing primary
        /// key columns.  The primary key columns will not be tested for
        /// null values.
        /// </summary>
        ValidateDelete
    }

    /// <summary>
    /// The values that can be specified by the <see cref="Session.Mode"/> property.
    /// </summary>
    [Flags]
    public enum InstallLogMode
    {
        /// <summary>
        /// Logs fatal errors, specifically, out of memory or disk space
        /// related and terminal exit types.
        /// </summary>
        FatalExit = 1 << 0,
        /// <summary>
        /// Logs all error messages, such as file not found, out of disk
        /// space, or user cancel.
        /// </summary>
        Error = 1 << 1,
        /// <summary>
        /// Logs all warnings, such as duplicate file encountered or a file copy failure.
        /// </summary>
        Warning = 1 << 2,
        /// <summary>
        /// Logs all of the start, success, error, and warning messages for
        /// user-defined messages.
        /// </summary>
        User = 1 << 3,
        /// <summary>
        /// Log general information messages that are not errors.
        /// </summary>
        Information = 1 << 4,
        /// <summary>
        /// Logs all attempts to resolve source for a file.
        /// </summary>
        ResolveSource = 1 << 6,
        /// <summary>
        /// Logs all disk space requirements.
        /// </summary>
        OutOfDiskSpace = 1 << 7,
        /// <summary>
        /// Logs the start of every action that is run during the install.
        /// </summary>
        ActionStart = 1 << 8,
        /// <summary>
        /// Logs data for each action run during the installation.  This
        /// data includes configured action information, and the
        /// information recorded for user-interface messages.
        /// </summary>
        ActionData = 1 << 9,
        /// <summary>
        /// Logs the information for common data messages.
        /// </summary>
        CommonData = 1 << 11,
        /// <summary>
        /// Logs the current property settings and values after setting the
        /// user-interface level and the source (if appropriate).
        /// </summary>
        PropertyDump = 1 << 10,
        /// <summary>
        /// Log all (non-binary stream) verbosity messages.
        /// </summary>
        Verbose = 1 << 12,
        /// <summary>
        /// Extra debugging information.
        /// </summary>
        ExtraDebug = 1 << 13
    }

    /// <summary>
    /// The values that can be specified by the <see cref="LogMode"/> property.
    /// </summary>
    [Flags]
    public enum InstallLogAttributes
    {
        /// <summary>
        /// Bit flags meant to be combined; 3 means both.
        /// </summary>
        Append = 1 << 0,
        FlushEachLine = 1 << 1
    }

    /// <summary>
    /// The values for the OK or retry Windows Installer message boxes.
    /// </summary>
    [Flags]
    public enum InstallMessageBoxOptions
    {
        /// <summary>
        /// Creates a message box that will have right-aligned text.
        /// </summary>
        RightAlign = 1 << 19, //0x00080000L
        /// <summary>
        /// Creates a message box that can display Hebrew or Arabic characters.
        /// </summary>
        RtlReading = 1 << 20//0x00100000
    }

    /// <summary>
    /// The botton configurations possible in a <see cref="WindowsInstaller.InstallerMessageBoxEventArgs"/>.
    /// </summary>
    public enum InstallMessageBoxButtons
    {
        /// <summary>
        /// The message box contains OK.
        /// </summary>
        OK = 0,
        /// <summary>
        /// The message box contains OK and Cancel.
        /// </summary>
        OKCancel = 1,
        /// <summary>
        /// The message box contains Abort, Retry, and Ignore.
        /// </summary>
        AbortRetryIgnore = 2,
        /// <summary>
        /// The message box contains Yes, No, and Cancel.
        /// </summary>
        YesNoCancel = 3,
        /// <summary>
        /// The message box contains Yes and No.
        /// </summary>
        YesNo = 4,
        /// <summary>
        /// The message box contains Retry and Cancel.
        /// </summary>
        RetryCancel = 5
    }

    /// <summary>
    /// The icon configurations possible in a <see cref="WindowsInstaller.InstallerMessageBoxEventArgs"/>.
    /// </summary>
    public enum InstallMessageBoxIcon
    {
        /// <summary>
        /// Several names share a value: 16 for Error, Hand and Stop; 48 for Exclamation and
        /// Warning; 64 for Asterisk and Information. ToString on such a value returns one of those
        /// names, and which one is not defined.
        /// </summary>
        Asterisk = 64,
        Error = 16,
        Exclamation = 48,
        Hand = 16,
        Information = 64,
        None = 0,
        Question = 32,
        Stop = 16,
        Warning = 48
    }

    /// <summary>
    /// The default button configuration used in
    /// <see cref="WindowsInstaller.InstallerMessageBoxEventArgs"/>.
    /// </summary>
    public enum InstallMessageBoxDefaultButton
    {
        /// <summary>
        /// The first button is the default button.
        /// </summary>
        Button1 = 0,
        /// <summary>
        /// The second button is the default button.
        /// </summary>
        Button2 = 256,
        /// <summary>
        /// The third button is the default button.
        /// </summary>
        Button3 = 512
    }

    /// <summary>
    /// The possible user selections in response to a
    /// <see cref="Session.MessageBox"/>.
    /// </summary>
    public enum InstallMessageBoxResult
    {
        /// <summary>
        /// No user interface is shown.  This can be caused by invalid parameters passed
        /// or a user-selection of "Cancel by pressing the escape key."
        /// </summary>
        None = 0,
        /// <summary>
        /// The button results run from 1 to 7 in this order. None (0) is the only value not tied to
        /// a button.
        /// </summary>
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7,
    }

    /// <summary>
    /// The levels of user interface for the installer.
    /// </summary>
    [Flags]
    public enum InstallUILevel
    {
        /// <summary>
        /// Leave the current user interface setting unchanged.
        /// </summary>
        NoChange = 0,
        /// <summary>
        /// Specifies that the end user will see Internet-style dialogs in
        /// which most decisions for the installation are left to the
        /// installation program.  The original sequence of dialogs is
        /// preserved for the User Exit, Cancel, and Fatal Error dialogs.
        /// Not valid for the <see cref="Session.Run"/> method.
        /// </summary>
        Default = 1,
        /// <summary>
        /// Specifies that there will be no dialogs displayed to the end
        /// user.  The installation will depend on the information defined
        /// in the Property table.
        /// </summary>
        None = 2,
        /// <summary>
        /// Specifies that there will not be a user exit, cancel, or fatal
        /// error dialog.  If displayed, all other dialogs in the basic user
        /// interface level will also not be displayed.
        /// </summary>
        Basic = 3,
        /// <summary>
        /// Specifies that there will not be a cancel button in the dialog
        /// box, which prevents the end user from canceling the installation
        /// and exiting the Setup wizard.  The system will give the end user,
        /// at most, enough information to determine the status of the
        /// installation.
        /// </summary>
        Reduced = 4,
        /// <summary>
        /// Specifies that the installation will be shown as a Windows
        /// Installer dialog.
        /// </summary>
        Full = 5,
        /// <summary>
        /// The user interface displayed by the external user interface
        /// handler is complete.
        /// </summary>
        EndDialog = 1 << 7,
        /// <summary>
        /// Levels 0 to 5 fit in the low three bits, so the flags from 32 up can be OR'd with one
        /// level. The level values are not bits: Basic (3) equals Default | None, so HasFlag on a
        /// level gives misleading results.
        /// </summary>
        ProgressOnly = 1 << 6,
        /// <summary>
        /// Retain the current external user interface dialog, but disable
        /// the cancel button to prevent cancellation.  This may be ignored
        /// by a display that does not support canceling a running install.
        /// </summary>
        HideCancel = 1 << 5,
        /// <summary>
        /// Used with full UI or reduced UI external user interface handlers to
        /// indicate that the handler should only handle progress and source
        /// resolution messages.  All other messages should be handled by the
        /// internal user interface.
        /// </summary>
        SourceResolutionOnly = 1 << 8
    }

    /// <summary>
    /// The possible states of an installed or advertised application.
    /// </summary>
    public enum InstallState
    {
        /// <summary>
        /// The product is not used, was neither installed nor has been advertised.
        /// </summary>
        NotUsed = -7,
        /// <summary>
        /// An error occurred during configuration of the product.
        /// </summary>
        BadConfiguration = -6,
        /// <summary>
        /// The installation is incomplete because of insufficient or invalid command-line values
        /// or a required file was not found.
        /// </summary>
        Incomplete = -5,
        /// <summary>
        /// The source path to the product or feature could not be found.
        /// </summary>
        SourceAbsent = -4,
        /// <summary>
        /// The buffer for the requested data is not sufficiently large to contain all information.
        /// </summary>
        MoreData = -3,
        /// <summary>
        /// An argument that was not valid was passed to the function.
        /// </summary>
        InvalidArgument = -2,
        /// <summary>
        /// The configuration for the product is corrupt and <b>Windows Installer</b> can not determine
        /// the installation state. Make sure that the <see cref="WindowsInstaller.Product.GetProductState"/>
        /// method operates within the context of the user owning the per-user product advertisement.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// The product is not correctly installed (for example, the key file is missing, a signature is not
        /// present, or the file is corrupt).
        /// </summary>
        Broken = 0,
        /// <summary>
        /// Product advertised.  Advertised features will be installed the first time they are used.
        /// </summary>
        Advertised = 1,
        /// <summary>
        /// Component being removed.
        /// </summary>
        Removed = 1,
        /// <summary>
        /// Product not installed.
        /// </summary>
        Absent = 2,
        /// <summary>
        /// Product installed locally.
        /// </summary>
        Local = 3,
        /// <summary>
        /// Product installed to run from source (network).
        /// </summary>
        Source = 4,
        /// <summary>
        /// Product installed.
        /// </summary>
        Default = 5
    }

    /// <summary>
    /// The summary information property ids of an MSI database (their numbers are the native PIDs).
    /// </summary>
    public enum SummaryPropertyId
    {
        CodePage = 1,
        Title = 2,
        Subject = 3,
        Author = 4,
        Keywords = 5,
        Comments = 6,
        Template = 7,
        LastAuthor = 8,
        RevisionNumber = 9,
        LastPrinted = 11,
        CreationTime = 12,
        LastSaveTime = 13,
        PageCount = 14,
        WordCount = 15,
        CharacterCount = 16,
        ApplicationName = 18,
        Security = 19
    }

    /// <summary>
    /// The error conditions to suppress when a transform is applied (native MSITRANSFORM_ERROR values).
    /// </summary>
    [Flags]
    public enum TransformError
    {
        None = 0,
        AddExistingRow = 1 << 0,
        DeleteNonexistentRow = 1 << 1,
        AddExistingTable = 1 << 2,
        DeleteNonexistentTable = 1 << 3,
        UpdateNonexistentRow = 1 << 4,
        ChangeCodePage = 1 << 5,
        ViewTransform = 1 << 8
    }

    /// <summary>
    /// The properties validated when a transform is applied (native MSITRANSFORM_VALIDATE values).
    /// </summary>
    [Flags]
    public enum TransformValidate
    {
        None = 0,
        Language = 1 << 0,
        Product = 1 << 1,
        Platform = 1 << 2,
        MajorVersion = 1 << 3,
        MinorVersion = 1 << 4,
        UpdateVersion = 1 << 5,
        NewLessBaseVersion = 1 << 6,
        NewLessEqualBaseVersion = 1 << 7,
        NewEqualBaseVersion = 1 << 8,
        NewGreaterEqualBaseVersion = 1 << 9,
        NewGreaterBaseVersion = 1 << 10,
        UpgradeCode = 1 << 11
    }

    #endregion

    #region Classes

    /// <summary>
    /// Table of common properties accessed with session.Property, session["property"]
    /// </summary>
    public static class InstallProperties
    {
        /// <summary>
        /// Only the string value is used as the property name. Several values differ from the
        /// constant name, for example AuthorizedLuaApplication is "AuthorizedLUAApp" and
        /// RegisteredCompany is "RegCompany".
        /// </summary>
        public const string PackageName = "PackageName";
        public const string Transforms = "Transforms";
        public const string Language = "Language";
        public const string ProductName = "ProductName";
        public const string AssignmentType = "AssignmentType";
        public const string InstanceType = "InstanceType";
        public const string AuthorizedLuaApplication = "AuthorizedLUAApp";
        public const string PackageCode = "PackageCode";
        public const string Version = "Version";
        public const string ProductIcon = "ProductIcon";
        public const string InstalledProductName = "InstalledProductName";
        public const string VersionString = "VersionString";
        public const string HelpLink = "HelpLink";
        public const string HelpTelephone = "HelpTelephone";
        public const string InstallLocation = "InstallLocation";
        public const string InstallSource = "InstallSource";
        public const string InstallDate = "InstallDate";
        public const string Publisher = "Publisher";
        public const string LocalPackage = "LocalPackage";
        public const string UrlInformationAbout = "URLInfoAbout";
        public const string UrlUpdateInformation = "URLUpdateInfo";
        public const string VersionMinor = "VersionMinor";
        public const string VersionMajor = "VersionMajor";
        public const string ProductId = "ProductID";
        public const string RegisteredCompany = "RegCompany";
        public const string RegisteredOwner = "RegOwner";
        public const string Uninstallable = "Uninstallable";
        /// <summary>
        /// ProductState and PatchState hold the same string, so comparing a property name against
        /// them cannot tell them apart.
        /// </summary>
        public const string ProductState = "State";
        public const string PatchState = "State";
        public const string PatchType = "PatchType";
        public const string LuaEnabled = "LUAEnabled";
        public const string DisplayName = "DisplayName";
        public const string MoreInformationUrl = "MoreInfoURL";
        public const string LastUsedSource = "LastUsedSource";
        public const string LastUsedType = "LastUsedType";
        public const string MediaPackagePath = "MediaPackagePath";
        public const string DiskPrompt = "DiskPrompt";
    }
    #endregion
}
