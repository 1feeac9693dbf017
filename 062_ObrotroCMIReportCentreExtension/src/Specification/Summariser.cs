using System;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentreExtension.UI.ValueEditing;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Dissemination;
using DescriptionAttribute = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute;

namespace Obrotro.CMI.ReportCentreExtension.Specification
{
	/// <summary>
	/// Writes a ReportSpecification to an ISummaryFormatter as a fixed run of sections. Subclasses
	/// override single steps to drop or change one section without touching the others.
	/// </summary>
	internal class Summariser
	{
        #region Fields
		/// <summary>
		/// The specification for which a summary should be generated.
		/// </summary>
		protected ReportSpecification m_Specification;
        #endregion

        #region Construction
        // private zero-paramater constructor to prevent default values of which we know nothing.
		private Summariser ()
		{}

		/// <summary> Instantiate an Object Of Type Summariser.
		/// </summary>
		/// <param name="spec">the spec to be generated.</param>
		/// <exception cref="ArgumentNullException">if the spec is null.</exception>

		public Summariser (ReportSpecification spec)
		{
			// Every summarising step reads m_Specification, so a null spec is rejected here rather
			// than at the first step.
			if (spec == null)
			{
				throw new ArgumentNullException();
			}
			m_Specification = spec;
		}
        #endregion

        #region Public Methods
		/// <summary> Generate a summary of the specification.
		/// </summary>
		/// <param name="formatter">the formatter used to generate the summary.</param>
		public virtual void Summarise(ISummaryFormatter formatter)
		{
			// Begin and End bracket the whole summary. Sections come out in this order: report
			// type, details, arguments, publishing.
			formatter.BeginSummary();

			SummariseIdentity(formatter);
			SummariseDetails(formatter);
			SummariseArguments(formatter);
            SummariseDissemination(formatter);
			
			formatter.EndSummary();
		}

        #endregion

        #region Protected Methods
		/// <summary>
		/// Summarises the report type of the specification.
		/// </summary>
		/// <param name="formatter">the formatter to which the details should be output.</param>
		protected virtual void SummariseIdentity(ISummaryFormatter formatter)
		{
			formatter.BeginSection(LocalisedString.Load ("ReportCentre_Global_", "$SpecDetailsSummary_ReportTypeName"));
			formatter.AddEntry(m_Specification.ReportTypeName);
			formatter.EndSection();
		}

		/// <summary>
		/// Summarises the name and description of the specification.
		/// </summary>
		/// <param name="formatter">the formatter to which the details should be output.</param>
		protected virtual void SummariseDetails(ISummaryFormatter formatter)
		{
			formatter.BeginSection(LocalisedString.Load("ReportCentre_Global_", "$SpecDetailsSummary_Details"));

			// Name
			formatter.AddEntry(LocalisedString.Load("ReportCentre_Global_", "$SpecDetailsSummary_Name"), m_Specification.Name);

			// Description
			string entryCaption = LocalisedString.Load("ReportCentre_Global_", "$SpecDetailsSummary_Description");
			// A description holding only whitespace counts as empty and is shown as the "no
			// description" text.
			if(m_Specification.Description.Trim().Equals(String.Empty))
			{	
			    formatter.AddEntry(entryCaption, LocalisedString.Load("ReportCentre_Global_", "$SpecDetailsSummary_NoDescription"));
			}
			else
			{
				// Only CRLF is split on. Each line becomes its own entry, and only the first
				// carries the caption. For example, "a\r\nb" gives ("Description", "a") and then
				// ("", "b").
				string[] desc = Regex.Split(m_Specification.Description, "\r\n");

				foreach(string descLine in desc)
				{
					formatter.AddEntry(entryCaption, descLine);
					entryCaption = String.Empty;
				}
			}

			// Last Modified
			if(m_Specification.LastModified.Ticks > 0)
				formatter.AddEntry(LocalisedString.Load("ReportCentre_Global_", "$SpecDetailsSummary_LastModified"), m_Specification.LastModified.ToString());

         formatter.EndSection();
		}

		/// <summary>
		/// Summarises the arguments passed of the specification.
		/// </summary>
		/// <param name="formatter">the formatter to which the details should be output.</param>
		protected virtual void SummariseArguments(ISummaryFormatter formatter)
		{
			// Keys are category descriptors and values are lists of PropertyInfo. Each category
			// becomes one section, titled from the descriptor's type.
			IDictionary props = (new ReportTypePageMarshaller(m_Specification.ReportType)).CategorisedProperties;
			
			foreach(ICategoryDescriptor key in props.Keys)
			{
				formatter.BeginSection(DescriptionAttribute.GetLocalisedName(key.GetType()));

				foreach(PropertyInfo property in props[key] as ArrayList)
				{
					Summarise(formatter, property);
				}

				formatter.EndSection();
			}
		}

		/// <summary>
		/// Summarises the value of an individual report type property.
		/// </summary>
		/// <param name="formatter">the formatter to which the details should be output.</param>
		/// <param name="property">the property to summarised.</param>
		protected virtual void Summarise(ISummaryFormatter formatter, PropertyInfo property)
		{
			// Object selections, including subclasses, are listed object by object instead of
			// going through a type converter.
			if(property.PropertyType.Equals(typeof(Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSelection)) || property.PropertyType.IsSubclassOf(typeof(Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSelection)))
			{
				SummariseObjectSelection(formatter, property);
				return;
			}

			// The descriptor is looked up by the reflected property's name, so both must refer to
			// the same property of the report type instance.
			GlobalisedProperty gProp = new GlobalisedProperty(TypeDescriptor.GetProperties(m_Specification.ReportType)[property.Name]);
			
			object value = property.GetValue(m_Specification.ReportType, null);

			// The specification goes into the converter context so a converter can read it while
			// formatting the value.
			TypeDescriptorContext context = new TypeDescriptorContext(null, m_Specification, gProp);

			// If the converter returns something other than a string, this gives null and the
			// entry shows no value.
			string localisedValue = gProp.Converter.ConvertTo(context, null, value, typeof(string)) as string;
			formatter.AddEntry(DescriptionAttribute.GetLocalisedName(property), localisedValue);
		}

		protected virtual void SummariseObjectSelection(ISummaryFormatter formatter, PropertyInfo property)
		{
			ObjectSelection selection = property.GetValue(m_Specification.ReportType, null) as ObjectSelection;

			string caption = DescriptionAttribute.GetLocalisedName(property);

				// A null or empty selection adds no entry at all, not even the caption.
				if(null != selection && selection.Selection.Length > 0)
				{
					foreach(SelectedObject obj in selection.Selection)
					{
						formatter.AddEntry(caption, FormatSelectedObjectName(property, selection, obj)); 
						// The caption is only on the first row, so the other objects line up under
						// it.
						caption = string.Empty;
					}
				}
		}
		/// <summary>
		/// Returns the object's path relative to the selection scope, or without its first segment
		/// when there is no scope. For example, scope "Root/Sales" and object "Root/Sales/East"
		/// give "East". With no scope, "Root/Sales/East" gives "Sales/East". A name with no "/"
		/// gives IndexOf -1, so Substring(0) keeps it whole.
		/// </summary>
		private string FormatSelectedObjectName(PropertyInfo prop, ObjectSelection sel, SelectedObject obj)
		{
			string name = "";
			if(null != sel.Scope)
			{
				name = obj.FullName.Replace(sel.Scope.FullName + "/", "");
			}
			else
			{
				name = obj.FullName.Substring(obj.FullName.IndexOf("/") + 1);
			}

			// Passing false reads only attributes declared directly on this property.
			object[] attributes = prop.GetCustomAttributes(typeof(FilteredTypeAttribute), false);

			// if the target attribute doesn't allow polymorphism, then show the type name of the individual object
			if(attributes.Length > 0)
			{
				// get the declared type of the object
				string typeName = obj.TypeName;
				bool displayType = false;
				
				foreach(FilteredTypeAttribute tAttribute in attributes)
				{
					if(tAttribute.TypeName == typeName)
					{
						displayType = true;
						break;
					}
				}

				// The localised type name is appended only when the object's type matches none of
				// the filtered type names, e.g. "East (Region)". An empty localised name appends
				// nothing.
				if(!displayType && obj.LocalisedName.Length > 0)
					name += " (" + obj.LocalisedName + ")";
			}
			return name;
		}
		/// <summary>
		/// Summarises the dissemination settings of the specification.
		/// </summary>
		/// <param name="formatter">the formatter to which the details should be output.</param>
		protected virtual void SummariseDissemination(ISummaryFormatter formatter)
		{
			formatter.BeginSection(LocalisedString.Load("ReportCentre_Specification_", "$PublishingDetails"));

			// With publishing switched off, a single entry says so and no table is written.
			if(!m_Specification.Disseminate)
			{
				formatter.AddEntry(LocalisedString.Load("ReportCentre_Specification_", "$NoPublishing"));
				formatter.EndSection();
				return;
			}
			else
			{	
				// Three column headers. Each disseminator then adds one row: format directory
				// name, method name and the arguments' text.
				string formatHeader  = LocalisedString.Load("ReportCentre_Specification_", "$FormatColumnHeader");
				string methodHeader  = LocalisedString.Load("ReportCentre_Specification_", "$MethodColumnHeader");
				string argumentName  = LocalisedString.Load("ReportCentre_Specification_", "$ArgumentsColumnHeader");
				
				// Column headings
				formatter.BeginTable(formatHeader, methodHeader, argumentName);
				
				// Load entries to the table
				foreach(Disseminator disseminator in m_Specification.Disseminators)
					formatter.AddEntry(disseminator.Format.DirectoryName, disseminator.Method.LocalisedName, disseminator.Arguments.ToString());

				formatter.EndTable();
			}

			formatter.EndSection();
		}

		#endregion
	}
}
