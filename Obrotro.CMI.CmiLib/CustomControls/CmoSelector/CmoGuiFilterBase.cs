using System;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.CmoSelector
{
    /// <summary>
    /// A filter the user turns on and off from the selector's menu: its menu entries, whether it now
    /// filters, and which nodes it leaves out while it does.
    /// </summary>
    public abstract class CmoGuiFilterBase
    {
        private string[] m_menuItems = new string[0];

        protected void SetMenuItems(string[] menuItems)
        {
            m_menuItems = menuItems ?? new string[0];
        }

        /// <summary>The texts of the filter's menu entries.</summary>
        public string[] MenuItems
        {
            get { return m_menuItems; }
        }

        /// <summary>A disabled filter's entries are shown but cannot be chosen.</summary>
        public virtual bool IsDisabled
        {
            get { return false; }
        }

        /// <summary>True while the filter leaves nodes out.</summary>
        public abstract bool IsFiltering { get; }

        /// <summary>Whether the menu entry shows as checked.</summary>
        public abstract bool IsChecked(int menuItemIndex);

        /// <summary>The user chose the menu entry; returns whether the filter now filters.</summary>
        public abstract bool Activated(int menuItemIndex);

        public abstract void ResetFilter();

        /// <summary>True when the node is left out while the filter filters.</summary>
        public abstract bool Exclude(CmoTreeNode node);
    }

    /// <summary>A filter with one menu entry that turns it on and off.</summary>
    public abstract class CmoSingleGuiFilterBase : CmoGuiFilterBase
    {
        protected bool m_bFiltering;

        protected CmoSingleGuiFilterBase()
        {
        }

        protected CmoSingleGuiFilterBase(bool filtering)
        {
            m_bFiltering = filtering;
        }

        public void Initialize(string menuItemText)
        {
            SetMenuItems(new string[] { menuItemText });
        }

        public override bool IsFiltering
        {
            get { return m_bFiltering; }
        }

        public override bool IsChecked(int menuItemIndex)
        {
            return m_bFiltering;
        }

        public override bool Activated(int menuItemIndex)
        {
            m_bFiltering = !m_bFiltering;
            return m_bFiltering;
        }

        public override void ResetFilter()
        {
            m_bFiltering = false;
        }
    }

    /// <summary>
    /// A filter with one checked menu entry per kind of node; unchecking an entry leaves that kind out.
    /// </summary>
    public abstract class CmoMultiGuiFilterBase : CmoGuiFilterBase
    {
        private bool[] m_on = new bool[0];

        public void Initialize(string[] menuItemTexts)
        {
            SetMenuItems(menuItemTexts);
            m_on = new bool[MenuItems.Length];
            ResetFilter();
        }

        /// <summary>True while the entry is checked, that is its kind of node is kept.</summary>
        protected bool FilterOn(int menuItemIndex)
        {
            return m_on[menuItemIndex];
        }

        public override bool IsFiltering
        {
            get { return Array.IndexOf(m_on, false) >= 0; }
        }

        public override bool IsChecked(int menuItemIndex)
        {
            return m_on[menuItemIndex];
        }

        public override bool Activated(int menuItemIndex)
        {
            m_on[menuItemIndex] = !m_on[menuItemIndex];
            return IsFiltering;
        }

        public override void ResetFilter()
        {
            for (int i = 0; i < m_on.Length; i++)
            {
                m_on[i] = true;
            }
        }
    }
}
