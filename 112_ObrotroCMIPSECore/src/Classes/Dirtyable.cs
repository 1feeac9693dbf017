using System;

using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// A value that remembers whether it has been changed since it was read from the farm.
    /// Setting Value, or assigning a plain T (as the objects' property setters do), marks it Dirty; a value made with
    /// the constructor, as one read from the farm, starts in the Default state.
    /// </summary>
    [Serializable]
    public class Dirtyable<T> : IDirtyable
    {
        private T m_value;
        private DirtyableState m_state;

        public Dirtyable(T value, DirtyableState state)
        {
            m_value = value;
            m_state = state;
        }

        public Dirtyable(T value) : this(value, DirtyableState.Default)
        {
        }

        /// <summary>For the XmlSerializer (an application's export file): the default value, in the Default state.</summary>
        public Dirtyable() : this(default(T))
        {
        }

        public T Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                m_state = DirtyableState.Dirty;
            }
        }

        public bool IsDirty
        {
            get { return m_state == DirtyableState.Dirty; }
            set { m_state = value ? DirtyableState.Dirty : DirtyableState.Clean; }
        }

        public DirtyableState DirtyState
        {
            get { return m_state; }
            set { m_state = value; }
        }

        public static implicit operator Dirtyable<T>(T value)
        {
            return new Dirtyable<T>(value, DirtyableState.Dirty);
        }

        public static implicit operator T(Dirtyable<T> dirtyable)
        {
            return dirtyable.m_value;
        }

        public override bool Equals(object obj)
        {
            // Compares the values: a Dirtyable equals another with an equal value, or a plain T.
            Dirtyable<T> other = obj as Dirtyable<T>;
            return object.Equals(m_value, (other != null) ? (object)other.m_value : obj);
        }

        public override int GetHashCode()
        {
            return (m_value == null) ? 0 : m_value.GetHashCode();
        }

        public override string ToString()
        {
            return (m_value == null) ? string.Empty : m_value.ToString();
        }
    }
}
