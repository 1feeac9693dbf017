using System;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Extension;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// Container for information and objects during Activate across hosts
    /// </summary>
    public class ActivateContext
    {
        private CMIExtension m_cmiExtension;
        private CollectionOfICmo m_cmos;
        /// <summary>
        /// Stays null when built by the two-argument constructor, as for the top-level host. Only
        /// the sub-host constructor sets it, and it may still be null there because it is not
        /// checked.
        /// </summary>
        private StringCollection m_path;
        private ICmiFramework3 m_framework;

        #region Constructors
        /// <summary>
        /// Constructs an ActivateContext for the policies in <paramref name="cmos"/> with the
        /// <paramref name="cmiExtension"/>
        /// </summary>
        /// <param name="cmiExtension">The active CMIExtension object which will process the policies</param>
        /// <param name="cmos">Collection of CMOs on which to activate</param>
        public ActivateContext(CMIExtension cmiExtension, CollectionOfICmo cmos)
        {
            if (cmiExtension == null)
            {
                throw new ArgumentNullException("cmiExtension");
            }
            if (cmos == null)
            {
                throw new ArgumentNullException("cmos");
            }
            // A non-null but empty collection is rejected as well, so Cmos always holds at least
            // one CMO.
            if (cmos.Count < 1)
            {
                throw new ArgumentException("Must be at least one CMO", "cmos");
            }
            m_cmiExtension = cmiExtension;
            m_cmos = cmos;
            // Default to the extension's own framework. The sub-host constructor replaces it after
            // this constructor has run.
            m_framework = cmiExtension.Framework;
        }

        /// <summary>
        /// Constructs an ActivateContext for the policies in <paramref name="cmos"/> with the
        /// <paramref name="cmiExtension"/> for a sub-host with the node path <paramref name="path"/>
        /// </summary>
        /// <param name="cmiExtension">The active CMIExtension object which will process the policies</param>
        /// <param name="cmos">Collection of CMOs on which to activate</param>
        /// <param name="path">Node path to the sub-host</param>
        /// <param name="framework">sub-host Framework object</param>
        public ActivateContext(CMIExtension cmiExtension, CollectionOfICmo cmos, StringCollection path, ICmiFramework3 framework)
            : this(cmiExtension, cmos)
        {
            // The chained constructor has already validated cmiExtension and cmos, so those errors
            // are reported before this one.
            if (framework == null)
            {
                throw new ArgumentNullException("framework");
            }
            m_path = path;
            m_framework = framework;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the active CMIExtension object which will process the policies
        /// </summary>
        public CMIExtension CMIExtension 
        {
            get { return m_cmiExtension; }
        }
        /// <summary>
        /// Gets the Collection of CMOs to activate
        /// </summary>
        public CollectionOfICmo Cmos
        {
            get { return m_cmos; }
        }
        /// <summary>
        /// Gets the node path to the current host
        /// </summary>
        public StringCollection Path
        {
            get { return m_path; }
        }
        /// <summary>
        /// Gets the Framework object for the current host
        /// </summary>
        public ICmiFramework3 Framework
        {
            get { return m_framework; }
        }
        #endregion
    }
}
