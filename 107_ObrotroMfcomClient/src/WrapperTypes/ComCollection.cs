/*
 * Provides fixed, typed read-only views over lists of MetaFrameCOM interface references and over
 * lists of Int64 values, with one class per element type. Every class derives from
 * ReadOnlyCollection<T> and adds only a constructor that passes the caller's list to the base.
 * Indexing, Count, Contains, IndexOf and enumeration therefore all come from the base class, and
 * Add, Remove or an indexed set through IList<T> throw NotSupportedException. The base wraps the
 * list rather than copying it, so the caller keeps ownership and any later change to that list
 * shows through the wrapper. Passing null makes the base constructor throw ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using MetaFrameCOM;

namespace Obrotro.MfcomClient.WrapperTypes
{
    #region COM File Type Collection

    /// <summary>
    /// CLSCompliant(false) takes this public type out of CLS checking because it exposes a
    /// MetaFrameCOM interface as its element type; every other class here carries it for the same
    /// reason, except ComUidCollection.
    /// </summary>
    [CLSCompliant(false)]
    public class ComFileTypeCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameFileType3>
    {
        /// <summary>
        /// Elements are the same IMetaFrameFileType3 references the caller put in the list; none is
        /// copied or wrapped again.
        /// </summary>
        public ComFileTypeCollection(System.Collections.Generic.IList<IMetaFrameFileType3> list)
            : base(list)
        {
        }
    }

    #endregion COM File Type Collection

    #region COM Server Collection

    /// <summary>
    /// Read-only view over IMetaFrameServer6 references; the base indexer throws
    /// ArgumentOutOfRangeException for an index outside 0 to Count minus 1.
    /// </summary>
    [CLSCompliant(false)]
    public class ComServerCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameServer6>
    {
        /// <summary>
        /// An empty list is accepted and gives Count 0, so a caller can return this type even when
        /// no server was found.
        /// </summary>
        public ComServerCollection(System.Collections.Generic.IList<IMetaFrameServer6> list)
            : base(list)
        {
        }
    }

    #endregion COM Server Collection

    #region COM Folder Collection

    /// <summary>
    /// Read-only view over IMetaFrameFolder6 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComFolderCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameFolder6>
    {
        /// <summary>
        /// Removing a folder from the source list after construction also removes it from this
        /// view, because the base keeps the list instead of a snapshot.
        /// </summary>
        public ComFolderCollection(System.Collections.Generic.IList<IMetaFrameFolder6> list)
            : base(list)
        {
        }
    }

    #endregion COM Folder Collection

    #region COM Administrator Collection

    /// <summary>
    /// Read-only view over IMetaFrameAdministrator4 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComAdministratorCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameAdministrator4>
    {
        /// <summary>
        /// Duplicates in the source list are kept as they are; the base does no filtering or
        /// sorting.
        /// </summary>
        public ComAdministratorCollection(System.Collections.Generic.IList<IMetaFrameAdministrator4> list)
            : base(list)
        {
        }
    }

    #endregion COM Administrator Collection

    #region COM Account Authority Collection

    /// <summary>
    /// Read-only view over IMetaFrameAccountAuthority3 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComAccountAuthorityCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameAccountAuthority3>
    {
        public ComAccountAuthorityCollection(System.Collections.Generic.IList<IMetaFrameAccountAuthority3> list)
            : base(list)
        {
        }
    }

    #endregion COM Account Authority Collection

    #region COM Group Collection

    /// <summary>
    /// Read-only view over IMetaFrameGroup6 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComGroupCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameGroup6>
    {
        /// <summary>
        /// Order follows the source list, so index 0 here is index 0 there.
        /// </summary>
        public ComGroupCollection(System.Collections.Generic.IList<IMetaFrameGroup6> list)
            : base(list)
        {
        }
    }

    #endregion COM Group Collection

    #region COM User Collection

    /// <summary>
    /// Read-only view over IMetaFrameUser6 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComUserCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameUser6>
    {
        public ComUserCollection(System.Collections.Generic.IList<IMetaFrameUser6> list)
            : base(list)
        {
        }
    }

    #endregion COM User Collection

    #region COM AppSrv Binding Collection

    /// <summary>
    /// Read-only view over IMetaFrameAppSrvBinding2 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComAppSrvBindingCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameAppSrvBinding2>
    {
        public ComAppSrvBindingCollection(System.Collections.Generic.IList<IMetaFrameAppSrvBinding2> list)
            : base(list)
        {
        }
    }

    #endregion COM AppSrv Binding Collection

    #region COM Application Collection

    /// <summary>
    /// Read-only view over IMetaFrameApplication6 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComApplicationCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameApplication6>
    {
        /// <summary>
        /// Contains and IndexOf compare with the default equality for the interface type, which for
        /// these references means reference identity unless the runtime object overrides Equals.
        /// </summary>
        public ComApplicationCollection(System.Collections.Generic.IList<IMetaFrameApplication6> list)
            : base(list)
        {
        }
    }

    #endregion COM Application Collection

    #region COM Load Evaluator Collection

    /// <summary>
    /// Read-only view over IMetaFrameLoadEvaluator references; the element is the base interface,
    /// not a numbered version.
    /// </summary>
    [CLSCompliant(false)]
    public class ComLoadEvaluatorCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameLoadEvaluator>
    {
        public ComLoadEvaluatorCollection(System.Collections.Generic.IList<IMetaFrameLoadEvaluator> list)
            : base(list)
        {
        }
    }

    #endregion COM Load Evaluator Collection

    #region COM Process Collection

    /// <summary>
    /// Read-only view over IMetaFrameProcess3 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComProcessCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameProcess3>
    {
        public ComProcessCollection(System.Collections.Generic.IList<IMetaFrameProcess3> list)
            : base(list)
        {
        }
    }

    #endregion COM Process Collection

    #region COM Icon Collection

    /// <summary>
    /// Read-only view over IMetaFrameIcon references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComIconCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameIcon>
    {
        public ComIconCollection(System.Collections.Generic.IList<IMetaFrameIcon> list)
            : base(list)
        {
        }
    }

    #endregion COM Icon Collection

    #region COM IMPackages Collection

    /// <summary>
    /// Read-only view over IMetaFrameIMPackages references; it is a separate type from
    /// ComIMPackageCollection, whose element is IMetaFrameIMPackage.
    /// </summary>
    [CLSCompliant(false)]
    public class ComIMPackagesCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameIMPackages>
    {
        public ComIMPackagesCollection(System.Collections.Generic.IList<IMetaFrameIMPackages> list)
            : base(list)
        {
        }
    }

    #endregion COM IMPackages Collection

    #region COM IMPackage Collection

    /// <summary>
    /// Read-only view over IMetaFrameIMPackage references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComIMPackageCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameIMPackage>
    {
        public ComIMPackageCollection(System.Collections.Generic.IList<IMetaFrameIMPackage> list)
            : base(list)
        {
        }
    }

    #endregion COM IMPackage Collection

    #region COM IMApp Collection

    /// <summary>
    /// Read-only view over IMetaFrameIMApp references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComIMAppCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameIMApp>
    {
        public ComIMAppCollection(System.Collections.Generic.IList<IMetaFrameIMApp> list)
            : base(list)
        {
        }
    }

    #endregion COM IMApp Collection

    #region COM IMJob Collection

    /// <summary>
    /// Read-only view over IMetaFrameIMJob references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComIMJobCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameIMJob>
    {
        public ComIMJobCollection(System.Collections.Generic.IList<IMetaFrameIMJob> list)
            : base(list)
        {
        }
    }
    #endregion COM IMJob Collection

    #region COM IMPkgSrvBinding Collection

    /// <summary>
    /// Read-only view over IMetaFramePkgSrvBinding references, even though the class name reads
    /// IMPkgSrvBinding.
    /// </summary>
    [CLSCompliant(false)]
    public class ComIMPkgSrvBindingCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFramePkgSrvBinding>
    {
        public ComIMPkgSrvBindingCollection(System.Collections.Generic.IList<IMetaFramePkgSrvBinding> list)
            : base(list)
        {
        }
    }

    #endregion COM IMPkgSrvBinding Collection

    #region COM AppPackage Collection

    /// <summary>
    /// Read-only view over IMetaFrameAppPackage references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComAppPackageCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameAppPackage>
    {
        public ComAppPackageCollection(System.Collections.Generic.IList<IMetaFrameAppPackage> list)
            : base(list)
        {
        }
    }

    #endregion COM AppPackage Collection

    #region COM Client Module Collection

    /// <summary>
    /// Read-only view over IMetaFrameClientModule2 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComClientModuleCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameClientModule2>
    {
        public ComClientModuleCollection(System.Collections.Generic.IList<IMetaFrameClientModule2> list)
            : base(list)
        {
        }
    }

    #endregion COM Client Module Collection

    #region COM LM Rule Collection

    /// <summary>
    /// Read-only view over IMetaFrameLMRule2 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComLMRuleCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameLMRule2>
    {
        public ComLMRuleCollection(System.Collections.Generic.IList<IMetaFrameLMRule2> list)
            : base(list)
        {
        }
    }

    #endregion COM LM Rule Collection

    #region COM Zone Collection

    /// <summary>
    /// Read-only view over IMetaFrameZone3 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComZoneCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameZone3>
    {
        public ComZoneCollection(System.Collections.Generic.IList<IMetaFrameZone3> list)
            : base(list)
        {
        }
    }

    #endregion COM Zone Collection

    #region COM Vip Range Collection

    /// <summary>
    /// Read-only view over IMetaFrameVIPRange references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComVipRangeCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameVIPRange>
    {
        public ComVipRangeCollection(System.Collections.Generic.IList<IMetaFrameVIPRange> list)
            : base(list)
        {
        }
    }

    #endregion COM Vip Range Collection

    #region UID Collection

    /// <summary>
    /// Holds plain Int64 values, which are CLS-compliant, so this class needs no
    /// CLSCompliant(false) attribute.
    /// </summary>
    public class ComUidCollection : System.Collections.ObjectModel.ReadOnlyCollection<Int64>
    {
        /// <summary>
        /// Being a value type, each Int64 is copied out on read, so a caller cannot alter an
        /// element through the indexer; the view still tracks changes made to the source list.
        /// </summary>
        public ComUidCollection(System.Collections.Generic.IList<Int64> list)
            : base(list)
        {
        }
    }

    #endregion UID Collection

    #region My Account Collection

    /// <summary>
    /// Read-only view over IMetaFrameMyAccount2 references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComMyAccountCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameMyAccount2>
    {
        public ComMyAccountCollection(System.Collections.Generic.IList<IMetaFrameMyAccount2> list)
            : base(list)
        {
        }
    }

    #endregion My Account Collection

    #region COM File Collection

    /// <summary>
    /// Read-only view over IMetaFrameFile references.
    /// </summary>
    [CLSCompliant(false)]
    public class ComFileCollection : System.Collections.ObjectModel.ReadOnlyCollection<IMetaFrameFile>
    {
        /// <summary>
        /// Like every constructor here, this one only forwards the list; no check, copy or
        /// conversion happens in the derived class.
        /// </summary>
        public ComFileCollection(System.Collections.Generic.IList<IMetaFrameFile> list)
            : base(list)
        {
        }
    }
    #endregion COM File Collection
}
