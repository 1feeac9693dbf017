using System.Windows.Forms;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Turns the entry picked in a Boolean drop-down (GlobalUtilities.BoolValues) into the string
    /// that the property stores.
    /// </summary>
    public static class EditorHelper
    {
        /// <summary>
        /// True, False or any other text is stored as given. "Conditional" opens the text editor on
        /// the current value so that a condition or a binding can be written; the edited text is
        /// returned, or the current value when the editor is cancelled. The outs name the property
        /// and give its display name.
        /// </summary>
        public static string GetStringPropertyValueWithTextEditor(object value, object currentValue, Activity activity, DependencyProperty property, out string propertyName, out string propertyDisplayName)
        {
            propertyName = property.Name;
            propertyDisplayName = GlobalUtilities.GetPropertyDisplayName(activity, property.Name);
            string text = value.ToString();
            if (text != Obrotro.WorkflowStudio.WFSResources.Properties.Resources.BoolDropdown_Conditional)
            {
                return text;
            }
            string current = currentValue == null ? string.Empty : currentValue.ToString();
            Activity root = activity;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            using (TextEditorForm form = new TextEditorForm(root as CompositeActivity, propertyName, propertyDisplayName, activity))
            {
                form.EditorText = current;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return form.EditorText;
                }
            }
            return current;
        }
    }
}
