/*
 * Holds a single font smoothing permission that starts as allowed, with a plain getter and setter.
 * The class has default (internal) access, so only this assembly can create it.
 */
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
    /// <summary>
    /// Summary description for ClearTypeRemotingConfiguration.
    /// </summary>
    class ClearTypeRemotingConfiguration : IClearTypeRemotingConfiguration
    {
        internal const bool defaultAllowFontSmoothing = true; //true
        private bool allowFontSmoothing = defaultAllowFontSmoothing;

        #region IClearTypeRemotingConfiguration interface

        public bool AllowFontSmoothing
        {
            get
            {
                return allowFontSmoothing;
            }
            set
            {
                allowFontSmoothing = value;
            }
        }
        #endregion
    }
}
