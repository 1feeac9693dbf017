/*
 * Renders a select element with three fixed options, labelled from resources: all sites with an
 * empty value, public sites with "0" and private sites with "1". The selected option follows
 * Value, or, when that is empty and CheckQueryString is set, the query string entry keyed by the
 * select's id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI
{
    public class NetTypeLister : Control, IFBControl
	{
        public NetTypeLister()
        {
            _checkQueryString = true;
        }

		public bool CheckQueryString
		{
			get {return _checkQueryString;}
			set {_checkQueryString = value;}
		}

		public string Name
		{
			get {return _name != null ? _name : ID;}
			set {_name = value;}
		}

		public bool OwnRow
		{
			get {return false;}
		}

		public string SelectCssClass
		{
			get {return _selectCssClass;}
			set {_selectCssClass = value;}
		}

		/// <summary>
		/// Uses ID, or "nettype" when ID is empty. It serves as both the id attribute and the query
		/// string key, while the name attribute comes from Name.
		/// </summary>
		internal string SelectID
		{
			get 
			{
				string selectID = ID;
				if (string.IsNullOrEmpty(selectID))
					selectID = _defaultId;
				return selectID;
			}
		}

		public string SelectStyle
		{
			get {return _selectStyle;}
			set {_selectStyle = value;}
		}

        public string Value
		{
			get {return _value;}
			set {_value = value;}
		}

		public bool Disabled
		{
			get {return _disabled;}
			set {_disabled = value;}
		}

		protected override void Render(HtmlTextWriter writer)
		{
            string sectorType = Value;
			// GetQSValue is given empty as its default, and the result is cast to string.
			if (sectorType.Length == 0 && CheckQueryString)
                sectorType = (string)UrlUtility.GetQSValue(SelectID, string.Empty);

			if (SelectCssClass.Length > 0)
				writer.AddAttribute(HtmlTextWriterAttribute.Class, SelectCssClass);

			if (SelectStyle.Length > 0)
				writer.AddAttribute(HtmlTextWriterAttribute.Style, SelectStyle);

			// Only the disabled attribute is used here; no readonly variant exists.
			if (Disabled)
				writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");

			writer.AddAttribute(HtmlTextWriterAttribute.Name, Name);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, SelectID);
			writer.RenderBeginTag(HtmlTextWriterTag.Select);

			RenderSelectOptions(writer, sectorType);

			writer.RenderEndTag();
		}

		/// <summary>
		/// An empty or null value selects all sites. A value other than "", "0" or "1" marks no
		/// option, so the browser shows the first one.
		/// </summary>
		private void RenderSelectOptions(HtmlTextWriter writer, string selectedValue)
		{
            RenderOption(writer, Obrotro.ObtaNo.Web.Properties.Web_UI.NetTypeLister_AllSites, String.Empty, String.IsNullOrEmpty(selectedValue) );
			RenderOption(writer, Obrotro.ObtaNo.Web.Properties.Web_UI.NetTypeLister_PublicSites, "0", "0" == selectedValue);
            RenderOption(writer, Obrotro.ObtaNo.Web.Properties.Web_UI.NetTypeLister_PrivateSites, "1", "1" == selectedValue);
            
		}

		private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue, bool selected)
		{
			// An empty value for the selected attribute still writes the attribute, which is
			// enough to mark the option.
			if (selected)
				writer.AddAttribute(HtmlTextWriterAttribute.Selected, string.Empty);

			writer.AddAttribute(HtmlTextWriterAttribute.Value, optionValue);
			writer.RenderBeginTag(HtmlTextWriterTag.Option);
			writer.Write(optionText);
			writer.RenderEndTag();
		}


		private bool _checkQueryString;
		private string _name;
		private bool _disabled;
		private string _selectCssClass = string.Empty;
		private string _selectStyle = string.Empty;
		private string _value = string.Empty;

		private static readonly string _defaultId = "nettype";
	}
}
