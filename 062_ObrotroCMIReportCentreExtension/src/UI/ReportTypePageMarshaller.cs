using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;

namespace Obrotro.CMI.ReportCentreExtension.UI
{
	/// <summary>
	/// Turns a report type's public properties into wizard pages, one page per category, with the
	/// pages ordered by CategorySorter.
	/// </summary>
	public class ReportTypePageMarshaller
	{
		Type m_Type;
		SortedList m_CategoryMap;
		SortedList m_CategorisedProperties;
		Obrotro.CMI.ReportCentre.Interface.IReportType m_Object;

		public ReportTypePageMarshaller(Obrotro.CMI.ReportCentre.Interface.IReportType reportType)
		{
			m_Object = reportType;
			m_Type = reportType.GetType();
		}

		public ReportTypePageMarshaller(Type type)
		{
			if (type == null)
				throw new ArgumentNullException();
			
			// The type must implement IReportType, derive from UserControl and have a public
			// parameterless constructor. The instance created here is the object that every page
			// edits.
			if (type.GetInterface("Obrotro.CMI.ReportCentre.Interface.IReportType") == null)
				throw new ArgumentException();

			if (!type.IsSubclassOf(typeof(UserControl)))
				throw new ArgumentException();

			ConstructorInfo ctor = type.GetConstructor(Type.EmptyTypes);
			if (ctor == null)
				throw new ArgumentException();
			object o = ctor.Invoke(null);
			if (o == null)
				throw new ArgumentException();
	
			m_Object = o as IReportType;
			if (m_Object == null)
				throw new ArgumentException();

			m_Type = type;
			m_CategoryMap = null;
			m_CategorisedProperties = null;
		}

		/// <summary>
		/// Returns a list of top level report type pages. Does not include custom pages for subreports, 
		/// which require more specific calls to cutomise. These pages are not normally displayed by the UI
		/// because they will be a tab sheet. They may be accessed for scripting purposes.
		/// </summary>
		public Control[] Pages
		{
			get
			{
				try
				{
					// Pages are built on the first call and cached, so later calls return the same
					// controls.
					if (m_CategoryMap == null)
						GetPages();
					// The pages are returned in category order
					return (Control[])new ArrayList(m_CategoryMap.Values).ToArray(typeof(Control));
				}
				catch (System.IO.FileNotFoundException) { }
				catch (TypeInitializationException) { }

				// If a page's assembly cannot be loaded or a type initialiser fails, the getter
				// returns null instead of throwing.
				return null;
			}
		}

		/// <summary>
		/// Returns a mapping between a category descriptor and a list of properties that belong in that category.
		/// </summary>
		/// <remarks>
		/// The collection is sorted by the order the category occurs in the report. The collection of properties is
		/// sorted by argument ordinal.
		/// </remarks>
		public IDictionary CategorisedProperties
		{
			get
			{
				if (m_CategorisedProperties == null)
					GetProperties();
				return m_CategorisedProperties;
			}
		}

		/// <summary>
		/// Instatiates an custom UI and marshals various out of date references.
		/// </summary>
		/// <param name="uiType">The type to instantiate.</param>
		/// <returns>A <see cref="ICustomUI"/> U.I. and a <see cref="UserControl"/>.</returns>
		Control CreateUI(Type uiType)
		{ 
			ConstructorInfo ctor = uiType.GetConstructor(Type.EmptyTypes);
			if (ctor == null)
				throw new InvalidOperationException();

			Control control = (Control)ctor.Invoke(null);
			ICustomUI custom = control as ICustomUI;
			if (custom == null)
				throw new InvalidOperationException();

			// Only the object is assigned here; no property is given to the custom UI.
			custom.EditableObject = m_Object;

			return control;
		}

		#region Static
		/// <summary>
		/// Describes the criteria for describing whether a property is visible or not and therefore 
		/// steppable by the content wizard.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="criteria"></param>
		/// <returns></returns>
		static bool IncludeProperty(MemberInfo info, object criteria)
		{
			// A member passes only if it is a property that AutoGenerateUIAttribute marks visible,
			// and IReportType declares no property with the same name and type. This keeps the
			// interface's own members out of the wizard.
			PropertyInfo property = info as PropertyInfo;

			// Can only use propeteries
			if (property == null)
				return false;

			// Can only include properties and control them through the wizard UI
			if (!Obrotro.CMI.ReportCentre.Interface.CustomUI.AutoGenerateUIAttribute.IsVisible(property))
				return false;

			// Exclude properties of all paritcular interfaces by that name, and not only of that interface
			if (typeof(IReportType).GetProperty(property.Name, property.PropertyType) != null)
				return false;

			return true;
		}
		#endregion
		#region Internal Methods

		/// <summary>
		/// Marshals property information into step UI, and organises it by category. Useful for creating a catalogue of steps 
		/// before instantiating a UI.    
		/// </summary>
		private void GetPages()
		{
			m_CategoryMap = new SortedList(new Obrotro.CMI.ReportCentre.Interface.CategorySorter());

			// A resolved custom UI replaces the per-property layout entirely: a single page is
			// created under DefaultCategory.
			Type customType = CustomUIResolver.Resolve(m_Type);
			if (customType != null)
			{
				// Put the default ones in here for scripting purposes
				m_CategoryMap[new DefaultCategory()] = CreateUI(customType);
				return;
			}

			GetProperties();
			foreach (ICategoryDescriptor category in m_CategorisedProperties.Keys)
			{
				ArrayList properties = m_CategorisedProperties[category] as ArrayList;

				// Enumerate through the categories. If they have a type hint for a custom UI, use them. Otherwise,
				// use the default page.
				if (category is ICustomUI)
				{
					// Step is a custom page or the category is a custom page. Multiple steps with the same custom page
					// will not occur normally.
					ICustomUI custom = category as ICustomUI;
					// The object is set before the property, so a ControlBase can build its
					// descriptor as soon as the property is set. Only the first property, which
					// has the lowest ordinal after sorting, is bound to the page.
					custom.EditableObject = m_Object;
					m_CategoryMap[category] = custom;
					custom.EditableProperty = properties[0] as PropertyInfo;
				}
				else
				{
					// Step is a standard step
					DefaultPage page = new DefaultPage();
					page.EditableObject = m_Object;
					m_CategoryMap[category] = page;
					page.Category = category;
					foreach (PropertyInfo step in properties)
						page.AddProperty(step);
				}
			}
		}

		/// <summary>
		/// Marshals and organises property information for use by UI, using <see cref="ArgumentCategoryAttribute"/>.
		/// </summary>
		private void GetProperties()
		{
			m_CategorisedProperties = new SortedList(new Obrotro.CMI.ReportCentre.Interface.CategorySorter());
			foreach (MemberInfo info in m_Type.FindMembers(MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance, new MemberFilter(IncludeProperty), null))
			{
				PropertyInfo property = (PropertyInfo)info;

				// Determine the category - this constructs a default category if there is no category
				Type category = typeof(DefaultCategory);
				// A property without ArgumentCategoryAttribute falls under DefaultCategory.
				if (Attribute.IsDefined(property, typeof(ArgumentCategoryAttribute), false))
					category = ((ArgumentCategoryAttribute)(property.GetCustomAttributes(typeof(ArgumentCategoryAttribute), false)[0])).Category;

				// Access to a category by type on the other hand can be resolved by type.
				ICategoryDescriptor descriptor = null;
				// Each category is instantiated separately, so an existing key is found by its
				// type. Exactly one descriptor instance is kept per category type.
				foreach (ICategoryDescriptor desc in m_CategorisedProperties.Keys)
				{
					if (desc.GetType() == category)
					{
						descriptor = desc;
						break;
					}
				}
				if (descriptor == null)
				{
					// A category type needs a public parameterless constructor. Without one,
					// GetConstructor returns null and Invoke throws.
					descriptor = (ICategoryDescriptor)category.GetConstructor(Type.EmptyTypes).Invoke(null);
					m_CategorisedProperties[descriptor] = new ArrayList();
				}

				(m_CategorisedProperties[descriptor] as ArrayList).Add(property);
			}

			// Sort the properties into order
			IComparer sorter = new ArgumentSorter();
			foreach (ArrayList properties in m_CategorisedProperties.Values)
				properties.Sort(sorter);
		}

		#endregion

		private class ArgumentSorter : IComparer
		{
			public int Compare(object x, object y)
			{
				// This is deliberately an integer comparison of the argument ordinals.
				int xOrdinal = ArgumentOrdinalAttribute.GetOrdinal(x as PropertyInfo);
				int yOrdinal = ArgumentOrdinalAttribute.GetOrdinal(y as PropertyInfo);
				// Equal ordinals compare as 0, and ArrayList.Sort is not stable, so the relative
				// order of properties with equal ordinals is not fixed.
				return xOrdinal.CompareTo(yOrdinal);
			}
		}
	}
}
