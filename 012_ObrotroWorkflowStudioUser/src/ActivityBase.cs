namespace Obrotro.WorkflowStudio.User
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.DirectoryServices;
    using System.Globalization;
    using System.IO;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel.Compiler;
    using System.Management.Automation;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using System.Diagnostics;

    [ToolboxItem(typeof(BaseActivityToolboxItem))]
    public class ActivityBase : CompositeActivity
    {
        public static readonly string TrackDataKeyInformation = "TrackDataKeyInformation";
        public static readonly string TrackDataKeyWarning = "TrackDataKeyWarning";
        public static readonly string TrackDataKeyError = "TrackDataKeyError";
        public static readonly string TrackDataKeyUser = "TrackDataKeyUser";       
        public static readonly string TrackDataKeyUserError = "TrackDataKeyUserError";
        public static readonly string TrackDataKeyUserInformation = "TrackDataKeyUserInformation";
        public static readonly string TrackDataKeyUserWarning = "TrackDataKeyUserWarning";

        FaultHandlerActivity stopOnErrorFaultHandlerActivity;
        private bool _stopOnError = true;

        private bool canAddChildActivities;

        [Browsable(false)]
        public virtual bool CanAddChildActivities
        {
            get
            {
                return canAddChildActivities;
            }
            set
            {
                canAddChildActivities = value;
            }
        }

        [LocDescription("PropDesc_ActivityBase_Name", typeof(ActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [LocDisplayName("PropName_ActivityBase_Name", typeof(ActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategory("Activity", typeof(ActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [DefaultValue(true)]
        public virtual bool StopOnError
        {
            get
            {
                return _stopOnError;
            }
            // The value is always stored, but the fault handler is added or removed only when the
            // step already has a parent. A value set before the step is placed in a workflow
            // changes no children.
            set
            {
                _stopOnError = value;
                string faultHandlerTitlePrefix = EnglishOnly.Const_SOEFaultHandler;

                if (this.Parent != null)
                {
                    // Setting false adds a catch-all handler to this step's FaultHandlersActivity
                    // child, so an exception inside the step is handled there and the workflow
                    // continues. If there is no FaultHandlersActivity child, nothing is added.
                    if (value == false)
                    {
                        // Changing the value to false so will ensure that the Fault Handler does exist
                        if (stopOnErrorFaultHandlerActivity == null)
                        {
                            // Find the the faulthandlers object and add this as child
                            Activity faultHandlers = null;
                            foreach (Activity childActivity in this.Activities)
                            {
                                if (childActivity.GetType() == typeof(FaultHandlersActivity))
                                {
                                    faultHandlers = childActivity;
                                }
                            }

                            if (faultHandlers != null)
                            {
                                // Prefix with are parent name
                                string parentTitle = GetFaultHandlerParentTitlePrefix((FaultHandlersActivity)faultHandlers) + faultHandlerTitlePrefix;

                                CompositeActivity parentFaultHandlersActivity = (CompositeActivity)faultHandlers;

                                stopOnErrorFaultHandlerActivity = new FaultHandlerActivity();
                                // Exception as the fault type catches every exception the step
                                // throws.
                                stopOnErrorFaultHandlerActivity.FaultType = typeof(Exception);

                                // Need to find a unique name so look for an existing one by number
                                bool foundUnique = false;
                                // The name is the step's name, the fixed prefix and the smallest
                                // free number from 1. For example, the step name plus prefix plus
                                // "1" is tried first, then "2" if that name is taken.
                                int i = 1;
                                while (!foundUnique)
                                {
                                    Activity a = this.GetActivityByName(parentTitle + i.ToString(CultureInfo.InvariantCulture));

                                    if (a == null)
                                    {
                                        stopOnErrorFaultHandlerActivity.Name = parentTitle + i.ToString(CultureInfo.InvariantCulture);
                                        foundUnique = true;
                                    }
                                    i++;
                                }


                                if (parentFaultHandlersActivity != null)
                                {
                                    parentFaultHandlersActivity.Activities.Add(stopOnErrorFaultHandlerActivity);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Changing the value to true so will ensure that the Fault Handler does not exist
                        if (stopOnErrorFaultHandlerActivity != null)
                        {
                            // Find the the faulthandlers object and remove our fault handler from it
                            foreach (Activity childActivity in this.Activities)
                            {
                                // Removal runs only while the handler field is set, and the field
                                // is null after construction. A handler not added through this
                                // instance is therefore left in place. Every handler whose name
                                // contains the prefix is a candidate, and only the last one found
                                // is removed.
                                if (childActivity.GetType() == typeof(FaultHandlersActivity))
                                {
                                    string parentTitle = GetFaultHandlerParentTitlePrefix((FaultHandlersActivity)childActivity) + faultHandlerTitlePrefix;

                                    Activity childActivityComposite = null;

                                    CompositeActivity faultHandlersActivity = (CompositeActivity)childActivity;
                                    if (faultHandlersActivity != null)
                                    {
                                        foreach (Activity activity in faultHandlersActivity.Activities)
                                        {
                                            // Only remove our fault handler if there is one

                                            if (activity.Name.Contains(parentTitle))
                                            {
                                                childActivityComposite = activity;
                                            }
                                        }

                                        if (childActivityComposite != null)
                                        {
                                            faultHandlersActivity.Activities.Remove(childActivityComposite);
                                        }

                                        // Clearing the field lets a later false add a fresh
                                        // handler.
                                        stopOnErrorFaultHandlerActivity = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public ActivityBase()
        {
            InitializeComponent();

            stopOnErrorFaultHandlerActivity = null;
        }

        /// <summary>
        /// Both callers pass a FaultHandlersActivity that is a child of this step, so the prefix is
        /// this step's own name. Null gives an empty prefix.
        /// </summary>
        private string GetFaultHandlerParentTitlePrefix(FaultHandlersActivity faultHandlers)
        {
            if (faultHandlers != null)
            {
                return faultHandlers.Parent.Name;
            }
            return "";
        }

        // All of our custom activities should override this function to provide our own custom execution
        // function. Returning Closed here will skip the execution of this custom activity and allow 
        // the processing to move to the next logical workflow step.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Unwraps values that arrive wrapped by PowerShell. A Collection&lt;PSObject&gt; becomes
        /// its single unwrapped item or a Collection&lt;object&gt; of all items; a bare PSObject
        /// becomes its BaseObject; a PSVariable becomes its Value. When wrappers are kept, they are
        /// still removed from PSVariables.
        /// </summary>
        public object GetPSObject(object inputObject, bool leaveAsPSObject)
        {
            // inputObject will either be a string or a collection/object

            // With the introduction of the literal input and the powershell copy functionality, there is a 
            // necessity to use the incoming values differently.  On the binary pathway, the workflow has already been
            // passed the values in the proper objects that we wish to use, so no changes are necessary.  But, with the
            // powershell pathway, it creates PSObject wrappers around each object, no matter how we copied them or 
            // wrote them into the exposed values. So, when we need to use the objects, we must unwrap them from their
            // PSObject wrapper first. But, we can't just always get rid of the PSObject because there are some activities
            // that require the object in the PSObject wrapper.
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            object inputObj = inputObject;
            if (inputObj is Collection<PSObject>)
            {
                Collection<PSObject> newObj = inputObj as Collection<PSObject>;
                if (newObj != null && newObj.Count > 0)
                {
                    // Only the first item is checked. If it wraps a PSCustomObject, every item
                    // keeps its wrapper, because a PSCustomObject's properties live on the
                    // PSObject and not on the base object.
                    if (newObj[0].BaseObject is PSCustomObject)
                    {
                        leaveAsPSObject = true;
                    }

                    Collection<object> results = new Collection<object>();
                    foreach (PSObject i in newObj)
                    {
                        // Null items are dropped.
                        if (i != null)
                        {
                            // A PSVariable is always unwrapped, even when wrappers are kept, so
                            // that a single PSVariable reaches the Value step below.
                            if (!leaveAsPSObject || i.BaseObject is PSVariable)
                            {
                                results.Add(i.BaseObject);
                            }
                            else
                            {
                                results.Add(i);
                            }
                        }
                    }
                    // Wrappers around "a" and "b" give a Collection<object> {"a","b"}; one wrapper
                    // around "a" gives "a". An empty collection, or one holding only nulls, is
                    // returned unchanged.
                    if (results.Count > 0)
                    {
                        if (results.Count > 1)
                        {
                            inputObj = results;
                        }
                        else
                        {
                            inputObj = results[results.Count - 1];
                        }
                    }
                }
            }

            // put this here so we can catch both passed in objects and strings
            if (!leaveAsPSObject && inputObj is PSObject)
            {
                PSObject thisPSObject = inputObj as PSObject;
                if (thisPSObject != null)
                {
                    inputObj = thisPSObject.BaseObject;
                }
            }

            // A PSVariable here is replaced by its Value whether or not wrappers are kept. One
            // inside a collection of several items is not reached.
            if (inputObj is PSVariable)
            {
                PSVariable thisPSVariable = inputObj as PSVariable;
                if (thisPSVariable != null)
                {
                    inputObj = thisPSVariable.Value;
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return inputObj;
        }

        /// <summary>
        /// desiredOutput is written only when a conversion applies; otherwise it keeps its incoming
        /// value. The casts are direct, so a base object of another type throws
        /// InvalidCastException.
        /// </summary>
        public void GetAs<T>(object inputObject, ref T desiredOutput)
        {
            // the input object will either be a PSObject or a standard c# object. We need to check for each and
            // convert to the desired output type if we can

            if (inputObject is Collection<PSObject>)
            {
                // this came from powershell on the powershell pathway, so need to pull out the item inside the PSObject wrapper
                Collection<PSObject> gimmieObjects = inputObject as Collection<PSObject>;
                if (gimmieObjects != null && gimmieObjects.Count > 0)
                {
                    // Only the first item is taken. The type check below still runs, so when T is
                    // object or the collection type itself, the whole collection replaces this
                    // item.
                    desiredOutput = (T)gimmieObjects[0].BaseObject;
                }
            }            
            
            // the T in question could be a PSObject or a raw object.  We need to convert either type if needed

            if (inputObject is T)
            {
                // this is a raw object in a format we can use
                desiredOutput = (T)inputObject;
            }
            else if (inputObject is PSObject)
            {
                // if this type of object is PSObject, get rid of the wrapper and send the innerobject back
                PSObject gimmieObject = inputObject as PSObject;
                if (gimmieObject != null)
                {
                    desiredOutput = (T)gimmieObject.BaseObject;
                }
            }
        }

        /// <summary>
        /// Appends to desiredOutput, which must already exist and is not cleared. A value of type T
        /// is added whole, which keeps a string from being split into characters when T is string.
        /// An enumerable adds its elements in order.
        /// </summary>
        public void GetAsList<T>(object inputObject, ref List<T> desiredOutput)
        {
            inputObject = GetPSObject(inputObject, false);

            // this is used when we are expecting a list of strings, a list of groups, a list of events back for instance
            if (inputObject is T)
            {
                desiredOutput.Add((T)inputObject);
            }
            else if (inputObject is IEnumerable)
            {
                // this is a collection of some sort. we need each individual element now
                IEnumerator ie = (inputObject as IEnumerable).GetEnumerator();
                while (ie.MoveNext())
                {
                    // The first element that is not a T ends the copy, and the elements before it
                    // stay in the list.
                    if (!(ie.Current is T))
                    {
                        break;
                    }

                    desiredOutput.Add((T)ie.Current);
                }
            }
        }       

        public object ToObject(object baseObject)
        {
            return ToObject(baseObject, true);
        }

        /// <summary>
        /// A collection with exactly one element is replaced by that element when
        /// removeSingleFromCollection is true. Empty and multi-element collections, PSObjects and
        /// all other values come back unchanged.
        /// </summary>
        public object ToObject(object baseObject, bool removeSingleFromCollection)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME, baseObject, removeSingleFromCollection);

            if (!(baseObject is PSObject))
            {
                if (removeSingleFromCollection)
                {
                    if (baseObject is ICollection)
                    {
                        ICollection baseCollection = baseObject as ICollection;
                        if (baseCollection != null && baseCollection.Count == 1)
                        {
                            foreach (object o in baseCollection)
                            {
                                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
                                return o;
                            }
                        }
                    }
                }
            }
           
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return baseObject;
        }

        /// <summary>
        /// Converts a value to a Collection&lt;PSObject&gt;. Null and the empty string give null. A
        /// string, bare or wrapped, is split on commas without trimming: "a, b" gives "a" and " b",
        /// and "a,,b" gives three items, one of them empty.
        /// </summary>
        public Collection<PSObject> WrapInPSObjectCollectionIfNeeded(object inputObject)
        {
            if (inputObject == null)
            {
                return null;
            }

            if (inputObject is string && ((string)inputObject).Length == 0)
            {
                return null;
            }
            
            Collection<PSObject> result = null;

            // this object is going to be a PSObject on the powershell scenario. we need to remove it from that wrapper on the string passing
            if (inputObject is PSObject)
            {
                PSObject inputPSObject = inputObject as PSObject;
                if (inputPSObject.BaseObject is string)
                {
                    inputObject = inputPSObject.BaseObject;
                }
            }


            // take the inputObject and create a PSObject collection if necessary
            if (inputObject is string)
            {
                string inputString = inputObject as string;
                foreach (string s in inputString.Split(','))
                {
                    if (result == null)
                    {
                        result = new Collection<PSObject>();
                    }
                    result.Add(new PSObject(s));
                }
                return result;
            }
            
            if (inputObject is Collection<PSObject>)
            {
                // property editor can cause this scenario if it is a customized collection and doesn't need to be encapsulated
                result = inputObject as Collection<PSObject>;
                // The existing collection is returned as the same instance, not a copy.
                return result;
            }

            // we are not accepting array's as input, so we just send nulls into the PSObject
            if (inputObject is PSObject)
            {
                // A PSObject wrapping anything other than a string is kept and placed in a new
                // one-item collection.
                result = new Collection<PSObject>();
                PSObject pso = inputObject as PSObject;
                if (pso != null)
                {
                    result.Add(pso);
                }
                return result;
            }

            result = new Collection<PSObject>();


            // Each element of an ICollection gets its own wrapper, with a PSVariable replaced by
            // its Value. An enumerable that is not an ICollection is wrapped whole as one item
            // below.
            if (inputObject is ICollection)
            {
                ICollection inputCollection = inputObject as ICollection;
                if (inputCollection != null)
                {
                    foreach (object o in inputCollection)
                    {
                        Object unwrappedValue = null;
                        if (o is System.Management.Automation.PSVariable)
                        {
                            PSVariable v = o as PSVariable;
                            if (v != null)
                            {
                                unwrappedValue = v.Value;
                            }
                        } 
                        else
                        {
                            unwrappedValue = o;
                        }
                        PSObject pso = new PSObject(unwrappedValue);
                        if (pso != null)
                        {
                            result.Add(pso);
                        }
                    }
                }
            }
            else
            {
                Object unwrappedValue = null;
                if (inputObject is System.Management.Automation.PSVariable)
                {
                    PSVariable v = inputObject as PSVariable;
                    if (v != null)
                    {
                        unwrappedValue = v.Value;
                    }
                } 
                else
                {
                    unwrappedValue = inputObject;
                }
                PSObject pso = new PSObject(unwrappedValue);
                if (pso != null)
                {
                    result.Add(pso);
                }
            }

            return result;
        }

        /// <summary>
        /// Expands binding references in the caller's public properties that use one of the listed
        /// editors. A property whose dependency property has a binding set is skipped, so its bound
        /// value is untouched.
        /// </summary>
        public void ExpandStringProperties(Activity caller)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            List<DependencyProperty> activityProperties = GetActivityDependencyProperties(caller);

            foreach (PropertyInfo p in caller.GetType().GetProperties())
            {
                foreach (Attribute attribute in p.GetCustomAttributes(true))
                {
                    if (attribute.GetType() == typeof(EditorAttribute))
                    {
                        EditorAttribute editorAttribute = (EditorAttribute)attribute;
                        if (editorAttribute.EditorTypeName.Contains(EnglishOnly.EditorType_TextEditor) ||
                            editorAttribute.EditorTypeName.Contains(EnglishOnly.EditorType_DropdownList) ||
                            editorAttribute.EditorTypeName.Contains(EnglishOnly.EditorType_OpenFileEditor) ||
                            editorAttribute.EditorTypeName.Contains(EnglishOnly.EditorType_OpenFolderEditor) ||
                            editorAttribute.EditorTypeName.Contains(EnglishOnly.EditorType_NamedCollectionEditor))
                        {

                            // Can only expand values if the dependency property is not a property and should not be bound
                            DependencyProperty prop = null;
                            foreach (DependencyProperty activityProperty in activityProperties)
                            {
                                if (activityProperty.Name == p.Name)
                                {
                                    prop = activityProperty;
                                    break;
                                }
                            }

                            // A property with no matching dependency property on the caller's own
                            // type is always expanded.
                            if (prop == null || !caller.IsBindingSet(prop))
                            {
                                if (!editorAttribute.EditorTypeName.Contains(EnglishOnly.EditorType_NamedCollectionEditor))
                                {
                                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                        (int)WorkflowStudioTraceMessageId.WF360232, p.Name);


                                    string input = null;
                                    Object oObject = p.GetValue(caller, null);

                                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                        (int)WorkflowStudioTraceMessageId.WF360233, p.Name, input);
                                    if (oObject != null)
                                    {
                                        input = oObject.ToString();
                                    }

                                    if (input != null)
                                    {
                                        string output = ExpandString(input, caller);
                                        TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                            (int)WorkflowStudioTraceMessageId.WF360234, p.Name, output);
                                        // The expanded text is written back as a string, so the
                                        // property must accept one.
                                        p.SetValue(caller, output, null);
                                    }
                                }
                                else
                                {
                                    // This is a named collection of values which may contain binding information, so we have to parse 
                                    // through all of them and grab everything
                                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                        (int)WorkflowStudioTraceMessageId.WF360232, p.Name);

                                    // Only the four BindingList types below are expanded; any
                                    // other value under the named-collection editor is left as is.
                                    Object oObject = p.GetValue(caller, null);
                                    if (oObject != null)
                                    {
                                        if (oObject is BindingList<FileWithConstructor>)
                                        {
                                            BindingList<FileWithConstructor> fwf = oObject as BindingList<FileWithConstructor>;
                                            if (fwf != null)
                                            {
                                                // The list is rebuilt, so the property gets a new
                                                // BindingList instance, and references held to the
                                                // old list do not see the expanded values.
                                                BindingList<FileWithConstructor> newList = new BindingList<FileWithConstructor>();
                                                foreach (FileWithConstructor f in fwf)
                                                {
                                                    string input = f.ToString();
                                                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                        (int)WorkflowStudioTraceMessageId.WF360233, p.Name, input);

                                                    if (input != null)
                                                    {
                                                        string output = ExpandString(input, caller);
                                                        TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                            (int)WorkflowStudioTraceMessageId.WF360234, p.Name, output);
                                                        newList.Add(new FileWithConstructor(output));
                                                    }
                                                    else
                                                    {
                                                        newList.Add(new FileWithConstructor(input));
                                                    }
                                                }
                                                p.SetValue(caller, newList, null);
                                            }
                                        } else if (oObject is BindingList<FolderWithConstructor>)
                                        {
                                            BindingList<FolderWithConstructor> fwf = oObject as BindingList<FolderWithConstructor>;
                                            if (fwf != null)
                                            {
                                                BindingList<FolderWithConstructor> newList = new BindingList<FolderWithConstructor>();
                                                foreach (FolderWithConstructor f in fwf)
                                                {
                                                    string input = f.ToString();
                                                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                        (int)WorkflowStudioTraceMessageId.WF360233, p.Name, input);

                                                    if (input != null)
                                                    {
                                                        string output = ExpandString(input, caller);
                                                        TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                            (int)WorkflowStudioTraceMessageId.WF360234, p.Name, output);
                                                        newList.Add(new FolderWithConstructor(output));
                                                    }
                                                    else
                                                    {
                                                        newList.Add(new FolderWithConstructor(input));
                                                    }
                                                }
                                                p.SetValue(caller, newList, null);
                                            }
                                        } else if (oObject is BindingList<StringEdit>)
                                        {
                                            BindingList<StringEdit> fwf = oObject as BindingList<StringEdit>;
                                            if (fwf != null)
                                            {
                                                BindingList<StringEdit> newList = new BindingList<StringEdit>();
                                                foreach (StringEdit f in fwf)
                                                {
                                                    string input = f.ToString();
                                                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                        (int)WorkflowStudioTraceMessageId.WF360233, p.Name, input);

                                                    if (input != null)
                                                    {
                                                        string output = ExpandString(input, caller);
                                                        TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                            (int)WorkflowStudioTraceMessageId.WF360234, p.Name, output);
                                                        newList.Add(new StringEdit(output));
                                                    }
                                                    else
                                                    {
                                                        newList.Add(new StringEdit(input));
                                                    }
                                                }
                                                p.SetValue(caller, newList, null);
                                            }
                                        } else if (oObject is BindingList<VariableEdit>)
                                        {
                                            BindingList<VariableEdit> fwf = oObject as BindingList<VariableEdit>;
                                            if (fwf != null)
                                            {
                                                BindingList<VariableEdit> newList = new BindingList<VariableEdit>();
                                                foreach (VariableEdit f in fwf)
                                                {
                                                    string input1 = f.Value;
                                                    string input2 = f.VariableName;
                                                    string output1 = input2;
                                                    string output2 = input1;
                                                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                        (int)WorkflowStudioTraceMessageId.WF360233, p.Name, input1);
                                                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                        (int)WorkflowStudioTraceMessageId.WF360233, p.Name, input2);

                                                    if (input1 != null)
                                                    {
                                                        output1 = ExpandString(input1, caller);
                                                        TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                            (int)WorkflowStudioTraceMessageId.WF360234, p.Name, output1);
                                                    } 

                                                    if (input2 != null)
                                                    {
                                                        output2 = ExpandString(input2, caller);
                                                        TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                                                            (int)WorkflowStudioTraceMessageId.WF360234, p.Name, output2);
                                                    }
                                                    // Both the variable name and the value are expanded.
                                                    // The expanded name is passed first and the expanded
                                                    // value second.
                                                    newList.Add(new VariableEdit(output2, output1));
                                                }
                                                p.SetValue(caller, newList, null);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        /// <summary>
        /// Collects the public static DependencyProperty fields declared on the activity's exact
        /// type. Fields declared on a base class are not included.
        /// </summary>
        private List<DependencyProperty> GetActivityDependencyProperties(Activity activity)
        {
            List<DependencyProperty> dependencyProperties = new System.Collections.Generic.List<DependencyProperty>();

            // Find all dependency properties
            FieldInfo[] fields = activity.GetType().GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in fields)
            {
                if (fi.FieldType == typeof(DependencyProperty))
                {
                    DependencyProperty prop = (DependencyProperty)fi.GetValue(null);
                    dependencyProperties.Add(prop);
                }
            }

            return dependencyProperties;
        }

        /// <summary>
        /// Searches the caller and then each ancestor in turn, nearest first. Returns null once the
        /// root has been searched without a match.
        /// </summary>
        protected Activity FindActivityInContext(Activity caller, string activityName)
        {
            if (caller == null)
            {
                return caller;
            }

            Activity foundActivity = caller.GetActivityByName(activityName, true);
            if (foundActivity == null)
            {
                foundActivity = FindActivityInContext(caller.Parent, activityName);
            }

            return foundActivity;
        }

        public string ExpandString(string inputString, Activity caller)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME, inputString, caller);

            // StrippedString is the string we will be editing and eventually returning
            string StrippedString = "";
            // Replacements are made on this copy, while the matches are taken from the untouched
            // input.
            StrippedString = string.Copy(inputString);

            // References look like "[Activity=GetUser1, Path=Result.Name]". The activity name
            // allows only letters, digits and underscores, and the path also allows dots.
            // Whitespace is allowed only after the comma, and case is ignored throughout.
            Regex rx = new Regex(@"\[Activity=(?<activity>[a-zA-Z0-9_]+),\s*Path=(?<path>[a-zA-Z0-9_.]+)]", RegexOptions.IgnoreCase);

            TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                (int)WorkflowStudioTraceMessageId.WF360231, StrippedString);

            MatchCollection matches = rx.Matches(inputString);
            // Matches are replaced from last to first, so each replacement lands to the right of
            // the matches still waiting and their start offsets from the original string stay
            // valid. For "[Activity=A,Path=X] and [Activity=B,Path=Y]" the B reference is replaced
            // first, which leaves the A reference at offset 0.
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                string EnglishActivity = matches[i].Groups[EnglishOnly.BindString_Activity].Value;
                string EnglishProperty = matches[i].Groups[EnglishOnly.BindString_Path].Value;

                TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                    (int)WorkflowStudioTraceMessageId.WF360229, EnglishActivity, EnglishProperty);

                // Find the current activity
                Activity target = null;
                // In a running (dynamic) instance the name is looked up in the caller and then in
                // each ancestor, nearest first. The non-recursive lookup below is the fallback,
                // and it is the only lookup otherwise.
                if (caller.IsDynamicActivity)
                {
                    target = FindActivityInContext(caller, EnglishActivity);
                }

                if (target == null)
                {
                    target = caller.GetActivityByName(EnglishActivity, false);
                }

                if (target != null)
                {
                    string EnglishReplaced = GetActivityPropValue(EnglishProperty, target);
                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                        (int)WorkflowStudioTraceMessageId.WF360230, EnglishReplaced);

                    // The start offset is the match's position in the original string: the
                    // activity group index less the length of the literal prefix. With a count of
                    // 1, only the reference at that offset is replaced.
                    StrippedString = rx.Replace(StrippedString, m => EnglishReplaced, 1, matches[i].Groups["activity"].Index - "[Activity=".Length);

                    TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                        (int)WorkflowStudioTraceMessageId.WF360235, StrippedString);
                }
                else
                {
                    // An unresolved reference is left in the text as written, and only an error
                    // trace is emitted.
                    TraceHelper.TraceError(SourceNameConstants.RUNTIME,
                        (int)WorkflowStudioTraceMessageId.WF360189, EnglishActivity);
                }
            }

            TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME,
                (int)WorkflowStudioTraceMessageId.WF360236, StrippedString);
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return StrippedString;
        }

        /// <summary>
        /// Resolves binding references to objects. With exactly one reference, the resolved object
        /// itself is returned rather than its text. With more than one, each reference is
        /// substituted as text and the whole string is returned. Any reference whose activity is
        /// not found makes the result null, and text with no reference also returns null.
        /// </summary>
        public object ExpandStringToObject(string inputString, Activity caller)
        {
            object result = null;
            string strippedString = inputString;
            int count = 0;

            Regex rx = new Regex(@"\[Activity=(?<activity>[a-zA-Z0-9_]+),\s*Path=(?<path>[a-zA-Z0-9_.]+)]", RegexOptions.IgnoreCase);
            Match match = rx.Match(strippedString);
            while (match.Success)
            {
                count++;

                Activity foundActivity;
                string foundProps;
                GetBindingStringTarget(match.Value, caller, out foundActivity, out foundProps);

                if (foundActivity == null || foundProps == null)
                {
                    return null;
                }

                // The path has no leading separator here; GetObjectProps adds one.
                result = GetActivityPropObject(foundProps, foundActivity);

                // we need to just replace this binding value however, there are scenarios where we return an object other than
                // a string, but we also call ExpandString as part of the string capturing scenario.  We need to handle this the best we can,
                // without breaking the bindings forever.
                strippedString = rx.Replace(strippedString, m => result != null ? result.ToString() : "null", 1);
                // The search restarts from the front on each pass, because the first remaining
                // reference has just been replaced.
                match = rx.Match(strippedString);
            }

            if (count > 1)
            {
                result = strippedString;
            }

            return result;
        }

        /// <summary>
        /// Returns every reference in the input, using the same pattern as the expansion methods.
        /// </summary>
        public MatchCollection GetBindingStrings(string inputString)
        {
            Regex rx = new Regex(@"\[Activity=(?<activity>[a-zA-Z0-9_]+),\s*Path=(?<path>[a-zA-Z0-9_.]+)]", RegexOptions.IgnoreCase);
            return rx.Matches(inputString);
        }

        /// <summary>
        /// Finds the activity and path of the first reference in inputString. targetProps starts as
        /// the whole input, so with no reference, an empty input or a null caller, the caller gets
        /// the input back along with a null activity.
        /// </summary>
        public void GetBindingStringTarget(string inputString, Activity caller, out Activity targetActivity, out string targetProps)
        {
            targetActivity = null;
            targetProps = inputString;

            if (inputString == null || inputString.Length == 0 || caller == null)
            {
                return;
            }

            Regex rx = new Regex(@"\[Activity=(?<activity>[a-zA-Z0-9_]+),\s*Path=(?<path>[a-zA-Z0-9_.]+)]", RegexOptions.IgnoreCase);
            Match match = rx.Match(inputString);
            if (match.Success)
            {
                string EnglishActivity = match.Groups[EnglishOnly.BindString_Activity].Value;
                targetProps = match.Groups[EnglishOnly.BindString_Path].Value;

                // Find the current activity
                if (caller.IsDynamicActivity)
                {
                    targetActivity = FindActivityInContext(caller, EnglishActivity);
                }

                if (targetActivity == null)
                {
                    targetActivity = caller.GetActivityByName(EnglishActivity, false);
                }
            }
        }

        /// <summary>
        /// Text form of a referenced value. A null result gives the literal text "null". An
        /// unresolved path gives the text of the last object reached, which may be the target
        /// activity itself.
        /// </summary>
        public string GetActivityPropValue(string propPath, Activity target)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME, propPath, target);

            string replaced = "";
            string replacedProps = propPath;
            // The leading separator is required, because GetObjectProps only walks a path that
            // starts with one.
            object outObject = GetObjectProps("." + propPath, target, ref replaced);

            if (outObject != null)
            {
                replacedProps = outObject.ToString();
            }
            else
            {
                replacedProps = "null";

            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return replacedProps;
        }

        public object GetActivityPropObject(string propPath, Activity target)
        {
            return GetObjectProps(propPath, target);
        }

        /// <summary>
        /// Resolves the same path on every item and returns the texts in item order. An item whose
        /// text equals the path, ignoring case, is omitted.
        /// </summary>
        public List<string> GetCollectionObjectProps(string sProps, Collection<object> inputObjCollection)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME, sProps, inputObjCollection);

            List<string> result = new List<string>();
            if (sProps.StartsWith(".", StringComparison.OrdinalIgnoreCase) == false)
                sProps = "." + sProps;

            foreach (object o in inputObjCollection)
            {
                string replaced = "";
                object value = o != null ? GetObjectProps(sProps, o, ref replaced) : null;
                string retval = value != null ? value.ToString() : "null";
                if (string.Compare(retval, sProps, true, CultureInfo.CurrentCulture) != 0)
                    result.Add(retval);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return result;
        }

        public object GetObjectProps(string sProps, Object inputObject)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME, sProps, inputObject);

            object retVal = null;
            if (sProps.StartsWith(".", StringComparison.OrdinalIgnoreCase) == false)
                sProps = "." + sProps;

            string replaced = "";
            retVal = GetObjectProps(sProps, inputObject, ref replaced);

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return retVal;
        }


        /// <summary>
        /// Walks a dotted path such as ".Result.Name" from inputObject one segment at a time. Each
        /// pass must start at a separator. The walk stops at the first segment that cannot be
        /// resolved and returns the object reached so far, so a bad path yields an intermediate
        /// object rather than null. Each consumed segment, separator included, is appended to
        /// ReplacedProps.
        /// </summary>
        public object GetObjectProps(string sProps, Object inputObject, ref string ReplacedProps)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            // always look for "." at beginning of string, if not there we are done with valueless bindings and path is incomplete

            // Break apart the path extracting the first property string then work from there down the 
            // object tree returning the final object whose value gets returned to the activity
            Object obj = inputObject;

            bool bValidPart = false;

            string sPath = sProps;

            while (sPath != null && sPath.StartsWith(".", StringComparison.OrdinalIgnoreCase))
            {
                bValidPart = false;

                // check for count type here
                if (!(obj is ICollection) && sPath.ToUpperInvariant().IndexOf(EnglishOnly.Const_Count.ToUpperInvariant(), StringComparison.OrdinalIgnoreCase) == EnglishOnly.DotLength)
                {
                    int pos = EnglishOnly.Const_Count.Length + EnglishOnly.DotLength;
                    if (sPath.Length == pos || sPath[pos] == '.')
                    {
                        obj = 1;

                        bValidPart = true;
                        ReplacedProps = ReplacedProps + sPath.Substring(0, EnglishOnly.Const_Count.Length + EnglishOnly.DotLength);
                        sPath = sPath.Substring(EnglishOnly.Const_Count.Length + EnglishOnly.DotLength);
                        continue;
                    }
                }

                if (!(obj is PSCustomObject) && !(obj is PSObject))
                {
                    object collection = null;

                    // first look for property type
                    PropertyInfo[] listOfProperties = obj.GetType().GetProperties();
                    foreach (PropertyInfo prop in listOfProperties)
                    {
                        // Names are compared case-insensitively and as prefixes, so the property
                        // "Name" also hits ".NameSuffix". The check below rejects such a hit when
                        // the remainder does not begin a new segment, and sPath is restored before
                        // the next property is tried.
                        int foundAt = sPath.ToUpperInvariant().IndexOf(prop.Name.ToUpperInvariant(), StringComparison.OrdinalIgnoreCase);

                        if (foundAt == EnglishOnly.DotLength)
                        {
                            ReplacedProps = ReplacedProps + sPath.Substring(0, prop.Name.Length + EnglishOnly.DotLength);

                            object temp = prop.GetValue(obj, null);

                            // before we clip the rest of the prop and make sure it is clean, save it in case we have to fix it
                            string sCopy = sPath;

                            // A null value empties the remaining path, so the walk ends and null
                            // is returned however many segments were left.
                            if (temp != null)
                            {
                                // to assure proper processing assure that the remainder will have either '' or starts with '.' at this point
                                sPath = sPath.Substring(prop.Name.Length + EnglishOnly.DotLength);
                            }
                            else
                            {
                                // to assure proper processing assure that the remainder will have either '' or starts with '.' at this point
                                sPath = string.Empty;
                            }


                            if (sPath.Length == 0 || sPath.StartsWith(EnglishOnly.DOT_CHAR, StringComparison.OrdinalIgnoreCase))
                            {
                                obj = temp;
                                bValidPart = true;
                                break;
                            }
                            else
                            {
                                // if sPath is invalid return to original before moving on to next prop
                                sPath = sCopy;
                            }
                        }
                    }

                    // then check properties in collection
                    if (!bValidPart && collection != null)
                    {
                        PropertyCollection directoryServicesPropertyCollection = collection as PropertyCollection;
                        if (directoryServicesPropertyCollection != null)
                        {
                            foreach (string prop in directoryServicesPropertyCollection.PropertyNames)
                            {
                                int foundAt = sPath.ToUpperInvariant().IndexOf(prop.ToUpperInvariant(), StringComparison.OrdinalIgnoreCase);

                                if (foundAt == EnglishOnly.DotLength)
                                {
                                    object temp = directoryServicesPropertyCollection[prop];
                                    ReplacedProps = ReplacedProps + sPath.Substring(0, prop.Length + EnglishOnly.DotLength);

                                    // before we clip the rest of the prop and make sure it is clean, save it in case we have to fix it
                                    string sCopy = sPath;

                                    if (temp != null)
                                    {
                                        // clip the prop and make sure the remainder will have either '' or starts with '.' at this point
                                        sPath = sPath.Substring(prop.Length + EnglishOnly.DotLength);
                                    }
                                    else
                                        sPath = string.Empty;

                                    if (sPath.Length == 0 || sPath.StartsWith(EnglishOnly.DOT_CHAR, StringComparison.OrdinalIgnoreCase))
                                    {
                                        obj = temp;
                                        bValidPart = true;
                                        break;
                                    }
                                    else
                                    {
                                        // if sPath is invalid return to original before moving on to next prop
                                        sPath = sCopy;
                                    }
                                }
                            }
                        }
                    }

                    // then check public fields
                    if (!bValidPart && obj != null && sPath != null && sPath.Length > 0)
                    {
                        // Public fields are the last resort. The segment name runs up to the next
                        // dot, and Type.GetField matches it case-sensitively, unlike the property
                        // search. A found field always consumes exactly its segment, so no restore
                        // is needed here.
                        string namedPublicField = sPath.Substring(EnglishOnly.DotLength);
                        int dotNameEnd = namedPublicField.IndexOf('.');

                        if (dotNameEnd != -1)
                            namedPublicField = namedPublicField.Substring(0, dotNameEnd);

                        FieldInfo finfo = obj.GetType().GetField(namedPublicField);

                        if (finfo != null)
                        {
                            // store path for returning remainder to user in cgb file
                            ReplacedProps = ReplacedProps + sPath.Substring(0, namedPublicField.Length + EnglishOnly.DotLength);

                            object temp = finfo.GetValue(obj);

                            if (temp != null)
                            {
                                // to assure proper processing assure that the remainder will have either '' or starts with '.' at this point
                                sPath = sPath.Substring(namedPublicField.Length + EnglishOnly.DotLength);
                            }
                            else
                            {
                                // to assure proper processing assure that the remainder will have either '' or starts with '.' at this point
                                sPath = string.Empty;

                            }
                            obj = temp;
                            bValidPart = true;
                        }
                    }
                }
                else
                {
                    // If it is a PSCustomObject, we need to go through the members in the PropertyInfos to find the appropriate values pairs.  The PropertyInfos are basic wrappers
                    // around the member pairs.  
                    PSObject pso = obj as PSObject;
                    // A PSObject is searched through its Properties, which include note properties
                    // added by PowerShell; a PSCustomObject carries its data only there. The same
                    // prefix rule and restore apply as in the reflection search.
                    if (pso != null)
                    {
                        foreach (PSPropertyInfo prop in pso.Properties)
                        {
                            int foundAt = sPath.ToUpperInvariant().IndexOf(prop.Name.ToUpperInvariant(), StringComparison.OrdinalIgnoreCase);

                            if (foundAt == EnglishOnly.DotLength)
                            {
                                ReplacedProps = ReplacedProps + sPath.Substring(0, prop.Name.Length + EnglishOnly.DotLength);

                                object temp = prop.Value;

                                // before we clip the rest of the prop and make sure it is clean, save it in case we have to fix it
                                string sCopy = sPath;

                                if (temp != null)
                                {
                                    // to assure proper processing assure that the remainder will have either '' or starts with '.' at this point
                                    sPath = sPath.Substring(prop.Name.Length + EnglishOnly.DotLength);
                                }
                                else
                                {
                                    // to assure proper processing assure that the remainder will have either '' or starts with '.' at this point
                                    sPath = string.Empty;
                                }


                                if (sPath.Length == 0 || sPath.StartsWith(EnglishOnly.DOT_CHAR, StringComparison.OrdinalIgnoreCase))
                                {
                                    obj = temp;
                                    bValidPart = true;
                                    break;
                                }
                                else
                                {
                                    // if sPath is invalid return to original before moving on to next prop
                                    sPath = sCopy;
                                }
                            }
                        }
                    }
                }

                // if not found return prior to performing another search
                if (!bValidPart)
                {
                    break;
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return obj;
        }

        /// <summary>
        /// Only null counts; an empty string or an empty collection gives false.
        /// </summary>
        public bool IsNullOrEmpty(object value)
        {
            if (value == null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The validation rules of GlobalUtilities, asked of this activity (validators call them on
        /// the activity they check).
        /// </summary>
        public bool StringValidates(string propString, DependencyProperty prop)
        {
            return GlobalUtilities.StringValidates(this, propString, prop);
        }

        public bool IsValidBinding(DependencyProperty boundProp)
        {
            return GlobalUtilities.IsValidBinding(this, boundProp);
        }

        public bool OptionalBindingValidates(DependencyProperty prop)
        {
            return GlobalUtilities.OptionalBindingValidates(this, prop);
        }

        public string GetPropertyDisplayName(string property)
        {
            return GlobalUtilities.GetPropertyDisplayName(this, property);
        }

        /// <summary>
        /// String-typed properties are recognised by the type's name. Int and uint values are
        /// validated as Int32 text, and any other type is checked through its binding.
        /// </summary>
        public bool IsNullOrEmpty(object value, DependencyProperty prop)
        {
            if (prop.PropertyType.Name.Equals(EnglishOnly.Const_String, StringComparison.OrdinalIgnoreCase))
            {
                return !GlobalUtilities.StringValidates(this, (string)value, prop);
            }

            if (prop.PropertyType.Equals(typeof(int)) || prop.PropertyType.Equals(typeof(uint)))
            {
                return !GlobalUtilities.Int32Validates(value.ToString());
            }

            return !GlobalUtilities.BindingValidates(this, prop);
        }

        /// <summary>
        /// Ordinal, case-insensitive membership test; the loop stops at the first match. A null or
        /// empty list, or a null value, gives false.
        /// </summary>
        public bool IsValidStringListEntry(List<string> list, string value)
        {
            if (list == null || list.Count == 0 || value == null)
            {
                return false;
            }

            bool result = false;
            for (int x = 0; x < list.Count && !result; x++)
            {
                if (string.Compare(value, list[x], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the topmost ancestor, which is currentActivity itself when it has no parent.
        /// </summary>
        public Activity GetWorkflowActivity(Activity currentActivity)
        {
            // get the root activity for send to runspaces so it can set the current directory
            if (currentActivity == null)
            {
                return null;
            }

            Activity workflow = currentActivity;

            // recurse up the parent nodes searching for the root node
            while (workflow.Parent != null)
            {
                workflow = workflow.Parent;
            }

            return workflow;
        }

        public PropertyInfo GetActivityProperty(Activity activity, string property)
        {
            // get the property from this activity as long as it is it's own type. dynamic types will only return their
            // parent type properties, which will cause the system to not see includes and whatnot. we need specialized 
            // treatment for these classes
            PropertyInfo propInfo = null;

            // this block will always return the type of the designer class
            if (GetWorkflowActivity(this) == activity)
            {
                // Only the root activity of this step's tree gets the designer lookup. If the
                // designer host or type provider is missing, or the root class name does not
                // resolve, the result is null with no fallback. Only an exception, for example
                // from an activity with no site, falls back to the runtime type.
                try
                {
                    // attempt to load the actual type of the designer class
                    IDesignerHost host = activity.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                    ITypeProvider typeProvider = activity.Site.GetService(typeof(ITypeProvider)) as ITypeProvider;
                    if (typeProvider != null && host != null)
                    {
                        string rootClass = host.RootComponentClassName;
                        Type type = typeProvider.GetType(rootClass);

                        if (type != null)
                        {
                            propInfo = type.GetProperty(property);
                        }
                    }
                }
                catch
                {
                    // the activity environment has to be loaded and ready to perform this type of operation. when it 
                    // fails to place bindings at a C# level this will be the case, so we need to attempt the load and 
                    // fall back if it fails
                    propInfo = activity.GetType().GetProperty(property);
                }
            }
            else
            {
                propInfo = activity.GetType().GetProperty(property);
            }

            return propInfo;
        }

        /// <summary>
        /// Returns the type a dotted path on the activity resolves to, such as "Result.Name". For
        /// each segment, a BindTypesAttribute on the property wins. Next comes a
        /// BindTypesOverrideAttribute on the activity class keyed by the segment name, and last the
        /// property's declared type. Where several types are listed, the first is used.
        /// </summary>
        public Type GetActualDataType(Activity activity, string property)
        {
            // assume we will be returned the type coming in, unless this property is referring to another type of object
            Type type = activity.GetType();

            string prop = property;

            // A trailing dot makes every segment, the last one included, end in a separator, so
            // "Result" becomes "Result." and yields one segment.
            if (!prop.EndsWith(".", StringComparison.OrdinalIgnoreCase))
                prop = prop + ".";

            int pos = prop.IndexOf('.');

            while (prop != null && pos != -1)
            {
                // we have a valid path, so lets get the pathname of the first property
                string left = prop.Substring(0, pos);
                if (prop.Length > pos + 1)
                    prop = prop.Substring(pos + 1);
                else
                    prop = null;

                PropertyInfo propType = null;

                // if this is the first pass, then it will be looking directly at the type of the activity. there are two possibilities:
                // 1) the activity is already elaborated to ito it's actual production type, so the GetProperty will see any included classes
                // 2) the activity type is the parent designer class. if so, then we cannot trust the GetProperty call to show us any
                //    child type involved so we need to call to a special static class to retreive the type of the child class instead
                if (type == activity.GetType())
                {
                    propType = GetActivityProperty(activity, left);
                }
                else
                {
                    propType = type.GetProperty(left);
                }

                // if this is not a valid property return type for this one so we don't ask for more. 
                // WorkflowStudio assumes either Int32 or Int64
                if (propType == null)
                {
                    // A segment that names no property but is exactly Count resolves to int.
                    if (left.ToUpperInvariant().IndexOf(EnglishOnly.Const_Count.ToUpperInvariant(), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        int pos2 = EnglishOnly.Const_Count.Length;
                        if (left.Length == pos2)
                        {

                            type = typeof(int);
                            if (prop != null)
                            {
                                prop = prop.Substring(EnglishOnly.Const_Count.Length + EnglishOnly.DotLength);
                            }

                            // restart at top at next property
                            continue;
                        }
                    }
                    // Otherwise the walk stops and returns the type reached so far. That is the
                    // activity's own type when the first segment fails.
                    return type;
                }

                // look for binding attributes first, then grab propType if no bindings found
                List<Type> typeBindings = new List<Type>();
                foreach (Attribute attribute in propType.GetCustomAttributes(true))
                {
                    // check for attribute in properties
                    if (attribute is BindTypesAttribute)
                    {
                        typeBindings.AddRange(((BindTypesAttribute)attribute).Types);
                        break;
                    }
                }

                // Check for override in type if there was not overrides or blank overrides. These values will have
                // no values added to them if they are not being overridden.
                if (typeBindings.Count == 0)
                {
                    // The override is always read from the activity class, not from the type
                    // reached so far.
                    foreach (Attribute attribute in activity.GetType().GetCustomAttributes(true))
                    {
                        // Activity may override type
                        if (attribute is BindTypesOverrideAttribute)
                        {
                            if (((BindTypesOverrideAttribute)attribute).PropTypes.ContainsKey(left))
                            {
                                Collection<Type> types = ((BindTypesOverrideAttribute)attribute).PropTypes[left];
                                if (types != null)
                                {
                                    typeBindings.AddRange(types);
                                    break;
                                }
                            }
                        }
                    }
                }

                // grab the first type that appears, or the property specific type
                if (typeBindings.Count > 0)
                    type = typeBindings[0];
                else
                    type = propType.PropertyType;

                // calculate possible next step
                if (prop != null)
                {
                    pos = prop.IndexOf('.');
                }
            }

            return type;
        }

        /// <summary>
        /// Returns the input in a form that can be enumerated. A comma-separated string becomes its
        /// untrimmed parts, an enumerable is used as is, any other object becomes a one-item
        /// collection, and null stays null.
        /// </summary>
        public IEnumerable HandleInputCollection(object inputCollection, bool leaveAsPSObject)
        {
            object inputObject = inputCollection;
            inputObject = GetPSObject(inputObject, leaveAsPSObject);

            IEnumerable inputCollection2 = null;

            // The string check must come before the IEnumerable cast. A string is itself
            // enumerable and would otherwise yield single characters.
            if (inputObject is string)
            {
                // user has entered a comma delimited string in these scenarios where they should have a collection. we need to break it apart
                string distinctString = inputObject as string;
                Collection<string> tempCollection = new Collection<string>();
                foreach (string s in distinctString.Split(','))
                {
                    tempCollection.Add(s);
                }

                inputCollection2 = tempCollection;
            }
            else
            {
                // this is coming from powershell as a collectionContainer or as an XPath created collection, 
                // so we simply take it as is and treat it like a collection
                inputCollection2 = inputObject as IEnumerable;
            }

            // if this is just a normal object, then treat it like a collection of one item for the caller
            // this is to allow the entry of a single item in the cgb XML to be treated the same as a collection of a single item
            if (inputCollection2 == null && inputObject != null)
            {
                // add the object itself so it can be treated as an object
                Collection<object> tempCollection = new Collection<object>();
                tempCollection.Add(inputObject);
                inputCollection2 = tempCollection;
            }

            return inputCollection2;
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
        }
    }
}
