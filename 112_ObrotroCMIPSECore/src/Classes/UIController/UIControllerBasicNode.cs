using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Services = Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.Classes.UIController
{
/// <summary>
/// Represents a basic property controller. </summary>
///
/// <remarks> 1/18/2007. </remarks>
internal class UIControllerBasicNode : UIControllerNode, IDisposable
{
	/// <summary> Information describing the check property. </summary>
	private PropertyDescriptor m_checkedPropInfo;

	/// <summary> true to enable when checked. </summary>
	private bool m_enableWhenChecked;

	/// <summary> Creates an instance of this class. </summary>
	///
	/// <remarks> 1/25/2007. </remarks>
	///
	/// <param name="parent"> 	   The parent control. </param>
	/// <param name="enableChildrenWhenChecked"> true to enable children when checked. </param>
	///
	/// <returns> The new instance. </returns>
	internal static UIControllerBasicNode CreateInstance(Control parent, bool enableChildrenWhenChecked)
	{
		// The constructor hooks the Checked listener itself, so the node is already live when it
		// is returned.
		return new UIControllerBasicNode(parent, enableChildrenWhenChecked);
	}

	/// <summary> Map, that maps Control to its Enabled Color. </summary>
	private Dictionary<Control, Color> mapEnabledColor = new Dictionary<Control, Color>();

	/// <summary>
	/// Initializes a new instance of the UIControllerBasicNode class. </summary>
	///
	/// <remarks> 1/18/2007. </remarks>
	///
	/// <param name="parent">					The parent control. </param>
	/// <param name="enableChildrenWhenChecked">true to enable children when checked. </param>
	protected
	UIControllerBasicNode(Control parent, bool enableChildrenWhenChecked) : base(parent)
	{
		// Only RadioButton and CheckBox masters are accepted, because the node listens to their
		// Checked property. Anything else throws ArgumentException before any handler is hooked.
		if (!(MasterControl is RadioButton || MasterControl is CheckBox))
		{
			throw new ArgumentException("The Control must be either a RadioButton or a CheckBox", "parent");
		}

		m_enableWhenChecked = enableChildrenWhenChecked;
		InitializeEventHandlers();
	}

	/// <summary> Gets a value indicating whether enable when checked. </summary>
	///
	/// <value> true if enable when checked, false if not. </value>
	public bool EnableWhenChecked
	{
		get { return m_enableWhenChecked; }
	}

	/// <summary> Refresh the node. </summary>
	///
	/// <remarks> 1/19/2007. </remarks>
	public override void Refresh()
	{
		UpdateChildren(Enabled);
	}

	/// <summary>
	/// Initializes the UIControllerNode event handlers. </summary>
	///
	/// <remarks> 1/18/2007. </remarks>
	protected override void InitializeEventHandlers()
	{
		base.InitializeEventHandlers();
		// Toggling the box raises MasterControl_EnabledChanged through this descriptor.
		m_checkedPropInfo = UIControllerNode.GetPropertyDescriptor(MasterControl, "Checked");
		m_checkedPropInfo.AddValueChanged(MasterControl, new EventHandler(MasterControl_EnabledChanged));
	}

	/// <summary> Release control event handlers. </summary>
	///
	/// <remarks> 4/11/2007. </remarks>
	///
	/// <param name="control"> [in,out] The control. </param>
	protected override void ReleaseEventHandlers(Control control)
	{
		base.ReleaseEventHandlers(control);
		if (control != null)
			try
			{
				// A new delegate removes the one added earlier, because delegates compare equal by
				// target and method. Removal always targets MasterControl; control only decides
				// whether it runs.
				PropertyDescriptor checkedPropInfo = UIControllerNode.GetPropertyDescriptor(MasterControl, "Checked");
				checkedPropInfo.RemoveValueChanged(MasterControl, new EventHandler(MasterControl_EnabledChanged));
			}
			catch (System.Exception ex)
			{
				// Failures are logged and not rethrown, so Dispose still reaches base.Dispose.
				Services.Exception.DumpException(ex);
			}
	}

	/// <summary> Sets state of this children of the UIControllerNode depending on the state of the master
	/// Control. </summary>
	///
	/// <remarks> 1/18/2007. </remarks>
	///
	/// <param name="enable"> Boolean indicating if the children should be enabled. </param>
	protected override void SetEnableChildren(bool enable)
	{
		// Maps the requested child state to a check state. With EnableWhenChecked true,
		// enable=true checks the box; with it false, enable=true unchecks it.
		SetCheckedState(enable == EnableWhenChecked);
	}

	/// <summary>
	/// Sets state of this children of the UIControllerNode depending on the state of the master
	/// Control. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <exception cref="InvalidOperationException"> Thrown when The Control is neither a RadioButton nor
	/// a CheckBox. </exception>
	///
	/// <param name="toChecked"> true to checked. </param>
	protected override void SetCheckedState(bool toChecked)
	{
		RadioButton rb = MasterControl as RadioButton;
		CheckBox cb = MasterControl as CheckBox;

		if (rb != null)
			rb.Checked = toChecked;
		else if (cb != null)
			cb.Checked = toChecked;
		else
			throw new InvalidOperationException("The Control must be either a RadioButton or a CheckBox");
		// and enable the children.
		UpdateChildren(Enabled);
	}

	/// <summary> Updates the state of the Controls under this. </summary>
	///
	/// <remarks> 1/18/2007. </remarks>
	///
	/// <exception cref="InvalidOperationException"> Thrown when The Control is neither a RadioButton nor
	/// a CheckBox. </exception>
	///
	/// <param name="enabled"> true to enable, false to disable the children. </param>
	protected override
		void UpdateChildren(bool enabled)
		{
			RadioButton rb = MasterControl as RadioButton;
			CheckBox cb = MasterControl as CheckBox;
			bool controlIsChecked = false;

			if (rb != null)
				controlIsChecked = rb.Checked;
			else if (cb != null)
				controlIsChecked = cb.Checked;
			else
				throw new InvalidOperationException("The Control must be either a RadioButton or a CheckBox");

			// Children are enabled only when enabled is true and the check state equals
			// EnableWhenChecked; every other combination disables them. Example: EnableWhenChecked
			// false with the box unchecked enables the children. Only children whose state differs
			// are touched.
			if (enabled && controlIsChecked == EnableWhenChecked)
			{
				// Since we tested the control to see that we can enable.
				// simply enable all the children.
				foreach (Control ctrl in this)
				{
					// controlIsChecked is not synchronized with ctrl.Checked,
					// if so we enable the control.
					// It is possible for the controlIsChecked to be out of sync 
					// if one of the BasicNode's child node sets the state
					// of the children.
					if (ctrl.Enabled == false)
						ctrl.Enabled = true;
				}
			}
			else if (enabled == false || controlIsChecked != EnableWhenChecked)
			{
				// Since we tested that we must disable the UI.
				// simply disable all the children.
				foreach (Control ctrl in this)
				{
					// Only disable the controls that are still enabled.
					if (ctrl.Enabled == true)
						ctrl.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or
		/// resetting unmanaged resources. Dispose-release all managed resources.</summary>
		///
		/// <remarks> 1/25/2007. </remarks>
		///
		/// <param name="disposing"> Specify whether we are disposing or Finalizing. </param>
		protected override void Dispose(bool disposing)
	{
		// finally makes base.Dispose run even if releasing the handlers throws.
		try
		{
			// Dispose-release all managed resources.
			if (disposing && MasterControl != null)
				ReleaseEventHandlers(MasterControl);


		}
		finally
		{
			// Free-up unmanaged resources
			base.Dispose(disposing);
		}

	}

		/// <summary> Finalizer. </summary>
		~UIControllerBasicNode()
	{
		// Handlers are not released from the finalizer, since Dispose(false) skips that step.
		Dispose(false);
	}
}
}
