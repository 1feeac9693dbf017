using Obrotro.CMI.ReportCentreExtension.Specification;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Job
{
	/// <summary>
	/// Summarises the specification of a job, leaving out the specification details.
	/// </summary>
	internal class Summariser : Obrotro.CMI.ReportCentreExtension.Specification.Summariser
	{
		public Summariser(ReportSpecification spec) : base(spec)
		{
		}

		/// <summary>
		/// Left empty so a job summary has no name, description or last-modified section.
		/// </summary>
		protected override void SummariseDetails(ISummaryFormatter formatter)
		{
		}
	}
}
