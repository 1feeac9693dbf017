namespace Obrotro.CMI.DWExtension.COM
{
	// Description of the change type
	enum EventType 
	{
		/// <summary>
		/// Values are explicit. None is 4, so default(EventType) is Add.
		/// </summary>
		Add = 0,
		Delete = 1,
		Move = 2,
		Update = 3,
		None = 4
	}
}
