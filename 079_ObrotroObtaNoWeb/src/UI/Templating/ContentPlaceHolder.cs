using System.Web.UI;
using System.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI.Templating {
	/// <summary>
	/// Used by a template to placehold an area for content. It is essentially a <see cref="PlaceHolder"/>.
	/// </summary>
	public class ContentPlaceHolder : PlaceHolder, INamingContainer {
		/// <summary>
		/// As a naming container it prefixes the IDs of content placed here, keeping them unique
		/// within the template.
		/// </summary>
		public ContentPlaceHolder() { }
	}
}
