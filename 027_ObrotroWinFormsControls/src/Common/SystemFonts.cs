using System.Drawing;

namespace Obrotro.WinFormsControls
{
	/// <summary>
	/// The icon-title font of the system, which the console's links, headings and task lists use
	/// in its plain, bold and underlined forms. Each is made once and shared.
	/// </summary>
	public static class SystemFonts
	{
		private static Font s_iconFont;
		private static Font s_boldIconFont;
		private static Font s_underlinedIconFont;

		public static Font IconFont
		{
			get
			{
				if (s_iconFont == null)
				{
					s_iconFont = System.Drawing.SystemFonts.IconTitleFont ?? System.Windows.Forms.Control.DefaultFont;
				}
				return s_iconFont;
			}
		}

		public static Font BoldIconFont
		{
			get
			{
				if (s_boldIconFont == null)
				{
					s_boldIconFont = new Font(IconFont, IconFont.Style | FontStyle.Bold);
				}
				return s_boldIconFont;
			}
		}

		public static Font UnderlinedIconFont
		{
			get
			{
				if (s_underlinedIconFont == null)
				{
					s_underlinedIconFont = new Font(IconFont, IconFont.Style | FontStyle.Underline);
				}
				return s_underlinedIconFont;
			}
		}
	}
}
