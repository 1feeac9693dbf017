using System;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>The kind of a task: where the console shows it and how it runs.</summary>
    public enum TaskType
    {
        CmiDefault,
        Generic,
        Action,
        ActionTask,
        ActionPaneTask,
        ResultPaneTask,
        ToolBarTask,
        MenuBasedTask,
        ObjectTask,
        NodeListTask,
        BasicTask,
        StandaloneTask,
        PadTask,
        View,
        ViewTask,
        Display,
        Info,
        Scope,
        Both,
        Custom,
        Wizard,
        PropertyPages,
        CannedSearch,
        ClaimCannedSearch,
        SearchResultSingle,
        AlwaysAvailable,
        AlwaysSideMode,
        AsyncVisibleAndHidden
    }

    /// <summary>The outcome of a search, as a search reports it to the console.</summary>
    public enum SearchStatus
    {
        OK,
        StatusOk,
        Success,
        Continue,
        Running,
        Search,
        Complete,
        Completed,
        Done,
        DoneSearching,
        SearchCompleted,
        ListComplete,
        CacheFilled,
        NoMoreMatches,
        ResultsTruncated,
        LimitExceeded,
        EndSearch,
        SearchStopped,
        Abort,
        SearchAborted,
        UserAbort,
        UserAborted,
        Canceled,
        Terminated,
        Timeout,
        NotAbortable,
        NoProvider,
        BadRequest,
        Failure,
        StatusError,
        SSTS_NONE
    }

    /// <summary>The products the console knows by id.</summary>
    public enum WellKnownProductId
    {
        None,
        Undefined,
        Unknown,
        ProductIdUnset,
        Framework,
        Extension,
        ObrotroCenterOrMMC,
        PS,
        PresentationServer,
        Farm,
        CM,
        MAS,
        PM,
        RADE,
        SAM,
        DEUCE,
        BackEnd,
        Monitoring,
        PerformanceStatistics,
        LocalKnowledge,
        WebInterface,
        WkpCdf
    }

    /// <summary>How a property page or wizard page is being left or entered.</summary>
    public enum EditorNavigation
    {
        // Other spellings of one move are the same value, so a page sees the move whichever name it checks.
        Undefined,
        Activated,
        LoadPage,
        Next,
        Back,
        Finish,
        OK,
        Apply,
        Cancel,
        Exit,
        Save,
        Reset,
        RemovePage,
        PropertyPage_Previous,
        enKillFocus,
        NEW = Next,
        REPEAT = Activated,
        NextPage = Next,
        Forward = Next,
        FORWARD = Next,
        Previous = Back,
        PreviousPage = Back,
        Backward = Back,
        FINISH = Finish,
        Ok = OK,
        OKButton = OK,
        PropertyPage_OK = OK,
        PropertyPage_Apply = Apply,
        PropertyPage_Next = Next,
        Wizard_Next = Next,
        Wizard_Previous = Back,
        Wizard_Finish = Finish,
        enOK = OK,
        enApply = Apply
    }

    /// <summary>The size a property editor or wizard asks for.</summary>
    public enum EditorSize
    {
        Normal,
        Small,
        FixedSmall,
        Medium,
        medium,
        MediumSize,
        MediumTall,
        Large,
        Big,
        FullPage,
        TabPage,
        ItemEditor,
        StandardTree,
        NoFixedSize
    }

    /// <summary>The buttons of a property editor or wizard.</summary>
    public enum EditorButton
    {
        OK,
        Accept,
        Apply,
        Cancel,
        Next,
        NEXT,
        MoveNext,
        Finish,
        FINISH,
        FinishButton,
        Wizard_Finish
    }

    /// <summary>The state of an alert prototype.</summary>
    public enum AlertPrototypeStatus
    {
        Undefined,
        Enabled,
        Disabled,
        EnabledButNotNotifying,
        GrayedOut,
        Bad,
        UnavailableServerFault,
        CannotEditAdministratorPermissions,
        STATUS_SYNCED,
        STATUS_NOTSYNCED,
        ALERTPROTOTYPE_STATUS_ACTIVE,
        ALERTPROTOTYPE_STATUS_INACTIVE,
        ALERTPROTOTYPE_STATUS_OP_PENDING,
        ALERTPROTOTYPE_STATUS_UNAVAILABLE,
        ALERTPROTOTYPE_STATUS_UNKNOWN
    }

    /// <summary>The state of a raised alert.</summary>
    public enum AlertStatus
    {
        Enabled,
        Disabled,
        EnabledButNotNotifying,
        Raised,
        Failure
    }

    /// <summary>The alarm state of a managed object, from no alarm up to the most severe.</summary>
    public enum AlarmState
    {
        None,
        NoAlarm,
        ALARM_STATE_NOALARM,
        NotAlarmed,
        Normal,
        OK,
        Ok,
        Healthy,
        AlertCleared,
        ACK,
        OFF,
        NEW,
        Unknown,
        Missing,
        AlarmStateDoesNotExist,
        CurrentlyCalculating,
        ApplicationNotLicensed,
        AlarmInfo,
        ATTENTION,
        Yellow,
        Warning,
        AlarmWarning,
        alarmStateWarning,
        FarmMinorWarn,
        FarmWarn,
        DEGRADED,
        Major,
        Serious,
        Error,
        SevereError,
        Critical,
        AlarmCritical,
        Unreachable,
        UNREACHABLE,
        WMI_DISCONNECT,
        ServerUpOrDown,
        ServerDown
    }

    /// <summary>How the console's explorer view lists objects.</summary>
    public enum ExplorerView
    {
        Details,
        Detail,
        DetailedList,
        List,
        Large,
        LargeIcons,
        XPExplorerView
    }

    /// <summary>Icon size of the graphical explorer view.</summary>
    public enum ExplorerGraphicalViewIconSize
    {
        Small,
        Medium,
        Large,
        TwentyFour
    }

    /// <summary>How a property sheet lays out its pages.</summary>
    public enum ExpandPropertyPages
    {
        None,
        dontexpand,
        Always,
        Compact,
        MmcTabs,
        MyForm,
        NewPagesAndExistingSheet,
        NoPageTreeView,
        NoTabControl,
        XKITALL,
        ped_ExpandLeftSideOnly,
        ped_ExpandRightSideOnly,
        ObrotroCustomReservedPage5
    }

    /// <summary>The severity of an error message shown by the console.</summary>
    public enum ErrorMessageType
    {
        Error,
        SevereError
    }

    /// <summary>The order a detail column sorts in by default.</summary>
    public enum DefaultColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>The size a wizard asks for.</summary>
    public enum WizardSize
    {
        Standard,
        Normal,
        SMALL,
        Large,
        Custom
    }

    /// <summary>The severity of a discovery error reported to the console.</summary>
    public enum ErrorType
    {
        Error,
        NonCritical,
        Warning,
        Info,
        Fatal,
        Local,
        ErrInvalidDiscoveryRFGoid
    }

    /// <summary>What changed on a managed object, as an extension tells the console.</summary>
    [Flags]
    public enum NotificationFlags : long
    {
        None = 0,
        Property = 1L << 0,
        Properties = 1L << 1,
        PropertyChanged = 1L << 2,
        PropertiesChanged = 1L << 3,
        ChangeProperty = 1L << 4,
        CMI_CHANGE_PROPERTIES = 1L << 5,
        Details = 1L << 6,
        Icon = 1L << 7,
        Images = 1L << 8,
        ChildImages = 1L << 9,
        Tasks = 1L << 10,
        ActionsChanged = 1L << 11,
        Menus = 1L << 12,
        Views = 1L << 13,
        RefreshView = 1L << 14,
        Refresh = 1L << 15,
        Renamed = 1L << 16,
        Deleted = 1L << 17,
        Removed = 1L << 18,
        NotificationObjectDeleted = 1L << 19,
        DescendantDeleted = 1L << 20,
        DescendantProperties = 1L << 21,
        Child = 1L << 22,
        ChildrenChanged = 1L << 23,
        Membership = 1L << 24,
        ChangeTreeNode = 1L << 25,
        AlarmStateChanged = 1L << 26,
        StateChanged = 1L << 27,
        CmoObjectState = 1L << 28,
        TooltipChanged = 1L << 29,
        Visibility = 1L << 30,
        Enabled = 1L << 31,
        Expired = 1L << 32,
        ConfigurationData = 1L << 33,
        ConnectionData = 1L << 34,
        ConnectionArbitrarySessionData = 1L << 35,
        DiskData = 1L << 36,
        SystemData = 1L << 37,
        MonitoringParameters = 1L << 38,
        JobRemoved = 1L << 39,
        ListOnlyChanged = 1L << 40,
        UpdatePresentationList = 1L << 41,
        InvalidateRepaint = 1L << 42,
        ObservableDataModified = 1L << 43,
        ObservableViewModified = 1L << 44,
        CsfAlerted = 1L << 45,
        CsfProperties = 1L << 46,
        CsfVisible = 1L << 47,
        Gui = 1L << 48,
        Advise = 1L << 49,
        PreserveState = 1L << 50,
        Updated = 1L << 51,
        Changed = Property | Details | Icon | Tasks,
        ChildDataMask = Child | ChildrenChanged | Membership | ChildImages,
        BOTH = Property | Child,
        All = ~0L,
        ALL = All,
        AllChanged = All,
        RefreshAll = All
    }

}
