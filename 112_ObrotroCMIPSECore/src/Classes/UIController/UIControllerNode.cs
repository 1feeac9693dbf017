/*
 * Abstract base for one master control and its children. It watches the master's Enabled property
 * through a descriptor from TypeHelper and passes the new value to the subclass's UpdateChildren.
 * The constructor does not hook anything, so a subclass must call InitializeEventHandlers. Dispose
 * only clears the master; after that, the next Enabled change unhooks the handler from the control
 * that raised it instead of updating the children.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Classes.CustomTypeDescriptor;

namespace Obrotro.CMI.PSE.Core.Classes.UIController
{
    public abstract class UIControllerNode : Collection<Control>, IDisposable
    {
        /// <summary>
        /// Becomes null after Dispose or finalization, so members that read MasterControl depend on
        /// this field still being set.
        /// </summary>
        private Control m_master;
        /// <summary>
        /// Holds the descriptor used for hooking; releasing the handler asks for a new one.
        /// </summary>
        private PropertyDescriptor m_enabledPropInfo;

        public Control MasterControl { get { return m_master; } }

        public Boolean Enabled
        {
            get { return MasterControl.Enabled; }
            set
            {
                // Does nothing when the master already has this state. Otherwise it sets the
                // master's Enabled, and the Enabled handler hooked in InitializeEventHandlers
                // updates the children.
                if (MasterControl.Enabled == value) return;
                MasterControl.Enabled = value;
            }
        }

        /// <summary>
        /// Write-only entry points that forward to virtual hooks, which do nothing in this class.
        /// </summary>
        public Boolean EnableChildren
        {
            set { SetEnableChildren(value); }
        }

        public Boolean Checked
        {
            set { SetCheckedState(value); }
        }

        protected UIControllerNode(Control master)
        {
            m_master = master;
        }

        protected abstract void UpdateChildren(Boolean enabled);
        
        public virtual void Refresh()
        {
            //do nothing in the base.
        }
  
        /// <summary>
        /// Returns the node itself so calls can be chained, for example node.Add(a).Add(b, c).
        /// </summary>
        public UIControllerNode Add(Control child)
        {
            base.Add(child);
            return this;
        }

        /// <summary>
        /// Throws on a null array; each element then goes through the single-control Add.
        /// </summary>
        public UIControllerNode Add(params Control[] children)
        {
            if (children == null)
            {
                throw new ArgumentNullException("children");
            }

            foreach (Control child in children)
            {
                Add(child);
            }
            return this;
        }

        protected virtual void SetEnableChildren(Boolean enable)
        {
        }

        protected virtual void SetCheckedState(Boolean toChecked)
        {
        }

        protected virtual void InitializeEventHandlers()
        {
            m_enabledPropInfo = GetPropertyDescriptor(MasterControl, "Enabled");
            // AddValueChanged on this descriptor also subscribes to an event named after the
            // property plus "Changed", so a change to the master's Enabled reaches
            // MasterControl_EnabledChanged.
            m_enabledPropInfo.AddValueChanged(MasterControl, new EventHandler(MasterControl_EnabledChanged));
        }

        protected virtual void ReleaseEventHandlers(Control control)
        {
            if (control != null)
            {
                // Any failure is only logged through Services.Exception, so releasing the handler
                // never throws to the caller.
                try
                {
                    PropertyDescriptor enabledPropInfo = GetPropertyDescriptor(control, "Enabled");
                    enabledPropInfo.RemoveValueChanged(control, new EventHandler(MasterControl_EnabledChanged));
                }
                catch (Exception e)
                {
                    Services.Exception.DumpException(e);
                }
            }
        }

        protected static PropertyDescriptor GetPropertyDescriptor(Control control, string propertyName)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            // TypeHelper throws ArgumentException when the property does not exist.
            PropertyDescriptor rv = TypeHelper.GetPropertyDescriptor(control, propertyName);
            if (rv == null)
            {
                throw new ArgumentException(@"Can't find property '" + propertyName + @"' for object '" + control.GetType().FullName + @"'", "propertyName");
            }
            return rv;
        }

        protected void MasterControl_EnabledChanged(object sender, EventArgs e)
        {
            // While a master exists, the children follow its current Enabled value; once the node
            // has been disposed, the raising control is released instead.
            if (MasterControl != null)
            {
                UpdateChildren(MasterControl.Enabled);
            }
            else
            {
                ReleaseEventHandlers((Control)sender);
            }
        }
        #region IDisposable support

        protected virtual void Dispose(Boolean disposing)
        {
            // Leaves the handlers attached; they are removed the next time Enabled changes,
            // through MasterControl_EnabledChanged.
            m_master = null;
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        ~UIControllerNode()
        {
            // Clears the master in the same way as Dispose.
            Dispose(false);
        }
        #endregion
    }
}
