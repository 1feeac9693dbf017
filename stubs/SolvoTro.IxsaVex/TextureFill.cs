// Stand-in for the texture fills of the SolvoTro.IxsaVex charting library: the brush that tiles an
// image file over an area, for Background's Image and Texture fills.
using System.Drawing;
using System.IO;

namespace SolvoTro.IxsaVex.TextureFill
{
	public sealed class TextureFillBrush
	{
		/// <summary>A brush tiling the image; null when no file is named or it does not exist.</summary>
		public static Brush FromFile(string file)
		{
			if (file == null || file.Length == 0 || !File.Exists(file)) { return null; }
			return new TextureBrush(Image.FromFile(file));
		}
	}
}
