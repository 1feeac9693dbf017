/*
 * Holds a Chart reference that is null until assigned; the attached TemplateTypeConverter supplies
 * the text the property grid shows for it.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Imaging;
using System.Drawing.Design;

using SolvoTro.IxsaVex.Charting;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Template serialize functionality.
	/// </summary>
	[TypeConverter(typeof(TemplateTypeConverter))]
	[Description("Save a template or Apply a template.")]
	[Browsable(true)]
	public class Template
	{
		private Chart propChart = null;

		public Chart Chart {
			get {
				return propChart;
			}
			set {
				propChart = value;
			}
		}

		public Template()
		{
		}

	}  // End class Template

}
