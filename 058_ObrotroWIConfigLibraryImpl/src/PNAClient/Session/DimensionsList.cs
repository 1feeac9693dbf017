using System.Collections;
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class DimensionsList : IDimensionsList
    {
        ArrayList list;

        /// <summary>
        /// Starts with five common sizes in ascending order. RemoveAllSizes empties the list,
        /// defaults included.
        /// </summary>
        public DimensionsList()
        {
            list = new ArrayList();

            list.Add(new Dimensions(640, 480));
            list.Add(new Dimensions(800, 600));
            list.Add(new Dimensions(1024, 768));
            list.Add(new Dimensions(1280, 1024));
            list.Add(new Dimensions(1600, 1200));
        }

        Dimensions this[int index]
        {
            // insert effectively assigns the value to the specified index (not offset)
            // let's not throw away the nice assignment semantics for element access...
            get {return (Dimensions) list[index];}
            set {list.Insert(index, value);} 
        }

        public System.Collections.IEnumerable List
        {
            get {return list;}
        }

        public void AddSize(int width, int height)
        {
            // Note: Because there's no guarantee the list locations will stay fixed, this cannot be a
            //       simple binary-insert-search. We will need to check each member because it may have
            //       been "inserted" out of place since the last insert.

            int start = 0, end = list.Count;
            Dimensions newSize = new Dimensions(width, height);

            while ((start < end) && (this[start] < newSize))
                ++start;

            // Inserts before the first entry that is not smaller. Adding 1024x600 lands between
            // 800x600 and 1024x768. Adding 800x600 again changes nothing.
            if( !((start < end) && (newSize == this[start])) )
                this[start] = newSize;
        }

        /// <summary>
        /// Finds a size only where ascending order puts it. An absent size is ignored.
        /// </summary>
        public void RemoveSize(int width, int height)
        {
            int start = 0, end = list.Count;
            Dimensions findSize = new Dimensions(width, height);

            while ((start < end) && (this[start] < findSize))
                ++start;

            if((start < end) && (findSize == this[start]))
                list.RemoveAt(start);
        }

        public void RemoveAllSizes()
        {
            list.Clear();
        }
    }
}
