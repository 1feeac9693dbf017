namespace Obrotro.CMI.HotfixExtension.Export
{
    using System.Collections;
    using System.IO;

    /// <summary>
    /// Export writer interface
    /// </summary>
    public interface IExportWriter
    {
        /// <summary>
        /// Open document
        /// </summary>
        /// <param name="stream">stream</param>
        /// <param name="title">Title</param>
        /// <returns>Returns true if the operation succeeds, otherwise false.</returns>
        bool BeginDocument(TextWriter stream, string title);

        /// <summary>
        /// Close document
        /// </summary>
        /// <returns>Returns true if the operation succeeds, otherwise false.</returns>
        bool EndDocument();

        /// <summary>
        /// Begin to output a table
        /// </summary>
        /// <param name="columnTitle">The column collection title</param>
        /// <param name="columns">Each column/row cell will contain collection</param>
        /// <returns>Returns true if the operation succeeds, otherwise false.</returns>
        bool BeginTable(string columnTitle, ICollection columns);

        /// <summary>
        /// Output the column and row
        /// </summary>
        /// <param name="columnsEntry">The column entry cell collection</param>
        /// <returns>Returns true if the operation succeeds, otherwise false.</returns>
        bool TableEntry(ICollection columnsEntry);

        /// <summary>
        /// End the format of information
        /// </summary>
        /// <returns>Returns true if the operation succeeds, otherwise false.</returns>
        bool EndTable();
    }
}
