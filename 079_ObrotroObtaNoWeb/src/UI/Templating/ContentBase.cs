/*
 * Wraps page content in a template user control. Child controls parsed from markup are held back,
 * then moved into the template's InnerContents placeholder once the template at TemplatePath is
 * loaded.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;

namespace Obrotro.ObtaNo.Web.UI.Templating {
	[ParseChildren(false)]
	public abstract class ContentBase : Control {
		ArrayList _controlList = new ArrayList();

		PageTemplateBase _template;
		bool _templateLoaded;
		string _templatePath;

		/// <summary>
		/// The path for the content's template.
		/// </summary>
		public string TemplatePath {
			get { return _templatePath; }
			set {
				// TemplatePath can be set only once. If the control is already on a page the
				// template is built at once; otherwise OnInit builds it.
				if (_templateLoaded) {
					throw new HttpException("The page template cannot be set more than once.");
				}
				_templatePath = value;
				_templateLoaded = true;
				if (Page != null) {
					CreateChildControls();
				}
			}
		}

		/// <summary>
		/// With ParseChildren(false), parsed children arrive here and are stored instead of being
		/// added to Controls.
		/// </summary>
		protected override void AddParsedSubObject(object obj) {
			_controlList.Add(obj);
		}

		protected override void CreateChildControls() {
			// Runs at most once, and only after TemplatePath has been set.
			if (!_templateLoaded || ChildControlsCreated) {
				return;
			}
			_template = (PageTemplateBase)Page.LoadControl(_templatePath);
			_template.ID = "_PageTemplate";
			_template.Content = this;
			_template.EnableViewState = EnableViewState;

			// Without an InnerContents placeholder, the parsed controls are not added anywhere.
			if (_template.InnerContents != null) {
				foreach (object obj in _controlList) {
					Control control = (Control)obj;
					_template.InnerContents.Controls.Add(control);
				}
			}

			Controls.Add(_template);
			ChildControlsCreated = true;
		}

		protected override void OnInit(EventArgs e) {
			base.OnInit(e);
			CreateChildControls();
		}
	}
}
