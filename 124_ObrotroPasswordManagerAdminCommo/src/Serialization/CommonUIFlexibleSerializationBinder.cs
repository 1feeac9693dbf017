using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Obrotro.PasswordManager.Admin.CommonUI.Serialization
{
	/// <summary>
	/// Reads state persisted by another version of an assembly: a type of the assembly whose simple
	/// name matches is bound to the loaded version (given by its full name); other types bind as
	/// they were written.
	/// </summary>
	public class CommonUIFlexibleSerializationBinder : SerializationBinder
	{
		private readonly string assemblyFullName;
		private readonly string assemblySimpleName;

		public CommonUIFlexibleSerializationBinder(string assemblyFullName)
		{
			this.assemblyFullName = assemblyFullName;
			this.assemblySimpleName = new AssemblyName(assemblyFullName).Name;
		}

		public override Type BindToType(string assemblyName, string typeName)
		{
			string target = new AssemblyName(assemblyName).Name == assemblySimpleName ? assemblyFullName : assemblyName;
			return Type.GetType(typeName + ", " + target, true);
		}
	}
}
