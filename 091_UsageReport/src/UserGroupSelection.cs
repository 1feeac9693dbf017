using System;

using Obrotro.CMI.CmiInterface;

namespace UsageReport
{
	/// <summary>
	/// Represents a user/group selection
	/// </summary>
	[Serializable]
	public class UserGroupSelection
	{
		public UserGroupSelection(CollectionOfIIdentity selection, Boolean isWinNT)
		{
			this.selection = selection;
			this.isFirstTime = isFirstTime;
			this.isWinNT = isWinNT;
		}

		/// <summary>
		/// Default state is an empty selection with WinNT mode on.
		/// </summary>
		public UserGroupSelection()
		{
			this.selection = new CollectionOfIIdentity();
			this.isFirstTime = true;
			this.isWinNT = true;
		}

		/// <summary>
		/// User/Group selection
		/// </summary>
		public CollectionOfIIdentity Selection
		{
			get { return this.selection; }
			set { this.selection = value; }
		}
	
		/// <summary>
		/// In WinNT mode
		/// </summary>
		public Boolean IsWinNT
		{
			// Passed to the database query together with the selection.
			get { return this.isWinNT; }
			set { this.isWinNT = value; }
		}
	
		/// <summary>
		/// Convert data into printable format
		/// </summary>
		public override String ToString()
		{ 
			// Each name is preceded by a newline, so names "x" and "y" give "\nx\ny". An empty
			// selection gives "".
			String users = "";
			foreach (IIdentity i in this.selection)
				users += "\n" + i.Name;
			return users;
		}

		private CollectionOfIIdentity selection;
		private Boolean isFirstTime;
		private Boolean isWinNT;
	}
}
