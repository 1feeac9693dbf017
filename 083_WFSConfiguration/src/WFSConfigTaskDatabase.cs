/*
 * Creates or upgrades the workflow store database on a SQL Server and records where it lives.
 * Execute is the entry point: it runs ConfigureDatabase and turns any exception into a Failed
 * status with a message. ConfigureDatabase opens a connection and can drop the database first. It
 * then runs a PowerShell script that writes per-database copies of the SQL and batch templates in
 * Helpers.SQLFolder. A missing database is built from those copies and ApplySecurity grants the
 * current user the admin role; an existing one gets upgrade scripts only when flagged. Finally the
 * server and database name are saved to the local configuration. The generated file names (for
 * example Tables.Store.sql) must match the names built from the arrays further down.
 */
using System;
using System.Text;
using Obrotro.WorkflowStudio.Common;
using System.Data;
using System.Data.SqlClient;
using WFSDesignerLibrary;
using WFSConfiguration.Properties;
using System.IO;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Globalization;
using System.Configuration;
using System.Text.RegularExpressions;

namespace WFSConfiguration
{
    /// <summary>
    /// Task to configure workflow storage database 
    /// </summary>
    public class WFSConfigTaskDatabase : WFSConfigTaskBase
    {
        #region private

        /// <summary>
        /// Host name of the SQL Server; required, and joined with the instance name whenever one is
        /// given.
        /// </summary>
        private string server;
        /// <summary>
        /// Optional named instance; when null or empty the server name is used alone.
        /// </summary>
        private string sqlServerInstance;

        /// <summary>
        /// Target database name; it is substituted into the generated scripts, into the generated
        /// file names and into the DROP statement.
        /// </summary>
        private string databaseName;
        /// <summary>
        /// When true the database is dropped before the existence check, so the create path runs
        /// afterwards.
        /// </summary>
        private bool removeDatabase;
        /// <summary>
        /// Only the value true triggers the upgrade scripts for an existing database; null and
        /// false both leave it as is.
        /// </summary>
        private bool? doesDatabaseNeedUpgrade;

        #endregion

        /// <summary>
        /// Constructor accepting all parameters needed
        /// </summary>
        public WFSConfigTaskDatabase(string server,string sqlServerInstance,  string databaseName, bool removeDatabase, bool? doesDatabaseNeedUpgrade)
        {
            // The constructor only stores values; nothing is validated until ConfigureDatabase
            // runs during Execute.
            TaskTitle = "Workflow database";
            this.server = server;
            this.sqlServerInstance = sqlServerInstance;
            this.databaseName = databaseName;
            this.removeDatabase = removeDatabase;
            this.doesDatabaseNeedUpgrade = doesDatabaseNeedUpgrade;
        }

        /// <summary>
        /// Task Execution
        /// </summary>
        public override void Execute()
        {
            // Running is set before base.Execute so the status check after ConfigureDatabase can
            // tell whether anything moved the status during the run.
            TaskStatus = Status.Running;

            try
            {
                base.Execute();

                ConfigureDatabase();

                // Success is recorded only if the status is still Running, so a status changed
                // during the run is not overwritten.
                if (TaskStatus == Status.Running)
                {
                    TaskStatus = Status.Succeeded;
                    Message = Resources.MSG_SUCCESS_DATABASE;
                }

            }
            catch (ConfigurationErrorsException e)
            {
                // Reached for configuration errors, such as one raised when the local
                // configuration is saved at the end of ConfigureDatabase; the message prepends the
                // resource text to the error.
                TaskStatus = Status.Failed;

                Message = Resources.ERR_CONFIG_CHANGED_DB + Environment.NewLine + Environment.NewLine + "Error: " + e.Message;   
            }
            catch (Exception e)
            {
                // Any other failure lands here, including the ArgumentExceptions raised for
                // validation, script batches and role assignment; only the message is kept.
                TaskStatus = Status.Failed;

                Message = e.Message;               
            }
        }

        /// <summary>
        /// Configures Database
        /// </summary>
        private void ConfigureDatabase()
        {
            // The server is checked before anything else, so no connection is tried without one.
            if (string.IsNullOrEmpty(server))
            {
                throw new ArgumentException(Resources.ERR_NOSQLSERVER);
            }
            // the database name is pasted into SQL statements and scripts, so it must be a regular identifier
            if (!String.IsNullOrEmpty(databaseName) && !Regex.IsMatch(databaseName, @"^[\p{L}_@#][\p{L}\p{N}_@#$]*$"))
            {
                // For example "WF_Store1" passes, while "1Store" (leading digit) or "my-db"
                // (hyphen) fail. A null or empty name skips the pattern entirely.
                throw new ArgumentException("Invalid database name.");
            }
            // Declared outside the try so the finally block can close whatever was opened.
            SqlConnection conn = null;
            try
            {
                string sqlServerName;
                // The same rule is repeated in ApplySecurity, and this combined name is what gets
                // saved as DataSource.
                if (String.IsNullOrEmpty(sqlServerInstance))
                {
                    sqlServerName = server;
                }
                else
                {
                    sqlServerName = server + EnglishOnly.SQL_DELIMITER_CHAR + sqlServerInstance;
                }
                string authenticationMethod = EnglishOnly.SQL_AUTH_SSPI;
                // The same 5-second limit is passed to Helpers.DoesDatabaseExist later on.
                int connectionTimeout = 5; // limit connection time to 5 seconds

                // construct a connection string using the information provided
                string connstr = String.Format(CultureInfo.InvariantCulture, EnglishOnly.SQL_CONNSTR_FORMAT, sqlServerName, authenticationMethod, connectionTimeout);
                conn = new SqlConnection(connstr);
                // An unreachable server throws here; Execute turns that into a Failed status and
                // no files or settings are touched.
                conn.Open();

                // Dropping happens before the template copies and the existence check, so the rest
                // of the method treats the database as new.
                if (removeDatabase)
                {
                    // DROP THE Database specified, if instructed
                    string sqlcmd = String.Format(EnglishOnly.SQL_DROP_DATABASE, databaseName);
                    SqlCommand cmd = new SqlCommand(sqlcmd, conn);
                    cmd.ExecuteNonQuery();
                }

                Collection<PSObject> executionResults;
                // Powershell call to replace the references of WFDB to the appropriate database name in the script files
                Runspace runSpace = Helpers.CreateRunspace();
                // When no runspace is created, no copies are generated, and later steps read
                // whatever per-database copies already sit in SQLFolder.
                if (runSpace != null)
                {
                    // The runspace must be open before a pipeline can be created from it.
                    runSpace.Open();
                    Pipeline pipeLine = runSpace.CreatePipeline();
                    using (pipeLine)
                    {
                        // The script is plain text run top to bottom: two variables, then three
                        // function definitions, then the calls, so the functions exist before they
                        // are used.
                        StringBuilder powerShellScript = new StringBuilder();
                        powerShellScript.Append("$newdatabase=\"");
                        powerShellScript.Append(databaseName);
                        powerShellScript.Append("\"\n");

                        // The functions read $sqlFilesPath from the enclosing script scope rather
                        // than from a parameter.
                        powerShellScript.Append("$sqlFilesPath=\"");
                        powerShellScript.Append(Helpers.SQLFolder);
                        powerShellScript.Append("\"\n");

                        // Powershell script for replacing DATABASE name in the files
                        powerShellScript.Append("function ReplaceDB\n");
                        // ReplaceDB reads a template, replaces every case-sensitive WFDB with the
                        // new name and writes a sibling file. With name Store, ChangeExtension
                        // turns Tables.sql into Tables.Store.sql. The template is left untouched,
                        // so a later run with another name starts from it again.
                        powerShellScript.Append("{\n");
                        powerShellScript.Append("param( [string] $filename,[string]$newDatabase)\n");
                        powerShellScript.Append("$filePath = [System.IO.Path]::Combine($sqlFilesPath, $fileName)\n");
                        powerShellScript.Append("$file = Get-Item $filePath\n");
                        powerShellScript.Append("$buff = [System.IO.File]::ReadAllText($file.FullName)\n");
                        powerShellScript.Append("$content = $buff -creplace \"WFDB\", $newdatabase\n");
                        powerShellScript.Append("$newExtension = $newDatabase + \".sql\"\n");
                        powerShellScript.Append("$newname = [System.IO.Path]::ChangeExtension($filePath, $newExtension)\n");
                        // The trap makes a cmdlet invocation failure inside the function resume at
                        // the next statement instead of ending the whole script.
                        powerShellScript.Append("trap [System.Management.Automation.CmdletInvocationException]\n");
                        powerShellScript.Append("{\n");
                        powerShellScript.Append("continue\n");
                        powerShellScript.Append("}\n");
                        powerShellScript.Append("Write-Host $newname\n");
                        // Output overwrites any earlier copy with the same generated name.
                        powerShellScript.Append("$content | out-file $newname -encoding ASCII\n");
                        powerShellScript.Append("}\n");

                        // Powershell script for replacing USE DATABASE line  in the files
                        powerShellScript.Append("function ReplaceUseDB\n");
                        // ReplaceUseDB only rewrites the exact text "use WFDB"; other occurrences
                        // of WFDB in Initialize.sql and Upgrade.sql stay as they are.
                        powerShellScript.Append("{\n");
                        powerShellScript.Append("param( [string] $filename,[string]$newDatabase)\n");
                        powerShellScript.Append("$replacementString = \"use \" + $newDatabase\n");
                        powerShellScript.Append("$filePath = [System.IO.Path]::Combine($sqlFilesPath, $fileName)\n");
                        powerShellScript.Append("$file = Get-Item $filePath\n");
                        powerShellScript.Append("$buff = [System.IO.File]::ReadAllText($file.FullName)\n");
                        powerShellScript.Append("$content = $buff -creplace \"use WFDB\", $replacementString\n");
                        powerShellScript.Append("$newExtension = $newDatabase + \".sql\"\n");
                        powerShellScript.Append("$newname = [System.IO.Path]::ChangeExtension($filePath, $newExtension)\n");
                        powerShellScript.Append("trap [System.Management.Automation.CmdletInvocationException]\n");
                        powerShellScript.Append("{\n");
                        powerShellScript.Append("continue\n");
                        powerShellScript.Append("}\n");
                        powerShellScript.Append("Write-Host $newname\n");
                        powerShellScript.Append("$content | out-file $newname -encoding ASCII\n");
                        powerShellScript.Append("}\n");

                        // Powershell script for replacing SQL extension in the files
                        powerShellScript.Append("function ReplaceSQLExtension\n");
                        // ReplaceSQLExtension serves the batch files. With name Store, every
                        // ".sql" inside Install.bat becomes ".Store.sql", so the batch points at
                        // the generated copies, and the output is Install.Store.bat.
                        powerShellScript.Append("{\n");
                        powerShellScript.Append("param( [string] $filename,[string]$newDatabase)\n");
                        powerShellScript.Append("$filePath = [System.IO.Path]::Combine($sqlFilesPath, $fileName)\n");
                        powerShellScript.Append("$file = Get-Item $filePath\n");
                        powerShellScript.Append("$buff = [System.IO.File]::ReadAllText($file.FullName)\n");
                        powerShellScript.Append("$newSQLExtension = \".\" + $newdatabase + \".sql\"\n");
                        // The C# escape yields the regex \.sql, so the dot matches only a literal
                        // dot, case-sensitively.
                        powerShellScript.Append("$content = $buff -creplace \"\\.sql\", $newSQLExtension\n");
                        powerShellScript.Append("$newExtension = $newDatabase + \".bat\"\n");
                        powerShellScript.Append("$newname = [System.IO.Path]::ChangeExtension($filePath, $newExtension)\n");
                        powerShellScript.Append("trap [System.Management.Automation.CmdletInvocationException]\n");
                        powerShellScript.Append("{\n");
                        powerShellScript.Append("continue\n");
                        powerShellScript.Append("}\n");
                        powerShellScript.Append("Write-Host $newname\n");
                        powerShellScript.Append("$content | out-file $newname -encoding ASCII\n");
                        powerShellScript.Append("}\n");

                        // Calling functions
                        // database replacement  (general functionality : replace all occurances of WFDB in the files with appropriate database name)
                        powerShellScript.Append("ReplaceDB -filename 'Database.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'Tables.sql' -newDatabase $newdatabase\n");
                        // use database replacement (general functionality : replace use WFDB line  with use the appropriate database name  in the files)
                        powerShellScript.Append("ReplaceUseDB -filename 'Initialize.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceUseDB -filename 'Upgrade.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'Security.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'ServerCategoriesProcs.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'ServerProcs.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'WorkflowCategoryProcs.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'WorkflowHistoryProcs.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'WorkflowProcs.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'DeploymentCacheProcs.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'DeploymentDataProcs.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'DemoData.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'DropDatabase.sql' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceDB -filename 'DemoData.sql' -newDatabase $newdatabase\n");

                        // extension replacement
                        powerShellScript.Append("ReplaceSQLExtension -filename 'Install.bat' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceSQLExtension -filename 'UnInstall.bat' -newDatabase $newdatabase\n");

                        powerShellScript.Append("ReplaceSQLExtension -filename 'DemoData.bat' -newDatabase $newdatabase\n");


                        // Passing true makes the runspace treat the text as a script rather than
                        // as a command name.
                        string script = powerShellScript.ToString();
                        Command createPowerShellCallbackBatchFileCommand = new Command(script, true);
                        pipeLine.Commands.Add(createPowerShellCallbackBatchFileCommand);
                        // Invoke blocks until the script finishes, so the generated copies exist
                        // before the scripts are run below.
                        executionResults = pipeLine.Invoke();
                    }

                    // The pipeline has already been disposed by the using block before the
                    // runspace is closed.
                    runSpace.Close();
                    runSpace = null;
                }

                // Check if database exists
                if (Helpers.DoesDatabaseExist(server, sqlServerInstance, databaseName, connectionTimeout) == false)
                {
                    // These files are run in array order on the open connection, from Database.sql
                    // first to Initialize.sql last.
                    string[] databaseFiles = {
                                                 "Database.sql",
                                                 "Tables.sql",
                                                 "Security.sql",
                                                 "WorkflowCategoryProcs.sql",
                                                 "WorkflowProcs.sql",
                                                 "WorkflowHistoryProcs.sql",
                                                 "ServerCategoriesProcs.sql",
                                                 "ServerProcs.sql",
                                                 "DeploymentCacheProcs.sql",
                                                 "DeploymentDataProcs.sql",
                                                 "Initialize.sql"
                                              
                                             };
                    // Each template name gets the database name as a middle extension. For
                    // example, with Store, "Tables.sql" becomes "Tables.Store.sql", matching the
                    // PowerShell output.
                    for (int fileIndex = 0; fileIndex < databaseFiles.Length; fileIndex++)
                    {
                        // replace .sql wit .DatabaseName.sql
                        databaseFiles[fileIndex] = databaseFiles[fileIndex].Replace(".sql", "." + databaseName + ".sql");
                    }
                    // Security is applied only on this create path, after all creation scripts
                    // have run.
                    ExecuteSQLScriptFiles(conn, databaseFiles);
                    // Apply Security 
                    ApplySecurity();
                }
                else // Database Exist, but might need upgrade
                {
                    // check for upgrade flag
                    if (doesDatabaseNeedUpgrade == true && doesDatabaseNeedUpgrade != null)
                    {
                        // database exist, but maybe upgrade criterias needed
                        string[] databaseUpgradeFiles = {
                                                            "Upgrade.sql",
                                                            "security.sql",
                                                            "WorkflowCategoryProcs.sql",
                                                            "WorkflowProcs.sql",
                                                            "WorkflowHistoryProcs.sql",
                                                            "ServerCategoriesProcs.sql",
                                                            "ServerProcs.sql",                                                            
                                                            "DeploymentCacheProcs.sql",
                                                            "DeploymentDataProcs.sql"
                                                        };
                        // The same suffixing as the create path, so each name points at a
                        // generated copy.
                        for (int fileIndex = 0; fileIndex < databaseUpgradeFiles.Length; fileIndex++)
                        {
                            // replace .sql wit .DatabaseName.sql
                            databaseUpgradeFiles[fileIndex] = databaseUpgradeFiles[fileIndex].Replace(".sql", "." + databaseName + ".sql");
                        }
                        // The upgrade path runs no ApplySecurity, so existing role assignments are
                        // left alone.
                        ExecuteSQLScriptFiles(conn, databaseUpgradeFiles);

                    }
                }
                // everything's ok, save the configuration
                System.Configuration.Configuration appconfig = WFSDesigner.Globals.LocalConfiguration;
                // If the section is missing or of another type the cast yields null, nothing is
                // set, and Save below still runs.
                UserInfoConfigurationSection userprofilesettings = appconfig.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
                if (userprofilesettings != null)
                {
                    // The combined server\instance-style name is stored, so clients reconnect to
                    // the same instance.
                    userprofilesettings.DataSource = sqlServerName;
                    userprofilesettings.Database = databaseName;              
                }            
                // A configuration failure here reaches Execute as a ConfigurationErrorsException
                // and gets the dedicated error message.
                appconfig.Save();    
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // conn is still null if the failure came before it was created; otherwise it is
                // closed on success and on failure alike.
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
            }

        }// end of DB configuration

        #region database related helper functions
        /// <summary>
        ///  Executes a set of script files on a connected SQL instance
        /// </summary>
        /// <param name="sqlConnection"></param>
        /// <param name="Files"></param>
        private void ExecuteSQLScriptFiles(SqlConnection sqlConnection, string[] Files)
        {
            // For each of the file...
            foreach (string file in Files)
            {
                // Build the absolute pathname of the SQL script file   
                string filePath = Helpers.SQLFolder + Path.DirectorySeparatorChar + file;
                // A missing or unreadable file throws and is rethrown as an ArgumentException.
                // Remaining files are skipped, and batches already run from earlier files stay
                // applied.
                try
                {
                    //... Look for database file and process
                    using (StreamReader rdSQLScript = File.OpenText(filePath))
                    {
                    //...if the file was opened
                    if (rdSQLScript != null)
                    {
                        // Read all the lines in the file...
                        while (!rdSQLScript.EndOfStream)
                        {
                            // Lines are collected into one batch until a line that, trimmed,
                            // equals the GO constant in any case. For example, "CREATE TABLE A (x
                            // int)", a comment line and "GO" give the batch "CREATE TABLE A (x
                            // int)\n". Comment lines are dropped.
                            bool gotTheGoStatement = false;
                            string scriptLine = null;
                            do
                            {
                                string currentLine = rdSQLScript.ReadLine();

                                // ReadLine returns null at end of stream, which ends the batch
                                // without a GO.
                                if (currentLine == null)
                                {
                                    break;
                                }
                                // Is this the GO statement that ends the statement
                                if (currentLine.Trim().Equals(EnglishOnly.SQL_STATEMENT_GO, StringComparison.OrdinalIgnoreCase))
                                {
                                    gotTheGoStatement = true;
                                }
                                // Is this line a comment
                                else if (currentLine.Trim().StartsWith(EnglishOnly.SQL_COMMENT_CHAR, StringComparison.Ordinal))
                                {
                                    // Do nothing with comments
                                }
                                else
                                {
                                    // Keep building the SQL  statement
                                    scriptLine += String.Format(CultureInfo.InvariantCulture, "{0}\n", currentLine);
                                }
                            }
                            while (!rdSQLScript.EndOfStream && !gotTheGoStatement);

                            // Only batches closed by GO are executed, so text after the last GO in
                            // a file is read but not run.
                            if (gotTheGoStatement)
                            {
                                // Execute the SQL statement that has been read from the file...
                                SqlCommand cmd = new SqlCommand(scriptLine, sqlConnection);
                                cmd.CommandType = CommandType.Text;
                                try
                                {
                                    // Each batch is its own command on the shared connection, and
                                    // no transaction spans the batches.
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception e)
                                {
                                    // The SQL error is rewrapped with its message only, and the
                                    // outer catch wraps it once more the same way.
                                    throw new ArgumentException(e.Message);
                                }

                            } // End if gotTheGoStatement
                        } // End while we havent reached EOF     
                    } //end if the file was opened
                    }
                }// end try
                catch (Exception e)
                {
                    throw new ArgumentException(e.Message);
                }

            } // End foreach file in Files
        } // End of ExecuteSQLScriptFiles
         
        /// <summary>
        /// Applies the security 
        /// </summary>
        private void ApplySecurity()
        {
            // The current Windows account is composed as domain, delimiter, user name, and
            // receives the admin role.
            string username = Environment.UserDomainName + EnglishOnly.USERNAME_DELIMITER_CHAR + Environment.UserName;
            WFStoreDB storeDB = new WFStoreDB();
            // WFStoreDB makes its own connection, using the same server and instance rule as
            // ConfigureDatabase.
            string sqlServerName = String.IsNullOrEmpty(sqlServerInstance) ? server : server + EnglishOnly.SQL_DELIMITER_CHAR + sqlServerInstance;
            // wCheck for the  successful connection
            bool result = storeDB.Connect(sqlServerName, databaseName);
            // If the connection fails, no role is assigned and the error is reported to the caller.
            if (result != true)
            {
                // Without a connection no role is assigned and the caller sees a Failed status.
                throw new ArgumentException("Could not connect to database " + databaseName + ".");
            }
            if (result == true)
            {
                //  varibale user is just a local variable to hold results from the function call.
                // adding administrator rights to the user..
                DAL.User user = storeDB.AddStoreRoleAssignment(username, DAL.RoleType.Admin);
                // A null user counts as a failure only when LastError has text; a null user with
                // an empty LastError is accepted silently.
                if ((user == null) && (storeDB.LastError != null && storeDB.LastError.Length > 0))
                {
                    // An already-existing login is expected when the wizard runs a second time. Any
                    // other role assignment error is reported to the caller.
                    if (storeDB.LastError.StartsWith(Resources.ERR_MSG_FROM_SQL_ALREADYLOGIN, StringComparison.OrdinalIgnoreCase))
                    {
                        //This is fine as we were trying to set the login as a Administrator on the second time around.

                    }//end if user has been added to the Database
                    else
                    {
                        // Any role assignment error other than the already-existing login is
                        // raised, and Execute shows it as the task message.
                        throw new ArgumentException(storeDB.LastError);
                    }
                }// end if Database returned an error
            }//end if connection to the database succeeded 
        } // end of ApplySecurity      
        #endregion
    } // end of class
} // end of namespace
