using System;
using System.Configuration;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Configuration;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Facilitates the creation of new action handlers by providing default behaviors common to all handlers.  New
    /// action handler types should derive from this class. Note: Derived types should be marked with 
    /// System.Runtime.InteropServices attributes to support Advanced Install Actions and Test Action functionality.
    /// </summary>
    /// <example>
    /// The following code illustrates the minimum required attributes:
    /// [Guid("6E6CCF22-B501-4EE7-863F-4F9F76188072"),
    /// ProgId("Obrotro.ObtaNo.Alerts.AlertActionTypeSchema"),
    /// ClassInterface(ClassInterfaceType.None),
    /// ComVisible(true)]
    /// </example>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public abstract class AlertActionHandlerBase : IAlertActionHandler
    {
        private const String MessageSourceAlertAction = "Alert Action";
        /// <summary>
        /// Message Type for error messages in the Core.Messages table
        /// </summary>
        protected const String MessageTypeError = "TYPE_ERROR";
        /// <summary>
        /// Message Type for info messages in the Core.Messages table
        /// </summary>
        protected const String MessageTypeInfo = "TYPE_INFO";

        /// <summary>
        /// Executes the action as defined in a derived class. Derived classes supporting synchonous alerts must implement this method.
        /// </summary>
        /// <param name="context">
        /// Provides action context and stores results.
        /// </param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public abstract void Execute(IAlertContext context);

        /// <summary>
        /// Executes a test of the action as defined in a derived class.
        /// </summary>
        /// <param name="context">
        /// Provides action context and stores results.
        /// </param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)] 
        public abstract void ExecuteTest(IAlertActionTestContext context);

        /// <summary>
        /// Inserts a message for the Core.Message table.
        /// </summary>
        /// <param name="companyId">Company ID</param>
        /// <param name="messageType">Message Type</param>
        /// <param name="textId">Message Text ID</param>
        /// <param name="args">Message text parameters</param>
        protected static void AddDBMessage(int companyId, string messageType, int textId, params object[] args)
        {
            string[] textParams = new string[21];
            for (int i = 0; i < args.Length; i++)
            {
                // ToString uses the current culture, so numbers and dates in messages follow the
                // thread's formatting.
                string param = args[i] == null ? string.Empty : args[i].ToString();
                if (param.Length > 4000)
                {
                    param = param.Substring(0, 4000);
                }
                textParams[i] = param;
            }

            // Each call opens its own helper on the configured connection string, so this method
            // needs no handler instance.
            DBHelper db = new DBHelper(EsConfigurationManager.AppSettings.ConnectionString);
            db.ExecuteReturnParam("core_message_add_message_params",
                DataUtility.MP("@compid", System.Data.SqlDbType.Int, 0, companyId),
                DataUtility.MP("@inst_guid", System.Data.SqlDbType.NVarChar, 50, DBNull.Value),
                DataUtility.MP("@type", System.Data.SqlDbType.NVarChar, 20, messageType),
                DataUtility.MP("@source", System.Data.SqlDbType.NVarChar, 80, MessageSourceAlertAction),
                DataUtility.MP("@textid", System.Data.SqlDbType.Int, 0, textId),
                DataUtility.MP("@param_count", System.Data.SqlDbType.Int, 0, textParams.Length),
                DataUtility.MP("@text_param_0", System.Data.SqlDbType.NVarChar, 4000, textParams[0]),
                DataUtility.MP("@text_param_1", System.Data.SqlDbType.NVarChar, 4000, textParams[1]),
                DataUtility.MP("@text_param_2", System.Data.SqlDbType.NVarChar, 4000, textParams[2]),
                DataUtility.MP("@text_param_3", System.Data.SqlDbType.NVarChar, 4000, textParams[3]),
                DataUtility.MP("@text_param_4", System.Data.SqlDbType.NVarChar, 4000, textParams[4]),
                DataUtility.MP("@text_param_5", System.Data.SqlDbType.NVarChar, 4000, textParams[5]),
                DataUtility.MP("@text_param_6", System.Data.SqlDbType.NVarChar, 4000, textParams[6]),
                DataUtility.MP("@text_param_7", System.Data.SqlDbType.NVarChar, 4000, textParams[7]),
                DataUtility.MP("@text_param_8", System.Data.SqlDbType.NVarChar, 4000, textParams[8]),
                DataUtility.MP("@text_param_9", System.Data.SqlDbType.NVarChar, 4000, textParams[9]),
                DataUtility.MP("@text_param_10", System.Data.SqlDbType.NVarChar, 4000, textParams[10]),
                DataUtility.MP("@text_param_11", System.Data.SqlDbType.NVarChar, 4000, textParams[11]),
                DataUtility.MP("@text_param_12", System.Data.SqlDbType.NVarChar, 4000, textParams[12]),
                DataUtility.MP("@text_param_13", System.Data.SqlDbType.NVarChar, 4000, textParams[13]),
                DataUtility.MP("@text_param_14", System.Data.SqlDbType.NVarChar, 4000, textParams[14]),
                DataUtility.MP("@text_param_15", System.Data.SqlDbType.NVarChar, 4000, textParams[15]),
                DataUtility.MP("@text_param_16", System.Data.SqlDbType.NVarChar, 4000, textParams[16]),
                DataUtility.MP("@text_param_17", System.Data.SqlDbType.NVarChar, 4000, textParams[17]),
                DataUtility.MP("@text_param_18", System.Data.SqlDbType.NVarChar, 4000, textParams[18]),
                DataUtility.MP("@text_param_19", System.Data.SqlDbType.NVarChar, 4000, textParams[19]));
        }

        /// <summary>
        /// Prepares an instance of AlertContext for use as an IAlertActionTestContext by providing a default 
        /// implementation of IAlertActionTestContext.
        /// </summary>
        /// <param name="actionContext">
        /// The context of the action to be executed.
        /// </param>
        /// <returns>
        /// An AlertContext Object.
        /// </returns>
        /// <remarks>
        /// Intended for use by concrete implementations that also use IAlertActionTestContext.
        /// </remarks>
        protected AlertContext GetTestAlertContext(IAlertActionTestContext actionContext)
        {
            // Throws if CultureName is null or is not a recognised culture name.
            CultureInfo language = CultureInfo.CreateSpecificCulture(actionContext.CultureName);
            ResourceManager resources = Properties.Alerts.ResourceManager;

            AlertContext alertContext = new AlertContext();
            alertContext.DeviceName = resources.GetString("AlertActionHandler_DeviceNameTestValue", language);
            alertContext.HostName = EsConfigurationManager.AppSettings["ZTECH_WEB_ADDR"];
            alertContext.Domain = resources.GetString("AlertActionHandler_DomainTestValue", language);
            alertContext.UserName = resources.GetString("AlertActionHandler_UserNameTestValue", language);
            alertContext.CompanyId = actionContext.CompanyId;
            alertContext.CompanyName = actionContext.CompanyName;
            alertContext.DepartmentName = resources.GetString("AlertActionHandler_DeptNameTestValue", language);
            // A fixed sample address, because a test alert has no real device.
            alertContext.DeviceIPAddress = "0.0.0.0";
            alertContext.AlertSource = resources.GetString("AlertActionHandler_AlertSourceTestValue", language);
            alertContext.AlertText = resources.GetString("AlertActionHandler_AlertTextTestValue", language);
            alertContext.Context = resources.GetString("AlertActionHandler_ContextTestValue", language);
            alertContext.AlertTypeDescription = resources.GetString("AlertActionHandler_AlertTypeDescriptionTestValue", language);
            // Both times are UTC and set to the moment of the test, with a count of one, as for a
            // single fresh alert.
            alertContext.AlertAgentTime = DateTime.UtcNow;
            alertContext.AlertServerTime = DateTime.UtcNow;
            alertContext.AlertCount = 1;
            alertContext.ActionName = actionContext.ActionName;
            alertContext.ActionConfiguration = actionContext.Configuration;
            alertContext.CultureName = actionContext.CultureName;

            return alertContext;
        }

        /// <inheritdoc />
        public virtual void ExecuteQueued(IQueuedAlertContext context)
        {
            throw new NotSupportedException("Queued alerts are not supported by this alert action type.");
        }
    }
}
