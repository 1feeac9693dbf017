using System;
using System.Collections.Generic;
using System.Reflection;

namespace Obrotro.CMI.DWExtension.EventQueue
{
    /// <summary>
    /// Base class for EventProxies.  Encapsulates the subscription technique (Webserver and libary objects
    /// need to be subscribed to as endpoints rather than 'leaked' references)
    /// </summary>
    public abstract class BaseEventProxy
    {
        #region Data Members

        /// <summary>
        /// Set once by the constructor and exposed to subclasses only through EventManagerDelegate.
        /// </summary>
        private System.EventHandler<EventReceivedEventArgs> eventManagerDelegate;

        /// <summary>
        /// Notes the binding state for this EventProxy.  Most require event target objects to be 'leaked'
        /// (which isn't allowed in the WWCAF Framework).  Consequently, they're subscribed to directly
        /// with callbacks to the EventManager instance.
        /// </summary>
        protected List<BindingInfo> bindings = new List<BindingInfo>();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for BaseEventProxy
        /// </summary>
        /// <param name="eventManager">EventManert instance that handles events received by the proxy</param>
        internal BaseEventProxy(EventHandler<EventReceivedEventArgs> eventManager)
        {
            this.eventManagerDelegate = eventManager;
        }
        #endregion

        #region Properties

        /// <summary>
        /// EventHandler delegate to EventManager
        /// </summary>
        protected EventHandler<EventReceivedEventArgs> EventManagerDelegate
        {
            get { return this.eventManagerDelegate; }
        }
        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// Invokes the event raising.
        /// </summary>
        /// <param name="e">Event parameters.</param>
        internal void RaiseEvent(EventReceivedEventArgs e)
        {
            // The base implementation does nothing. A subclass must override OnRaiseEvent for
            // events to reach the EventManager.
            this.OnRaiseEvent(e);
        }

        /// <summary>
        /// Unsubscribes this event source from the Event Manager
        /// </summary>
        internal void Unsubscribe()
        {
            // The base implementation does nothing. Subclasses are expected to unbind their own
            // entries in bindings.
            this.OnUnsubscribe();
        }
        #endregion

        #region Protected Virtual Methods

        /// <summary>
        /// Raises the event.
        /// </summary>
        /// <param name="e">The <see cref="Obrotro.CMI.DWExtension.EventQueue.EventReceivedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnRaiseEvent(EventReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Notifies that all bindings should unbind themselves
        /// </summary>
        protected virtual void OnUnsubscribe()
        {
        }
        #endregion

        #region Inner Classes

        /// <summary>
        /// Encapsulates event and delegate binding information; used to notify event sources on unsubscription
        /// </summary>
        protected class BindingInfo
        {
            #region Data Members

            /// <summary>
            /// The event
            /// </summary>
            private EventInfo eventInfo;

            /// <summary>
            /// The event target - closure data for the delegate
            /// </summary>
            private object eventTarget;

            /// <summary>
            /// The HandlerDelegate
            /// </summary>
            private Delegate delegateObject;
            #endregion

            #region Constructors

            /// <summary>
            /// Constructor for BindingInfo
            /// </summary>
            /// <param name="eventInfo">The event</param>
            /// <param name="eventTarget">The event target - closure data for the delegate</param>
            /// <param name="delegateObject">The HandlerDelegate</param>
            internal BindingInfo(EventInfo eventInfo, object eventTarget, Delegate delegateObject)
            {
                // The same event, target and delegate instance are kept as they were added, so
                // that Unsubscribe removes exactly that handler.
                this.eventInfo = eventInfo;
                this.eventTarget = eventTarget;
                this.delegateObject = delegateObject;
            }
            #endregion

            #region Methods

            /// <summary>
            /// Manages event unbinding
            /// </summary>
            internal void Unsubscribe()
            {
                // Removal only detaches a handler equal to delegateObject on the same target. For
                // a static event the target is null. If no matching handler is attached, nothing
                // is removed.
                this.eventInfo.RemoveEventHandler(this.eventTarget, this.delegateObject);
            }

            #endregion Methods

        }
        #endregion
    }
}
