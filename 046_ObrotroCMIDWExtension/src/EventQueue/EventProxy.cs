using System;
using System.Reflection;

namespace Obrotro.CMI.DWExtension.EventQueue
{
    /// <summary>
    /// An event proxy.
    /// </summary>
    /// <typeparam name="T">The type of the event received argument.</typeparam>
    public class EventProxy<T> : BaseEventProxy where T : EventArgs
    {
        event EventHandler<T> eventReceived;
        EventHandler<T> realEventDelegate;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventProxy&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="eventManager">The event manager for this event proxy.</param>
        public EventProxy(EventHandler<EventReceivedEventArgs> eventManager) : base(eventManager)
        {
            this.realEventDelegate = new EventHandler<T>(OnRealEvent);
        }
        
        /// <summary>
        /// Called when the event is received.
        /// </summary>
        public virtual event EventHandler<T> EventReceived
        {
            add { eventReceived += value; }

            remove { eventReceived -= value; }
        }

        /// <summary>
        /// Called to raise the event on the proxy.
        /// </summary>
        /// <param name="e">The event to raise with the correct arguments.</param>        
        protected override void OnRaiseEvent(EventReceivedEventArgs e)
        {
            if (eventReceived != null)
            {
                // The handler gets the original sender, not the proxy. If the wrapped args are not
                // a T, the "as" cast passes null.
                this.eventReceived(e.EventSender, e.EventArgs as T);
            }
        }

        /// <summary>
        /// Unsubscribes the proxy from all events it's subscribed to.
        /// </summary>
        protected override void OnUnsubscribe()
        {            
            if (eventReceived != null)
            {
                // GetInvocationList returns a copy, so removing handlers inside the loop does not
                // disturb the iteration.
                Delegate[] invokedMethods = eventReceived.GetInvocationList();
                foreach (Delegate invokedMethod in invokedMethods)
                {
                    this.eventReceived -= invokedMethod as EventHandler<T>;                    
                }
            }
            // Detaches this proxy from each source object it was bound to, then forgets the
            // bindings, also when no handler was left.
            foreach (BindingInfo remBindings in bindings)
            {
                remBindings.Unsubscribe();
            }
            bindings.Clear();
            
        }        

        /// <summary>
        /// Called when the actual event being proxied is fired.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        void OnRealEvent(Object sender, T e)
        {
            // Passes this proxy as the sender. EventManager casts the sender back to
            // BaseEventProxy to queue or raise the event.
            this.EventManagerDelegate(this, new EventReceivedEventArgs(sender, e));
        }

        /// <summary>
        /// Binds the event.
        /// </summary>
        /// <param name="eventTarget">The event target.</param>
        /// <param name="eventName">Name of the event.</param>
        internal void BindEvent(Object eventTarget, string eventName)
        {
            // GetType is the closed generic runtime type, so this finds OnRealEvent for this T.
            // The named event's handler type must accept (object, T), or CreateDelegate throws.
            MethodInfo mi = this.GetType().GetMethod("OnRealEvent", BindingFlags.Instance | BindingFlags.NonPublic);

            Type t = eventTarget.GetType();
            EventInfo ei = t.GetEvent(eventName);
            
            Delegate d = Delegate.CreateDelegate(ei.EventHandlerType,this, mi);

            ei.AddEventHandler(eventTarget, d);

            // Recorded so OnUnsubscribe can remove the handler from the source object.
            this.bindings.Add(new BindingInfo(ei, eventTarget, d)); 
        }
    }
}
