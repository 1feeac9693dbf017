/*
 * Property value UI handlers are kept as one multicast delegate. Asking for a property's items
 * runs every handler in turn over one shared list, and the items-changed event is raised only when
 * NotifyPropertyValueUIItemsChanged is called.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace WFDesignerControls
{
    /// <summary>
    /// Keeps the property value UI handlers that the property grid attaches and collects the
    /// items they give for a property.
    /// </summary>
    public class PropertyValueUIService : IPropertyValueUIService
    {
        private PropertyValueUIHandler handlers;

        public event EventHandler PropertyUIValueItemsChanged;

        public void AddPropertyValueUIHandler(PropertyValueUIHandler newHandler)
        {
            if (newHandler == null)
            {
                throw new ArgumentNullException("newHandler");
            }
            // Delegate.Combine accepts a null first argument, so the first handler simply becomes
            // the chain; adding the same handler twice makes it run twice.
            handlers = (PropertyValueUIHandler)Delegate.Combine(handlers, newHandler);
        }

        public void RemovePropertyValueUIHandler(PropertyValueUIHandler newHandler)
        {
            if (newHandler == null)
            {
                throw new ArgumentNullException("newHandler");
            }
            // Delegate.Remove drops only the last occurrence of the handler and yields null once
            // the chain is empty, which GetPropertyUIValueItems checks before invoking.
            handlers = (PropertyValueUIHandler)Delegate.Remove(handlers, newHandler);
        }

        public PropertyValueUIItem[] GetPropertyUIValueItems(ITypeDescriptorContext context, PropertyDescriptor propDesc)
        {
            ArrayList items = new ArrayList();
            if (handlers != null)
            {
                handlers(context, propDesc, items);
            }
            return (PropertyValueUIItem[])items.ToArray(typeof(PropertyValueUIItem));
        }

        public void NotifyPropertyValueUIItemsChanged()
        {
            if (PropertyUIValueItemsChanged != null)
            {
                PropertyUIValueItemsChanged(this, EventArgs.Empty);
            }
        }
    }
}
