namespace Obrotro.CMI.DWExtension
{
	/// <summary>
	/// Values are implicit and start at 0 with Unknown, so reordering members changes their
	/// numbers.
	/// </summary>
	public enum CpsVersion
	{
		// Version can not be determined or has been improperly implemented
		Unknown,

		// Farm does not have a Resource Management component
		NoRM,

		// Farm version is older than MFVER_HUDSON (3.0)
		PreHudson,

		// Farm version is MFVER_HUDSON (3.0) 
		Hudson,

		// Farm version is MFVER_COLORADO (4.0)
		Colorado,

		// Farm version is ObrotroVER_OHIO (5.0)
		Ohio
	};
} // end namespace Obrotro.CMI.DWExtension
