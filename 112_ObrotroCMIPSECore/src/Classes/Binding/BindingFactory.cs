using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Interfaces;


namespace Obrotro.CMI.PSE.Core.Classes.Binding
{
	/// <summary>
	/// This class is used to create all the bindings
	/// It supplies different overloads for CheckBox, UpDown, DropDown, and RadioButton bindings
	/// </summary>

	public static class BindingFactory
	{
		#region Simple Text Box Creation
		/// <summary>
		/// The main method to create a binding
		/// Allows you to specify the data bound class, data bound property, control to bind, and the propert to bind to
		/// </summary>
		/// <param name="boundType"></param>
		/// <param name="boundPropertyName"></param>
		/// <param name="viewControl"></param>
		/// <param name="viewPropertyName"></param>
		/// <returns></returns>
		public static IBinding CreateInstance(System.Type boundType, string boundPropertyName, 
			System.Windows.Forms.Control viewControl, string viewPropertyName)
		{
			// Plain binding with no default value and no master controller, so a disabled control
			// writes nothing.
			return BindingSimpleData.CreateInstance(boundType, boundPropertyName, 
				viewControl, viewPropertyName);
		}

		/// <summary>
		/// The main method to create a binding
		/// Allows you to specify the data bound class, data bound property, control to bind, and the propert to bind to
		/// And a default value
		/// </summary>
		/// <param name="boundType"></param>
		/// <param name="boundPropertyName"></param>
		/// <param name="viewControl"></param>
		/// <param name="viewPropertyName"></param>
		/// <returns></returns>
		public static IBinding CreateInstance(System.Type boundType, string boundPropertyName, 
			System.Windows.Forms.Control viewControl, string viewPropertyName, 
			object defaultValue, UIControllerNode masterController)
		{
			// defaultValue is written while the control is disabled. When the stored value equals
			// it, the view is not refreshed and masterController, if not null, gets EnableChildren
			// set to false.
			return BindingSimpleData.CreateInstance(boundType, boundPropertyName, 
				viewControl, viewPropertyName, defaultValue, masterController);
		}
		#endregion

		#region Simple Radio Button Creation
		/// <summary>
		/// Creates the most basic form of a radio button group
		/// Needs the class binding type, the binding property, the collection of control and the collection of binding values
		/// There must be the same number of radio buttons as bindings
		/// </summary>
		/// <param name="boundType"></param>
		/// <param name="boundPropertyName"></param>
		/// <param name="viewSources"></param>
		/// <param name="dataSourceValues"></param>
		/// <returns></returns>
		public static IBinding CreateInstance(System.Type boundType, string boundPropertyName, 
			RadioButton[] viewSources, object[] dataSourceValues)
		{
			// Needs at least two buttons and exactly one value per button, in the same order;
			// otherwise an ArgumentException is thrown.
			return BindingRadioButton.CreateInstance(boundType, boundPropertyName, 
				viewSources, dataSourceValues);
		}
		#endregion

		#region Extended Simple Radio Button Control Creation
		/// <summary>
		/// Creates the most basic form of a radio button group
		/// Needs the class binding type, the binding property, the collection of control and the collection of binding values
		/// There must be the same number of radio buttons as bindings
		/// Also needs an extra object for the default value
		/// </summary>
		/// <param name="boundType"></param>
		/// <param name="boundPropertyName"></param>
		/// <param name="viewSources"></param>
		/// <param name="dataSourceValues"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static IBinding CreateInstance(System.Type boundType, string boundPropertyName, 
			RadioButton[] viewSources, object[] dataSourceValues, object defaultValue)
		{
			// defaultValue is written while the selected button is disabled, and on the first
			// update a stored value matching no button but equal to it unchecks the current
			// button.
			return BindingRadioButton.CreateInstance(boundType, boundPropertyName, 
				viewSources, dataSourceValues, defaultValue);
		}
		#endregion

		#region Check Box Control Creation
		/// <summary>
		/// Creates a binding for a CheckBox control
		/// </summary>
		/// <param name="boundType"></param>
		/// <param name="boundPropertyName"></param>
		/// <param name="checkBox"></param>
		/// <param name="checkedValue"></param>
		/// <param name="unCheckedValued"></param>
		/// <param name="use"></param>
		/// <returns></returns>
		public static IBinding CreateInstance(System.Type boundType, string boundPropertyName, 
			CheckBox checkBox, object checkedValue, object unCheckedValued, WhenDisabledUse use)
		{
			// use picks what a disabled box writes: the checked value, the unchecked value, or
			// nothing at all for DefaultValue.
			return BindingCheckBox.CreateInstance(boundType, boundPropertyName, checkBox, 
				checkedValue, unCheckedValued, use);
		}
		#endregion

		#region Up Down Numeric Control Creation
		/// <summary>
		/// Creates a binding for a NumericUpDown control
		/// Normally used to bind the box to a numeric value
		/// </summary>
		/// <param name="boundType"></param>
		/// <param name="boundPropertyName"></param>
		/// <param name="viewControl"></param>
		/// <returns></returns>
		public static IBinding CreateInstance(System.Type boundType, string boundPropertyName, 
			System.Windows.Forms.NumericUpDown viewControl)
		{
			// Binds the Value property and names TextChanged as the change event for the numeric
			// box.
			return BindingSimpleData.CreateInstance(boundType, boundPropertyName, 
				viewControl, "Value", "TextChanged");
		}

		/// <summary>
		/// Creates a binding for a NumericUpDown control
		/// Normally used to bind the box to a numeric value
		/// </summary>
		/// <param name="boundType"></param>
		/// <param name="boundPropertyName"></param>
		/// <param name="viewControl"></param>
		/// <returns></returns>
		public static IBinding CreateInstance(System.Type boundType, string boundPropertyName, 
			System.Windows.Forms.NumericUpDown viewControl, object defaultValue,
			UIControllerNode masterController)
		{
			// Same as above, with the disabled default and master controller rules of the
			// default-value text overload.
			return BindingSimpleData.CreateInstance(boundType, boundPropertyName, 
				viewControl, "Value", "TextChanged", defaultValue, masterController);
		}
		#endregion
	}
}
