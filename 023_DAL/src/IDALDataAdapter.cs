/*
 * Contract for an adapter that fills a given collection from storage and writes its pending
 * changes back, returning a collection of data items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DAL
{
    public interface IDALDataAdapter
    {
        void QueryAll(IDALCollection dalCollectionInterface);
        void Query(IDALCollection dalCollectionInterface, Dictionary<string, string> parameters);
        ObservableCollection<DALDataItem> SubmitChanges(IDALCollection dalCollectionInterface);
    }
}
