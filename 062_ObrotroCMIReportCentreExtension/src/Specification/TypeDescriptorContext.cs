/*
 * Supplies the context a type converter or editor receives when working on one property of a
 * report specification: the specification is the instance, the descriptor names the property, and
 * the container is passed through. It offers no services and accepts every change without
 * notifying anyone.
 */
using System;
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentreExtension.Specification
{
    internal class TypeDescriptorContext : ITypeDescriptorContext
    {
        protected IContainer m_Container;
        protected ReportSpecification m_Specification;
        protected PropertyDescriptor m_Descriptor;

        public TypeDescriptorContext(IContainer container, ReportSpecification spec, PropertyDescriptor desc)
        {
            m_Container     = container;
            m_Specification = spec;
            m_Descriptor    = desc;
        }
        #region ITypeDescriptorContext Members

        IContainer ITypeDescriptorContext.Container
        {
            get { return m_Container; }
        }

        object ITypeDescriptorContext.Instance
        {
            get { return m_Specification; }
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get { return m_Descriptor; }
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return null;
        }

        void ITypeDescriptorContext.OnComponentChanged()
        {
        }

        bool ITypeDescriptorContext.OnComponentChanging()
        {
            // Returning true lets every pending change proceed.
            return true;
        }

        #endregion
    }
}
