/*
 * An attribute holding an optional default value string for a workflow parameter.
 */
using System;


namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    public class WorkflowParameterAttribute : Attribute
    {
        public WorkflowParameterAttribute()
        {
            // A null default marks a parameter that has no default value, which is different from
            // an empty string.
            this.defaultValue = null;
        }

        public WorkflowParameterAttribute(string defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        public string DefaultValue
        {
            get { return defaultValue; }
        }

        [NonSerialized]
        private string defaultValue;
    }
}
