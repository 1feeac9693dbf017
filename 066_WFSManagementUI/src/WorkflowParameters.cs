/*
 * Shows a WinForms dialog with a PropertyGrid listing one parameter for each PropertyInfo passed
 * to the constructor. The entries are built on Load with a null value and the property's type.
 * Each edit is checked by converting it to that type, and a value that fails is rolled back with a
 * warning. OK and Cancel both just close the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;

namespace WFSManagementUI
{
    public class WorkflowParameters : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private PropertyGrid parameterPropertyGrid;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// Bound to the grid as its SelectedObject; its entries are filled on Load.
        /// </summary>
        private ParameterItemCollection items = new ParameterItemCollection();
        private PropertyInfo[] arrayPropertyInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.parameterPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // parameterPropertyGrid
            // 
            this.parameterPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.parameterPropertyGrid.HelpVisible = false;
            this.parameterPropertyGrid.Location = new System.Drawing.Point(13, 13);
            this.parameterPropertyGrid.Name = "parameterPropertyGrid";
            this.parameterPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.parameterPropertyGrid.Size = new System.Drawing.Size(420, 295);
            this.parameterPropertyGrid.TabIndex = 0;
            this.parameterPropertyGrid.ToolbarVisible = false;
            this.parameterPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(277, 341);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(358, 341);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // WorkflowParameters
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(445, 380);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.parameterPropertyGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkflowParameters";
            this.ShowInTaskbar = false;
            this.Text = "Global Properties";
            this.Load += new System.EventHandler(this.WorkflowParameters_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Only stores the array; the grid entries are built later, in the Load handler.
        /// </summary>
        public WorkflowParameters(System.Reflection.PropertyInfo[] arrayPropertyInfo)
        {
            InitializeComponent();
            this.arrayPropertyInfo = arrayPropertyInfo;
        }

        private void WorkflowParameters_Load(object sender, System.EventArgs e)
        {
            //Center this child window
            CenterToParent();

            //Not the most permanent solution, but it gets me already built 
            //property descriptors.
            if (arrayPropertyInfo != null)
            {
                // A null array leaves the collection empty, and the grid then shows no rows.
                foreach (PropertyInfo propertyInfo in arrayPropertyInfo)
                {

                    Type propertyType = propertyInfo.PropertyType;
                    // Entries start with a null value; only the name and type come from the
                    // PropertyInfo.
                    ParameterItem item = new ParameterItem(propertyInfo.Name, null, propertyType);
                    items.Add(item);
                }
            }

            parameterPropertyGrid.SelectedObject = items;
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The cast assumes every grid row comes from the collection's
            // PropertyCollectionPropertyDescriptor.
            PropertyCollectionPropertyDescriptor propertyDescriptor = 
                (PropertyCollectionPropertyDescriptor)e.ChangedItem.PropertyDescriptor;

            ParameterItem item = propertyDescriptor.Item;

            try
            {
                // Matches on the full type name; the conversion result is discarded, only an
                // exception matters. Types not listed are accepted unchecked. Example: "abc" for
                // an Int32 entry throws FormatException and is rolled back.
                switch (item.ItemType.ToString())
                {
                    case "System.Int16":
                        System.Convert.ToInt16(e.ChangedItem.Value, CultureInfo.InvariantCulture);
                        break;
                    case "System.Int32":
                        System.Convert.ToInt32(e.ChangedItem.Value, CultureInfo.InvariantCulture);
                        break;
                    case "System.Int64":
                        System.Convert.ToInt64(e.ChangedItem.Value, CultureInfo.InvariantCulture);
                        break;
                    case "System.UInt16":
                        System.Convert.ToUInt16(e.ChangedItem.Value, CultureInfo.InvariantCulture);
                        break;
                    case "System.UInt32":
                        System.Convert.ToUInt32(e.ChangedItem.Value, CultureInfo.InvariantCulture);
                        break;
                    case "System.UInt64":
                        System.Convert.ToUInt64(e.ChangedItem.Value, CultureInfo.InvariantCulture);
                        break;
                    case "System.DateTime":
                        System.Convert.ToDateTime(e.ChangedItem.Value, CultureInfo.InvariantCulture);
                        break;
                    case "System.Double":
                        System.Convert.ToDouble(e.ChangedItem.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
            catch
            {
                // Puts the previous value back through the descriptor and then warns the user.
                propertyDescriptor.SetValue(null, e.OldValue);
                System.Windows.MessageBox.Show(Properties.Resources.IllegalProperty, Properties.Resources.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The edits already sit in the collection, so OK does nothing beyond closing.
            Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }

}
