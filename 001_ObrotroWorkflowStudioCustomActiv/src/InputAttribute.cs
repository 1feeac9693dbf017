/*
 * A marker attribute that carries no data and has no usage restriction.
 */
using System;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    public class InputAttribute : Attribute
    {
        public InputAttribute()
        {
        }
    }
}
