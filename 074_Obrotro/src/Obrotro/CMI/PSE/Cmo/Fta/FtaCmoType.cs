using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Fta.View;

namespace Obrotro.CMI.PSE.Cmo.Fta
{
    /// <summary>
    /// Singleton instance of the Fta CmoType
    /// </summary>
    public sealed class FtaCmoType : CmoTypeBase
    {
        /// <summary>
        /// Initialised eagerly by the static field, so the task list is set up before any FtaCmo is
        /// created.
        /// </summary>
        private static FtaCmoType s_instance = new FtaCmoType();

        /// <summary>
        /// Instance as singleton pattern
        /// </summary>
        public static FtaCmoType Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Dangerous: This constructor should ONLY be called by the s_instance member variable.
        /// </summary>
        private FtaCmoType()
            : base(typeof(FtaCmo), CmoTypeName.FTA, "$FtaCmoType")
        {
            // Every FtaCmo offers this task, because FtaCmo.IncludeTask accepts all tasks.
            AddTask(AppsViewTask.Instance);

        }
    }
}
