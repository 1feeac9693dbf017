/*
 * Main framed content whose OnBodyLoad getter always wraps the configured script in a
 * reload-guarded call to the top frame's load handler.
 */
using System;
using System.Web.UI;

namespace Obrotro.ObtaNo.Web.UI.Templating {
	public class MainContent : FramedContentBase {
		const string _loader = "if (!g_bReloading) {{ top.fmContent_onLoad({0});{1} }}";

		bool _allowCompany;

		public bool AllowCompany {
			get { return _allowCompany; }
			set { _allowCompany = value; }
		}

		bool _checkRSConfig = true;

		public bool CheckRSConfig {
			get { return _checkRSConfig; }
			set { _checkRSConfig = value; }
		}

		bool _checkCLSConfig = true;

		public bool CheckCLSConfig {
			get { return _checkCLSConfig; }
			set { _checkCLSConfig = value; }
		}

		public override string OnBodyLoad {
			// With AllowCompany true and base value "init();", this returns "if (!g_bReloading) {
			// top.fmContent_onLoad(true);init(); }". The doubled braces in _loader produce literal
			// braces.
			get { return string.Format(_loader, AllowCompany.ToString().ToLower(), base.OnBodyLoad); }
			set { base.OnBodyLoad = value; }
		}
	}
}
