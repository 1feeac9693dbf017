/*
 * Holds designer-wide state in static fields and builds the application's layered configuration at
 * startup. InitializeConfig first derives versioned folder paths under the common, local and
 * roaming application data folders. It then opens three views of one mapped configuration. When
 * the machine-level file does not exist yet, it seeds that file with default assembly references,
 * toolbox entries and a user section, saves it, and reopens all three views. The configuration and
 * path properties return null until InitializeConfig has run, so it must be called before anything
 * reads them. StartExpressRuntime and StopExpressRuntime pass the runtime through one static
 * field, so a stop acts on whatever reference the most recent start stored.
 */
using System;
using System.IO;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Configuration;

using ActiproSoftware.SyntaxEditor.Addons.CSharp;
using ActiproSoftware.SyntaxEditor.Addons.VB;

using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio;


using System.Xml;

using WFSDesignerLibrary;

using WFSResources = Obrotro.WorkflowStudio.WFSResources;

namespace WFSDesigner
{
    /// <summary>
    /// Static holder for designer-wide settings. Every field is shared by the whole process and
    /// keeps its value until the process exits.
    /// </summary>
    public static class Globals
    {
        #region Private Members

        /// <summary>
        /// Null until InitializeConfig assigns it or a caller uses the setter. InitializeConfig
        /// assigns it on every call, so a value set earlier through the property is overwritten.
        /// </summary>
        private static string workflowFoldersPath = null;
        /// <summary>
        /// Read from the resources when the class is first initialized. The setter can replace it
        /// for the rest of the process.
        /// </summary>
        private static string projectFileExtension = WFSResources.Properties.Resources.WfsProjectExtension;

        /// <summary>
        /// Both syntax language objects are created once, during type initialization. Each getter
        /// then returns that same instance to every caller, so all editors share one C# and one VB
        /// language object.
        /// </summary>
        private static CSharpSyntaxLanguage csharpSyntaxLanguage = new CSharpSyntaxLanguage();
        private static VBSyntaxLanguage vbSyntaxLanguage = new VBSyntaxLanguage();

        /// <summary>
        /// All three views are null until InitializeConfig opens them. appConfiguration reads only
        /// the machine-level file. localConfiguration merges the machine, roaming and local user
        /// files. roamingConfiguration merges the machine and roaming files.
        /// </summary>
        private static Configuration appConfiguration = null;
        private static Configuration localConfiguration = null;
        private static Configuration roamingConfiguration = null;

        /// <summary>
        /// Once InitializeConfig has run, this holds the versioned local settings folder itself,
        /// with no file name appended.
        /// </summary>
        private static string configurationFilePath = null;
        /// <summary>
        /// Set by InitializeConfig to a file named by the SnippetsFileName resource, inside the
        /// same versioned local folder as the user configuration file.
        /// </summary>
        private static string snippetsFilePath = null;

        /// <summary>
        /// Holds the reference returned by StartExpressRuntime; it is null before the first start.
        /// </summary>
        private static GALRETIAWorkflowRuntime expressRuntime = null;
 
        #endregion

        #region Public Properties

        /// <summary>
        /// Plain read/write wrapper with no validation, so null or any string is accepted.
        /// InitializeConfig later replaces whatever was stored here.
        /// </summary>
        public static string WorkflowFoldersPath
        {
            get { return Globals.workflowFoldersPath; }
            set { Globals.workflowFoldersPath = value; }
        }

        /// <summary>
        /// Read/write wrapper over the field initialized from the resources. Changing it affects
        /// every later reader in the process.
        /// </summary>
        public static string ProjectFileExtension
        {
            get { return Globals.projectFileExtension; }
            set { Globals.projectFileExtension = value; }
        }

        /// <summary>
        /// Returns the single shared instance created at type initialization; the getter never
        /// creates a new one.
        /// </summary>
        public static CSharpSyntaxLanguage CSharpSyntaxLanguage
        {
            get { return Globals.csharpSyntaxLanguage; }
        }

        public static VBSyntaxLanguage VBSyntaxLanguage
        {
            get { return Globals.vbSyntaxLanguage; }
        }

        /// <summary>
        /// Machine-level view only. Changes saved through it go to the configuration file under the
        /// common application data folder, which all users of the machine read.
        /// </summary>
        public static Configuration AppConfiguration
        {
            get { return Globals.appConfiguration; }
        }

        /// <summary>
        /// Merged view over the machine, roaming and local user files. Saving through it writes the
        /// local user file, and the machine values stay underneath as defaults.
        /// </summary>
        public static Configuration LocalConfiguration
        {
            get { return Globals.localConfiguration; }
        }

        /// <summary>
        /// Merged view over the machine and roaming user files. Saving through it writes the
        /// roaming user file.
        /// </summary>
        public static Configuration RoamingConfiguration
        {
            get { return Globals.roamingConfiguration; }
        }

        /// <summary>
        /// Null until InitializeConfig has run. It only names a path: nothing in this class creates
        /// or reads the snippets file.
        /// </summary>
        public static string SnippetsFilePath
        {
            get { return Globals.snippetsFilePath; }
        }

        /// <summary>
        /// Returns the stored runtime reference. StopExpressRuntime does not clear it, so it still
        /// returns the same object after a stop.
        /// </summary>
        public static GALRETIAWorkflowRuntime ExpressRuntime
        {
            get{return Globals.expressRuntime;}
        }

        /// <summary>
        /// Returns the versioned local folder path computed by InitializeConfig, not a file path.
        /// Callers that need a file inside it have to combine the file name themselves.
        /// </summary>
        public static string ConfigFilePath
        {
            get { return Globals.configurationFilePath; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds three file paths from the same chain of folder names and maps them into one
        /// ExeConfigurationFileMap, then opens a view per user level. It seeds the machine file on
        /// first run and finally sets WorkflowFoldersPath. The seeding helpers work only on the
        /// in-memory appConfiguration, so they must run before the Save call and the reopen.
        /// </summary>
        public static void InitializeConfig()
        {
            string localApplicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string obrotro = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Obrotro;
            string workflowStudio = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio;
            string workflowStudioNoSpaces = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudioNoSpace;
            // The file version of the executing assembly becomes a folder name. An assembly with a
            // different file version therefore uses a fresh set of folders, finds no machine file
            // on its first start, and seeds its own defaults instead of reading an earlier
            // version's settings.
            string version = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            string userConfigFileName = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.UserConfigFileName;

            // Machine-wide file: CommonApplicationData, then the three name resources in order,
            // then the file version folder, and finally the AppConfigFileName resource as the file
            // name.
            string commonApplicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            commonApplicationDataFolderPath = Path.Combine(commonApplicationDataFolderPath, obrotro);
            commonApplicationDataFolderPath = Path.Combine(commonApplicationDataFolderPath, workflowStudio);
            commonApplicationDataFolderPath = Path.Combine(commonApplicationDataFolderPath, workflowStudioNoSpaces);
            commonApplicationDataFolderPath = Path.Combine(commonApplicationDataFolderPath, version);
            commonApplicationDataFolderPath = Path.Combine(commonApplicationDataFolderPath, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.AppConfigFileName);

            // The local user path walks the same segment chain under LocalApplicationData. Only
            // the root folder and the final file name differ from the machine path.
            string localUserAppConfigFolderPath = Path.Combine(localApplicationDataFolderPath, obrotro);
            localUserAppConfigFolderPath = Path.Combine(localUserAppConfigFolderPath, workflowStudio);
            localUserAppConfigFolderPath = Path.Combine(localUserAppConfigFolderPath, workflowStudioNoSpaces);
            localUserAppConfigFolderPath = Path.Combine(localUserAppConfigFolderPath, version);

            // Captured before the file name is appended, so configurationFilePath ends at the
            // version folder.
            configurationFilePath = localUserAppConfigFolderPath;

            // Now the full local user file path: the version folder plus the UserConfigFileName
            // resource.
            localUserAppConfigFolderPath = Path.Combine(localUserAppConfigFolderPath, userConfigFileName);

            // GetDirectoryName strips the user file name that was just appended. The snippets file
            // therefore lands beside the local user file, which makes it equal to
            // configurationFilePath combined with the SnippetsFileName resource.
            snippetsFilePath = Path.Combine(Path.GetDirectoryName(localUserAppConfigFolderPath), Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SnippetsFileName);

            // The roaming user file uses the same chain and the same UserConfigFileName as the
            // local one. Only the ApplicationData root tells the two apart.
            string roamingApplicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string roamingUserAppConfigFolderPath = Path.Combine(roamingApplicationDataFolderPath, obrotro);
            roamingUserAppConfigFolderPath = Path.Combine(roamingUserAppConfigFolderPath, workflowStudio);
            roamingUserAppConfigFolderPath = Path.Combine(roamingUserAppConfigFolderPath, workflowStudioNoSpaces);
            roamingUserAppConfigFolderPath = Path.Combine(roamingUserAppConfigFolderPath, version);
            roamingUserAppConfigFolderPath = Path.Combine(roamingUserAppConfigFolderPath, userConfigFileName);

            // One map feeds all three opens. The user level passed to each
            // OpenMappedExeConfiguration call decides which of the mapped files that view reads
            // and merges.
            ExeConfigurationFileMap execonfigurationFileMap = new ExeConfigurationFileMap();
            execonfigurationFileMap.ExeConfigFilename = commonApplicationDataFolderPath;
            execonfigurationFileMap.LocalUserConfigFilename = localUserAppConfigFolderPath;
            execonfigurationFileMap.RoamingUserConfigFilename = roamingUserAppConfigFolderPath;
            
            // Opening does not need the files to exist. A missing file yields an empty
            // configuration whose HasFile is false, and the check below relies on that.
            appConfiguration = ConfigurationManager.OpenMappedExeConfiguration(execonfigurationFileMap, ConfigurationUserLevel.None);
            localConfiguration = ConfigurationManager.OpenMappedExeConfiguration(execonfigurationFileMap, ConfigurationUserLevel.PerUserRoamingAndLocal);
            roamingConfiguration = ConfigurationManager.OpenMappedExeConfiguration(execonfigurationFileMap, ConfigurationUserLevel.PerUserRoaming);

            // Only the machine-level file is checked. If it already exists, nothing is seeded,
            // even when the user files are missing. New defaults added to the helpers below also
            // never reach an existing file.
            if (!appConfiguration.HasFile)
            {
                // Order matters here. The toolbox step reads the ProjectSettings/Defaults section
                // that CreateInitialAppConfigSettings has just added to the same unsaved
                // appConfiguration.
                CreateInitialAppConfigSettings();
                CreateInitialToolBoxItemConfigSettings();
                CreateUserInfoSection();

                // Writes the new groups and sections into the machine-level file under the common
                // application data folder. Nothing here catches a failure of Save, so it
                // propagates to the caller of InitializeConfig before the views are reopened.
                appConfiguration.Save();

                // Reopen all settings now that the common settings have been written
                appConfiguration = ConfigurationManager.OpenMappedExeConfiguration(execonfigurationFileMap, ConfigurationUserLevel.None);
                // The user-level views opened earlier were read while the machine file was absent.
                // Without reopening them, they would not see the ProjectSettings and UserSettings
                // declarations just written.
                localConfiguration = ConfigurationManager.OpenMappedExeConfiguration(execonfigurationFileMap, ConfigurationUserLevel.PerUserRoamingAndLocal);
                roamingConfiguration = ConfigurationManager.OpenMappedExeConfiguration(execonfigurationFileMap, ConfigurationUserLevel.PerUserRoaming);
            }

            // Computed on every call, not only on first run: the Personal folder combined with the
            // WorkflowStudio resource name. This code only stores the path and does not create the
            // directory.
            Globals.workflowFoldersPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio);
        }

        /// <summary>
        /// Each call builds a new WFSDesignerLib and replaces the stored reference. If
        /// StartExpressRuntime is called twice without a stop, only the latest runtime stays
        /// reachable through ExpressRuntime.
        /// </summary>
        public static void StartExpressRuntime()
        {
            expressRuntime = new WFSDesignerLib().StartExpressRuntime();
        }

        /// <summary>
        /// Uses a fresh WFSDesignerLib instance, so the object that started the runtime is not
        /// needed to stop it; the only link between the two calls is the reference in
        /// expressRuntime. The field is left set after stopping.
        /// </summary>
        public static void StopExpressRuntime()
        {
            new WFSDesignerLib().StopExpressRuntime(expressRuntime);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create the config file sections for the default assemblies
        /// </summary>
        private static void CreateInitialAppConfigSettings()
        {
            // All eighteen assembly entries share this one try. An exception partway keeps the
            // entries already added, skips the rest, and is traced with code 8307 and swallowed,
            // after which InitializeConfig still saves whatever was added.
            try
            {
                ConfigurationSectionGroup projectSettingsGroup = new ConfigurationSectionGroup();
                // The group is named ProjectSettings. The section added below becomes
                // ProjectSettings/Defaults, the path that CreateInitialToolBoxItemConfigSettings
                // looks up.
                appConfiguration.SectionGroups.Add("ProjectSettings", projectSettingsGroup);

                ProjectDefaultsConfigurationSection defaultsSection = new ProjectDefaultsConfigurationSection();
                // MachineToLocalUser lets this section also be defined in the roaming and local
                // user files. The merged user views can then override these machine defaults.
                defaultsSection.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToLocalUser;
                projectSettingsGroup.Sections.Add("Defaults", defaultsSection);

                // Each entry is only a full assembly display-name string. Nothing is loaded or
                // checked here, so the listed assemblies need not be present when the defaults are
                // written.
                AssemblyConfigurationElement assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                // A new element is created for every entry, so each Add receives its own object
                // rather than the one already in the collection.
                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Data, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Drawing.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Transactions, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Web, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Web.Services, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Workflow.ComponentModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Workflow.Runtime, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                // This entry carries a different version number from the other workflow
                // assemblies. The same display name is used below for the ReceiveActivity and
                // SendActivity toolbox entries.
                assemblyConfigElement.AssemblyName = "System.WorkflowServices, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Xml, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Windows.Forms, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "CustomActivityLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=433aa5a48606865d";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec";
                defaultsSection.Assemblies.Add(assemblyConfigElement);

                assemblyConfigElement = new AssemblyConfigurationElement();
                assemblyConfigElement.AssemblyName = "System.Management.Automation, Version=1.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                defaultsSection.Assemblies.Add(assemblyConfigElement);
            }
            catch (Exception ex)
            {
                // Code 8307 is used only here. Any failure in the method is traced and swallowed,
                // so InitializeConfig continues with the toolbox defaults.
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);
            }
        }

        /// <summary>
        /// Create the config file sections for the default toolbox items
        /// </summary>
        private static void CreateInitialToolBoxItemConfigSettings()
        {
            // Relies on CreateInitialAppConfigSettings having added this section to the same
            // in-memory configuration, since nothing has been saved yet. The `as` cast yields null
            // instead of throwing if the section is absent or of another type.
            ProjectDefaultsConfigurationSection defaultsSection = appConfiguration.GetSection("ProjectSettings/Defaults") as ProjectDefaultsConfigurationSection;

            // Declared outside every try so each catch can read the AssemblyName and Name of the
            // element it was building when it traces the failure. It always holds the element
            // created most recently.
            ToolBoxItemConfigurationElement toolBoxItemConfigElement = null;

            // This full display name serves as both the Assembly.Load argument and the
            // AssemblyName stored on every entry taken from this library, so the entries refer to
            // exactly this version.
            string uiActivityLibraryString = "UserInteractionActivityLibrary, Version=2.0.0.0, Culture=neutral, PublicKeyToken=008138c62476c92e";

            // The outer try covers both loading and type enumeration. If the assembly cannot be
            // found or GetTypes throws, the whole library is skipped and traced with code 8302,
            // and the method goes on to the next library.
            try
            {
                Assembly uiActivityLibrary = Assembly.Load(uiActivityLibraryString);

                // GetTypes returns every type defined in the assembly, public or not, including
                // abstract and nested ones. IsSubclassOf is true for types deriving from Activity
                // at any depth and false for Activity itself.
                foreach (Type assemblytype in uiActivityLibrary.GetTypes())
                {
                    if(assemblytype.IsSubclassOf(typeof(Activity)))
                    {
                        try
                        {
                            // A failure while building or adding one entry skips only that type.
                            // It is traced with code 8301 along with the assembly and type name,
                            // and the loop moves on to the next type.
                            toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();

                            toolBoxItemConfigElement.Name = assemblytype.FullName;
                            toolBoxItemConfigElement.AssemblyName = uiActivityLibraryString;
                            // Reflected activities are always shown and get no ToolBoxPath, unlike
                            // the built-in entries below, which set one explicitly.
                            toolBoxItemConfigElement.ShowInToolBox = true;
                            defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
                        }
                        catch
                        {
                            // Safe to dereference here because the element is created as the first
                            // step inside the try, before anything that can throw. The trace names
                            // the entry that failed.
                            TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8302);
            }

            // Handled exactly like the first scanned library: loaded by full display name, with
            // every Activity subclass added as a visible entry that carries this display name.
            string powerShellActivityLibraryString = "PowerShellActivityLibrary, Version=2.0.0.0, Culture=neutral, PublicKeyToken=e72d449ab14675b4";

            try
            {
                // Loaded independently of the first library, so a missing first library does not
                // stop this one from being scanned.
                Assembly powerShellLibrary = Assembly.Load(powerShellActivityLibraryString);

                foreach (Type assemblytype in powerShellLibrary.GetTypes())
                {
                    if(assemblytype.IsSubclassOf(typeof(Activity)))
                    {
                        try
                        {
                            toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();

                            toolBoxItemConfigElement.Name = assemblytype.FullName;
                            toolBoxItemConfigElement.AssemblyName = powerShellActivityLibraryString;
                            toolBoxItemConfigElement.ShowInToolBox = true;
                            defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
                        }
                        catch
                        {
                            TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8302);
            }

            // Builtin Activity System.Workflow.Activities.CallExternalMethodActivity

            try
            {
                // Built-in entries are written from fixed type and assembly names without loading
                // or checking the types. Each has its own try, so one failure skips only that
                // entry and is traced with code 8301.
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.CallExternalMethodActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                // Hidden by default and filed under WorkflowControl/Advanced. Most built-ins
                // follow this pattern, while the Delay, Parallel, Sequence, FaultHandler and Throw
                // entries are shown and filed directly under WorkflowControl.
                toolBoxItemConfigElement.ShowInToolBox = false;
                // The path is built by joining resource strings with "/", for example the
                // WorkflowControl text, then "/", then the Advanced text.
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.CodeActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.CodeActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.CompensatableSequenceActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.CompensatableSequenceActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.ConditionedActivityGroup

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.ConditionedActivityGroup";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.DelayActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.DelayActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                // One of the five built-ins shown by default. Its path is the WorkflowControl
                // resource alone, with no Advanced segment.
                toolBoxItemConfigElement.ShowInToolBox = true;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.EventDrivenActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.EventDrivenActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.EventHandlingScopeActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.EventHandlingScopeActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.HandleExternalEventActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.HandleExternalEventActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }           

            // Builtin Activity System.Workflow.Activities.IfElseActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.IfElseActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.InvokeWebServiceActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.InvokeWebServiceActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                // A third segment nests this entry one level deeper, as
                // WorkflowControl/Advanced/WebServices. The input, output and fault entries below
                // use the same three-part path.
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced + "/" + WFSResources.Properties.Resources.WebServices;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.InvokeWorkflowActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.InvokeWorkflowActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.ListenActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.ListenActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.ParallelActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.ParallelActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                // Shown by default and placed at the top level, like the Delay entry.
                toolBoxItemConfigElement.ShowInToolBox = true;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.PolicyActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.PolicyActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.ReplicatorActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.ReplicatorActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.SequenceActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.SequenceActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                // Shown by default at the top level, the third of the five visible built-ins.
                toolBoxItemConfigElement.ShowInToolBox = true;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.WebServiceInputActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.WebServiceInputActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                // Same three-part WebServices path as the InvokeWebServiceActivity entry, so the
                // web service activities are grouped together.
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced + "/" + WFSResources.Properties.Resources.WebServices;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.WebServiceOutputActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.WebServiceOutputActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                // Shares the WebServices path with the input and fault entries.
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced + "/" + WFSResources.Properties.Resources.WebServices;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.WebServiceFaultActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.WebServiceFaultActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                // The last of the four entries under the WebServices path.
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced + "/" + WFSResources.Properties.Resources.WebServices;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.WhileActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.WhileActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.SetStateActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.SetStateActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.StateActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                // The state-machine activities in this run of entries are all hidden and filed
                // under Advanced, like most built-ins.
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.StateActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.StateFinalizationActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.StateFinalizationActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.StateInitializationActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.StateInitializationActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.StateMachineWorkflowActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.StateMachineWorkflowActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.Activities, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.ComponentModel.CompensatableTransactionScopeActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.ComponentModel.CompensatableTransactionScopeActivity";
                // Entries from the System.Workflow.ComponentModel namespace name that assembly
                // rather than System.Workflow.Activities, so each AssemblyName matches the
                // namespace in its Name.
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.ComponentModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.ComponentModel.CompensateActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.ComponentModel.CompensateActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.ComponentModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.ComponentModel.FaultHandlerActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.ComponentModel.FaultHandlerActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.ComponentModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                // Shown by default at the top level, an exception among the ComponentModel
                // entries, which are otherwise hidden.
                toolBoxItemConfigElement.ShowInToolBox = true;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.ComponentModel.SuspendActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.ComponentModel.SuspendActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.ComponentModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.ComponentModel.SynchronizationScopeActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.ComponentModel.SynchronizationScopeActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.ComponentModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.ComponentModel.TerminateActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.ComponentModel.TerminateActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.ComponentModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.ComponentModel.ThrowActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.ComponentModel.ThrowActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.ComponentModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                // The fifth and last built-in shown by default, directly under WorkflowControl.
                toolBoxItemConfigElement.ShowInToolBox = true;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.ComponentModel.TransactionScopeActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.ComponentModel.TransactionScopeActivity";
                toolBoxItemConfigElement.AssemblyName = "System.Workflow.ComponentModel, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }


            // Builtin Activity System.Workflow.Activities.ReceiveActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.ReceiveActivity";
                // The type name is in the System.Workflow.Activities namespace but the entry names
                // the System.WorkflowServices assembly, with the same version listed in the
                // default assemblies above.
                toolBoxItemConfigElement.AssemblyName = "System.WorkflowServices, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Builtin Activity System.Workflow.Activities.SendActivity

            try
            {
                toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();
                toolBoxItemConfigElement.Name = "System.Workflow.Activities.SendActivity";
                // Same assembly and placement as the ReceiveActivity entry.
                toolBoxItemConfigElement.AssemblyName = "System.WorkflowServices, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                toolBoxItemConfigElement.ShowInToolBox = false;
                toolBoxItemConfigElement.ToolBoxPath = WFSResources.Properties.Resources.WorkflowControl + "/" + WFSResources.Properties.Resources.Advanced;
                defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
            }
            catch
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
            }

            // Scanned after all the built-ins, so its entries follow them in the ToolBoxItems
            // collection. The load, filter and failure handling match the earlier scanned
            // libraries.
            string wfMgmtActivityLibraryString = "WorkflowControlActivityLibrary, Version=2.0.0.0, Culture=neutral, PublicKeyToken=54b05aaa1b4867f9";

            try
            {
                Assembly wfMgmtActivityLibrary = Assembly.Load(wfMgmtActivityLibraryString);

                foreach (Type assemblytype in wfMgmtActivityLibrary.GetTypes())
                {
                    if(assemblytype.IsSubclassOf(typeof(Activity)))
                    {
                        try
                        {
                            toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();

                            toolBoxItemConfigElement.Name = assemblytype.FullName;
                            toolBoxItemConfigElement.AssemblyName = wfMgmtActivityLibraryString;
                            toolBoxItemConfigElement.ShowInToolBox = true;
                            defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
                        }
                        catch
                        {
                            TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8302);
            }

            // The string, not the variable name, decides which assembly is loaded and recorded as
            // AssemblyName on each entry.
            string webActivityLibraryString = "WorkflowMgmtActivityLibrary, Version=2.0.0.0, Culture=neutral, PublicKeyToken=5254fa9dae934602";

            try
            {
                // Loaded independently, so a failure in any earlier library does not prevent this
                // one from being scanned.
                Assembly webActivityLibrary = Assembly.Load(webActivityLibraryString);

                foreach (Type assemblytype in webActivityLibrary.GetTypes())
                {
                    if(assemblytype.IsSubclassOf(typeof(Activity)))
                    {
                        try
                        {
                            toolBoxItemConfigElement = new ToolBoxItemConfigurationElement();

                            toolBoxItemConfigElement.Name = assemblytype.FullName;
                            toolBoxItemConfigElement.AssemblyName = webActivityLibraryString;
                            toolBoxItemConfigElement.ShowInToolBox = true;
                            defaultsSection.ToolBoxItems.Add(toolBoxItemConfigElement);
                        }
                        catch
                        {
                            TraceHelper.TraceError(SourceNameConstants.DUI, 8301, toolBoxItemConfigElement.AssemblyName, toolBoxItemConfigElement.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After this last library the method returns. Nothing is saved here;
                // InitializeConfig saves once all three seeding steps have run.
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8302);
            }
        }

        /// <summary>
        /// Create the UserSettings group and its UserAppSettings section
        /// </summary>
        private static void CreateUserInfoSection()
        {
            // The last of the three seeding steps. Like the others it only changes the in-memory
            // appConfiguration, and with no try here any exception propagates out of
            // InitializeConfig before Save runs.
            ConfigurationSectionGroup userSettingsGroup = new ConfigurationSectionGroup();
            appConfiguration.SectionGroups.Add("UserSettings", userSettingsGroup);

            UserInfoConfigurationSection userAppSection = new UserInfoConfigurationSection();
            // MachineToLocalUser lets the roaming and local user files carry their own
            // UserAppSettings. localConfiguration and roamingConfiguration then merge those over
            // this empty machine-level copy.
            userAppSection.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToLocalUser;
            userSettingsGroup.Sections.Add("UserAppSettings", userAppSection);
        }

        #endregion
    }
}
