namespace Obrotro.CMI.WIExt.Forms
{
	using System;
	using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Drawing;
	using Obrotro.CMI.WIExt.WIForms;
	using Obrotro.CMI.WIExt.Resources;


	[UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
	[UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AcceptButton)]
	public partial class WizardBase : WizardDialog
	{
		private bool m_RequiresConfirmation;

		private SortedList<Enum, PageBase> m_AllPagesList = new SortedList<Enum,PageBase>();

		/// <summary>
		/// Initializes a new instance of the <see cref="WizardBase"/> class.
		/// </summary>
		public WizardBase()
			: base()
		{
			InitializeComponent();

			PictureBox logoPictureBox = FindControl<PictureBox>(this.Controls, "u_logoPictureBox");

			if (logoPictureBox != null)
			{
				logoPictureBox.Image = IconLibrary.GetImage(IconLibrary.ImageID.LogoBlackDots);
			}
		}

		internal SortedList<Enum, PageBase> AllPagesList
		{
			get { return m_AllPagesList; }
			set { m_AllPagesList = value; }
		}

		internal bool RequiresConfirmation
		{
			get { return m_RequiresConfirmation; }
			set { m_RequiresConfirmation = value; }
		}
	}
}
