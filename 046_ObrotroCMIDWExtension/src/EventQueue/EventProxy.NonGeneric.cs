using System;
using System.Reflection;

namespace Obrotro.CMI.DWExtension.EventQueue
{
    public class EventProxy : EventQueue.BaseEventProxy
    {
        /// <summary>
        /// Handler that recieve all event from the target event source.
        /// </summary>
        EventHandler realEventDelegate;

        /// <summary>
        /// the real event that user in this event proxy class
        /// </summary>
        event EventHandler eventReceived;

        public EventProxy(EventManager eventManager) : base(eventManager.EventProxyDelegate)
        {
            this.realEventDelegate = new EventHandler(OnRealEvent);
        }

        /// <summary>
        /// To support to use "+=" operator to bind event handler with event source, and release the association automatic.
        /// </summary>
        public new event EventHandler EventReceived
        {
            add
            {
                this.eventReceived += value;
            }
            remove
            {
                this.eventReceived -= value;
            }
        }

        /// <summary>
        /// When release event source, should call this property to release association.
        /// </summary>
        public EventHandler EventListener
        {
            get
            {
                return this.realEventDelegate;
            }
        }


        protected override void OnRaiseEvent(EventReceivedEventArgs e)
        {
            // 觸發 eventReceived 事件
            if (eventReceived != null)
            {
                // Subscribers see the original source as sender, not this proxy.
                eventReceived(e.EventSender, e.EventArgs);
            }
        }

        protected override void OnUnsubscribe()
        {
            // 將 eventReceived eventhanlder 清空
            if (this.eventReceived != null)
            {

                // Remove each subscriber in turn, which leaves eventReceived null.
                Delegate[] target = eventReceived.GetInvocationList();

                foreach (Delegate evtHandler in target)
                {
                    // remove user specify event handler
                    eventReceived -= evtHandler as EventHandler;
                }
            }

            // remove system specify event handler and unbind from EventSource
            foreach (BindingInfo binding in this.bindings)
            {
                binding.Unsubscribe();
            }
            bindings.Clear();
        }

        private void OnRealEvent(object sender, EventArgs e)
        {
            // Do not deliver here; the event goes to the manager's queue and reaches subscribers
            // later through OnRaiseEvent.
            EventManagerDelegate(this, new EventReceivedEventArgs(sender, e));
        }

        internal void BindEvent(Object eventTarget, string eventName)
        {
            MethodInfo proxyMethod = this.GetType().GetMethod("OnRealEvent", BindingFlags.Instance | BindingFlags.NonPublic);
            EventInfo realEvent = eventTarget.GetType().GetEvent(eventName);

            // The handler takes (object, EventArgs), so it can serve any event whose handler type
            // has a compatible signature. An incompatible handler type makes CreateDelegate throw,
            // and an unknown event name leaves realEvent null.
            Delegate evtHandler = Delegate.CreateDelegate(realEvent.EventHandlerType, this, proxyMethod);
            realEvent.AddEventHandler(eventTarget, evtHandler);

            // Keep this exact delegate so the binding can detach it from the source later.
            this.bindings.Add(new BindingInfo(realEvent, eventTarget, evtHandler));
        }
    }
}
