using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// Base for a table of pairs between two value types. Derived classes fill it through the
    /// protected Add.
    /// </summary>
    public abstract class EnumMapping<T, U>
    {
        private class EnumMappingItem<X, Y>
        {
            X m_left;
            Y m_right;

            public EnumMappingItem(X left, Y right)
            {
                this.m_left = left;
                this.m_right = right;
            }

            public X Left { get { return this.m_left; } }

            public Y Right { get { return this.m_right; } }
        }

        /// <summary>
        /// Runs once per closed type, on first use. A T or U that is not a value type fails here,
        /// and callers see the ArgumentException wrapped in a TypeInitializationException. Any
        /// struct passes, not only enums.
        /// </summary>
        static EnumMapping()
        {
            if (!typeof(ValueType).IsAssignableFrom(typeof(T)))
            {
                throw new ArgumentException("EnumMapping<T, U> can't be used with type " + typeof(T).Name, "T");
            }

            if (!typeof(ValueType).IsAssignableFrom(typeof(U)))
            {
                throw new ArgumentException("EnumMapping<T, U> can't be used with type " + typeof(U).Name, "U");
            }

        }
        
        protected EnumMapping()
        {
            m_collection = new Collection<EnumMappingItem<T, U>>();
        }

        /// <summary>
        /// Appends in call order. Duplicate pairs are not checked.
        /// </summary>
        protected void Add(T left, U right)
        {
            m_collection.Add(new EnumMappingItem<T, U>(left, right));
        }

        /// <summary>The value of the left enum that was added with the given right value; the
        /// first pair wins. A right value that was never added throws.</summary>
        public T From(U right)
        {
            foreach (EnumMappingItem<T, U> item in m_collection)
            {
                if (item.Right.Equals(right))
                    return item.Left;
            }
            throw new ArgumentOutOfRangeException("right", right, "No value is mapped to " + right);
        }

        /// <summary>The value of the right enum that was added with the given left value; the
        /// first pair wins. A left value that was never added throws.</summary>
        public U From(T left)
        {
            foreach (EnumMappingItem<T, U> item in m_collection)
            {
                if (item.Left.Equals(left))
                    return item.Right;
            }
            throw new ArgumentOutOfRangeException("left", left, "No value is mapped to " + left);
        }

        private Collection<EnumMappingItem<T, U>> m_collection;
    }

}
