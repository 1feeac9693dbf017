/*
 * Provides three XML export tasks for application CMOs on a shared base that fixes the Application
 * subsystem and the export menu name. Each task is a singleton created on first access.
 * ExtractData turns the selected CMOs into a serialisable collection, and Deserialize reads that
 * collection back with the base's Serializer. The all-settings export accepts many CMOs, while the
 * user and server exports read only the first one.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.Task
{
    public abstract class ExportAppTask<T> : XmlExportTask<T>
    {
        protected ExportAppTask(string extension, string extensionDesc, IsMultiSelectable multiSelect, string taskName, string taskDesc)
            : base(PSESubsystem.Application, extension, extensionDesc, multiSelect, taskName, taskDesc)
        {
            // The menu name is looked up from the Application resources once, when each singleton
            // is constructed.
            MenuLocationLocalisedName = ResString.Get(PSESubsystem.Application, "$ExportMenuName");
        }
    }

    public class ExportAllAppSettingsTask : ExportAppTask<Collection<AppCmo.AppCmoBaseState>>
    {
        private ExportAllAppSettingsTask()
            : base("app", "$ExportAllFileDesc", IsMultiSelectable.Yes, "$ExportAllTaskName", "$ExportAllTaskDesc")
        {
        }

        private static ExportAllAppSettingsTask s_instance;
        public static ExportAllAppSettingsTask Instance
        {
            get
            {
                // Created on first access and reused for every later call.
                if (s_instance == null)
                    s_instance = new ExportAllAppSettingsTask();
                return s_instance;
            }
        }

        public override Collection<AppCmo.AppCmoBaseState> ExtractData(CollectionOfICmo cmos)
        {
            Collection<AppCmo.AppCmoBaseState> Ldata = new Collection<AppCmo.AppCmoBaseState>();
            AppCmo app;
            // Every selected item is cast to AppCmo, so any other type throws
            // InvalidCastException; unlike the other two tasks, nothing here wraps failures in
            // TaskFailureException.
            foreach (ICmo x in cmos)
            {
                app = (AppCmo)x;
                // FillOutAllData runs before XmlData is read, so each exported state is built from
                // the fully loaded application rather than from partial data.
                app.FillOutAllData();
                Ldata.Add(AppCmo.AppCmoBaseState.CreateInstance(app.XmlData));
            }
            return Ldata;
        }

        public override Collection<AppCmo.AppCmoBaseState> Deserialize(XmlReader reader)
        {
            return (Collection<AppCmo.AppCmoBaseState>)Serializer.Deserialize(reader);
        }
    }

    public class ExportAppUsersTask : ExportAppTask<Collection<SimpleUser>>
    {
        private ExportAppUsersTask()
            : base("aul", "$ExportUserFileDesc", IsMultiSelectable.No, "$ExportUserTaskName", "$ExportUserTaskDesc")
        { }
        private static ExportAppUsersTask s_instance;
        public static ExportAppUsersTask Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new ExportAppUsersTask();
                return s_instance;
            }
        }

        public override Collection<SimpleUser> ExtractData(CollectionOfICmo cmos)
        {
            Collection<SimpleUser> Ldata = null;
            try
            {
                // An empty selection leaves Ldata null, so the caller receives null rather than an
                // empty collection.
                if (cmos.Count != 0)
                {
                    AppCmo app = (AppCmo)cmos[0];
                    Ldata = new Collection<SimpleUser>(app.SimpleUsers);
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown as TaskFailureException, with a message naming the first
                // application and with the selection and the original exception attached.
                throw new TaskFailureException(ResString.GetGlobal("$ErrorExportFailedText", ((AppCmo)cmos[0]).Name), cmos, e);
            }
            return Ldata;
        }

        public override Collection<SimpleUser> Deserialize(XmlReader reader)
        {
            return (Collection<SimpleUser>)this.Serializer.Deserialize(reader);
        }
    }

    public class ExportAppServerSettingsTask : ExportAppTask<Collection<AppServerBinding>>
    {
        private ExportAppServerSettingsTask()
            : base("asl", "$ExportServerFileDesc", IsMultiSelectable.No, "$ExportServerTaskName", "$ExportServerTaskDesc")
        { }

        private static ExportAppServerSettingsTask s_instance;
        public static ExportAppServerSettingsTask Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new ExportAppServerSettingsTask();
                return s_instance;
            }
        }

        public override Collection<AppServerBinding> ExtractData(CollectionOfICmo cmos)
        {
            Collection<AppServerBinding> Ldata = null;
            try
            {
                if (cmos.Count != 0)
                {
                    AppCmo app = (AppCmo)cmos[0];
                    // Servers and load evaluators are loaded before ServerBindings is read, so the
                    // exported bindings reflect both.
                    app.FillOutServers();
                    app.FillOutLoadEvaluators();
                    Ldata = new Collection<AppServerBinding>(app.ServerBindings);
                }
            }
            catch (Exception e)
            {
                throw new TaskFailureException(ResString.GetGlobal("$ErrorExportFailedText", ((AppCmo)cmos[0]).Name), cmos, e);
            }
            return Ldata;
        }

        public override Collection<AppServerBinding> Deserialize(XmlReader reader)
        {
            return (Collection<AppServerBinding>)this.Serializer.Deserialize(reader);
        }
    }
}
