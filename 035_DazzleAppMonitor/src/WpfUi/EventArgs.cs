namespace Dazzle.AppMonitor.WpfUi
{
    using System;

    /// <summary>
    /// Event args that exposes a single generic
    /// typed value.
    /// </summary>
    /// <typeparam name="T">Type of value to expose</typeparam>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Value exposed from this event argument
        /// </summary>
        public T Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the EventArgs class
        /// </summary>
        /// <param name="Value">Value to expose</param>
        public EventArgs(T Value)
        {
            // The parameter shares the property's name, so this is needed. The value cannot change
            // after construction.
            this.Value = Value;
        }
    }
}
