using System;

namespace Dazzle.DB
{
    /// <summary>
    /// The trace categories of Dazzle; each writes to the process trace (TraceModule).
    /// </summary>
    public static class Tracer
    {
        public static readonly TraceCategory Misc = new TraceCategory("Misc");
        public static readonly TraceCategory UI = new TraceCategory("UI");
        public static readonly TraceCategory Install = new TraceCategory("Install");
        public static readonly TraceCategory Controller = new TraceCategory("Controller");
    }

    public enum TraceKind
    {
        Info,
        Warning,
        LocalTrace
    }

    public class TraceCategory
    {
        private readonly string name;

        public TraceCategory(string name)
        {
            this.name = name;
        }

        public void Trace(string format, params object[] args)
        {
            TraceModule.Write(name, args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>
        /// Traces a line of the given kind; a kind that is not enabled is dropped.
        /// </summary>
        public void Trace(TraceKind kind, string format, params object[] args)
        {
            if (IsEnabled(kind))
                Trace(kind + " " + format, args);
        }

        /// <summary>
        /// LocalTrace lines (detail of one control's layout) are written only when the
        /// DAZZLE_LOCALTRACE environment variable is set; the other kinds always are.
        /// </summary>
        public bool IsEnabled(TraceKind kind)
        {
            return kind != TraceKind.LocalTrace || Environment.GetEnvironmentVariable("DAZZLE_LOCALTRACE") != null;
        }

        public IDisposable Block(TraceKind kind, string format, params object[] args)
        {
            return IsEnabled(kind) ? Block(format, args) : new BlockEnd(null, null);
        }

        public void AssertFailed(string format, params object[] args)
        {
            Trace("ASSERT " + format, args);
        }

        /// <summary>
        /// An error that is expected now and then and handled where it happens.
        /// </summary>
        public void UninterestingError(Exception e, string format, params object[] args)
        {
            Trace(TraceKind.Warning, (args.Length == 0 ? format : string.Format(format, args)) + ": " + e.Message);
        }

        public void Error(string format, params object[] args)
        {
            Trace("ERROR " + format, args);
        }

        public void Error(Exception e, string format, params object[] args)
        {
            Trace("ERROR " + (args.Length == 0 ? format : string.Format(format, args)) + ": " + e);
        }

        /// <summary>
        /// Traces the start of a block, and its end when the returned object is disposed.
        /// </summary>
        public IDisposable Block(string format, params object[] args)
        {
            string text = args.Length == 0 ? format : string.Format(format, args);
            Trace("Enter " + text);
            return new BlockEnd(this, text);
        }

        private sealed class BlockEnd : IDisposable
        {
            private readonly TraceCategory category;
            private readonly string text;

            public BlockEnd(TraceCategory category, string text)
            {
                this.category = category;
                this.text = text;
            }

            public void Dispose()
            {
                if (category != null)
                    category.Trace("Leave " + text);
            }
        }
    }
}
