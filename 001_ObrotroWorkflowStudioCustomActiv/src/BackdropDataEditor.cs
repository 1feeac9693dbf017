/*
 * Opens the backdrop form as a modal dialog over the current BackdropData from the property grid.
 * It then returns the same object reference, so any edits take effect only by changing that
 * instance in place.
 */
using System;

using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    public class BackdropDataEditor : UITypeEditor 
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            BackdropData data = value as BackdropData;
            BackdropFormEditorForm editor = new BackdropFormEditorForm(data);
            editor.ShowDialog();

            // The original reference is handed back whatever the dialog did, even when value was
            // not a BackdropData.
            return value;
        }
    }
}
