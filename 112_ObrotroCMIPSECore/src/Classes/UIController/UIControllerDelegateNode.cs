using System;
using System.Windows.Forms;
using System.ComponentModel;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Services = Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.Classes.UIController
{
/// <summary>
/// Represents a controller that passes Master PropertyChanged Event to the ClientControlDelegate. </summary>
///
/// <remarks> 2/9/2007. </remarks>
internal class UIControllerDelegateNode : UIControllerNode
{
	/// <summary> The control delegate. </summary>
	private EventHandler<UIControllerEventArgs> m_controlDelegate;

	/// <summary> Name of the property. </summary>
	private string m_propertyName;

	/// <summary> Information describing the controller property. </summary>
	private PropertyDescriptor m_controllerPropInfo;

	/// <summary> Creates an instance of this class. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <param name="director">		  The director control. </param>
	/// <param name="propertyName">	  Name of the property to listen.</param>
	/// <param name="controlDelegate">The client control delegate.</param>
	///
	/// <returns> The new instance. </returns>
	internal static UIControllerDelegateNode CreateInstance(Control director, string propertyName, EventHandler<UIControllerEventArgs> controlDelegate)
	{
		// Handlers are hooked here, after the constructor has stored m_propertyName, which
		// InitializeEventHandlers needs to find the property.
		UIControllerDelegateNode instance = new UIControllerDelegateNode(director, propertyName, controlDelegate);
		instance.InitializeEventHandlers();
		return instance;
	}

	/// <summary> Initializes a new instance of the Obrotro.CMI.PSE.Core.Classes.UIControllerDelegateNode class. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <exception cref="ArgumentNullException"> Thrown when the argument is null. </exception>
	///
	/// <param name="director">		  The director control. </param>
	/// <param name="propertyName">	  Name of the property to listen.</param>
	/// <param name="controlDelegate">The client control delegate.</param>
	protected UIControllerDelegateNode(Control director, string propertyName, EventHandler<UIControllerEventArgs> controlDelegate) : base(director)
	{
		// propertyName and controlDelegate must come together. One without the other throws
		// ArgumentNullException naming the missing one.
		if (!String.IsNullOrEmpty(propertyName) && controlDelegate == null)
			throw new ArgumentNullException("controlDelegate");

		if (String.IsNullOrEmpty(propertyName) && controlDelegate != null)
			throw new ArgumentNullException("propertyName");

		m_propertyName = propertyName;
		m_controlDelegate = controlDelegate;
	}

	/// <summary> Refresh the node. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	public override void Refresh()
	{
		UpdateChildren(MasterControl.Enabled);
	}

	/// <summary>
	/// Initializes the UIControllerNode event handlers.
	/// </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	protected override
		void InitializeEventHandlers()
		{
			base.InitializeEventHandlers();
			// Listens to the named property on the master, whatever the master's type, and sends
			// its changes to Master_PropertyChanged.
			m_controllerPropInfo = UIControllerNode.GetPropertyDescriptor(MasterControl, m_propertyName);
			m_controllerPropInfo.AddValueChanged(MasterControl, new EventHandler(Master_PropertyChanged));
		}

		/// <summary> Release control event handlers. </summary>
		///
		/// <remarks> 4/11/2007. </remarks>
		///
		/// <param name="control"> [in,out] The control. </param>
		protected
		override void ReleaseEventHandlers(Control control)
	{
		base.ReleaseEventHandlers(control);
		if (control != null)
			try
			{
				// A new delegate removes the earlier one because delegates compare by target and
				// method. Failures are logged, not rethrown.
				PropertyDescriptor controllerPropInfo = UIControllerNode.GetPropertyDescriptor(control, m_propertyName);
				controllerPropInfo.RemoveValueChanged(control, new EventHandler(Master_PropertyChanged));
			}
			catch (System.Exception ex)
			{
				Services.Exception.DumpException(ex);
			}
	}

	/// <summary> Sets a state of this UIController. Passes the change to the client control delegate. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	/// <param name="enable"> Boolean indicating if the children should be enabled. </param>
	protected override
		void SetEnableChildren(bool enable)
		{
			// The argument is not used; the delegate decides from the master's current Enabled
			// state.
			Master_PropertyChanged(MasterControl, null);
		}

		/// <summary> Updates the CheckedState. Passes the change to the client control delegate. </summary>
		///
		/// <remarks> 2/9/2007. </remarks>
		/// <param name="toChecked"> true to checked. </param>
		protected override
		void SetCheckedState(bool toChecked)
		{
			Master_PropertyChanged(MasterControl, null);
		}

		/// <summary>
		/// Updates the state of the child Controls. Passes the enable value to the clientController</summary>
		///
		/// <remarks> 2/9/2007. </remarks>
		///
		/// <param name="enabled"> true to enable, false to disable the children. </param>
		protected override
		void UpdateChildren(bool enabled)
		{
			// As with the other overrides, enabled is ignored here.
			Master_PropertyChanged(MasterControl, null);
		}

		/// <summary> Enable all the child controls. </summary>
		///
		/// <remarks> 2/9/2007. </remarks>
		///
		/// <param name="enabled"> true to enabled. </param>
		private
		void EnableChildren(bool enabled)
		{
			foreach (Control childControl in this)
			{
				// Applied to every child unconditionally, unlike the basic node, which touches
				// only children whose state differs.
				childControl.Enabled = enabled;
			}
		}

		/// <summary> Master property changed. Calls the clientControlDelegate to In turn validate
		/// and/or modify the control children's state.</summary>
		///
		/// <remarks> 2/9/2007. </remarks>
		///
		/// <param name="sender"> Source of the event. </param>
		/// <param name="e">	  Event information. </param>
		private
		void Master_PropertyChanged(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			if (MasterControl != null)
			{
				// EnableChildren starts as the master's Enabled value. The delegate may change it,
				// or set Processed to handle the children itself.
				UIControllerEventArgs eventArgs = new UIControllerEventArgs(control, control.Enabled);
				m_controlDelegate.Invoke(this, eventArgs);

				// Only when the delegate leaves Processed false does the node apply EnableChildren
				// to all children.
				if (eventArgs.Processed == false)
					EnableChildren(eventArgs.EnableChildren);
			}
			else // for some reason we don't have the handle, so we'll release our handlers.
				ReleaseEventHandlers(control);
		}
}
}
