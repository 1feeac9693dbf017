using System;
using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.ComInterop
{
	#region Interface : IFarmConnection

	/// <summary>
	/// COM representation for FarmConnection.  This interface
	/// is the primary means for accessing and modifying farm
	/// settings for controllers and workers.
	/// </summary>
	[ComVisible( true )]
	[Guid( "fad79304-b668-11d9-ad97-005056c00008" )]
	public interface IFarmConnection
	{
		#region Properties

		/// <summary>
		/// Flag to inidicate if the connection is currently open.
		/// </summary>
		bool IsOpen { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Open a farm connection with the specified server name.
		/// </summary>
		/// <param name="serverName">Address to a controllers to connect to.</param>
		void Open( string serverName );

		/// <summary>
		/// Open a farm connection to the local service.
		/// </summary>
		void OpenLocal();

		/// <summary>
		/// Close the connection.
		/// </summary>
		void Close();

		/// <summary>
		/// Retrive the object from the farm with the specified URL.
		/// </summary>
		/// <param name="key">URL. Example "MetaFrame/Controllers/CTX-A".
		/// </param>
		[return: MarshalAs( UnmanagedType.IDispatch )]
		object GetObject( string key );


		/// <summary>
		/// Retieve a FarmCollection of objects from the farm
		/// </summary>
		/// <param name="keys">List of URLs to retrieve from key.</param>
		/// <returns>FarmCollection object containing retrieved objects.</returns>
		[return: MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler" )]
		object GetObjects( IStringCollection keys );
        
		/// <summary>
		/// Returns a FarmCollection of objects from a specific type.
		/// </summary>
		/// <param name="type">Type of object to retrieve.  This uses
		/// the same format as third portion of the URLs.</param>
		/// <returns>FarmCollection object containing the objects.</returns>
		[return: MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler" )]
		object EnumObjects( string type );

		/// <summary>
		/// Create a new object in the farm.
		/// </summary>
		/// <param name="type">An object type.  This is the same format the enum type</param>
		[return: MarshalAs( UnmanagedType.IDispatch )]
		object CreateObject( string type );

		/// <summary>
		/// Factory method to create a FarmCollection of certaon type.  
		/// </summary>
		/// <param name="type">An object type from Obrotro.Win.ObrotroObjectType for example.</param>
		[return: MarshalAs( UnmanagedType.IDispatch )]
		object CreateCollection( string type );
        
        /// <summary>
        /// The accessors below reach a property by its name for late-bound callers. The interface
        /// is dual, so member order fixes the vtable slots, and reordering or inserting members
        /// breaks clients that bind early.
        /// </summary>
        string GetStringProp( string propertyName );
        void SetStringProp( string propertyName, string value );

		int GetInt32Prop( string propertyName );
		void SetInt32Prop( string propertyName, int value );

		/// <summary>
		/// 64-bit properties can only be read through this interface.
		/// </summary>
		long GetInt64Prop( string propertyName );

		bool GetBoolProp( string propertyName );
		void SetBoolProp( string propertyName, bool value );

		/// <summary>
		/// Values travel as VARIANTs, so any type COM can marshal that way may be passed.
		/// </summary>
		object GetVarProp( string propertyName );
		void SetVarProp( string propertyName, object value );

		/// <summary>
		/// Returns a typed interface, while GetInt32CollProp below returns a plain object.
		/// </summary>
		IStringCollection GetStringCollProp( string propertyName );


		object GetInt32CollProp( string propertyName );

		/// <summary>
		/// Nested objects and collections come back as COM interfaces rather than .NET classes.
		/// </summary>
		IPropertyObject GetObjectProp( string propertyName );

		IPropertyObjectCollection GetObjectCollProp( string propertyName );

		IValueCollection GetValueCollProp( string propertyName );

		/// <summary>
		/// A method is called by name. Because args is a params array, .NET callers can list
		/// arguments directly.
		/// </summary>
		object ExecMethod( string methodName, params object[ ] args );
        #endregion
	}

	#endregion

	#region Event Interface : IFarmConnectionEvents

	/// <summary>
	/// Managed interface (useful for .Net connections) to handle events from a farm.
	/// </summary>
	[Guid( "fad79312-b668-11d9-ad97-005056c00008" ), 
	InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
	public interface IFarmConnectionEvents
	{
		#region Events

		/// <summary>
		/// Occurs when farm connection is opened.  Source is the management connection object.
		/// </summary>
		void Opened( [MarshalAs( UnmanagedType.IDispatch )]object source, EventArgs args );

		/// <summary>
		/// Occurs when farm connection is closed. This occurs after a call to Close or after the final call to Unsubscribe. Source is the management connection object.
		/// </summary>
		void Closed( [MarshalAs( UnmanagedType.IDispatch )]object source, EventArgs args );

		/// <summary>
		/// Occurs after a connection for events has been established. Source is the management connection object.
		/// </summary>
		void EventsConnected( [MarshalAs( UnmanagedType.IDispatch )]object source, EventArgs args );

		/// <summary>
		/// Occurs after a connection for events has been lost.  Source is the management connection object.
		/// </summary>
		void EventsDisconnected( [MarshalAs( UnmanagedType.IDispatch )]object source, EventArgs args );

		/// <summary>
		/// Occurs when a new object has been added to the farm database.    The sender is the management connection object from the farm, and args contain information about the new object.
		/// </summary> 
		void ObjectAdded( [MarshalAs( UnmanagedType.IDispatch )]object source, Obrotro.CpsSdk.Events.ObjectAddedEventArgs args );

		/// <summary>
		/// Occurs when an object has been deleted from the farm database.   The sender is the management connection object from the farm, and args contain information about the deleted object.
		/// </summary>
		void ObjectDeleted( [MarshalAs( UnmanagedType.IDispatch )]object source, Obrotro.CpsSdk.Events.ObjectDeletedEventArgs args );

		/// <summary>
		/// Occurs when an object has been modified in such a way that affects higher level code. The sender is the management connection object from the farm, and args contain information about the modified object.
		/// </summary>
		void ObjectChanged( [MarshalAs( UnmanagedType.IDispatch )]object source, Obrotro.CpsSdk.Events.ObjectChangedEventArgs args );

		/// <summary>
		/// Occurs when an object has been moved between parent folders in the farm database.   The sender is the managent connection object from the farm, and args contain informaiton about the moved object.
		/// </summary>
		void ObjectMoved( [MarshalAs( UnmanagedType.IDispatch )]object source, Obrotro.CpsSdk.Events.ObjectMovedEventArgs args );

		#endregion
	}

	#endregion

	#region Event Dispatch Interface : IFarmConnectionEventsDispatch

	/// <summary>
	/// COM Dispatch interface (useful for VB connections) to handle events from a farm.
	/// </summary>
	[Guid( "fad79313-b668-11d9-ad97-005056c00008" )]
	[InterfaceType( ComInterfaceType.InterfaceIsIDispatch )]
	public interface IFarmConnectionEventsDispatch
	{
		#region Events

		/// <summary>
		/// Occurs when farm connection is opened.  Source is the management connection object.
		/// </summary>
		[DispId( 1 )]
		void Opened( object source, EventArgs args );

		/// <summary>
		/// Occurs when farm connection is closed. This occurs after a call to Close or after the final call to Unsubscribe. Source is the management connection object.
		/// </summary>
		[DispId( 2 )]
		void Closed( object source, EventArgs args );

		/// <summary>
		/// Occurs after a connection for events has been established. Source is the management connection object.
		/// </summary>
		[DispId( 3 )]
		void EventsConnected( object source, EventArgs args );

		/// <summary>
		/// Occurs after a connection for events has been lost.  Source is the management connection object.
		/// </summary>
		[DispId( 4 )]
		void EventsDisconnected( object source, EventArgs args );

		/// <summary>
		/// Occurs when a new object has been added to the farm database.    The sender is the management connection object from the farm, and args contain information about the new object.
		/// </summary> 
		[DispId( 5 )]
		void ObjectAdded( object source, Obrotro.CpsSdk.Events.ObjectAddedEventArgs args );

		/// <summary>
		/// Occurs when an object has been deleted from the farm database.   The sender is the management connection object from the farm, and args contain information about the deleted object.
		/// </summary>
		[DispId( 6 )]
		void ObjectDeleted( object source, Obrotro.CpsSdk.Events.ObjectDeletedEventArgs args );

		/// <summary>
		/// Occurs when an object has been modified in such a way that affects higher level code. The sender is the management connection object from the farm, and args contain information about the modified object.
		/// </summary>
		[DispId( 7 )]
		void ObjectChanged( object source, Obrotro.CpsSdk.Events.ObjectChangedEventArgs args );

		/// <summary>
		/// Occurs when an object has been moved between parent folders in the farm database.   The sender is the managent connection object from the farm, and args contain informaiton about the moved object.
		/// </summary>
		[DispId( 8 )]
		void ObjectMoved( object source, Obrotro.CpsSdk.Events.ObjectMovedEventArgs args );

		#endregion
	}

	#endregion
}
