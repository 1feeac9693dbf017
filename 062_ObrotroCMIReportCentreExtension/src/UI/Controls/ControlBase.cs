using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;
using Obrotro.CMI.ReportCentreExtension.UI.ValueEditing;

namespace Obrotro.CMI.ReportCentreExtension.UI.Controls
{
	/// <summary>
	/// Base class for controls that edit a single property of a report type.
	/// </summary>
	public class ControlBase : System.Windows.Forms.UserControl, ICustomUI, ICategoryDescriptor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlBase"/> class.
		/// </summary>
		public ControlBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Names the control after the edited property when not in design mode.
		/// </summary>
		protected override void OnLoad(EventArgs args)
		{
			// Descriptor needs m_Object and m_Property, which the designer never sets.
			if (!DesignMode)
				Name = Descriptor.Name;

			base.OnLoad (args);
		}

		/// <summary>
		/// Sets or retrieves the value from the controlled property.
		/// </summary>
		protected virtual object Value
		{
			// Both accessors go through the property descriptor, so they need EditableObject and
			// EditableProperty to be set first.
			get { return Descriptor.GetValue(m_Object); }
			set { Descriptor.SetValue(m_Object, value); }
		}

		/// <summary>
		/// When overridden, this method should set the value of the controls to reflect the new change in value being passed in.
		/// This method is called automatically whenever the property value is externally changed.
		/// </summary>
		/// <param name="sender">The object, usually the report type, that is holding the property.</param>
		/// <param name="args">The event args that may hold more information. These are usually not useful.</param>
		protected virtual void OnValueChanged(object sender, EventArgs args)
		{
		}

		/// <summary>
		/// Retreives an inital value if the property has not yet been set. This method attempts to create an instance of the 
		/// property type if it has not yet been initialised. If the type is a string, an empty string will be created for it.
		/// </summary>
		/// <returns>A new object of the same type of the property, or the property value if it has already been set.</returns>
		protected virtual object GetInitialValue()
		{
			// The fallbacks are tried in order: the current value, then DefaultValueAttribute,
			// then an empty string for string properties, then a parameterless constructor, then a
			// constructor taking a string given "". If all of them fail, the result is null.
			object value = null;

			// First check if the value is already set, in which case we want to display that instead
			value = Descriptor.GetValue(m_Object);
			if (value != null)
				return value;

			// Second, check if a default value has been set for this property
			Attribute attribute = Descriptor.Attributes[typeof(DefaultValueAttribute)];
			if (attribute != null)
				return ((DefaultValueAttribute)attribute).Value;

			// Third, check if the property is a string, in which case create an empty string
			if (Descriptor.PropertyType.Equals(typeof(string)))
				value = "";
			else // Attempt to create a new instance of whatever the property type is
			{
				try
				{
					// Activator throws MissingMethodException when there is no public
					// parameterless constructor, and the catch below then tries a constructor that
					// takes a string.
					value = Activator.CreateInstance(Descriptor.PropertyType);
				}
				catch (MissingMethodException) // Attempt to use a constructor with string argument
				{
					ConstructorInfo stringctor = Descriptor.PropertyType.GetConstructor(new System.Type[] { typeof(string) });
					if (stringctor != null)
					{
						try
						{
							// If the string constructor fails, value stays null.
							value = stringctor.Invoke(new object[] { "" });
						}
						catch (MemberAccessException) { }
						catch (TargetInvocationException) { }
					}
				}
				catch (MemberAccessException) { }
			}

			return value;
		}

		/// <summary>
		/// A value of -1 means the ordinal has not been read yet, and it is reset whenever
		/// EditableProperty changes. A property without the attribute keeps -1, so the lookup
		/// repeats on every read.
		/// </summary>
		protected int m_Ordinal = -1;

		#region ICustomUI Members

		/// <summary>
		/// The order of the property in relation to other properties. Retrieved by the <see cref="ArgumentOrdinalAttribute"/>.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Order
		{
			get
			{
				if (m_Ordinal < 0)
				{
					ArgumentOrdinalAttribute ordinal = Descriptor.Attributes[typeof(ArgumentOrdinalAttribute)] as ArgumentOrdinalAttribute;
					if (ordinal != null)
						m_Ordinal = ordinal.Ordinal;
				}
				return m_Ordinal;
			}
		}

		/// <summary>
		/// Validates whether the control is valid for use according to the values of other properties in the content item.
		/// </summary>
		/// <param name="toValidate">The type that is being edited.</param>
		/// <returns>An error if validation fails, null if it passes.</returns>
		public ValidationError Validate(IReportType toValidate)
		{
			return null;
		}

		/// <summary>
		/// Invisible property that indicates to the controller what object the control holds, for two-way
		/// interactions beteen the control and the object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public IReportType EditableObject
		{
			set
			{
				// The descriptor is built once both the object and the property are known,
				// whichever one is set last.
				if (value == null)
					throw new ArgumentNullException();

				if (m_PropertyDescriptor != null && m_Object != null)
					m_PropertyDescriptor.RemoveValueChanged(m_Object, new System.EventHandler(OnValueChanged));

				m_Object = value;
				m_PropertyDescriptor = null;
				if (m_Property != null)
					CreateDescriptor();
			}
		}

		/// <summary>
		/// Invisible property that indicates to the controller which property the control holds, for two-way
		/// interactions between the control and the property.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public virtual PropertyInfo EditableProperty
		{
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				// The old descriptor is unhooked first, so changes to the previous property no
				// longer call OnValueChanged.
				if (m_PropertyDescriptor != null && m_Object != null)
					m_PropertyDescriptor.RemoveValueChanged(m_Object, new System.EventHandler(OnValueChanged));

				m_Property = value;
				// Clearing the descriptor makes CreateDescriptor build a new one for the new
				// property.
				m_PropertyDescriptor = null;
				if (m_Object != null)
					CreateDescriptor();
				m_Ordinal = -1;
			}
		}

		/// <summary>
		/// This event is invoked when navigation of the wizard by other controls may be required. A once-off
		/// navigation request may be made by invoking this delegate.
		/// </summary>
		public event NavigationHandler AllowNavigation
		{
			// Navigation requests are not supported; added handlers are discarded.
			add { }
			remove { }
		}

		/// <summary>
		/// Receives notification that the wizard page associated with this control is about to be activated.
		/// </summary>
		public void OnActivate()
		{
		}

		/// <summary>
		/// Constructs a controlled descriptor from the editable object and editable property, and adds invocation of 
		/// <see cref="OnValueChanged"/> when the property changes.
		/// </summary>
		private void CreateDescriptor()
		{
			if (m_PropertyDescriptor == null)
			{
				// The property is looked up by name among the object's type descriptor properties.
				// OnValueChanged is hooked once for each new descriptor.
				m_PropertyDescriptor = new GlobalisedProperty(TypeDescriptor.GetProperties(m_Object)[m_Property.Name]);
				m_PropertyDescriptor.AddValueChanged(m_Object, new System.EventHandler(OnValueChanged));
				Name = m_PropertyDescriptor.Name;
				// The control is disabled if the descriptor is read-only or carries
				// ReadOnly(true).
				Enabled = !m_PropertyDescriptor.IsReadOnly && !m_PropertyDescriptor.Attributes.Contains(ReadOnlyAttribute.Yes);
			}
		}

		/// <summary>
		/// Returns a <see cref="PropertyDescriptor"/> of the property being edited.
		/// </summary>
		protected PropertyDescriptor Descriptor
		{
			get
			{
				// The descriptor is created lazily on first use, which requires both
				// EditableObject and EditableProperty to be set.
				CreateDescriptor();
				return m_PropertyDescriptor;
			}
		}

		/// <summary>
		/// A localised description of the work being achieved by this control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Description { get { return m_PropertyDescriptor.Description; } }

		#endregion

		#region ICategoryDescriptor Members

		/// <summary>
		/// Returns the category this UI occurs under.
		/// </summary>
		public ICategoryDescriptor Category { get { return this; } }

		#endregion

		#region Member Variables
		/// <summary>
		/// The object being edited.
		/// </summary>
		protected object m_Object;

		/// <summary>
		/// The property being edited.
		/// </summary>
		protected PropertyInfo m_Property;

		/// <summary>
		/// This stays null until both the object and the property are set. Description reads it
		/// directly, without creating it.
		/// </summary>
		private PropertyDescriptor m_PropertyDescriptor = null;
		#endregion
	}

}
