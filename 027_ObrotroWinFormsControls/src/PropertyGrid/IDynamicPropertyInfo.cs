using System.ComponentModel;

namespace Obrotro.WinFormsControls.PropertyGrid
{
	/// <summary>
	/// An object that decides itself which of its properties a property grid shows, for one
	/// selected object or for several.
	/// </summary>
	public interface IDynamicPropertyInfo
	{
		PropertyDescriptorCollection GetProperties(PropertyDisplayContext usage);
	}
}
