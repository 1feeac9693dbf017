/*
 * Clearing removes items one at a time, so listeners get a Remove notification for each item
 * instead of a single Reset.
 */
using System.Collections.ObjectModel;

namespace Dazzle.AppMonitor.WpfUi
{
    public class ObservableCollectionWithoutReset<T> : ObservableCollection<T>
    {
        protected override void ClearItems()
        {
            // Copied first because Remove changes Items during the loop. Each copied entry removes
            // one occurrence, so duplicates are all removed.
            System.Collections.Generic.IList<T> items = new System.Collections.Generic.List<T>(Items);
            foreach (T item in items) Remove(item);
        }
    }
}
