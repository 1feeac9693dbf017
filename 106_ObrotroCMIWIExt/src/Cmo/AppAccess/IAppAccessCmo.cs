using System;

namespace Obrotro.CMI.WIExt.Cmo.AppAccess
{
    /// <summary>
    /// The application access common task priorities.
    /// </summary>
    public enum CommonTaskPriority
    {
        // 2305 Site/Group, Single/Pre-3.0 Site/Group
        NewSite = 2305 // Create New Site
    }

    /// <summary>
    /// The application access other task priorities.
    /// </summary>
    public enum OtherTaskPriority
    {
        // 5205 Group
        CreateMCMGroup = 5205, // Create MCM Site Group
        // 5225 Group
        CreatePNAGroup = 5225, // Create PNA Site Group

        // 5245 Group
        CreateWIGroup = 5245 // Create WI Site Group
    }
}
