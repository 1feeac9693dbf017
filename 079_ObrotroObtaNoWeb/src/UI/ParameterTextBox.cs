/*
 * Text input that writes an optional label, padded by non-breaking spaces, before the normal
 * HtmlInputText markup. Its Name can be set on its own and falls back to ID when unset.
 */
using System.Web.UI.HtmlControls;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI
{
	public class ParameterTextBox : HtmlInputText, IFBControl
	{
		public ParameterTextBox()
		{
			_label = string.Empty;
		}

		public string Label
		{
			get {return _label;}
			set {_label = value;}
		}

		/// <summary>
		/// Overrides the base Name so that a set value is returned; when unset, ID is returned.
		/// </summary>
		public override string Name
		{
			get {return _name != null ? _name : this.ID;}
			set {_name = value;}
		}

		public bool OwnRow
		{
			get {return false;}
		}

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			// The label is written before the base markup, so it sits to the left of the input.
			if (this.Label.Length > 0)
				writer.Write("&nbsp;" + this.Label + "&nbsp;");

			base.Render(writer);
		}

		private string _label;
		private string _name;
	}
}
