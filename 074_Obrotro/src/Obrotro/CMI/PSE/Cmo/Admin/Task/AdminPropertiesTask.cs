/*
 * Provides the single shared task that opens the properties dialog for an administrator.
 * CreateDataModel wraps the first selected AdminCmo in an AdminPropertiesModel and records it as
 * the current cmo. CreatePageManager then casts the task's Model to that same type, attaches a new
 * AdminPropertiesView to the dialog, and returns the model itself as the page manager.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Admin.Model;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.Admin.View;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Admin.Task
{
    public class AdminPropertiesTask : PropertyTaskBase
    {
        #region Implementation
        private static AdminPropertiesTask s_instance;
        private AdminPropertiesTask() :
            base(PSESubsystem.ADMIN,
                "$PropertiesTaskName",
                "$PropertiesTaskDesc")
        {
            LocalizerSubsystem = PSESubsystem.ADMIN;
            FailureErrorText = "$FailedWriteAdminText";
            FailureErrorTitle = "$FailedWriteAdminTitle";
        }
        #endregion
        #region Properties
        public static AdminPropertiesTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    // Created on first access and reused afterwards, so its localizer and failure
                    // texts are set once.
                    s_instance = new AdminPropertiesTask();
                }
                return AdminPropertiesTask.s_instance;
            }
        }
        #endregion
        #region Methods
        public override IDataModel CreateDataModel(CollectionOfICmo cmos, ICmiExtension extension, ICmiFramework2 framework)
        {
            if (cmos == null)
                throw new ArgumentNullException("cmos");

            // Only the first cmo is used, so the collection must hold at least one; an item that
            // is not an AdminCmo yields null through the as cast.
            AdminCmo cmo = cmos[0] as AdminCmo;
            CurrentCmo = cmo;
            IAdminPropertiesModel model = new AdminPropertiesModel(cmo);
            return model;
        }
        public override IPageManager CreatePageManager(IPropertyDialog editor, ICmiExtension extension, ICmiFramework2 framework)
        {
            AdminPropertiesModel model = (AdminPropertiesModel)Model;

            IAdminPropertiesView view = new AdminPropertiesView(editor);
            view.Initialize(model);
            return model;
        }
        #endregion
    }
}
