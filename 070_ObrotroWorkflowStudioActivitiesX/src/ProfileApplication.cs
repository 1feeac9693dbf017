/*
 * Captures a streaming application profile as one workflow step. It creates a RADE package and
 * target in ProfileDirectory, gives the target its languages and operating systems, and optionally
 * links other profiles. It then launches the installer through the target, ends the sandbox
 * processes the installer leaves behind, runs discovery, and saves the profile. The settings live
 * in dependency properties edited in the designer, and Execute reads them only after workflow
 * variables in them have been expanded. On success the saved profile's path goes to the read-only
 * ProfileFileName output. Any failure is rethrown as a single Exception with a message built from
 * resource strings.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

//Workflow Foundation
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;

//CustomActivityLibrary
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;

using System.Workflow.ComponentModel.Serialization;
using System.IO.Compression;
using Obrotro.WorkflowStudio;
using System.Diagnostics;
using ObrotroRADESDK;
using System.ComponentModel.Design.Serialization;

using PS = System.Management.Automation;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;

#endregion

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    // The attributes supply the localized name and description, the icons, the toolbox tree path
    // and a validator. They also name the assemblies the activity references and set
    // BindingListSerializer as the markup serializer.
    [LocDisplayName("ActivityName_ProfileApplication", typeof(ProfileApplication))]
    [LocDescription("ActivityDesc_ProfileApplication", typeof(ProfileApplication))]

    [ActivityReferenceAssemblies(new string[] {    //NOTE: When adding or modifying referenced assemblies than please make the modifications in all activities where these assemblies are used.
          "Obrotro.XenApp.Commands, Version=1.0.0.0, Culture=neutral, PublicKeyToken=334ca49fc17d4db1"
        , "Obrotro.Commands.HelpGenerator.Attributes, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0e2ebf8b5b86d6ce"
        , "Obrotro.Diagnostics, Version=1.0.19.0, Culture=neutral, PublicKeyToken=7110990e26881462"
        , "Obrotro.Diagnostics.Recorder.Cdf, Version=1.0.19.0, Culture=neutral, PublicKeyToken=7110990e26881462"
        , "Obrotro.IconConverter, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0e2ebf8b5b86d6ce"
        , "Obrotro.IMA, Version=0.0.0.0, Culture=neutral, PublicKeyToken=9a3e1481111787da"
        , "Obrotro.IMA.Interop, Version=1.0.0.0, Culture=neutral, PublicKeyToken=334ca49fc17d4db1"
        , "Obrotro.IMA.RemoteAccessClient, Version=1.0.0.0, Culture=neutral, PublicKeyToken=9a3e1481111787da"
        , "Obrotro.Streaming.Profiles, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0e2ebf8b5b86d6ce"
        , "Obrotro.XenApp.Commands.Data, Version=1.0.0.0, Culture=neutral, PublicKeyToken=334ca49fc17d4db1"
        , "Obrotro.XenApp.Commands.Service, Version=1.0.0.0, Culture=neutral, PublicKeyToken=334ca49fc17d4db1"
        , "radesdkpia, Version=5.2.0.1227, Culture=neutral, PublicKeyToken=3bc9be4938d7e342"})]

    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_ProfileApplication_h32bit_32.png", AssemblyType = typeof(ProfileApplication))]
    [ToolboxBitmap(typeof(ProfileApplication), "Resources.000_ProfileApplication_h32bit_16.png")]
    [ActivityTreePath("ActivityTreePath_StreamingProfiler", typeof(ProfileApplication))]
    [ActivityValidator(typeof(ProfileApplicationValidator))]
    
    [DesignerAttribute(typeof(BaseActivityDesigner))]    
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
	public class ProfileApplication : ActivityBase
	{
        FaultHandlersActivity faultHandlersActivity1;

		// Sets the default activity name "profileApplication" for each new instance. The
		// constructor calls it.
		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "profileApplication";
		}
       

        public ProfileApplication()
        {
            InitializeComponent();
        }

        #region Dependency Properties

        // Registered as object so a binding can be attached, with BindTypes limited to string.
        public static DependencyProperty LinkedProfilesDirProperty = DependencyProperty.Register("LinkedProfilesDir", typeof(object), typeof(ProfileApplication));

        [LocDisplayName("PropName_LinkedProfilesDir", typeof(ProfileApplication))]                  //Friendly name
        [Editor(typeof(LinkedProfilesEditor), typeof(System.Drawing.Design.UITypeEditor))]          //Editor for this property
        [BindTypes(new Type[] { typeof(string) })]                                                  //Bind the types for the binding
        [LocCategory("PropParameters", typeof(ProfileApplication))]                                 //Category
        [LocDescription("PropDesc_LinkedProfilesDir", typeof(ProfileApplication))]                  //Description                        
        public object LinkedProfilesDir
        {
            get { return base.GetValue(LinkedProfilesDirProperty); }
            // The (string) cast lets null through, which is stored as null. Any non-null value
            // that is not a string throws InvalidCastException before anything is stored.
            set { base.SetValue(LinkedProfilesDirProperty, (string)value); }
        }




        // Holds a comma-separated list of profile names. Execute uses it only when
        // LinkedProfilesDir is also non-empty.
        public static DependencyProperty LinkedProfilesNamesProperty = DependencyProperty.Register("LinkedProfilesNames", typeof(object), typeof(ProfileApplication));

         [LocDisplayName("PropName_LinkedProfilesNames", typeof(ProfileApplication))]                //Friendly name
         [Editor(typeof(LinkedProfilesEditor), typeof(System.Drawing.Design.UITypeEditor))]          //Editor for this property
         [BindTypes(new Type[] { typeof(string) })]                                                 //Bind the types for the binding
         [LocCategory("PropParameters", typeof(ProfileApplication))]                                 //Category	
         [LocDescription("PropDesc_LinkedProfilesNames", typeof(ProfileApplication))]               //Description                         
         public object LinkedProfilesNames
        {
            get { return base.GetValue(LinkedProfilesNamesProperty); }
            // Same cast rule as LinkedProfilesDir: only strings or null can be stored.
            set { base.SetValue(LinkedProfilesNamesProperty, (string)value); }
        }




        // Path of the installer executable that Execute passes to target.StartInstaller.
        public static DependencyProperty InstallerFilePathProperty = DependencyProperty.Register("InstallerFilePath", typeof(string), typeof(ProfileApplication));


        [LocDisplayName("PropName_ProfileApplication_InstallerFilePath", typeof(ProfileApplication))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.OpenFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [LocCategory("PropParameters", typeof(ProfileApplication))]                                 //Category	
        [LocDescription("PropDesc_ProfileApplication_InstallerFilePath", typeof(ProfileApplication))]    //Description
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string InstallerFilePath
        {
            get { return ((string)(base.GetValue(InstallerFilePathProperty))); }
            set { base.SetValue(InstallerFilePathProperty, value); }
        }
       
        // Passed unchanged as the installer's command line in the same StartInstaller call.
        public static DependencyProperty InstallerCommandLineProperty = DependencyProperty.Register("InstallerCommandLine", typeof(string), typeof(ProfileApplication));

        [LocDisplayName("PropName_ProfileApplication_InstallerCommandLine", typeof(ProfileApplication))]  //Friendly name
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]                    //Editor for this property		
        [Browsable(true)]
        [LocCategory("PropParameters", typeof(ProfileApplication))]                                 //Category
        [LocDescription("PropDesc_ProfileApplication_InstallerCommandLine", typeof(ProfileApplication))]        //Description				
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string InstallerCommandLine
        {
            get { return ((string)(base.GetValue(InstallerCommandLineProperty))); }
            set { base.SetValue(InstallerCommandLineProperty, value); }
        }

       

        
        // Execute uses this folder three times: to create the package, to save the profile, and as
        // the first part of the ProfileFileName output.
        public static DependencyProperty ProfileDirectoryProperty = DependencyProperty.Register("ProfileDirectory", typeof(string), typeof(ProfileApplication));

        [LocDisplayName("PropName_ProfileApplication_ProfileDirectory", typeof(ProfileApplication))]     //Friendly name
        [Editor(typeof(OpenFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]                    //Editor for this property
        [Browsable(true)]
        [LocCategory("PropParameters", typeof(ProfileApplication))]                                         	
        [LocDescription("PropDesc_ProfileApplication_ProfileDirectory", typeof(ProfileApplication))]       //Description               
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ProfileDirectory
        {
            get { return ((string)(base.GetValue(ProfileDirectoryProperty))); }
            set { base.SetValue(ProfileDirectoryProperty, value); }
        }
        


        
        // Execute uses this name twice in the output path, once as a subfolder and once as the
        // file name before the ".profile" extension.
        public static DependencyProperty ProfileNameProperty = DependencyProperty.Register("ProfileName", typeof(string), typeof(ProfileApplication));

        [LocDisplayName("PropName_ProfileApplication_ProfileName", typeof(ProfileApplication))]     //Friendly name
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]                    //Editor for this property		
        [Browsable(true)]
        [LocCategory("PropParameters", typeof(ProfileApplication))]                                 //Category
        [LocDescription("PropDesc_ProfileApplication_ProfileName", typeof(ProfileApplication))]     //Description                
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ProfileName
        {
            get { return ((string)(base.GetValue(ProfileNameProperty))); }
            set { base.SetValue(ProfileNameProperty, value); }
        }
        


        
        // Stored as text. Execute turns it into the target's language list through
        // LanguagesEditor.MakeLCIDStringListFromCulturesList.
        public static DependencyProperty LanguagesProperty = DependencyProperty.Register("Languages", typeof(object), typeof(ProfileApplication));

        [LocDisplayName("PropName_Languages", typeof(ProfileApplication))]                          //Friendly name
        [Editor(typeof(LanguagesEditor), typeof(System.Drawing.Design.UITypeEditor))]                //Editor for this property        
        [BindTypes(new Type[] { typeof(string) })]                                                 //Bind the types for the binding	
        [Browsable(true)]
        [LocCategory("PropParameters", typeof(ProfileApplication))]                                     //Category
        [LocDescription("PropDesc_Languages", typeof(ProfileApplication))]                          //Description
        public object Languages
        {
            get { return base.GetValue(LanguagesProperty); }
            // The (string) cast means only strings or null can be stored, which the later (String)
            // cast in Execute relies on.
            set { base.SetValue(LanguagesProperty, (string)value); }
        }


        // Stored as text. Execute turns it into integer OS codes with
        // OSsEditor.GetOSCodesFromList.
        public static DependencyProperty TargetOSProperty = DependencyProperty.Register("TargetOS", typeof(object), typeof(ProfileApplication));

        [LocDisplayName("PropName_TargetOS", typeof(ProfileApplication))]                           //Friendly name                                   
        [Editor(typeof(OSsEditor), typeof(System.Drawing.Design.UITypeEditor))]                      //Editor for this property        
        [BindTypes(new Type[] { typeof(string) })]                                                 //Bind the types for the binding	
        [Browsable(true)]
        [LocCategory("PropParameters", typeof(ProfileApplication))]                                     //Category
        [LocDescription("PropDesc_TargetOS", typeof(ProfileApplication))]                           //Description
        public object TargetOS
        {
            get { return base.GetValue(TargetOSProperty); }
            set { base.SetValue(TargetOSProperty, (string)value); }
        }

        
        
        // Read-only output that Execute writes only after the profile has been saved. If any
        // earlier step throws, it keeps its previous value.
        public static DependencyProperty ProfileFileNameProperty = DependencyProperty.Register("ProfileFileName", typeof(string), typeof(ProfileApplication));

        [LocDisplayName("PropName_ProfileFileName", typeof(ProfileApplication))]    //Friendly name
        [LocDescription("PropDesc_ProfileFileName", typeof(ProfileApplication))]    //Description
        [ReadOnly(true)]
        [OutputAttribute()]
        [LocCategory("Read_Only_Output", typeof(ProfileApplication))]
        public string ProfileFileName
        {
            get { return ((string)(base.GetValue(ProfileFileNameProperty))); }
            set { base.SetValue(ProfileFileNameProperty, value); }
        }




        // Registered as object so it can hold either a bool or a string, and Browsable(false)
        // hides it from the property grid.
        public static DependencyProperty PerformVirtualRestartProperty = DependencyProperty.Register("PerformVirtualRestart", typeof(object), typeof(ProfileApplication));

        [LocDisplayName("PropName_PerformVirtualRestart", typeof(ProfileApplication))]               //Friendly name        
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]                  //Editor for this property                        
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]                                    //Bind the types for the binding	
        [LocCategory("PropParameters", typeof(ProfileApplication))]                                 //Category
        [LocDescription("PropDesc_PerformVirtualRestart", typeof(ProfileApplication))]              //Description        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object PerformVirtualRestart
        {
            get
            {
                //The values for the dropdown options are dynamic, they are what the user selected in the previous activity.
                //Register the values with the dropdownlist custom editor (force DropDownList as the editor)
                DependencyProperty pDependencyProperty = ProfileApplication.PerformVirtualRestartProperty;
                // Writes the static list that every DropDownList editor shows, so reading this
                // property switches that editor to the boolean choices.
                DropDownList.listEntries = GlobalUtilities.BoolValues;

                //return the current value                                               
                return base.GetValue(pDependencyProperty);
            }
            set
            {
                //Ensure the value of the child references (like activity references) is set correctly at design time
                DependencyProperty pDependencyProperty = ProfileApplication.PerformVirtualRestartProperty;

                // A null assignment is ignored and the previous value is kept. Any other value is
                // stored with no type check.
                if (value != null)
                {
                    //just set it
                    base.SetValue(pDependencyProperty, value);
                }
            }
        }


        #endregion


        // Runs every stage in one synchronous call and returns Closed only when all of them
        // succeed. Each stage depends on objects built by the stages before it, so their order
        // matters.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //set all the slot values and expand the workflow dependency properties (WF variables)
            base.ExpandStringProperties(executionContext.Activity);

            // All the RADE calls sit inside this try so that the catch below reports any failure
            // the same way.
            try
            {
                ObrotroRADESDK.IRADEPackage2 package;
                ObrotroRADESDK.IRADETarget target;

                //Create an RADE package and target
                package = (ObrotroRADESDK.IRADEPackage2)new ObrotroRADESDK.CRADEPackageClass();
                // The package and target are COM class instances, cast to the interfaces that the
                // rest of the method calls.
                target = (ObrotroRADESDK.IRADETarget)new ObrotroRADESDK.CRADETargetClass();

                package.Create(ProfileDirectory);
                // package.Create must run first, because the target is created at the package's
                // TgtBuildLocation, which comes from that package.
                target.Create(package.TgtBuildLocation);
                target.Languages = Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.LanguagesEditor.MakeLCIDStringListFromCulturesList((String)Languages);    //This activity itself has languages property (but it's a separate property)

                //Add any supported OS's that are not already in the tgt object
                ObrotroRADESDK.IRADETargetOSCollection targetOSs = (ObrotroRADESDK.IRADETargetOSCollection)target.SupportedOS;
                // Collects the OS codes the new target already lists, so the loop below adds only
                // codes that are missing.
                List<int> targetOSList = new List<int>();

                foreach (ObrotroRADESDK.IRADETargetOS targetOS in targetOSs)
                {
                    targetOSList.Add(targetOS.OS);
                }

                int[] newOSCodes = OSsEditor.GetOSCodesFromList((String)TargetOS);

                // Example: if the target already lists code 5 and TargetOS yields 5 and 6, only 6
                // gets a new TargetOS entry.
                foreach (int newOSCode in newOSCodes)
                {
                    if (!targetOSList.Contains(newOSCode))
                    {
                        ObrotroRADESDK.IRADETargetOS targetOS = (ObrotroRADESDK.IRADETargetOS)new ObrotroRADESDK.CRADETargetOSClass();
                        targetOS.OS = newOSCode;
                        // Each OS added here gets service pack level 0, 0, 0.
                        targetOS.SetServicePackLevel(0, 0, 0);
                        targetOSs.Add(targetOS);
                    }
                }

                //Add the target after the values are set
                ObrotroRADESDK.IRADETargetCollection targets;
                targets = package.Targets;
                // Adds the target to the package's Targets collection now that its languages and
                // OS list are set.
                targets.Add(target);

                // TrackData sends a progress message from the resources before and after each
                // stage, so the log shows how far the run got before a failure.
                TrackData(Properties.Resources.TRACK_SettingLinkedProfiles);

                //Optional - Linked profiles (if they are specified)
                if (((String)LinkedProfilesDir != null) && ((String)LinkedProfilesDir != String.Empty)
                        && ((String)LinkedProfilesNames != null) && ((String)LinkedProfilesNames != String.Empty))
                {
                    ObrotroRADESDK.IRADEPackage2 newPackage = package as ObrotroRADESDK.IRADEPackage2;

                    // The cast with "as" gives null only when package is not an IRADEPackage2, and
                    // in that case the linked-profile settings are skipped.
                    if (newPackage != null)
                    {
                        newPackage.LinkedProfilesLocation = (String)LinkedProfilesDir;

                        // Example: "Base,Office" gives "Base" and "Office", each passed to
                        // AddLinkedProfile. No trimming happens, so "Base, Office" passes "
                        // Office" with its leading space.
                        String[] linkedProfileNames = ((String)LinkedProfilesNames).Split(','); //Split on the commas

                        foreach (String linkedProfileName in linkedProfileNames)
                        {
                            newPackage.AddLinkedProfile(linkedProfileName);
                        }
                    }
                }

                // The launch mode argument on the next call makes StartInstaller wait until the
                // launched process exits before the method continues.
                TrackData(Properties.Resources.TRACK_StartingInstaller);
                //Launch the installer and wait for the launched process to exit
                target.StartInstaller(InstallerFilePath, InstallerCommandLine, null, 1); //1=RADE_INSTALLER_LAUNCH_MODE_DI_LAUNCH_WAIT_FOR_PROCESS_EXIT_AND_MSI
                TrackData(Properties.Resources.TRACK_InstallerEnded);	
                TrackData(Properties.Resources.TRACK_TerminatingProcesses);
                //Kill the processes that the installer left behind
                int[] leftOverProcesses = (int[])target.EnumSandboxProcesses();

                // EnumSandboxProcesses may return null, which is checked here. The loop below only
                // logs each process; it does not end any of them.
                if (leftOverProcesses != null)
                {
                    foreach (int pid in leftOverProcesses)
                    {
                        try
                        {
                            // GetProcessById throws ArgumentException when the process has already
                            // exited. Reading MainModule can throw Win32Exception or
                            // InvalidOperationException. All three are ignored, so one process
                            // that can't be inspected does not stop the rest from being logged.
                            System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(pid);
                            if (p != null)
                            {
                                TrackData(String.Format(Properties.Resources.TRACK_ProcessWillBeTerminated, p.MainModule));
                            }
                        }
                        catch (ArgumentException) { }
                        catch (InvalidOperationException) { }
                        catch (Win32Exception) { }
                    }
                }

                // Sandbox processes are ended in one call, and only when the list is non-empty,
                // whether or not the logging above succeeded for each one.
                if (leftOverProcesses != null && leftOverProcesses.Length > 0)
                {   
                    target.KillSandboxProcesses(leftOverProcesses);
                }
                // Discovery runs only after the leftover processes have been ended.
                TrackData(Properties.Resources.TRACK_StartingDiscovery);
                //Run the discovery
                target.RunDiscovery();
                TrackData(Properties.Resources.TRACK_DiscoveryEnded);
                TrackData(Properties.Resources.TRACK_StartingSavingTheProfile);
                //Save the profile
                package.SaveAs(ProfileDirectory, ProfileName,
                    1);	//1=RADE_PROFILE_SAVE_COMPATIBILITY_CDP
                // After this message the output path is composed. For example, ProfileDirectory
                // "C:\Profiles" and ProfileName "App" give "C:\Profiles\App\App.profile" on
                // Windows.
                TrackData(Properties.Resources.TRACK_ProfileSaved);
                //set the output property
                ProfileFileName = ProfileDirectory + Path.DirectorySeparatorChar
                    + ProfileName + Path.DirectorySeparatorChar + ProfileName + ".profile";

            }
            catch (Exception e)
            {
                //output to be caught by the test code or the host runner
                string err = string.Format(Properties.Resources.ERR_General, e.Message.ToString());
                // The inner exception's text is appended only when an inner exception exists and
                // its text is not empty.
                if (e.InnerException != null && e.InnerException.ToString().Length > 0)
                {
                    err += string.Format(Properties.Resources.ERR_AdditionalErrorInfo, e.InnerException.ToString());
                }
                // The new Exception carries only the composed message text. The original exception
                // is not attached as its InnerException.
                throw new Exception(err);

            }
            // Reached only when no stage threw, so this step never reports itself as still
            // executing.
            return ActivityExecutionStatus.Closed;
        }

            
    }
}
