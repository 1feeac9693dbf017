/*
 * Gives each trace point of the data store cmdlets its own static id, which tracing turns into a
 * message through the matching resource. Deriving from the helpers' EventID makes the general ids
 * reachable through this class's name as well. TraceMessageID holds a few more ids, and they fill
 * gaps left in EventID's ranges, so both classes must be checked before a number is reused.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System;

    /// <summary>
    /// Event ids of the data store cmdlets, beside the general ones that the helpers' EventID
    /// holds. TraceHelper reads the message of each id from the helpers' resources as
    /// EVENTID_&lt;id&gt;: activities are 164x-165x, errors 123xx, information in 130xx and
    /// detail in 135xx. A Begin/End pair starts and stops one activity, so both share its id.
    /// </summary>
    internal class EventID : Obrotro.WorkflowStudio.Helpers.EventID
    {
        /// <summary>
        /// Each id needs a matching resource entry; for example, 1640 is looked up as EVENTID_1640.
        /// Two names with the same number show the same message.
        /// </summary>
        public static Int32 RS_Cmdlet_AddServer = 1640;
        /// <summary>
        /// The AddServer family spans every range: 1640 for the activity, 12322 and 12323 for
        /// errors, 13080 to 13082 for information and 13518 for detail. The numeric suffix in a
        /// name does not follow the range.
        /// </summary>
        public static Int32 RS_Cmdlet_Error = 12322;
        public static Int32 RS_Cmdlet_AddServer1 = 13080;
        public static Int32 RS_Cmdlet_AddServer2 = 13518;
        public static Int32 RS_Cmdlet_AddServer3 = 12323;
        public static Int32 RS_Cmdlet_AddServer4 = 13081;
        public static Int32 RS_Cmdlet_AddServer5 = 13082;
        public static Int32 RS_Cmdlet_AddStoreRoleAssignment = 1641;
        public static Int32 RS_Cmdlet_AddStoreRoleAssignment2 = 13519;
        public static Int32 RS_Cmdlet_AddStoreRoleAssignment3 = 12324;
        public static Int32 RS_Cmdlet_AddStoreRoleAssignment4 = 13083;
        public static Int32 RS_Cmdlet_AddStoreRoleAssignment5 = 13084;
        public static Int32 AddWorkflowHistoryBegin = 1642;
        /// <summary>
        /// Because End is assigned from Begin, both equal 1642. Static initializers run in textual
        /// order, so Begin must stay declared above End, or End would read 0.
        /// </summary>
        public static Int32 AddWorkflowHistoryEnd = AddWorkflowHistoryBegin;
        public static Int32 GetProjectNoDSConnection = 12325;
        public static Int32 SaveWorkflowError = 12326;
        public static Int32 SaveWorkflowSuccess = 13085;
        public static Int32 CopyProjectBegin = 1643;
        public static Int32 CopyProjectEnd = CopyProjectBegin;
        public static Int32 CopyProjectListWFProjectsFailed = 12327;
        public static Int32 CopyProjectCopyProject = 13086;
        public static Int32 CopyProjectSubmitChangeFailed = 12328;
        public static Int32 CopyProjectSubmitChangeSuccess = 13087;
        public static Int32 CopyProjectQueryNewlyCopiedProjectSuccess = 13088;
        public static Int32 GetProjectExportStart = 1644;
        public static Int32 InvokeFromProjectExportingWorkflowId = 13089;
        public static Int32 InvokeFromProjectExportProjectSucceeded = 13090;
        public static Int32 WSCategoryGet = 1645;
        public static Int32 WSCategoryGetServerCategoriesQueryFailed = 12329;
        public static Int32 InvokeFromWSCategoryGetSucceeded = 13091;
        public static Int32 WSCategoryGetWorkflowCategoriesQueryFailed = 12330;
        public static Int32 GetProjectBegin = 1646;
        public static Int32 GetProjectEnd = GetProjectBegin;
        public static Int32 GetProjectAssemblyComplete = 13092;
        /// <summary>
        /// The activity ids run from 1640 to 1656 with no gaps, so a new activity takes 1657.
        /// </summary>
        public static Int32 GetProjectAssemblyBegin = 1647;
        public static Int32 GetProjectAssemblyEnd = GetProjectAssemblyBegin;
        public static Int32 GetProjectAssemblySuccess = 13093;
        public static Int32 GetProjectCmdletBeginProcessing = 1648;
        public static Int32 ServerRetrievalOperation = 1649;
        /// <summary>
        /// 12331 and 12332 are skipped here because TraceMessageID holds them. A new error id must
        /// avoid the numbers in both classes.
        /// </summary>
        public static Int32 DSConnectionStringNotFoundError = 12333;
        public static Int32 NoMatchingServersError = 12334;
        /// <summary>
        /// 13094 and 13098 are skipped here for the same reason, since TraceMessageID holds them
        /// too.
        /// </summary>
        public static Int32 NoOfServersRetrieved = 13095;
        public static Int32 RS_Cmdlet_GetStoreRoleAssignment = 1650;
        public static Int32 RS_Cmdlet_QueryStoreRoleAssignment = 12335;
        public static Int32 RS_Cmdlet_GetStoreRoleAssignment2 = 13096;
        public static Int32 GetStoreRoleBegin = 1651;
        public static Int32 GetStoreRoleEnd = GetStoreRoleBegin;
        public static Int32 GetStoreRoleSuccess = 13097;
        public static Int32 RemoveDSDownloadedDataCmdletBeginProcessing = 1652;
        public static Int32 ProjectRemovalOperation = 1653;
        public static Int32 ProjectsNotRetrievedError = 12336;
        public static Int32 ProjectRemovalOperationError = 12337;
        public static Int32 ProjectRemovalSuccessful = 13099;
        public static Int32 WSServerRemove = 1654;
        public static Int32 WSServerRemoveQueryAllFailed = 12338;
        public static Int32 InvokeFromWSServerRemoveSPErrros = 12339;
        public static Int32 InvokeFromWSServerRemoveSucceeded = 13100;
        public static Int32 RS_Cmdlet_RemoveStoreRoleAssignment = 1655;
        public static Int32 RS_Cmdlet_RemoveStoreRoleAssignment3 = 12340;
        public static Int32 RS_Cmdlet_RemoveStoreRoleAssignment4 = 13101;
        public static Int32 CmdletEntry = 1656;
        public static Int32 MissingParameter = 12341;
        public static Int32 ErrorQueryingData = 12342;
        public static Int32 parameterInvalid = 12343;
        public static Int32 ErrorUpdatingData = 12344;
        public static Int32 PrintServerCategoryRenamed = 13102;
        public static Int32 PrintWorkflowCategories = 13103;
        public static Int32 ErrorQueryingWorkflowCategories = 12345;
        public static Int32 PrintWorkflowCategoryRenamed = 13104;
    }

    /// <summary>
    /// Event ids of the project and deployment cache queries; same ranges as EventID.
    /// </summary>
    internal static class TraceMessageID
    {
        public static Int32 CmdletParameterError = 12331;
        public static Int32 DataStoreQueryError = 12332;
        public static Int32 RetrieveSuccess = 13094;
        public static Int32 RemoveSuccess = 13098;
    }
}
