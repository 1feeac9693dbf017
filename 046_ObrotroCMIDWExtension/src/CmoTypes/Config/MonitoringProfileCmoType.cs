/*
 * Declares the type descriptor for monitoring profile Cmos as a singleton built by a static field
 * initialiser. The private constructor registers the type with CmoTypeBase, giving the name
 * "MONITORING_PROFILE", the title resource key and a false flag. It then adds ten tasks, which
 * cover servers, perfmon metrics, deletion, XML export and import, moving, server membership,
 * duplication and property changes.
 */
namespace Obrotro.CMI.DWExtension.CmoTypes.Config
{
    using System.Windows.Forms;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CpsSdk.Base;
    using Obrotro.CMI.DWExtension.BaseTypes;
    using Obrotro.CpsSdk;
    using Obrotro.CpsSdk.Exceptions;
    using Obrotro.CMI.DWExtension.CmoTypes.Farm;
    using Obrotro.CMI.DWExtension.Localisation;
    using Obrotro.CMI.DWExtension.Tasks;
    using Obrotro.CMI.DWExtension.Tasks.MonitoringProfile;
    using Obrotro.CMI.DWExtension.Permissions;

    /// <summary>
    /// Static class for MonitoringProfileCmo type instance.
    /// </summary>
    public class MonitoringProfileCmoType : CmoTypeBase
    {
        private static MonitoringProfileCmoType s_instance = new MonitoringProfileCmoType();

        /// <summary>
        /// Tasks are added only here, once, when the static field initialiser builds the single
        /// instance.
        /// </summary>
        private MonitoringProfileCmoType()
            : base(typeof(MonitoringProfileCmo), "MONITORING_PROFILE", "$MonitoringProfileTitle", false)
        {
            AddTask(ServersTask.Instance);
            AddTask(PerfmonMetricsTask.Instance);
            AddTask(DeleteMpTask.Instance);
            AddTask(ExportToXmlFileTask.Instance);
            AddTask(ImportFromXmlFileTask.Instance);
            AddTask(AddPerfmonMetricTask.Instance);
            AddTask(MoveMpTask.Instance);
            AddTask(AddRemoveServersTask.Instance);
            AddTask(DuplicateMpTask.Instance);
            AddTask(ModifyPropertiesTask.Instance);
        }
        /// <summary>
        /// Singleton instance of MonitoringProfileCmoType.
        /// </summary>
        public static MonitoringProfileCmoType Instance
        {
            get { return s_instance; }
        }

    } // MonitoringProfileCmoType

} // Obrotro.CMI.DWExtension.CmoTypes.Config
