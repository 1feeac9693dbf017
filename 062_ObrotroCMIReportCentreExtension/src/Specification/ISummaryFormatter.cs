using System.Windows.Forms;

namespace Obrotro.CMI.ReportCentreExtension.Specification
{
  #region Summary Formatter interface
  /// <summary>
  /// Interface used by Specifications to format summary text
  /// </summary>
  internal interface ISummaryFormatter
  {
    // start/end a summary 
    void BeginSummary();
    /// <summary>
    /// Each Begin call is closed by its matching End call.
    /// </summary>
    void EndSummary();

    // start/end a section
    void BeginSection(string name);
    void EndSection();

    // add an entry to combine the filter's descripton and selection
    void AddEntry(string value);
    void AddEntry(string key, string value);
    /// <summary>
    /// The overloads differ only in how the entry text is supplied: one value, a key with a value,
    /// or several values.
    /// </summary>
    void AddEntry(params string[] values);

    // start/end a table
    void BeginTable(params string[] headers);
    void EndTable();
  }
  #endregion
}
