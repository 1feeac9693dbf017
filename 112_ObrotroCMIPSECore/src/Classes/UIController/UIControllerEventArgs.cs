using System;
using System.Windows.Forms;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.Classes.UIController
{
/// <summary>
/// Event information for UIControllerEvents. </summary>
///
/// <remarks> 2/9/2007. </remarks>
public class UIControllerEventArgs : EventArgs
{
	/// <summary>
	/// Initializes a new instance of the UIControllerEventArgs class. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <param name="master">		 The master/controller Control. </param>
	/// <param name="enableChildren">true to enable, false to disable the children. </param>
	public
	UIControllerEventArgs(Control master, bool enableChildren)
	{
		// master is the control whose property changed; enableChildren is its Enabled value at
		// that moment.
		m_master = master;
		m_enableChildren = enableChildren;
	}

	/// <summary> Controller Control. </summary>
	private Control m_master;

	/// <summary> Controller Control. </summary>
	///
	/// <value> Control to be Controller. </value>
	public Control Master
	{
		get { return m_master; }
	}

	/// <summary> true to processed. </summary>
	private bool m_processed;

	/// <summary> Gets or sets a value indicating whether the processed. </summary>
	///
	/// <value> true if processed, false if not. </value>
	public bool Processed
	{
		// A handler sets this true when it has updated the children itself. Left false, the node
		// applies EnableChildren to every child.
		get { return m_processed; }
		set { m_processed = value; }
	}

	/// <summary> true to enable children. </summary>
	private bool m_enableChildren;

	/// <summary> Gets or sets a value indicating whether the enable children. </summary>
	///
	/// <value> true if enable children, false if not. </value>
	public bool EnableChildren
	{
		// A handler may overwrite this to choose the state the node applies.
		get { return m_enableChildren; }
		set { m_enableChildren = value; }
	}
}
}
