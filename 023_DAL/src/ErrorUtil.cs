/*
 * Translates an error code string of the form {OPERATION:REASON} into display text held in
 * Properties.Resource1, and passes any other string back unchanged. Codes cover workflow
 * categories, servers, server categories, workflow history, workflows, deployment data and cache,
 * and users, and each full code, prefix and reason together, selects its own member. The input is
 * upper-cased once and compared with upper-case literals, so the caller's casing does not matter,
 * but the braces, colon and spelling must be exact and extra whitespace stops a match.
 */
using System;

namespace DAL
{
    /// <summary>
    /// Holds only a static method; nothing in the class keeps state between calls.
    /// </summary>
    public class ErrorUtil
    {
        public static string LookupError(string errCode)
        {
            // The empty start value is overwritten on every path, since the default branch also
            // assigns.
            string error="";

            // A null errCode throws NullReferenceException here. ToUpper uses the current culture,
            // so how lowercase letters map depends on that culture; for example
            // "{addserver:insertfailed}" becomes "{ADDSERVER:INSERTFAILED}" and selects
            // ADDSERVERINSERTFAILED.
            switch (errCode.ToUpper())
            {
                case ("{ADDWORKFLOWCATEGORY:INSERTFAILED}"):
                    // Each member read is the code with braces and colon removed:
                    // {ADDWORKFLOWCATEGORY:INSERTFAILED} reads ADDWORKFLOWCATEGORYINSERTFAILED,
                    // and every case below keeps that pattern.
                    error = Properties.Resource1.ADDWORKFLOWCATEGORYINSERTFAILED;
                    break;
                case ("{ADDWORKFLOWCATEGORY:CATEXISTS}"):
                    // The same reason appears under several prefixes, as CATEXISTS does for
                    // UPDATEWORKFLOWCATEGORY and ADDSERVER; only the whole code picks the member,
                    // so these can hold different messages.
                    error = Properties.Resource1.ADDWORKFLOWCATEGORYCATEXISTS;
                    break;
                case ("{ADDWORKFLOWCATEGORY:INVALIDCATEGORY}"):
                    error = Properties.Resource1.ADDWORKFLOWCATEGORYINVALIDCATEGORY;
                    break;
                case ("{UPDATEWORKFLOWCATEGORY:CATEXISTS}"):
                    error = Properties.Resource1.UPDATEWORKFLOWCATEGORYCATEXISTS;
                    break;
                case ("{UPDATEWORKFLOWCATEGORY:FAILED}"):
                    error = Properties.Resource1.UPDATEWORKFLOWCATEGORYFAILED;
                    break;
                case ("{UPDATEWORKFLOWCATEGORY:CATDOESNOTEXIST}"):
                    error = Properties.Resource1.UPDATEWORKFLOWCATEGORYCATDOESNOTEXIST;
                    break;
                case ("{DELETEWORKFLOWCATEGORY:CATEGORYCONTAINSSUBCATEGORIES}"):
                    // Labels must be written in upper case, because a label with any lowercase
                    // letter could never equal the upper-cased input.
                    error = Properties.Resource1.DELETEWORKFLOWCATEGORYCATEGORYCONTAINSSUBCATEGORIES;
                    break;
                case ("{DELETEWORKFLOWCATEGORY:PROJECTSASSIGNEDTOCATEGORY}"):
                    error = Properties.Resource1.DELETEWORKFLOWCATEGORYPROJECTSASSIGNEDTOCATEGORY;
                    break;
                case ("{ADDSERVER:INSERTFAILED}"):
                    // A new code needs a new case label and a matching member; repeating an
                    // existing label does not compile, since switch labels must be distinct
                    // constants.
                    error = Properties.Resource1.ADDSERVERINSERTFAILED;
                    break;
                case ("{ADDSERVER:CATEXISTS}"):
                    error = Properties.Resource1.ADDSERVERCATEXISTS;
                    break;
                case ("{ADDSERVER:CATDOESNOTEXIST}"):
                    error = Properties.Resource1.ADDSERVERCATDOESNOTEXIST;
                    break;
                case ("{UPDATESERVER:UPDATEFAILED}"):
                    error = Properties.Resource1.UPDATESERVERUPDATEFAILED;
                    break;
                case ("{UPDATESERVER:CATDOESNOTEXIST}"):
                    error = Properties.Resource1.UPDATESERVERCATDOESNOTEXIST;
                    break;
                case ("{DELETESERVER:SERVERDOESNOTEXIST}"):
                    error = Properties.Resource1.DELETESERVERSERVERDOESNOTEXIST;
                    break;
                case ("{ADDWFHISTORYITEM:INSERTFAILED}"):
                    error = Properties.Resource1.ADDWFHISTORYITEMINSERTFAILED;
                    break;
                case ("{ADDSERVERCATEGORY:INSERTFAILED}"):
                    error = Properties.Resource1.ADDSERVERCATEGORYINSERTFAILED;
                    break;
                case ("{ADDSERVERCATEGORY:CATALREADYEXIST}"):
                    // The reason spelling must match exactly: CATALREADYEXIST here,
                    // CATEGORYALREADYEXISTS under UPDATESERVERCATEGORY; a near spelling falls
                    // through to the default.
                    error = Properties.Resource1.ADDSERVERCATEGORYCATALREADYEXIST;
                    break;
                case ("{ADDSERVERCATEGORY:CATNOTVALID}"):
                    error = Properties.Resource1.ADDSERVERCATEGORYCATNOTVALID;
                    break;
                case ("{UPDATESERVERCATEGORY:UPDATEFAILED}"):
                    error = Properties.Resource1.UPDATESERVERCATEGORYUPDATEFAILED;
                    break;
                case ("{UPDATESERVERCATEGORY:CATEGORYALREADYEXISTS}"):
                    error = Properties.Resource1.UPDATESERVERCATEGORYCATEGORYALREADYEXISTS;
                    break;
                case ("{UPDATESERVERCATEGORY:PARENTCATEGORYNOTVALID}"):
                    error = Properties.Resource1.UPDATESERVERCATEGORYPARENTCATEGORYNOTVALID;
                    break;
                case ("{DELETESERVERCATEGORY:CATEGORYCONTAINSSUBCATEGORIES}"):
                    error = Properties.Resource1.DELETESERVERCATEGORYCATEGORYCONTAINSSUBCATEGORIES;
                    break;
                case ("{DELETESERVERCATEGORY:WORKFLOWPROJECTSASSIGNEDCATEGORY}"):
                    error = Properties.Resource1.DELETESERVERCATEGORYWORKFLOWPROJECTSASSIGNEDCATEGORY;
                    break;

                // Workflow Errors

                case ("{ADDWORKFLOW:INSERTFAILED}"):
                    // Workflow codes start here; the grouping comments only order the cases and do
                    // not affect matching.
                    error = Properties.Resource1.ADDWORKFLOWINSERTFAILED;
                    break;
                case ("{ADDWORKFLOW:ALREADYEXISTS}"):
                    error = Properties.Resource1.ADDWORKFLOWALREADYEXISTS;
                    break;
                case ("{ADDWORKFLOW:CATDOESNOTEXIST}"):
                    error = Properties.Resource1.ADDWORKFLOWCATDOESNOTEXIST;
                    break;
                case ("{UPDATEWORKFLOW:FAILED}"):
                    error = Properties.Resource1.UPDATEWORKFLOWFAILED;
                    break;
                case ("{UPDATEWORKFLOW:DOESNOTEXIST}"):
                    error = Properties.Resource1.UPDATEWORKFLOWDOESNOTEXIST;
                    break;
                case ("{UPDATEWORKFLOW:CATDOESNOTEXIST}"):
                    error = Properties.Resource1.UPDATEWORKFLOWCATDOESNOTEXIST;
                    break;
                case ("{DELETEWORKFLOW:WORKFLOWISDEPLOYED}"):
                    error = Properties.Resource1.DELETEWORKFLOWWORKFLOWISDEPLOYED;
                    break;
                case ("{DELETEWORKFLOW:WORKFLOWDOESNOTEXIST}"):
                    error = Properties.Resource1.DELETEWORKFLOWWORKFLOWDOESNOTEXIST;
                    break;
                case ("{SETWORKFLOWPROJECT:FAILED}"):
                    error = Properties.Resource1.SETWORKFLOWPROJECTFAILED;
                    break;
                case ("{SETWORKFLOWPROJECT:DOESNOTEXIST}"):
                    error = Properties.Resource1.SETWORKFLOWPROJECTDOESNOTEXIST;
                    break;


                // Deployment Errors
                case ("{ADDDEPLOYMENTDATA:INSERTFAILED}"):
                    // Each label compares the whole string, so DELETEALLDEPLOYMENTCACHEFORSERVER
                    // below is a separate code from DELETEDEPLOYMENTCACHE, not a prefix match.
                    error = Properties.Resource1.ADDDEPLOYMENTDATAINSERTFAILED;
                    break;
                case ("{ADDDEPLOYMENTDATA:ALREADYEXISTS}"):
                    error = Properties.Resource1.ADDDEPLOYMENTDATAALREADYEXISTS;
                    break;
                case ("{UPDATEDEPLOYMENTDATA:FAILED}"):
                    error = Properties.Resource1.UPDATEDEPLOYMENTDATAFAILED;
                    break;
                case ("{UPDATEDEPLOYMENTDATA:SERVERDOESNOTEXIST}"):
                    error = Properties.Resource1.UPDATEDEPLOYMENTDATASERVERDOESNOTEXIST;
                    break;
                case ("{DELETEDEPLOYMENTDATA:NODEPLOYMENTDATAEXISTS}"):
                    error = Properties.Resource1.DELETEDEPLOYMENTDATANODEPLOYMENTDATAEXISTS;
                    break;
                case ("{SETDEPLOYMENTDATA:FAILED}"):
                    error = Properties.Resource1.SETDEPLOYMENTDATAFAILED;
                    break;
                case ("{ADDDEPLOYMENTCACHE:FAILED}"):
                    error = Properties.Resource1.ADDDEPLOYMENTCACHEFAILED;
                    break;
                case("{DELETEDEPLOYMENTCACHE:ITEMDOESNOTEXIST}"):
                    error = Properties.Resource1.DELETEDEPLOYMENTCACHEITEMDOESNOTEXIST;
                    break;
                case ("{DELETEALLDEPLOYMENTCACHEFORSERVER:ITEMDOESNOTEXIST}"):
                    error = Properties.Resource1.DELETEALLDEPLOYMENTCACHEFORSERVERITEMDOESNOTEXIST;
                    break;


                // User Errors
                case ("{GETUSERLOGINNAME:CANNOTADDROLEASSIGNMENTS}"):
                    // User codes end the table; any code not listed above reaches the default
                    // branch.
                    error = Properties.Resource1.GETUSERLOGINNAMECANNOTADDROLEASSIGNMENTS;
                    break;
                case ("{ADDUSER:INVALIDACCOUNT}"):
                    error = Properties.Resource1.ADDUSERINVALIDACCOUNT;
                    break;
                case ("{ADDUSER:GRANTLOGINFAILED}"):
                    error = Properties.Resource1.ADDUSERGRANTLOGINFAILED;
                    break;
                case ("{ADDUSER:GRANTDBACCESSFAILED}"):
                    error = Properties.Resource1.ADDUSERGRANTDBACCESSFAILED;
                    break;

                default:
                    // Unknown codes, plain messages and the empty string come back as passed, in
                    // their original casing rather than the upper-cased copy used for matching;
                    // for example "Timeout" returns "Timeout".
                    error = errCode;
                    break;
                    }

                // Callers get either looked-up text or their own input, with no sign of which case
                // occurred.
                return error;
            }
        }
}
