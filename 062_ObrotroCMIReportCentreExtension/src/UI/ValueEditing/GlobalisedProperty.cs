/*
 * Wraps a PropertyDescriptor so that its display name and description come from the localised text
 * of the reflected property behind it, while reading, writing, resetting, conversion, editing and
 * change events all pass unchanged to the wrapped descriptor. Each call to DisplayName or
 * Description looks up the PropertyInfo afresh by the descriptor's name on its component type. If
 * no public property of that name is found, the wrapped descriptor's own name and description are
 * used, so descriptors not backed by a real property still show text.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using DescriptionAttribute = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute;

namespace Obrotro.CMI.ReportCentreExtension.UI.ValueEditing
{
	/// <summary>
	/// A property of a report type as the editors show it: the name and description come from
	/// the report type's own localised strings (its DescriptionAttribute); everything else is
	/// the wrapped property's.
	/// </summary>
	internal class GlobalisedProperty : PropertyDescriptor
	{
		private PropertyDescriptor m_Inner;

		/// <summary>
		/// Passing inner to the base copies its name and attributes, so what this class does not
		/// override still matches the wrapped property.
		/// </summary>
		public GlobalisedProperty( PropertyDescriptor inner ) : base( inner )
		{
			m_Inner = inner;
		}

		/// <summary>
		/// Null when ComponentType has no public property with this name; looked up on every read,
		/// not cached.
		/// </summary>
		private PropertyInfo Member
		{
			get { return m_Inner.ComponentType.GetProperty( m_Inner.Name ); }
		}

		public override string DisplayName
		{
			get
			{
				PropertyInfo member = Member;
				// For example, a descriptor of a property that exists only at run time gets no
				// PropertyInfo here, so the wrapped descriptor's own DisplayName is shown.
				return member == null ? m_Inner.DisplayName : DescriptionAttribute.GetLocalisedName( member );
			}
		}

		public override string Description
		{
			get
			{
				PropertyInfo member = Member;
				return member == null ? m_Inner.Description : DescriptionAttribute.GetLocalisedDescription( member );
			}
		}

		public override Type ComponentType { get { return m_Inner.ComponentType; } }
		public override bool IsReadOnly { get { return m_Inner.IsReadOnly; } }
		public override Type PropertyType { get { return m_Inner.PropertyType; } }
		public override TypeConverter Converter { get { return m_Inner.Converter; } }
		public override bool CanResetValue( object component ) { return m_Inner.CanResetValue( component ); }
		public override object GetValue( object component ) { return m_Inner.GetValue( component ); }
		public override void ResetValue( object component ) { m_Inner.ResetValue( component ); }
		public override void SetValue( object component, object value ) { m_Inner.SetValue( component, value ); }
		public override bool ShouldSerializeValue( object component ) { return m_Inner.ShouldSerializeValue( component ); }
		/// <summary>
		/// Keeps the wrapped property's editor, so wrapping changes only the text shown, never how
		/// a value is edited.
		/// </summary>
		public override object GetEditor( Type editorBaseType ) { return m_Inner.GetEditor( editorBaseType ); }

		public override void AddValueChanged( object component, EventHandler handler )
		{
			m_Inner.AddValueChanged( component, handler );
		}

		public override void RemoveValueChanged( object component, EventHandler handler )
		{
			m_Inner.RemoveValueChanged( component, handler );
		}
	}
}
