namespace Obrotro.LSPostConfigTool
{
    /// <summary>
    /// Constants file
    /// </summary>
    public sealed class Constants
    {
        /// <summary>
        /// LMAdmin name
        /// </summary>
        public const string LMAdminExe = @"\lmadmin.exe";
        /// <summary>
        /// lsengportutil name
        /// </summary>
        public const string LSPortUtilExe = @"\lsportutil.exe";
        /// <summary>
        /// LSPostConfigHelper executable
        /// </summary>
        public const string AdminChangePExe = @"\LSPostConfigHelper.exe";
        /// <summary>
        /// Sub folder with LSG server
        /// </summary>
        public const string LSFolderName = @"\ls";
        /// <summary>
        /// Sub folder with license files
        /// </summary>
        public const string MyFilesFolderName = @"\MyFiles";
        /// <summary>
        /// LMAdmin executable name
        /// </summary>
        public const string LMAdminExeWithoutSlash = "lmadmin.exe";
        /// <summary>
        /// Success
        /// </summary>
        public const int LMAdminPCSuccess = 0;
        /// <summary>
        /// Command line incorrect args
        /// </summary>
        public const int LMAdminPCIncorrectArgs = 1;
        /// <summary>
        /// Tool already ran so cannot run again
        /// </summary>
        public const int LMAdminPCRunOnce = 2;
        /// <summary>
        /// Error - cannot find license files
        /// </summary>
        public const int LMAdminPCLicFileLocNotFound = 3;
        /// <summary>
        /// Error - LSRoot not found
        /// </summary>
        public const int LMAdminPCLsRootLocNotFound = 4;
        /// <summary>
        /// Invalid inputs to The tool
        /// </summary>
        public const int LMAdminPCInvalidInputs = 5;
        /// <summary>
        /// Unknown stage of install
        /// </summary>
        public const int LMAdminPCInvalidInstallStage = 6;
        /// <summary>
        /// An exception occured
        /// </summary>
        public const int LMAdminPCException = 7;
        /// <summary>
        /// LS port in use
        /// </summary>
        public const int LMAdminPCLSPortInUse = 8;
        /// <summary>
        /// VD port in use
        /// </summary>
        public const int LMAdminPCVDPortInUse = 9;
        /// <summary>
        /// Web port in use
        /// </summary>
        public const int LMAdminPCWebPortInUse = 10;
        /// <summary>
        /// Could not change the admin details in the
        /// config file
        /// </summary>
        public const int LMAdminPCCannotChangeAdminDetails = 11;
        /// <summary>
        /// Could not start lmadmin process
        /// </summary>
        public const int LMAdminPCCannotRunLMAdmin = 12;
        /// <summary>
        /// Admin details did not change
        /// </summary>
        public const int LMAdminPCUnchangedAdminP = 13;
        /// <summary>
        /// Could not register in DataStore
        /// </summary>
        public const int LMAdminPCClusterRegError = 14;
        /// <summary>
        /// Could not find Temp directory
        /// </summary>
        public const int LMAdminPCCannotGetTempDir = 15;
        /// <summary>
        /// Error occured in lsengportutil
        /// </summary>
        public const int LMAdminPCLSPortUtilError = 16;
        /// <summary>
        /// Error occurred while updating config XML
        /// </summary>
        public const int LMAdminPCUpgradeError = 17;
        /// <summary>
        /// VD port is invalid
        /// </summary>
        public const int LMAdminPCVDPortInvalid = 18;
        /// <summary>
        /// LS port is invalid
        /// </summary>
        public const int LMAdminPCLSPortInvalid = 19;
        /// <summary>
        /// WEB port is not valid
        /// </summary>
        public const int LMAdminPCWebPortInvalid = 20;
        /// <summary>
        /// Password is invalid
        /// </summary>
        public const int LMAdminPCPasswordInvalid = 21;
        /// <summary>
        /// Ports are the same
        /// </summary>
        public const int LMAdminPCSamePorts = 22;
        /// <summary>
        /// Config Location not found
        /// </summary>
        public const int LMAdminConfigLocationNotFound = 23;
        /// <summary>
        /// Server XML has related errors
        /// </summary>
        public const int LMAdminServerXmlError = 24;
        /// <summary>
        /// Special case - Direct install
        /// </summary>
        public const int LMAdminPCCaseDirectInstall = 100;
        /// <summary>
        /// Special case - LS is being upgraded
        /// </summary>
        public const int LMAdminPCCaseLSUpgrade = 101;
        /// <summary>
        /// Special case - LMAdmin is being upgraded
        /// </summary>
        public const int LMAdminPCCaseLMAdminUpgrade = 102;
        /// <summary>
        /// default ls port
        /// </summary>
        public const string LMAdminPCLSDefaultPort = "27000";
        /// <summary>
        /// default vd port
        /// </summary>
        public const string LMAdminPCVDDefaultPort = "7279";
        /// <summary>
        /// default web port
        /// </summary>
        public const string LMAdminPCWebDefaultPort = "8082";
        /// <summary>
        /// Event Log number
        /// </summary>
        public const int LMAdminPCEventLogBaseNum = 6000;
        /// <summary>
        /// Ports need to lie between the range
        /// </summary>
        public const int LMAdminPCPortMin = 1;
        /// <summary>
        /// Ports need to lie between the range
        /// </summary>
        public const int LMAdminPCPortMax = 65535;
        /// <summary>
        /// Name of LM Service
        /// </summary>
        public const string LSServiceName = "Obrotro Licensing";
        /// <summary>
        /// Default admin name
        /// </summary>
        public const string LMAdminDefaultAdminString = ".";
        // Args specified by installer
        /// <summary>
        /// This string will be specified when upgrading from a version 
        /// which was not part of ICS/ASPS/CPS/ASSPME/CPSPME/CPSENT
        /// i.e only XPE
        /// 
        /// if arg is - /configOnly /LSConfigPath=some/path, then upgrading from 
        /// version 4.5. So upgrade it.
        /// </summary>
        public const string LMAdminUpgradeFromKey = "UpgradeFrom";
        /// <summary>
        /// For upgrade key
        /// </summary>
        public const string LMAdminUpgradeKey = "Upgrade";
        /// <summary>
        /// Cluster node reg key
        /// </summary>
        public const string LMAdminClusteringRegKey = "RegClustering";
        /// <summary>
        /// Setup clustering key
        /// </summary>
        public const string LMAdminClusteringSetupKey = "SetUpClustering";
        /// <summary>
        /// LMC key
        /// </summary>
        public const string LMCUpgradeKey = "LMC";
        /// <summary>
        /// License with enterprise features
        /// </summary>
        public const string ObrotroStartupLicName = "obrotro_startup.lic";
        /// <summary>
        /// License not containing 3 licensing features
        /// </summary>
        public const string ObrotroStartupLicTempName = "obrotro_startup.lic.new";
        /// <summary>
        /// Root directory values to fetch locally
        /// </summary>
        public const string LMAdminRDLocation = "RDLocation";//HKLM
        /// <summary>
        /// Use value
        /// </summary>
        public const string LMAdminDefaultLocaleValue = "value";
        /// <summary>
        /// Use this value
        /// </summary>
        public const string LMAdminRootRegKeyValue = "Root";//HKLM
        /// <summary>
        /// Config registry value
        /// </summary>
        public const string LMAdminConfigRegKeyValue = "config";
        /// <summary>
        /// Post config tool path
        /// </summary>
        public const string LMAdminPostConfigToolDir = "PostConfigToolDir";
        /// <summary>
        /// COMMON_PROGRAMS id
        /// </summary>
        public const int CommonProgramsId = 23;
        /// <summary>
        /// MAX PATH
        /// </summary>
        public const int MAX_PATH = 260;

        /// <summary>
        /// The private constructor stops anyone creating an instance, because the class only holds
        /// constants. C# copies const values into every assembly that uses them, so a changed value
        /// needs those callers rebuilt. Executable and folder names start with a backslash so they
        /// can be added straight onto a directory path. LMAdminExeWithoutSlash is the bare name for
        /// places that need no separator. Result codes 0 to 24 are outcomes of a run. Codes 100 to
        /// 102 mark install cases and are kept apart from them. Default ports are strings, and any
        /// port must lie between LMAdminPCPortMin and LMAdminPCPortMax, that is 1 to 65535.
        /// </summary>
        private Constants()
        {
        }
    }

}
