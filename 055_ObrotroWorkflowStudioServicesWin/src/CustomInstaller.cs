using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Services.WindowsService
{
    [RunInstaller(true)]
    public class CTXServiceInstaller : Installer
    {
        ServiceInstaller serviceInstaller = null;
        ServiceProcessInstaller processInstaller = null;
        List<InstanceInfo> myInstances = new List<InstanceInfo>();

        public CTXServiceInstaller() : base()
        {
        }

        protected string BuildServiceName(List<InstanceInfo> instances, string username, ref int instanceIndex)
        {
            InstanceInfo instance = null;
            string guard_UserName = username.Replace('\\','_');
            int i = 0;
            string sName = EnglishOnly.WorkflowRuntimeHostService_ + guard_UserName;
            // Names are compared ignoring case, so an existing name that differs only in case
            // still counts as taken.
            do
            {
                // If the service name already exists (multiple instances per account),
                // then build a new name with the account name and the instance counter
                instance = instances.Find(delegate(InstanceInfo inf) { return inf.serviceName.Equals(sName, StringComparison.OrdinalIgnoreCase); });
                if (instance != null)
                {
                    i++;
                    // Stays 0 when the unsuffixed name is free. Otherwise it equals the numeric
                    // suffix of the returned name.
                    instanceIndex = i;
                    sName = EnglishOnly.WorkflowRuntimeHostService_ + guard_UserName + i.ToString(CultureInfo.InvariantCulture);
                    // The check comes after the next name is built, so only the base name and
                    // suffixes 1 to 10 are ever tried. That allows at most 11 instances per
                    // account, and the eleventh clash throws before it searches.
                    if (i > 10)
                    {
                        throw new Exception(Resources.ERR_MAX_INSTANCES_EXCEEDED);
                    }
                }
            } while (instance != null);
           return sName;
        }

        protected string BuildDisplayName(List<InstanceInfo> instances, string username, int instanceIndex)
        {
            string guard_UserName = username.Replace('\\','_');
            // The index is always appended, even when it is 0. The first instance of an account
            // therefore gets a display name ending in "0", while its service name has no suffix.
            string dispName = string.Format(CultureInfo.CurrentCulture,
                Resources.RUNTIME_SERVICE_DISPLAY_NAME, guard_UserName) + instanceIndex.ToString(CultureInfo.InvariantCulture);
            return dispName;
        }

        protected string FindParameter(string param, string[] args)
        {
            if (null == args) return null;
            foreach (string s in args)
            {
                // Matches by prefix, ignoring case, and the first matching argument wins. The
                // value is everything after the first '=', so it may itself contain '=' or be
                // empty.
                if (s.StartsWith(param, StringComparison.OrdinalIgnoreCase))
                {
                    int offset = s.IndexOf('=');
                    if (offset > 0)
                    {
                        return s.Substring(offset + 1);
                    }
                    else
                    {
                        // An argument that carries the parameter name but no '=' is rejected
                        // rather than skipped.
                        throw new ArgumentException(Resources.ERR_UNRECOGNIZED_PARAM_FORMAT + s);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Calculate next instance from the install state in the registry
        /// </summary>
        /// <param name="l">InfoInstance list to scan</param>
        /// <returns>Instance ID not already in use</returns>
        protected int GetNextInstanceId(List<InstanceInfo> l)
        {
            // If list is null, this is the first instance happen to install
            if (l == null) return 0;
            // if list is empty, this is the first instance happen to install
            if (l.Count == 0) return 0;

            int max_id = 0;
            foreach (InstanceInfo info in l)
            {
                if (info.instance > max_id)
                {
                    max_id = info.instance;
                }
            }
            // The result is one above the highest ID in use, not the lowest free one: IDs {0, 2}
            // give 3. It is kept apart from the name suffix chosen by BuildServiceName.
            return max_id + 1;
        }

        protected override void OnBeforeInstall(IDictionary savedState)
        {
            // This only works when the installer runs inside an AssemblyInstaller; any other
            // parent makes the cast throw.
            AssemblyInstaller assembly = (AssemblyInstaller)this.Parent;

            bool fNewInstall = true;
            string username = null;
            string password = null;

            if (assembly.CommandLine != null)
            {
                username = FindParameter(EnglishOnly.Param_User, assembly.CommandLine);
                password = FindParameter(EnglishOnly.Param_Password, assembly.CommandLine);
            }

            if (username == null)
            {
                ArgumentNullException ane = new ArgumentNullException(EnglishOnly.Param_User, Resources.ERR_NO_USER_SPECIFIED);
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ane, 14201);
                throw ane;
            }

            // The password is decrypted before the account type is checked. An undecryptable
            // password therefore fails the install even for LocalSystem, where the password is
            // then ignored.
            if (password != null)
            {
                try
                {
                    EncryptedPasswordInfo encPwdInfo = new EncryptedPasswordInfo();
                    encPwdInfo.SetData(password);
                    password = encPwdInfo.DecryptPassword();
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 14201);
                    throw ex;
                }
            }

            if (fNewInstall)
            {
                processInstaller = new ServiceProcessInstaller();

                if (username.Equals(EnglishOnly.Const_LocalSystem, StringComparison.OrdinalIgnoreCase))
                    processInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
                else
                {
                    // Any account other than LocalSystem needs a password.
                    if (password == null)
                    {
                        ArgumentNullException ane = new ArgumentNullException(EnglishOnly.Param_Password, Resources.ERR_NO_PASSWORD_SPECIFIED);
                        TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ane, 14201);
                        throw ane;
                    }

                    processInstaller.Account = System.ServiceProcess.ServiceAccount.User;
                    processInstaller.Username = username;
                    processInstaller.Password = password;
                }

                serviceInstaller = new ServiceInstaller();
                serviceInstaller.StartType = ServiceStartMode.Automatic;

                // Existing instances are read before naming, so the new service name and ID avoid
                // those already in use.
                ServiceUninstallUI ui = new ServiceUninstallUI(assembly.Path);
                myInstances = ui.BuildInstanceList();
                int instanceIndex = 0;
                string sName = BuildServiceName(myInstances, username, ref instanceIndex);
                string dispName = BuildDisplayName(myInstances, username, instanceIndex);
               
                serviceInstaller.ServiceName = sName;
                serviceInstaller.Description = string.Format(CultureInfo.CurrentCulture,
                       Resources.RUNTIME_SERVICE_DESCRIPTION, username);
                serviceInstaller.DisplayName = dispName;

                // These are added before base.OnBeforeInstall, so the base Install step installs
                // both child installers.
                this.Installers.Add(serviceInstaller);
                this.Installers.Add(processInstaller);

                InstanceInfo newInstall = new InstanceInfo();
                newInstall.accountName = username;
                newInstall.serviceName = serviceInstaller.ServiceName;
                newInstall.instance = GetNextInstanceId(myInstances);
                // Keeping the new entry in the list makes OnAfterInstall write settings that
                // include this instance.
                myInstances.Add(newInstall);

            }
            else
            {
                ServiceUninstallUI ui = new ServiceUninstallUI(assembly.Path);
                myInstances = ui.BuildInstanceList();
            }


            base.OnBeforeInstall(savedState);
        }

        protected override void OnAfterInstall(IDictionary savedState)
        {
            AssemblyInstaller assembly = (AssemblyInstaller)this.Parent;
            // Settings are rewritten from the whole instance list, which already holds any newly
            // installed instance.
            ServiceInstallHelpers.UpdateLocalRuntimeSettings(myInstances, assembly.Path);
            
            // 
            // Main page already create the service-runtime mapping, and any updates required for changing
            // a value of configuration store/global setting configuration via main page is in/handled by main page
            // Only need to create specific data store/global setting configuration file for the newly instance
            //
            base.OnAfterInstall(savedState);
            
        }

        protected void WriteDictionary(IDictionary savedState)
        {
            Console.WriteLine("Dictionary contains: ");
            if (savedState != null && savedState.Count > 0)
            {
                IEnumerator iter = savedState.Keys.GetEnumerator();
                string key;
                string data;

                while (iter.MoveNext())
                {
                    key = iter.Current.ToString();
                    data = savedState[iter.Current].ToString();
                    Console.WriteLine(String.Format(CultureInfo.CurrentCulture, "{0} --> {1}", key, data));
                }
                // Installer keeps the states of child installers under this key, so the dump
                // recurses into them.
                object nestedState = savedState["_reserved_nestedSavedStates"];
                IDictionary nestedSavedStateCollection = nestedState as IDictionary;
                if (nestedSavedStateCollection != null)
                {
                    Console.WriteLine("----Starting Nested States");
                    WriteDictionary(nestedSavedStateCollection);
                    Console.WriteLine("----Finished Nested States");
                }
            }
        }

        /// <summary>
        /// The base Installer class calls OnBeforeUninstall(), but child classes
        /// that need to perform operations before uninstall should override OnBeforeUninstall.
        /// Also, we never use the state from a previous install/uninstall
        /// so "savedState" is not used - we just pass it on to the base class method so that at least
        /// the correct documented functionality is observed.
        /// </summary>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            AssemblyInstaller assembly = (AssemblyInstaller)this.Parent;
            
            ServiceUninstallUI serviceUninstallUI = new ServiceUninstallUI(assembly.Path);

            // The service may also be stopped using MMC, and
            // in that case, the previously built Installers list will be empty
            serviceUninstallUI.Installers = this.Installers;
            // A null command line also ends up in the missing-name branch below, because
            // FindParameter returns null for null arguments.
            string parameter = FindParameter(EnglishOnly.Param_Service, assembly.CommandLine);
            if (parameter != null)
            {
                // The list is rebuilt from what is installed now. Removing the entry keeps
                // OnAfterUninstall from writing settings for the service being removed.
                myInstances = serviceUninstallUI.BuildInstanceList();
                InstanceInfo instance = myInstances.Find(delegate(InstanceInfo inf) { return inf.serviceName.Equals(parameter, StringComparison.OrdinalIgnoreCase); });
                if (instance != null)
                {
                    myInstances.Remove(instance);
                    // A ServiceInstaller carrying just the name is enough for the base uninstall
                    // step to delete that service.
                    ServiceInstaller serviceToUninstall = new ServiceInstaller();
                    serviceToUninstall.ServiceName = parameter;
                    this.Installers.Add(serviceToUninstall);
                }
                else
                {
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resources.ERR_SERVICE_NOT_FOUND, new string[] { parameter }));
                }
            }
            else
            {
                throw new ArgumentNullException(EnglishOnly.Param_Service, Resources.ERR_NO_SERVICE_SPECIFIED);
            }
            base.OnBeforeUninstall(savedState);
        }

        protected override void OnAfterRollback(IDictionary savedState)
        {
            Console.WriteLine(Resources.DELETE_INSTALLSTATE_HELP_MESSAGE);
            base.OnAfterRollback(savedState);
        }

        /// <summary>
        /// The base Installer class calls OnAfterUninstall(), but child classes
        /// that need to perform operations after uninstall should override OnAfterUninstall.
        /// Also, we never use the state from a previous install/uninstall
        /// so "savedState" is not used - we just pass it on to the base class method so that at least
        /// the correct documented functionality is observed.
        /// </summary>
        /// <param name="savedState">State saved by a previous install/uninstall - not used</param>
        protected override void OnAfterUninstall(IDictionary savedState)
        {
            AssemblyInstaller assembly = (AssemblyInstaller)this.Parent;
            ServiceInstallHelpers.UpdateLocalRuntimeSettings(myInstances, assembly.Path);
            base.OnAfterUninstall(savedState);
        }

    }

    /// <summary>
    /// One installed service: its name, the account it runs under, and the ID from
    /// GetNextInstanceId.
    /// </summary>
    public class InstanceInfo
    {
        public string serviceName;
        public string accountName;
        public int instance;
    }
}
