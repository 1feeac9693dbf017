using System;
using System.Drawing;
using System.Reflection;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.Explorer;

namespace Obrotro.CMI.CmiLib.CustomControls.CmiExplorer
{
    /// <summary>
    /// An explorer entry for a managed object: it shows the object's name, icons, description and
    /// detail columns, and offers its tasks.
    /// </summary>
    public class CmoExplorerItem : ExplorerItem
    {
        private readonly CollectionOfICmo m_cmos = new CollectionOfICmo();
        private readonly ICmiFramework3 m_framework;

        public CmoExplorerItem(ICmo cmo, ICmiFramework3 framework)
        {
            if (cmo == null) throw new ArgumentNullException("cmo");
            m_cmos.Add(cmo);
            m_framework = framework;
        }

        public CmoExplorerItem(ICmo cmo, ICmiFramework framework)
            : this(cmo, framework as ICmiFramework3)
        {
        }

        /// <summary>The objects the entry stands for; the first is the one it shows.</summary>
        public CollectionOfICmo CMOs
        {
            get { return m_cmos; }
        }

        public ICmo Cmo
        {
            get { return m_cmos[0]; }
        }

        public ICmiFramework3 Framework
        {
            get { return m_framework; }
        }

        /// <summary>The name of the object the entry shows.</summary>
        public string Name
        {
            get { return Cmo.Name; }
        }

        public override string Text
        {
            get { return Cmo.Name; }
            set { }
        }

        public override string ToolTipText
        {
            get { return Cmo.LocalisedDescription; }
            set { }
        }

        /// <summary>The object's own icon, or the one the console gives objects of its kind.</summary>
        public override Image SmallImage
        {
            get { return Cmo.SmallIcon ?? ConsoleIcon(true); }
            set { }
        }

        public override Image LargeImage
        {
            get { return Cmo.LargeIcon ?? ConsoleIcon(false); }
            set { }
        }

        private Image ConsoleIcon(bool small)
        {
            if (m_framework == null) return null;
            Image smallIcon, largeIcon;
            m_framework.GetCmoIcons(m_cmos, out smallIcon, out largeIcon);
            return small ? smallIcon : largeIcon;
        }

        /// <summary>The value of the object's property, written in the column's format when it has one.</summary>
        public override string GetDetail(string propertyName)
        {
            PropertyInfo property = Cmo.GetType().GetProperty(propertyName);
            if (property == null) return string.Empty;
            object value = property.GetValue(Cmo, null);
            if (value == null) return string.Empty;
            CmiDetailColumnAttribute column = (CmiDetailColumnAttribute)Attribute.GetCustomAttribute(property, typeof(CmiDetailColumnAttribute));
            IFormattable formattable = value as IFormattable;
            if (column != null && column.Format != null && formattable != null)
            {
                return formattable.ToString(column.Format, null);
            }
            return value.ToString();
        }

        /// <summary>Objects that order themselves do so; others order by name.</summary>
        public override int CompareTo(object obj)
        {
            CmoExplorerItem other = obj as CmoExplorerItem;
            ICmoComparable comparable = Cmo as ICmoComparable;
            if (other != null && comparable != null)
            {
                return comparable.CompareToCmo(other.Cmo);
            }
            return base.CompareTo(obj);
        }
    }

    /// <summary>
    /// An explorer entry for a managed object together with the objects that other extensions hold
    /// for the same thing, so that the entry offers their tasks as well.
    /// </summary>
    public class AssociatedCmoExplorerItem : CmoExplorerItem
    {
        public AssociatedCmoExplorerItem(ICmo cmo, ICmiFramework3 framework)
            : base(cmo, framework)
        {
            if (framework == null) return;
            CollectionOfICmo associated = framework.GetCmosAssociatedWith(cmo);
            if (associated == null) return;
            foreach (ICmo other in associated)
            {
                if (other != null && !CMOs.Contains(other))
                {
                    CMOs.Add(other);
                }
            }
        }
    }
}
