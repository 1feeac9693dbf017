/*
 * Renders an inline picker with two read-only text inputs, one for a user and one for devices.
 * Each input can have a label before it, and a button follows that opens the client-side locator.
 * The public properties only store values. Render reads them all at render time to build
 * attributes, so they can be set any time before rendering. The button's click handler calls the
 * script function pkr_showRemoteUserLocator with the client IDs of both inputs and the AutoRefresh
 * and ShowMethodChooser flags, so the client script can fill the two boxes.
 */
using System;
using System.Web.UI;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.UI {
	public class RemoteUserLocator : Control {
		/// <summary>
		/// Default size and max length values are strings because they are written straight into
		/// HTML attributes without conversion.
		/// </summary>
		const string _defaultDevicesBoxSize = "35";
		const string _defaultDevicesBoxMaxLength = "50";
		const string _defaultUserBoxSize = "25";

		bool _autoRefresh = false;
		string _buttonCssClass = string.Empty;
		string _buttonImage = string.Empty;
		string _buttonStyle = string.Empty;
		string _buttonText;
		string _buttonTip = string.Empty;
		/// <summary>
		/// Labels and button text default to localized strings from the project resources.
		/// _defaultButtonText stays available so Render can fall back to it when ButtonText is
		/// cleared.
		/// </summary>
		string _defaultButtonText = Web_UI.RemoteUserLocator_DefaultText;
		string _defaultDevicesBoxLabel = Web_UI.RemoteUserLocator_DefaultDevices;
		string _defaultUserBoxLabel = Web_UI.RemoteUserLocator_DefaultUser;
		string _devicesBoxCssClass = string.Empty;
		string _devicesBoxLabel;
		string _devicesBoxSize;
		string _devicesBoxMaxLength;
		string _devicesBoxStyle = string.Empty;
		string _devicesBoxValue = string.Empty;
		bool _showMethodChooser = true;
		string _userBoxCssClass = string.Empty;
		string _userBoxLabel;
		string _userBoxSize;
		string _userBoxStyle = string.Empty;
		string _userBoxValue = string.Empty;

		/// <summary>
		/// Copies each default into its settable field, so the properties start with the defaults
		/// but can later be replaced or emptied.
		/// </summary>
		public RemoteUserLocator() {
			_buttonText = _defaultButtonText;
			_devicesBoxLabel = _defaultDevicesBoxLabel;
			_devicesBoxSize = _defaultDevicesBoxSize;
			_devicesBoxMaxLength = _defaultDevicesBoxMaxLength;
			_userBoxLabel = _defaultUserBoxLabel;
			_userBoxSize = _defaultUserBoxSize;
		}

		public bool AutoRefresh {
			get { return _autoRefresh; }
			set { _autoRefresh = value; }
		}

		public string ButtonCssClass {
			get { return _buttonCssClass; }
			set { _buttonCssClass = value; }
		}

		public string ButtonImage {
			get { return _buttonImage; }
			set { _buttonImage = value; }
		}

		public string ButtonStyle {
			get { return _buttonStyle; }
			set { _buttonStyle = value; }
		}

		public string ButtonText {
			get { return _buttonText; }
			set { _buttonText = value; }
		}

		public string ButtonTip {
			get { return _buttonTip; }
			set { _buttonTip = value; }
		}

		public string DevicesBoxCssClass {
			get { return _devicesBoxCssClass; }
			set { _devicesBoxCssClass = value; }
		}

		/// <summary>
		/// Derived from the control's ID, so ID "loc" gives "loc_devices". It is used as both the
		/// id and the name of the input and is passed to the client script.
		/// </summary>
		public string DevicesBoxID {
			get { return string.Format("{0}_devices", ID); }
		}

		public string DevicesBoxLabel {
			get { return _devicesBoxLabel; }
			set { _devicesBoxLabel = value; }
		}

		public string DevicesBoxMaxLength {
			get { return _devicesBoxMaxLength; }
			set { _devicesBoxMaxLength = value; }
		}

		public string DevicesBoxSize {
			get { return _devicesBoxSize; }
			set { _devicesBoxSize = value; }
		}

		public string DevicesBoxStyle {
			get { return _devicesBoxStyle; }
			set { _devicesBoxStyle = value; }
		}

		public string DevicesBoxValue {
			get { return _devicesBoxValue; }
			set { _devicesBoxValue = value; }
		}

		public bool ShowMethodChooser {
			get { return _showMethodChooser; }
			set { _showMethodChooser = value; }
		}

		public string UserBoxCssClass {
			get { return _userBoxCssClass; }
			set { _userBoxCssClass = value; }
		}

		/// <summary>
		/// Uses the same scheme as DevicesBoxID, so ID "loc" gives "loc_user".
		/// </summary>
		public string UserBoxID {
			get { return string.Format("{0}_user", ID); }
		}

		public string UserBoxLabel {
			get { return _userBoxLabel; }
			set { _userBoxLabel = value; }
		}

		public string UserBoxSize {
			get { return _userBoxSize; }
			set { _userBoxSize = value; }
		}

		public string UserBoxStyle {
			get { return _userBoxStyle; }
			set { _userBoxStyle = value; }
		}

		public string UserBoxValue {
			get { return _userBoxValue; }
			set { _userBoxValue = value; }
		}

		/// <summary>
		/// HtmlTextWriter gathers the attributes from AddAttribute calls and attaches them all to
		/// the next RenderBeginTag. Each group of attributes below must therefore be added just
		/// before the tag it belongs to.
		/// </summary>
		protected override void Render(HtmlTextWriter writer) {

			// An empty label writes no text; a non-empty one is written as is, followed by a
			// non-breaking space.
			if (this.UserBoxLabel.Length > 0) {
				writer.Write(this.UserBoxLabel + "&nbsp;");
			}

			if (this.UserBoxCssClass.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Class, this.UserBoxCssClass);
			}

			if (this.UserBoxStyle.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Style, this.UserBoxStyle);
			}

			if (this.UserBoxSize.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Size, this.UserBoxSize);
			}

			// The box is read-only so the user cannot type into it. Its value comes from
			// UserBoxValue on the server or is set by the client script.
			writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
			writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.UserBoxValue);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.UserBoxID);
			// The name equals the id, so on postback the submitted value is keyed by UserBoxID.
			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UserBoxID);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			writer.Write("&nbsp;&nbsp;");

			if (this.DevicesBoxLabel.Length > 0) {
				writer.Write(this.DevicesBoxLabel + "&nbsp;");
			}

			if (this.DevicesBoxCssClass.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Class, this.DevicesBoxCssClass);
			}

			if (this.DevicesBoxStyle.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Style, this.DevicesBoxStyle);
			}

			if (this.DevicesBoxSize.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Size, this.DevicesBoxSize);
			}

			writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
			writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.DevicesBoxValue);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.DevicesBoxID);
			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.DevicesBoxID);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			writer.Write("&nbsp;");

			string onClick, buttonText;
			// The booleans become lowercase JavaScript literals. With ID "loc" and the default
			// flags this yields pkr_showRemoteUserLocator('loc_user', 'loc_devices', false,
			// true);.
			onClick = string.Format("pkr_showRemoteUserLocator('{0}', '{1}', {2}, {3});", UserBoxID, DevicesBoxID, this.AutoRefresh.ToString().ToLower(), this.ShowMethodChooser.ToString().ToLower());
			// Title, class, style and onclick are queued before the branch, so they land on
			// whichever element the branch renders.
			if (this.ButtonTip.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Title, this.ButtonTip);
			}

			if (this.ButtonCssClass.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);
			}

			if (this.ButtonStyle.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);
			}

			writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onClick);

			// A non-empty ButtonImage renders an image input with that source instead of a text
			// button.
			if (this.ButtonImage.Length > 0) {
				writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ButtonImage);
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
				writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
			} else {
				buttonText = this.ButtonText;
				// A null or empty ButtonText falls back to the localized default, so the button
				// never renders without a caption.
				if (buttonText == null || buttonText.Length == 0) {
					buttonText = this._defaultButtonText;
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
				writer.RenderBeginTag(HtmlTextWriterTag.Button);
				writer.Write(buttonText);
				writer.RenderEndTag();
			}
		}
	}
}
