/*
 * Holds one file type association: a name, a description, and lists of extensions, MIME types and
 * executables. The three filling constructors take these from different sources: a COM file type
 * object, a native packager record or caller lists. The list setters wrap the value in a new
 * Collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MetaFrameCOM;

namespace NetRadePkg
{
	[CLSCompliant(true)]
	public class FtaData
	{
		string name;
		string description;
		Collection<string> extensions;
		Collection<string> mimeTypes;
		Collection<string> executables;

		private FtaData()
		{
		}

		public FtaData(IMetaFrameFileType3 ftaCom)
		{
			this.name = ftaCom.Name2;
			this.description = ftaCom.Description2;

			this.extensions = new Collection<string>();
			// Each COM property is cast to an object array, and each element is turned into a
			// string with ToString, keeping the same order.
			object[] extArray = (object[])ftaCom.Extensions2;
			for (int i = 0; i < extArray.Length; i++)
			{
				extensions.Add(extArray[i].ToString());
			}

			this.mimeTypes = new Collection<string>();
			object[] mimeArray = (object[])ftaCom.MimeTypes2;
			for (int i = 0; i < mimeArray.Length; i++)
			{
				mimeTypes.Add(mimeArray[i].ToString());
			}

			this.executables = new Collection<string>();
			object[] execArray = (object[])ftaCom.Executables2;
			for (int i = 0; i < execArray.Length; i++)
			{
				executables.Add(execArray[i].ToString());
			}
		}

		/// <summary>
		/// Copies a file type that the packager holds.
		/// </summary>
		internal unsafe FtaData(IntPtr ftaNative)
		{
			RadeFta fta = RadePackager.Fta((CRadePkgFta*)ftaNative.ToPointer());
			this.name = fta.Name;
			this.description = fta.Description;
			// Each list from the native record is copied into a new List before being wrapped, so
			// this object holds its own lists.
			this.extensions = new Collection<string>(new List<string>(fta.Extensions));
			this.mimeTypes = new Collection<string>(new List<string>(fta.MimeTypes));
			this.executables = new Collection<string>(new List<string>(fta.Executables));
		}

		public FtaData(string name, string description, IList<string> extensions, IList<string> mimeTypes, IList<string> executables)
		{
			this.name = name;
			this.description = description;
			// Collection<T> wraps the given list instead of copying it, so later changes to the
			// caller's list show through here, and the setters below behave the same way.
			this.extensions = new Collection<string>(extensions);
			this.mimeTypes = new Collection<string>(mimeTypes);
			this.executables = new Collection<string>(executables);
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}

		public Collection<string> Extensions
		{
			get
			{
				return this.extensions;
			}
			set
			{
				this.extensions = new Collection<string>(value);
			}
		}

		public Collection<string> MimeTypes
		{
			get
			{
				return this.mimeTypes;
			}
			set
			{
				this.mimeTypes = new Collection<string>(value);
			}
		}

		public Collection<string> Executables
		{
			get
			{
				return this.executables;
			}
			set
			{
				this.executables = new Collection<string>(value);
			}
		}
	}
}
