/*
 * Maps string keys to values on NameObjectCollectionBase and adds a reverse search from an int
 * value back to its key; a null key is kept in its own field.
 */
using System;
using System.Collections.Specialized;

namespace Obrotro.WI.Management
{
    public class TwoWayStringDictionary : NameObjectCollectionBase
    {
        private Object m_NullItem;
        
        public string GetKeyFor( int item )
        {
            string result = null;
            // Scans keys in order and returns the first whose value unboxes to item, or null if
            // none; every stored value must unbox to int, and the null-key entry is never
            // searched.
            foreach ( string item_key in BaseGetAllKeys() )
            {
                if ( item == (int) BaseGet(item_key) )
                {
                    result = item_key;
                    break;
                }
            }
            return result;
        }

        public Object this[string key]
        {
            get
            {
                if( key != null )
                {
                    return BaseGet(key);
                }
                else
                {
                    return m_NullItem;
                }
            }
            set
            {
                // A null key goes to m_NullItem instead of the base collection.
                if( key == null )
                {
                    m_NullItem = value;
                }
                else
                {
                    BaseSet(key, value);
                }
            }
        }

    }
}
