using Obrotro.Diagnostics;

namespace Obrotro.WI.ConfigLibraryImpl.Management 
{
	/// <summary>
	/// Holds one shared Trace instance, which the static constructor creates once.
	/// </summary>
	public class Tracer 
	{
		public static Trace trace;

		static Tracer() 
		{
			trace = new Trace(typeof(COLTracer));
		}

	}  // end class Tracer
}  // end namespace ConfigLibraryImpl
