/*
 * Wraps lists of MetaFrameCOM interface objects as read-only collections that keep a reference to
 * the given list, so later changes to that list show through.
 */
namespace Obrotro.MfcomClient.WrapperTypes
{
    using MetaFrameCOM;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    [CLSCompliant(false)]
    public class ComAieCollection : ReadOnlyCollection<IMetaFrameAIE2>
    {
        /// <summary>
        /// A null list makes the base constructor throw ArgumentNullException.
        /// </summary>
        public ComAieCollection(IList<IMetaFrameAIE2> list) : base(list) { }
    }
    [CLSCompliant(false)]
    public class ComAieAppCollection : ReadOnlyCollection<IMetaFrameAIEApp>
    {
        public ComAieAppCollection(IList<IMetaFrameAIEApp> list) : base(list) { }
    }

}
