/*
 * Supplies the property sheet for an application. Pages come from AppPropertyPageFactory built on
 * the shared AppDataModel, and the sheet title follows the model's AppName. The manager subscribes
 * to the model's PropertyChanged in its constructor and unsubscribes in OnClose, and between those
 * calls it raises OnObjectNameChanged whenever AppName changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages.PageFactories
{
    public class AppPropertyPageManager : PageManagerBase
    {
        public static AppPropertyPageManager CreateInstance(IDataModel dataModel)
        {
            // Any model that is not an AppDataModel fails this cast with an InvalidCastException.
            return new AppPropertyPageManager((AppDataModel)dataModel);
        }

        protected AppPropertyPageManager(AppDataModel dataModel) : base(dataModel)
        {
            // A null model reaches the base constructor first and is only rejected here
            // afterwards.
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            dataModel.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
        }

        protected override ReadOnlyCollection<PageBase> GetPages(IPropertyDialog editor)
        {
            // A new factory is created on each call, so the pages are built from the current
            // model.
            return AppPropertyPageFactory.CreateInstance(editor, this.AppDataModel).Pages;
        }

        public override string ObjectName
        {
            get
            {
                return this.AppDataModel.AppName;
            }
        }

        public override void OnClose()
        {
            // Removing a newly built delegate works because delegates compare equal by target and
            // method. Without this line the model would keep invoking a closed manager.
            this.AppDataModel.PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
            base.OnClose();
        }

        private AppDataModel AppDataModel
        {
            get
            {
                return (AppDataModel)DataModel;
            }
        }

        private void OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // should the object name change, then allow the property sheet to be renamed.
            if (e.PropertyName == "AppName")
            {
                this.OnObjectNameChanged(this);
            }
        }
    }
}
