using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Obrotro.CMI.PSE
{
	//This is a simple rolling collection that does not allow duplicates
	[System.Serializable]
	public class RollingStringCollection : Collection<String>
	{
		/// <summary>
		/// Default used when no capacity is given, including by the list-seeding constructor, which
		/// does not trim.
		/// </summary>
		private int maxCapacity = 10;
		
		/// <summary>
		/// Create a rolling string collection with a predefined size
		/// </summary>
        /// <param name="maxCapacity"> The maximum capacity</param>
		public RollingStringCollection ( int maxCapacity ) : base()
		{
			this.maxCapacity = maxCapacity;
		}
		
		/// <summary>
		/// Create a rolling string collection with a predefined size
		/// </summary>
        /// <param name="maxCapacity"> The maximum capacity</param>
        /// <param name="list"> Seed the collection with a list</param>
		public RollingStringCollection ( int maxCapacity, IList<String> list ) : base ( list )
		{
			this.maxCapacity = maxCapacity;

            // Trims from the tail and keeps the first maxCapacity entries. The seed list is
            // wrapped, not copied, so it shrinks too, and any duplicates in it stay.
            while ( Count > maxCapacity )
            {
                this.RemoveAt(maxCapacity);
            }
		}
		
		/// <summary>
		/// Create a rolling string collection
		/// </summary>
		public RollingStringCollection () : base() {}
		
		/// <summary>
		/// Create a rolling string collection
		/// </summary>
        /// <param name="list"> Seed the collection with a list</param>
		public RollingStringCollection ( IList<String> list ) : base ( list ) {}

		protected override void InsertItem ( int index, string item )
		{
			// A repeated item moves to the new position. The index shifts down by one when the old
			// copy sat before it.
			int indexOf = this.IndexOf(item);
			// Remove the item first if it exists
			if ( indexOf >= 0 )
			{
				this.RemoveAt(indexOf);
				if ( indexOf < index )
					index = index - 1;
			}

		
			// When full, the last entry is evicted. With capacity 3, [a,b,c] plus Add(d) gives
			// [a,b,d], and Insert(0,d) gives [d,a,b].
			if ( this.Count >= this.maxCapacity )
			{
				this.RemoveAt(this.maxCapacity - 1);
				if ( index >= maxCapacity ) 
					index = index - 1;
			}
		
			base.InsertItem(index,item);
		
		}
		
	}
}
