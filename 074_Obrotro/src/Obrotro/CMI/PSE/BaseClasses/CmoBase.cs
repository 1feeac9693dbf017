using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// Base class for all CMOs.
    /// </summary>
    [Serializable]
    public abstract class CmoBase : NonFarmCmoBase, ICmoInFarm, ISerializable
    {
        /// <summary>
        /// The farm this CMO belongs to.
        /// </summary>
        private FarmCmo m_farm;

        /// <summary>
        /// A unique identifier for this CMO.
        /// </summary>
        private long m_uid;

        /// <summary>
        /// The farm this CMO belongs to.
        /// </summary>
        public FarmCmo Farm
        {
            // Set only by the farm-taking constructors and CopyTo. After the parameterless
            // constructor it stays null, and Extension, Path and GetObjectData then throw.
            get { return m_farm; }
        }

        /// <summary>
        /// A unique identifier for this CMO.
        /// </summary>
        public virtual long UID
        {
            get { return m_uid; }
            protected set { m_uid = value; }
        }

        /// <summary>
        /// The extension.
        /// </summary>
        public Extension Extension
        {
            // Requires a non-null Farm.
            get { return Farm.Extension; }
        }

        /// <summary>
        /// The path to the object.
        /// </summary>
        public StringCollection Path
        {
            get
            {
                // Built root first, for example ["CMIEXT:" + extension Guid, farm GOID, outer
                // folder GOID, this GOID].
                StringCollection path = new StringCollection();
                CmoBase cmo = this;
                while (cmo != null)
                {
                    path.Insert(0, cmo.GlobalObjectIdentifier);
                    // The walk stops at the first object that is not an IFolderChild or whose
                    // ParentFolder is not a CmoBase.
                    cmo = cmo is IFolderChild ? ((IFolderChild)cmo).ParentFolder as CmoBase : null;
                }
                // The farm and extension entries are prepended last so they end up in front of the
                // folder chain.
                path.Insert(0, Farm.GlobalObjectIdentifier);
                path.Insert(0, CmoTypeName.CMIEXT.ToString() + ':' + Farm.Extension.Guid);
                return path;
            }
        }

        /// <summary>
        /// Contructs a CmoBase.
        /// </summary>
        protected CmoBase()
        {
            // Do nothing
        }

        /// <summary>
        /// Constructs a CmoBase.
        /// </summary>
        /// <seealso cref="Obrotro.CMI.CmiInterface.CboTypeId"/>
        /// <param name="farm">Farm that holds this object.</param>
        /// <param name="type">Type of CMO, as defined by the extension.</param>
        protected CmoBase(FarmCmo farm, ICboType type)
            : this(farm, type, IsTransientObject.No, IconId.None, type == null ? null : type.LocalisedName)
        {
            // The ternary keeps the chained call from dereferencing a null type; this check only
            // runs after the chained constructors have completed.
            if (type == null) throw new ArgumentNullException("type");
        }

        /// <summary>
        /// Constructs a CmoBase.
        /// </summary>
        /// <seealso cref="Obrotro.CMI.CmiInterface.CboTypeId"/> 
        /// <param name="farm">Farm that holds this object.</param>
        /// <param name="type">Type of CMO, as defined by the extension.</param>
        /// <param name="isTransient">Whether or not the CBO is "transient".</param>
        protected CmoBase(FarmCmo farm, ICboType type, IsTransientObject isTransient)
            : this(farm, type, isTransient, IconId.None, type == null ? null : type.LocalisedName)
        {
            if (type == null) throw new ArgumentNullException("type");
        }

        /// <summary>
        /// Constructs a CmoBase.
        /// </summary>
        /// <seealso cref="Obrotro.CMI.CmiInterface.CboTypeId"/>
        /// <param name="farm">Farm that holds this object.</param>
        /// <param name="type">Type of CMO, as defined by the extension.</param>
        /// <param name="isTransient">Whether or not the CBO is "transient".</param>
        /// <param name="iconId">Small icon that the extension will display for this CMO in various situations.</param>
        protected CmoBase(FarmCmo farm, ICboType type, IsTransientObject isTransient, IconId iconId)
            : this(farm, type, isTransient, iconId, type == null ? null : type.LocalisedName)
        {
            if (type == null) throw new ArgumentNullException("type");
        }

        /// <summary>
        /// Constructs a CmoBase.
        /// </summary>
        /// <seealso cref="Obrotro.CMI.CmiInterface.CboTypeId"/>
        /// <param name="farm">Farm that holds this object.</param>
        /// <param name="type">Type of CMO, as defined by the extension.</param>
        /// <param name="isTransient">Whether or not the CBO is "transient".</param>
        /// <param name="localisedDescription">Description of this type of CMO.</param>
        protected CmoBase(FarmCmo farm, ICboType type, IsTransientObject isTransient, string localisedDescription)
            : this(farm, type, isTransient, IconId.None, localisedDescription)
        {
        }

        /// <summary>
        /// Constructs a CmoBase.
        /// </summary>
        /// <seealso cref="Obrotro.CMI.CmiInterface.CboTypeId"/>
        /// <param name="farm">Farm that holds this object.</param>
        /// <param name="type">Type of CMO, as defined by the extension.</param>
        /// <param name="isTransient">Whether or not the CBO is "transient".</param>
        /// <param name="iconId">Small icon that the extension will display for this CMO in various situations.</param>
        /// <param name="localisedDescription">Description of this type of CMO.</param>
        protected CmoBase(FarmCmo farm, ICboType type, IsTransientObject isTransient, IconId iconId, string localisedDescription)
            : base(type, isTransient, iconId, localisedDescription)
        {
            // Not checked for null here; a null farm only fails later through Extension or Path.
            m_farm = farm;
        }

        /// <summary>
        /// Serializes a CmoBase.
        /// </summary>
        /// <param name="info">Information about the serializable data.</param>
        /// <param name="context">Information about the streaming context.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            // Deserialization produces a CmoBaseSerializationHelper rather than this type. Only
            // EXID and GOID are written, so derived state is lost unless an override adds it.
            info.SetType(typeof(CmoBaseSerializationHelper));
            // Goes through Farm, so a CMO without a farm throws here.
            info.AddValue("EXID", Extension.InstanceId);
            info.AddValue("GOID", GlobalObjectIdentifier);
        }

        /// <summary>
        /// Copies the state of this CMO, including its farm, to another CMO.
        /// </summary>
        /// <param name="cmo">The CMO to copy to.</param>
        protected virtual void CopyTo(CmoBase cmo)
        {
            base.CopyTo(cmo);
            // Both CMOs then share the same FarmCmo reference.
            cmo.m_farm = m_farm;
        }

        /// <summary>
        /// Returns false for a CMO whose type this extension knows. Otherwise it returns true only
        /// if some CMO associated with it is also in cmos and has a known or null type.
        /// </summary>
        protected bool CanAcceptPasteUnknownObject(ICmo cmo, CollectionOfICmo cmos)
        {
            if (cmo == null) throw new ArgumentNullException("cmo");
            if (cmos == null) throw new ArgumentNullException("cmos");

            if (Extension.CboTypes.Contains(cmo.CboType))
                return false;

            foreach (ICmo associatedCmo in Extension.Framework.GetCmosAssociatedWith(cmo))
            {
                // A null CboType on the associated CMO counts as acceptable here.
                if ((associatedCmo.CboType == null || Extension.CboTypes.Contains(associatedCmo.CboType)) &&
                    cmos.Contains(associatedCmo))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a new collection in input order and leaves cmos unchanged; empty input gives an
        /// empty result.
        /// </summary>
        protected CollectionOfICmo StripUnknownCmos(CollectionOfICmo cmos)
        {
            if (cmos == null) throw new ArgumentNullException("cmos");

            CollectionOfICmo retCmos = new CollectionOfICmo();

            foreach (ICmo cmo in cmos)
            {
                // Keeps only CMOs whose CboType is in this extension's CboTypes.
                if (Extension.CboTypes.Contains(cmo.CboType))
                {
                    retCmos.Add(cmo);
                }
            }
            return retCmos;
        }
    }
}
