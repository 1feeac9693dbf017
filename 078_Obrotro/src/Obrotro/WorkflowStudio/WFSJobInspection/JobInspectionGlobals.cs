using System;
using System.Collections.Generic;
using System.IO;

namespace Obrotro.WorkflowStudio.WFSJobInspection
{
    /// <summary>
    /// State shared by every job inspection window of the process: the directory each job's
    /// workflow project was exported to from the store, so that it is exported once.
    /// </summary>
    public static class JobInspectionGlobals
    {
        private static readonly Dictionary<Guid, string> jobIdToTempPathDict = new Dictionary<Guid, string>();

        /// <summary>Export directory of the workflow project by job id.</summary>
        public static Dictionary<Guid, string> JobIdToTempPathDict
        {
            get { return jobIdToTempPathDict; }
        }

        /// <summary>
        /// Deletes the export directories still on disk and forgets them; called when the
        /// management window closes.
        /// </summary>
        public static void CleanUpTempDirectories()
        {
            foreach (string directory in jobIdToTempPathDict.Values)
            {
                if (Directory.Exists(directory))
                {
                    Directory.Delete(directory, true);
                }
            }
            jobIdToTempPathDict.Clear();
        }
    }
}
