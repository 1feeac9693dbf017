/*
 * Declares the contract for rendering a DLLOptimization report from a data stream.
 */
using System.IO;
using Obrotro.CMI.ReportCentre.Interface;
namespace DLLOptimization
{	
	public interface IDLLOptimizationFormat
	{
		string RenderDLLOptimization(Stream dataSet, string path, DLLOptimization report);			
	}
}
