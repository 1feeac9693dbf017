/*
 * Provides a canned search that lists the alerts available for a farm, plus the task that exposes
 * it. AvailableAlertsSearch takes the farm from the first search root that is a farm-wide
 * monitoring node or a farm. It asks the framework for all available alert prototypes and wraps
 * each one, except those whose type equals CMIExtension.CAP_ALERT_GUID, in a PrototypeWrapperCmo.
 * The whole batch then goes to the progress service. AvailableAlertsTask is a singleton ICmiTask
 * of type CannedSearch whose SearchQuery returns one shared search instance. Its Activate and
 * CreateViewControl do nothing and return null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.FarmWideMonitoring;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
using Obrotro.CMI.KnowledgeBaseExtension.Searches;
namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks.AlertPrototype
{
    /// <summary>
    /// Search run by AvailableAlertsTask. It has priority 0 and an empty name.
    /// </summary>
    [Serializable]
    public class AvailableAlertsSearch : BaseSearch
    {

        /// <summary>
        /// Default ctor for serialization
        /// </summary>
        public AvailableAlertsSearch() { }

        /// <summary>
        /// Do the search
        /// </summary>
        public override SearchStatus Search(ISearchContext ctx, ICmiExtension extension)
        {
            // Get the Search progress service from the passed in context
            ISearchProgressService progressService = ctx.GetService(typeof(ISearchProgressService)) as ISearchProgressService;

            // Collection of selected items
            CollectionOfICmo selchild = ctx.Roots.GetRoots(extension) as CollectionOfICmo;
            // The extension is cast to CMIExtension to reach its Framework, which is then used as
            // ICmiFramework2.
            CMIExtension ex = extension as CMIExtension;

            Cmo farmCmo = null;
            // Roots are scanned in order and the first match wins. A FarmWideMonCmo is resolved to
            // its FarmCmo, while a farm Cmo is used directly.
            foreach (ICmo cmo in selchild)
            {
                if (cmo is FarmWideMonCmo)
                {
                    FarmWideMonCmo monCmo = cmo as FarmWideMonCmo;
                    farmCmo = monCmo.FarmCmo;
                    break;
                }
                else if(cmo is Cmo)
                {

                    farmCmo = (Cmo)cmo;
                    break;
                }
            }
            if (farmCmo != null)
            {
                //get all available alerts
                CollectionOfIAlertPrototype cap = ((ICmiFramework2)ex.Framework).AllAvailableAlerts(farmCmo);
                CollectionOfICmo tem = new CollectionOfICmo();
                foreach (IAlertPrototype ap in cap)
                {
                    // Prototypes of the excluded type are dropped. Every other one is wrapped
                    // together with the farm and the extension.
                    if (ap.AlertTypeGUID != CMIExtension.CAP_ALERT_GUID)
                    {
                        PrototypeWrapperCmo pwc = new PrototypeWrapperCmo(ap, farmCmo, ex);
                        tem.Add(pwc);
                    }
                }
                //update result
                bool bVal = progressService.Update(tem);
                // Reports Done only when the progress service accepts the update. A false result,
                // or no matching root, gives Canceled.
                if (bVal == true)
                {
                    return SearchStatus.Done;
                }
            }
            return SearchStatus.Canceled;
        }
        //Define search priority
        public override int Priority { get { return 0; } }

        //Define search name
        public override String Name { get { return ""; } }

    }

    /// <summary>
    /// Singleton task that implements ICmiTask directly, without BaseTask, and supplies its name
    /// and description from localised resources.
    /// </summary>
    [Serializable]
    public class AvailableAlertsTask : ICmiTask
    {

        /// <summary>
        /// One search object shared by every caller through SearchQuery.
        /// </summary>
        private static ICannedSearch c_cannedSearch = new AvailableAlertsSearch();
        private static AvailableAlertsTask s_instance = null;

        public static AvailableAlertsTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new AvailableAlertsTask();
                }
                return s_instance;
            }
        }

        private AvailableAlertsTask()
        {
        }

        public string LocalisedName
        {
            get { return LocalisedString.Load("KnowledgeCenterExtension_AlertPrototype_", "$AvailableAlertsTaskName"); }
        }

        public string LocalisedDescription
        {
            get { return LocalisedString.Load("KnowledgeCenterExtension_AlertPrototype_", "$AvailableAlertsTaskDesc"); }
        }

        public Image SmallIcon
        {
            get { return null; }
        }

        public Image LargeIcon
        {
            get { return null; }
        }

        public bool MultiSelectAllowed
        {
            get { return false; }
        }

        public bool CommonTask
        {
            get { return false; }
        }

        public int TaskPriority
        {
            // Ordering value for this task; it has no icons, no menu path and no MMC new-menu
            // name.
            get { return 4310; }
        }

        public string MenuLocationLocalisedName
        {
            get { return ""; }
        }

        public string MMCNewMenuName
        {
            get { return null; }
        }

        /// <summary>
        /// Declares the task as a canned search, and SearchQuery supplies the search object.
        /// </summary>
        public TaskType TaskType
        {
            get { return TaskType.CannedSearch; }
        }

        /// <summary>
        /// Get the CannedSearch object.
        /// </summary>
        public ICannedSearch SearchQuery
        {
            get { return c_cannedSearch; }
        }

        public object SearchOperand
        {
            get { return null; }
        }

        public Boolean OpensInNewWindows { get { return false; } }

        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            return null;
        }

        /// <summary>
        /// Does nothing and returns null. The task's work is done by the search returned from
        /// SearchQuery.
        /// </summary>
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            return null;
        }
    }
}
