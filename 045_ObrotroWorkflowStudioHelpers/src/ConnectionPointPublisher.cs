/*
 * Publishes and discovers workflow runtime service connection points in Active Directory. Each
 * runtime maps onto SCP attributes: ServerName onto the name attribute, ServiceName onto binding
 * info, and ServiceUsername onto the name-type attribute, while a product keyword marks the
 * objects. PublishRuntimeConnectionPoints reconciles the SCPs under a container, by default the
 * local computer's account object, with the configured runtimes, updating, deleting or creating
 * through CreateRuntimeConnectionPoint. FindWorkflowRuntimes and FindConnectionPoints search under
 * a base path with a shared SCP filter and read those attributes back.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Diagnostics;
using System.Globalization;
using System.Security.Principal;
using System.DirectoryServices.ActiveDirectory;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Helpers
{
    public class ConnectionPointPublisher
    {
        /// <summary>
        /// Pairs a discovered runtime with the path of its SCP and the path of the object that
        /// holds it.
        /// </summary>
        public class GALRETIAConnectionPointInfo
        {
            public GALRETIAWorkflowRuntime wfrt;
            public String connectionPointPath;
            public String container;
        }

        /// <summary>
        /// Searches the subtree under the naming context from the local rootDSE with a filter built
        /// from cpGuid, then rewrites that SCP's server and service names from rt. If nothing
        /// matches, FindOne returns null and the following line throws NullReferenceException.
        /// </summary>
        public static void UpdateRuntimeConnectionPoint(Guid cpGuid, GALRETIAWorkflowRuntime rt)
        {
            String nc = ConnectionPointPublisher.GetGlobalCatalogNC();
            DirectoryEntry gcRoot = new DirectoryEntry(EnglishOnly.LDAP_PATH_PREFIX + nc);
            
            DirectorySearcher query = new DirectorySearcher(gcRoot, String.Format(CultureInfo.InvariantCulture, EnglishOnly.ADPROP_OBJGUID_FORMAT, cpGuid.ToString()));
            query.SearchScope = SearchScope.Subtree;

            SearchResult res = query.FindOne();
            DirectoryEntry deScp = res.GetDirectoryEntry();

            deScp.InvokeSet(EnglishOnly.ServiceConnPoint_Name_Prop, new Object[] { rt.ServerName });
            deScp.InvokeSet(EnglishOnly.ServiceConnPoint_BindingInfo_Prop, new Object[] { rt.ServiceName });            
            
            deScp.CommitChanges();
        }

        /// <summary>
        /// Creates connection point for all published workflow runtime services...
        /// 
        /// what this function does is for all services published to AD, first check whether a SCP object for the
        /// runtime exists on the machine we're running on.  If it exists, update it to the latest serviceUsername
        /// configuration, if it doesn't exist, delete the SCP.  For runtimes that exist as part of configuration 
        /// but are not present in AD, we create SCP objects for them as necessary.
        /// </summary>
        public static void PublishRuntimeConnectionPoints(GALRETIAWorkflowRuntime[] runtimes, String containerPath)
        {
            DirectoryEntry containerDE;

            // A null or empty path targets the local computer account, whose lookup throws, after
            // tracing, if the machine is not found.
            if (containerPath == null || containerPath.Length == 0)
                containerDE = ConnectionPointPublisher.GetLocalComputerObject();
            else
                containerDE = new DirectoryEntry(containerPath);

            if (containerDE != null)
            {
                DirectorySearcher query = new DirectorySearcher(containerDE);
                query.Filter = String.Format(CultureInfo.InvariantCulture, "(&({0}={1})(objectClass=serviceConnectionPoint))", EnglishOnly.ServiceConnPoint_Keywords_Prop, EnglishOnly.ServiceConnPoint_Product_Keyword);
                query.SearchScope = SearchScope.Subtree;

                SearchResultCollection resultSet = query.FindAll();

                // Keyed by each runtime's ServiceName, so runtimes with the same name share one
                // entry.
                Dictionary<String, RuntimeConnectionPointStatus> scpExists = new Dictionary<string, RuntimeConnectionPointStatus>();

                // set the status of every runtime to Unknown which is also the DEFAULT status for them
                foreach (GALRETIAWorkflowRuntime rt in runtimes)
                {
                    scpExists[rt.ServiceName] = RuntimeConnectionPointStatus.Unknown;
                }

                // SCPs whose server name is some other machine are skipped and left untouched.
                if (resultSet != null)
                {
                    foreach (SearchResult res in resultSet)
                    {
                        DirectoryEntry deObject = res.GetDirectoryEntry();
                        String serviceLabel = (String)deObject.InvokeGet(EnglishOnly.ServiceConnPoint_BindingInfo_Prop);
                        String serverName = (String)deObject.InvokeGet(EnglishOnly.ServiceConnPoint_Name_Prop);

                        bool updated = false;

                        //there may be a service connection point published from a different machine in the AD, so check that the SCP machine name matches the local computer
                        if (String.Equals(Environment.MachineName, serverName, StringComparison.OrdinalIgnoreCase))
                        {
                            //found machine that's matching, search workflow runtime service labels
                            foreach (GALRETIAWorkflowRuntime r in runtimes)
                            {
                                // A runtime matches only when both its service name and server
                                // name equal the SCP's, ignoring case; because serverName already
                                // equals the machine name, runtimes configured for other servers
                                // never match here.
                                if (String.Equals(r.ServiceName, serviceLabel, StringComparison.OrdinalIgnoreCase) && String.Equals(r.ServerName, serverName, StringComparison.OrdinalIgnoreCase))
                                {
                                    // An existing SCP gets only its service account refreshed,
                                    // because its name and binding info already match.
                                    deObject.InvokeSet(EnglishOnly.ServiceConnPoint_NameType_Prop, new Object[] { r.ServiceUsername });
                                    deObject.CommitChanges();

                                    scpExists[r.ServiceName] = RuntimeConnectionPointStatus.SCPExists;
                                    updated = true;

                                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5105, r.ServiceName, deObject.Path);
                                    break;
                                }
                            }

                            if (!updated)
                            {
                                //if runtime service is not found remove it from the AD
                                TraceHelper.TraceEvent(SourceNameConstants.RUNTIME, TraceEventType.Information, 5104, serviceLabel, deObject.Path);
                                deObject.DeleteTree();
                                deObject.CommitChanges();
                            }
                        }
                    }
                }

                // Each runtime not marked SCPExists gets a new SCP, and
                // CreateRuntimeConnectionPoint resolves the container again from containerPath.
                foreach (GALRETIAWorkflowRuntime rt in runtimes)
                {
                    if (scpExists[rt.ServiceName] != RuntimeConnectionPointStatus.SCPExists)
                        CreateRuntimeConnectionPoint(rt, containerPath);
                }
            }
        }

        /// <summary>
        /// Adds an SCP named CN=&lt;new GUID&gt; under the container and sets all four attributes,
        /// including the product keyword that the reconciliation search filters on. The GUID is
        /// returned even when no container was found and nothing was created.
        /// </summary>
        public static Guid CreateRuntimeConnectionPoint(GALRETIAWorkflowRuntime rt, String containerPath)
        {
            Guid scpGuid = Guid.NewGuid();

            DirectoryEntry containerDE;

            if (containerPath == null || containerPath.Length == 0)
                containerDE = ConnectionPointPublisher.GetLocalComputerObject();
            else
                containerDE = new DirectoryEntry(containerPath);

            if (containerDE != null)
            {
                DirectoryEntry deScp = containerDE.Children.Add("CN=" + scpGuid.ToString(), EnglishOnly.ServiceConnPoint_Name);
                if (deScp != null)
                {
                    deScp.InvokeSet(EnglishOnly.ServiceConnPoint_Name_Prop, new Object[] { rt.ServerName });
                    deScp.InvokeSet(EnglishOnly.ServiceConnPoint_NameType_Prop, new Object[] { rt.ServiceUsername });
                    deScp.InvokeSet(EnglishOnly.ServiceConnPoint_BindingInfo_Prop, new Object[] { rt.ServiceName });
                    deScp.InvokeSet(EnglishOnly.ServiceConnPoint_Keywords_Prop, new Object[] { EnglishOnly.ServiceConnPoint_Product_Keyword });
                    deScp.CommitChanges();

                    TraceHelper.TraceEvent(SourceNameConstants.RUNTIME, TraceEventType.Information, 5103, rt.ServiceName, containerDE.Path);
                }
            }

            return scpGuid;
        }

        /// <summary>
        /// Finds the computer account for Environment.MachineName with a subtree search of the
        /// computer's own domain; a missing account raises ApplicationException. Any exception is
        /// traced as event 4329 and rethrown, so this never returns null.
        /// </summary>
        public static DirectoryEntry GetLocalComputerObject()
        {
            String machineName;
            Domain computerDomain;

            try
            {
                machineName = Environment.MachineName;
                computerDomain = Domain.GetComputerDomain();
                DirectorySearcher computerSearch = new DirectorySearcher(computerDomain.GetDirectoryEntry());
                computerSearch.SearchScope = SearchScope.Subtree;
                computerSearch.Filter = String.Format(CultureInfo.InvariantCulture, EnglishOnly.ADSearch_ComputerName_Format, machineName);

                SearchResult machineRes = computerSearch.FindOne();
                if (machineRes == null)
                    throw new ApplicationException(Obrotro.WorkflowStudio.Helpers.Properties.Resources.ERR_COMPUTERACCOUNT_NOTFOUND);

                return machineRes.GetDirectoryEntry();       
            }
            catch (Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, exp, 4329);
                throw exp;
            }
        }

        /// <summary>
        /// Reads the same rootDSE naming-context attribute as ADHelper.GetDomainNC, from the local
        /// rootDSE path and as the current identity.
        /// </summary>
        private static String GetGlobalCatalogNC()
        {
            using (DirectoryEntry rtDSE = new DirectoryEntry(EnglishOnly.RootDSE_LOCALPath))
                    return rtDSE.Properties[EnglishOnly.RootDSE_NamingContext_Prop].Value.ToString();
        }

        /// <summary>
        /// Builds one runtime per SCP found under basePoint. Credentials are used only when
        /// password is non-null, so a username with a null password binds as the current identity.
        /// A result lacking any of the three attributes throws from Value.ToString.
        /// </summary>
        public static GALRETIAWorkflowRuntime[] FindWorkflowRuntimes(String basePoint, String username, String password)
        {
            DirectoryEntry root = null;
            
            if (null != password)
                root = new DirectoryEntry(basePoint, username, password);
            else
                root = new DirectoryEntry(basePoint);
            
            DirectorySearcher query = new DirectorySearcher(root, EnglishOnly.ADSearch_ServiceConnPoint);

            List<GALRETIAWorkflowRuntime> wfrts = new List<GALRETIAWorkflowRuntime>();

            query.SearchScope = SearchScope.Subtree;
            foreach (SearchResult result in query.FindAll())
            {
                DirectoryEntry directoryEntry = result.GetDirectoryEntry();

                // found connection point

                GALRETIAWorkflowRuntime wfrt = new GALRETIAWorkflowRuntime();
                wfrt.ServerName = directoryEntry.Properties[EnglishOnly.ServiceConnPoint_Name_Prop].Value.ToString();
                wfrt.ServiceName = directoryEntry.Properties[EnglishOnly.ServiceConnPoint_BindingInfo_Prop].Value.ToString();
                wfrt.ServiceUsername = directoryEntry.Properties[EnglishOnly.ServiceConnPoint_NameType_Prop].Value.ToString();
                wfrts.Add(wfrt);
            }
            return wfrts.ToArray();
        }

        /// <summary>
        /// Uses the same search and credential rule as FindWorkflowRuntimes, and also records each
        /// SCP's own path and its parent's path.
        /// </summary>
        public static GALRETIAConnectionPointInfo[] FindConnectionPoints(String basePoint, String username, String password)
        {
            DirectoryEntry root = null;

            if (null != password)
                root = new DirectoryEntry(basePoint, username, password);
            else
                root = new DirectoryEntry(basePoint);

            DirectorySearcher query = new DirectorySearcher(root, EnglishOnly.ADSearch_ServiceConnPoint);

            List<GALRETIAConnectionPointInfo> cpis = new List<GALRETIAConnectionPointInfo>();

            query.SearchScope = SearchScope.Subtree;
            foreach (SearchResult result in query.FindAll())
            {
                DirectoryEntry directoryEntry = result.GetDirectoryEntry();

                // found connection point
                GALRETIAConnectionPointInfo cpi = new GALRETIAConnectionPointInfo();
                cpi.connectionPointPath = directoryEntry.Path;
                cpi.container = directoryEntry.Parent.Path;

                GALRETIAWorkflowRuntime wfrt = new GALRETIAWorkflowRuntime();
                wfrt.ServerName = directoryEntry.Properties[EnglishOnly.ServiceConnPoint_Name_Prop].Value.ToString();
                wfrt.ServiceName = directoryEntry.Properties[EnglishOnly.ServiceConnPoint_BindingInfo_Prop].Value.ToString();
                wfrt.ServiceUsername = directoryEntry.Properties[EnglishOnly.ServiceConnPoint_NameType_Prop].Value.ToString();
                cpi.wfrt = wfrt;

                cpis.Add(cpi);
            }
            return cpis.ToArray();
        }

        /// <summary>
        /// Reconciliation state per runtime: it stays Unknown until a matching SCP on this machine
        /// is updated.
        /// </summary>
        private enum RuntimeConnectionPointStatus
        {
            Unknown = 0,
            SCPExists,
        }
    }
}
