/*
 * A parameterless marker attribute for classes. It holds no data and is allowed at most once per
 * class.
 */
using System;

namespace Obrotro.CMI.ReportCentre.Interface
{
    /// <summary>
    /// Summary description for ReportTypeAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class,AllowMultiple=false)]
    public class ReportTypeAttribute : Attribute
    {
        public ReportTypeAttribute()
        {
        }
    }
}
