using System;

namespace Obrotro.CMI.ReportCentre.Dissemination
{
    /// <summary>
    /// The base class for a <see cref="Disseminator"/>'s method arguments.
    /// </summary>
    [Serializable]
    public class Arguments
    {
        /// <summary>
        /// Constructor.
        /// </summary>
		public Arguments() {}

        /// <summary>
        /// Indicates whether the arguments are valid and can proceed with disseminating the report.
        /// </summary>
        /// <remarks>
        /// Default = true
        /// </remarks>
        public virtual bool AreValid
        {
            // Subclasses override this with their own checks; the base accepts everything.
            get {return true;}
        }

        /// <summary>
        /// The error message if any (if this object's <see cref="AreValid"/> is false).
        /// </summary>
        /// <remarks>
        /// Deafult  = ""
        /// </remarks>
        public virtual string ErrorMessage
        {
            // Only meaningful after AreValid has returned false; subclasses that override AreValid
            // should override this too.
            get {return "";}
        }

	}
}
