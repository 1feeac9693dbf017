namespace Obrotro.CMI.PSE.Core.Classes.CustomTypeDescriptor
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Collections.Generic;

    /// <summary>
    /// This is a descriptor that converts an existing <see cref="PropertyInfo"/>
    /// object into a <see cref="PropertyDescriptor"/> object. That descriptor has
    /// no caching.  That is, invoking <see cref="GetValue"/> does not cache the
    /// value.  This is in opposition to <see cref="System.ComponentModel.ReflectPropertyDescriptor"/>.
    /// </summary>
    public class NonCachingPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Key for listener reference counts: one entry per distinct pair of component and handler.
        /// </summary>
        private class ComponentAndHandler 
        {
            private object m_component;
            private EventHandler m_handler;

            public ComponentAndHandler( object component, EventHandler handler )
            {
                m_component = component;
                m_handler = handler;
            }

            public object Component
            {
                get { return m_component; }
            }

            public EventHandler Handler
            {
                get { return m_handler; }
            }

            /// <summary>
            /// The component is compared by reference. The handler is compared with delegate
            /// equality, so two separately created delegates for the same target and method match.
            /// This lets a removal find the entry its add created.
            /// </summary>
            public override bool Equals(object obj)
            {
                ComponentAndHandler cah = obj as ComponentAndHandler;
                return cah != null &&
                    cah.Component == Component &&
                    cah.Handler == Handler;
            }

            /// <summary>
            /// The reference check handles two nulls before Equals would be called on a null.
            /// </summary>
            public static bool operator==( ComponentAndHandler left, ComponentAndHandler right )
            {
                if( System.Object.ReferenceEquals( left, right ) )
                {
                    return true;
                }
                if( ((object)left == null) || ((object)right == null) )
                {
                    return false;
                }
                return left.Equals( right );
            }

            public static bool operator!=( ComponentAndHandler left, ComponentAndHandler right )
            {
                return !(left == right);
            }

            public override int GetHashCode()
            {
                // Consistent with Equals, because equal delegates hash alike. The public add and
                // remove paths never build an instance with null members.
                return m_component.GetHashCode() ^ m_handler.GetHashCode();
            }
        }

        /// <summary>
        /// Create a new <see cref="NonCachingPropertyDescriptor"/> from a <see cref="Type&lt;t&gt;"/>
        /// and a property name. An exception will be thrown if that type does not have the
        /// property specified.
        /// </summary>
        public static PropertyDescriptor CreateInstance( Type componentType, string propertyName )
        {
            if( componentType == null )
            {
                throw new ArgumentNullException("t");
            }
            if( propertyName == null )
            {
                throw new ArgumentNullException("propertyName");
            }

            PropertyInfo propInfo = componentType.GetProperty(propertyName);
            if (propInfo == null)
            {
                throw new ArgumentException("Property " + propertyName + " does not exist for type " + componentType.FullName, "propertyName");
            }

            // Initialize attribute list for a property. Closly follow the logic
            // of ReflectPropertyDescriptor.ReflectPropertyDescriptor()

            List<Attribute> attributes = new List<Attribute>();
            // The order is property, then type, then assembly attributes. GetAttribute returns the
            // first match, so a property-level attribute wins over a type-level one.
            attributes.AddRange( GetAttributesForParameter( propInfo.GetCustomAttributes( true ) ) ); 
            attributes.AddRange( GetAttributesForParameter( componentType.GetCustomAttributes(true) ) ); 
            // Assembly attributes
            attributes.AddRange( GetAttributesForParameter( componentType.Assembly.GetCustomAttributes(true) ) );

            // Adds SerializableAttribute to the descriptor when the property's type is
            // serializable.
            if (propInfo.PropertyType.IsSerializable)
            {
                attributes.Add(new SerializableAttribute());
            }

            return new NonCachingPropertyDescriptor( propInfo, propertyName, attributes.ToArray() );
        }

        /// <summary>
        /// Counts how many times each component and handler pair was added. The component's events
        /// are hooked only on the first add and unhooked on the last remove.
        /// </summary>
        private System.Collections.Generic.IDictionary<ComponentAndHandler,int> m_componentListeners = new Dictionary<ComponentAndHandler,int>();
        private NonCachingPropertyDescriptor( PropertyInfo propInfo, string name, Attribute[] attrs ) : base( name, attrs )
        {
            m_propInfo = propInfo;
            m_propertyName = name;

            // The default value is taken once here and recomputed whenever AttributeArray is
            // replaced.
            DefaultValueAttribute defaultValuAttr = GetAttribute<DefaultValueAttribute>( attrs );
            m_hasDefaultValue = ( defaultValuAttr != null );
            m_defaultValue = defaultValuAttr == null ? null : defaultValuAttr.Value;
        }

        /// <summary>
        /// Overrides PropertyDescriptor.CanResetValue
        /// </summary>
        public override bool CanResetValue( object component )
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }
            if (IsReadOnly)
            {
                return false;
            }
            if ( !m_hasDefaultValue )
            {
                return false;
            }
            object currentValue = this.GetValue(component);
            // With a null default, the value can be reset whenever the current value is non-null.
            // Otherwise it is compared with Equals against the default.
            return m_defaultValue == null ? ( currentValue != null ) : !m_defaultValue.Equals( currentValue );
        }

        /// <summary>
        /// Overrides PropertyDescriptor.ComponentType.
        /// </summary>
        public override Type ComponentType
        {
            // ReflectedType is the type GetProperty was called on, which can be a subclass of the
            // declaring type.
            get { return m_propInfo.ReflectedType; }
        }

        /// <summary>
        /// Overrides PropertyDescriptor.GetValue
        /// </summary>
        public override object GetValue( object component )
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }
            // Reads through reflection on every call, and nothing is stored.
            return m_propInfo.GetValue(component, null);
        }

        /// <summary>
        /// Overrides PropertyDescriptor.IsReadOnly
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                if( !m_propInfo.CanWrite )
                {
                    return true;
                }
                // A property without a setter is always read-only. Otherwise ReadOnlyAttribute
                // decides, and without that attribute the property is writable.
                ReadOnlyAttribute readOnlyAttr = GetAttribute<ReadOnlyAttribute>( AttributeArray );
                return readOnlyAttr == null ? false : readOnlyAttr.IsReadOnly;
            }
        }

        /// <summary>
        /// Overrides PropertyDescriptor.PropertyType
        /// </summary>
        public override Type PropertyType
        {
            get { return m_propInfo.PropertyType; }
        }

        /// <summary>
        /// Overrides PropertyDescriptor.ResetValue
        /// </summary>
        public override void ResetValue( object component )
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }
            if( !CanResetValue( component ) )
            {
                return;
            }
            // Does nothing when CanResetValue is false, for example on a read-only property or one
            // without a DefaultValue.
            SetValue( component, m_defaultValue );
        }

        /// <summary>
        /// Overrides PropertyDescriptor.SetValue
        /// </summary>
        public override void SetValue( object component, object value )
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }
            m_propInfo.SetValue(component, value, null);
        }

        /// <summary>
        /// Overrides PropertyDescriptor.ShouldSerializeValue
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }
            if( !m_hasDefaultValue )
            {
                // Without a DefaultValue, looks for a public parameterless ShouldSerialize method
                // for this property. If it is missing or does not return bool, the value is
                // serialized.
                MethodInfo mi = ComponentType.GetMethod("ShouldSerialize"+m_propertyName, Type.EmptyTypes );
                return mi == null || mi.ReturnType != typeof(bool) ? true : (bool)mi.Invoke( component, null );
            }
            return !object.Equals( m_defaultValue, this.GetValue(component) );
        }

        /// <summary>
        /// Overrides PropertyDescriptor.AttributeArray
        /// </summary>
        protected override Attribute[] AttributeArray
        {
            get { return base.AttributeArray; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // The base array is set first so the default value is re-read from the new
                // attributes and stays in step with them.
                base.AttributeArray = value;
                DefaultValueAttribute defaultValuAttr = GetAttribute<DefaultValueAttribute>( AttributeArray );
                m_hasDefaultValue = ( defaultValuAttr != null );
                m_defaultValue = defaultValuAttr == null ? null : defaultValuAttr.Value;
            }
        }

        // Add a value changed handler for the given component.  If the
        // component implements INotifyPropertyChanged, we will use that.
        // We will also look for the xxxChanged event and add a
        // handler to it.
        public override void AddValueChanged( object component, EventHandler handler )
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            // Hooks the component's own events first, then registers with the base. OnValueChanged
            // raises only handlers held in the base list.
            AddValueChanged( new ComponentAndHandler( component, handler ) );
            // this is required for proper refresing of controls
            base.AddValueChanged( component, handler);
        }
        
        // Removes a value changed handler for the given component.  If the
        // component implements INotifyPropertyChanged, we will use that.
        // We will also look for the xxxChanged event and remove a handler from it.
        public override void RemoveValueChanged( object component, EventHandler handler )
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            // this is required for proper refresing of controls
            base.RemoveValueChanged( component, handler);
            // The reverse of AddValueChanged: the base registration goes first, then the pair's
            // reference count drops.
            RemoveValueChanged( new ComponentAndHandler( component, handler) );
        }

        /// <summary>
        /// Overrides PropertyDescriptor.SupportsChangeEvents
        /// </summary>
        public override Boolean SupportsChangeEvents
        {
            get
            {
                // Change events are supported if the component type has a Changed event for this
                // property or implements INotifyPropertyChanged.
                if( ChangeEventInfo != null )
                {
                    return true;
                }
                if( typeof( INotifyPropertyChanged ).IsAssignableFrom( ComponentType ) )
                {
                    return true;
                }
                return false;
            }
        }

        private PropertyInfo m_propInfo;
        private string m_propertyName;
        private bool m_hasDefaultValue;
        private object m_defaultValue;
        
        private bool m_gotChangeEventInfo = false;
        private EventInfo m_changeEventInfo = null;

        /// <summary>
        /// Keeps attributes whose AttributeUsage allows properties. Also keeps attributes whose
        /// type has no AttributeUsage found.
        /// </summary>
        private static IEnumerable<Attribute> GetAttributesForParameter(object[] attrObjs)
        {
            List<Attribute> attrs = new List<Attribute>();
            foreach( object o in attrObjs )
            {
                Attribute attr = o as Attribute;
                if( attr != null )
                {
                    AttributeUsageAttribute attrVal = null;
                    object [] attrValArray = attr.GetType().GetCustomAttributes( true );
                    foreach( object o2 in attrValArray )
                    {
                        attrVal = o2 as AttributeUsageAttribute;
                        if( attrVal != null ) break;
                    }
                    if( attrVal == null )
                    {
                        attrs.Add( attr );
                    }
                    else
                    {
                        if( ( attrVal.ValidOn & AttributeTargets.Property ) != 0 )
                        {
                            attrs.Add( attr );
                        }
                    }
                }
            }
            return attrs;
        }

        // returns the attribute of a certain type, or the first
        // attribute that supports the type
        private static T GetAttribute<T>(System.Collections.IEnumerable attrs) where T : class
        {
            // Returns the first attribute assignable to T, so the order of the list decides which
            // one wins.
            foreach (Attribute at in attrs)
            {
                T t = at as T;
                if (t != null)
                {
                    return t;
                }
            } 
            return null;
        }

        // Adds a value changed listener for the given
        // component.  If we have access to the INotifyPropertyChanged
        // interface, we will use that; we will also look for a xxxChanged
        // event for the given component.
        private void AddValueChanged( ComponentAndHandler cah )
        {
            
            // First, see if we know about this object.  If we do, increment the ref count.
            // If not, add it to our list.
            lock( m_componentListeners )
            {
                int handlers;
                // The pair is already known, so only the count rises and no second event
                // subscription is made.
                if (m_componentListeners.TryGetValue(cah, out handlers))
                {
				    m_componentListeners[cah] = handlers + 1;
                    return;
                }

                // The pair is recorded only if some event was hooked. If neither source exists,
                // nothing is stored, and a later remove returns early.
                bool added = false;
                INotifyPropertyChanged pc = cah.Component as INotifyPropertyChanged;
                if (pc != null)
                {
                    // Each add for a new pair subscribes again, so one component can hold several
                    // subscriptions of this handler.
                    pc.PropertyChanged += new PropertyChangedEventHandler(ComponentPropertyChangedHandler);
                    added = true;
                }
                if (ChangeEventInfo != null) {
				    ChangeEventInfo.AddEventHandler(cah.Component, new EventHandler(OnValueChanged));
                    added = true;
                }
                if( added )
                {
				    m_componentListeners[cah] = 1;
                }
            }
        }
        
        // Removes the given listener, if present, from our dictionary.  If the object is
        // no longer referemced, we unhook PropertyChanged/xxxChanged events for that object.
        private void RemoveValueChanged( ComponentAndHandler cah)
        {
            lock( m_componentListeners )
            {
                int handlers;
                if (!m_componentListeners.TryGetValue(cah, out handlers))
                {
                    return;
                }

                // The component's events are unhooked only when its last registration is removed.
                if( handlers > 1 )
                {
                    m_componentListeners[cah] = handlers - 1;
                    return;
                }

			    INotifyPropertyChanged pc = cah.Component as INotifyPropertyChanged;
			    if (pc != null) {
				    pc.PropertyChanged -= new PropertyChangedEventHandler(ComponentPropertyChangedHandler);
			    }
			    if (ChangeEventInfo != null) {
				    ChangeEventInfo.RemoveEventHandler(cah.Component, new EventHandler(OnValueChanged));
			    }

                m_componentListeners.Remove( cah );
            }
        }

        // This path requires reflection.
        private EventInfo ChangeEventInfo
        {
            get
            {
                if (!m_gotChangeEventInfo)
                {
                    // The lookup runs once. A missing event is cached as null by the flag, so it
                    // is not searched again.
                    m_changeEventInfo = ComponentType.GetEvent(m_propertyName + "Changed");
                    m_gotChangeEventInfo = true;
                }

                return m_changeEventInfo;
            }
        }

        private void ComponentPropertyChangedHandler(Object sender, PropertyChangedEventArgs e) 
        {
            // Only notifications naming this exact property pass, so a null or empty PropertyName
            // does not match.
            if (e.PropertyName == m_propertyName)
            {
                OnValueChanged(sender, e);
            }
        }

        /// <summary>
        /// This counts distinct component and handler pairs, not the total number of adds.
        /// </summary>
        internal int NumActiveListeners
        {
            get
            {
                return m_componentListeners.Count;
            }
        }
    }
}
