using System;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.Types
{
    /// <summary>
    /// An object picked in the console's selection dialogs: its names, its type and the path of
    /// global object identifiers that finds it again, with the managed objects that stand for it.
    /// </summary>
    [Serializable]
    public class SelectedObject : ISelectedObject
    {
        private string m_typeName;
        private string m_fullName;
        private string m_name;
        private string m_typeLocalisedName;
        private StringCollection m_goidPath;

        [NonSerialized]
        private CollectionOfICmo m_cmos;

        public SelectedObject()
        {
        }

        public SelectedObject(string typeName, string fullName, string name, string typeLocalisedName, StringCollection goidPath, CollectionOfICmo cmos)
        {
            m_typeName = typeName;
            m_fullName = fullName;
            m_name = name;
            m_typeLocalisedName = typeLocalisedName;
            m_goidPath = goidPath;
            m_cmos = cmos;
        }

        public string Name
        {
            get { return m_name; }
        }

        /// <summary>The name with the path above it; the name alone when no path is known.</summary>
        public string FullName
        {
            get { return m_fullName ?? m_name; }
        }

        public StringCollection GoidPath
        {
            get { return m_goidPath; }
            set { m_goidPath = value; }
        }

        public string TypeName
        {
            get { return m_typeName; }
        }

        public string TypeLocalisedName
        {
            get { return m_typeLocalisedName; }
        }

        /// <summary>The managed objects that stand for it; none until the console finds them.</summary>
        public CollectionOfICmo Cmos
        {
            get
            {
                if (m_cmos == null) m_cmos = new CollectionOfICmo();
                return m_cmos;
            }
        }
    }
}
