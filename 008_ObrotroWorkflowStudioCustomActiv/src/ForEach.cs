namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
{
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.Properties;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
	using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;

    #region Class ForEach

    /// <summary>
    /// This is a ForEach Activity that executes its childern for each of the items in a given input collection
    /// </summary>
    [LocDisplayName("ActivityName_ForEachObject", typeof(ForEach))]
    [LocDescription("ActivityDesc_ForEachObject", typeof(ForEach))]
    [ActivityTreePath("ActivityTreePath_WorkflowControl", typeof(ForEach))]
    [Designer(typeof(ForEachActivityDesigner))]
    [ActivityValidator(typeof(ForEachValidator))]
    [ToolboxItem(typeof(ForEachActivityToolboxItem))]
    [ActivityReferenceAssemblies(new string[] { "Common, Version=1.0.0.0, Culture=neutral, PublicKeyToken=78e03b5295a4e20d" })]
    [ToolboxBitmap(typeof(ForEach), "Resources.ForEach16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.ForEach32.png", AssemblyType = typeof(ForEach))]
    public class ForEach : ActivityBase, GlobalUtilities.IExtendedCollectionType
    {
        #region member variables
        // dependency properties
        public static DependencyProperty InputCollectionProperty = DependencyProperty.Register("InputCollection", typeof(Object), typeof(ForEach));
        // Output property. Activities inside the loop bind to it to read the item of the current
        // pass.
        public static DependencyProperty CurrentItemProperty = DependencyProperty.Register("CurrentItem", typeof(Object), typeof(ForEach));
        // Kept across passes, because each pass after the first is started from OnChildDone and
        // continues from the previous MoveNext.
        IEnumerator Enumerator;
        // Counts from 1: it reads 1 while the first item runs.
        decimal iterationCount = 0;
        #endregion member variables
		
		#region Constructor
        public ForEach()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "forEach";
        }

		#endregion Constructor

        #region Properties

        /// <summary>
        /// This is the current iteration ID. This read-only property provides the current index 
        /// to any activity within a ForEach activity, incrementing every time the execution moves to the next item.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [LocDescription("PropDesc_CurrentCounter", typeof(ForEach))]
        [ShowInWFSEditors]
        [LocCategory("Category_ReadOnlyOutput", typeof(ForEach))]
		[LocDisplayName("PropName_CurrentCounter", typeof(ForEach))]
        public decimal CurrentCounter
        {
            get
            {
                return iterationCount;
            }
            set
            {
                iterationCount = value;
            }
        }

        /// <summary>
        /// This is the collection of items for which you would like to execute the children activities. 
        /// The input collection can be provided in one of two ways:
        /// 1) An output from another activity (eg.: [ActivityName_SelectPropertyObjects.Value]). This will achieve data binding.
        /// 2) A valid .NET expression (eg.: { 1, 2, 3, 4}. This can be used when static input is to be provided.
        /// If the input collection is neither of the above, an error will occur.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_InputCollection", typeof(ForEach))]
        [LocDisplayName("PropName_InputCollection", typeof(ForEach))]
        [LocCategory("Parameters", typeof(ForEach))]
        [ShowInWFSEditors]
        public Object InputCollection
        {
            get
            {
                return GetValue(InputCollectionProperty);
            }
            set
            {
                SetValue(InputCollectionProperty, value);
                // InnerType is only refreshed once the activity sits in a designer tree. While
                // Parent is null, the collection is only stored.
                if (Parent != null)
                {
                    List<string> Properties = new List<string>();
                    InnerType = PSHelper.GetPropertiesOfList(this, InputCollectionProperty, ref Properties);
                }
            }
        }

        /// <summary>
        /// This is currently selected item from the input collection during runtime. This read-only output property
        /// can be used as a binding input to the designated properties in other activities
        /// </summary>
        [Browsable(true), Output]
        [ShowInWFSEditors]
        [LocCategory("Category_ReadOnlyOutput", typeof(ForEach))]
        [LocDisplayName("PropName_CurrentItem", typeof(ForEach))]
        [LocDescription("PropDesc_CurrentItem", typeof(ForEach))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        public Object CurrentItem
        {
            get
            {
                return GetValue(CurrentItemProperty);
            }
            set
            {
                SetValue(CurrentItemProperty, value);
            }
        }

        #endregion properties

        #region Execute

        // The collection is resolved and its enumerator taken before the child check. A null
        // collection therefore throws even when the loop has no children.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (executionContext == null)
            {
                throw new ArgumentNullException(Resources.ERR_ExecutionContext_Null);
            }

            // get an enumerator over the InputCollection
            IEnumerable inputItems = HandleInputCollection(InputCollection, true);
            if (inputItems == null)
            {
                throw new ArgumentNullException(Resources.ERR_InputCollection_Null);
            }
            Enumerator = inputItems.GetEnumerator();

            // execute children if any
            if (EnabledActivities.Count > 0)
            {
                // Reports Executing so the activity stays open until ExecuteNextInputObject or
                // OnChildDone closes it.
                ExecuteNextInputObject(executionContext);
                return ActivityExecutionStatus.Executing;
            }

            // no children, so we're done!
            return ActivityExecutionStatus.Closed;
        }

        private void ExecuteNextInputObject(ActivityExecutionContext executionContext)
        {
            // An empty collection closes here on the first call. No child runs, and CurrentCounter
            // stays at its current value.
            if (Enumerator.MoveNext() == false)
            {
                // We are done executing this activity
                executionContext.CloseActivity();
                return;
            }

            // set CurrentItem to the current input collection item
            CurrentItem = Enumerator.Current;
			// Set before the child context is created, so bindings inside the pass read the new
			// item and count. Example: for { 1, 2, 3 } the passes see CurrentItem 1, 2, 3 with
			// CurrentCounter 1, 2, 3, and both keep their last values after the loop closes.
			CurrentCounter++;

            // create the execution context and get the first executable childnode
            ActivityExecutionContext exeChildContext = executionContext.ExecutionContextManager.CreateExecutionContext(this.EnabledActivities[0]);
            // Only the first enabled child runs per item, each time in a new execution context
            // created from it.
            Activity exeChild = exeChildContext.Activity;
            // register for the child completion event
            exeChild.Closed += this.OnChildDone;
            exeChildContext.ExecuteActivity(exeChild);
        }

        // Handles the Closed event of the child instance. The sender is the ForEach's own
        // execution context, which is checked below.
        private void OnChildDone(Object contextObj, ActivityExecutionStatusChangedEventArgs aescEventArg)
        {
            if (aescEventArg == null)
            {
                throw new ArgumentNullException(Resources.ERR_OnChildDone_Null);
            }
            if (contextObj == null || contextObj is ActivityExecutionContext == false)
            {
                throw new ArgumentNullException(Resources.ERR_Context_Parameter_for_OnChildDone);
            }
            ActivityExecutionContext context = contextObj as System.Workflow.ComponentModel.ActivityExecutionContext;

            //callback must have been called by the ST-AR we scheduled
            // validate the assumptions
            if (context.Activity as ForEach == null)
            {
                throw new ArgumentException(Resources.ERR_OnChildDone_Not_Called_By_ForEach);
            }

            // unregister and complete the execution context
            aescEventArg.Activity.Closed -= this.OnChildDone;
            // A parent cannot close while a child context it created is still open. Completing the
            // spawned context here, before moving on, keeps at most one open at a time.
            context.ExecutionContextManager.CompleteExecutionContext(context.ExecutionContextManager.GetExecutionContext(aescEventArg.Activity));

            //Continue execution if the activity has not been cancelled
            if (this.ExecutionStatus == ActivityExecutionStatus.Executing)
            {
                // Only a loop that is still Executing advances to the next item. When it is
                // cancelling or faulting, the rest of the collection is skipped and the activity
                // closes.
                ExecuteNextInputObject(context);
            }
            else
            {
                context.CloseActivity();
            }
        }

        #endregion Execute

        #region IExtendedCollectionType Members

        Type _innerType;
        [Browsable(false)]
        public Type InnerType
        {
            // Recomputed from InputCollection on every read, falling back to object when no item
            // type is found. A value stored through the setter is replaced on the next read.
            get
            {
                List<string> Properties = new List<string>();
                _innerType = PSHelper.GetPropertiesOfList(this, InputCollectionProperty, ref Properties);
                if (_innerType == null)
                    _innerType = typeof(Object);
                return _innerType;
            }
            set
            {
                _innerType = value;
            }
        }
        #endregion
    }

    #endregion
}
