using System;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Runtime.Serialization;

namespace Obrotro.WorkflowStudio.CustomActivities.Serializers
{
    /// <summary>
    /// Surrogate selector chained onto the workflow runtime's activity surrogate selector for the
    /// output of a PowerShell pipeline, a Collection of PSObject: the whole collection is written
    /// as one CLIXML text and its items are read back into the collection. Other types go on to
    /// the next selector.
    /// </summary>
    public class PSObjectCollectionSurrogateSelector : SurrogateSelector
    {
        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            if (type == typeof(Collection<PSObject>))
            {
                selector = this;
                return new CliXmlSurrogate(true);
            }
            return base.GetSurrogate(type, context, out selector);
        }
    }
}
