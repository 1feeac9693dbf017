using System;

namespace Obrotro.CpsSdk.Sessions
{
	/// <summary>
	/// Enum that specifies the icon shown in a message box.
	/// </summary>
	[Flags]
	public enum MsgBoxIconTypes
	{
		/// <summary>
		/// Use to display X illustrated in a circle
		/// </summary>
		Critical = 0x00000010, 
		/// <summary>
		/// Use to display a question mark illustrated in a circle
		/// </summary>
		Question = 0x00000020, 
		/// <summary>
		/// Use to display an exclamation mark illustrated in a yellow triangle
		/// </summary>
		Exclamation = 0x00000030, 
		/// <summary>
		/// Use to display letter i illustrated in a circle
		/// </summary>
		Information = 0x00000040,

		// The same values under the names that other versions of the farm extension use.
		IconInformation = Information
	} ;

	/// <summary>
	/// Enum that explains the connection state of session objects.
	/// </summary>
	public enum ConnectionState
	{
		/// <summary>
		/// Indicates the state of the session is unknown
		/// </summary>
		Unknown=0,
		/// <summary>
		/// Indicates that the session is active
		/// </summary>
		Active=1,
		/// <summary>
		/// Indicates that the session is connected
		/// </summary>
		Connected=2, 
		/// <summary>
		/// Indicates that the session is connecting
		/// </summary>
		Connecting=3, 
		/// <summary>
		/// Indicates that the session is shadowing
		/// </summary>
		Shadowing=4, 
		/// <summary>
		/// Indicates that the session is disconnected
		/// </summary>
		Disconnected=5, 
		/// <summary>
		/// Indicates that the session is idle
		/// </summary>
		Idle=6, 
		/// <summary>
		/// Indicates that the session is listening
		/// </summary>
		Listening=7,
		/// <summary>
		/// Indicates that the session is resetting
		/// </summary>
		Resetting=8,
		/// <summary>
		/// Indicates that the session is down
		/// </summary>
		Down=9,	
		/// <summary>
		/// Indicates that the session is initializing
		/// </summary>
		Init=10,
		/// <summary>
		/// Indicates that the session is stale
		/// </summary>
		Stale=11,
		/// <summary>
		/// Indicates that the session is licensed
		/// </summary>
		Licensed=12,
		/// <summary>
		/// Indicates that the session is unlicensed
		/// </summary>
		Unlicensed=13,
		/// <summary>
		/// Indicates that the session is reconnected
		/// </summary>
		Reconnected=14,

		// The same values under the names that other versions of the farm extension use.
		StateActive = Active,
		StateConnected = Connected,
		StateReserved3 = Connecting,
		ShadowConnected = Shadowing,
		StateDisconnected = Disconnected,
		StateListen = Listening,
		StateReset = Resetting,
		StateDown = Down,
		StateInit = Init,
		// A shadow session that ended counts as disconnected.
		ShadowDisconnected = Disconnected,

		// Names that other versions of the farm extension switch on beside one of the names above,
		// so each keeps its own value.
		StateReserved10 = 15
	}
}
