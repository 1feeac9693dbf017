using System;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// A set of flags of an enum type: the indexer tells whether every bit of a flag is set.
    /// </summary>
    [Serializable]
    public struct Flags<T> where T : struct
    {
        private readonly long m_value;

        public Flags(T value)
        {
            m_value = Convert.ToInt64(value);
        }

        public bool this[T flag]
        {
            get
            {
                long bits = Convert.ToInt64(flag);
                return bits != 0 && (m_value & bits) == bits;
            }
        }

        public T Value
        {
            get { return (T)Enum.ToObject(typeof(T), m_value); }
        }

        public static implicit operator Flags<T>(T value)
        {
            return new Flags<T>(value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
