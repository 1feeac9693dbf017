/*
 * Contract for a collection that loads itself by query, builds one object per returned DataRow,
 * and collects submit failures in Errors.
 */
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;

namespace DAL
{
    public interface IDALCollection
    {
        ObservableCollection<DALDataItem> SubmitChanges();

        void QueryAll();

        void Query(Dictionary<string, string> parameters);

        ObservableCollection<ErrorItem> Errors { get; }
        void CreateObjectFromDataRow(DataRow dr);
    }
}
