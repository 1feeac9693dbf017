namespace Obrotro.PasswordManager.Admin.BusinessLayer
{
	/// <summary>
	/// What a store operation is doing when it reports progress.
	/// </summary>
	public enum ProgressType
	{
		Reading,
		Creating,
		Updating,
		Renaming,
		Copying,
		Deleting
	}

	/// <summary>
	/// One progress report: the item being worked on and how many items the operation has.
	/// </summary>
	public interface IProgressNotification
	{
		ProgressType Type { get; }
		string CurrentItemName { get; }
		int TotalItems { get; }
	}

	public delegate void UpdateProgress(IProgressNotification notification);

	internal class ProgressNotification : IProgressNotification
	{
		private readonly ProgressType type;
		private readonly string currentItemName;
		private readonly int totalItems;

		internal ProgressNotification(ProgressType type, string currentItemName, int totalItems)
		{
			this.type = type;
			this.currentItemName = currentItemName;
			this.totalItems = totalItems;
		}

		public ProgressType Type { get { return type; } }
		public string CurrentItemName { get { return currentItemName; } }
		public int TotalItems { get { return totalItems; } }

		internal static void Report(UpdateProgress progress, ProgressType type, string item, int total)
		{
			if (progress != null)
				progress(new ProgressNotification(type, item, total));
		}
	}
}
