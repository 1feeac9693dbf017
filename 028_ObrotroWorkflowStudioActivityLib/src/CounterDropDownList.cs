using System;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    /// <summary>
    /// Drop-down editor that fills a list from counterListEntries; clicking an entry returns it and
    /// closes the list.
    /// </summary>
    public class CounterDropDownList : UITypeEditor 
    {
        ListBox Box = new ListBox();  
        IWindowsFormsEditorService wfedSvc;//this is the reference of that service, also serves as a flag for if the service is available
        /// <summary>
        /// Static and shared by every editor instance. EditValue reloads from it each time it
        /// opens, so assign it before the property is edited.
        /// </summary>
        public static string[] counterListEntries;
        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
        {     
          return UITypeEditorEditStyle.DropDown;     
        }    
        public CounterDropDownList() 
        {        
            Box.BorderStyle = BorderStyle.None;        
            Box.Click += new EventHandler(Box_Click);
            // Entries show alphabetically whatever the array order.
            Box.Sorted = true;
        } 
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
        {
            // Cleared and refilled on every open so the list matches the current array.
            Box.Items.Clear();
            Box.Items.AddRange (counterListEntries);
            Box.Height = 300;
            //gets the IWindowsFormsEditorService instance for the editing session
            wfedSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (wfedSvc != null)
            {
                //use the service to load in the portion of the form we want to use as a editor for the property value
                wfedSvc.DropDownControl(Box);
                // DropDownControl blocks until the list closes. Closing without a click leaves
                // SelectedItem null, which keeps the old value.
                if (Box.SelectedItem == null)
                {
                    return value; // value if unchanged, or no list item was selected.
                }
                else
                {
                    return Box.SelectedItem;
                }
            }
            else
            {
                //if the service isnt available simply return the value untouched.
                return value;
            }
        }

        private void Box_Click(object sender, EventArgs e)
        {
            // Clicks arrive only while the drop-down is shown, which EditValue does only after
            // wfedSvc was found non-null.
            wfedSvc.CloseDropDown();//Tells the editing form to close
        }
    }
}
