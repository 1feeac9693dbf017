using System;
using System.Collections;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiFramework.Types
{
	/// <summary>
	/// One object as the console knows it across extensions: every managed object with the same
	/// global object identifier.
	/// </summary>
	[Serializable]
	public class GlobalObject : IGlobalObject
	{
		private readonly string m_globalObjectIdentifier;
		private readonly CollectionOfICmo m_cmos = new CollectionOfICmo();

		public GlobalObject(string globalObjectIdentifier)
		{
			m_globalObjectIdentifier = globalObjectIdentifier;
		}

		public string GlobalObjectIdentifier
		{
			get { return m_globalObjectIdentifier; }
		}

		public CollectionOfICmo Cmos
		{
			get { return m_cmos; }
		}
	}

	/// <summary>
	/// A typed collection of global objects.
	/// </summary>
	[Serializable]
	public class CollectionOfIGlobalObject : CollectionBase
	{
		public IGlobalObject this[int index]
		{
			get { return (IGlobalObject)List[index]; }
			set { List[index] = value; }
		}

		public int Add(IGlobalObject item) { return List.Add(item); }
		public bool Contains(IGlobalObject item) { return List.Contains(item); }
	}

	/// <summary>
	/// An extension registered with the console.
	/// </summary>
	public class ExtensionInfo
	{
		private readonly ICmiExtension m_extension;

		public ExtensionInfo(ICmiExtension extension)
		{
			m_extension = extension;
		}

		public ICmiExtension Extension
		{
			get { return m_extension; }
		}
	}
}
