/*
 * Property-grid editor that opens newSelectEditor as a modal dialog and returns the user's
 * selection as a list of strings.
 */
using System;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
namespace Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors
{
    /// <summary>
    ///  Represents a tree select editor for the CustomPropertyGrid.
    /// </summary>
    public class newTreeSelectEditor: UITypeEditor
    {
  
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }


        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object mainProperty = ((Obrotro.WorkflowStudio.Common.PropertyGridObjectWrapper)context.Instance).SelectedObject;

            // CanSelectParent is read by reflection from the wrapped object; when that object has
            // no such property, the flag defaults to true.
            bool flag = mainProperty.GetType().GetProperty("CanSelectParent") == null ? true : (bool) mainProperty.GetType().GetProperty("CanSelectParent").GetValue(mainProperty, null);

            newSelectEditor treeWindow = new newSelectEditor(flag);
            // A value that is not a List<string> reaches Initialize as null through the as cast.
            if (value != null) // selected entris
            {
                List<string> selectedEntries = value as List<string>;
                treeWindow.Initialize(selectedEntries);
            }

            treeWindow.ShowDialog();

            // Only a true DialogResult replaces the value; cancelling or closing returns the
            // incoming value unchanged.
            if (treeWindow.DialogResult != null)
            {
                if (treeWindow.DialogResult.Value == true)
                {
                    List<string> treeItems = treeWindow.GetSelectedEntry();
                    value = treeItems;

                }
            }
            return value;

        }
    }
}
