/*
 * Event data for the start of an installer action: the name, description and start time that
 * MessageProcessor parses from an action-start message. Name and description go through
 * Utilities.CheckArgument, and the time is stored as given.
 */
using System;
namespace ZalmeLio.WindowsInstaller
{
	public sealed class InstallerActionStartEventArgs : InstallerEventArgs
	{
		public InstallerActionStartEventArgs(string name, string description, DateTime startTime)
		{
			Utilities.CheckArgument(name, "name");
			Utilities.CheckArgument(description, "description");
			this._name = name;
			this._description = description;
			this._startTime = startTime;
		}
		public string Name
		{
			get
			{
				return this._name;
			}
		}
		public string Description
		{
			get
			{
				return this._description;
			}
		}
		public DateTime StartTime
		{
			get
			{
				return this._startTime;
			}
		}
		private string _name;
		private string _description;
		private DateTime _startTime;
	}
}
