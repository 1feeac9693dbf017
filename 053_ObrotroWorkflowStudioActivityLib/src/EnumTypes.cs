using System;
using System.Linq;
using System.ComponentModel;
using System.Workflow.ComponentModel;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// Simulates how to add or remove GPO
    /// </summary>
    [TypeConverter(typeof(ActionTypeConverter))]
    public enum ActionType
    {
        /// <summary>
        /// Assumes member missing from list and attempts to add
        /// </summary>
        Add = 0,
        /// <summary>
        /// Assumes member exists and attempts to remove
        /// </summary>
        Remove,
        /// <summary>
        /// Removes member regardless of existing membership
        /// </summary>
        RemoveTrustee,
    }

    /// <summary>
    /// Simulates how to handle delegation permissions
    /// </summary>
    [TypeConverter(typeof(DelegationActionTypeConverter))]
    public enum DelegationActionType
    {
        /// <summary>
        /// Enables/Disabled only specified permissions, permits all others
        /// </summary>
        PerfAction = 0,
        /// <summary>
        /// Does not simulate a changes to permissions for the person
        /// </summary>
        NoChange,
    }

    /// <summary>
    /// Report Generation Output Type
    /// </summary>
    [TypeConverter(typeof(ReportTypeConverter))]
    public enum ReportTypeEnum
    {
        /// <summary>
        /// Generates XML Report
        /// </summary>
        XML = 0,
        /// <summary>
        /// Generates HTML Report
        /// </summary>
        HTML,
    }
}
