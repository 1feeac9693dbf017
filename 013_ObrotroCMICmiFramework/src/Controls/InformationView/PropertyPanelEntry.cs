using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Obrotro.CMI.CmiFramework.Controls.InformationView
{
    /// <summary>
    /// PropertyPanelEntry class used to define entries in the relevant properties list of the Information View
    /// </summary>
    public class PropertyPanelEntry
    {
        /// <summary>
        /// Defines whether the property value is the default or not
        /// </summary>
        private bool m_isDefault = false;

        /// <summary>
        /// The name of the property.
        /// </summary>
        private string m_propertyName = "";

        /// <summary>
        /// The value of the property.
        /// </summary>
        private string m_propertyValue = "";

        /// <summary>
        /// Sizes stay empty until UpdateSizes runs, so MaxHeight and NameBounds report zero or
        /// empty before the first measurement.
        /// </summary>
        private Point m_location = Point.Empty;
        private Size m_nameSize = Size.Empty;
        private Size m_valueSize = Size.Empty;
        private bool m_nameTruncated = false;

        /// <summary>
        /// The name of the property to display
        /// </summary>
        [Localizable(true)]
        public string Name
        {
            get
            {
                return m_propertyName;
            }
            set
            {
                m_propertyName = value;
            }
        }

        /// <summary>
        /// The value to display
        /// </summary>
        [Localizable(true)]
        public string Value
        {
            get
            {
                return m_propertyValue;
            }
            set
            {
                m_propertyValue = value;
            }
        }

        /// <summary>
        /// A bool to show if the entry value is a new default or not
        /// </summary>
        [Localizable(true)]
        public bool IsDefault
        {
            get
            {
                return m_isDefault;
            }
            set
            {
                m_isDefault = value;
            }
        }

        /// <summary>
        /// Used to hold the calculated size of the Name control
        /// </summary>
        public Size NameSize
        {
            get
            {
                return m_nameSize;
            }
        }

        /// <summary>
        /// Used to hold the calculated size of the Value control
        /// </summary>
        public Size ValueSize
        {
            get
            {
                return m_valueSize;
            }
        }

        /// <summary>
        /// For configuration of layout
        /// </summary>
        public int MaxHeight
        {
            get
            {
                // Zero before measurement; otherwise the taller of the two heights, with the name
                // height used on a tie.
                if (m_nameSize.IsEmpty && m_valueSize.IsEmpty)
                {
                    return 0;
                }
                if (m_valueSize.Height <= m_nameSize.Height)
                {
                    return m_nameSize.Height;
                }
                return m_valueSize.Height;
            }
        }

        /// <summary>
        /// Used to hold the x,y position of the control
        /// </summary>
        public Point Location
        {
            get
            {
                return m_location;
            }
            set
            {
                m_location = value;
            }
        }

        /// <summary>
        /// Returns a rectangle of the bounds of the name entry
        /// </summary>
        public Rectangle NameBounds
        {
            get
            {
                // Point.Empty is (0,0), so an entry located at the origin reports empty bounds,
                // the same as one not yet measured.
                if (!m_location.IsEmpty && !m_nameSize.IsEmpty)
                {
                    return new Rectangle(m_location, m_nameSize);
                }
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// Has the name been truncated?
        /// </summary>
        public bool NameTruncated
        {
            get
            {
                return m_nameTruncated;
            }
        }

        /// <summary>
        /// PropertyPanelEntry Constructor
        /// </summary>
        public PropertyPanelEntry()
        {
        }

        /// <summary>
        /// PropertyPanelEntry Constructor
        /// </summary>
        public PropertyPanelEntry(string propertyName, string propertyValue)
        {
            m_propertyName = propertyName;
            m_propertyValue = propertyValue;
        }

        /// <summary>
        /// Constructor for the PropertyPanelEntry
        /// </summary>
        public PropertyPanelEntry(string propertyName, string propertyValue, bool isDefault)
        {
            m_propertyName = propertyName;
            m_propertyValue = propertyValue;
            m_isDefault = isDefault;
        }

        /// <summary>
        /// Calculates sizes for the textboxes
        /// </summary>
        /// <param name="g"></param>
        /// <param name="nameFont"></param>
        /// <param name="valueFont"></param>
        /// <param name="maxNameWidth"></param>
        /// <param name="maxValueWidth"></param>
        public void UpdateSizes(Graphics g, Font nameFont, Font valueFont, int maxNameWidth, int maxValueWidth)
        {
            // The name is measured as one unwrapped line, so its width can exceed maxNameWidth,
            // and that overflow is what sets NameTruncated. The value wraps at maxValueWidth, so
            // its height grows with its line count. ToSize truncates, so 52.7 x 13.9 becomes 52 x
            // 13.
            m_nameSize = g.MeasureString(m_propertyName, nameFont).ToSize();
            m_valueSize = g.MeasureString(m_propertyValue, valueFont, maxValueWidth).ToSize();
            m_nameTruncated = (m_nameSize.Width > maxNameWidth);
        }

        /// <summary>
        /// Return true if the obj passed in is a PropertyPanelEntry and the entry Name matches this entry's Name
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality compares Name only, case-sensitively. Value and IsDefault are ignored, so
            // two entries with the same name are equal whatever they show.
            return (obj is PropertyPanelEntry && m_propertyName.Equals(((PropertyPanelEntry)obj).Name));
        }

        /// <summary>
        /// Required as overriding Equals
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }// end class PropertyPanelEntry


    /// <summary>
    /// Typed wrapper over CollectionBase. Every member forwards to its list, so lookups go through
    /// PropertyPanelEntry.Equals.
    /// </summary>
    public class CollectionOfPropertyPanelEntry : System.Collections.CollectionBase
    {
        public CollectionOfPropertyPanelEntry()
        {
        }

        /// <summary>
        /// Copies references, so the new collection shares its entry objects with the source.
        /// </summary>
        public CollectionOfPropertyPanelEntry(CollectionOfPropertyPanelEntry source)
        {
            for (int i = 0; i < source.Count; i++)
            {
                List.Add(source[i]);
            }
        }

        public CollectionOfPropertyPanelEntry(PropertyPanelEntry[] source)
        {
            for (int i = 0; i < source.Length; i++)
            {
                List.Add(source[i]);
            }
        }

        public PropertyPanelEntry this[int index]
        {
            get
            {
                return (PropertyPanelEntry)(List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns the index the entry was stored at. Duplicates are accepted.
        /// </summary>
        public virtual int Add(PropertyPanelEntry item)
        {
            return List.Add(item);
        }

        public virtual void AddRange(PropertyPanelEntry[] item)
        {
            for (int i = 0; i < item.Length; i++)
            {
                this.Add(item[i]);
            }
        }

        public virtual void AddRange(CollectionOfPropertyPanelEntry item)
        {
            for (int i = 0; i < item.Count; i++)
            {
                this.Add(item[i]);
            }
        }

        public virtual void Insert(int index, PropertyPanelEntry item)
        {
            List.Insert(index, item);
        }

        /// <summary>
        /// Removes the first entry with the same Name, not necessarily this instance.
        /// CollectionBase throws ArgumentException when none matches.
        /// </summary>
        public virtual void Remove(PropertyPanelEntry item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// True for any entry with the same Name, as defined by Equals.
        /// </summary>
        public bool Contains(PropertyPanelEntry item)
        {
            return List.Contains(item);
        }

        public int IndexOf(PropertyPanelEntry item)
        {
            return List.IndexOf(item);
        }

        public void CopyTo(PropertyPanelEntry[] array, int index)
        {
            List.CopyTo(array, index);
        }

        public PropertyPanelEntryEnumerator GetEnumerator()
        {
            return new PropertyPanelEntryEnumerator(this);
        }

        /// <summary>
        /// Gives foreach a typed Current. It wraps the list's own enumerator, which fails if the
        /// collection changes during iteration.
        /// </summary>
        public class PropertyPanelEntryEnumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator m_enum;

            public PropertyPanelEntryEnumerator(CollectionOfPropertyPanelEntry coll)
            {
                m_enum = ((System.Collections.IEnumerable)coll).GetEnumerator();
            }

            public PropertyPanelEntry Current
            {
                get
                {
                    return (PropertyPanelEntry)(m_enum.Current);
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return m_enum.Current;
                }
            }

            public bool MoveNext()
            {
                return m_enum.MoveNext();
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                return m_enum.MoveNext();
            }

            public void Reset()
            {
                m_enum.Reset();
            }

            void System.Collections.IEnumerator.Reset()
            {
                m_enum.Reset();
            }

        }
    }
}
