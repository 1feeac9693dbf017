/*
 * Abstract object task that shows hotfix summaries for a single selected object. CreateViewControl
 * asks the framework for the tree nodes of that object and passes them to the hotfix library for
 * summaries. It wraps each summary in a HotfixSummaryCmo and hands the nodes, the wrapped objects
 * and the library's invalid flag to a SummaryHotfix control. The other members return fixed
 * values, and subclasses supply the menu location and CommonTask.
 */
using Obrotro.CMI.CmiInterface;
using System.Windows.Forms;
using Obrotro.CMI.HotfixExtension.Views;
using Obrotro.CMI;
using Obrotro.CMI.HotfixExtension.Cmos.HotfixSummary;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixExtension.Localisation;


namespace Obrotro.CMI.HotfixExtension.Cmos.BaseTasks
{
    public abstract class BaseSummaryView : ICmiTask
    {
        #region ICmiTask Members

        public string LocalisedName
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$Summary_View"); }
        }

        public object SearchOperand
        {
            get { return null; }
        }

        public string LocalisedDescription
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$Summary_View_Description"); }
        }

        public int TaskPriority
        {
            // Priority 3004 sits just below the detailed view's 3005.
            get { return 3004; }
        }

        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            // Only theCmos[0] is read below; the assertion reports a call with any other count.
            HotfixExtension.Trace.Assert(theCmos.Count == 1, "Hotfix summary view task should be invoked only for 1 cmo");
            CollectionOfCmoTreeNode treeNodes = HotfixExtension.Framework.GetCmoTreeNodesForObject(theCmos[0]);
            CollectionOfICmo newCmos = new CollectionOfICmo();
            bool anyInvalid;
            // anyInvalid is set by the library and passed unchanged to the view.
            CollectionOfHotfixSummary summaries = HotfixExtension.Extension.HotfixLibrary.GetHotfixSummaries(treeNodes, out anyInvalid);
            foreach (HotfixInterface.Data.HotfixSummary summary in summaries)
            {
                // A fresh wrapper is built for each summary on every call.
                newCmos.Add(new HotfixSummaryCmo(summary));
            }
            return new SummaryHotfix(treeNodes, newCmos, anyInvalid);
        }

        public TaskType TaskType
        {
            get { return TaskType.ObjectTask; }
        }

        public abstract string MenuLocationLocalisedName
        {
            get;
        }

        public string MMCNewMenuName
        {
            get { return null; }
        }

        public System.Drawing.Image LargeIcon
        {
            get { return null; }
        }

        public System.Drawing.Image SmallIcon
        {
            get { return null; }
        }

        public bool OpensInNewWindows
        {
            get { return false; }
        }

        public ICannedSearch SearchQuery
        {
            get { return null; }
        }

        public abstract bool CommonTask
        {
            get;
        }

        //this property is added for ICmiTask2
        public bool MultiSelectAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// Returns null: as an object task it works through CreateViewControl.
        /// </summary>
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            return null;
        }
        #endregion
    }
}
