/*
 * Holds one worker configuration record in plain fields behind get/set properties, with no
 * validation or behaviour of its own.
 */
using System;


namespace Obrotro.ObtaNo.Loader
{
	public class WorkerConfig
	{
		private int _WorkerConfigID;
		private int _WorkerID;
		private int _Flags;
		private int _Enabled;
		private String _Name;
		private String _MinVersion;
		private String _MaxVersion;
		private String _Description;

		/// <summary>
		/// Leaves the integers at zero and the strings null until a caller sets them.
		/// </summary>
		public WorkerConfig( )
		{
		}

		public Int32 WorkerConfigID
		{
			get { return _WorkerConfigID; }
			set { _WorkerConfigID = value; }
		}
		public Int32 WorkerID
		{
			get { return _WorkerID; }
			set { _WorkerID = value; }
		}
		public Int32 Flags
		{
			get { return _Flags; }
			set { _Flags = value; }
		}
		/// <summary>
		/// An integer rather than a bool, so any value passes through unchanged.
		/// </summary>
		public Int32 Enabled
		{
			get { return _Enabled; }
			set { _Enabled = value; }
		}
		public String Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public String Description
		{
			get { return _Description; }
			set { _Description = value; }
		}
		/// <summary>
		/// Kept as raw strings; nothing here compares or checks versions.
		/// </summary>
		public String MinVersion
		{
			get { return _MinVersion; }
			set { _MinVersion = value; }
		}
		public String MaxVersion
		{
			get { return _MaxVersion; }
			set { _MaxVersion = value; }
		}
	}
}
