using System;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    /// <summary>
    /// Immutable result passed with Initialized. Successful holds the value returned by the
    /// service's InitializeServiceImp.
    /// </summary>
    public class InitializedEventArgs : EventArgs
    {
        private readonly bool successful;

        /// <summary>
        /// Initializes a new instance of the <see cref="InitializedEventArgs"/> class.
        /// </summary>
        /// <param name="successful">if set to <c>true</c> [successful].</param>
        public InitializedEventArgs(bool successful)
        {
            this.successful = successful;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="InitializedEventArgs"/> is successful.
        /// </summary>
        /// <value><c>true</c> if successful; otherwise, <c>false</c>.</value>
        public bool Successful
        {
            get { return successful; }
        }
    }
}
