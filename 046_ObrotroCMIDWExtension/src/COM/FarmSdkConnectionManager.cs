/*
 * Opens the farm CMO's SDK connection either against the server currently providing the farm or
 * through a database redirection read from a text file beside the executing assembly. The
 * constructor makes that choice and stores it in a static field, so each new instance rereads the
 * file and its result applies to all instances. EstablishConnectionWithFarm opens only when the
 * providing server has changed since its last call, and reports open failures to the SDK error
 * handler instead of throwing them.
 */
using System;
using System.Reflection;
using System.IO;

using Obrotro.CMI.DWExtension.CmoTypes.Farm;

namespace Obrotro.CMI.DWExtension.COM
{
    internal class FarmSdkConnectionManager
    {
        /// <summary>
        /// Holds either the literal SERVER or DbRedirect: followed by a file path.
        /// </summary>
        private static string DB_REDIRECTION_STRING;
        private Cmo m_farmCmo;
        /// <summary>
        /// Starts empty, so the first connected server counts as a change and triggers an open.
        /// </summary>
        private string m_currentConnectionServerName = string.Empty;

        internal FarmSdkConnectionManager(Cmo farm)
        {
			LocateCpsDatabase();
            m_farmCmo = farm;
        }

        private void LocateCpsDatabase()
        {
            string connectToClause = null;
            string assemblyPath = Assembly.GetExecutingAssembly().Location;
            // Cuts the file name off the location, leaving its folder without a trailing
            // separator.
            assemblyPath = assemblyPath.Substring(0, assemblyPath.LastIndexOf(Path.DirectorySeparatorChar));
            // The file's whole text is compared exactly, so any other content, including SERVER
            // followed by a newline, is treated as a path.
            string fileName = assemblyPath + @"\cpsmdbLocation.txt";

            if (File.Exists(fileName))
            {
                connectToClause = File.ReadAllText(fileName);

                if (connectToClause != "SERVER")
                {
                    // A path that does not exist falls back to SERVER below, as does a missing
                    // location file.
                    if (false == File.Exists(connectToClause))
                    {
                        connectToClause = null;
                    }
                    else
                    {
                        connectToClause = "DbRedirect:" + connectToClause;
                    }
                }
            }

            if (connectToClause == null)
            {
                connectToClause = "SERVER";
            }

            DB_REDIRECTION_STRING = connectToClause;
        }

        internal void EstablishConnectionWithFarm()
        {
            string currentServerName = "Invalid";
            try
            {
                if (m_farmCmo.Extension.SdkConnectionService.IsNewFarmConnected(m_farmCmo.Name))
                {
                    currentServerName = m_farmCmo.Extension.SdkConnectionService.GetConnectionServerForNewFarm(m_farmCmo.Name);

                    if (m_currentConnectionServerName != currentServerName)
                    {
                        // The server providing this Farm has changed,
                        //  so we need to get a new SDK connection
                        m_currentConnectionServerName = currentServerName;

                        // m_currentConnectionServerName is already updated here, so if the open
                        // below fails, later calls for the same server do not try again. With
                        // SERVER the SDK object opens against the providing server; otherwise the
                        // redirection string is passed in its place.
                        if (DB_REDIRECTION_STRING == "SERVER")
                        {
                            try
                            {
                                m_farmCmo.SdkObject.Open(currentServerName);
                            }
                            catch (Exception ex)
                            {
                                //
                                // We may not have a connection to the farm - report the error
                                // and carry on without a RM connection
                                //
                                m_farmCmo.Extension.SDKErrorHandler.HandleSdkException(ex);
                            }
                        }
                        else
                        {
                            try
                            {
                                m_farmCmo.SdkObject.Open(DB_REDIRECTION_STRING);
                            }
                            catch (Exception ex)
                            {
                                //
                                // We may not have a connection to the farm - report the error
                                // and carry on without a RM connection
                                //
                                m_farmCmo.Extension.SDKErrorHandler.HandleSdkException(ex);
                            }
                        }

                        // Set after either open attempt, whether or not it succeeded.
                        m_farmCmo.FarmVersion = CpsVersion.NoRM;
                       
                    }
                }
            }
            catch (Exception e)
            {
                // Reached for failures outside the open calls, such as in the connection service;
                // the name logged is still Invalid if the failure came before the server lookup
                // returned.
                DwTrace.WriteLine("Error establishing COM connection with Server : {0}", currentServerName);
                DwTrace.Exception(e);
            }
        }
    }
}
