using System.IO;

namespace ServerSnapshot
{
    /// <summary>
    /// One implementation per output format. The collected data arrives as a stream rather than as
    /// a DataSet.
    /// </summary>
    public interface IServerSnapshotFormat
    {
        // generate a visual representation of the report as a file
        // return name of the file
        string RenderServerSnapshot(Stream dataSet, string path, ServerSnapshot report);
    }
}
