using System;
using System.Text;
using Obrotro.CMI.PSE.Core.Interfaces;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;
using Obrotro.CMI.PSE.Core.Classes.CustomTypeDescriptor;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Core.Classes.Binding
{
    /// <summary>
    /// Pairs one property of a data object (DataBinding) with one property of a control
    /// (ViewBinding) and copies values between them. Derived classes supply the current value
    /// through UpdateDataSourceValue and UpdateViewSourceValue, and this class picks a converter
    /// for each direction and runs validation, error display and sync events.
    /// </summary>
    internal abstract class BindingBase : IBinding, IDisposable
    {
        #region Local Types

        /// <summary>
        /// isDefaultValue is true when the value handed over is the configured default rather than
        /// the control's own content. This is the case when a disabled control stands in for its
        /// default.
        /// </summary>
        protected delegate void UpdateValueDelegate(object newValue, bool isDefaultValue);
        /// <summary>
        /// Receives the converted value. DoValidation only checks it, while DoSetValue writes it
        /// into the target binding.
        /// </summary>
        protected delegate void ValidateOrSetDelegate(BindingInfo binding, object value);

        //Bind a single object property to a Windows Form control property
        //This class encapsulates the property, object.
        protected class BindingInfo
        {
            #region Members

            private Type m_objectType;
            private Object m_object;
            private Object m_checkedValue;
            private Object m_uncheckedValue;
            private PropertyDescriptor m_propInfo;
            private String m_propertyName;
            private String m_eventProperty;
            private EventInfo m_eventPropertyEvent;
            private bool m_isDirty;
            private bool m_updateInProgress;

            private event EventHandler m_onValueChanged;
            private event ConvertEventHandler m_onFormat;

            #endregion

            #region Constructors and Events

            internal BindingInfo(Type boundType, String propertyName, String eventProperty, Object checkedValue) : this(boundType, propertyName, eventProperty, checkedValue, null)
            {
            }

            internal BindingInfo(Type boundType, String propertyName, String eventProperty, Object checkedValue, Object uncheckedValue)
            {
                VerifyPropertyName(boundType, propertyName);

                m_objectType = boundType;
                m_propertyName = propertyName;
                m_eventProperty = eventProperty;
                m_checkedValue = checkedValue;
                m_uncheckedValue = uncheckedValue;
                m_isDirty = false;
            }

            public void OnFormat(Object sender, ConvertEventArgs args)
            {
                if (m_onFormat != null)
                {
                    m_onFormat(sender, args);
                }
            }

            private void OnValueChanged(Object sender, EventArgs args)
            {
                if (m_onValueChanged != null)
                {
                    m_onValueChanged(sender, args);
                }
            }

            public event EventHandler ValueChanged
            {
                add
                {
                    m_onValueChanged += value;
                }
                remove
                {
                    m_onValueChanged -= value;
                }
            }

            public event ConvertEventHandler Format
            {
                add
                {
                    m_onFormat += value;
                }
                remove
                {
                    m_onFormat -= value;
                }
            }
            #endregion

            #region Properties

            public Object Object
            {
                get
                {
                    return m_object;
                }
                set
                {
                    //detech from old instance
                    if (m_object == value)
                    {
                        return; //nothing to do
                    }

                    // The old instance is unhooked before the new one is checked. If the type
                    // check below throws, the binding is left unbound.
                    UnbindObject();

                    //Bind to new value?
                    if (value != null)
                    {
                        //the object must support the property
                        if (!m_objectType.IsAssignableFrom(value.GetType()))
                        {
                            // Uses the type given at construction; instances of derived types are
                            // accepted.
                            throw new ArgumentException(value.GetType().FullName + " isn't of type " +
                                                        m_objectType.FullName);
                        }

                        BindObject(value);
                    }
                }
            }

            public bool IsBound
            {
                get { return (m_object != null); }
            }

            public Type ObjectType
            {
                get { return m_objectType; }
            }

            public String PropertyName
            {
                get { return (m_propertyName); }
            }

            public Type PropertyType
            {
                // Valid only once an object has been bound; the descriptor is resolved per
                // instance in BindObject and is null before that.
                get { return PropertyDescriptor.PropertyType; }
            }

            public bool IsDirty
            {
                get
                {
                    // An unbound binding never reports dirty, even when the flag was left set.
                    return m_isDirty && IsBound;
                }
                set { m_isDirty = value; }
            }

            public bool IsReadOnly
            {
                get
                {
                    return m_propInfo.IsReadOnly;
                }
            }

            public bool HasFormater
            {
                get
                {
                    return m_onFormat != null;
                }
            }

            public PropertyDescriptor PropertyDescriptor
            {
                get
                {
                    return m_propInfo;
                }
            }

            public bool SupportsChangeEvents
            {
                get
                {
                    return m_propInfo.SupportsChangeEvents;
                }
            }

            public Object Value
            {
                // Reads from the bound instance; before the first bind the descriptor is null.
                get { return m_propInfo.GetValue(m_object); }
            }

            public Object CheckedValue
            {
                get
                {
                    return m_checkedValue;
                }
            }

            public Object UncheckedValue
            {
                get
                {
                    return m_uncheckedValue;
                }
            }

            protected bool UpdateInProgress
            {
                get { return m_updateInProgress; }
                set { m_updateInProgress = value; }
            }
            #endregion

            #region Methods

            //Set the property value, tracing will notify of the change
            public void SetValue(Object value)
            {
                try
                {
                    // Keeps the change event raised by this very set from marking the binding
                    // dirty again.
                    UpdateInProgress = true;
                    m_propInfo.SetValue(m_object, value);
                    // Only reached when the set succeeded; a failed set keeps the dirty state.
                    IsDirty = false;
                }
                finally
                {
                    UpdateInProgress = false;
                }
            }

            public void Refresh()
            {
                Object_ValueChanged(Object, EventArgs.Empty);
            }

            private void BindObject(Object value)
            {
                m_object = value;
                m_propInfo = GetPropertyDescriptor(value);

                //two ways of hooking the event
                if (m_eventProperty != null)
                {
                    // The named event is hooked with an EventHandler delegate, so it must accept
                    // that delegate type or AddEventHandler throws.
                    m_eventPropertyEvent = m_object.GetType().GetEvent(m_eventProperty);

                    if (m_eventPropertyEvent == null)
                    {
                        throw new ArgumentException("Can't find event '" + m_eventProperty + "' for object '" +
                                                    value.GetType().FullName + "'", "value");
                    }

                    m_eventPropertyEvent.AddEventHandler(m_object, new EventHandler(Object_ValueChanged));
                }
                else
                {
                    // Without a named event or change support, the object's changes are never
                    // reported and the binding is never marked dirty by them.
                    if (m_propInfo.SupportsChangeEvents)
                    {
                        m_propInfo.AddValueChanged(m_object, new EventHandler(Object_ValueChanged));
                    }
                }
            }

            private void UnbindObject()
            {
                if (IsBound)
                {
                    //detech from old instance
                    IsDirty = false;

                    if (m_eventProperty != null)
                    {
                        if (m_eventPropertyEvent != null)
                        {
                            m_eventPropertyEvent.RemoveEventHandler(m_object, new EventHandler(Object_ValueChanged));
                        }
                    }
                    else
                    {
                        // A new delegate with the same target and method counts as equal, so this
                        // removes the one added in BindObject.
                        m_propInfo.RemoveValueChanged(m_object, new EventHandler(Object_ValueChanged));
                    }
                    m_object = null;
                }
            }

            //Get's a type description of the property
            private PropertyDescriptor GetPropertyDescriptor(Object theObject)
            {
                PropertyDescriptor propInfo = TypeHelper.GetPropertyDescriptor(theObject, m_propertyName);

                if (propInfo == null)
                {
                    throw new ArgumentException("Can't find property '" + m_propertyName + "' for object '" + theObject.GetType().FullName + "'", "m_propertyName");
                }
                return (propInfo);
            }

            //Verify that the property can be bound
            private static void VerifyPropertyName(Type objectType, String propertyName)
            {
                if (TypeHelper.GetPropertyDescriptor(objectType, propertyName) == null)
                {
                    throw new ArgumentException("Can't find property '" + propertyName + "' for object '" + objectType.FullName + "'", "propertyName");
                }
            }
            #endregion

            private void Object_ValueChanged(Object sender, EventArgs args)
            {
                //this can be true if a property changed event occures before the property
                //is actually set. A prime example is the WinForms property editor grid.
                //The grid gets the old value of the property before and immediatly 
                //sets the new value. If It occured during a call to setvalue we just get out.
                if (UpdateInProgress)
                {
                    return;
                }

                if (IsBound)
                {
                    IsDirty = true;
                    OnValueChanged(sender, args);
                }
                else
                {
                    // An event can still arrive after unbinding, through a descriptor that holds
                    // its own handler list. This detaches from that sender so it stops calling
                    // back.
                    PropertyDescriptor propInfo = GetPropertyDescriptor(sender);
                    if (propInfo.SupportsChangeEvents)
                    {
                        propInfo.RemoveValueChanged(sender, new EventHandler(Object_ValueChanged));
                    }
                }
            }
        }

        //This class encapsulates the strategy for a save, uppdate.
        protected abstract class ConverterStrategyBase
        {
            #region Members

            private BindingInfo m_binding;

            #endregion

            #region Ctor

            public ConverterStrategyBase(BindingInfo binding)
            {
                m_binding = binding;
            }
            #endregion

            #region Properties

            protected BindingInfo BindingInfo
            {
                get
                {
                    return m_binding;
                }
            }

            #endregion

            #region Methods
            /// <summary>
            /// Tries the chosen strategy first. If anything in it throws, the value is passed to
            /// the action unconverted as a last resort. Exceptions thrown by the action itself,
            /// including a failed validation, also land here, so the action may run twice: once
            /// with the converted value and once with the raw one.
            /// </summary>
            public void Convert(IBinding thisBinding, ValidateOrSetDelegate action, object value)
            {
                try
                {
                    DoConvert(thisBinding, action, value);
                }
                catch (Exception ex)
                {
                    Services.Exception.DumpException(ex);
                    if (!SimpleConvert(action, value))
                    {
                        throw;
                    }
                }
            }

            private bool SimpleConvert(ValidateOrSetDelegate action, object value)
            {
                // The fallback only applies to null or to a value whose runtime type already is,
                // or derives from, the target property type. Otherwise the original exception is
                // rethrown.
                if (value == null || IsTypeOf(this.BindingInfo.PropertyType, value.GetType()))
                {
                    // Last try: the source can be assigned to the destination type
                    try
                    {
                        action(this.BindingInfo, value);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // log it
                        Services.Exception.DumpException(ex);
                    }
                }
                return false;
            }

            protected static bool IsTypeOf(Type baseType, Type derievedType)
            {
                // Exact type or subclass only; implemented interfaces do not count. A string value
                // passes for an object-typed property, but an int value does not pass for a
                // decimal property.
                return baseType == derievedType || derievedType.IsSubclassOf(baseType);
            }

            protected abstract void DoConvert(IBinding thisBinding, ValidateOrSetDelegate action, object value);
            #endregion
        }

        #region Converter strategies

        protected class SimpleConverterStrategy : ConverterStrategyBase
        {
            public SimpleConverterStrategy(BindingInfo binding)
                : base(binding)
            {
            }

            public static bool CanConvert(BindingInfo destBinding, BindingInfo srcBinding)
            {
                return IsTypeOf(destBinding.PropertyType, srcBinding.PropertyType);
            }

            protected override void DoConvert(IBinding thisBinding, ValidateOrSetDelegate action, object value)
            {
                action(this.BindingInfo, value);
            }
        }
        protected class FormatConverterStrategy : ConverterStrategyBase
        {
            public FormatConverterStrategy(BindingInfo binding)
                : base(binding)
            {
            }

            public static bool CanConvert(BindingInfo destBinding, BindingInfo srcBinding)
            {
                return destBinding.HasFormater;
            }

            protected override void DoConvert(IBinding thisBinding, ValidateOrSetDelegate action, object value)
            {
                // The handler receives the raw value and the desired type, and is expected to
                // replace cevent.Value with the converted result.
                ConvertEventArgs cevent = new ConvertEventArgs(value, this.BindingInfo.PropertyType);
                this.BindingInfo.OnFormat(thisBinding, cevent);
                action(this.BindingInfo, cevent.Value);
            }
        }
        protected class ConvertToStrategy : ConverterStrategyBase
        {

            private TypeConverter m_converter;

            public ConvertToStrategy(BindingInfo destBinding, BindingInfo srcBinding)
                : base(destBinding)
            {
                // The converter belongs to the source type and is fetched once. A later change of
                // property type needs a new strategy, which UpdateConverters creates.
                m_converter = TypeDescriptor.GetConverter(srcBinding.PropertyType);
            }

            public static bool CanConvert(BindingInfo destBinding, BindingInfo srcBinding)
            {
                TypeConverter converter = TypeDescriptor.GetConverter(srcBinding.PropertyType);
                return (converter != null && converter.CanConvertTo(destBinding.PropertyType));
            }

            protected override void DoConvert(IBinding thisBinding, ValidateOrSetDelegate action, object value)
            {
                object newValue = m_converter.ConvertTo(value, this.BindingInfo.PropertyType);
                action(this.BindingInfo, newValue);
            }
        }
        protected class ConvertFromStrategy : ConverterStrategyBase
        {
            private TypeConverter m_converter;

            public ConvertFromStrategy(BindingInfo destBinding, BindingInfo srcBinding)
                : base(destBinding)
            {
                // The converter belongs to the destination type and is fetched once, when the
                // strategy is built.
                m_converter = TypeDescriptor.GetConverter(destBinding.PropertyType);
            }

            public static bool CanConvert(BindingInfo destBinding, BindingInfo srcBinding)
            {
                TypeConverter converter = TypeDescriptor.GetConverter(destBinding.PropertyType);
                return (converter != null && converter.CanConvertFrom(srcBinding.PropertyType));
            }

            protected override void DoConvert(IBinding thisBinding, ValidateOrSetDelegate action, object value)
            {
                object newValue = m_converter.ConvertFrom(value);
                action(this.BindingInfo, newValue);
            }
        }
        protected class IConvertableStrategy : ConverterStrategyBase
        {
            public IConvertableStrategy(BindingInfo binding)
                : base(binding)
            {
            }
            public static bool CanConvert(BindingInfo destBinding, BindingInfo srcBinding)
            {
                // Like the NumericUpDown check, this uses the source's current value when the
                // strategy is created. A null value at that moment means this strategy is not
                // chosen.
                return srcBinding.Value is IConvertible;
            }

            protected override void DoConvert(IBinding thisBinding, ValidateOrSetDelegate action, object value)
            {
                // ChangeType uses the current culture. Unparsable text throws FormatException, and
                // null for a value-type target throws InvalidCastException; either one sends
                // Convert into its fallback.
                object newValue = System.Convert.ChangeType(value, this.BindingInfo.PropertyType, CultureInfo.CurrentCulture);
                action(this.BindingInfo, newValue);
            }
        }
        protected class NumericUpDownConverterStrategy : ConverterStrategyBase
        {
            public NumericUpDownConverterStrategy(BindingInfo binding)
                : base(binding)
            {
            }

            public static bool CanConvert(BindingInfo destBinding, BindingInfo srcBinding)
            {
                // Checks the source's current value when the strategy is chosen, not the value
                // converted later. A null current value therefore does not select this strategy.
                return destBinding.Object is NumericUpDown && destBinding.PropertyName == "Value" && srcBinding.Value is IConvertible;
            }

            protected override void DoConvert(IBinding thisBinding, ValidateOrSetDelegate action, object value)
            {
                NumericUpDown control = this.BindingInfo.Object as NumericUpDown;
                // Parses with the current culture, so text such as "12,5" reads as 12.5 where the
                // comma is the decimal separator. Values outside the decimal range throw
                // OverflowException.
                decimal newValue = System.Convert.ToDecimal((IConvertible)value, CultureInfo.CurrentCulture);
                // Clamps into the control's range so that setting Value does not throw. With
                // Minimum 0 and Maximum 100, the value 150 becomes 100 and -5 becomes 0.
                newValue = Math.Min(newValue, control.Maximum);
                if (newValue < control.Minimum)
                {
                    newValue = Math.Max(newValue, control.Minimum);
                }
                action(this.BindingInfo, newValue);
            }
        }
        protected static class ConverterStrategyFactory
        {
            /// <summary>
            /// Order decides which strategy wins. A Format/Parse handler overrides everything.
            /// NumericUpDown.Value gets clamping before the plain type check. The source type's
            /// converter is tried before the target type's converter, and IConvertible is the last
            /// resort. If no strategy fits, an ArgumentException is thrown, so both sides must be
            /// bound with compatible property types.
            /// </summary>
            public static ConverterStrategyBase CreateInstance(BindingInfo destBinding, BindingInfo srcBinding)
            {
                if (FormatConverterStrategy.CanConvert(destBinding, srcBinding))
                {
                    return new FormatConverterStrategy(destBinding);
                }
                if (NumericUpDownConverterStrategy.CanConvert(destBinding, srcBinding))
                {
                    return new NumericUpDownConverterStrategy(destBinding);
                }
                if (SimpleConverterStrategy.CanConvert(destBinding, srcBinding))
                {
                    return new SimpleConverterStrategy(destBinding);
                }
                if (ConvertToStrategy.CanConvert(destBinding, srcBinding))
                {
                    return new ConvertToStrategy(destBinding, srcBinding);
                }
                if (ConvertFromStrategy.CanConvert(destBinding, srcBinding))
                {
                    return new ConvertFromStrategy(destBinding, srcBinding);
                }
                if (IConvertableStrategy.CanConvert(destBinding, srcBinding))
                {
                    return new IConvertableStrategy(destBinding);
                }
                throw new ArgumentException("Can't find a valid converter strategy", "destBinding");
            }
        }
        #endregion
        #endregion

        #region Members

        //Field bound value
        private BindingInfo m_dataSource;

        private BindingInfo m_viewSource;

        private ConverterStrategyBase m_converterToDataSrc;
        private ConverterStrategyBase m_converterToViewSrc;

        private ErrorProvider m_errorProvider;
        private AutoSync m_sync;
        private string m_lastErrorMessage;

        //Is this the first time the update should occure on the view
        private bool m_initialUpdate;

        //Used to prevent infinit loops in the case of a trigger update we need to exit
        //the setting chain. m_update flags that we're is an update cycle..
        private bool m_updateInProgress;

        //Default value
        private bool m_hadDefaultValue;
        private object m_defaultValue;
        private UIControllerNode m_masterController;

        private event EventHandler<ValidateEventArgs> m_onValidate;
        private event EventHandler m_dataSourceSynced;
        private event EventHandler m_viewSourceSynced;
        private event EventHandler m_lastValidationStateChanged;
        #endregion

        #region Abstract methods

        protected abstract void UpdateDataSourceValue(UpdateValueDelegate updateValue);
        protected abstract void UpdateViewSourceValue(UpdateValueDelegate updateValue);

        #endregion

        #region Constructors and Events

        protected BindingBase(AutoSync syncFlags, Object defaultValue, UIControllerNode masterController)
            : this(syncFlags)
        {
            // A default counts as present even when it is null; a null default skips the type
            // check in DataSourcePropertyChanged.
            m_hadDefaultValue = true;
            m_defaultValue = defaultValue;
            m_masterController = masterController;
        }

        private ValidationState m_lastValidationState = ValidationState.Valid;

        protected BindingBase(AutoSync syncFlags)
        {
            // Both start null. UpdateConverters tolerates this, but Format, Parse and the
            // ValueChanged events need the bindings to be created by the derived class first.
            DataBinding = null;
            ViewBinding = null;
            // The setter returns early when the flags equal the field's default, so
            // SyncFlagChanged then never runs. SyncFlagChanged is virtual and called from this
            // constructor, so an override runs before the derived constructor body and must not
            // rely on fields set there.
            SyncFlag = syncFlags;
        }

        public event ConvertEventHandler Format
        {
            add
            {
                // Format handlers sit on the view side and are used for data-to-view conversion.
                // ViewBinding must already exist. Converters are rebuilt because
                // FormatConverterStrategy is chosen only while a handler is attached.
                ViewBinding.Format += value;
                UpdateConverters();
            }
            remove
            {
                ViewBinding.Format -= value;
                UpdateConverters();
            }
        }
        public event ConvertEventHandler Parse
        {
            add
            {
                // Parse handlers sit on the data side and are used for view-to-data conversion.
                // DataBinding must already exist.
                DataBinding.Format += value;
                UpdateConverters();
            }
            remove
            {
                DataBinding.Format -= value;
                UpdateConverters();
            }
        }
        public event EventHandler<ValidateEventArgs> Validate
        {
            add
            {
                m_onValidate += value;
                // Once a validator exists, nothing is known to be valid until the first validation
                // runs.
                LastValidationState = ValidationState.NotValidated;
            }
            remove
            {
                m_onValidate -= value;
                // With no validators left the binding counts as valid again.
                if (m_onValidate == null)
                {
                    LastValidationState = ValidationState.Valid;
                }
            }
        }

        public event EventHandler DataSourceValueChanged
        {
            add
            {
                DataBinding.ValueChanged += value;
            }
            remove
            {
                DataBinding.ValueChanged -= value;
            }
        }

        public virtual event EventHandler ViewSourceValueChanged
        {
            add
            {
                ViewBinding.ValueChanged += value;
            }
            remove
            {
                ViewBinding.ValueChanged -= value;
            }
        }

        public event EventHandler DataSourceSynced
        {
            add
            {
                m_dataSourceSynced += value;
            }
            remove
            {
                m_dataSourceSynced -= value;
            }
        }

        public event EventHandler ViewSourceSynced
        {
            add
            {
                m_viewSourceSynced += value;
            }
            remove
            {
                m_viewSourceSynced -= value;
            }
        }

        public event EventHandler LastValidationStateChanged
        {
            add
            {
                m_lastValidationStateChanged += value;
            }
            remove
            {
                m_lastValidationStateChanged -= value;
            }
        }

        #endregion

        #region Properties

        public object DataSource
        {
            get
            {
                return DataBinding.Object;
            }
            set
            {
                //Don't do anything if we explicity bound this object
                if (DataBinding.Object == value)
                {
                    return;
                }

                // InitialUpdate stays true for the whole bind, so an Enabled change fired while
                // the view is filled is not pushed back into the new data object.
                InitialUpdate = true;
                DataBinding.Object = value;
                // Runs after the object is bound because it reads the bound property's type to
                // check the default value.
                DataSourcePropertyChanged();
                // Must follow binding the object; the strategies are only built once both sides
                // are bound.
                UpdateConverters();

                if (value != null)
                {
                    if (DataBinding.IsReadOnly)
                    {
                        //if data is readonly we don't want to update it.
                        ViewBinding.ValueChanged -= ViewSource_OnValueChanged;
                        
                        //do we want to update the data view when we bind the data?
                        if (AutoSyncOn(AutoSync.BothWays))
                        {
                            // AutoSyncOn checks that every bit of BothWays is set. In that case a
                            // read-only source is downgraded so that only the view is updated from
                            // it.
                            SyncFlag = AutoSync.View;
                        }
                    }
                    //Don't monitor if the source doesn't support changed events
                    if (!DataBinding.SupportsChangeEvents)
                    {
                        DataBinding.ValueChanged -= DataSource_OnValueChanged;
                        // Without change events nothing would report data changes, so automatic
                        // data-to-view sync on value change is turned off for this binding.
                        SyncFlag &= ~AutoSync.OnValueChanged;
                    }

                    // The leave handler needs both sides bound, so it is hooked now.
                    if (ViewBinding.IsBound)
                    {
                        InitializeViewSource((Control)ViewBinding.Object);
                    }

                    // Fills the view from the new object regardless of the sync flags. Setting
                    // null unbinds the object and leaves the view as it is.
                    UpdateViewSource(true);
                }
                InitialUpdate = false;
            }
        }
        public string DataPropertyName
        {
            get
            {
                return DataBinding.PropertyName;
            }
        }
        public Type DataSourceType
        {
            get
            {
                return DataBinding.ObjectType;
            }
        }
        
        public AutoSync SyncFlag
        {
            get
            {
                return m_sync;
            }
            set
            {
                if (m_sync == value)
                {
                    return;
                }
                m_sync = value;
                // Derived classes may adjust the flags through the ref parameter. Because the
                // write goes to m_sync directly, the early return above is not re-checked.
                SyncFlagChanged(ref m_sync);

                //If view source has been bound..
                if (ViewBinding != null && ViewBinding.IsBound)
                {
                    // Re-applies the view hooks, since DataOnLeave decides whether Validating is
                    // handled.
                    InitializeViewSource((Control)ViewBinding.Object);
                }
            }
        }

        public virtual bool IsDirty
        {
            get
            {
                return DataBinding.IsDirty || ViewBinding.IsDirty;
            }
        }

        public bool HasErrorProvider
        {
            get
            {
                return m_errorProvider != null;
            }
        }
        
        public virtual ValidationState LastValidationState
        {
            get
            {
                return m_lastValidationState;
            }
            private set
            {
                if (m_lastValidationState != value)
                {
                    m_lastValidationState = value;
                    OnLastValidationStateChanged(this);
                }
            }
        }

        public virtual string LastErrorMessage
        {
            get
            {
                return m_lastErrorMessage;
            }
        }


        //DataSource object
        protected BindingInfo DataBinding
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                m_dataSource = value;
                UpdateConverters();
            }
        }

        //View object
        protected BindingInfo ViewBinding
        {
            get
            {
                return m_viewSource;
            }
            set
            {
                m_viewSource = value;
                UpdateConverters();
            }
        }

        //Event handling
        protected bool InitialUpdate
        {
            get { return m_initialUpdate; }
            private set { m_initialUpdate = value; }
        }

        protected bool UpdateInProgress
        {
            get { return m_updateInProgress; }
            set { m_updateInProgress = value; }
        }

        //View and data are bound
        protected bool IsBound
        {
            get
            {
                return DataBinding.IsBound && ViewBinding.IsBound;
            }
        }

        protected bool HasDefaultValue
        {
            get
            {
                return m_hadDefaultValue;
            }
        }

        protected object DefaultValue
        {
            get
            {
                return m_defaultValue;
            }
        }

        protected UIControllerNode MasterController
        {
            get
            {
                return m_masterController;
            }
        }
 
        protected bool CanValidate
        {
            get
            {
                return (m_onValidate != null);
            }
        }

        public ErrorProvider ErrorProvider
        {
            get
            {
                return m_errorProvider;
            }
            set
            {
                m_errorProvider = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sync the data in the given direction, the data will validate when syncing the data
        /// error providers will be set.
        /// </summary>
        /// <param name="whatToSync"> what do you wish to sync
        /// Sync.Data - sync the data only from the view to the data source (e.g. copy data from the textbox to the data a data object)
        /// Sync.View - sync the data only from the data source to the view (e.g. copy data from the data object to the textbox)
        /// Sync.Data | Sync.View - Sync.ViewAndData can be used
        /// </param>
        /// <returns></returns>
        public bool SyncOnlyDirtyData(Obrotro.CMI.PSE.Core.Interfaces.Sync whatToSync)
        {
            return SyncOnlyDirtyData(whatToSync, SyncAction.ValidateThenCommit);
        }

        /// <summary>
        /// Sync the data in the given direction, the data will validate when syncing the data
        /// error providers will be set.
        /// </summary>
        /// <param name="whatToSync"> what do you wish to sync
        /// Sync.Data - sync the data only from the view to the data source (e.g. copy data from the textbox to the data a data object)
        /// Sync.View - sync the data only from the data source to the view (e.g. copy data from the data object to the textbox)
        /// Sync.Data | Sync.View - Sync.ViewAndData can be used
        /// </param>
        /// <returns></returns>
        public bool SyncOnlyDirtyData(Obrotro.CMI.PSE.Core.Interfaces.Sync whatToSync, SyncAction action)
        {
            if (!IsBound)
            {
                throw new InvalidOperationException("DataSource has not been set");
            }

            try
            {
                // Setting values below raises change events on both objects. This flag makes the
                // event handlers ignore those echoes instead of syncing back.
                UpdateInProgress = true;

                if (whatToSync == Obrotro.CMI.PSE.Core.Interfaces.Sync.View || whatToSync == Obrotro.CMI.PSE.Core.Interfaces.Sync.ViewAndData)
                {
                    // Data-to-view runs only if the data object changed since its last sync, and
                    // view-to-data only if the control changed.
                    if (DataBinding.IsDirty)
                    {
                        SyncView(action);
                    }
                }
                if (whatToSync == Obrotro.CMI.PSE.Core.Interfaces.Sync.Data || whatToSync == Obrotro.CMI.PSE.Core.Interfaces.Sync.ViewAndData)
                {
                    if (ViewBinding.IsDirty)
                    {
                        SyncData(action);
                    }
                }
            }
            finally
            {
                UpdateInProgress = false;
            }
            // Always true; the outcome of validation does not reach the caller here.
            return true;
        }
        /// <summary>
        /// Sync the data in the given direction, the data will validate when syncing the data
        /// error providers will be set.
        /// </summary>
        /// <param name="whatToSync"> what do you wish to sync
        /// Sync.Data - sync the data only from the view to the data source (e.g. copy data from the textbox to the data a data object)
        /// Sync.View - sync the data only from the data source to the view (e.g. copy data from the data object to the textbox)
        /// Sync.Data | Sync.View - Sync.ViewAndData can be used
        /// </param>
        /// <returns></returns>
        public bool SyncAllData(Obrotro.CMI.PSE.Core.Interfaces.Sync whatToSync)
        {
            return SyncAllData(whatToSync, SyncAction.ValidateThenCommit);
        }

        /// <summary>
        /// Sync the data in the given direction, the data will validate when syncing the data
        /// error providers will be set.
        /// </summary>
        /// <param name="whatToSync"> what do you wish to sync
        /// Sync.Data - sync the data only from the view to the data source (e.g. copy data from the textbox to the data a data object)
        /// Sync.View - sync the data only from the data source to the view (e.g. copy data from the data object to the textbox)
        /// Sync.Data | Sync.View - Sync.ViewAndData can be used
        /// </param>
        /// <returns></returns>
        public bool SyncAllData(Obrotro.CMI.PSE.Core.Interfaces.Sync whatToSync, SyncAction action)
        {
            if (!IsBound)
            {
                throw new InvalidOperationException("DataSource has not been set");
            }

            try
            {
                UpdateInProgress = true;

                bool keepSyncing = true;

                if (whatToSync == Obrotro.CMI.PSE.Core.Interfaces.Sync.View || whatToSync == Obrotro.CMI.PSE.Core.Interfaces.Sync.ViewAndData)
                {
                    // Both directions run even if the first returns false; the result is false if
                    // either reports failure.
                    keepSyncing &= SyncView(action);
                }
                if (whatToSync == Obrotro.CMI.PSE.Core.Interfaces.Sync.Data || whatToSync == Obrotro.CMI.PSE.Core.Interfaces.Sync.ViewAndData)
                {
                    keepSyncing &= SyncData(action);
                }
                return keepSyncing;
            }
            finally
            {
                UpdateInProgress = false;
            }
        }
        public virtual void ReleaseBinding()
        {
            //The actual Control hasn't been GC which means that an instance of the BindingBase class
            //can still get events on the control even if we aren't referenced by any other object. 
            //This ensures that the Control no-longer calls us or triggers any on-off actions, and 
            //that this object can be GC'ed.
            DataBinding.ValueChanged -= DataSource_OnValueChanged;
            // Unbinding also unhooks the binding from the data object's change events.
            DataBinding.Object = null;
            if (ViewBinding.IsBound)
            {
                // The control is captured before unbinding because the handlers below must be
                // removed from it.
                Control control = (Control)ViewBinding.Object;
                ViewBinding.Object = null;
                UnhookEnabledChanged(control);
                // Removes the handler added in InitializeViewSource, so a control that outlives
                // this binding no longer calls into it.
                control.Validating -= ViewSource_Validating;
            }
        }

        #endregion
        #region Implementation methods

        /// <summary>
        /// Used by the derived classed to keep the sync state
        /// </summary>
        /// <param name="syncFlag"></param>
        protected virtual void SyncFlagChanged(ref AutoSync syncFlag)
        {
        }
        protected virtual void DataSourcePropertyChanged()
        {
            //If a default value has been defined make sure it's the right type
            if ((HasDefaultValue == true) && DefaultValue != null && DataBinding.PropertyType.IsAssignableFrom(DefaultValue.GetType()) == false)
            {
                throw new InvalidOperationException("DefaultValue is Invalid object, doesn't match DataSourceType.");
            }
        }

        //inializes the binding object.
        protected void InitializeDataSource(Type boundType, String boundPropertyName)
        {
            DataBinding = new BindingInfo(boundType, boundPropertyName, null, true);
            DataBinding.ValueChanged += DataSource_OnValueChanged;
        }
        protected void InitializeViewSource(Control viewControl)
        {
            // Validating is only handled once both sides are bound and DataOnLeave is set, and
            // then by one handler, however often this runs.
            viewControl.Validating -= ViewSource_Validating;
            if (IsBound && AutoSyncOn(AutoSync.DataOnLeave))
            {
                viewControl.Validating += ViewSource_Validating;
            }
        }

        protected void InitializeDefaultValue(Control viewControl)
        {
            if (HasDefaultValue)
            {
                // Enabled is watched only when a default exists, because the default replaces the
                // control's value while it is disabled.
                HookEnabledChanged(viewControl);
            }
        }

        protected void HookEnabledChanged(Control viewControl)
        {
            // Uses the property descriptor's change notification for Enabled; the unhook below
            // must use the same handler method to match.
            PropertyDescriptor prop = TypeHelper.GetPropertyDescriptor(viewControl, "Enabled");
            prop.AddValueChanged(viewControl, new EventHandler(ViewSource_OnEnabledChanged));
        }
        protected void UnhookEnabledChanged(Control viewControl)
        {
            PropertyDescriptor prop = TypeHelper.GetPropertyDescriptor(viewControl, "Enabled");
            prop.RemoveValueChanged(viewControl, new EventHandler(ViewSource_OnEnabledChanged));
        }

        protected bool AutoSyncOn(AutoSync syncFlags)
        {
            // All requested bits must be set: asking for two flags is true only when both are on.
            return (SyncFlag & syncFlags) == syncFlags;
        }

        protected void UpdateViewSource(bool overrideAutoSync)
        {
            if (IsBound)
            {
                if (overrideAutoSync || AutoSyncOn(AutoSync.View))
                {
                    // The derived class supplies the data value, and it is converted and written
                    // into the control.
                    UpdateViewSourceValue(UpdateViewSourceHelper);
                    OnViewSourceSynced(ViewBinding.Object);
                }
            }
        }

        protected bool ValidateInput(bool overrideAutoSync)
        {
            //Can only update writable data
            if (!IsBound || DataBinding.IsReadOnly)
            {
                // Nothing to write when unbound or read-only, so this counts as valid.
                return true;
            }
            
            //Update the data source if it's always update
            if (overrideAutoSync || AutoSyncOn(AutoSync.DataOnKeyStroke) || AutoSyncOn(AutoSync.DataOnLeave))
            {
                try
                {
                    // Converts and validates without writing. A failed validator throws
                    // FormatException from DoValidation, which is turned into false here; other
                    // exceptions propagate.
                    UpdateDataSourceValue(ValidateInputHelper);
                }
                catch (FormatException)
                {
                    ServiceManager.Services.Tracer.Main.Info("ValidateInput: caught a FormatException, returning false.");
                    return false;
                }
            }
            return true;
        }
        protected void UpdateDataSource(bool overrideAutoSync)
        {
            //Just get out we dont' support this method.
            if (!IsBound || DataBinding.IsReadOnly)
            {
                return;
            }
            
            //Update the data source if it's always update
            if (overrideAutoSync || AutoSyncOn(AutoSync.DataOnKeyStroke) || AutoSyncOn(AutoSync.DataOnLeave))
            {
                // Raised only after the write succeeded; an exception from the helper skips the
                // event.
                UpdateDataSourceValue(UpdateDataSourceHelper);
                OnDataSourceSynced(DataBinding.Object);
            }
        }
        private void UpdateConverters()
        {
            // Strategies depend on both property types and on whether a Format/Parse handler
            // exists, so they are rebuilt only when both sides are bound. Until then the previous
            // strategies, or none, remain.
            if (DataBinding != null && ViewBinding != null && DataBinding.IsBound && ViewBinding.IsBound)
            {
                m_converterToDataSrc = ConverterStrategyFactory.CreateInstance(DataBinding, ViewBinding);
                m_converterToViewSrc = ConverterStrategyFactory.CreateInstance(ViewBinding, DataBinding);
            }
        }
        private bool SyncData(SyncAction action)
        {
            bool syncDataSuccess = true;
            if (action == Obrotro.CMI.PSE.Core.Interfaces.SyncAction.Validate || action == Obrotro.CMI.PSE.Core.Interfaces.SyncAction.ValidateThenCommit) //perform data validation first
            {
                syncDataSuccess = ValidateInput(overrideAutoSync: true);
            }
            if (action == Obrotro.CMI.PSE.Core.Interfaces.SyncAction.Commit || (action == Obrotro.CMI.PSE.Core.Interfaces.SyncAction.ValidateThenCommit && syncDataSuccess))
            {
                UpdateDataSource(overrideAutoSync: true);
            }
            // Only the validation step sets the result; a commit leaves it true, and commit
            // failures surface as exceptions.
            return syncDataSuccess;
        }
        private bool SyncView(SyncAction action)
        {
            if (action == Obrotro.CMI.PSE.Core.Interfaces.SyncAction.Commit || action == Obrotro.CMI.PSE.Core.Interfaces.SyncAction.ValidateThenCommit)
            {
                UpdateViewSource(overrideAutoSync: true);
            }
            // Writing the view has no validation step, so this always reports success.
            return true;
        }

        private void UpdateViewSourceHelper(Object value, bool isDefaultValue)
        {
            m_converterToViewSrc.Convert(this, DoSetValue, value);
            // The data side now matches the view, so it is no longer dirty.
            DataBinding.IsDirty = false;
        }
        private void ValidateInputHelper(Object value, bool isDefaultValue)
        {
            //if control is disabled and has a default value, anything it contains is no longer significant.
            //So we don't need to validate it.
            if (isDefaultValue)
            {
                return;
            }

            try
            {
                // Validation sees the value after conversion to the data property type.
                m_converterToDataSrc.Convert(this, DoValidation, value);

                //Clear old exceptions
                if (m_errorProvider != null)
                {
                    // Clears a message left by an earlier failure.
                    m_errorProvider.SetError((Control)ViewBinding.Object, string.Empty);

                }
            }
            catch (Exception ex)
            {
                Services.Exception.DumpException(ex);
                if (m_errorProvider != null)
                {
                    m_errorProvider.SetError((Control)ViewBinding.Object, ex.Message);
                }
                // Rethrown after the error is shown so that ValidateInput can turn a
                // FormatException into false and callers see other failures.
                throw;
            }
        }
        /// <summary>
        /// The default-value flag is ignored: a default supplied for a disabled control is written
        /// like any other value.
        /// </summary>
        private void UpdateDataSourceHelper(Object value, bool ignored)
        {
            try
            {
                m_converterToDataSrc.Convert(this, DoSetValue, value);
                // The view's change has been stored, so it is no longer dirty. If the set throws,
                // the flag stays set and a later dirty-only sync retries.
                ViewBinding.IsDirty = false;

                //Clear old errors
                if (m_errorProvider != null)
                {
                    m_errorProvider.SetError((Control)ViewBinding.Object, string.Empty);
                }
            }
            catch (Exception ex)
            {
                Services.Exception.DumpException(ex);
                if (m_errorProvider != null)
                {
                    m_errorProvider.SetError((Control)ViewBinding.Object, ex.Message);
                }
                throw;
            }
        }
        private void DoValidation(BindingInfo binding, object value)
        {
            // The arguments describe the data object and property that would receive the value.
            ValidateEventArgs args = new ValidateEventArgs(binding.Object, binding.PropertyName, value, binding.ObjectType);
            OnValidate(this, args);

            if (args.IsValid)
            {
                LastValidationState = ValidationState.Valid;
            }
            else
            {
                // LastErrorMessage is only written on failure, so it keeps the last failure's text
                // after later valid results.
                m_lastErrorMessage = args.ErrorMessage;
                LastValidationState = ValidationState.Invalid;
                // Throwing stops the value from being set and is what makes ValidateInput return
                // false.
                throw new FormatException(args.ErrorMessage);
            }
        }

        private void DoSetValue(BindingInfo binding, object value)
        {
            try
            {
                binding.SetValue(value);
            }
            catch (Exception ex)
            {
                Services.Exception.DumpException(ex);
                throw;
            }
        }
        private void FormatSetValueExceptions(BindingInfo binding, object value, Exception e)
        {
            string message;
            BindingInfo source = (binding == m_dataSource) ? m_viewSource : m_dataSource;
            BindingInfo dest = binding;

            //try to get the contol name, if it exists use it, otherwise use the type
            Control topControl;
            string sourceName = string.Empty;
            string destName = string.Empty;
            
            topControl = source.Object as Control;
            if (topControl != null)
            {
                sourceName = topControl.Name;
            }
            if (string.IsNullOrEmpty(sourceName))
            {
                sourceName = source.ObjectType.Name;
            }

            topControl = dest.Object as Control;
            if (topControl != null)
            {
                destName = topControl.Name;
            }
            if (string.IsNullOrEmpty(destName))
            {
                destName = dest.ObjectType.Name;
            }
            
            message = string.Format(CultureInfo.CurrentCulture,
            "Error: can't assign '{0}' from {1}.{2} to {3}.{4} because: ",
            value,sourceName, source.PropertyName, destName, dest.PropertyName);

            throw new Exception(message, e);
        }

        #endregion
        
        #region Event helpers

        protected void OnValidate(object sender, ValidateEventArgs args)
        {
            if (m_onValidate != null)
            {
                m_onValidate(sender, args);
            }
        }

        protected void OnDataSourceSynced(object sender)
        {
            if (m_dataSourceSynced != null)
            {
                m_dataSourceSynced(sender, EventArgs.Empty);
            }
        }

        protected void OnViewSourceSynced(object sender)
        {
            if (m_viewSourceSynced != null)
            {
                m_viewSourceSynced(sender, EventArgs.Empty);
            }
        }

        protected void OnLastValidationStateChanged(object sender)
        {
            if (m_lastValidationStateChanged != null)
            {
                m_lastValidationStateChanged(sender, EventArgs.Empty);
            }
        }
        #endregion

        #region Event Hookups

        //Called when the data value has changed: e.g. who ever holds the pointer to the object magically changes the underlying data.
        protected void DataSource_OnValueChanged(Object sender, EventArgs args)
        {
            //If we in a settings chain we just don't do anything
            if (UpdateInProgress)
            {
                return;
            }

            try
            {
                // Prevents the view update from triggering ViewSource_OnValueChanged and writing
                // the same value back.
                UpdateInProgress = true;
                UpdateViewSource(overrideAutoSync: false);
            }
            catch (Exception ex)
            {
                //FIX: certain exceptions can't be passed up the trace chain
                Services.Exception.DumpException(ex);
            }
            finally
            {
                UpdateInProgress = false;
            }
        }

        //Called when the view value has changed.
        protected void ViewSource_OnValueChanged(Object sender, EventArgs e)
        {
            //If we in a settings chain we just don't do anything
            if (UpdateInProgress || !AutoSyncOn(AutoSync.DataOnKeyStroke))
            {
                return;
            }

            try
            {
                // Validation and the write run under the same guard, so the data-change event they
                // cause is not synced back to the view.
                UpdateInProgress = true;
                if (ValidateInput(overrideAutoSync: false))
                    UpdateDataSource(overrideAutoSync: false);
            }
            catch (Exception ex)
            {
                //FIX: certain exceptions can't be passed up the trace chain
                Services.Exception.DumpException(ex);
            }
            finally
            {
                UpdateInProgress = false;
            }
        }
        //Called when the focus leaves a control and the data should be stored
        //NOTE: we could use ViewSource_OnValueChanged and 
        //silently ignore value errors but we need to prevent the form closing
        //if validate fails.
        protected void ViewSource_Validating(Object sender, CancelEventArgs cargs)
        {
            //If we in a settings chain we just don't do anything
            if (UpdateInProgress || !AutoSyncOn(AutoSync.DataOnLeave))
            {
                return;
            }

            try
            {
                // Leaving an unchanged control does not write to the data.
                if (ViewBinding.IsDirty)
                {
                    UpdateInProgress = true;
                    if (ValidateInput(overrideAutoSync: false))
                    {
                        UpdateDataSource(overrideAutoSync: false);
                    }
                }
            }
            catch (Exception ex)
            {
                //FIX: certain exceptions can't be passed up the trace chain
                Services.Exception.DumpException(ex);
                // Only exceptions reach here; a failed validator returns false from ValidateInput
                // instead. Focus is kept on the control only when no ErrorProvider can show the
                // error beside it.
                if (m_errorProvider == null)
                {
                    cargs.Cancel = true;
                }
            }
            finally
            {
                UpdateInProgress = false;
            }
        }

        //Called when the Windows control is disabled
        protected void ViewSource_OnEnabledChanged(Object sender, EventArgs e)
        {
            //If we in a settings chain we just don't do anything
            if (UpdateInProgress || InitialUpdate)
            {
                return;
            }
            // During the initial bind, Enabled changes are ignored, as the InitialUpdate check
            // above shows. After any other change, the value, or the default when the control is
            // disabled, is pushed to the data.
            try
            {
                UpdateInProgress = true;
                ValidateInput(overrideAutoSync: false);
                UpdateDataSource(overrideAutoSync: false);
                // Raises the view's value-changed notification and marks it dirty while the flag
                // above suppresses the handlers, so a later dirty-only sync or leave writes it
                // again.
                ViewBinding.Refresh();
            }
            catch (Exception ex)
            {
                //FIX: certain exceptions can't be passed up the trace chain
                Services.Exception.DumpException(ex);
            }
            finally
            {
                UpdateInProgress = false;
            }
        }
        #endregion

        #region IDisposable Members
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only an explicit Dispose releases the handlers; the finalizer path releases
                // nothing.
                ReleaseBinding();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Destructor
        /// <summary>
        /// Dispose(false) does nothing here, so event hooks are released only through Dispose() or
        /// ReleaseBinding.
        /// </summary>
        ~BindingBase()
        {
            //The ~ causes this method to be called before the object memory is 
            //freed so our Dispose method doesn't need access to our members.
            Dispose(false);
        }
        #endregion
    }
}
