/*
 * Declares three serializable enumerations for encoding and sort choices; each is tied to its own
 * TypeConverter, which handles conversion of its values, for instance to and from text.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.WFSResources;
using Obrotro.WorkflowStudio.Common;
using System.ComponentModel;
using System.Management;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;
using Microsoft.PowerShell;
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2

{
    #region Enumeration Support

    /// <summary>
    /// Members carry explicit values 0 to 3, so each name keeps its integer even if members are
    /// reordered or added.
    /// </summary>
    [TypeConverter(typeof(CSVEncodingConverter))]
    [Serializable()]
    public enum CSVEncoding
    {
        Unicode = 0,
        UTF7 = 1,
        UTF8 = 2,
        ASCII = 3
    }

    [TypeConverter(typeof(SortOrderConverter))]
    [Serializable()]
    public enum SortOrder
    {
        Ascending = 0,
        Descending = 1
    }

    /// <summary>
    /// Values run 0 to 7 without gaps, and the member order sets no meaning beyond these numbers.
    /// </summary>
    [TypeConverter(typeof(XMLEncodingConverter))]
    [Serializable()]
    public enum XMLEncoding
    {
        Unicode = 0,
        UTF7 = 1,
        UTF8 = 2,
        UTF32 = 3,
        BigEndianUnicode = 4,
        Default = 5,
        OEM = 6,
        ASCII = 7
    }

    #endregion
    
}
