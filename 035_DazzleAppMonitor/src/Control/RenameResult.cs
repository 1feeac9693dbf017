namespace Dazzle.AppMonitor.Control
{
    /// <summary>
    /// Outcome of a rename attempt, with the part of the name the error is about (the duplicate
    /// name, the invalid character, the reserved word, or the maximum length).
    /// </summary>
    public class RenameResult
    {
        public RenameResult(RenameResultCode value, string parameter)
        {
            Value = value;
            Parameter = parameter;
        }

        public RenameResultCode Value { get; private set; }
        public string Parameter { get; private set; }
    }
}
