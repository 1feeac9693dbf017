using System;
using System.Windows.Forms;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.Classes.UIController
{
/// <summary>
/// Very simple factory class for the IUIController and IUIControlers.
/// </summary>
///
/// <remarks> 1/18/2007. </remarks>
public static class UIControllerFactory
{
	/// <summary>
	/// Creates a UIControllerNode Instance. </summary>
	///
	/// <remarks> 1/18/2007. </remarks>
	///
	/// <param name="parent">		The parent control. </param>
	/// <param name="enableChildrenWhenChecked">	Specifies whether to enable the child nodes when checked. </param>
	///
	/// <returns> The created UIControllerNode. </returns>
	public
	static UIControllerNode CreateInstance(Control parent, bool enableChildrenWhenChecked)
	{
		// The node accepts only a RadioButton or CheckBox master and throws ArgumentException
		// otherwise.
		return UIControllerBasicNode.CreateInstance(parent, enableChildrenWhenChecked);
	}

	/// <summary> Creates a UIControllerDelegateNode Instance. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <param name="director">		  The controller control.</param>
	/// <param name="propertyName">	  Name of the property to listen.</param>
	/// <param name="controlDelegate">The client control delegate.</param>
	///
	/// <returns> The created UIControllerNode. </returns>
	public
	static UIControllerNode CreateInstance(Control director, string propertyName, EventHandler<UIControllerEventArgs> controlDelegate)
	{
		// propertyName and controlDelegate must be given together. The node's handlers are already
		// hooked when it is returned.
		return UIControllerDelegateNode.CreateInstance(director, propertyName, controlDelegate);
	}
}
}
