/*
 * Supplies the property pages and display name for a server's property dialog, taking both from a
 * ServerPropertyModel. CreateInstance casts its argument, so any other model type throws
 * InvalidCastException.
 */
using System.Collections.ObjectModel;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Server.PropertyPages.PageFactories;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

namespace Obrotro.CMI.PSE.Cmo.Server.Task.Properties
{
    public class ServerPageManager : PageManagerBase
    {
        public static ServerPageManager CreateInstance(IDataModel dataModel)
        {
            return new ServerPageManager((ServerPropertyModel)dataModel);
        }
        
        protected ServerPageManager(ServerPropertyModel dataModel) : base(dataModel)
        {
        }

        /// <summary>
        /// Creates a new ServerPageFactory each time pages are requested.
        /// </summary>
        protected override ReadOnlyCollection<PageBase> GetPages(IPropertyDialog editor)
        {
            return ServerPageFactory.CreateInstance(editor, (ServerPropertyModel)DataModel).Pages;
        }

        public override string ObjectName
        {
            get
            {
                return ((ServerPropertyModel)DataModel).Server.Name;
            }
        }
    }
}
