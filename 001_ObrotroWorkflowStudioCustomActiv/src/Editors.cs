/*
 * Property-grid editors and a converter for activity properties. TextEditor, OpenFileEditor,
 * OpenFolderEditor and PasswordEditor each open a modal dialog and return the incoming value
 * unchanged when it is cancelled. DropDownList drops down entries from one static array shared by
 * every instance, so whichever property getter wrote it last decides the list.
 * TextEditor.ShowDialog is also used by PasswordEditor to show dialogs through the grid's editor
 * service. OpenFileEditor reads its dialog text from resources named by an attribute.
 * NamedCollectionEditor and GPMPermissionsGpoDelegationConverter only change how items and enum
 * values are shown as text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Edits a text property in TextEditorForm, which lists the properties of the workflow's
    /// activities to insert as bindings. The text is kept only when the form closes with OK.
    /// </summary>
    public class TextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The form takes the grid context and provider so it can list bindable members; using
            // disposes it on every path, including the early return.
            using (TextEditorForm form = new TextEditorForm(context, provider))
            {
                // A null property value opens as empty text, so accepting the dialog without
                // typing stores an empty string rather than null.
                form.EditorText = value == null ? string.Empty : value.ToString();
                if (ShowDialog(provider, form) == DialogResult.OK)
                {
                    return form.EditorText;
                }
            }
            // Cancel returns the original object, so a null value stays null.
            return value;
        }

        /// <summary>
        /// Prefers the grid's IWindowsFormsEditorService, which shows the dialog owned by the grid.
        /// With no provider or no service it falls back to a plain form.ShowDialog.
        /// </summary>
        internal static DialogResult ShowDialog(IServiceProvider provider, Form form)
        {
            IWindowsFormsEditorService editorService = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            return editorService != null ? editorService.ShowDialog(form) : form.ShowDialog();
        }
    }

    /// <summary>
    /// Drops down a fixed list of values to choose from. The activity fills listEntries in the
    /// getter of the edited property, so the list is the one of the property last read.
    /// </summary>
    public class DropDownList : UITypeEditor
    {
        /// <summary>
        /// Static and mutable: every DropDownList shares this one array, so the activity must
        /// assign it in the property getter before the grid asks for the drop-down. A null array is
        /// tolerated at the check below.
        /// </summary>
        public static string[] listEntries = new string[0];

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service there is nothing to host the drop-down, and a null list
            // has nothing to show, so both cases keep the value.
            if (editorService == null || listEntries == null)
            {
                return value;
            }
            using (ListBox listBox = new ListBox())
            {
                listBox.BorderStyle = BorderStyle.None;
                listBox.Items.AddRange(listEntries);
                // The value is matched as a string against the entries; a value not in the list
                // leaves no item selected.
                listBox.SelectedItem = value == null ? null : value.ToString();
                // Shows at most 12 rows, with longer lists scrolling. With ItemHeight 13, three
                // entries give 3*13+4 = 43 pixels, and twenty entries are capped at 12*13+4 = 160.
                listBox.Height = Math.Min(listEntries.Length, 12) * listBox.ItemHeight + 4;
                // A click closes the drop-down, and DropDownControl returns once it is closed.
                listBox.Click += delegate { editorService.CloseDropDown(); };
                editorService.DropDownControl(listBox);
                // Returns the chosen entry string, or the original value when nothing is selected.
                return listBox.SelectedItem != null ? listBox.SelectedItem : value;
            }
        }
    }

    /// <summary>
    /// Picks a file path in an open-file dialog. The dialog's title and filter come from the
    /// property's OpenFileEditorConfigurationAttribute when it has one.
    /// </summary>
    public class OpenFileEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // These defaults stay when the property has no configuration attribute or a named
                // resource cannot be found.
                dialog.Title = Resources.OpenFileEditor_Title;
                dialog.Filter = Resources.OpenFileEditor_Filter;
                // Indexing Attributes by type gives null when the attribute is absent; a null
                // context or descriptor also leaves config null.
                OpenFileEditorConfigurationAttribute config = context == null || context.PropertyDescriptor == null ? null :
                    (OpenFileEditorConfigurationAttribute)context.PropertyDescriptor.Attributes[typeof(OpenFileEditorConfigurationAttribute)];
                if (config != null)
                {
                    // GetResourceString returns null for a missing type, name, manager or string,
                    // and the ?? then keeps the default.
                    dialog.Title = GetResourceString(config.ResourceType, config.TitleResourceName) ?? dialog.Title;
                    dialog.Filter = GetResourceString(config.ResourceType, config.FilterResourceName) ?? dialog.Filter;
                }
                // Only a non-empty string seeds the dialog; any other value opens it with no file
                // name.
                string current = value as string;
                if (!string.IsNullOrEmpty(current))
                {
                    dialog.FileName = current;
                }
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }
            return value;
        }

        /// <summary>
        /// The string of that name from the ResourceManager of a generated resource class, or null.
        /// </summary>
        internal static string GetResourceString(Type resourceType, string name)
        {
            if (resourceType == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            // Generated resource classes expose ResourceManager as a static property that may be
            // internal, hence NonPublic as well as Public in the lookup.
            PropertyInfo managerProperty = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            ResourceManager manager = managerProperty == null ? null : managerProperty.GetValue(null, null) as ResourceManager;
            // GetString returns null for an unknown name, and the lookup uses the current UI
            // culture.
            return manager == null ? null : manager.GetString(name, CultureInfo.CurrentUICulture);
        }
    }

    /// <summary>
    /// Picks a folder path in a folder-browser dialog.
    /// </summary>
    public class OpenFolderEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The description comes from this assembly's resources; unlike OpenFileEditor,
                // there is no per-property override.
                dialog.Description = Resources.OpenFolderEditor_Description;
                string current = value as string;
                // A non-empty string value preselects that folder; other values start the dialog
                // at its default.
                if (!string.IsNullOrEmpty(current))
                {
                    dialog.SelectedPath = current;
                }
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.SelectedPath;
                }
            }
            // On cancel the old value is kept, whatever its type.
            return value;
        }
    }

    /// <summary>
    /// Asks for a password twice, masked, and returns it encrypted as the XML of an
    /// EncryptedPasswordInfo, which the activity's password property reads back. The password is
    /// encrypted with the certificate the workflow already uses for its passwords, else with
    /// DPAPI.
    /// </summary>
    public class PasswordEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (PasswordForm form = new PasswordForm())
            {
                // Cancel keeps the existing encrypted string untouched; no encryption is
                // attempted.
                if (TextEditor.ShowDialog(provider, form) != DialogResult.OK)
                {
                    return value;
                }
                // Password is read while the form is still alive inside the using. GetActivity may
                // return null, in which case EncryptPassword starts from a null root.
                return EncryptPassword(form.Password, GetActivity(context));
            }
        }

        /// <summary>
        /// The password as the XML of an EncryptedPasswordInfo, encrypted with the certificate of
        /// the root activity's passwords when it has one, else with DPAPI.
        /// </summary>
        public static string EncryptPassword(string password, Activity activity)
        {
            // Walks Parent links to the outermost activity, where the workflow's certificate is
            // looked up; a null activity leaves root null and skips the loop.
            Activity root = activity;
            while (root != null && root.Parent != null)
            {
                root = root.Parent;
            }
            string thumbprint = PasswordHelper.GetCurrentCertificateThumbprint(root);
            EncryptedPasswordInfo info = new EncryptedPasswordInfo();
            // A non-null thumbprint selects certificate encryption; otherwise the one-argument
            // SetPassword is used.
            if (thumbprint != null)
            {
                info.SetPassword(password, thumbprint, null);
            }
            else
            {
                info.SetPassword(password);
            }
            // The stored property value is this string form of the EncryptedPasswordInfo, not the
            // plain password.
            return info.GetString();
        }

        private static Activity GetActivity(ITypeDescriptorContext context)
        {
            object instance = context == null ? null : context.Instance;
            // The grid may show the activity through a PropertyGridObjectWrapper, so it is
            // unwrapped to its SelectedObject first.
            PropertyGridObjectWrapper wrapper = instance as PropertyGridObjectWrapper;
            if (wrapper != null)
            {
                instance = wrapper.SelectedObject;
            }
            // Anything that is not an Activity, including a null context, yields null.
            return instance as Activity;
        }

        private class PasswordForm : Form
        {
            private readonly TextBox passwordBox = new TextBox();
            private readonly TextBox confirmBox = new TextBox();

            public PasswordForm()
            {
                Text = Resources.PasswordEditor_Title;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MinimizeBox = MaximizeBox = false;
                StartPosition = FormStartPosition.CenterParent;
                ClientSize = new Size(320, 120);
                Label passwordLabel = new Label { Text = Resources.PasswordEditor_Password, Location = new Point(10, 14), AutoSize = true };
                Label confirmLabel = new Label { Text = Resources.PasswordEditor_Confirm, Location = new Point(10, 46), AutoSize = true };
                passwordBox.UseSystemPasswordChar = confirmBox.UseSystemPasswordChar = true;
                passwordBox.SetBounds(130, 10, 180, 20);
                confirmBox.SetBounds(130, 42, 180, 20);
                Button ok = new Button { Text = Resources.CTRL_OK_BTN, Location = new Point(154, 84) };
                // Cancel closes the form through its DialogResult; OK has none, so only Ok_Click
                // can close it with OK.
                Button cancel = new Button { Text = Resources.CTRL_CANCEL_BTN, DialogResult = DialogResult.Cancel, Location = new Point(235, 84) };
                ok.Click += new EventHandler(Ok_Click);
                Controls.AddRange(new Control[] { passwordLabel, passwordBox, confirmLabel, confirmBox, ok, cancel });
                // Enter goes through Ok_Click and its check, and Escape triggers Cancel.
                AcceptButton = ok;
                CancelButton = cancel;
            }

            public string Password
            {
                get { return passwordBox.Text; }
            }

            private void Ok_Click(object sender, EventArgs e)
            {
                // On a mismatch the warning is shown and the form stays open, because DialogResult
                // is left unset. Two empty boxes match and are accepted.
                if (passwordBox.Text != confirmBox.Text)
                {
                    MessageBox.Show(this, Resources.PasswordEditor_Mismatch, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Setting DialogResult on a modal form closes it and returns OK to ShowDialog.
                DialogResult = DialogResult.OK;
            }
        }
    }

    /// <summary>
    /// Edits a list of named items (StringEdit, VariableEdit) in the collection editor, each
    /// shown by its name.
    /// </summary>
    public class NamedCollectionEditor : CollectionEditor
    {
        public NamedCollectionEditor(Type type) : base(type)
        {
        }

        /// <summary>
        /// Items are listed by their ToString text. A null item or empty text falls back to the
        /// base display text.
        /// </summary>
        protected override string GetDisplayText(object value)
        {
            string name = value == null ? null : value.ToString();
            return string.IsNullOrEmpty(name) ? base.GetDisplayText(value) : name;
        }
    }

    /// <summary>
    /// Shows the GPO delegation permissions by their names in the resources, and reads those
    /// names (or the enum's own names) back.
    /// </summary>
    public class GPMPermissionsGpoDelegationConverter : EnumConverter
    {
        public GPMPermissionsGpoDelegationConverter() : base(typeof(GPMPermissionsGpoDelegation))
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is GPMPermissionsGpoDelegation)
            {
                // The resource key is the enum member's own name, in the given culture; a member
                // without a resource string falls back to the base name.
                string name = Resources.ResourceManager.GetString(value.ToString(), culture);
                if (name != null)
                {
                    return name;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                // Scans every member and compares its resource string to the text, ignoring case
                // in the current culture; the first match wins.
                foreach (GPMPermissionsGpoDelegation permission in Enum.GetValues(typeof(GPMPermissionsGpoDelegation)))
                {
                    if (string.Equals(Resources.ResourceManager.GetString(permission.ToString(), culture), text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return permission;
                    }
                }
            }
            // Text that matches no resource string, and any value that is not a string, go to
            // EnumConverter, which parses the enum's own names.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
