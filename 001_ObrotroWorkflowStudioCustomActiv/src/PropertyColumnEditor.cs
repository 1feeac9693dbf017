using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Editor to help select column names
    /// </summary>
    public class PropertyColumnEditor : UITypeEditor
    {
        /// <summary>
        /// When overridden in a derived class, gets the editor style used by the EditValue method.
        /// This is an example of defining a specialized appearance and behavior for the property editor, 
        /// by overriding the GetEditStyle method so that it returns UITypeEditorEditStyle.Modal. 
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <returns>A UITypeEditorEditStyle enumeration value that indicates the editor style.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The column choice opens as a modal dialog.
            return UITypeEditorEditStyle.Modal;
        }

        // The set of strings offered in the column selector
        public static string[] listEntries;

        /// <summary>
        /// When overridden in a derived class, edits the specified value using the editor style provided by GetEditStyle.
        /// This method displays a ColumnSelector modal form whenever the user clicks the in-place dropdown button supplied by the 
        /// PropertyGrid for objects of this type.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <param name="provider">An IServiceProvider that this editor can use to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
                // A new selector is built on every edit, so no selection state carries over
                // between edits.
                ColumnSelector columnSelector = new ColumnSelector();

                // listEntries is static and shared by all instances, so it must be filled before
                // the editor opens.
                columnSelector.AddItems(listEntries);

                string strCurrentValue = value as string;
                if (strCurrentValue != null)
                {
                    // fill in items based on the value
                    string[] selectedItems = strCurrentValue.Split(new char[] { ',' });
                    // Splitting on ',' does no trimming. "A, B" yields "A" and " B", and an empty
                    // string yields one empty entry.
                    columnSelector.InitializeSelectedItems(selectedItems);
                }

                DialogResult result = columnSelector.ShowDialog();

                // if they select entries and enter OK, then we need to set the value to the selected items
                if (result == DialogResult.OK)
                {
                    string[] newSelectedItems = columnSelector.GetSelectedItems();

                    string finalString = "";
                    // A null selection still produces an empty string rather than null.
                    if (newSelectedItems != null)
                    {
                        foreach (string selectedItem in newSelectedItems)
                        {
                            if (finalString.Length > 0)
                            {
                                // Entries are joined with COMMA_CHAR and no spaces.
                                finalString += EnglishOnly.COMMA_CHAR;
                            }
                            finalString += selectedItem;
                        }
                    }

                    // Any result other than OK leaves the original value in place.
                    value = finalString;
                }

            // Just return value.
            // If user has selected a new value of the object, return it to assign to this properties instance.
            // If the value has not been modified, the same object value is returned. 
            return value;

        }
    }
}
