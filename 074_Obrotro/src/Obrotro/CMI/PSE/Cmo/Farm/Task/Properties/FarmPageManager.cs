/*
 * Supplies the property pages and display name for a farm's property dialog, taking both from a
 * FarmPropertyModel. CreateInstance casts its argument, so any other data model throws
 * InvalidCastException.
 */
using System.Collections.ObjectModel;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm.PropertyPages.PageFactories;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    public class FarmPageManager : PageManagerBase
    {
        public static FarmPageManager CreateInstance(IDataModel dataModel)
        {
            return new FarmPageManager((FarmPropertyModel)dataModel);
        }
        
        protected FarmPageManager(FarmPropertyModel dataModel) : base(dataModel)
        {
        }

        /// <summary>
        /// Creates a new page factory on every call instead of caching the pages.
        /// </summary>
        protected override ReadOnlyCollection<PageBase> GetPages(IPropertyDialog editor)
        {
            return FarmPageFactory.CreateInstance(editor, (FarmPropertyModel)DataModel).Pages;
        }

        public override string ObjectName
        {
            get
            {
                return ((FarmPropertyModel)DataModel).Farm.Name;
            }
        }
    }
}
