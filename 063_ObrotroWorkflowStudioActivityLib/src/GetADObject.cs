/*
 * A workflow activity that looks up Active Directory objects and publishes them through
 * OutputObject. Execute first expands and trims the three string inputs. A non-blank ObjectPath is
 * opened directly; otherwise ObjectName is searched for under the root derived from ObjectDomain,
 * using an LDAP filter chosen by ObjectType. The matches are collected into a
 * List<DirectoryObject>. If the list is empty, or any step throws, the error is rethrown as a
 * plain Exception whose message is built from resources. The logObject field carries the
 * description of the target into the not-found message.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Security.Permissions;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Drawing.Design;
using System.Drawing;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// GetADObjectValidator checks the properties at design time. Execute repeats its own
    /// required-property checks at run time, so a workflow that skipped validation still fails with
    /// a clear message.
    /// </summary>
    [Designer( typeof( BaseActivityDesigner ) )]
    [BaseActivityDesignerAttribute( ImageResourceName = "Resources.ADObject32.png", AssemblyType = typeof( GetADObject ) )]
    [ActivityReferenceAssemblies( new String[] { "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" } )]
    [ToolboxBitmapAttribute( typeof( GetADObject ), "Resources.ADObject16.png" )]
    [LocDisplayName( "ActivityName_GetADObject", typeof( GetADObject ) )]
    [LocDescription( "ActivityDesc_GetADObject", typeof( GetADObject ) )]
    [ActivityTreePath( "ActivityTreePath_ActiveDirectory", typeof( GetADObject ) )]
    [ActivityValidator( typeof( GetADObjectValidator ) )]
    public class GetADObject: ActivityBase
    {
        // Called first by the constructor, so every new instance starts with this default Name.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getADObject";
        }

        // Instance state written during Execute. It first describes the requested target (the
        // path, or name plus domain) for the not-found message, and is then replaced by the first
        // result's Path.
        string logObject = "";

        // ObjectType is a plain field-backed property rather than a DependencyProperty, so unlike
        // the string properties it cannot take an activity binding. It defaults to User, and any
        // value other than Computer or Group is searched with the user filter.
        private ADObjectType _ObjectType = ADObjectType.User;

        public GetADObject()
        {
            this.InitializeComponent();
            this.ObjectType = ADObjectType.User;
            this.OutputObject = null;
        }

        // ObjectPath
        public static readonly DependencyProperty ObjectPathProperty = System.Workflow.ComponentModel.DependencyProperty.Register( "ObjectPath", typeof(string),
        typeof(Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.GetADObject));
        // When ObjectPath is non-blank after trimming, it is used as the DirectoryEntry path, and
        // ObjectName and ObjectDomain are ignored.
        [LocCategory( "Category_Parameters_FindObjectByPath", typeof( GetADObject ) )]
        [LocDisplayName( "PropName_ObjectPath", typeof( GetADObject ) )]
        [LocDescription( "PropDesc_ObjectPath", typeof( GetADObject ) )]
        [Browsable( true )]
        [Editor( typeof( Obrotro.WorkflowStudio.CustomActivities.Editors.DSObjectPathPicker ), typeof( UITypeEditor ) )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public string ObjectPath
        {
            get { return (string)base.GetValue( GetADObject.ObjectPathProperty ); }
            set { base.SetValue( GetADObject.ObjectPathProperty, value ); }
        }

        // ObjectName
        public static readonly DependencyProperty ObjectNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register( "ObjectName", typeof( string ),
        typeof( Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.GetADObject ) );
        // Inserted into the LDAP search filter after escaping. A '*' is kept, so a wildcard name
        // can match several objects, and each match is returned.
        [LocCategory( "Category_Parameters_FindObjectByName", typeof( GetADObject ) )]
        [LocDisplayName( "PropName_ObjectName", typeof( GetADObject ) )]
        [LocDescription( "PropDesc_ObjectName", typeof( GetADObject ) )]
        [Browsable( true )]
        [Editor( typeof( Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor ), typeof( UITypeEditor ) )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public string ObjectName
        {
            get { return (string)base.GetValue( GetADObject.ObjectNameProperty ); }
            set { base.SetValue( GetADObject.ObjectNameProperty, value ); }
        }

        // ObjectDomain
        public static readonly DependencyProperty ObjectDomainProperty = System.Workflow.ComponentModel.DependencyProperty.Register( "ObjectDomain", typeof( string ),
        typeof( Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.GetADObject ) );
        // Needed whenever ObjectPath is blank. ADHelper turns this value into the path used as the
        // search root.
        [LocCategory( "Category_Parameters_FindObjectByName", typeof( GetADObject ) )]
        [LocDisplayName( "PropName_ObjectDomain", typeof( GetADObject ) )]
        [LocDescription( "PropDesc_ObjectDomain", typeof( GetADObject ) )]
        [Browsable( true )]
        [Editor( typeof( Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor ), typeof( UITypeEditor ) )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public string ObjectDomain
        {
            get { return (string)base.GetValue( GetADObject.ObjectDomainProperty ); }
            set { base.SetValue( GetADObject.ObjectDomainProperty, value ); }
        }

        // ObjectType
        [LocCategory( "Category_Parameters_FindObjectByName", typeof( GetADObject ) )]
        [LocDisplayName( "PropName_ObjectType", typeof( GetADObject ) )]
        [LocDescription( "PropDesc_ObjectType", typeof( GetADObject ) )]
        [Browsable( true )]
        [LocDefaultValue( typeof(string), "ADObjectType_User", typeof( GetADObject ) )]
        public ADObjectType ObjectType
        {
            get { return this._ObjectType; }
            set { this._ObjectType = value; }
        }

        // OutputObject
        public static DependencyProperty OutputObjectProperty = DependencyProperty.Register( "OutputObject", typeof( object ),
        typeof( GetADObject ) );
        // Execute always stores a List<DirectoryObject> here, even when it finds a single object
        // by path, so bound consumers receive a list.
        [LocCategory( "Category_ReadOnlyOutput", typeof( GetADObject ) )]
        [LocDisplayName( "PropName_OutputObject", typeof( GetADObject ) )]
        [LocDescription( "PropDesc_OutputObject", typeof( GetADObject ) )]
        [Browsable( true )]
        [ReadOnly( true )]
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors" )]
        [Output()]
        [ShowInWFSEditors()]
        [BindTypes( new Type[] { typeof( WorkflowStudio.ActivityLibrary.ActiveDirectory.DirectoryObject ) } )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public object OutputObject
        {
            get { return base.GetValue( GetADObject.OutputObjectProperty ); }
            set { base.SetValue( GetADObject.OutputObjectProperty, value ); }
        }

        // Runs synchronously and returns Closed. On success OutputObject holds at least one
        // DirectoryObject. On any failure an Exception propagates, and OutputObject is left as it
        // was before the call.
        protected override ActivityExecutionStatus Execute( ActivityExecutionContext executionContext )
        {
            // Expansion runs before any property is read, so the trimming and checks below see the
            // expanded text.
            ExpandStringProperties( executionContext.Activity );
            try
            {
                // Only non-blank values are trimmed. A whitespace-only value stays as it is, but
                // every later check trims again, so it counts as empty.
                string picker_ObjectPath = ObjectPath;
                if ( picker_ObjectPath != null && picker_ObjectPath.Trim().Length > 0 )
                {
                    picker_ObjectPath = picker_ObjectPath.Trim();
                }
                string picker_ObjectName = ObjectName;
                if ( picker_ObjectName != null && picker_ObjectName.Trim().Length > 0 )
                {
                    picker_ObjectName = picker_ObjectName.Trim();
                }
                string picker_ObjectDomain = ObjectDomain;
                if ( picker_ObjectDomain != null && picker_ObjectDomain.Trim().Length > 0 )
                {
                    picker_ObjectDomain = picker_ObjectDomain.Trim();
                }
                // If all three inputs are blank, this error reports all three as missing.
                if ( ( picker_ObjectPath == null || picker_ObjectPath.Trim().Length == 0 ) && ( picker_ObjectName == null || picker_ObjectName.Trim().Length == 0 ) && ( picker_ObjectDomain == null || picker_ObjectDomain.Trim().Length == 0 ) )
                {
                    throw new ArgumentException( String.Format( Resources.ERR_RequiredProperties_5, Resources.PropName_ObjectPath, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName ) );
                }
                // Without a path, both name and domain are required. For example, ObjectName
                // "srv01" with a blank ObjectDomain reaches this throw.
                if ( ( picker_ObjectPath == null || picker_ObjectPath.Trim().Length == 0 ) && ( picker_ObjectName == null || picker_ObjectName.Trim().Length == 0 || picker_ObjectDomain == null || picker_ObjectDomain.Trim().Length == 0 ) )
                {
                    throw new ArgumentException( String.Format( Resources.ERR_RequiredProperties_4, Resources.PropName_ObjectPath, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName ) );
                }
                List<DirectoryObject> retVal = new List<DirectoryObject>();
                // Path takes precedence. This branch runs no search and adds exactly one entry.
                if ( picker_ObjectPath != null && picker_ObjectPath.Trim().Length > 0 )
                {
                    logObject = picker_ObjectPath;
                    retVal.Add( new DirectoryObject( new DirectoryEntry( picker_ObjectPath ) ) );
                }
                else
                {
                    //// Find AD Object using its name
                    logObject = picker_ObjectName + EnglishOnly.InWithSpaces + picker_ObjectDomain;
                    // The returned path becomes the root of the search. Disposal of the entry is
                    // handled by the using statement on the next line.
                    string dsPath = ADHelper.BuildLDAPPathFromDomainDNS( picker_ObjectDomain );
                    using ( DirectoryEntry dsEntry = new DirectoryEntry( dsPath ) )
                    if ( dsEntry != null )
                    {
                        //// Find matching objects
                        DirectorySearcher dsSearcher = new DirectorySearcher( dsEntry );
                        // The filter template is chosen from ObjectType, and the escaped name is
                        // formatted into it.
                        string filter = "";
                        if ( this.ObjectType == ADObjectType.Computer )
                        {
                            filter = String.Format( EnglishOnly.LDAPSearchFilter_Computer, EscapeLdapFilterValue( picker_ObjectName ) );
                        }
                        else if ( this.ObjectType == ADObjectType.Group )
                        {
                            filter = String.Format( EnglishOnly.LDAPSearchFilter_Group, EscapeLdapFilterValue( picker_ObjectName ) );
                        }
                        else
                        {
                            filter = String.Format( EnglishOnly.LDAPSearchFilter_User, EscapeLdapFilterValue( picker_ObjectName ) );
                        }
                        dsSearcher.Filter = filter;
                        // The result collection is disposed by the using statement. A search that
                        // finds nothing leaves retVal empty, which leads to the throw below.
                        using ( SearchResultCollection findResults = dsSearcher.FindAll() )
                        foreach ( SearchResult res in findResults )
                        {
                            retVal.Add( new DirectoryObject( res.GetDirectoryEntry() ) );
                        }
                        dsSearcher.Dispose();
                    }
                }

                // This exception is caught by the handler below and rewrapped, like any other
                // failure.
                if ( retVal.Count == 0 )
                {
                    throw new Exception( String.Format( Resources.ERR_FailedToFindSpecifiedAdObject, this.ObjectType.ToString(), logObject ) );
                }
                // Only the first result's Path is kept in logObject, even when the search returned
                // several matches.
                logObject = retVal[0].Path;
                OutputObject = retVal;
            }
            catch ( Exception ex )
            {
                // Every exception, including the ArgumentExceptions thrown above, is replaced by a
                // plain Exception, so its original type is not kept. When an inner exception
                // exists, its full ToString text is appended after a newline.
                string sErrorText = String.Format( Resources.ERR_SomeError, ex.Message.ToString() );
                if ( ex.InnerException != null && ex.InnerException.ToString().Length > 0 )
                {
                    sErrorText += String.Format( Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString() );
                }
                throw new Exception( sErrorText );
            }

            return ActivityExecutionStatus.Closed;
        }

        // escapes filter metacharacters, leaving '*' as the name wildcard
        private static string EscapeLdapFilterValue( string value )
        {
            // The backslash must be replaced first; otherwise the backslashes added by the later
            // replacements would be escaped again. For example, "a(b" becomes "a\28b", but with
            // the backslash replaced last it would become "a\5c28b". The method expects a non-null
            // value; Execute calls it only with a name that is non-blank after trimming.
            return value.Replace( "\\", "\\5c" ).Replace( "(", "\\28" ).Replace( ")", "\\29" ).Replace( "\0", "\\00" );
        }
    }
}
