using System.Drawing;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	/// <summary>
	/// A text colour offered by the rich text toolbar's colour list, shown with its name.
	/// Automatic is the text box's own default text colour.
	/// </summary>
	public class NamedColour
	{
		public static readonly NamedColour Black = new NamedColour("Black", Color.Black);
		public static readonly NamedColour Maroon = new NamedColour("Maroon", Color.Maroon);
		public static readonly NamedColour Green = new NamedColour("Green", Color.Green);
		public static readonly NamedColour Olive = new NamedColour("Olive", Color.Olive);
		public static readonly NamedColour Navy = new NamedColour("Navy", Color.Navy);
		public static readonly NamedColour Purple = new NamedColour("Purple", Color.Purple);
		public static readonly NamedColour Teal = new NamedColour("Teal", Color.Teal);
		public static readonly NamedColour Gray = new NamedColour("Gray", Color.Gray);
		public static readonly NamedColour Silver = new NamedColour("Silver", Color.Silver);
		public static readonly NamedColour Red = new NamedColour("Red", Color.Red);
		public static readonly NamedColour Lime = new NamedColour("Lime", Color.Lime);
		public static readonly NamedColour Yellow = new NamedColour("Yellow", Color.Yellow);
		public static readonly NamedColour Blue = new NamedColour("Blue", Color.Blue);
		public static readonly NamedColour Fuchsia = new NamedColour("Fuchsia", Color.Fuchsia);
		public static readonly NamedColour Aqua = new NamedColour("Aqua", Color.Aqua);
		public static readonly NamedColour White = new NamedColour("White", Color.White);
		public static readonly NamedColour Automatic = new NamedColour("Automatic", SystemColors.WindowText);

		private readonly string m_name;
		private readonly Color m_colour;

		public NamedColour(string name, Color colour)
		{
			m_name = name;
			m_colour = colour;
		}

		public string Name
		{
			get { return m_name; }
		}

		public Color Colour
		{
			get { return m_colour; }
		}

		public override string ToString()
		{
			return m_name;
		}
	}
}
