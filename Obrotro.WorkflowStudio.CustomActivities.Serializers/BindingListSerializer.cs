using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Text;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Obrotro.WorkflowStudio.CustomActivities.Serializers
{
    /// <summary>
    /// Markup serializer for activities with BindingList&lt;T&gt; properties. Workflow markup has no
    /// element name for a generic list, so while such an activity is written or read, each
    /// BindingList value is written as one attribute holding the list's items as XML text, and
    /// read back from it. Everything else is left to the composite activity serializer.
    /// </summary>
    public class BindingListSerializer : CompositeActivityMarkupSerializer
    {
        private readonly BindingListSerializationProvider provider = new BindingListSerializationProvider();

        protected override void OnBeforeSerialize(WorkflowMarkupSerializationManager serializationManager, object obj)
        {
            serializationManager.AddSerializationProvider(provider);
            base.OnBeforeSerialize(serializationManager, obj);
        }

        protected override void OnAfterSerialize(WorkflowMarkupSerializationManager serializationManager, object obj)
        {
            base.OnAfterSerialize(serializationManager, obj);
            serializationManager.RemoveSerializationProvider(provider);
        }

        protected override void OnBeforeDeserialize(WorkflowMarkupSerializationManager serializationManager, object obj)
        {
            serializationManager.AddSerializationProvider(provider);
            base.OnBeforeDeserialize(serializationManager, obj);
        }

        protected override void OnAfterDeserialize(WorkflowMarkupSerializationManager serializationManager, object obj)
        {
            base.OnAfterDeserialize(serializationManager, obj);
            serializationManager.RemoveSerializationProvider(provider);
        }

        /// <summary>Hands out the list serializer for any BindingList&lt;T&gt; type.</summary>
        private sealed class BindingListSerializationProvider : IDesignerSerializationProvider
        {
            private readonly BindingListValueSerializer valueSerializer = new BindingListValueSerializer();

            public object GetSerializer(IDesignerSerializationManager manager, object currentSerializer, Type objectType, Type serializerType)
            {
                if (serializerType == typeof(WorkflowMarkupSerializer) && BindingListValueSerializer.IsBindingList(objectType))
                {
                    return valueSerializer;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Writes a BindingList&lt;T&gt; as the XML text of its items (XmlSerializer) and reads it back.
    /// </summary>
    public class BindingListValueSerializer : WorkflowMarkupSerializer
    {
        internal static bool IsBindingList(Type type)
        {
            return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(BindingList<>);
        }

        protected override bool CanSerializeToString(WorkflowMarkupSerializationManager serializationManager, object value)
        {
            return value != null && IsBindingList(value.GetType());
        }

        protected override string SerializeToString(WorkflowMarkupSerializationManager serializationManager, object value)
        {
            return ToText(value);
        }

        protected override object DeserializeFromString(WorkflowMarkupSerializationManager serializationManager, Type propertyType, string value)
        {
            return FromText(propertyType, value);
        }

        /// <summary>The items of the list as XML text, without declaration or namespaces.</summary>
        public static string ToText(object list)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, settings))
            {
                new XmlSerializer(list.GetType()).Serialize(writer, list, namespaces);
            }
            return text.ToString();
        }

        /// <summary>A new list of the given BindingList type holding the items of the text; empty text gives an empty list.</summary>
        public static object FromText(Type listType, string text)
        {
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
            {
                return Activator.CreateInstance(listType);
            }
            using (StringReader reader = new StringReader(text))
            {
                return new XmlSerializer(listType).Deserialize(reader);
            }
        }
    }
}
