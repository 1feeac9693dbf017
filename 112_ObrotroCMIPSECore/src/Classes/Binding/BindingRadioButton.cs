/*
 * Binds a group of radio buttons to one data property, with one data value per button. View setup
 * needs at least two buttons and exactly one value for each. It maps each button to its own
 * BindingInfo and makes one of them the current ViewBinding. When a button becomes checked, its
 * entry becomes current and the data source is updated. Going the other way, the entry whose value
 * equals the data is made current and checked. Subscribers to ViewSourceValueChanged are kept
 * privately and are called only after a click has updated the data.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Interfaces;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;


namespace Obrotro.CMI.PSE.Core.Classes.Binding
{
	/// <summary>
	/// Summary description for BindingRadioButton.
	/// </summary>
	internal class BindingRadioButton: BindingBase
	{
		/// <summary>
		/// Keys are the RadioButton instances and values are their BindingInfo entries. After
		/// setup, ViewBinding always refers to one of these entries.
		/// </summary>
		private System.Collections.IDictionary m_viewSources;

		private event EventHandler m_onViewChanged;

		#region Constructor for just RadioButtons

		internal static BindingRadioButton CreateInstance(System.Type boundType,
			string boundPropertyName,
			RadioButton[] viewSources, object[] dataSourceValues)
		{
			return new BindingRadioButton(boundType, boundPropertyName,
				viewSources, dataSourceValues);
		}

		internal static BindingRadioButton CreateInstance(System.Type boundType,
			string boundPropertyName,
			RadioButton[] viewSources, object[] dataSourceValues,
			object defaultValue)
		{
			return new BindingRadioButton(boundType, boundPropertyName,
				viewSources, dataSourceValues, defaultValue);
		}

		protected BindingRadioButton(System.Type boundType,string boundPropertyName,
			RadioButton[] viewSources, object[] dataSourceValues) : 
			base(AutoSync.BothWays)
		{
			InitializeDataSource(boundType, boundPropertyName);
			InitializeViewSource(viewSources, dataSourceValues);
		}

		/// <summary>
		/// Same as the constructor above, but it also passes a default value and no master
		/// controller to the base.
		/// </summary>
		protected BindingRadioButton(System.Type boundType,string boundPropertyName,
			RadioButton[] viewSources, object[] dataSourceValues, object defaultValue) : 
			base(AutoSync.BothWays, defaultValue, null)
		{
			InitializeDataSource(boundType, boundPropertyName);
			InitializeViewSource(viewSources, dataSourceValues);
		}

		#endregion

		#region event handler for tooltip

		/// <summary>
		/// Subscriptions go to the private event instead of the base, so handlers run only from
		/// OnValueChanged.
		/// </summary>
		public override event EventHandler ViewSourceValueChanged
		{
			add	{m_onViewChanged += value;}
			remove	{m_onViewChanged -= value;}
		}

		#endregion

		/// <summary>
		/// Each entry has its own handler attached, so each one is detached here.
		/// </summary>
		public override void ReleaseBinding()
		{
			foreach (BindingInfo binding in m_viewSources.Values)
			{
				binding.ValueChanged -= new EventHandler(RadioButton_OnValueChanged);
			}

			base.ReleaseBinding();
		}

		protected override void SyncFlagChanged(ref AutoSync syncFlag)
		{
			if (AutoSyncOn(AutoSync.DataOnLeave))
			{
				syncFlag = 
					(SyncFlag & ~AutoSync.DataOnLeave) | AutoSync.DataOnKeyStroke;

			}
		}

		protected override void UpdateDataSourceValue(UpdateValueDelegate updateValue)
		{
			// Only the current button writes, and only when it is checked. A disabled button
			// writes the default value, if there is one, flagged true.
			RadioButton theButton = (RadioButton) ViewBinding.Object;
			if (theButton.Enabled)
			{
				if (theButton.Checked)
					updateValue(ViewBinding.CheckedValue, false);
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
			object theValue = DataBinding.Value;

			bool foundValue = false;
			// The Hashtable has no fixed order, so if two buttons share a value, either one may be
			// picked.
			foreach(BindingInfo bindInfo in m_viewSources.Values)
			{
				if (bindInfo.CheckedValue.Equals(theValue))
				{
					ViewBinding = bindInfo;
					updateValue(true, false);
					foundValue = true;
					break;
				}
			}

			// If no button matches, the view changes only on the initial update, and only when the
			// data equals the default. In that case the current button is set unchecked.
			if(!foundValue && InitialUpdate)
			{
				if(HasDefaultValue)
				{
					if(object.Equals(DataBinding.Value, this.DefaultValue))
					{
						updateValue(false, true);
					}
				}
			}
		}

		private void InitializeViewSource(RadioButton[] viewSources, object[] dataSourceValues)
		{
			BindingInfo viewBinding = null;

			// Example: three buttons need exactly three values. One button or a null array is
			// rejected.
			if (viewSources == null || viewSources.GetLength(0) < 2)
				throw new ArgumentException("There must be at lest two RadioButtons", "viewSources");

			if (dataSourceValues == null || dataSourceValues.GetLength(0) != viewSources.GetLength(0))
				throw new ArgumentException("There must be a dataSourceValue for each RadioButton", "dataSourceValues");

			// The default value is taken from the first button only.
			InitializeDefaultValue(viewSources[0]);

			m_viewSources = new System.Collections.Hashtable(); 
			for(int i = 0; i < viewSources.GetLength(0); i++)
			{
				RadioButton button = viewSources[i];

				viewBinding = new BindingInfo(typeof(RadioButton), "Checked" , null, dataSourceValues[i]);
				viewBinding.Object = button;
				viewBinding.ValueChanged += new EventHandler(RadioButton_OnValueChanged);
				// Hashtable.Add throws if the same button appears twice in the array.
				m_viewSources.Add(button, viewBinding);

				// If several buttons start checked, the last one becomes current. If none does,
				// the last button's entry is used.
				if (button.Checked)
				{
					ViewBinding = viewBinding;
				}
			}

			if (ViewBinding == null)
			{
				ViewBinding = viewBinding;
			}
		}

		protected void OnValueChanged(object sender, EventArgs args)
		{
			if (m_onViewChanged != null)
				m_onViewChanged(sender, args);
		}


		/// <summary>
		/// This runs for both the newly checked and the newly unchecked button. Only the checked
		/// one acts, so switching between buttons writes the data once. Errors from the update or
		/// from subscribers go to the exception service and are not passed back to the control's
		/// event.
		/// </summary>
		private void RadioButton_OnValueChanged(object sender, EventArgs args)
		{
			RadioButton button = (RadioButton) sender;
			if(button.Checked)
			{
				ViewBinding = (BindingInfo) m_viewSources[button];
				try
				{
					UpdateDataSource(false);
					OnValueChanged(sender, args);
				}
				catch(System.Exception e)
				{
					Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
				}
			}
		}
	}
}
