/*
 * A settable carrier of one alert's details, exposed to COM for action handlers. Its only computed
 * members are the local agent time and the domain-qualified user name.
 */
using System;
using System.Runtime.InteropServices;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// An alert as handed to an action handler; filled by the alert service, or with sample values
    /// for a test (AlertActionHandlerBase.GetTestAlertContext).
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    [ProgId("Obrotro.ObtaNo.Alerts.AlertContext")]
    public class AlertContext : IAlertContext
    {
        public String ActionConfiguration { get; set; }
        public String ActionName { get; set; }
        /// <summary>UTC time the agent raised the alert.</summary>
        public DateTime AlertAgentTime { get; set; }
        /// <summary>
        /// ToLocalTime treats a value of Unspecified kind as UTC and returns a value of Local kind
        /// unchanged, so AlertAgentTime should be stored as UTC.
        /// </summary>
        public DateTime AlertAgentTimeLocal { get { return AlertAgentTime.ToLocalTime(); } }
        public Int32 AlertCount { get; set; }
        public Int32 AlertServerId { get; set; }
        public DateTime AlertServerTime { get; set; }
        public String AlertSource { get; set; }
        public String AlertText { get; set; }
        public String AlertTypeDescription { get; set; }
        public String AlertTypeName { get; set; }
        public Int32 CompanyId { get; set; }
        public String CompanyName { get; set; }
        public String Context { get; set; }
        public String CultureName { get; set; }
        public String DepartmentName { get; set; }
        public String DeviceIPAddress { get; set; }
        public String DeviceName { get; set; }
        public String Domain { get; set; }
        public String HostName { get; set; }
        public String UserName { get; set; }

        public String FullUserName
        {
            // With Domain "CORP" and UserName "admin" this gives "CORP\admin". A null or empty
            // Domain returns UserName as it is, even when UserName is null.
            get { return String.IsNullOrEmpty(Domain) ? UserName : Domain + "\\" + UserName; }
        }
    }
}
