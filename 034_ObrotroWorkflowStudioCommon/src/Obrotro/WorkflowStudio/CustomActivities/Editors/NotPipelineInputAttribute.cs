/*
 * Marker attribute with no data; only its presence on a target can be detected.
 */
using System;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    public class NotPipelineInputAttribute : Attribute
    {
        public NotPipelineInputAttribute()
            : base()
        {
        }
    }
}
