/*
 * Opens the URL of a single selected license server through the system shell. It returns no
 * follow-up task and builds no view control. The task is flagged always available, common,
 * single-select and opening in a new window, with priority 150 against RemoveLSTask's 100.
 */
using System;
using System.Diagnostics;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.LicensingExtension.Localisation;
using System.Drawing;
using Obrotro.CMI.LicensingExtension.CmoTypes;
using System.Windows.Forms;

namespace Obrotro.CMI.LicensingExtension.CmoTypes.LicenseServer
{
    /// <summary>
    /// Task to launch a License Server
    /// </summary>
    [Serializable]
    class LaunchLSTask : ICmiTask
    {
        #region implementation ICmiTask
        public string LocalisedName { get { return LocalisedString.Load("$LaunchLicenseServer"); } }
        public string LocalisedDescription { get { return LocalisedString.Load("$LaunchLicenseServerDesc"); } }
        public bool MultiSelectAllowed { get { return false; } }
        public Image SmallIcon { get { return null; } }
        public Image LargeIcon { get { return null; } }
        public bool CommonTask { get { return true; } }
        public int TaskPriority { get { return 150; } }
        public string MenuLocationLocalisedName { get { return ""; } }
        public string MMCNewMenuName { get { return null; } }
        public TaskType TaskType { get { return TaskType.AlwaysAvailable; } }

        public ICannedSearch SearchQuery { get { return null; } }
        public object SearchOperand { get { return null; } }

        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos) { return null; }
        public bool OpensInNewWindows { get { return true; } }
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            // Only the first selected object is used, and it must be a Cmo or the cast throws.
            // Process.Start hands the URL to the shell, which opens it in the associated
            // application.
            Process.Start(((Cmo)theObjects[0]).Url);
            return null;
        }
        #endregion
    }
}
