/*
 * A list box that fills itself from the standard values of the property in a type descriptor
 * context, and closes its drop-down as soon as the selection changes. The second type is a minimal
 * ITypeDescriptorContext that carries the target object, its property descriptor and the editor
 * service. PropertyBox builds that context, and StandardValueEditor hosts the list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Obrotro.CMI.ReportCentreExtension.UI.ValueEditing
{
    internal class StandardValueListControl : System.Windows.Forms.ListBox
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService m_EditService;

        public StandardValueListControl(IContainer container)
        {
            InitializeComponent();
        }

        public StandardValueListControl(IWindowsFormsEditorService editService)
            : this()
        {
            SelectionMode = SelectionMode.One;
            m_EditService = editService;
        }

        private StandardValueListControl() { InitializeComponent(); }

        public ITypeDescriptorContext Context
        {
            set
            {
                // Requires a context whose descriptor's converter offers standard values,
                // otherwise ArgumentException; each assignment replaces any earlier items.
                if (!value.PropertyDescriptor.Converter.GetStandardValuesSupported(value))
                {
                    throw new ArgumentException();
                }
                Items.Clear();
                foreach (object obj in value.PropertyDescriptor.Converter.GetStandardValues(value))
                {
                    Items.Add(obj);
                }
            }
        }

        private void InitializeComponent()
        {
            this.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Closing the drop-down returns control to StandardValueEditor.EditValue; only the
            // constructor taking the edit service sets m_EditService.
            m_EditService.CloseDropDown();
        }
    }

    internal class TypeDescriptorContext : ITypeDescriptorContext, IServiceProvider
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService m_EditService;
        private System.ComponentModel.PropertyDescriptor m_PropertyDescriptor;
        private object m_Instance;

        public TypeDescriptorContext(IWindowsFormsEditorService editService, object instance, PropertyDescriptor desc)
        {
            m_EditService = editService;
            m_Instance = instance;
            m_PropertyDescriptor = desc;
        }

        public object Instance
        {
            get
            {
                return m_Instance;
            }
        }

        public IContainer Container
        {
            get
            {
                // No container is offered, so editors that ask for one get null.
                return null;
            }
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get
            {
                return m_PropertyDescriptor;
            }
        }

        public void OnComponentChanged()
        {
        }

        public bool OnComponentChanging()
        {
            // Always allows the change; no change notifications are raised.
            return true;
        }

        /// <summary>
        /// Only the editor service is offered; every other request gets null.
        /// </summary>
        public object GetService(Type type)
        {
            if (type == typeof(IWindowsFormsEditorService))
            {
                return m_EditService;
            }
            return null;
        }
    }
}
