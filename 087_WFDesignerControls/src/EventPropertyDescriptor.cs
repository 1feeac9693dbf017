/*
 * Exposes an activity event to the property grid through a handlers Hashtable stored on the
 * activity and keyed by event name. GetValue and SetValue both reach that table through ToActivity
 * and GetHandlers, so the grid may pass either an Activity or a PropertyGridObjectWrapper around
 * one. SetValue runs its steps in a fixed order: it raises the changing notification, updates the
 * table, frees the old handler, uses the new one, then raises the changed notification and
 * value-changed event. Reset and serialization both depend only on whether a handler name is
 * stored.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.Common;

namespace WFDesignerControls
{
    /// <summary>
    /// Shows an activity event in the property grid as a string property holding the name of its
    /// handler method. The name is kept in the activity's markup event table, which the XOML
    /// serializer writes out; setting a new name asks the event binding service to add the handler
    /// to the code beside and to free the old one.
    /// </summary>
    public class EventPropertyDescriptor : PropertyDescriptor
    {
        private EventDescriptor eventDescriptor;
        /// <summary>
        /// Used both for binding handler methods in SetValue and for listing candidate methods in
        /// the converter.
        /// </summary>
        private EventBindingService eventBindingService;
        private IServiceProvider serviceProvider;

        public EventPropertyDescriptor(EventDescriptor eventDescriptor, EventBindingService eventBindingService, IServiceProvider serviceProvider)
            : base(eventDescriptor)
        {
            this.eventDescriptor = eventDescriptor;
            this.eventBindingService = eventBindingService;
            this.serviceProvider = serviceProvider;
        }

        public EventDescriptor EventDescriptor
        {
            get { return eventDescriptor; }
        }

        public override Type ComponentType
        {
            get { return eventDescriptor.ComponentType; }
        }

        public override Type PropertyType
        {
            get { return typeof(string); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Offers the code-beside methods whose signature fits the event.
        /// </summary>
        public override TypeConverter Converter
        {
            // A new converter is built on every call; it keeps only a reference back to this
            // descriptor.
            get { return new HandlerNameConverter(this); }
        }

        public override bool CanResetValue(object component)
        {
            // True only while a handler name is stored. ResetValue passes null, which SetValue
            // turns into removing the entry.
            return GetValue(component) != null;
        }

        public override void ResetValue(object component)
        {
            SetValue(component, null);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return GetValue(component) != null;
        }

        public override object GetValue(object component)
        {
            Hashtable handlers = GetHandlers(component, false);
            // Yields null when the component is not an activity, when it has no table yet, or when
            // the stored entry is not a string.
            return handlers != null ? handlers[eventDescriptor.Name] as string : null;
        }

        public override void SetValue(object component, object value)
        {
            Activity activity = ToActivity(component);
            if (activity == null)
            {
                return;
            }

            string oldName = GetValue(component) as string;
            string newName = value as string;
            // An empty string counts as null, so clearing the grid cell removes the entry instead
            // of storing "".
            if (String.IsNullOrEmpty(newName))
            {
                newName = null;
            }
            // With an unchanged name, for example "OnDone" set again over "OnDone", the method
            // returns before any notification or binding call.
            if (oldName == newName)
            {
                return;
            }

            // The change service is optional; without it, only the table update, the binding calls
            // and OnValueChanged take place.
            IComponentChangeService changeService = serviceProvider.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (changeService != null)
            {
                changeService.OnComponentChanging(activity, this);
            }

            // create is true here, so the first handler set on an activity attaches a new table to
            // it.
            Hashtable handlers = GetHandlers(activity, true);
            if (newName == null)
            {
                handlers.Remove(eventDescriptor.Name);
            }
            else
            {
                handlers[eventDescriptor.Name] = newName;
            }

            // The old name is freed before the new one is used. Replacing "A" with "B" frees A,
            // then uses B; clearing frees only A.
            if (oldName != null)
            {
                eventBindingService.FreeMethod(activity, eventDescriptor, oldName);
            }
            if (newName != null)
            {
                eventBindingService.UseMethod(activity, eventDescriptor, newName);
            }

            if (changeService != null)
            {
                changeService.OnComponentChanged(activity, this, oldName, newName);
            }
            OnValueChanged(activity, EventArgs.Empty);
        }

        private static Activity ToActivity(object component)
        {
            // Unwraps the grid wrapper so that both paths end at the same Activity; anything else
            // gives null.
            PropertyGridObjectWrapper wrapper = component as PropertyGridObjectWrapper;
            if (wrapper != null)
            {
                component = wrapper.SelectedObject;
            }
            return component as Activity;
        }

        private static Hashtable GetHandlers(object component, bool create)
        {
            Activity activity = ToActivity(component);
            if (activity == null)
            {
                return null;
            }
            Hashtable handlers = activity.GetValue(WorkflowMarkupSerializer.EventsProperty) as Hashtable;
            // Read-only callers pass create as false, so looking up a value never adds a table to
            // the activity.
            if (handlers == null && create)
            {
                handlers = new Hashtable();
                activity.SetValue(WorkflowMarkupSerializer.EventsProperty, handlers);
            }
            return handlers;
        }

        private class HandlerNameConverter : StringConverter
        {
            private EventPropertyDescriptor owner;

            public HandlerNameConverter(EventPropertyDescriptor owner)
            {
                this.owner = owner;
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The drop-down lists whatever names the binding service reports as compatible
                // with this event.
                return new StandardValuesCollection(owner.eventBindingService.GetCompatibleMethods(owner.eventDescriptor));
            }
        }
    }
}
