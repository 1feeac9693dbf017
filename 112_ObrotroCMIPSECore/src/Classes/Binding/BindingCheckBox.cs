/*
 * Keeps a WinForms CheckBox's Checked state in step with a data property, translating between the
 * boolean and two caller-supplied data values, one for checked and one for unchecked. The
 * constructor stores the disabled-state policy, then sets up the data side, then the view side.
 * The view side validates both values, builds the view BindingInfo on "Checked", hooks its
 * ValueChanged handler and hooks the enabled-change hook. ReleaseBinding removes that same handler
 * before the base release.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Obrotro.CMI.PSE.Core.Interfaces;




namespace Obrotro.CMI.PSE.Core.Classes.Binding
{
	/// <summary>
	/// Summary description for BindingCheckBox.
	/// </summary>

	internal class BindingCheckBox: BindingBase
	{
		// Use a different flag for if the there is an indeterminate option
		private WhenDisabledUse m_whenDisabled; 

		internal static BindingCheckBox CreateInstance(System.Type dataSourceType, 
			string dataPropertyName, CheckBox viewSource,
			object checkedValue, object unCheckedValued, WhenDisabledUse use)
		{
			return new BindingCheckBox(dataSourceType, dataPropertyName, viewSource, checkedValue, unCheckedValued, use);
		}

		protected BindingCheckBox(System.Type dataSourceType, string dataPropertyName, 
			CheckBox viewSource, object checkedValue, object unCheckedValued, WhenDisabledUse use) : 
			base(AutoSync.BothWays)
		{
			// Stored before either side is initialised so the policy is already set when the
			// binding is wired up.
			m_whenDisabled = use;
			InitializeDataSource(dataSourceType, dataPropertyName);
			InitializeViewSource(viewSource, checkedValue, unCheckedValued);
		}

		public override void ReleaseBinding()
		{
			ViewBinding.ValueChanged -= new EventHandler(ViewSource_OnValueChanged);
			base.ReleaseBinding();
		}

		/// <summary>
		/// Requests to sync data on leave are turned into keystroke syncing, since a check box
		/// changes in one click. The result is built from the current SyncFlag with the DataOnLeave
		/// bit cleared and DataOnKeyStroke set, so every other bit is kept: DataOnLeave|X becomes
		/// X|DataOnKeyStroke.
		/// </summary>
		protected override void SyncFlagChanged(ref AutoSync syncFlag)
		{
			if (AutoSyncOn(AutoSync.DataOnLeave))
			{
				syncFlag = 
					(SyncFlag & ~AutoSync.DataOnLeave) |  AutoSync.DataOnKeyStroke;

			}
		}

		protected override void UpdateDataSourceValue(UpdateValueDelegate updateValue)
		{
			CheckBox chkBox = (CheckBox) ViewBinding.Object;
			// An enabled box writes the value that matches its Checked flag. A disabled box writes
			// nothing under the DefaultValue policy; otherwise it writes the checked or unchecked
			// value, passing true where the enabled path passes false.
			if (chkBox.Enabled)
			{
				object theValue = chkBox.Checked ? ViewBinding.CheckedValue : ViewBinding.UncheckedValue;
				updateValue(theValue, false);
				return;
			}			

			if (m_whenDisabled != WhenDisabledUse.DefaultValue)
			{
				object theValue = m_whenDisabled == WhenDisabledUse.CheckedValue ? 
					ViewBinding.CheckedValue : ViewBinding.UncheckedValue;
				updateValue(theValue, true);
			}
		}



		/// <summary>
		/// The checked value is tested first, so if both values are equal the box is checked. A
		/// data value that matches neither leaves the box as it is.
		/// </summary>
		protected override void UpdateViewSourceValue(UpdateValueDelegate updateValue)
		{			
			// for regular check box
			if (DataBinding.Value.Equals(ViewBinding.CheckedValue))
			{
				updateValue(true, false);
				return;
			}

			if (DataBinding.Value.Equals(ViewBinding.UncheckedValue))
			{
				updateValue(false, false);
				return;
			}
		}



		private void InitializeViewSource(CheckBox viewSource,object checkedValue, 
			object unCheckedValue)
		{
			if (viewSource == null)
				throw new ArgumentException("Must be a CheckBox Control", "viewSource");
			
			if (checkedValue == null)
				throw new ArgumentException("Can't be bound to a null object", "checkedValue");
			
			// Binding objects are refused as values, so a binding cannot be nested inside another.
			if (checkedValue is IBinding)
				throw new ArgumentException("Can't bind to Binding object", "checkedValue");
			
			if (unCheckedValue == null)
				throw new ArgumentException("Can't be bound to a null object", "unCheckedValue");
			
			if (unCheckedValue is IBinding)
				throw new ArgumentException("Can't bind to Binding object", "unCheckedValue");

			ViewBinding = new BindingBase.BindingInfo(viewSource.GetType(), "Checked", null, checkedValue, unCheckedValue);
			// The handler is attached before the control is assigned, and ReleaseBinding detaches
			// this same handler.
			ViewBinding.ValueChanged += new EventHandler(ViewSource_OnValueChanged);
			ViewBinding.Object = viewSource;

			HookEnabledChanged(viewSource);
		}
	}
}
