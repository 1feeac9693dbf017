/*
 * Holds the single process type descriptor, created eagerly by the static initialiser. When that
 * descriptor is built, it registers TerminateTask as a task of the type.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Process
{
    public sealed class ProcessCmoType : CmoTypeBase
    {
        private static ProcessCmoType s_instance = new ProcessCmoType();

        private ProcessCmoType() :
            base(typeof(ProcessCmo), CmoTypeName.PROCESS, "$ProcessCmoType")
        {
            // TerminateTask.Instance creates that task on first use if it does not exist yet.
            AddTask(TerminateTask.Instance);
        }

        /// <summary>
        /// Get the one and only instance of ProcessCmoType
        /// </summary>
        public static ProcessCmoType Instance 
        { 
            get 
            {
                return s_instance;
            }
        }
    }
}
