using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Obrotro.Diagnostics;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
	/// <summary>
	/// Common factory class for creating CDF evel tracing modules
	/// </summary>
	internal static class CdfModuleFactory
	{
		public static ITrace MainTrace()
		{
			// Each call creates a new CdfTrace; instances are not shared between callers.
			return new CdfTrace(typeof(MainTraceModule));
		}

		public static ITrace DiscoveryTrace()
		{
			return new CdfTrace(typeof(DiscoveryTraceModule));
		} 

		public static ITrace PerformanceTrace()
		{
			return new CdfTrace(typeof(PerformanceTraceModule));
		}
	}

	/// <summary>
	/// Main CMI PSE trace module.
	/// </summary>
    [RunInstaller(true)]
	[TracingModuleAttribute(
		moduleKey: "CMI_PSE_Main", 
		moduleGuid: "C4B562D0-0D35-4532-8260-7EFF2E6683A6")]
	public class MainTraceModule : Obrotro.Diagnostics.TraceModule
	{
		/// <summary>
		/// The moduleKey and moduleGuid attributes identify this module to CDF. RunInstaller(true)
		/// lets installer tooling pick the type up at install time.
		/// </summary>
		public MainTraceModule() : base() { }
	}

	/// <summary>
	/// CMI PSE Performance contains information about how expensive different code sections are. This information can for example help
	/// the developer to find whether there is an issue with an underlying subsystem which consumes too much time that needs to be run in another thread. 
	/// </summary>
	[RunInstaller(true)]
	[TracingModuleAttribute(
	moduleKey: "CMI_PSE_Performance",
	moduleGuid: "9B438CFA-61E3-49ee-ACA0-AD8D9240EFC7")]
	public class PerformanceTraceModule : Obrotro.Diagnostics.TraceModule
	{
		public PerformanceTraceModule() : base() { }
	}

	/// <summary>
	/// Trace adapter for the CDF level trace facility.
	/// </summary>
	internal sealed class CdfTrace : ITrace
	{
		private CdfTraceHelper m_trace;
		public CdfTrace(Type traceModuleType)
		{
			m_trace = new CdfTraceHelper(traceModuleType);
		}

		private CdfTraceHelper Trace { get { return m_trace; } }

        private class CdfTraceHelper : Diagnostics.Trace
		{
			/// <summary>
			/// ThreadStatic gives each thread its own level, starting at 0. Being static, it is
			/// shared by every helper instance on that thread, so Main, Performance and Discovery
			/// nest together.
			/// </summary>
			[ThreadStatic]
			private static int s_indentLevel;
			private const int INDENT_SIZE = 2;
			private StringBuilder m_sb = new StringBuilder(128);

			public CdfTraceHelper(Type traceModuleType) : base(traceModuleType) {}

			public void Log(Diagnostics.Trace.Category category, Severity severity, string format, params object[] args)
			{
				// Returning early skips formatting work when the category and severity are
				// disabled.
				if (IsEnabled(category, severity) == false)
					return;
				RecordTrace(category, severity, format, args);
			}

			public void LogEntryExit(bool entry, Severity severity, string className, string methodName)
			{
				LogEntryExit(entry, severity, className, methodName, string.Empty, new object[0] { });
			}

			public void LogEntryExit(bool entry, Severity severity, string className, string methodName, string format, params object[] args)
			{
				// Both entry and exit records are gated and written under Category.Enter.
				if ( IsEnabled(Diagnostics.Trace.Category.Enter, severity) == false)
					return;

				m_sb.Length = 0;

				// An entry is padded at the level before it, an exit at the level after it. At level 2 it is 4
				// spaces (2 × INDENT_SIZE).
				m_sb.Append(Indent(entry));
				m_sb.Append("(");
				// The thread name is used when set, otherwise the managed id. Entering Foo.Bar at
				// level 1 on unnamed thread 7 gives "  (7) Foo.Bar()".
				if (string.IsNullOrEmpty(Thread.CurrentThread.Name) == false )
					m_sb.Append(Thread.CurrentThread.Name);
				else
					m_sb.Append(Thread.CurrentThread.ManagedThreadId);
				m_sb.Append(") ");
				
				m_sb.Append(className);
				m_sb.Append(".");
				m_sb.Append(methodName);
				m_sb.Append("(");
				if (string.IsNullOrEmpty(format) == false)
					m_sb.AppendFormat(CultureInfo.CurrentCulture, format, args);
				m_sb.Append(")");
				
				RecordTrace(Diagnostics.Trace.Category.Enter, severity, m_sb.ToString());
			}
			
			/*
			 * Returns a temporary string with an indent
			 */
			private static string Indent(bool indent)
			{
				// An exit lowers the level before its padding is taken, so it lines up with its entry;
				// an entry raises the level after its own padding is taken.
				s_indentLevel += (indent == true ? 0 : -1);
				if (s_indentLevel < 0)
					s_indentLevel = 0;
				StringBuilder sb = new StringBuilder(s_indentLevel * INDENT_SIZE);
				sb.Append(' ', s_indentLevel * INDENT_SIZE);
				s_indentLevel += (indent == true ? 1 : 0);
				return sb.ToString();
			}
		}

		/// <summary>
		/// Implements Assert
		/// </summary>
		/// <param name="condition">condition</param>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Assert(bool condition, string format, params object[] args)
		{
			Trace.Assert(condition, format, args);
		}

		/// <summary>
		/// Implements Error
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Error(string format, params object[] args)
		{
			// Error without a severity is logged as Critical.
			Trace.Log(Diagnostics.Trace.Category.Error, Severity.Critical, format, args);
		}

		/// <summary>
		/// Implements Error
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Error(Severity severity, string format, params object[] args)
		{
			Trace.Log(Diagnostics.Trace.Category.Error, severity, format, args);
		}

		/// <summary>
		/// Implements Warning
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Warning(string format, params object[] args)
		{
			// There is no warning category; warnings go out as Information, by default with
			// Significant severity.
			Trace.Log(Diagnostics.Trace.Category.Information, Severity.Significant, format, args);
		}

		/// <summary>
		/// Implements Warning
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Warning(Severity severity, string format, params object[] args)
		{
			Trace.Log(Diagnostics.Trace.Category.Information, severity, format, args);
		}

		/// <summary>
		/// Implements Info
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Info(string format, params object[] args)
		{
			// Info without a severity is logged as Critical.
			Trace.Log(Diagnostics.Trace.Category.Information, Severity.Critical, format, args);
		}

		/// <summary>
		/// Logs a plain message, taken as it is rather than as a format.
		/// </summary>
		public void TraceMsg(string message)
		{
			Info("{0}", message);
		}

		/// <summary>
		/// Implements Info
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Info(Severity severity, string format, params object[] args)
		{
			Trace.Log(Diagnostics.Trace.Category.Information, severity, format, args);
		}

		/// <summary>
		/// Implements Entry
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2")]
		public void Entry(Accessibility type, string className, string methodName)
		{
			// The Accessibility value is passed through as a Severity by its numeric value.
			Trace.LogEntryExit(true, (Severity)type, className, methodName);
		}

		/// <summary>
		/// Implements Entry
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2")]
		public void Entry(Accessibility type, string className, string methodName, string format, params object[] args)
		{
			Trace.LogEntryExit(true, (Severity)type, className, methodName, format, args);
		}

		/// <summary>
		/// Implements Exit
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2")]
		public void Exit(Accessibility type, string className, string methodName)
		{
			Trace.LogEntryExit(false, (Severity)type, className, methodName);
		}

		/// <summary>
		/// Implements Exit
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2")]
		public void Exit(Accessibility type, string className, string methodName, string format, params object[] args)
		{
			Trace.LogEntryExit(false, (Severity)type, className, methodName, format, args);
		}
	}

	/// <summary>
	/// Trace adapter for the standard System.Diagnostics level trace facility.
	/// </summary>
	internal sealed class SystemTrace : ITrace
	{
		/// <summary>
		/// This counter is separate from CdfTraceHelper's, so the two adapters indent
		/// independently.
		/// </summary>
		[ThreadStatic]
		private static int s_indentLevel;
		private const int INDENT_SIZE = 2;
		private StringBuilder m_sb = new StringBuilder(128);

		/// <summary>
		/// Implements Assert
		/// </summary>
		/// <param name="condition">condition</param>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Assert(bool condition, string format, params object[] args)
		{
			// The message is formatted even when the condition holds, so mismatched format
			// arguments throw either way.
			System.Diagnostics.Trace.Assert(condition, string.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// Implements Error
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Error(string format, params object[] args)
		{
			System.Diagnostics.Trace.TraceError(format, args);
		}

		/// <summary>
		/// Implements Error
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Error(Severity severity, string format, params object[] args)
		{
			// System.Diagnostics.Trace has no severity, so the severity argument is not used.
			System.Diagnostics.Trace.TraceError(format, args);
		}

		/// <summary>
		/// Implements Warning
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Warning(string format, params object[] args)
		{
			System.Diagnostics.Trace.TraceWarning(format, args);
		}

		/// <summary>
		/// Implements Warning
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Warning(Severity severity, string format, params object[] args)
		{
			System.Diagnostics.Trace.TraceWarning(format, args);
		}

		/// <summary>
		/// Implements Info
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Info(string format, params object[] args)
		{
			System.Diagnostics.Trace.TraceInformation(format, args);
		}

		/// <summary>
		/// Logs a plain message, taken as it is rather than as a format.
		/// </summary>
		public void TraceMsg(string message)
		{
			Info("{0}", message);
		}

		/// <summary>
		/// Implements Info
		/// </summary>
		/// <param name="format">string format</param>
		/// <param name="args">args</param>
		public void Info(Severity severity, string format, params object[] args)
		{
			System.Diagnostics.Trace.TraceInformation(format, args);
		}

		/// <summary>
		/// Implements Entry
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
		public void Entry(Accessibility type, string className, string methodName)
		{
			// The Accessibility argument is not used; entry and exit records are always written as
			// information.
			LogEntryExit(true, className, methodName);
		}

		/// <summary>
		/// Implements Entry
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
		public void Entry(Accessibility type, string className, string methodName, string format, params object[] args)
		{
			LogEntryExit(true, className, methodName, format, args);
		}

		/// <summary>
		/// Implements Exit
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
		public void Exit(Accessibility type, string className, string methodName)
		{
			LogEntryExit(false, className, methodName);
		}

		/// <summary>
		/// Implements Exit
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
		public void Exit(Accessibility type, string className, string methodName, string format, params object[] args)
		{
			LogEntryExit(false, className, methodName, format, args);
		}

		private void LogEntryExit(bool entry, string className, string methodName)
		{
			LogEntryExit(entry, className, methodName, string.Empty, new object[0] { });
		}

		private void LogEntryExit(bool entry, string className, string methodName, string format, params object[] args)
		{
			// The shared builder is cleared before each record, so nothing from the previous
			// record leaks in.
			m_sb.Length = 0;

			m_sb.Append(Indent(entry));
			m_sb.Append("(");
			if (string.IsNullOrEmpty(Thread.CurrentThread.Name) == false)
				m_sb.Append(Thread.CurrentThread.Name);
			else
				m_sb.Append(Thread.CurrentThread.ManagedThreadId);
			m_sb.Append(") ");

			m_sb.Append(className);
			m_sb.Append(".");
			m_sb.Append(methodName);
			m_sb.Append("(");
			if (string.IsNullOrEmpty(format) == false)
				m_sb.AppendFormat(CultureInfo.CurrentCulture, format, args);
			m_sb.Append(")");

			System.Diagnostics.Trace.TraceInformation(m_sb.ToString());
		}

		/*
		 * Returns a temporary string with an indent
		 */
		private static string Indent(bool indent)
		{
			s_indentLevel += (indent == true ? 0 : -1);
			if (s_indentLevel < 0)
				s_indentLevel = 0;

			StringBuilder sb = new StringBuilder(s_indentLevel * INDENT_SIZE);
			sb.Append(' ', s_indentLevel * INDENT_SIZE);
			s_indentLevel += (indent == true ? 1 : 0);

			return sb.ToString();
		}
	}
}
