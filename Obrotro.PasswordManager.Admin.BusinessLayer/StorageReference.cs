using System;
using System.IO;
using System.Xml;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;

namespace Obrotro.PasswordManager.Admin.BusinessLayer
{
	/// <summary>
	/// Where the application definitions are kept.
	/// </summary>
	public interface IStorageReference
	{
		/// <summary>The folder of the data store.</summary>
		string Location { get; }

		/// <summary>True when Location holds a data store.</summary>
		bool Exists();

		/// <summary>
		/// Makes Location a data store, when it is not one yet.
		/// </summary>
		void Create();
	}

	/// <summary>
	/// A data store in a folder: DataStore.xml marks it and holds its data version, and the
	/// definitions are XML files in its Applications and Templates folders. It takes the place of
	/// the directory service store, which can't be had here.
	/// </summary>
	[Serializable]
	public class StorageReference : IStorageReference
	{
		/// <summary>Data version this tool reads and writes.</summary>
		public const int DataVersion = 1;
		internal const string MarkerFile = "DataStore.xml";

		private readonly string location;

		public StorageReference(string location)
		{
			this.location = Path.GetFullPath(location);
		}

		public string Location
		{
			get { return location; }
		}

		public bool Exists()
		{
			return File.Exists(Path.Combine(location, MarkerFile));
		}

		public void Create()
		{
			if (Exists())
				return;
			Directory.CreateDirectory(location);
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("DataStore");
			root.SetAttribute("version", DataVersion.ToString());
			doc.AppendChild(root);
			doc.Save(Path.Combine(location, MarkerFile));
		}

		/// <summary>
		/// The folder of one kind of definition. Throws EntityNotFoundException when there is no
		/// data store and DataVersionException when the store is of another data version.
		/// </summary>
		internal static string Folder(IStorageReference sRef, string kind)
		{
			string marker = Path.Combine(sRef.Location, MarkerFile);
			if (!File.Exists(marker))
				throw new EntityNotFoundException("EntityNotFound.DataStore");
			XmlDocument doc = new XmlDocument();
			doc.Load(marker);
			if (doc.DocumentElement.GetAttribute("version") != DataVersion.ToString())
				throw new DataVersionException();
			string folder = Path.Combine(sRef.Location, kind);
			Directory.CreateDirectory(folder);
			return folder;
		}
	}
}
