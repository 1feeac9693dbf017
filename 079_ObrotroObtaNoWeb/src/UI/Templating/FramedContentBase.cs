using System.Web.UI;
using Obrotro.ObtaNo.Web;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.UI.Templating {
	/// <summary>
	/// Defines common properties for framed content, such as client-side code and CSS themeing properties.
	/// </summary>
	public abstract class FramedContentBase : ContentBase {
		/// <summary>
		/// Values are strings so they can be written out as given. The defaults are height "0" and
		/// width "780".
		/// </summary>
		const string _defaultBodyHeight = "0";
		const string _defaultBodyWidth = "780";
		/// <summary>
		/// This "black" default is also used for the body text color, not only for links.
		/// </summary>
		const string _defaultLinkColor = "black";

		string _bodyALinkColor = _defaultLinkColor;
		string _bodyHeight = _defaultBodyHeight;
		string _bodyLinkColor = _defaultLinkColor;
		string _bodyTextColor = _defaultLinkColor;
		string _bodyVLinkColor = _defaultLinkColor;
		string _bodyWidth = _defaultBodyWidth;

		/// <summary>
		/// DrillDownFrame and PopupDiv have no default and stay null until set.
		/// </summary>
		string _drilldownFrame;

		/// <summary>
		/// Starts empty rather than null so subclasses can format it into script.
		/// </summary>
		string _onBodyLoad = string.Empty;

		string _popupDiv;

		/// <summary>
		/// Active link color - CSS themeing property.
		/// </summary>
		public virtual string BodyALinkColor {
			get { return _bodyALinkColor; }
			set { _bodyALinkColor = value; }
		}

		/// <summary>
		/// Body height - CSS themeing property.
		/// </summary>
		public virtual string BodyHeight {
			get { return _bodyHeight; }
			set { _bodyHeight = value; }
		}

		/// <summary>
		/// Unvisited link color - CSS themeing property.
		/// </summary>
		public virtual string BodyLinkColor {
			get { return _bodyLinkColor; }
			set { _bodyLinkColor = value; }
		}

		/// <summary>
		/// Normal text color - CSS themeing property.
		/// </summary>
		public virtual string BodyTextColor {
			get { return _bodyTextColor; }
			set { _bodyTextColor = value; }
		}
		
		/// <summary>
		/// Visited link color - CSS themeing property.
		/// </summary>
		public virtual string BodyVLinkColor {
			get { return _bodyVLinkColor; }
			set { _bodyVLinkColor = value; }
		}

		/// <summary>
		/// Body width - CSS themeing property.
		/// </summary>
		public virtual string BodyWidth {
			get { return _bodyWidth; }
			set { _bodyWidth = value; }
		}

		/// <summary>
		/// Name of the frame to or from which target drilldowns load.
		/// </summary>
		public virtual string DrillDownFrame {
			get { return _drilldownFrame; }
			set { _drilldownFrame = value; }
		}

		/// <summary>
		/// Client-side code to be run when the content frame loads.
		/// </summary>
		public virtual string OnBodyLoad {
			get { return _onBodyLoad; }
			set { _onBodyLoad = value; }
		}

		/// <summary>
		/// ID of the pop-up div.
		/// </summary>
		public virtual string PopupDiv {
			get { return _popupDiv; }
			set { _popupDiv = value; }
		}
	}
}
