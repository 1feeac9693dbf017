using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Inherits from UITypeEditor and handles Directory service OU selection
    /// </summary>
    public class DSOUPicker : UITypeEditor
    {
        /// <summary>
        /// Kept in a field, so it is reset at the start of every EditValue call.
        /// </summary>
        private bool showOUsOnly;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Shows a DS OU chooser
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Reset first so a property without DSOUPickerConfiguration gets the full container
            // view, not the last property's setting.
            showOUsOnly = false;

            try
            {
                // A null context or property descriptor throws here and ends in the error box
                // below, leaving the value unchanged.
                DSOUPickerConfiguration attributes = context.PropertyDescriptor.Attributes[typeof(DSOUPickerConfiguration)]
                    as DSOUPickerConfiguration;

                if (attributes != null)
                    showOUsOnly = attributes.ShowOUsOnly;

                DsBrowseForContainerWrapper dsBrowseForContainer =
                    new DsBrowseForContainerWrapper(showOUsOnly);

                ADObject ouObj = dsBrowseForContainer.ShowContainerPicker((IntPtr)0);

                // A null or empty path falls through and returns the current value, so the property
                // is kept rather than cleared.
                if (ouObj.ADsPath != null && ouObj.ADsPath.Length > 0)
                    return ouObj.ADsPath;
            }
            catch (Exception e)
            {
                // Any failure shows its message and keeps the current value.
                MessageBox.Show(e.Message, Resources.ERR_BROWSE_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                return value;
            }

            return value;
        }
    }

    /// <summary>
    /// Class for designtime Attribute for selecting OU
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DSOUPickerConfiguration : Attribute
    {
        public DSOUPickerConfiguration()
        {
            this.ShowOUsOnly = false;
        }

        public DSOUPickerConfiguration(bool showOUsOnly)
        {
            this.ShowOUsOnly = showOUsOnly;
        }

        /// <summary>
        /// Gets or sets a flag to show only OUs.
        /// </summary>
        public bool ShowOUsOnly
        {
            get;
            set;
        }
    }
}
