using System;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Obrotro.WorkflowStudio.Common;
namespace Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors
{
    /// <summary>
    ///  Reprsents a multi-select editor for the CustomPropertyGrid.
    /// </summary>
    public class multiSelectEditor : UITypeEditor
    {

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show a button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }



        /// <summary>
        /// Opens and shows the multi-select window on double click or activation
        /// </summary>
        /// <param name="context">Type Descriptior Context value.</param>
        /// <param name="provider">service provider value. For any "Cannot load resource" error, add this as a resource in ./CustomPropertyEditors/Properties/Properties.resources file</param>
        /// <param name="value"> value retreived from property called.</param>
        /// <returns>Returns the new value selected by the user.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            // context.Instance must be a PropertyGridObjectWrapper; any other instance fails the
            // cast.
            object mainProperty = ((PropertyGridObjectWrapper)context.Instance).SelectedObject;
      
            // The choices come from the edited object's FeatureList property. Without that
            // property, the window gets null.
            List<string> featureList = mainProperty.GetType().GetProperty("FeatureList") == null ? null : (List<string>)mainProperty.GetType().GetProperty("FeatureList").GetValue(mainProperty, null); // list of items to be in the multi-select box                 

            multiSelectWindow selectWindow = new multiSelectWindow();

            //For No Entry Data in the Entry Property.

            if (value == null)
            {
                // With no current value, only the choices are passed and nothing is preselected.
                selectWindow.Initialize(featureList);
            }

            // If Data is present over Entry Properties
            if (value != null) // selected entris
            {
                // A value that is not a List<string> is passed on as a null selection.
                List<string> selectedEntries = value as List<string>;
                selectWindow.Initialize(featureList, selectedEntries);
            }

            selectWindow.ShowDialog();

            // Only OK replaces the value. Otherwise the incoming value is returned unchanged, so
            // the grid keeps it.
            if (selectWindow.DialogResult != null)
            {
                if (selectWindow.DialogResult.Value == true)
                {
                    List<string> selectedEntries = selectWindow.GetSelectedEntry();
                    value = selectedEntries;
                }
            }
            return value;

        }

    }
}
