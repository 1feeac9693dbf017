/*
 * Wraps one ICmo for read-only display. Initialize stores the object, and GetProperties builds the
 * grid descriptors through DependsOnAttribute. Refresh forwards to the object when it implements
 * IRefreshable and returns false otherwise. Equality is based on the object's
 * GlobalObjectIdentifier, so models built separately for the same object compare equal. Equals and
 * GetHashCode read m_cmo directly, so they rely on Initialize having been called.
 */
using System;
using System.ComponentModel;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.WinFormsControls.PropertyGrid;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>Base class for Read only data models which are usually displayed using
    /// a PropertyGrid.  Can also be used with a different custom view.</summary>
    public abstract class ReadOnlyPropertyModel : IDynamicPropertyInfo, ISupportEditionChecks, IRefreshable
    {
        /// <summary>
        /// Null until Initialize runs; an overriding Initialize has to call the base version or Cmo
        /// stays null.
        /// </summary>
        private ICmo m_cmo;
        public abstract bool SupportsEdition(EditionVersion edition);

        public virtual void Initialize(ICmo cmo)
        {
            m_cmo = cmo;
        }

        public ICmo Cmo
        {
            get
            {
                return m_cmo;
            }
        }

        public PropertyDescriptorCollection GetProperties(Obrotro.WinFormsControls.PropertyGrid.PropertyDisplayContext usage)
        {
            return DependsOnAttribute.GetPropertiesWithDependencies(this, usage);
        }

        #region IRefreshable methods

        public bool Refresh()
        {
            IRefreshable refreshableCmo = Cmo as IRefreshable;
            if (null == refreshableCmo)
            {
                /// Provider doesn't implement IRefreshable
                return false;
            }
            else
            {
                return refreshableCmo.Refresh();
            }
        }

        #endregion IRefreshable methods

        #region equality

        public override bool Equals(object obj)
        {
            ReadOnlyPropertyModel model = obj as ReadOnlyPropertyModel;
            if (model == null)
            {
                return false;
            }

            // Compares identifiers rather than references, and GetHashCode hashes the same value
            // so hashing and equality stay consistent.
            return m_cmo.GlobalObjectIdentifier == model.m_cmo.GlobalObjectIdentifier;
        }

        public override int GetHashCode()
        {
            return m_cmo.GlobalObjectIdentifier.GetHashCode();
        }

        public static bool operator ==(ReadOnlyPropertyModel left, ReadOnlyPropertyModel right)
        {
            // Check for referential equality first because it is quicker.
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }

            // Check for null on left side to avoid an access violation.
            if ((object)left == null)
            {
                // A null left with a non-null right is unequal. A null right with a non-null left
                // reaches Equals, where the 'as' cast gives null and returns false.
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(ReadOnlyPropertyModel left, ReadOnlyPropertyModel right)
        {
            // Defined through == so the null and reference shortcuts apply to both operators.
            return !(left == right);
        }
        #endregion
    }
}
