using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// A configured alert action of a company (an e-mail, SNMP trap, SCOM event or program to run).
    /// </summary>
    public interface IAlertAction : ICloneable
    {
        AlertActionType ActionType { get; set; }
        Int32 CompanyId { get; set; }
        String CompanyName { get; set; }
        CultureInfo Culture { get; set; }
        Int32 Id { get; set; }
        String Name { get; set; }
        Int32 PersonId { get; set; }
        /// <summary>Minutes alerts are queued before one action runs for all of them; 0 disables queuing.</summary>
        Int32 QueueTimeout { get; set; }

        void GetDisplayProperties(Dictionary<String, String> properties);
        void Initialize(Int32 id, AlertActionType actionType, Int32 companyId, String companyName, Int32 personId);
        void LoadFromProperties(NameValueCollection properties);
        void LoadFromProperties(String properties);
        void SaveToProperties(NameValueCollection properties);
    }

    /// <summary>
    /// The alert an action handler runs for.
    /// </summary>
    [ComVisible(true)]
    public interface IAlertContext
    {
        String ActionConfiguration { get; }
        String ActionName { get; }
        DateTime AlertAgentTime { get; }
        /// <summary>The agent's alert time in this server's local time.</summary>
        DateTime AlertAgentTimeLocal { get; }
        Int32 AlertCount { get; }
        Int32 AlertServerId { get; }
        DateTime AlertServerTime { get; }
        String AlertSource { get; }
        String AlertText { get; }
        String AlertTypeDescription { get; }
        String AlertTypeName { get; }
        Int32 CompanyId { get; }
        String CompanyName { get; }
        String Context { get; }
        String CultureName { get; }
        String DepartmentName { get; }
        String DeviceIPAddress { get; }
        String DeviceName { get; }
        String Domain { get; }
        /// <summary>Domain\UserName, or UserName alone when there is no domain.</summary>
        String FullUserName { get; }
        String HostName { get; }
        String UserName { get; }
    }

    /// <summary>
    /// A request to test an alert action, as posted from the web site.
    /// </summary>
    [ComVisible(true)]
    public interface IAlertActionTestContext
    {
        String ActionName { get; set; }
        Int32 ActionTypeId { get; set; }
        Int32 CompanyId { get; set; }
        String CompanyName { get; set; }
        String Configuration { get; set; }
        String CultureName { get; set; }
        Int32 PersonId { get; set; }
        void InitWithMessageBody(String messageBody);
    }

    /// <summary>
    /// Alerts gathered for one queued action until its timeout expires.
    /// </summary>
    [ComVisible(true)]
    public interface IQueuedAlertContext
    {
        String ActionConfiguration { get; set; }
        Int32 ActionTypeId { get; set; }
        Int32 AlertCount { get; }
        String CultureName { get; set; }
        Int32 DActionId { get; set; }
        Int32 FirstAlertId { get; set; }
        Boolean IsExpired { get; }
        Int32 LastAlertId { get; set; }
        Int32 Timeout { get; set; }
        void AddAlert(Int32 alertId);
        void Initialize(Int32 actionId, Int32 actionTypeId, String actionConfiguration, Int32 firstAlertId, Int32 timeout, String cultureName);
    }

    /// <summary>
    /// Runs the alert actions of one action type.
    /// </summary>
    [ComVisible(true)]
    public interface IAlertActionHandler
    {
        void Execute(IAlertContext context);
        void ExecuteTest(IAlertActionTestContext context);
        void ExecuteQueued(IQueuedAlertContext context);
    }

    /// <summary>
    /// Where the alert actions are stored.
    /// </summary>
    public interface IAlertActionRepository
    {
        void Add(IAlertAction action);
        AlertActionCollection GetActions(Int32 companyId);
        AlertActionCollection GetActionsByActionType(Int32 companyId, AlertActionType actionType);
        IAlertAction GetActionById(Int32 actionId, Int32 companyId);
        IAlertAction GetActionByName(String name, Int32 companyId);
        void Remove(IAlertAction action);
        void Update(IAlertAction action);
    }

    /// <summary>
    /// The alert actions of one company.
    /// </summary>
    public interface IAlertActionService
    {
        void DeleteAction(IAlertAction action);
        IAlertAction GetAction(Int32 id);
        IAlertAction GetAction(String name);
        AlertActionCollection GetAllActions();
        AlertActionCollection GetAllActions(AlertActionType actionType);
        void SaveAction(IAlertAction action);
        void TestAction(IAlertAction action);
    }
}
