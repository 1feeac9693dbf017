/*
 * Chooses status glyphs for workflow designer shapes from tracking records that the caller
 * collects in shared dictionaries. For the root designer, it reads the newest workflow event
 * record and adds at most one workflow glyph. For any other designer, it looks up the activity's
 * queue by qualified name and adds at most one activity glyph based on the newest execution
 * status. A closed activity shows how it ended by looking back through older records. Each call
 * builds a new collection, so it always reflects the dictionary contents at that moment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime.Tracking;
using System.Workflow.ComponentModel;

using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace WFDesignerControls
{
    public class StatusGlyphProvider : IDesignerGlyphProvider
    {
        /// <summary>
        /// Keeps the dictionaries passed in rather than copies, so records the caller adds later
        /// show up on the next GetGlyphs call.
        /// </summary>
        public StatusGlyphProvider(Dictionary<string, Queue<ActivityEventNotificationRecord>> activityStatus, Dictionary<string, Queue<WorkflowEventNotificationRecord>> workflowStatus)
        {
            this.activityStatus = activityStatus;
            this.workflowStatus = workflowStatus;
        }

        /// <summary>
        /// When set, an Idle workflow shows the executing glyph in place of the idle glyph.
        /// </summary>
        public bool IdleGlyphOverride
        {
            get { return idleGlyphOverride; }
            set { idleGlyphOverride = value; }
        }

        public ActivityDesignerGlyphCollection GetGlyphs(ActivityDesigner activityDesigner)
        {

            ActivityDesignerGlyphCollection glyphs = new ActivityDesignerGlyphCollection();

            // The root designer stands for the whole workflow, so it gets a workflow-level glyph;
            // all other designers get activity-level glyphs.
            if (activityDesigner.IsRootDesigner)
            {
                if (this.workflowStatus != null && this.workflowStatus.Count > 0)
                {
                    Queue<WorkflowEventNotificationRecord> wfRecords = null;
                    // The loop keeps only the last queue in dictionary enumeration order, so in
                    // practice the dictionary is read as holding one workflow.
                    foreach (Queue<WorkflowEventNotificationRecord> q in workflowStatus.Values)
                    {
                        wfRecords = q;
                    }
                    // Selects the record with the highest EventOrder, which is the latest event.
                    // The chosen queue must hold at least one record, because First throws on an
                    // empty sequence.
                    WorkflowEventNotificationRecord record = wfRecords.Where(s => s.EventOrder == wfRecords.Max(x => x.EventOrder)).First();
                    if (record.WorkflowEvent == TrackingWorkflowEvent.Created)
                    {
                        glyphs.Add(new WorkflowCreatedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Completed)
                    {
                        glyphs.Add(new WorkflowCompletedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Idle)
                    {
                        // Idle is the one event whose glyph depends on the override flag.
                        if (this.IdleGlyphOverride)
                        {
                            glyphs.Add(new WorkflowExecutingGlyph());
                        }
                        else
                        {
                            glyphs.Add(new WorkflowIdleGlyph());
                        }
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Suspended)
                    {
                        glyphs.Add(new WorkflowSuspendedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Resumed)
                    {
                        glyphs.Add(new WorkflowResumedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Persisted)
                    {
                        glyphs.Add(new WorkflowPersistedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Unloaded)
                    {
                        glyphs.Add(new WorkflowUnloadedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Loaded)
                    {
                        glyphs.Add(new WorkflowLoadedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Exception)
                    {
                        glyphs.Add(new WorkflowExceptionGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Terminated)
                    {
                        glyphs.Add(new WorkflowTerminatedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Aborted)
                    {
                        // Aborted and Terminated share the same glyph. Any event not matched in
                        // this chain, such as Idle's siblings with no branch, leaves the
                        // collection empty.
                        glyphs.Add(new WorkflowTerminatedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Changed)
                    {
                        glyphs.Add(new WorkflowChangedGlyph());
                    }
                    else if (record.WorkflowEvent == TrackingWorkflowEvent.Started)
                    {
                        glyphs.Add(new WorkflowExecutingGlyph());
                    }
                }
            }
            else
            {
                // An activity with no recorded events gets no glyph. activityStatus must not be
                // null on this path, because it is not checked.
                if (activityStatus.ContainsKey(activityDesigner.Activity.QualifiedName))
                {
                    Queue<ActivityEventNotificationRecord> activityRecords = activityStatus[activityDesigner.Activity.QualifiedName];
                    // Uses the same latest-EventOrder selection as the workflow path.
                    ActivityEventNotificationRecord record = activityRecords.Where(s => s.EventOrder == activityRecords.Max(x => x.EventOrder)).First();
                    if (record.ExecutionStatus == ActivityExecutionStatus.Initialized)
                    {
                        glyphs.Add(new ActivityInitializedGlyph());
                    }
                    else if (record.ExecutionStatus == ActivityExecutionStatus.Executing)
                    {
                        glyphs.Add(new ActivityExecutingGlyph());
                    }
                    else if (record.ExecutionStatus == ActivityExecutionStatus.Canceling)
                    {
                        glyphs.Add(new ActivityCancelingGlyph());
                    }
                    else if (record.ExecutionStatus == ActivityExecutionStatus.Closed)
                    {
                        // Scans newest first, so the most recent Faulting, Compensating or
                        // Canceling record decides which completed glyph is shown. For example,
                        // Executing(1), Faulting(2), Closed(3) gives the faulted glyph, while
                        // Executing(1), Closed(2) matches nothing and falls through to the plain
                        // completed glyph.
                        List<ActivityEventNotificationRecord> records = activityRecords.OrderByDescending(s => s.EventOrder).ToList();
                        foreach (ActivityEventNotificationRecord rec in records)
                        {
                            if (rec.ExecutionStatus == ActivityExecutionStatus.Faulting)
                            {
                                glyphs.Add(new ActivityCompletedFaultedGlyph());
                                break;
                            }
                            else if (rec.ExecutionStatus == ActivityExecutionStatus.Compensating)
                            {
                                glyphs.Add(new ActivityCompletedCompensatedGlyph());
                                break;
                            }
                            else if (rec.ExecutionStatus == ActivityExecutionStatus.Canceling)
                            {
                                glyphs.Add(new ActivityCompletedCancelledGlyph());
                                break;
                            }
                        }
                        // The collection was created empty in this call and only the loop above
                        // adds to it, so a count of zero means no fault, compensation or cancel
                        // was found.
                        if (glyphs.Count == 0)
                        {
                            glyphs.Add(new ActivityCompletedGlyph());
                        }
                    }
                    else if (record.ExecutionStatus == ActivityExecutionStatus.Compensating)
                    {
                        glyphs.Add(new ActivityCompensatingGlyph());
                    }
                    else if (record.ExecutionStatus == ActivityExecutionStatus.Faulting)
                    {
                        glyphs.Add(new ActivityFaultingGlyph());
                    }
                }
            }

            return glyphs;
        }

        /// <summary>
        /// These are set once by the constructor and read on every GetGlyphs call.
        /// </summary>
        private Dictionary<string, Queue<ActivityEventNotificationRecord>> activityStatus;
        private Dictionary<string, Queue<WorkflowEventNotificationRecord>> workflowStatus;
        private bool idleGlyphOverride;
    }
}
