/*
 * Holds window areas as percentages in an ascending list without duplicates. AddArea and
 * RemoveArea scan from the front to the first entry that is not smaller than the target, then
 * insert or remove there. Equality and ordering come from Area's operators, which compare
 * Percentage only.
 */
using System.Collections;
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class Area : IArea
    {
        int percentage;

        public Area(int area)
        {
            percentage = area;
        }

        public int Percentage
        {
            get
            {
                return percentage;
            }
        }

        public static bool operator >(Area a, Area b)
        {
            return a.Percentage > b.Percentage;
        }

        public static bool operator <(Area a, Area b)
        {
            return a.Percentage < b.Percentage;
        }

        public static bool operator ==(Area a, Area b)
        {
            // Compares percentages only. A null operand throws NullReferenceException, because
            // Percentage is read directly.
            return a.Percentage == b.Percentage;
        }

        public static bool operator !=(Area a, Area b)
        {
            return !(a.Percentage == b.Percentage);
        }

        public override bool Equals(object obj)
        {
            return (obj is Area) && (this == (Area) obj);
        }

        /// <summary>
        /// Equal areas have equal percentages, so returning the percentage keeps hashing consistent
        /// with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return percentage;
        }
    }


    public class AreaList : IAreaList
    {
        ArrayList list;

        public AreaList()
        {
            list = new ArrayList();
        }

        Area this[int index]
        {
            // insert effectively assigns the value to the specified index (not offset)
            // let's not lose the assignment semantics for the element access index :)
            get {return (Area) list[index];}
            set {list.Insert(index, value);} 
        }

        public System.Collections.IEnumerable List
        {
            get {return list;}
        }

        public void AddArea(int percentage)
        {
            int start = 0, end = list.Count;
            Area newArea = new Area(percentage);

            // Walk to the first area that is not smaller than the new one. For example, with 25,
            // 50, 75 and a new 60, start stops at index 2 (75) and 60 is inserted there, giving
            // 25, 50, 60, 75.
            while ((start < end) && (this[start] < newArea))
                ++start;

            // An equal percentage already in the list is left alone, so adding 50 twice keeps one
            // entry.
            if( !((start < end) && (newArea == this[start])) )
                this[start] = newArea;
        }

        public void RemoveArea(int percentage)
        {
            int start = 0, end = list.Count;
            Area findArea = new Area(percentage);

            while ((start < end) && (this[start] < findArea))
                ++start;

            // Removing a percentage that is not in the list does nothing.
            if((start < end) && (findArea == this[start]))
                list.RemoveAt(start);
        }

        public void RemoveAllAreas()
        {
            list.Clear();
        }
    }
}
