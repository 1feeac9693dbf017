// Stand-in for the Windows PowerShell engine (System.Management.Automation): the built-in cmdlets of
// PowerShell's own modules that the project's activities run (Sort-Object, Get-Process). They are in every
// default session, beside Add-PSSnapin, and do their work on the objects piped in and on this machine's
// processes. There is no script language, so what takes a script block (Where-Object) is not here.
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management.Automation
{
    /// <summary>Sort-Object: the objects piped in, ordered by the values of the given properties (by the objects
    /// themselves when no property is given); objects that compare equal keep their order.</summary>
    [Cmdlet("Sort", "Object")]
    internal sealed class SortObjectCommand : PSCmdlet
    {
        private readonly List<PSObject> items = new List<PSObject>();

        [Parameter(Position = 0)]
        public string[] Property { get; set; }

        [Parameter]
        public SwitchParameter Descending { get; set; }

        [Parameter]
        public SwitchParameter Unique { get; set; }

        [Parameter]
        public SwitchParameter CaseSensitive { get; set; }

        [Parameter]
        public string Culture { get; set; }

        [Parameter(ValueFromPipeline = true)]
        public PSObject InputObject { get; set; }

        protected override void ProcessRecord()
        {
            if (InputObject != null)
                items.Add(InputObject);
        }

        protected override void EndProcessing()
        {
            CultureInfo culture = string.IsNullOrEmpty(Culture) ? CultureInfo.CurrentCulture : new CultureInfo(Culture);
            Comparison<object[]> compare = (a, b) =>
            {
                for (int i = 0; i < a.Length; i++)
                {
                    int order = CompareValues(a[i], b[i], culture);
                    if (order != 0)
                        return order;
                }
                return 0;
            };
            List<KeyValuePair<object[], PSObject>> keyed = items.Select(item => new KeyValuePair<object[], PSObject>(KeysOf(item), item)).ToList();
            IComparer<object[]> comparer = Comparer<object[]>.Create(compare);
            keyed = (Descending ? keyed.OrderByDescending(k => k.Key, comparer) : keyed.OrderBy(k => k.Key, comparer)).ToList();
            for (int i = 0; i < keyed.Count; i++)
                if (!Unique || i == 0 || compare(keyed[i - 1].Key, keyed[i].Key) != 0)
                    WriteObject(keyed[i].Value);
        }

        private object[] KeysOf(PSObject item)
        {
            if (Property == null || Property.Length == 0)
                return new[] { item.BaseObject };
            return Property.Select(name =>
            {
                PSPropertyInfo property = item.Properties[name];
                return property == null ? null : property.Value;
            }).ToArray();
        }

        /// <summary>A missing value first; numbers as numbers; values of one comparable type by that type; else as text.</summary>
        private int CompareValues(object first, object second, CultureInfo culture)
        {
            if (first == null || second == null)
                return first == null ? (second == null ? 0 : -1) : 1;
            if (IsNumber(first) && IsNumber(second))
                return Convert.ToDouble(first, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(second, CultureInfo.InvariantCulture));
            if (first.GetType() == second.GetType() && first is IComparable && !(first is string))
                return ((IComparable)first).CompareTo(second);
            return string.Compare(first.ToString(), second.ToString(), culture, CaseSensitive ? CompareOptions.None : CompareOptions.IgnoreCase);
        }

        private static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32: case TypeCode.UInt32:
                case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>Get-Process: this machine's processes, all of them, by name (wildcards allowed), by id, or those piped in;
    /// ordered by name, then id. A name or id that matches none is a non-terminating error.</summary>
    [Cmdlet("Get", "Process")]
    internal sealed class GetProcessCommand : PSCmdlet
    {
        private const string CommandName = "Microsoft.PowerShell.Commands.GetProcessCommand";

        [Parameter(Position = 0, ValueFromPipelineByPropertyName = true)]
        [Alias("ProcessName")]
        public string[] Name { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true)]
        [Alias("PID")]
        public int[] Id { get; set; }

        [Parameter(ValueFromPipeline = true)]
        public Process[] InputObject { get; set; }

        protected override void ProcessRecord()
        {
            List<Process> found = new List<Process>();
            if (InputObject != null)
                found.AddRange(InputObject);
            else if (Id != null)
            {
                foreach (int id in Id)
                {
                    try
                    {
                        found.Add(Process.GetProcessById(id));
                    }
                    catch (ArgumentException)
                    {
                        WriteError(new ErrorRecord(new ArgumentException("Cannot find a process with the process identifier " + id + "."),
                            "NoProcessFoundForGivenId," + CommandName, ErrorCategory.ObjectNotFound, id));
                    }
                }
            }
            else
            {
                Process[] all = Process.GetProcesses();
                if (Name == null)
                    found.AddRange(all);
                foreach (string name in Name ?? new string[0])
                {
                    Regex pattern = new Regex("^" + Regex.Escape(name).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
                    Process[] matching = all.Where(p => pattern.IsMatch(NameOf(p))).ToArray();
                    if (matching.Length == 0 && name.IndexOfAny(new[] { '*', '?' }) < 0)
                        WriteError(new ErrorRecord(new InvalidOperationException("Cannot find a process with the name \"" + name + "\". Verify the process name and call the cmdlet again."),
                            "NoProcessFoundForGivenName," + CommandName, ErrorCategory.ObjectNotFound, name));
                    found.AddRange(matching);
                }
            }
            foreach (Process process in found.GroupBy(p => p.Id).Select(g => g.First())
                .OrderBy(NameOf, StringComparer.OrdinalIgnoreCase).ThenBy(p => p.Id))
                WriteObject(process);
        }

        /// <summary>The process's name; one that has ended since the list was read has none.</summary>
        private static string NameOf(Process process)
        {
            try
            {
                return process.ProcessName;
            }
            catch (InvalidOperationException)
            {
                return string.Empty;
            }
        }
    }
}
