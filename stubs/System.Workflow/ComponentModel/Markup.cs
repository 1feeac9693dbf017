// Stand-in for WF3's System.Workflow.ComponentModel (Mono ships an empty shell): reading workflow markup
// (XOML). Elements become objects of the type their clr-namespace xmlns names, attributes property values
// (or binds, or event handlers on the root), child elements the children of a composite activity.
// Also the validation error types and the surrogate selector the runtime's callers name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Workflow.ComponentModel.Compiler;

namespace System.Workflow.ComponentModel.Serialization
{
    public class WorkflowMarkupSerializer
    {
        internal const string WorkflowNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/workflow";
        internal const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string StandInAssembly = ", Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";

        public WorkflowMarkupSerializer() { }

        public object Deserialize(XmlReader reader)
        {
            return Deserialize(null, reader);
        }

        public object Deserialize(IDesignerSerializationManager serializationManager, XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            WorkflowMarkupSerializationManager manager = serializationManager as WorkflowMarkupSerializationManager
                ?? new WorkflowMarkupSerializationManager(serializationManager);
            XmlDocument document = new XmlDocument();
            document.Load(reader);
            return new Reader(manager).ReadObject(document.DocumentElement, null);
        }

        protected internal virtual void OnBeforeSerialize(WorkflowMarkupSerializationManager serializationManager, object obj) { }
        protected internal virtual void OnAfterSerialize(WorkflowMarkupSerializationManager serializationManager, object obj) { }
        protected internal virtual void OnBeforeDeserialize(WorkflowMarkupSerializationManager serializationManager, object obj) { }
        protected internal virtual void OnAfterDeserialize(WorkflowMarkupSerializationManager serializationManager, object obj) { }

        protected internal virtual bool CanSerializeToString(WorkflowMarkupSerializationManager serializationManager, object value)
        {
            return value != null && TypeDescriptor.GetConverter(value.GetType()).CanConvertTo(typeof(string));
        }

        protected internal virtual string SerializeToString(WorkflowMarkupSerializationManager serializationManager, object value)
        {
            return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        protected internal virtual object DeserializeFromString(WorkflowMarkupSerializationManager serializationManager, Type propertyType, string value)
        {
            if (propertyType == typeof(string) || propertyType == typeof(object)) return value;
            if (propertyType.IsEnum) return Enum.Parse(propertyType, value, true);
            if (propertyType == typeof(Type)) return serializationManager.GetType(value);
            return TypeDescriptor.GetConverter(propertyType).ConvertFromInvariantString(value);
        }

        protected internal virtual object CreateInstance(WorkflowMarkupSerializationManager serializationManager, Type type)
        {
            return Activator.CreateInstance(type);
        }

        /// <summary>Walks the markup: one object per element.</summary>
        private sealed class Reader
        {
            private readonly WorkflowMarkupSerializationManager manager;
            private object root;

            internal Reader(WorkflowMarkupSerializationManager manager)
            {
                this.manager = manager;
            }

            internal object ReadObject(XmlElement element, object parent)
            {
                Type type = ResolveType(element, element.NamespaceURI, element.LocalName);
                if (type == typeof(string) || type.IsPrimitive || (type.GetConstructor(Type.EmptyTypes) == null && !type.IsValueType))
                {
                    // A value written as its text (the strings of a List<string> property).
                    object value = ConvertValue(element.InnerText, type, element);
                    if (parent is IList) ((IList)parent).Add(value);
                    return value;
                }
                WorkflowMarkupSerializer serializer = SerializerFor(type);
                object obj = serializer.CreateInstance(manager, type);
                if (root == null) root = obj;
                serializer.OnBeforeDeserialize(manager, obj);
                CompositeActivity composite = parent as CompositeActivity;
                if (composite != null && obj is Activity)
                {
                    composite.Activities.Add((Activity)obj);
                }
                else if (parent is IList)
                {
                    ((IList)parent).Add(obj);
                }

                foreach (XmlAttribute attribute in element.Attributes)
                {
                    if (attribute.Prefix == "xmlns" || attribute.Name == "xmlns") continue;
                    if (attribute.NamespaceURI == XamlNamespace)
                    {
                        if (attribute.LocalName == "Name") SetMember(obj, "Name", attribute.Value, element);
                        continue;
                    }
                    SetMember(obj, attribute.LocalName, attribute.Value, element);
                }

                bool childrenCleared = false;
                foreach (XmlNode node in element.ChildNodes)
                {
                    XmlElement child = node as XmlElement;
                    if (child == null) continue;
                    if (child.LocalName.IndexOf('.') > 0)
                    {
                        ReadPropertyElement(obj, child);
                        continue;
                    }
                    if (!childrenCleared && obj is CompositeActivity)
                    {
                        // The markup lists every child: those the constructor made are replaced.
                        ((CompositeActivity)obj).Activities.Clear();
                        childrenCleared = true;
                    }
                    ReadObject(child, obj);
                }
                serializer.OnAfterDeserialize(manager, obj);
                return obj;
            }

            private void ReadPropertyElement(object obj, XmlElement element)
            {
                string member = element.LocalName.Substring(element.LocalName.LastIndexOf('.') + 1);
                PropertyInfo property = obj.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
                if (property == null) throw new InvalidOperationException("'" + member + "' is no property of " + obj.GetType().FullName + ".");
                List<XmlElement> items = new List<XmlElement>();
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node is XmlElement) items.Add((XmlElement)node);
                }
                if (items.Count == 0)
                {
                    SetMember(obj, member, element.InnerText, element);
                    return;
                }
                object current = property.GetValue(obj, null);
                if (current is IList && !(current is Array))
                {
                    foreach (XmlElement item in items) ReadObject(item, current);
                }
                else
                {
                    property.SetValue(obj, ReadObject(items[0], null), null);
                }
            }

            private void SetMember(object obj, string member, string text, XmlElement context)
            {
                Type type = obj.GetType();
                EventInfo evt = type.GetEvent(member, BindingFlags.Public | BindingFlags.Instance);
                if (evt != null)
                {
                    Delegate handler = Delegate.CreateDelegate(evt.EventHandlerType, root, text, false, false);
                    if (handler == null)
                    {
                        throw new InvalidOperationException("The workflow " + root.GetType().FullName + " has no method '" + text + "' for the event " + member + ".");
                    }
                    evt.AddEventHandler(obj, handler);
                    return;
                }
                PropertyInfo property = type.GetProperty(member, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                DependencyProperty dependencyProperty = obj is DependencyObject ? DependencyProperty.FromName(member, type) : null;
                if (property == null && dependencyProperty == null)
                {
                    throw new InvalidOperationException("'" + member + "' is no property or event of " + type.FullName + ".");
                }
                Type propertyType = property != null ? property.PropertyType : dependencyProperty.PropertyType;
                object value = ConvertValue(text, propertyType, context);
                ActivityBind bind = value as ActivityBind;
                if (bind != null && propertyType != typeof(ActivityBind))
                {
                    if (dependencyProperty == null) throw new InvalidOperationException("The property '" + member + "' cannot be bound.");
                    ((DependencyObject)obj).SetBinding(dependencyProperty, bind);
                }
                else if (property != null && property.CanWrite)
                {
                    property.SetValue(obj, value, null);
                }
                else if (dependencyProperty != null)
                {
                    ((DependencyObject)obj).SetValue(dependencyProperty, value);
                }
                else
                {
                    throw new InvalidOperationException("The property '" + member + "' is read-only.");
                }
            }

            private object ConvertValue(string text, Type propertyType, XmlElement context)
            {
                string trimmed = text.Trim();
                if (trimmed.StartsWith("{}", StringComparison.Ordinal))
                {
                    text = trimmed.Substring(2);
                }
                else if (trimmed.StartsWith("{", StringComparison.Ordinal) && trimmed.EndsWith("}", StringComparison.Ordinal))
                {
                    return ReadExtension(trimmed.Substring(1, trimmed.Length - 2).Trim(), context);
                }
                WorkflowMarkupSerializer serializer = manager.GetSerializer(propertyType, typeof(WorkflowMarkupSerializer)) as WorkflowMarkupSerializer;
                return (serializer ?? new WorkflowMarkupSerializer()).DeserializeFromString(manager, propertyType, text);
            }

            /// <summary>{ActivityBind Name,Path=X}, {x:Null}, {x:Type prefix:Name}.</summary>
            private object ReadExtension(string body, XmlElement context)
            {
                int space = body.IndexOf(' ');
                string name = space < 0 ? body : body.Substring(0, space);
                string arguments = space < 0 ? "" : body.Substring(space + 1);
                string local = name.Substring(name.IndexOf(':') + 1);
                if (local == "Null" || local == "NullExtension") return null;
                if (local == "Type" || local == "TypeExtension")
                {
                    string typeName = arguments.Trim();
                    if (typeName.StartsWith("TypeName=", StringComparison.Ordinal)) typeName = typeName.Substring(9);
                    int colon = typeName.IndexOf(':');
                    string prefix = colon < 0 ? "" : typeName.Substring(0, colon);
                    return ResolveType(context, context.GetNamespaceOfPrefix(prefix), typeName.Substring(colon + 1));
                }
                if (local == "ActivityBind")
                {
                    ActivityBind bind = new ActivityBind();
                    foreach (string part in arguments.Split(','))
                    {
                        string item = part.Trim();
                        if (item.StartsWith("Path=", StringComparison.Ordinal)) bind.Path = item.Substring(5);
                        else if (item.StartsWith("Name=", StringComparison.Ordinal)) bind.Name = item.Substring(5);
                        else if (item.Length > 0) bind.Name = item;
                    }
                    return bind;
                }
                throw new InvalidOperationException("The markup extension {" + body + "} is not known.");
            }

            private Type ResolveType(XmlElement context, string xmlns, string name)
            {
                Type type = null;
                if (xmlns == WorkflowNamespace || string.IsNullOrEmpty(xmlns))
                {
                    foreach (string candidate in new[] { "System.Workflow.Activities.{0}, System.Workflow.Activities", "System.Workflow.ComponentModel.{0}, System.Workflow.ComponentModel", "System.Workflow.Runtime.{0}, System.Workflow.Runtime" })
                    {
                        type = Type.GetType(string.Format(CultureInfo.InvariantCulture, candidate, name) + StandInAssembly);
                        if (type != null) break;
                    }
                }
                else if (xmlns.StartsWith("clr-namespace:", StringComparison.Ordinal))
                {
                    string spec = xmlns.Substring("clr-namespace:".Length);
                    int semicolon = spec.IndexOf(';');
                    string ns = semicolon < 0 ? spec : spec.Substring(0, semicolon);
                    string fullName = ns.Length == 0 ? name : ns + "." + name;
                    if (semicolon >= 0)
                    {
                        string assemblyName = spec.Substring(semicolon + 1);
                        assemblyName = assemblyName.Substring(assemblyName.IndexOf('=') + 1);
                        type = Assembly.Load(assemblyName).GetType(fullName);
                    }
                    else
                    {
                        type = manager.GetType(fullName);
                    }
                }
                if (type == null) throw new InvalidOperationException("The markup names a type that cannot be found: {" + xmlns + "}" + name + ".");
                return type;
            }

            /// <summary>The type's own markup serializer (DesignerSerializer attribute), else the plain one.</summary>
            private static WorkflowMarkupSerializer SerializerFor(Type type)
            {
                foreach (DesignerSerializerAttribute attribute in type.GetCustomAttributes(typeof(DesignerSerializerAttribute), true))
                {
                    Type serializerType = Type.GetType(attribute.SerializerTypeName);
                    if (serializerType != null && typeof(WorkflowMarkupSerializer).IsAssignableFrom(serializerType))
                    {
                        return (WorkflowMarkupSerializer)Activator.CreateInstance(serializerType);
                    }
                }
                return new WorkflowMarkupSerializer();
            }
        }
    }

    public class ActivityMarkupSerializer : WorkflowMarkupSerializer
    {
        public ActivityMarkupSerializer() { }
    }

    public class CompositeActivityMarkupSerializer : ActivityMarkupSerializer
    {
        public CompositeActivityMarkupSerializer() { }
    }

    /// <summary>What the markup reader asks for serializers and types; serialization providers can be added.</summary>
    public class WorkflowMarkupSerializationManager : IDesignerSerializationManager
    {
        private readonly List<IDesignerSerializationProvider> providers = new List<IDesignerSerializationProvider>();
        private readonly ContextStack context = new ContextStack();

        public WorkflowMarkupSerializationManager(IDesignerSerializationManager manager)
        {
            SerializationManager = manager;
        }

        public IDesignerSerializationManager SerializationManager { get; set; }
        public virtual ContextStack Context { get { return context; } }

        public virtual void AddSerializationProvider(IDesignerSerializationProvider provider)
        {
            providers.Add(provider);
        }

        public virtual void RemoveSerializationProvider(IDesignerSerializationProvider provider)
        {
            providers.Remove(provider);
        }

        public virtual object GetSerializer(Type objectType, Type serializerType)
        {
            for (int i = providers.Count - 1; i >= 0; i--)
            {
                object serializer = providers[i].GetSerializer(this, null, objectType, serializerType);
                if (serializer != null) return serializer;
            }
            return SerializationManager == null ? null : SerializationManager.GetSerializer(objectType, serializerType);
        }

        public virtual Type GetType(string typeName)
        {
            Type type = Type.GetType(typeName);
            if (type == null)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(typeName);
                    if (type != null) break;
                }
            }
            return type;
        }

        public virtual object GetService(Type serviceType)
        {
            return SerializationManager == null ? null : SerializationManager.GetService(serviceType);
        }

        /// <summary>
        /// This throws on the first reported error, using the error's text as the message. WF3's
        /// class passes the error on to the wrapped serialization manager, which collects it, so
        /// reading goes on.
        /// </summary>
        public virtual void ReportError(object errorInformation)
        {
            throw new InvalidOperationException(Convert.ToString(errorInformation, CultureInfo.InvariantCulture));
        }

        PropertyDescriptorCollection IDesignerSerializationManager.Properties { get { return new PropertyDescriptorCollection(new PropertyDescriptor[0]); } }
        /// <summary>
        /// Handlers for ResolveName and SerializationComplete are dropped, Properties is always
        /// empty and GetInstance always gives null. WF3's WorkflowMarkupSerializationManager
        /// forwards these members to the serialization manager it wraps.
        /// </summary>
        event ResolveNameEventHandler IDesignerSerializationManager.ResolveName { add { } remove { } }
        event EventHandler IDesignerSerializationManager.SerializationComplete { add { } remove { } }
        object IDesignerSerializationManager.CreateInstance(Type type, ICollection arguments, string name, bool addToContainer) { return Activator.CreateInstance(type, arguments == null ? null : new ArrayList(arguments).ToArray()); }
        object IDesignerSerializationManager.GetInstance(string name) { return null; }
        string IDesignerSerializationManager.GetName(object value) { Activity a = value as Activity; return a == null ? null : a.Name; }
        void IDesignerSerializationManager.SetName(object instance, string name) { Activity a = instance as Activity; if (a != null) a.Name = name; }
    }

    /// <summary>The process-wide selector that callers chain their own surrogate selectors onto.</summary>
    public sealed class ActivitySurrogateSelector : SurrogateSelector
    {
        private static readonly ActivitySurrogateSelector defaultSelector = new ActivitySurrogateSelector();

        /// <summary>
        /// This stub has no GetSurrogate override, so it supplies only surrogates that are added or
        /// chained to it. WF3's ActivitySurrogateSelector supplies its own surrogates for
        /// activities and other workflow types.
        /// </summary>
        public ActivitySurrogateSelector() { }

        public static ActivitySurrogateSelector Default { get { return defaultSelector; } }
    }
}

namespace System.Workflow.ComponentModel.Compiler
{
    public sealed class ValidationError
    {
        public ValidationError(string errorText, int errorNumber) : this(errorText, errorNumber, false, null) { }
        public ValidationError(string errorText, int errorNumber, bool isWarning) : this(errorText, errorNumber, isWarning, null) { }

        public ValidationError(string errorText, int errorNumber, bool isWarning, string propertyName)
        {
            ErrorText = errorText;
            ErrorNumber = errorNumber;
            IsWarning = isWarning;
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }
        public string ErrorText { get; private set; }
        public bool IsWarning { get; private set; }
        public int ErrorNumber { get; private set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}: {2}", IsWarning ? "warning" : "error", ErrorNumber.ToString("X", CultureInfo.InvariantCulture), ErrorText);
        }
    }

    public sealed class ValidationErrorCollection : Collection<ValidationError>
    {
        public ValidationErrorCollection() { }
    }

    [Serializable]
    public sealed class WorkflowValidationFailedException : Exception
    {
        private readonly ValidationErrorCollection errors = new ValidationErrorCollection();

        public WorkflowValidationFailedException(string message, Exception innerException) : base(message, innerException) { }

        public WorkflowValidationFailedException(string message, ValidationErrorCollection errors) : base(message)
        {
            this.errors = errors;
        }

        public ValidationErrorCollection Errors { get { return errors; } }
    }

    public interface ITypeProvider
    {
        Type GetType(string name);
    }
}

namespace System.Workflow.ComponentModel.Compiler
{
    /// <summary>Names an activity's validator (the designer's compiler runs it; this runtime does not).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ActivityValidatorAttribute : Attribute
    {
        public ActivityValidatorAttribute(Type validatorType)
        {
            ValidatorTypeName = validatorType == null ? null : validatorType.AssemblyQualifiedName;
        }

        public string ValidatorTypeName { get; private set; }
    }

    /// <summary>The base of the project's validators: it only has to exist, so that an activity's attributes load.</summary>
    public class ActivityValidator
    {
    }
}
