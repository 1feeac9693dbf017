using System;
using Dazzle.DB;

namespace Dazzle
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
                category.Trace("Leave " + text);
            }
        }
    }
}
