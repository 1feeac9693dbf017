using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;

namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// DesignerHostProxy is an object that exposes a public IDesignerHost interface 
    /// that works in all hosting contexts. DesignerHostProxy marshals calls to the 
    /// appropriate underlying interfaces based on locally defined disposition of which
    /// service is more appropriate for a host to handle a call. 
    /// </summary>
    public class DesignerHostProxy : IDesignerHost, IServiceContainer
    {
        /// <summary>
        /// DesignerHostProxy constructor
        /// </summary>
        /// <param name="designerHost">designer host to delegate to</param>
        /// <param name="designerLoaderHost">designer loader host to delegate to</param>
        public DesignerHostProxy(IDesignerHost designerHost, 
            IDesignerLoaderHost designerLoaderHost, ISite site)
        {
            // No argument is checked for null; a null designerHost surfaces as a
            // NullReferenceException on the first delegated call, not here. designerHost must also
            // implement IServiceContainer, because every AddService and RemoveService call casts
            // it and would throw InvalidCastException otherwise.
            this.designerHost = designerHost;
            this.designerLoaderHost = designerLoaderHost;
            this.site = site;
        }

        #region IDesignerHost Members

        /// <summary>
        /// Delegates to IDesignerHost.Activate()
        /// </summary>
        public void Activate()
        {
            designerHost.Activate();
        }

        /// <summary>
        /// Delegates Activated to IDesignerHost.Activated
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// Delegates to IDesignerHost.Container
        /// </summary>
        public System.ComponentModel.IContainer Container
        {
            get
            {
                return designerHost.Container;
            }
        }

        /// <summary>
        /// Delegates to IDesignerHost.CreateComponenet(...)
        /// </summary>
        /// <param name="componentClass"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public IComponent CreateComponent(Type componentClass, string name)
        {
            // The component goes into the underlying host's container, the same one Container
            // returns, so it is visible through either object.
            return designerHost.CreateComponent(componentClass, name);
        }

        /// <summary>
        /// Delegates to IDesignerHost.CreateComponent(...)
        /// </summary>
        /// <param name="componentClass"></param>
        /// <returns></returns>
        public IComponent CreateComponent(Type componentClass)
        {
            return designerHost.CreateComponent(componentClass);
        }

        /// <summary>
        /// Delegates to IDesignerHost.CreateTransaction(...)
        /// </summary>
        /// <param name="description"></param>
        /// <returns></returns>
        public DesignerTransaction CreateTransaction(string description)
        {
            // The transaction belongs to the underlying host, so InTransaction and
            // TransactionDescription on this proxy reflect it. The caller must still Commit or
            // Cancel it.
            return designerHost.CreateTransaction(description);
        }

        /// <summary>
        /// Delegates to IDesignerHost.CreateTransaction(...)
        /// </summary>
        /// <returns></returns>
        public DesignerTransaction CreateTransaction()
        {
            return designerHost.CreateTransaction();
        }

        /// <summary>
        /// Delegates Deactivated to IDesignerHost.Deactivated event
        /// </summary>
        public event EventHandler Deactivated;

        /// <summary>
        /// Delegates to IDesignerHost.DestroyComponent(...)
        /// </summary>
        /// <param name="component"></param>
        public void DestroyComponent(IComponent component)
        {
            // Removal happens in the underlying host's container; the proxy keeps no component
            // list of its own to update.
            designerHost.DestroyComponent(component);
        }

        /// <summary>
        /// Delegates to IDesignerHost.GetDesigner(...)
        /// </summary>
        /// <param name="component">the component whose designer should be retrieved</param>
        /// <returns>IDesigner</returns>
        public IDesigner GetDesigner(IComponent component)
        {
            return designerHost.GetDesigner(component);
        }

        /// <summary>
        /// Delegates to IDesignerHost.GetType(...)
        /// </summary>
        /// <param name="typeName">the name of the type to retrieve</param>
        /// <returns>the fully qualified System.Type, or a null reference 
        /// (Nothing in Visual Basic) if typeName cannot be found</returns>
        public Type GetType(string typeName)
        {
            // Taking a string makes this an overload, so object.GetType() stays reachable.
            // Resolution is whatever the underlying host does, and the result is null when the
            // name is not found.
            return designerHost.GetType(typeName);
        }

        /// <summary>
        /// Delegates to IDesignerHost.InTransaction
        /// </summary>
        public bool InTransaction
        {
            get { return designerHost.InTransaction; }
        }

        /// <summary>
        /// Delegates LoadComplete to IDesignerHost.LoadComplete event
        /// </summary>
        public event EventHandler LoadComplete
        {
            add { designerHost.LoadComplete += value; }
            remove { designerHost.LoadComplete -= value; }
        }

        /// <summary>
        /// Delegates to IDesignerHost.Loading
        /// </summary>
        public bool Loading
        {
            // This is read from the underlying host on every access and never cached, so it
            // follows load-state changes.
            get { return designerHost.Loading; }
        }

        /// <summary>
        /// Delegates to IDesignerHost.RootComponent
        /// </summary>
        public System.ComponentModel.IComponent RootComponent
        {
            get { return designerHost.RootComponent; }
        }

        /// <summary>
        /// Delegates to IDesignerHost.RootComponentClassName
        /// </summary>
        public string RootComponentClassName
        {
            get { return designerHost.RootComponentClassName; }
        }

        /// <summary>
        /// Delegates TransactionClosed to IDelegateHost.TransactionClsoed event
        /// </summary>
        public event DesignerTransactionCloseEventHandler TransactionClosed
        {
            add { designerHost.TransactionClosed += value; }
            remove { designerHost.TransactionClosed -= value; }
        }

        /// <summary>
        /// Delegates TransactionClosing to IDelegateHost.TransactionClosing event
        /// </summary>
        public event DesignerTransactionCloseEventHandler TransactionClosing
        {
            add { designerHost.TransactionClosing += value; }
            remove { designerHost.TransactionClosing -= value; }
        }

        /// <summary>
        /// Delegates to IDelegateHost.TransactionDescription
        /// </summary>
        public string TransactionDescription
        {
            get { return designerHost.TransactionDescription; }
        }

        /// <summary>
        /// Delegates TransactionOpened to IDelegateHost.TransactionOpened event
        /// </summary>
        public event EventHandler TransactionOpened
        {
            add { designerHost.TransactionOpened += value; }
            remove { designerHost.TransactionOpened -= value; }
        }

        /// <summary>
        /// Delegates TransactionOpening to IDelegateHost.TransactionOpening event
        /// </summary>
        public event EventHandler TransactionOpening
        {
            add { designerHost.TransactionOpening += value; }
            remove { designerHost.TransactionOpening -= value; }
        }

        #endregion

        #region IServiceContainer Members

        /// <summary>
        /// Delegates to IServiceContainer.AddService(...)
        /// </summary>
        /// <param name="serviceType"></param>
        /// <param name="callback"></param>
        /// <param name="promote"></param>
        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            ((IServiceContainer)designerHost).AddService(serviceType, callback, promote);
        }

        /// <summary>
        /// Delegates to IServiceContainer.AddService(...)
        /// </summary>
        /// <param name="serviceType"></param>
        /// <param name="callback"></param>
        public void AddService(Type serviceType, ServiceCreatorCallback callback)
        {
            ((IServiceContainer)designerHost).AddService(serviceType, callback);
        }

        /// <summary>
        /// Delegates to IServiceContainer.AddService(...)
        /// </summary>
        /// <param name="serviceType"></param>
        /// <param name="serviceInstance"></param>
        /// <param name="promote"></param>
        public void AddService(Type serviceType, object serviceInstance, bool promote)
        {
            ((IServiceContainer)designerHost).AddService(serviceType, serviceInstance, promote);
        }

        /// <summary>
        /// Delegates to IServiceContainer.AddService(...)
        /// </summary>
        /// <param name="serviceType"></param>
        /// <param name="serviceInstance"></param>
        public void AddService(Type serviceType, object serviceInstance)
        {
            ((IServiceContainer)designerHost).AddService(serviceType, serviceInstance);
        }

        /// <summary>
        /// Delegates to IServiceContainer.RemoveService(...)
        /// </summary>
        /// <param name="serviceType"></param>
        /// <param name="promote"></param>
        public void RemoveService(Type serviceType, bool promote)
        {
            ((IServiceContainer)designerHost).RemoveService(serviceType, promote);
        }

        /// <summary>
        /// Delegates to IServiceContainer.RemoveService(...)
        /// </summary>
        /// <param name="serviceType"></param>
        public void RemoveService(Type serviceType)
        {
            ((IServiceContainer)designerHost).RemoveService(serviceType);
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Provides services from the underlying designer host or designer loader host.
        /// </summary>
        /// <param name="serviceType">type of service being requested</param>
        /// <returns>a reference to the requested service, if available</returns>
        public Object GetService(Type serviceType)
        {
            Object obj = null;

            if (serviceType == typeof(IComponentChangeService))
            {
                obj = null;
            }

            // IReferenceService is the only type sent to the loader host. designerLoaderHost is
            // read only on this path, so a null loader host fails only when the reference service
            // is requested.
            if (serviceType == typeof(System.ComponentModel.Design.IReferenceService))
            {
                // The reference service is provided by the designer loader host.
                obj = designerLoaderHost.GetService(serviceType);
            }
            else
            {
                // Everything else can be delegated to our designer host service.
                obj = designerHost.GetService(serviceType);
            }

            // This is null when the chosen provider has no such service, so callers must check for
            // null rather than expect an exception.
            return obj;
        }
        #endregion

        #region private members
        /// <summary>
        /// These references are borrowed. They are set once in the constructor and never disposed
        /// here, so whoever owns the hosts controls their lifetime.
        /// </summary>
        private IDesignerHost designerHost;
        private IDesignerLoaderHost designerLoaderHost;
        private ISite site;
        #endregion

    }
}
