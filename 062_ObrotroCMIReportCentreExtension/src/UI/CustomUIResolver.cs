/*
 * Maps editable object types to the UserControl types that edit them, with one map per registered
 * assembly plus a default map built from this assembly. Each resolver scans its assembly's
 * exported classes once, in its constructor. Add and Remove maintain the static assembly table.
 * Resolve uses the entry for the type's own assembly and falls back to the defaults only when that
 * assembly was never added.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentreExtension.UI
{
	/// <summary>
	/// Resolves the user interface control type used to edit a type or property.
	/// </summary>
	internal class CustomUIResolver
	{
		static CustomUIResolver c_Defaults;
		static System.Collections.Hashtable c_AssemblyMap;

		private CustomUIResolver() : this(Assembly.GetExecutingAssembly()) 
		{}

		private Hashtable m_UIMap = new Hashtable();

		/// <summary>
		/// The map is built by indexer assignment, so when two classes claim the same editable
		/// type, the later one in export order wins.
		/// </summary>
		private CustomUIResolver(Assembly ass)
		{
			if (ass == null)
				throw new ArgumentNullException();

			foreach (Type type in ass.GetExportedTypes())
			{
				// Ignore non-class types
				if (!type.IsClass)
					continue;
				// First check looks for a custom UI attribute on the Type
				object[] attrs = type.GetCustomAttributes(typeof(CustomUIAttribute), false);
				// A class marked with CustomUIAttribute maps itself to the named UI type; continue
				// skips the DefaultUIAttribute check even when that UI type is rejected.
				if (attrs.Length > 0)
				{
					CustomUIAttribute attr = (CustomUIAttribute)attrs[0];
					Type ui = attr.UIType;
					if (IsValidUIType(type, attr, ui))
						m_UIMap[type] = ui;
					continue;
				}
				// Second check looks for default UI attribute on the Type
				attrs = type.GetCustomAttributes(typeof(DefaultUIAttribute), false);
				// DefaultUIAttribute works the other way round: it marks a UI class and names the
				// type that class edits.
				if (attrs.Length > 0)
				{
					DefaultUIAttribute attr = (DefaultUIAttribute)attrs[0];
					Type edit = attr.EditableType;
					if (IsValidUIType(edit, attr, type))
						m_UIMap[((DefaultUIAttribute)attrs[0]).EditableType] = type;
				}
			}
		}

		private bool IsValidUIType(Type type, Attribute attr, Type uiType)
		{
			// A UI type must derive from UserControl and implement ICustomUI, which is found by
			// its full interface name.
			if (!uiType.IsSubclassOf(typeof(UserControl)))
				return false;

			if (uiType.GetInterface("Obrotro.CMI.ReportCentre.Interface.CustomUI.ICustomUI") == null)
				return false;

			return true;
		}

		public Type GetAt(Type editableType)
		{
			return (Type)m_UIMap[editableType];
		}

		// Static-Interface

		public static void Add(Assembly ass)
		{
			c_AssemblyMap[ass] = new CustomUIResolver(ass);
		}

		public static void Remove(Assembly ass)
		{
			c_AssemblyMap.Remove(ass);
		}

		/// <summary>
		/// Get Type editable UI user interface.
		/// </summary>
		/// <param name="editableType">The object type that has a UI implementation</param>
		/// <returns>The Type of the UI control</returns>
		public static Type Resolve(Type editableType)
		{						
			// A Hashtable miss gives null; an assembly that was added but has no entry for the
			// type gives null without trying the defaults.
			CustomUIResolver r = (CustomUIResolver)c_AssemblyMap[editableType.Assembly];
			if (r == null)
				r = c_Defaults;
			if (r != null)
				return r.GetAt(editableType);
			return null;
		}

		/// <summary>
		/// Get Property editable UI user interface.
		/// </summary>
		/// <param name="prop">The object property (that has a UI implementation) to edit.</param>
		public static Type Resolve(PropertyInfo prop)
		{
			// A CustomUIAttribute on the property wins, and its UI type is returned without the
			// UserControl and ICustomUI checks; otherwise the property's type is resolved.
			object[] attrs = prop.GetCustomAttributes(typeof(CustomUIAttribute), false);
			if (attrs.Length > 0)
				return ((CustomUIAttribute)attrs[0]).UIType;
			else
				return Resolve(prop.PropertyType);
		}

		static CustomUIResolver()
		{
			// Runs before any static member is first used and builds the default resolver from
			// this assembly.
			if (c_AssemblyMap == null)			
				c_AssemblyMap = new Hashtable();
			if (c_Defaults == null)			
				c_Defaults = new CustomUIResolver();
		}



	}
}
