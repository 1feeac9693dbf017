using System;
using System.Management.Automation;
using System.Runtime.Serialization;

namespace Obrotro.WorkflowStudio.CustomActivities.Serializers
{
    /// <summary>
    /// Surrogate selector chained onto the workflow runtime's activity surrogate selector, so that
    /// a PSObject held by an activity can be persisted and sent: the object is written as its
    /// CLIXML text and read back from it. Other types go on to the next selector.
    /// </summary>
    public class PSObjectSurrogateSelector : SurrogateSelector
    {
        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            if (typeof(PSObject).IsAssignableFrom(type))
            {
                selector = this;
                return new CliXmlSurrogate(false);
            }
            return base.GetSurrogate(type, context, out selector);
        }
    }

    /// <summary>
    /// Writes a PSObject, or a collection of them, as one CLIXML string and reads it back.
    /// </summary>
    internal sealed class CliXmlSurrogate : ISerializationSurrogate
    {
        private const string CliXmlName = "CliXml";
        private readonly bool isCollection;

        public CliXmlSurrogate(bool isCollection)
        {
            this.isCollection = isCollection;
        }

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            info.AddValue(CliXmlName, PSSerializer.Serialize(obj));
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            string cliXml = info.GetString(CliXmlName);
            if (!this.isCollection)
            {
                return PSSerializer.Deserialize(cliXml);
            }
            // The formatter hands in an unconstructed collection, so a new one is returned.
            System.Collections.ObjectModel.Collection<PSObject> items = new System.Collections.ObjectModel.Collection<PSObject>();
            foreach (object item in PSSerializer.DeserializeAsList(cliXml))
            {
                items.Add(PSObject.AsPSObject(item));
            }
            return items;
        }
    }
}
