/*
 * Hosts a UITypeEditor outside the property grid. The static EditValue finds the property by name
 * and builds a context that serves as both the editor's service provider and its type descriptor
 * context, then runs the editor. A changed value is written only if the change service allows it,
 * between the changing and changed notifications. Services the context does not answer itself come
 * from the site of the designer's activity. Dialogs go through IUIService when present, and
 * drop-downs use a borderless form kept in dropDownForm for one DropDownControl call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    /// <summary>
    /// Opens the UITypeEditor of one property of a designed activity, as the property grid would,
    /// stores the edited value through the designer's change service and returns it.
    /// </summary>
    internal sealed class EditorServiceContext : IWindowsFormsEditorService, ITypeDescriptorContext
    {
        private readonly ActivityDesigner designer;
        private readonly object instance;
        private readonly PropertyDescriptor property;
        /// <summary>
        /// Set only while DropDownControl is showing; CloseDropDown uses it to end that modal loop.
        /// </summary>
        private Form dropDownForm;

        private EditorServiceContext(ActivityDesigner designer, object instance, PropertyDescriptor property)
        {
            this.designer = designer;
            this.instance = instance;
            this.property = property;
        }

        /// <summary>
        /// Edits the property propName of objectToChange with its editor; returns the value the
        /// property holds afterwards (the old one when the editor is cancelled or there is none).
        /// </summary>
        public static object EditValue(ActivityDesigner designer, object objectToChange, string propName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(objectToChange)[propName];
            if (property == null)
            {
                throw new ArgumentException(propName, "propName");
            }
            object value = property.GetValue(objectToChange);
            UITypeEditor editor = property.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
            if (editor == null)
            {
                return value;
            }
            EditorServiceContext context = new EditorServiceContext(designer, objectToChange, property);
            // The context is passed twice, once as ITypeDescriptorContext and once as
            // IServiceProvider.
            object newValue = editor.EditValue(context, context, value);
            // object.Equals counts the same reference as unchanged, so an editor must return a new
            // object for the edit to be written; a cancelled checkout also leaves the property
            // untouched.
            if (!object.Equals(newValue, value) && context.OnComponentChanging())
            {
                property.SetValue(objectToChange, newValue);
                context.OnComponentChanged();
            }
            // Reads the value back through the descriptor rather than returning newValue, so
            // whatever the setter stored is what the caller gets.
            return property.GetValue(objectToChange);
        }

        public IContainer Container
        {
            get { return (designer.Activity.Site != null) ? designer.Activity.Site.Container : null; }
        }

        public object Instance
        {
            get { return instance; }
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get { return property; }
        }

        public bool OnComponentChanging()
        {
            IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (changeService != null)
            {
                try
                {
                    changeService.OnComponentChanging(instance, property);
                }
                catch (CheckoutException e)
                {
                    // Only the shared Canceled instance means the edit was declined; any other
                    // checkout failure propagates to the caller.
                    if (e == CheckoutException.Canceled)
                    {
                        return false;
                    }
                    throw;
                }
            }
            return true;
        }

        public void OnComponentChanged()
        {
            IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (changeService != null)
            {
                // Old and new values are passed as null.
                changeService.OnComponentChanged(instance, property, null, null);
            }
        }

        public object GetService(Type serviceType)
        {
            // The editor asks the provider for these, and the context answers them itself.
            if (serviceType == typeof(IWindowsFormsEditorService) || serviceType == typeof(ITypeDescriptorContext))
            {
                return this;
            }
            return (designer.Activity.Site != null) ? designer.Activity.Site.GetService(serviceType) : null;
        }

        public DialogResult ShowDialog(Form dialog)
        {
            IUIService uiService = GetService(typeof(IUIService)) as IUIService;
            return (uiService != null) ? uiService.ShowDialog(dialog) : dialog.ShowDialog();
        }

        /// <summary>Shows the control below the mouse pointer until CloseDropDown or a click elsewhere.</summary>
        public void DropDownControl(Control control)
        {
            using (dropDownForm = new Form())
            {
                dropDownForm.FormBorderStyle = FormBorderStyle.None;
                dropDownForm.ShowInTaskbar = false;
                dropDownForm.StartPosition = FormStartPosition.Manual;
                // Placed at the pointer and sized to the control, which then fills it.
                dropDownForm.Location = Cursor.Position;
                dropDownForm.ClientSize = new Size(control.Width, control.Height);
                control.Dock = DockStyle.Fill;
                dropDownForm.Controls.Add(control);
                // Losing focus hides the form, which ends the modal loop just as CloseDropDown
                // does.
                dropDownForm.Deactivate += delegate { CloseDropDown(); };
                // Blocks until the form is hidden; the control is removed afterwards so disposing
                // the form does not dispose the editor's control.
                dropDownForm.ShowDialog();
                dropDownForm.Controls.Remove(control);
            }
            dropDownForm = null;
        }

        public void CloseDropDown()
        {
            // Does nothing when no drop-down is open or it is already hidden, so repeated calls
            // have no effect.
            if (dropDownForm != null && dropDownForm.Visible)
            {
                dropDownForm.Hide();
            }
        }
    }
}
