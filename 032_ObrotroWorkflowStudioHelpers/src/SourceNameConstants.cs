using System;

namespace Obrotro.WorkflowStudio.Helpers
{
    /// <summary>
    /// The trace source names that the programs pass to TraceHelper, one per program beside its
    /// log file in LogNameConstants. InitializeSource also registers each name as an event log
    /// source.
    /// </summary>
    public class SourceNameConstants
    {
        public static String MUI = "CWSManagementUI";
        public static String DUI = "CWSDesignerUI";
        public static String RUNTIME = "CWSRuntime";
        public static String CMDLETS = "CWSCmdlets";
        public static String DSCMDLETS = "CWSDataStoreCmdlets";
    }
}
