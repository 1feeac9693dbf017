using System;
using Obrotro.CMI.PSE.Core.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// Identifies the OnValidChangedEvent
    /// </summary>
    public class ValidChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The state is fixed at construction and has no setter, so every handler receiving these
        /// arguments sees the same value.
        /// </summary>
        private ValidationState state;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lastValidationState">Last validation state</param>
        public ValidChangedEventArgs(ValidationState lastValidationState)
        {
            state = lastValidationState;
        }
        /// <summary>
        /// Gets the LastValidationState field
        /// </summary>
        public ValidationState LastValidationState
        {
            [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
            get { return state; }
        }
    }
}
