/*
 * Wraps a 32-bit int as a set of bit flags that converts implicitly to and from int, so plain
 * masks can be passed anywhere a Flags is expected. And and Or return new values, while SetTrue,
 * SetFalse, Clear and the indexer change the struct in place; as a value type, those changes reach
 * only the variable or field they are called on. Enumerating yields the mask of each set bit,
 * lowest bit first.
 */
namespace Obrotro.CpsSdk.Framework
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    internal struct Flags : IEnumerable<int>, IEquatable<Flags>
    {
        private int value;

        public static Flags Empty
        {
            get { return new Flags(0); }
        }

        /// <summary>
        /// All 32 bits set; enumerating it yields 32 masks, the last being int.MinValue for bit 31.
        /// </summary>
        public static Flags AllSet
        {
            get { return new Flags(-1); }
        }

        public Flags(int initialValue)
        {
            value = initialValue;
        }

        public static implicit operator Flags(int intValue)
        {
            return new Flags(intValue);
        }

        public static implicit operator int(Flags flags)
        {
            return flags.IntValue;
        }

        public static bool operator ==(Flags lhs, Flags rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Flags lhs, Flags rhs)
        {
            return !lhs.Equals(rhs);
        }

        public int IntValue
        {
            get { return value; }
        }
        public Flags And(Flags flags)
        {
            return new Flags(value & flags.value);
        }

        public Flags Or(Flags flags)
        {
            return new Flags(value | flags.value);
        }

        public void SetTrue(Flags flags)
        {
            value |= flags.value;
        }

        public void SetFalse(Flags flags)
        {
            value &= ~flags.value;
        }

        public void Clear()
        {
            value = 0;
        }

        /// <summary>
        /// True when every bit of flags is already set, so an empty argument is always true: value
        /// 6 with flags 2 gives 6|2 == 6, true, but flags 8 gives 14, false.
        /// </summary>
        public bool AreTrue(Flags flags)
        {
            return (value | flags.value) == value;
        }

        public bool AnyAreTrue(Flags flags)
        {
            return (value & flags.value) != 0;
        }

        public bool IsEmpty()
        {
            return value == 0;
        }

        /// <summary>
        /// Unboxing anything other than a boxed Flags throws, and the caught InvalidCastException
        /// becomes false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                var other = (Flags)obj;
                return value == other.value;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        public bool Equals(Flags other)
        {
            return value == other.value;
        }

        public bool IsSingle
        {
            get 
            {
                if (value == 0)
                {
                    return false;
                }
                // value & -value isolates the lowest set bit, which equals value only when exactly
                // one bit is set: 8 gives 8, true; 12 gives 4, false.
                return (value & -value) == value;
            }
        }

        public override int GetHashCode()
        {
            return value;
        }

        public bool this[int index]
        {
            // C# uses only the low five bits of a shift count, so index 32 reads bit 0 again.
            get { return (value & (1 << index)) != 0; }
            set
            {
                if (value)
                {
                    this.value |= 1 << index;
                }
                else
                {
                    this.value &= ~(1 << index);
                }
            }
        }

        IEnumerator<int> IEnumerable<int>.GetEnumerator()
        {
            // Yields masks, not bit indexes: value 6 produces 2 then 4.
            for (int i = 0; i < 32; ++i)
            {
                if (this[i])
                {
                    int result = (1 << i);
                    yield return result;     
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            for (int i = 0; i < 32; ++i)
            {
                if (this[i])
                {
                    int result = (1 << i);
                    yield return result;
                }
            }
        }
    }
}
