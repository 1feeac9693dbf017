using System.Collections.Generic;
using Obrotro.PasswordManager.Admin.Utilities.Validations;

namespace Obrotro.PasswordManager.Admin.Entities
{
	/// <summary>
	/// Kind of application a definition logs on to.
	/// </summary>
	public enum AppType
	{
		Desktop,
		Web,
		Host
	}

	/// <summary>
	/// What a form (page) of an application is for.
	/// </summary>
	public enum FormType
	{
		Logon,
		PasswordChange,
		PasswordChangeConfirmation,
		PasswordChangeFailure
	}

	/// <summary>
	/// An entity of the store. Validate adds each problem it finds to issues and returns true only
	/// when there is none.
	/// </summary>
	public interface IEntityInfo
	{
		bool Validate(ValidationIssueList issues);
	}

	public interface IApplication : IEntityInfo
	{
		string Name { get; set; }
		string Description { get; set; }
		AppType Type { get; set; }
		IPageList Pages { get; set; }
	}

	public interface IApplicationList : IEnumerable<IApplication>
	{
		int Count { get; }
		void Add(IApplication application);
	}

	/// <summary>
	/// One form of an application. Guid identifies it; Name is what the user sees.
	/// </summary>
	public interface IPage : IEntityInfo
	{
		string Name { get; set; }
		string Guid { get; }
		FormType FormType { get; set; }
		string WindowTitle { get; set; }
	}

	public interface IPageList : IEnumerable<IPage>
	{
		int Count { get; }
		void Add(IPage page);
		bool Remove(IPage page);
	}

	/// <summary>
	/// A form of a host (terminal) application: its keys are typed into the window, DelayField
	/// milliseconds apart, after the PreKey keys; UseAltTab switches to the window with Alt+Tab.
	/// </summary>
	public interface IHostPage : IPage
	{
		int DelayField { get; set; }
		string PreKey { get; set; }
		bool UseAltTab { get; set; }
		IHostFieldList Fields { get; set; }
	}

	/// <summary>
	/// One field of a host form: ControlOrder is the order it is filled in, KeysAfter the keys
	/// typed after it.
	/// </summary>
	public interface IHostField
	{
		string Name { get; set; }
		int ControlOrder { get; set; }
		string KeysAfter { get; set; }
	}

	public interface IHostFieldList : IList<IHostField>
	{
		/// <summary>True when any field has keys typed after it.</summary>
		bool HasKeysAfter { get; }

		/// <summary>True when the fields are filled in the order they are listed.</summary>
		bool IsDefaultControlOrder();
	}
}
