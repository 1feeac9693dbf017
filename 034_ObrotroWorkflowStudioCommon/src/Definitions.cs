/*
 * Supplies workflow designer toolbox items that fill in new composite activities, plus a category
 * attribute that looks up localized property-grid categories. When a composite activity is created
 * from the toolbox, the base item adds a fault handlers container to it. The loop item starts from
 * that result, then adds a uniquely named child sequence and a handler for BreakLoopException
 * inside that container. The category attribute reads its text through a ResourceManager built
 * over the caller type's assembly. It falls back to the base CategoryAttribute lookup when no
 * caller type or resource name is set, or when the lookup throws.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.ComponentModel.Design;
using System.Windows;

using Obrotro.WorkflowStudio.Helpers;
using System.Diagnostics;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Workflow.Activities;
using System.Windows.Forms;

namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// Version of class ActivityToolboxItem that adds a fault handlers activity to composite activities.
    /// </summary>
    [Serializable]
    public class BaseActivityToolboxItem : ActivityToolboxItem
    {
        public BaseActivityToolboxItem() : base() { }
        public BaseActivityToolboxItem(Type type) : base(type) { }
        public BaseActivityToolboxItem(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Restores the item's serialized state from the info when the toolbox item is rebuilt
            // through serialization.
            base.Deserialize(info, context);
        }
        
        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            IComponent[] components = base.CreateComponentsCore(designerHost);
            // Only the first created component is examined; if it is not a composite activity, the
            // components are returned unchanged.
            CompositeActivity compositeActivity = components[0] as CompositeActivity;
            if (compositeActivity != null)
            {
                try
                {
                    compositeActivity.Activities.Add(new FaultHandlersActivity());
                }
                catch (Exception exception)
                {
                    // A failed add is traced and reported in a message box, and the components are
                    // still returned without a fault handlers container.
                    TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);
                    System.Windows.MessageBox.Show(exception.Message, Resources.MsgBoxTitle_WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            return components;
        }      
    }

    /// <summary>
    /// Toolbox item for loop activities that adds a uniquely named child sequence and a break loop fault handler.
    /// </summary>
    [Serializable]
    public class ForEachActivityToolboxItem : BaseActivityToolboxItem
    {
        public ForEachActivityToolboxItem() : base() { }
        public ForEachActivityToolboxItem(Type type) : base(type) { }
        public ForEachActivityToolboxItem(SerializationInfo info, StreamingContext context) : base(info, context) { }

        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {

            IComponent[] components = base.CreateComponentsCore(designerHost);
            CompositeActivity compositeActivity = components[0] as CompositeActivity;
            if (compositeActivity != null)
            {
                //For the ForEach, core workflow designer does not add the child sequence. We do that automatically.
                SequenceActivity sqa = new SequenceActivity();
                //give unique name
                bool found = false;
                // Candidate names start at suffix 1, so with prefix "Seq" the names tried are
                // "Seq1", then "Seq2" if "Seq1" is taken, and so on.
                int inc = 1;
                string defaultSeqName = Resources.ActivityNamePrefix_SequenceActivity;
                // The prefix is chosen by comparing the new activity's name, ignoring case, with
                // the English-only names of the two loop activities; any other name keeps the
                // generic sequence prefix.
                if (String.Compare(compositeActivity.Name, EnglishOnly.Activity_ForEach, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    defaultSeqName = Resources.ActivityNamePrefix_CurrentItemSequence;
                }
                else if (String.Compare(compositeActivity.Name, EnglishOnly.Activity_WhileLoop, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    defaultSeqName = Resources.ActivityNamePrefix_LoopSequence;
                }
                while (!found)
                {
                    // Each candidate is looked up from the designer's root activity, and the loop
                    // ends at the first name that is not found, so the sequence name does not
                    // clash with one already in the workflow.
                    Activity act = ((Activity)designerHost.RootComponent).GetActivityByName(defaultSeqName + inc.ToString(System.Globalization.CultureInfo.InvariantCulture), false);
                    if (act == null)
                    {
                        sqa.Name = defaultSeqName + inc.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        found = true;
                    }
                    inc++;
                }
                compositeActivity.Activities.Add(sqa);

                //Add the breakloop handler
                Activity fha = null;
                // Picks the fault handlers container that the base item added, matching the exact
                // type only.
                foreach (Activity act in compositeActivity.Activities)
                {
                    if (act.GetType() == typeof(FaultHandlersActivity))
                    {
                        fha = act;
                        break;
                    }
                }
                Activity breakLoopHandler = null;
                // Searches only the composite's direct children for a handler already bound to
                // BreakLoopException, so that a second one is not added.
                foreach (Activity act in compositeActivity.Activities)
                {
                    if (act.GetType() == typeof(FaultHandlerActivity))
                    {
                        FaultHandlerActivity fh = act as FaultHandlerActivity;
                        if (fh.FaultType == typeof(BreakLoopException))
                        {
                            breakLoopHandler = act;
                            break;
                        }
                    }
                }
                // The break loop handler is added only when a fault handlers container exists, so
                // nothing is added if the base step failed to create one.
                if (fha != null && breakLoopHandler == null)
                {
                    CompositeActivity temp = (CompositeActivity)fha;
                    FaultHandlerActivity newBreakLoopHandler = new FaultHandlerActivity();
                    newBreakLoopHandler.FaultType = typeof(BreakLoopException);
                    if (temp != null)
                    {
                        temp.Activities.Add(newBreakLoopHandler);
                    }
                }
            }

            return components;
        }
    }

    /// <summary>
    /// To provide the categories from the WFS resources localized strings
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event)]
    public class LocCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// The resource key to look up; callerType supplies the assembly and default namespace, and
        /// rm and resourceSet are filled in during lookup.
        /// </summary>
        string desiredRes = null;
        Type callerType = null;
        ResourceManager rm = null;
        string resourceSet = null;

        /// <summary>
        /// For named arguments: ResourceName and ResourceType are set afterwards.
        /// </summary>
        public LocCategoryAttribute()
        {
        }

        /// <summary>
        /// The key is also passed to the base class as the category value, so the base fallback
        /// receives the key itself.
        /// </summary>
        public LocCategoryAttribute(string categoryResStr)
            : base(categoryResStr)
        {
            this.desiredRes = categoryResStr;
        }

        public LocCategoryAttribute(string categoryResStr, Type callerType)
            : base(categoryResStr)
        {
            this.desiredRes = categoryResStr;
            if (callerType != null)
            {
                this.callerType = callerType;
            }
        }

        public LocCategoryAttribute(string categoryResStr, Type callerType, string resSet)
            : base(categoryResStr)
        {
            this.desiredRes = categoryResStr;
            this.resourceSet = resSet;
            if (callerType != null)
            {
                this.callerType = callerType;
            }
        }

        /// <summary>
        /// CallerType and ResourceType share one field, so whichever is set last wins.
        /// </summary>
        public Type CallerType
        {
            set
            {
                callerType = value;
            }
            get
            {
                return callerType;
            }
        }
        public string ResourceName
        {
            set
            {
                desiredRes = value;
            }
            get
            {
                return desiredRes;
            }
        }
        public Type ResourceType
        {
            set
            {
                callerType = value;
            }
            get
            {
                return callerType;
            }
        }
        /// <summary>
        /// A manager assigned here is replaced by a new one whenever GetLocalizedString reaches the
        /// resource lookup.
        /// </summary>
        public ResourceManager RM
        {
            set
            {
                rm = value;
            }
            get
            {
                return rm;
            }
        }
        public string ResourceSet
        {
            set
            {
                resourceSet = value;
            }
            get
            {
                return resourceSet;
            }
        }

        protected override string GetLocalizedString(string value)
        {
            string locStr = null;
            // Without a caller type or a non-blank resource name, there is nothing to build a
            // ResourceManager from, so the base lookup is used, with null turned into an empty
            // string.
            if (callerType == null || desiredRes == null || desiredRes.Trim().Length == 0)
            {
                locStr = base.GetLocalizedString(value);
                if (locStr == null)
                {
                    locStr = "";
                }
                return locStr;
            }
            if (resourceSet == null || resourceSet.Trim().Length == 0)
            {
                // The default base name is the caller type's namespace plus a fixed suffix. It is
                // stored in the field, so later calls reuse it.
                resourceSet = callerType.Namespace + EnglishOnly.Default_Resources_Suffix;
            }
            try
            {
                rm = new ResourceManager(resourceSet, callerType.Assembly);
                if (rm != null)
                {
                    // A key missing from the resource set yields an empty string rather than
                    // falling back to the base lookup; only an exception reaches the fallback
                    // below.
                    locStr = rm.GetString(desiredRes);
                    if (locStr == null)
                    {
                        locStr = "";
                    }
                    return locStr;
                }
            }
            catch
            {
                // do nothing, goto the failsafe below                                
            }
            // otherwise failsafe (which is default implementation) - go with resourcemanager search that lives WFDesighner dll
            locStr = base.GetLocalizedString(value);
            // Every path returns a string, never null, so the property grid always gets a category
            // text, possibly empty.
            if (locStr == null)
            {
                locStr = "";
            }
            return locStr;
        }
    }
}
