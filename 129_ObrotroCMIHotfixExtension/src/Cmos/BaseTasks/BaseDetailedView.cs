/*
 * Abstract object task that shows detailed hotfix data for a single selected object.
 * CreateViewControl asks the framework for the tree nodes of that object and passes them to the
 * hotfix library for hotfix details. It wraps each hotfix in a HotfixCmo and hands the nodes, the
 * wrapped objects and the library's invalid flag to a DetailedHotfix control. The other members
 * return fixed values, and subclasses supply the menu location and CommonTask.
 */
using Obrotro.CMI.CmiInterface;
using System.Windows.Forms;
using Obrotro.CMI.HotfixExtension.Views;
using Obrotro.CMI;
using Obrotro.CMI.HotfixExtension.Cmos.HotfixSummary;
using Obrotro.CMI.HotfixExtension.Cmos.Hotfix;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.Cmos.BaseTasks
{
    public abstract class BaseDetailedView : ICmiTask
    {
        #region ICmiTask Members

        public string LocalisedName
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$Detailed_View"); }
        }

        public object SearchOperand
        {
            get { return null; }
        }

        public string LocalisedDescription
        {
            get { return LocalisedString.Load("Hotfix_Cmo_", "$Detailed_View_Description"); }
        }

        /// <summary>
        /// Shares priority 3005 with the new-configuration task.
        /// </summary>
        public int TaskPriority
        {
            get { return 3005; }
        }

        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            // Only theCmos[0] is used below; the assertion reports a call made with any other
            // count.
            HotfixExtension.Trace.Assert(theCmos.Count == 1, "Hotfix Details view task should be invoked only for 1 cmo");
            CollectionOfCmoTreeNode treeNodes = HotfixExtension.Framework.GetCmoTreeNodesForObject(theCmos[0]);
            CollectionOfICmo newCmos = new CollectionOfICmo();
            bool anyInvalid;
            // anyInvalid is filled by the library and passed unchanged to the view, which receives
            // it together with the tree nodes.
            CollectionOfHotfix hotfixes = HotfixExtension.Extension.HotfixLibrary.GetHotfixDetails(treeNodes, out anyInvalid);
            foreach (HotfixInterface.Data.Hotfix hotfix in hotfixes)
            {
                // A new wrapper object is built for each returned hotfix on every call, so the
                // view never shares objects with an earlier view.
                newCmos.Add(new HotfixCmo(hotfix));
            }
            return new DetailedHotfix(treeNodes, newCmos, anyInvalid);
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
        /// Returns null: as an object task it works through CreateViewControl, not through
        /// activation.
        /// </summary>
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            return null;
        }
        #endregion
    }
}
