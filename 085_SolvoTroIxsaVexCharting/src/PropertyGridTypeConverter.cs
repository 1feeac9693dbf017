/*
 * Provides the design-time support for the web chart: a control builder, a designer that puts the
 * chart into design mode and hides style properties, and a modal editor for the Chart property.
 * The type converter shows Chart as a fixed prompt string. Clicking it opens PropertyGridForm,
 * which edits the same chart object in a nested grid and raises component-change notifications so
 * the host persists the edits.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing;

namespace SolvoTro.IxsaVex.Charting
{
    public class WebChartControlBuilder : ControlBuilder
    {
        public WebChartControlBuilder() : base()
        {
        }
    }

	public class PropertyGridUITypeEditor : System.Drawing.Design.UITypeEditor
	{
        private System.Windows.Forms.Design.IWindowsFormsEditorService fEdSvc = null;

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
		{
			if (pContext != null && pContext.Instance != null)
			{
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(pContext);
		}

		/// <summary>
		/// The form edits pValue in place, because SelectedObject is that same object. OK raises
		/// OnComponentChanged after the earlier OnComponentChanging, and the method returns the
		/// value. The service field is cleared in finally so it does not outlive one edit.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext pContext,IServiceProvider pProvider,object pValue)
		{
			if (pContext != null && pContext.Instance != null && pProvider != null)
			{
				try
				{
					// Access the Property Browser's UI display service

					fEdSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)pProvider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
					if (fEdSvc != null)
					{
						// Create an instance of the UI we'd like to display

						PropertyGridForm ui = new PropertyGridForm();
						// Fills the title template with the property name and the value's type
						// name, e.g. Properties for Chart (class: Chart).
						ui.Text = string.Format(ui.Text, pContext.PropertyDescriptor.Name, pValue.GetType().Name);
						ui.propertyGrid1.SelectedObject = pValue;
						ui.context = pContext;

						// tell the property browser that we are making changes

						pContext.OnComponentChanging();

						// Show the UI as a modal dialog box.
						if (ui.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							pValue = ui.propertyGrid1.SelectedObject;

							// tell the property browser that the change happened so it can
							// refresh the UI 
							pContext.OnComponentChanged();
						}

					}
				}
				finally
				{
					fEdSvc = null;
				}
			}

			return pValue;
		}
	}

	public class PropertyGridTypeConverter : TypeConverter
	{
		/// <summary>
		/// Any conversion to string yields the fixed prompt, so the grid never shows the chart as
		/// text.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext pContext,CultureInfo pCulture,object pValue,System.Type pDestinationType)
		{

			// Convert a WebChart to a string only

			if (pDestinationType == typeof(string))
			{
				return "Click here to edit";
			}
			return base.ConvertTo(pContext,pCulture,pValue,pDestinationType);
		}
	}

	public class PropertyGridForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button ApplyBtn;
        private System.ComponentModel.Container components = null;
		internal ITypeDescriptorContext context = null;

		public PropertyGridForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.OKButton = new System.Windows.Forms.Button();
			this.ApplyBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.propertyGrid1.CommandsVisibleIfAvailable = true;
			this.propertyGrid1.LargeButtons = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(0, 2);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(520, 467);
			this.propertyGrid1.TabIndex = 0;
			this.propertyGrid1.Text = "propertyGrid1";
			this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;

			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.OKButton.Location = new System.Drawing.Point(346, 479);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "Close";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);

			this.ApplyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.ApplyBtn.Location = new System.Drawing.Point(440, 479);
			this.ApplyBtn.Name = "ApplyBtn";
			this.ApplyBtn.TabIndex = 2;
			this.ApplyBtn.Text = "Apply";
			this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);

			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 509);
			this.Controls.AddRange(new System.Windows.Forms.Control[]{this.ApplyBtn, this.OKButton, this.propertyGrid1});
			this.Name = "PropertyGridForm";
			this.Text = "Properties for {0} (class: {1})";

			this.ResumeLayout(false);
		}
		#endregion

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Raises a changing/changed pair so the host records edits without the dialog closing;
		/// EditValue must set context before the form is shown.
		/// </summary>
		private void ApplyBtn_Click(object sender, System.EventArgs e)
		{
			context.OnComponentChanging();
			context.OnComponentChanged();
		}
	}

	public class WebChartControlDesigner : System.Web.UI.Design.ControlDesigner
	{
		public WebChartControlDesigner() : base() {   }

		/// <summary>
		/// Design mode switches on AutoInvalidate and design-time image paths, and the back
		/// reference lets resizes set IsDirty.
		/// </summary>
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);
			IxsaVexWebChart wcc = (IxsaVexWebChart)component;
			wcc.InDesignTime = true;
			wcc.controlDesigner = this;
		}

		/// <summary>
		/// Strips the style properties that the control hides, plus BorderStyle, which the control
		/// does not override.
		/// </summary>
		protected override void PostFilterProperties(System.Collections.IDictionary properties)
		{
			properties.Remove("BackColor");
			properties.Remove("BorderColor");
			properties.Remove("BorderStyle");
			properties.Remove("BorderWidth");
			properties.Remove("Font");
			properties.Remove("CssClass");
			properties.Remove("ForeColor");
			base.PostFilterProperties(properties);
		}
	}
}
