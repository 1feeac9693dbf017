/*
 * Reads one Active Directory attribute from a single object and publishes it as a workflow
 * activity's OutputValue. Execute first expands string properties and trims the inputs. It then
 * locates the object from InputObject (a DirectoryObject or ComputerObject), else from ObjectPath,
 * else by searching the domain in ObjectDomain for ObjectName with an LDAP filter picked by
 * ObjectType. The attribute is loaded, read, and converted to a Guid when it is objectGUID. Any
 * exception inside the main try block is rethrown as one exception carrying only the combined
 * message text, and the instance fields logObject and attributeFound carry state between the steps
 * of Execute.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.IO.Compression;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
	#region Get/Set Attribute Properties Actions
	[Designer(typeof(BaseActivityDesigner)), ToolboxBitmap(typeof(GetADObjectAttribute), "Resources.GetADObjectAttribute16.png")]
	[LocDescription("ActivityDesc_GetADObjectAttribute", typeof(GetADObjectAttribute))]
	[BaseActivityDesigner(AssemblyType = typeof(GetADObjectAttribute), ImageResourceName = "Resources.GetADObjectAttribute32.png")]
	[ActivityValidator(typeof(GetADObjectAttributeValidator))]
	[LocDisplayName("ActivityName_GetADObjectAttribute", typeof(GetADObjectAttribute))]
	[ActivityReferenceAssemblies(new string[] { "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" })]
	[ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(GetADObjectAttribute))]
	public class GetADObjectAttribute : ActivityBase
	{
		// Text naming the object being read, used in the "not found" error messages; it is
		// rewritten as each object source is tried and ends as the located entry's path.
		string logObject = "";
		string logAttr = "";
		// Set true only when the attribute exists on the entry with at least one value; Execute
		// picks between writing OutputValue and throwing based on this flag.
		bool attributeFound = false;

		#region Data private
		[DebuggerNonUserCode]
		private void InitializeComponent() { this.Name = "getADAttribute"; }
		#endregion

		// Registered as dependency properties so the workflow runtime stores their values and
		// designers can bind them to other activities.
		public static readonly DependencyProperty ObjectPathProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ObjectPath", typeof(string), typeof(GetADObjectAttribute));
		public static readonly DependencyProperty ObjectNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ObjectName", typeof(string), typeof(GetADObjectAttribute));
		public static readonly DependencyProperty ObjectDomainProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ObjectDomain", typeof(string), typeof(GetADObjectAttribute));
		public static readonly DependencyProperty AttributeNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("AttributeName", typeof(string), typeof(GetADObjectAttribute));

		// Typed as object so a bound value can be either a DirectoryObject or a ComputerObject;
		// OutputValue likewise takes whatever type the attribute value has.
		public static DependencyProperty InputObjectProperty = System.Workflow.ComponentModel.DependencyProperty.Register("InputObject", typeof(object), typeof(GetADObjectAttribute));
		public static DependencyProperty OutputValueProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OutputValue", typeof(object), typeof(GetADObjectAttribute));

		// Plain backing field rather than a dependency property; User is the default and is also
		// the filter used for any type other than Computer or Group.
		ADObjectType _ObjectType = ADObjectType.User;

		// Starts with no input object and no output, so OutputValue holds a value only after a
		// successful Execute.
		public GetADObjectAttribute()
		{
			InitializeComponent();

			ObjectType = ADObjectType.User;
			InputObject = null;
			OutputValue = null;
		}

		[LocCategory("Category_Parameters_FindObjectByName", typeof(GetADObjectAttribute)), LocDisplayName("PropName_ObjectType", typeof(GetADObjectAttribute)), LocDescription("PropDesc_ObjectType", typeof(GetADObjectAttribute)), Browsable(true), LocDefaultValue(typeof(string), "ADObjectType_User", typeof(GetADObjectAttribute))]
		public ADObjectType ObjectType
		{
			get
			{
				return _ObjectType;
			}
			set
			{
				_ObjectType = value;
			}
		}

		[LocCategory("Category_Parameters_FindObjectByPath", typeof(GetADObjectAttribute)), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Editor(typeof(DSObjectPathPicker), typeof(UITypeEditor)), LocDisplayName("PropName_ObjectPath", typeof(GetADObjectAttribute)), LocDescription("PropDesc_ObjectPath", typeof(GetADObjectAttribute)), Browsable(true)]
		public string ObjectPath
		{
			get
			{
				return ((string)(base.GetValue(ObjectPathProperty)));
			}
			set
			{
				base.SetValue(ObjectPathProperty, value);
			}
		}
		[LocCategory("Category_Parameters_FindObjectByName", typeof(GetADObjectAttribute)), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Editor(typeof(TextEditor), typeof(UITypeEditor)), LocDisplayName("PropName_ObjectName", typeof(GetADObjectAttribute)), LocDescription("PropDesc_ObjectName", typeof(GetADObjectAttribute)), Browsable(true)]
		public string ObjectName
		{
			get
			{
				return ((string)(base.GetValue(ObjectNameProperty)));
			}
			set
			{
				base.SetValue(ObjectNameProperty, value);
			}
		}
		[LocCategory("Category_Parameters_FindObjectByName", typeof(GetADObjectAttribute)), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Editor(typeof(TextEditor), typeof(UITypeEditor)), LocDisplayName("PropName_ObjectDomain", typeof(GetADObjectAttribute)), LocDescription("PropDesc_ObjectDomain", typeof(GetADObjectAttribute)), Browsable(true)]
		public string ObjectDomain
		{
			get
			{
				return ((string)(base.GetValue(ObjectDomainProperty)));
			}
			set
			{
				base.SetValue(ObjectDomainProperty, value);
			}
		}
		[LocCategory("Parameters", typeof(GetADObjectAttribute)), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Editor(typeof(TextEditor), typeof(UITypeEditor)), LocDisplayName("PropName_AttributeName", typeof(GetADObjectAttribute)), LocDescription("PropDesc_AttributeName", typeof(GetADObjectAttribute)), Browsable(true)]
		public string AttributeName
		{
			get
			{
				return ((string)(base.GetValue(AttributeNameProperty)));
			}
			set
			{
				base.SetValue(AttributeNameProperty, value);
			}
		}

		[LocCategory("Category_Parameters_FindObjectByInput", typeof(GetADObjectAttribute)), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), BindTypesAttribute(new Type[] { typeof(DirectoryObject), typeof(ComputerObject) }), LocDisplayName("PropName_InputObject", typeof(GetADObjectAttribute)), LocDescription("PropDesc_InputObject", typeof(GetADObjectAttribute)), Browsable(true)]
		public object InputObject
		{
			get
			{
				return (base.GetValue(InputObjectProperty));
			}
			set
			{
				base.SetValue(InputObjectProperty, value);
			}
		}
		[LocCategory("Category_ReadOnlyOutput", typeof(GetADObjectAttribute)), Output, ReadOnly(true), ShowInWFSEditors, LocDisplayName("PropName_OutputValue", typeof(GetADObjectAttribute)), LocDescription("PropDesc_OutputValue", typeof(GetADObjectAttribute)), Browsable(true)]
		public object OutputValue
		{
			get
			{
				return (base.GetValue(OutputValueProperty));
			}
			set
			{
				base.SetValue(OutputValueProperty, value);
			}
		}

		// Resolves the target entry, reads the attribute and returns Closed; every error path ends
		// in an exception rather than a different status.
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			// Runs before the try block, so an exception from expansion is not rewrapped by the
			// catch below.
			ExpandStringProperties(executionContext.Activity);

			try
			{
				object attrValue = null;

				// Trimming happens only for non-blank values; a whitespace-only value stays as is,
				// and the later checks call Trim again so it counts as absent.
				String inputObjectPath = ObjectPath;
				if ((inputObjectPath != null) && (inputObjectPath.Trim().Length > 0))
				{
					inputObjectPath = inputObjectPath.Trim();
				}

				String inputObjectName = ObjectName;
				if ((inputObjectName != null) && (inputObjectName.Trim().Length > 0))
				{
					inputObjectName = inputObjectName.Trim();
				}

				String inputObjectDomain = ObjectDomain;
				if ((inputObjectDomain != null) && (inputObjectDomain.Trim().Length > 0))
				{
					inputObjectDomain = inputObjectDomain.Trim();
				}

				String attrName = AttributeName;

				if ((attrName != null) && (attrName.Trim().Length > 0))
				{
					attrName = attrName.Trim();
				}

				logAttr = attrName;

				DirectoryEntry inputObject = null;

				// InputObject takes precedence over path and name; DirectoryObject is tried first,
				// then ComputerObject, and a null result from GetAs is treated as "not that type",
				// so any other bound type throws.
				if (InputObject != null)
                {
					DirectoryObject inputDObject = null;
					GetAs<DirectoryObject>(InputObject, ref inputDObject);

					if (inputDObject != null)
					{
						inputObject = new DirectoryEntry(inputDObject.Path);
						logObject = inputObject.Path;
					}
					else
					{
						ComputerObject inputCObject = null;
						GetAs<ComputerObject>(InputObject, ref inputCObject);

						if (inputCObject != null)
						{
							inputObject = new DirectoryEntry(inputCObject.Path);
							logObject = inputObject.Path;
						}
						else
						{
							//ERR_PropertyTypeInvalid

							String error = String.Format(Resources.ERR_PropertyTypeInvalid, Resources.PropName_InputObject);

							throw new ArgumentException(error);
						}
					}
                }
				
				// Checked after the InputObject conversion, so an unusable InputObject is reported
				// before a missing attribute name.
				if ((attrName == null) || (attrName.Trim().Length == 0))
				{
					String error = string.Format(Resources.VALERR_MandatoryPropertyMissing, Resources.PropName_AttributeName);

					throw new ArgumentException(error);
				}

				// First check: no input object, path, name or domain at all gives the
				// ERR_RequiredProperties_1 message.
				if (inputObject == null)
				{
					if ((inputObjectPath == null) || (inputObjectPath.Trim().Length == 0))
					{
						if ((inputObjectName == null) || (inputObjectName.Trim().Length == 0))
						{
							if ((inputObjectDomain == null) || (inputObjectDomain.Trim().Length == 0))
							{
								String error = string.Format(Resources.ERR_RequiredProperties_1, Resources.PropName_InputObject, Resources.PropName_ObjectPath, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName);

								throw new ArgumentException(error);
							}
						}
					}
				}

				// Second check: without a path, name and domain must both be present; an
				// ObjectName with a blank ObjectDomain fails here with ERR_RequiredProperties_2.
				if (inputObject == null)
				{
					if ((inputObjectPath == null) || (inputObjectPath.Trim().Length == 0))
					{
						if ((inputObjectName == null) || (inputObjectName.Trim().Length == 0) || (inputObjectDomain == null) || (inputObjectDomain.Trim().Length == 0))
						{
							String error = string.Format(Resources.ERR_RequiredProperties_2, Resources.PropName_InputObject, Resources.PropName_ObjectPath, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName);

							throw new ArgumentException(error);
						}
					}
				}

				// The path is used only when no InputObject was given, so a bound object overrides
				// ObjectPath.
				if ((inputObject == null) && (inputObjectPath != null) && (inputObjectPath.Trim().Length > 0))
				{
					logObject = inputObjectPath;
					inputObject = new DirectoryEntry(inputObjectPath);
				}

				if (inputObject != null)
                {
					// A base-scope search with objectClass=* returns the entry itself, loading
					// only the requested attribute; if it finds nothing, the unsearched entry is
					// kept.
					DirectorySearcher Searcher = new DirectorySearcher(inputObject, "(objectClass=*)", new string[0], SearchScope.Base);

					Searcher.PropertiesToLoad.Add(attrName);

					SearchResult result = Searcher.FindOne();

					if (result != null)
                    {
						inputObject = result.GetDirectoryEntry();
                    }
                }
				else if (inputObject == null)
                {
					// Reached only when name and domain are both non-blank, so the escaping below
					// never receives null; the log text reads like "NAME in DOMAIN".
					logObject = inputObjectName + " in " + inputObjectDomain;

					// The domain's DNS name is turned into an LDAP root by ADHelper, and the whole
					// domain is searched from there.
					String inputObjectLDAP = ADHelper.BuildLDAPPathFromDomainDNS(inputObjectDomain);

					DirectoryEntry ADobject = new DirectoryEntry(inputObjectLDAP);

					if (ADobject != null)
					{
						DirectorySearcher Searcher = new DirectorySearcher(ADobject);

						String filter = "";

						// ObjectType chooses the filter template; the name is escaped first so
						// characters such as * or ( match literally instead of acting as wildcards
						// or grouping.
						if (ObjectType == ADObjectType.Computer)
						{
							filter = String.Format(EnglishOnly.LDAPSearchFilter_Computer, EscapeLdapFilterValue(inputObjectName));
						}
						else if (ObjectType == ADObjectType.Group)
						{
							filter = String.Format(EnglishOnly.LDAPSearchFilter_Group, EscapeLdapFilterValue(inputObjectName));
						}
						else
						{
							filter = String.Format(EnglishOnly.LDAPSearchFilter_User, EscapeLdapFilterValue(inputObjectName));
						}

						Searcher.Filter = filter;
						Searcher.PropertiesToLoad.Add(attrName);

						// FindOne takes the first match only; with no match inputObject stays null
						// and the check below reports the name-in-domain text.
						SearchResult result = Searcher.FindOne();

						if (result != null)
						{
							inputObject = result.GetDirectoryEntry();
						}
					}
				}

				if (inputObject == null)
                {
					String error = String.Format(Resources.ERR_FailedToFindADObject, logObject);

					throw new Exception(error);
                }

				// From here on, messages use the resolved entry's path instead of whatever input
				// text led to it.
				logObject = inputObject.Path;

				// A missing attribute or one with zero values leaves attributeFound unchanged,
				// which leads to the ERR_FailedToGetADObjectProperty error below.
				if (inputObject.Properties.Contains(attrName))
				{
					PropertyValueCollection properties = inputObject.Properties[attrName];

					if (properties.Count > 0)
					{
						// PropertyValueCollection.Value gives the single value directly, or an
						// object array when the attribute has several values.
						attrValue = properties.Value;

						Debug.WriteLine("Found AD attribute: " + attrName + " - " + logObject + " - Value = " + attrValue.ToString());
						Debug.WriteLine("Attribute mutli-value: " + properties.Count.ToString());

						attributeFound = true;
					}
				}

				//Special case, some property values (if set to null) will give a null exception error on retrieval. e.g. objectGUID
				if (String.Compare(attrName, EnglishOnly.Property_objectGUID, true) == 0)
				{
					// A found objectGUID arrives as a byte array and is turned into a Guid;
					// otherwise the entry's own Guid property is used, though the output is still
					// written only when attributeFound is true.
					if (attributeFound && (attrValue != null))
                    {
						attrValue = new Guid((byte[])attrValue);
                    }
					else
                    { 
					    attrValue = inputObject.Guid; 
                    }
				}

				if (!attributeFound)
				{
					String error = String.Format(Resources.ERR_FailedToGetADObjectProperty, attrName, logObject);

					throw new Exception(error);
				}
				else
				{
					OutputValue = attrValue;
				}
			}
			catch (Exception ex)
			{
				// Every failure in the try block, including the activity's own ArgumentExceptions,
				// becomes a plain Exception whose message is ERR_SomeError filled with the
				// original message.
				String exp = String.Format(Resources.ERR_SomeError, ex.Message.ToString());

				if ((ex.InnerException != null) && (ex.InnerException.ToString().Length > 0))
				{
					// The inner exception's full text is appended after a newline, because the new
					// exception does not keep the original as its InnerException.
					exp += String.Format(Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
				}

				throw new Exception(exp);
			}

			// Reached only when OutputValue has been set.
			return ActivityExecutionStatus.Closed;
		}

		// Replaces backslash first so the backslashes added by the later replacements are not
		// escaped again; for example "a*(b)" becomes "a\2a\28b\29".
		private static string EscapeLdapFilterValue(string value)
		{
			return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
		}
	}
	#endregion
}
