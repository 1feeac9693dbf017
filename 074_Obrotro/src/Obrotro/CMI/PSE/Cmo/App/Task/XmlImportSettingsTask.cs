/*
 * Imports users or server bindings into a single application from files written by the user and
 * server export tasks, reusing those tasks' serializers and file filters. Server options are
 * offered only when the application type supports servers or server bindings. The base calls
 * CreateSerializers, GetSerializers and ImportableTypeFilter to read the file. Validate turns the
 * deserialised collection into a read-only list plus an optional warning handler, and Apply writes
 * that list to the application and saves it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.AppFolder.Task;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.MfcomClient;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.App.Task
{
    public class XmlImportSettingsTask : XmlImportTask
    {
        private static XmlImportSettingsTask s_instance;
        private XmlImportSettingsTask()
            : base(PSESubsystem.Application, "$XmlImportTaskName", "$XmlImportTaskDesc", "$XmlImportTaskConfirm")
        {
        }
        public static XmlImportSettingsTask Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new XmlImportSettingsTask();
                return s_instance;
            }
        }

        protected override void CreateSerializers(ICmo cmo)
        {
            // The user serializer is always created, while the server one is created only under
            // the same condition GetSerializers uses, so every serializer returned there exists.
            ExportAppUsersTask.Instance.CreateSerializer();
            if (AllowsServers((AppCmo)cmo))
            {
                ExportAppServerSettingsTask.Instance.CreateSerializer();
            }
        }

        protected override IEnumerable<XmlSerializer> GetSerializers(ICmo cmo)
        {
            // The server serializer is listed before the user serializer.
            if (AllowsServers((AppCmo)cmo))
                return new[] { ExportAppServerSettingsTask.Instance.Serializer, ExportAppUsersTask.Instance.Serializer };
            return new[] { ExportAppUsersTask.Instance.Serializer };
        }

        protected override IList Validate(ICmo cmo, object data, out ValidationErrorUIHandler errorHandler)
        {
            ValidationErrorUIHandler errorShower;
            errorHandler = null;
            AppCmo app = (AppCmo)cmo;
            // The runtime type of the data selects the branch; data that is neither a user
            // collection nor a binding collection returns null with no handler.
            Collection<SimpleUser> Lusers = data as Collection<SimpleUser>;
            if (Lusers != null)
            {
                errorShower = null;
                UserVerifier verifier = new UserVerifier(app.Farm);
                // When PrepUsers reports a problem, a handler is set that shows the warning with
                // OK and Cancel and returns true only for OK; the full user list is still
                // returned.
                if (!XmlImportAppsTask.PrepUsers(verifier, Lusers, app.ServerBindings))
                {
                    verifier.ErrorText = ResString.Get(PSESubsystem.Application, "$WarningUsersNotImported");
                    if (errorShower == null)
                        errorShower = () => verifier.ShowError(app.Farm.Extension, CtxButton.OK | CtxButton.Cancel) == CtxButton.OK;

                    errorHandler = errorShower;
                }

                return new ReadOnlyCollection<SimpleUser>(Lusers);
            }
            Collection<AppServerBinding> Lbindings = data as Collection<AppServerBinding>;
            if (Lbindings != null)
            {
                List<string> Lrejected = new List<string>(Lbindings.Count);
                List<AppServerBinding> Laccepted = new List<AppServerBinding>(Lbindings.Count);
                // The ComMgr is disposed once every binding has been checked.
                using (ComMgr dwMgr = new ComMgr())
                {
                    foreach (AppServerBinding binding in Lbindings)
                    {
                        // Each binding is checked on its own, so one rejected server does not
                        // block the others; rejected entries are kept by server name for the
                        // warning.
                        if (XmlImportAppsTask.PrepServerBinding(app.Farm, true, app, binding, dwMgr))
                            Laccepted.Add(binding);
                        else
                            Lrejected.Add(binding.ServerName);
                    }
                }

                // In the binding branch a handler is set even when nothing was rejected; it passes
                // the rejected names to WarnIfNotEmpty and returns that result.
                errorHandler = () =>
                    {
                        return XmlImportAppsTask.WarnIfNotEmpty(app.Farm.Extension, new ReadOnlyCollection<string>(Lrejected), "$WarningServersNotImported");
                    };

                return new ReadOnlyCollection<AppServerBinding>(Laccepted);
            }
            return null;
        }

        protected override void Apply(ICmo cmo, System.Collections.IList imports)
        {
            AppCmo app = (AppCmo)cmo;
            ReadOnlyCollection<SimpleUser> Lusers = imports as ReadOnlyCollection<SimpleUser>;
            if (Lusers != null)
            {
                // Importing users also sets Anonymous to false before the new list is assigned.
                app.Anonymous = false;
                app.SimpleUsers = Lusers;
            }
            else
            {
                // Any list that is not a read-only user collection is taken as server bindings;
                // the "as" cast gives null for any other type.
                app.ServerBindings = imports as ReadOnlyCollection<AppServerBinding>;
            }
            // Both branches save in Properties mode, so one import writes one save.
            app.Save(AppDataModelMode.Properties);
        }

        protected override string ImportableTypeFilter(ICmo cmo)
        {
            string result = ExportAppUsersTask.Instance.FileDialogFilter;
            if (AllowsServers((AppCmo)cmo))
                result = ExportAppServerSettingsTask.Instance.FileDialogFilter + "|" + result;
            return result;
        }
        private static bool AllowsServers(AppCmo app)
        {
            // Either flag alone is enough to allow server imports.
            return app.AppTypeSupportsServerBindings || app.AppTypeSupportsServers;
        }
    }
}
