using System.Web.UI;
using Obrotro.ObtaNo.Web.UI;

namespace Obrotro.ObtaNo.Web.UI.Templating {
	/// <summary>
	/// Base for all page templates.
	/// </summary>
	public abstract class PageTemplateBase : CoreUserControl {
		/// <summary>
		/// Content placeholder where page content is placed.
		/// </summary>
		public abstract ContentPlaceHolder InnerContents { get; }

		/// <summary>
		/// Set by ContentBase when it loads this template, giving the template a link back to the
		/// content that owns it.
		/// </summary>
		ContentBase _content;

		/// <summary>
		/// The content to be held by the template.
		/// </summary>
		public ContentBase Content {
			get { return _content; }
			set { _content = value; }
		}
	}
}
