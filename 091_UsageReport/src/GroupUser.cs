using System;

using Obrotro.CMI.CmiInterface;

namespace UsageReport
{
	/// <summary>
	/// represents a static object as data for scce user/group picking
	/// </summary>
	[Serializable]
	public class GroupUser : IIdentity, ICloneable
	{
		private string userName;

		/// <summary>
		/// Holds a name only. ID and ObjectPickerName are always null, and the object always
		/// reports itself as a user, never a group.
		/// </summary>
		public GroupUser(string userName)
		{
			this.userName = userName;
		}

		#region IIdentity members

		public string ObjectPickerName
		{
			get { return null; } // no corresponding entries in GPO
		}

		public bool IsUser
		{
			get { return true; }
		}
		
		public string ID
		{
			get { return null; }
		}

		public string Name
		{
			get { return userName; }
		}

		public bool IsGroup
		{
			get { return false; }
		}

		public int IconIndex
		{
			get { return 0; }
		}

		#endregion
		#region ICloneable members

		public object Clone()
		{
			// Returns this instance rather than a copy. The name is set only in the constructor.
			return this;
		}

		#endregion
	}
}
