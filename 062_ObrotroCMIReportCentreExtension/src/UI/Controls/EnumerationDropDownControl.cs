using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentreExtension.UI.Controls
{
	/// <summary>
	/// A drop-down list of values which will be retrived using a <see cref="TypeConverter"/>.
	/// </summary>
	/// <seealso cref="TypeConverter"/>
	/// <seealso cref="TypeConverterAttribute"/>
	/// <seealso cref="DefaultValueAttribute"/>
	public class EnumerationDropDownControl : ControlBase
	{
		private System.Windows.Forms.ComboBox u_List;
		private System.Windows.Forms.Label u_Label;
  
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="EnumerationDropDownControl"/> class.
		/// </summary>
		public EnumerationDropDownControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.u_List = new System.Windows.Forms.ComboBox();
			this.u_Label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_List
			// 
			this.u_List.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.u_List.Location = new System.Drawing.Point(168, 1);
			this.u_List.Name = "u_List";
			this.u_List.Size = new System.Drawing.Size(168, 21);
			this.u_List.TabIndex = 1;
			// 
			// u_Label
			// 
			this.u_Label.Location = new System.Drawing.Point(0, 0);
			this.u_Label.Name = "u_Label";
			this.u_Label.Size = new System.Drawing.Size(168, 24);
			this.u_Label.TabIndex = 0;
			this.u_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EnumerationDropDownControl
			// 
			this.Controls.Add(this.u_Label);
			this.Controls.Add(this.u_List);
			this.Name = "EnumerationDropDownControl";
			this.Size = new System.Drawing.Size(336, 24);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Called when sub-controls should be initialised.
		/// </summary>
		protected override void OnLoad(EventArgs args)
		{
			// The list is cleared and refilled on every load, using the type converter's standard
			// values.
			if (!DesignMode)
			{
				// Create the items in the combo box out of the enumeration
				u_List.Items.Clear();
				foreach (object value in Descriptor.Converter.GetStandardValues())
					u_List.Items.Add(value);
				u_Label.Text = Descriptor.DisplayName;
				// The initial value is written to the property, so a property with no value holds
				// a default before the user picks anything.
				Value = GetInitialValue();
			}
			// Retrieve the name of the content to set up the control
			base.OnLoad(args);
		}

		/// <summary>
		/// When overridden, this method should set the value of the controls to reflect the new change in value being passed in.
		/// This method is called automatically whenever the property value is externally changed.
		/// </summary>
		/// <param name="sender">The object, usually the report type, that is holding the property.</param>
		/// <param name="args">The event args that may hold more information. These are usually not useful.</param>
		protected override void OnValueChanged(object sender, System.EventArgs args)
		{
			// The property value is selected in the list of standard values.
			u_List.SelectedItem = Value;
			base.OnValueChanged(sender, args);
		}

		/// <summary>
		/// Invoked when the value has been updated by the controller class, this method will pass the value up to the property
		/// and notify all subscribers that the data has changed.
		/// </summary>
		protected override void OnValidated (System.EventArgs args)
		{
			// On validation the selected standard value is written to the property. If nothing is
			// selected, null is written.
			Value = u_List.SelectedItem;
			base.OnValidated (args);
		}
	}
}
