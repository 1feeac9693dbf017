/*
 * Declares a public four-value mode, whose default is None at zero.
 */
#pragma warning disable 1591

namespace SysaVo.ChartFX.GalleryObj
{
	public enum ExplodingMode
	{
		None,
		All,
		First,
		Last
	}
}
