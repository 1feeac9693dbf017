// Stand-in for WF3's System.Workflow.ComponentModel (Mono ships an empty shell): dependency properties
// and their values, activity binds and parameter bindings, as the project's activities and runtime call them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyTitle("System.Workflow.ComponentModel (stand-in)")]
[assembly: InternalsVisibleTo("System.Workflow.Runtime, PublicKey=0024000004800000940000000602000000240000525341310004000001000100b5fc90e7027f67871e773a8fde8938c81dd402ba65b9201d60593e96c492651e889cc13f1415ebb53fac1131ae0bd333c5ee6021672d9718ea31a8aebd0da0072f25d87dba6fc90ffd598ed4da35e44c398c454307e8e33b8426143daec9f596836f97c8f74750e5975c64e2189f45def46b2a2b1247adc3652bf5c308055da9")]
[assembly: InternalsVisibleTo("System.Workflow.Activities, PublicKey=0024000004800000940000000602000000240000525341310004000001000100b5fc90e7027f67871e773a8fde8938c81dd402ba65b9201d60593e96c492651e889cc13f1415ebb53fac1131ae0bd333c5ee6021672d9718ea31a8aebd0da0072f25d87dba6fc90ffd598ed4da35e44c398c454307e8e33b8426143daec9f596836f97c8f74750e5975c64e2189f45def46b2a2b1247adc3652bf5c308055da9")]

namespace System.Workflow.ComponentModel
{
    [Flags]
    public enum DependencyPropertyOptions : byte
    {
        Default = 1, ReadOnly = 2, Optional = 4, Metadata = 8, NonSerialized = 16, DelegateProperty = 32
    }

    public class PropertyMetadata
    {
        public PropertyMetadata() { }
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }

        public object DefaultValue { get; set; }
        public DependencyPropertyOptions Options { get; set; }
        public bool IsMetaProperty { get { return (Options & DependencyPropertyOptions.Metadata) != 0; } }
    }

    /// <summary>A property or event registered by name on an owner type; its values live in each DependencyObject.</summary>
    public sealed class DependencyProperty
    {
        private static readonly Dictionary<Type, List<DependencyProperty>> registered = new Dictionary<Type, List<DependencyProperty>>();

        private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            Name = name;
            PropertyType = propertyType;
            OwnerType = ownerType;
            DefaultMetadata = metadata ?? new PropertyMetadata();
        }

        public string Name { get; private set; }
        public Type PropertyType { get; private set; }
        public Type OwnerType { get; private set; }
        public PropertyMetadata DefaultMetadata { get; private set; }
        public bool IsEvent { get { return typeof(Delegate).IsAssignableFrom(PropertyType); } }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            return Register(name, propertyType, ownerType, null);
        }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return Add(new DependencyProperty(name, propertyType, ownerType, defaultMetadata));
        }

        private static DependencyProperty Add(DependencyProperty property)
        {
            if (property.Name == null || property.PropertyType == null || property.OwnerType == null)
            {
                throw new ArgumentNullException();
            }
            lock (registered)
            {
                List<DependencyProperty> list;
                if (!registered.TryGetValue(property.OwnerType, out list))
                {
                    registered[property.OwnerType] = list = new List<DependencyProperty>();
                }
                if (list.Exists(p => p.Name == property.Name))
                {
                    throw new InvalidOperationException("A property named " + property.Name + " is already registered on " + property.OwnerType.FullName + ".");
                }
                list.Add(property);
            }
            return property;
        }

        /// <summary>The properties registered by the type and its base types (static constructors run first).</summary>
        public static IList<DependencyProperty> FromType(Type ownerType)
        {
            List<DependencyProperty> result = new List<DependencyProperty>();
            for (Type t = ownerType; t != null; t = t.BaseType)
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                lock (registered)
                {
                    List<DependencyProperty> list;
                    if (registered.TryGetValue(t, out list))
                    {
                        result.AddRange(list);
                    }
                }
            }
            return result.AsReadOnly();
        }

        public static DependencyProperty FromName(string propertyName, Type ownerType)
        {
            foreach (DependencyProperty property in FromType(ownerType))
            {
                if (property.Name == propertyName)
                {
                    return property;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>Keeps the values, binds and handlers of its dependency properties.</summary>
    public abstract class DependencyObject : IComponent, IDisposable
    {
        internal Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        protected DependencyObject() { }

        public event EventHandler Disposed;

        [Browsable(false)]
        public ISite Site { get; set; }

        [Browsable(false)]
        public bool DesignMode { get { return Site != null && Site.DesignMode; } }

        internal virtual Activity BindOwner { get { return this as Activity; } }

        public object GetValue(DependencyProperty dependencyProperty)
        {
            if (dependencyProperty == null) throw new ArgumentNullException("dependencyProperty");
            object value = GetValueBase(dependencyProperty);
            ActivityBind bind = value as ActivityBind;
            if (bind != null && dependencyProperty.PropertyType != typeof(ActivityBind))
            {
                return GetBoundValue(bind, dependencyProperty.PropertyType);
            }
            return value;
        }

        public object GetValueBase(DependencyProperty dependencyProperty)
        {
            if (dependencyProperty == null) throw new ArgumentNullException("dependencyProperty");
            object value;
            if (values.TryGetValue(dependencyProperty, out value))
            {
                return value;
            }
            if (dependencyProperty.DefaultMetadata.DefaultValue != null)
            {
                return dependencyProperty.DefaultMetadata.DefaultValue;
            }
            Type type = dependencyProperty.PropertyType;
            return type.IsValueType && !dependencyProperty.IsEvent ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// Values are stored here without checking the ReadOnly or Metadata options. WF3 refuses to
        /// set a property registered as read-only, and refuses to change a metadata property
        /// outside design time.
        /// </summary>
        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            if (dependencyProperty == null) throw new ArgumentNullException("dependencyProperty");
            ActivityBind bind;
            if (!(value is ActivityBind) && values.ContainsKey(dependencyProperty) && (bind = values[dependencyProperty] as ActivityBind) != null)
            {
                SetBoundValue(bind, value);
                return;
            }
            SetValueBase(dependencyProperty, value);
        }

        public void SetValueBase(DependencyProperty dependencyProperty, object value)
        {
            if (dependencyProperty == null) throw new ArgumentNullException("dependencyProperty");
            values[dependencyProperty] = value;
        }

        public bool RemoveProperty(DependencyProperty dependencyProperty)
        {
            return values.Remove(dependencyProperty);
        }

        public void SetBinding(DependencyProperty dependencyProperty, ActivityBind bind)
        {
            if (dependencyProperty == null) throw new ArgumentNullException("dependencyProperty");
            if (bind == null)
            {
                values.Remove(dependencyProperty);
            }
            else
            {
                values[dependencyProperty] = bind;
            }
        }

        public ActivityBind GetBinding(DependencyProperty dependencyProperty)
        {
            object value;
            return values.TryGetValue(dependencyProperty, out value) ? value as ActivityBind : null;
        }

        public bool IsBindingSet(DependencyProperty dependencyProperty)
        {
            return GetBinding(dependencyProperty) != null;
        }

        /// <summary>
        /// This stub takes a handler on any dependency property, and a value that is not a delegate
        /// fails only at the cast. WF3 accepts handlers only on a property registered as an event.
        /// </summary>
        public void AddHandler(DependencyProperty dependencyEvent, object value)
        {
            Delegate current = GetValueBase(dependencyEvent) as Delegate;
            values[dependencyEvent] = Delegate.Combine(current, (Delegate)value);
        }

        public void RemoveHandler(DependencyProperty dependencyEvent, object value)
        {
            Delegate current = GetValueBase(dependencyEvent) as Delegate;
            values[dependencyEvent] = Delegate.Remove(current, (Delegate)value);
        }

        protected T[] GetInvocationList<T>(DependencyProperty dependencyEvent)
        {
            Delegate handlers = GetValueBase(dependencyEvent) as Delegate;
            if (handlers == null)
            {
                return new T[0];
            }
            return Array.ConvertAll(handlers.GetInvocationList(), d => (T)(object)d);
        }

        protected virtual object GetBoundValue(ActivityBind bind, Type targetType)
        {
            return bind.GetRuntimeValue(BindOwner, targetType);
        }

        protected virtual void SetBoundValue(ActivityBind bind, object value)
        {
            bind.SetRuntimeValue(BindOwner, value);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            EventHandler handler = Disposed;
            if (disposing && handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Binds a property to a member of another activity: Name is the activity, Path the member (dotted).</summary>
    public sealed class ActivityBind
    {
        public ActivityBind() { }
        public ActivityBind(string name, string path) { Name = name; Path = path; }

        public string Name { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// The path is only split at dots, and GetMember passes over indexed properties, so a path
        /// step with an indexer such as "[0]" does not resolve here. WF3 bind paths can index into
        /// members.
        /// </summary>
        public object GetRuntimeValue(Activity activity, Type targetType)
        {
            object target = ResolveTarget(activity);
            if (!string.IsNullOrEmpty(Path))
            {
                foreach (string member in Path.Split('.'))
                {
                    if (target == null) break;
                    target = GetMember(target, member);
                }
            }
            ActivityBind inner = target as ActivityBind;
            return inner != null ? inner.GetRuntimeValue(activity, targetType) : target;
        }

        public void SetRuntimeValue(Activity activity, object value)
        {
            object target = ResolveTarget(activity);
            string[] members = (Path ?? "").Split('.');
            for (int i = 0; i < members.Length - 1 && target != null; i++)
            {
                target = GetMember(target, members[i]);
            }
            if (target == null || members[members.Length - 1].Length == 0)
            {
                throw new InvalidOperationException("Cannot resolve the bind " + this + ".");
            }
            string last = members[members.Length - 1];
            Type type = target.GetType();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            PropertyInfo property = type.GetProperty(last, flags);
            if (property != null && property.CanWrite)
            {
                property.SetValue(target, Convert(value, property.PropertyType), null);
                return;
            }
            FieldInfo field = type.GetField(last, flags);
            if (field != null)
            {
                field.SetValue(target, Convert(value, field.FieldType));
                return;
            }
            throw new InvalidOperationException("The bind " + this + " names no writable member.");
        }

        private Activity ResolveTarget(Activity activity)
        {
            if (activity == null) throw new ArgumentNullException("activity");
            string name = Name;
            if (string.IsNullOrEmpty(name) || name == "/Self") return activity;
            if (name == "/Parent") return activity.Parent;
            // Inside a custom activity's own children a name is resolved against that activity, which
            // its children know by the name its code gave it, whatever name the workflow gives it.
            for (CompositeActivity owner = activity.Parent; owner != null; owner = owner.Parent)
            {
                if (owner.declaredName == null) continue;
                if (owner.declaredName == name) return owner;
                Activity own = owner.GetActivityByName(name, true);
                if (own != null) return own;
                break;
            }
            for (Activity scope = activity; scope != null; scope = scope.Parent)
            {
                if (scope.Name == name) return scope;
                Activity found = scope.GetActivityByName(name, true);
                if (found != null) return found;
            }
            throw new InvalidOperationException("The bind " + this + " names an activity that the workflow does not hold.");
        }

        private static object GetMember(object target, string member)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            Type type = target.GetType();
            PropertyInfo property = type.GetProperty(member, flags);
            if (property != null && property.GetIndexParameters().Length == 0) return property.GetValue(target, null);
            FieldInfo field = type.GetField(member, flags);
            if (field != null) return field.GetValue(target);
            throw new InvalidOperationException("'" + member + "' is no member of " + type.FullName + ".");
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (value is string && converter.CanConvertFrom(typeof(string)))
            {
                return converter.ConvertFromInvariantString((string)value);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return "Activity Bind '" + Name + "', Path '" + Path + "'";
        }
    }

    /// <summary>A named parameter value (CallExternalMethodActivity's arguments).</summary>
    public sealed class WorkflowParameterBinding : DependencyObject
    {
        public static readonly DependencyProperty ParameterNameProperty = DependencyProperty.Register("ParameterName", typeof(string), typeof(WorkflowParameterBinding));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(WorkflowParameterBinding));

        internal Activity owner;

        public WorkflowParameterBinding() { }

        internal override Activity BindOwner { get { return owner; } }

        public string ParameterName
        {
            get { return (string)GetValue(ParameterNameProperty); }
            set { SetValue(ParameterNameProperty, value); }
        }

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }

    public sealed class WorkflowParameterBindingCollection : KeyedCollection<string, WorkflowParameterBinding>
    {
        private readonly Activity owner;

        public WorkflowParameterBindingCollection(Activity ownerActivity)
        {
            owner = ownerActivity;
        }

        protected override string GetKeyForItem(WorkflowParameterBinding item)
        {
            return item.ParameterName;
        }

        protected override void InsertItem(int index, WorkflowParameterBinding item)
        {
            item.owner = owner;
            base.InsertItem(index, item);
        }
    }
}
