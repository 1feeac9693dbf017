/*
 * Finds one Active Directory object and writes a list of named attribute values onto it, then
 * returns the updated object as output. The target comes from the bound input object if one is
 * set, otherwise from an explicit directory path, otherwise from a search by name and domain whose
 * filter depends on the chosen object type. Dependency properties hold the designer-bound inputs
 * and the output, while plain instance fields collect text used in error messages. Any failure
 * inside Execute is rethrown as one generic exception carrying the original message.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Diagnostics;
	using System.IO;
	using System.Text;
	using System.Workflow.ComponentModel.Compiler;
	using System.Workflow.ComponentModel.Design;
	using System.Workflow.ComponentModel.Serialization;
	using System.Workflow.ComponentModel;
	using System.Drawing;
	using System.Collections.ObjectModel;

	using Obrotro.WorkflowStudio.Common;
	using Obrotro.WorkflowStudio.CustomActivities.Designers;
	using Obrotro.WorkflowStudio.CustomActivities.Editors;
	using Obrotro.WorkflowStudio.CustomActivities.Serializers;

	using Obrotro.WorkflowStudio.User;
	using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;
	using System.DirectoryServices;


	/// <summary>
	/// Sets the attributes on Windows Active Directory users and computers.
	/// <para>Attributes are also known as <b>properties</b>.</para>
	/// </summary>
	[ActivityReferenceAssemblies("System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[LocDisplayName("ActivityName_SetADObjectAttributes", typeof(SetADObjectAttributes))]
	[LocDescription("ActivityDesc_SetADObjectAttributes", typeof(SetADObjectAttributes))]
	[ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(SetADObjectAttributes))]
	[ActivityValidator(typeof(SetADObjectAttributesValidator))]
	[BaseActivityDesigner(ImageResourceName = "Resources.SetADObjectAttribute32.png", AssemblyType = typeof(SetADObjectAttributes))]
	[System.ComponentModel.Designer(typeof(BaseActivityDesigner))]
	[ToolboxBitmap(typeof(SetADObjectAttributes), "Resources.SetADObjectAttribute16.png")]
	[DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
	public class SetADObjectAttributes : ActivityBase
	{
		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			base.Name = "setADAttributes";
		}

		/// <summary>
		/// Sets defaults for a new activity. ADAttributes starts as an empty list so the collection
		/// editor has something to edit, but Execute still rejects an empty list at run time.
		/// </summary>
		public SetADObjectAttributes()
		{
			InitializeComponent();
			ObjectType = ADObjectType.User;
			InputObject = null;
			OutputObject = null;
			ADAttributes = new BindingList<VariableEdit>();
		}

		/// <summary>
		/// The getters and setters below read and write these registered properties through
		/// GetValue and SetValue rather than through backing fields.
		/// </summary>
		public static readonly DependencyProperty ObjectPathProperty = DependencyProperty.Register("ObjectPath", typeof(string), typeof(SetADObjectAttributes));
		public static readonly DependencyProperty ObjectNameProperty = DependencyProperty.Register("ObjectName", typeof(string), typeof(SetADObjectAttributes));
		public static readonly DependencyProperty ObjectDomainProperty = DependencyProperty.Register("ObjectDomain", typeof(string), typeof(SetADObjectAttributes));

		public static readonly DependencyProperty ADAttributesProperty = DependencyProperty.Register("ADAttributes", typeof(BindingList<VariableEdit>), typeof(SetADObjectAttributes));

		/// <summary>
		/// InputObject is typed as object because it may hold either a DirectoryObject or a
		/// ComputerObject; Execute works out which one with GetAs.
		/// </summary>
		public static DependencyProperty InputObjectProperty = DependencyProperty.Register("InputObject", typeof(object), typeof(SetADObjectAttributes));
		public static DependencyProperty OutputObjectProperty = DependencyProperty.Register("OutputObject", typeof(DirectoryObject), typeof(SetADObjectAttributes));

		/// <summary>
		/// The first two collections record attribute names skipped and written during Execute.
		/// logObject holds a description of the target, which changes as the target is resolved, so
		/// error messages name the best-known target.
		/// </summary>
		Collection<string> logAttributesNotSet = new Collection<string>();
		Collection<string> logAttributesSet = new Collection<string>();
		string logObject = "";

		/// <summary>
		/// ObjectType is a plain field rather than a dependency property, and it is read only when
		/// the target is found by name, to pick the search filter template.
		/// </summary>
		ADObjectType _ObjectType = ADObjectType.User;
		[LocDisplayName("PropName_ObjectType", typeof(SetADObjectAttributes))]
		[LocDescription("PropDesc_ObjectType", typeof(SetADObjectAttributes))]
		[LocCategory("Category_Parameters_FindObjectByName", typeof(SetADObjectAttributes))]
		[Browsable(true)]
		[LocDefaultValue(typeof(string), "ADObjectType_User", typeof(SetADObjectAttributes))]
		public ADObjectType ObjectType
		{
			get { return _ObjectType; }
			set { _ObjectType = value; }
		}

		[LocDisplayName("PropName_ObjectPath", typeof(SetADObjectAttributes))]
		[LocDescription("PropDesc_ObjectPath", typeof(SetADObjectAttributes))]
		[LocCategory("Category_Parameters_FindObjectByPath", typeof(SetADObjectAttributes))]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(DSObjectPathPicker), typeof(System.Drawing.Design.UITypeEditor))]
		public string ObjectPath
		{
			get { return (string)base.GetValue(ObjectPathProperty); }
			set { base.SetValue(ObjectPathProperty, value); }
		}

		[LocDisplayName("PropName_ObjectName", typeof(SetADObjectAttributes))]
		[LocDescription("PropDesc_ObjectName", typeof(SetADObjectAttributes))]
		[LocCategory("Category_Parameters_FindObjectByName", typeof(SetADObjectAttributes))]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ObjectName
		{
			get { return (string)base.GetValue(ObjectNameProperty); }
			set { base.SetValue(ObjectNameProperty, value); }
		}

		[LocDisplayName("PropName_ObjectDomain", typeof(SetADObjectAttributes))]
		[LocDescription("PropDesc_ObjectDomain", typeof(SetADObjectAttributes))]
		[LocCategory("Category_Parameters_FindObjectByName", typeof(SetADObjectAttributes))]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ObjectDomain
		{
			get { return (string)base.GetValue(ObjectDomainProperty); }
			set { base.SetValue(ObjectDomainProperty, value); }
		}

		[LocDisplayName("PropName_Attributes", typeof(SetADObjectAttributes))]
		[LocDescription("PropDesc_Attributes", typeof(SetADObjectAttributes))]
		[LocCategory("Parameters", typeof(SetADObjectAttributes))]
		[Browsable(true)]
		[Editor(typeof(NamedCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public BindingList<VariableEdit> ADAttributes
		{
			get { return (BindingList<VariableEdit>)base.GetValue(ADAttributesProperty); }
			set { base.SetValue(ADAttributesProperty, value); }
		}

		[LocDisplayName("PropName_InputObject", typeof(SetADObjectAttributes))]
		[LocDescription("PropDesc_InputObject", typeof(SetADObjectAttributes))]
		[LocCategory("Category_Parameters_FindObjectByInput", typeof(SetADObjectAttributes))]
		[Browsable(true)]
		[BindTypes(typeof(DirectoryObject), typeof(ComputerObject))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public object InputObject
		{
			get { return base.GetValue(InputObjectProperty); }
			set { base.SetValue(InputObjectProperty, value); }
		}

		[LocDisplayName("PropName_OutputObject", typeof(SetADObjectAttributes))]
		[LocDescription("PropDesc_OutputObject", typeof(SetADObjectAttributes))]
		[LocCategory("Category_ReadOnlyOutput", typeof(SetADObjectAttributes))]
		[Browsable(true)]
		[ReadOnly(true)]
		[Output, ShowInWFSEditors]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public DirectoryObject OutputObject
		{
			get { return (DirectoryObject)base.GetValue(OutputObjectProperty); }
			set { base.SetValue(OutputObjectProperty, value); }
		}

		/// <summary>
		/// Replaces each character that LDAP filters treat specially with a backslash and its
		/// two-digit hex code, so a name is matched literally. For example, a*b(c) becomes
		/// a\2ab\28c\29. Each input character is handled once, so a backslash added here is never
		/// escaped again. A null value is returned unchanged.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			if (value == null)
				return value;
			StringBuilder escaped = new StringBuilder();
			foreach (char ch in value)
			{
				switch (ch)
				{
					case '\\': escaped.Append("\\5c"); break;
					case '*': escaped.Append("\\2a"); break;
					case '(': escaped.Append("\\28"); break;
					case ')': escaped.Append("\\29"); break;
					case '\0': escaped.Append("\\00"); break;
					default: escaped.Append(ch); break;
				}
			}
			return escaped.ToString();
		}

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			// Runs before any property is read, so the trimmed copies below work on the expanded
			// values.
			base.ExpandStringProperties(executionContext.Activity);
			try
			{
				// Trims only when something remains. A whitespace-only value stays as it is, and
				// the later checks trim again, so it still counts as empty.
				string ObjectPath = this.ObjectPath;
				if (ObjectPath != null)
					if (ObjectPath.Trim().Length > 0)
						ObjectPath = ObjectPath.Trim();

				string ObjectName = this.ObjectName;
				if (ObjectName != null)
					if (ObjectName.Trim().Length > 0)
						ObjectName = ObjectName.Trim();

				string ObjectDomainDns = this.ObjectDomain;
				if (ObjectDomainDns != null)
					if (ObjectDomainDns.Trim().Length > 0)
						ObjectDomainDns = ObjectDomainDns.Trim();

				DirectoryEntry objDE = null;

				// A bound input object takes precedence over path and name. It is tried first as a
				// DirectoryObject, then as a ComputerObject, and any other type throws.
				if (InputObject != null)
				{
					DirectoryObject oDO = null;
					base.GetAs<DirectoryObject>(InputObject, ref oDO);
					if (oDO != null)
					{
						objDE = new DirectoryEntry(oDO.Path);
						logObject = objDE.Path;
					}
					else
					{
						ComputerObject oCO = null;
						base.GetAs<ComputerObject>(InputObject, ref oCO);
						if (oCO != null)
						{
							objDE = new DirectoryEntry(oCO.Path);
							logObject = objDE.Path;
						}
						else
						{
							throw new ArgumentException(String.Format(Resources.ERR_PropertyTypeInvalid, Resources.PropName_InputObject));
						}
					}
				}

				// This check comes after the input object is resolved, so an input object of the
				// wrong type is reported before a missing attribute list.
				if(ADAttributes == null || ADAttributes.Count == 0)
				{
					throw new ArgumentException(String.Format(Resources.VALERR_MandatoryPropertyMissing, Resources.PropName_Attributes));
				}

				// Fails when no way to locate the target was given at all: no input object, path,
				// name or domain.
				if (objDE == null)
				{
					if ((ObjectPath == null || ObjectPath.Trim().Length == 0))
					{
						if ((ObjectName == null || ObjectName.Trim().Length == 0))
						{
							if ((ObjectDomainDns == null || ObjectDomainDns.Trim().Length == 0))
							{
								throw new ArgumentException(String.Format(Resources.ERR_RequiredProperties_1, Resources.PropName_InputUser, Resources.PropName_UserPath, Resources.PropName_UserDomain, Resources.PropName_UserName));
							}
						}
					}
				}

				// Without an input object or a path, the name and the domain are both required.
				// For example, a name without a domain passes the first check but fails this one.
				if (objDE == null)
				{
					if ((ObjectPath == null || ObjectPath.Trim().Length == 0))
					{
						if ((ObjectName == null || ObjectName.Trim().Length == 0) || (ObjectDomainDns == null || ObjectDomainDns.Trim().Length == 0))
						{
							throw new ArgumentException(String.Format(Resources.ERR_RequiredProperties_2, Resources.PropName_InputUser,
								Resources.PropName_UserPath, Resources.PropName_UserDomain, Resources.PropName_UserName));
						}
					}
				}
				// When both a path and a name with domain are given, the path is used and the name
				// is ignored.
				if ((objDE == null) && (ObjectPath != null) && (ObjectPath.Trim().Length > 0))
				{
					logObject = ObjectPath;
					objDE = new DirectoryEntry(ObjectPath);
				}
				else if (objDE == null)
				{
					logObject = ObjectName + " in " + ObjectDomainDns;
					// The search starts at the LDAP root built from the domain's DNS name.
					string strLDAPPath = ADHelper.BuildLDAPPathFromDomainDNS(ObjectDomainDns);
					DirectoryEntry objRootDSE = new DirectoryEntry(strLDAPPath);
					if (objRootDSE != null)
					{
						DirectorySearcher objSearcher = new DirectorySearcher(objRootDSE);

						// The name is escaped before it goes into the filter. Computer and Group
						// select their own templates, and any other value uses the User template.
						string escapedName = EscapeLdapFilterValue(ObjectName);
						string strFilter = "";
						if (ObjectType == ADObjectType.Computer)
							strFilter = String.Format(EnglishOnly.LDAPSearchFilter_Computer, escapedName);
						else if (ObjectType == ADObjectType.Group)
							strFilter = String.Format(EnglishOnly.LDAPSearchFilter_Group, escapedName);
						else //User
							strFilter = String.Format(EnglishOnly.LDAPSearchFilter_User, escapedName);

						objSearcher.Filter = strFilter;
						// FindOne returns the first match only. No match leaves objDE null, which
						// leads to the not-found error below, naming the target as "name in
						// domain".
						SearchResult objSearchResult = objSearcher.FindOne();
						if (objSearchResult != null)
						{
							objDE = objSearchResult.GetDirectoryEntry();
						}
					}
				}
				if (objDE == null)
				{
					throw new Exception(String.Format(Resources.ERR_FailedToFindADUser, logObject));
				}
				// From here on, messages name the resolved directory path instead of the text that
				// was given.
				logObject = objDE.Path;

				foreach (VariableEdit varAttribute in ADAttributes)
				{
					string varName = varAttribute.VariableName;
					// Each value is expanded separately. When expansion yields null, the
					// unexpanded text is written instead.
					object varValue = base.ExpandString(varAttribute.Value, executionContext.Activity);
					if (varValue == null)
					{
						varValue = varAttribute.Value;
					}
					// An entry with a null value or an empty name is recorded as not set, and the
					// loop goes on with the rest.
					if ((varValue != null) && (varName.Length > 0))
					{
						// For an attribute that already exists, only the first value is replaced
						// and any further values stay. For a new attribute, the value collection
						// is cleared and given a single value.
						if (objDE.Properties.Contains(varName))
						{
							objDE.Properties[varName][0] = varValue;
						}
						else
						{
							objDE.Properties[varName].Clear();
							objDE.Properties[varName].Add(varValue);
						}
						logAttributesSet.Add(varName);
						// Changes are committed after each attribute, so attributes written
						// earlier stay on the object even if a later one fails.
						objDE.CommitChanges();
					}
					else
					{
						logAttributesNotSet.Add(varName);
					}
				}
				// Reports every skipped attribute at once, joined with commas, after the rest have
				// already been committed. OutputObject is not set in this case.
				if (logAttributesNotSet.Count != 0)
				{
					throw new Exception(String.Format(Resources.ERR_FailedToSetProperties, String.Join(", ", logAttributesNotSet), logObject));
				}
				//Dump the udpated account as an output
				OutputObject = new DirectoryObject(objDE);
			}
			catch (Exception ex)
			{
				// Every exception thrown above, including the ArgumentExceptions, ends up here and
				// is replaced by a plain Exception. The inner exception is appended only as text,
				// not attached as InnerException.
				String halErrorMessage = String.Format(Resources.ERR_SomeError, ex.Message.ToString());
				if ((ex.InnerException != null) && (ex.InnerException.ToString().Length > 0))
				{
					halErrorMessage += String.Format(Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
				}

				throw new Exception(halErrorMessage);
			}
			// Closed is reached only when the target was found and every attribute was written.
			return ActivityExecutionStatus.Closed;
		}
	}
}
