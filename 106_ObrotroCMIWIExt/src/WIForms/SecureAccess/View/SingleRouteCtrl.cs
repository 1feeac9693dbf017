/*
 * Displays one route as a description label, a route icon whose look follows an enabled flag, and
 * an optional default checkmark. It also keeps the control's accessible name in step with the
 * label and the default state.
 */
using UITests.Support;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.View
{
	[UITestsIgnoreClass(IgnoreCategory.TabOrder)]
	public partial class SingleRouteCtrl : System.Windows.Forms.UserControl
	{
		#region Constructors
		public SingleRouteCtrl()
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region Properties
		[Description("Description of route")]
		[Category("Appearance")]
		[Localizable(true)]
		public string LabelText
		{
			get
			{
				return u_RouteDescLabel.Text;
			}
			set
			{
				u_RouteDescLabel.Text = value;
			}
		}

		/// <summary>
		/// Only stored; the route icon is fetched from it when RouteEnabled is set, so set ImageID
		/// first, since a later change does not redraw u_Route.
		/// </summary>
		public IconLibrary.ImageID ImageID
		{
			get
			{
				return m_ImageID;
			}
			set
			{
				m_ImageID = value;
			}
		}

		public bool RouteEnabled
		{
			get
			{
				return m_RouteEnabled;
			}
			set
			{
				m_RouteEnabled = value;
				// IconLibrary.GetImage receives the enabled flag, so the same ImageID can yield
				// different pictures for enabled and disabled routes.
				u_Route.Image = IconLibrary.GetImage(m_ImageID, value);
			}
		}

		public bool Default
		{
			get
			{
				return m_Default;
			}
			set
			{
				m_Default = value;
				IconLibrary.ImageID checkmarkID = IconLibrary.ImageID.DefaultCheckmark;
				if (value)
				{
					u_DefaultPicture.Image = IconLibrary.GetImage(checkmarkID);
				}
				else
				{
					u_DefaultPicture.Image = null;
				}
				// The accessible name is rebuilt only here, so it reflects the label text as it
				// was when Default was last assigned.
				MaintainAccessibility();
			}
		}
		#endregion

		#region local functions
		private void MaintainAccessibility()
		{
			this.AccessibleName = UIStringsHelper.TrimAccessibleName(u_RouteDescLabel.Text);
			// When Default is true the name becomes the trimmed label text, two spaces, then the
			// localized default-access-method string; otherwise it is the trimmed label text
			// alone.
			if (Default)
			{
				string defaultText = Localizer.Load("WIForms_", "$SecureAccessView_DefaultAccessMethod");
				this.AccessibleName = this.AccessibleName + "  " + defaultText;
			}
		}
		#endregion

		#region Member variables
		private IconLibrary.ImageID m_ImageID;
		private bool m_Default;
		private bool m_RouteEnabled;
		#endregion
	}
}
