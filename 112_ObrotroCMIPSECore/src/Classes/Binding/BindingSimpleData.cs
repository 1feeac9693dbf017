/*
 * Binds any named property of a Control to a data property, optionally with a default value and a
 * master controller. The factory overloads feed two constructors; when no event name is given,
 * null is passed. View setup registers the control and its default, builds a BindingInfo for the
 * property and event, hooks value-change handling and the enabled-change hook. A disabled control
 * writes the default value to the data. Data equal to the default leaves the view alone and
 * disables the master controller's children.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Interfaces;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.Classes.Binding
{
	/// <summary>
	/// Summary description for BindingSimpleData.
	/// </summary>
	/// 
	internal class BindingSimpleData: BindingBase
	{
		internal static BindingSimpleData CreateInstance(System.Type dataSourceType, 
			string dataPropertyName, Control viewControl, string viewPropertyName)
		{
			// With no event name, BindingInfo receives null as the change event for the property.
			return new BindingSimpleData(dataSourceType, dataPropertyName, viewControl,
				viewPropertyName, null);
		}

		internal static BindingSimpleData CreateInstance(System.Type dataSourceType, 
			string dataPropertyName, Control viewControl, string viewPropertyName,
			object defaultValue, Obrotro.CMI.PSE.Core.Classes.UIController.UIControllerNode masterController)
		{
			// The event argument is null here too; only the default value and the master
			// controller are added.
			return new BindingSimpleData(dataSourceType, dataPropertyName, viewControl, 
				viewPropertyName, null, defaultValue, masterController);
		}


		internal static BindingSimpleData CreateInstance(System.Type dataSourceType, 
			string dataPropertyName, Control viewControl, string viewPropertyName,
			string eventProperty)
		{
			return new BindingSimpleData(dataSourceType, dataPropertyName, viewControl, 
				viewPropertyName, eventProperty);
		}

		internal static BindingSimpleData CreateInstance(System.Type dataSourceType, 
			string dataPropertyName, Control viewControl, string viewPropertyName,
			string eventProperty, object defaultValue,
			Obrotro.CMI.PSE.Core.Classes.UIController.UIControllerNode masterController)
		{
			return new BindingSimpleData(dataSourceType, dataPropertyName, viewControl, 
				viewPropertyName, eventProperty, defaultValue, masterController);
		}

		#region Constructors

		protected BindingSimpleData(System.Type dataSourceType, 
			string dataPropertyName, Control viewControl, string viewPropertyName,
			string eventProperty) : 
			base(AutoSync.BothWays)
		{
			InitializeDataSource(dataSourceType, dataPropertyName);
			InitializeViewSource(viewControl, viewPropertyName, eventProperty);
		}

		/// <summary>
		/// The default and master controller go to the base before either side is set up, so
		/// HasDefaultValue and MasterController are available from the first update.
		/// </summary>
		protected BindingSimpleData(System.Type dataSourceType, 
			string dataPropertyName, Control viewControl, string viewPropertyName,
			string eventProperty, object defaultValue, Obrotro.CMI.PSE.Core.Classes.UIController.UIControllerNode masterController) : 
			base(AutoSync.BothWays, defaultValue, masterController)
		{
			InitializeDataSource(dataSourceType, dataPropertyName);
			InitializeViewSource(viewControl, viewPropertyName, eventProperty);
		}

		#endregion

		public override void ReleaseBinding()
		{
			ViewBinding.ValueChanged -= new EventHandler(ViewSource_OnValueChanged);
			base.ReleaseBinding();
		}

		/// <summary>
		/// The control is registered and its default captured before the BindingInfo is built. The
		/// ValueChanged handler attached here is the one ReleaseBinding removes.
		/// </summary>
		protected void InitializeViewSource(Control viewControl, string boundPropertyName, string eventProperty)
		{
			InitializeViewSource(viewControl);
			//Control to return to its default value
			InitializeDefaultValue(viewControl);
			ViewBinding = new BindingBase.BindingInfo(viewControl.GetType(), 
				boundPropertyName, eventProperty, true);
			ViewBinding.ValueChanged += new EventHandler(ViewSource_OnValueChanged);
			ViewBinding.Object = viewControl;
			HookEnabledChanged(viewControl);
		}

		/// <summary>
		/// An enabled control writes its current property value, flagged false. A disabled one
		/// writes DefaultValue, flagged true, only if a default exists; otherwise the data is left
		/// unchanged.
		/// </summary>
		protected override void UpdateDataSourceValue(UpdateValueDelegate updateValue)
		{
			//
			// Update because the control allows updates OR NOT (is enabled/disabled)
			//
			Control ctrl = (Control) ViewBinding.Object;
			if (ctrl.Enabled)
			{
				updateValue(ViewBinding.Value, false);
			}
			else
			{
				if (HasDefaultValue)
				{
					updateValue(DefaultValue, true);
				}
			}
		}

		protected override void UpdateViewSourceValue(UpdateValueDelegate updateValue)
		{
			Control ctrl = (Control) ViewBinding.Object;
			// object.Equals handles a null data value without throwing. Example with default 0:
			// data 0 leaves the view untouched and sets EnableChildren to false. Data 5 on an
			// enabled control shows 5.
			if (HasDefaultValue && object.Equals(DataBinding.Value, this.DefaultValue))
			{
				if(MasterController != null)
				{
					MasterController.EnableChildren = false;
				}
			}
			else if (InitialUpdate || ctrl.Enabled) 
			{
				updateValue(DataBinding.Value, false);
			}
		}
	}
}
