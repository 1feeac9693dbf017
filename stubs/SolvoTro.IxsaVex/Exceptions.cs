// Stand-in for the exceptions of the SolvoTro.IxsaVex charting library: the one a series throws for a
// value that is neither text nor a number.
using System;

namespace SolvoTro.IxsaVex.Exceptions
{
	public class SeriesDataException : ArgumentException
	{
		public SeriesDataException(int dataPoint, Exception innerException)
			: base("The value of data point " + dataPoint + " is neither text nor a number.", innerException) { }
	}
}
