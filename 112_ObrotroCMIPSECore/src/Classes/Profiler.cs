using System;
using System.Collections.Generic;
using System.Text;
using Obrotro.CMI.PSE.Core.ServiceManager;
using System.Globalization;

namespace Obrotro.CMI.PSE.Core.Classes
{
	/// <summary>Handle performance logging</summary>
	public static class Profiler
	{
		/// <summary>
		/// All profiler state is per thread, so each thread keeps its own stack of nested sections
		/// and its own log buffer.
		/// </summary>
		[ThreadStatic]
		private static StringBuilder s_stringBuilder = null;

		// timers related variables
		[ThreadStatic]
		private static List<HighPerformanceTimer> s_timers = null;
		[ThreadStatic]
		private static List<String> s_namePoints = null;
		[ThreadStatic]
		private static int s_curTimer = -1;
		/// <summary>
		/// Timer and name lists grow this many slots at a time. The 21st nested level adds another
		/// 20.
		/// </summary>
		private const int TIMER_BLOCK_SIZE = 20;

		/// <summary>Profiling "scope" starts now</summary>
		/// <param name="namePoint">The name of the profiling point</param>
		/// <returns>an IDisposable, to be used in conjunction with the C# "using" statement</returns>
		public static IDisposable Section(string namePoint)
		{
			return new SectionHandler(namePoint, String.Empty);
		}

		/// <summary>Profiling "scope" starts now</summary>
		/// <param name="namePoint">The name of the profiling point</param>
		/// <param name="logExtraInfo">Extra information that is written to the log when starting/ending the performance scope</param>
		/// <returns>an IDisposable, to be used in conjunction with the C# "using" statement</returns>
		public static IDisposable Section(string namePoint, string logExtraInfo)
		{
			return new SectionHandler(namePoint, logExtraInfo);
		}

		/// <summary>Profiling "scope" starts now</summary>
		/// <param name="namePoint">The name of the profiling point</param>
		public static void Begin(string namePoint)
		{
			Begin(namePoint, String.Empty);
		}

		/// <summary>Profiling "scope" starts now</summary>
		/// <param name="namePoint">The name of the profiling point</param>
		/// <param name="logExtraInfo">Extra information that is written to the log when starting/ending the performance scope</param>
		public static void Begin(string namePoint, string logExtraInfo)
		{
			// The builder is created once per thread and cleared for reuse on later calls.
			if (s_stringBuilder == null)
			{
				s_stringBuilder = new StringBuilder(128);
			}
			else
			{
				s_stringBuilder.Length = 0;
			}

			// Push comes before Indent so the Begin line is indented at the new depth. Depth 0
			// gets no indent and depth 1 gets two spaces.
			PushTimer(namePoint);

			Indent(s_stringBuilder);

			s_stringBuilder.Append("Profiler: Begin - ");
			s_stringBuilder.Append(namePoint);

			if (String.IsNullOrEmpty(logExtraInfo) == false)
			{
				s_stringBuilder.Append(": ");
				s_stringBuilder.Append(logExtraInfo);
			}

			s_stringBuilder.Append(Environment.NewLine);

			ServiceManager.Services.Tracer.Performance.Info(s_stringBuilder.ToString());
		}

		/// <summary>Profiling "scope" ends now</summary>
		/// <param name="namePoint">The name of the profiling point</param>
		public static void End(string namePoint)
		{
			End(namePoint, String.Empty);
		}

		/// <summary>Profiling "scope" ends now</summary>
		/// <param name="namePoint">The name of the profiling point</param>
		/// <param name="logExtraInfo">Extra information that is written to the log when starting/ending the performance scope</param>
		public static void End(string namePoint, String logExtraInfo)
		{
			// End expects a matching Begin on this thread. The builder and the current timer slot
			// must already exist.
			s_stringBuilder.Length = 0;

			// The timer stops before formatting and logging, so that work is not counted in the
			// duration.
			StopTimer();

			Indent(s_stringBuilder);

			s_stringBuilder.Append("Profiler: End   - ");
			s_stringBuilder.Append(namePoint);
			s_stringBuilder.Append(" (");
			// The duration is fixed to four decimals in the invariant culture, so the log text
			// does not depend on the locale.
			s_stringBuilder.Append(Duration().ToString("0.0000", CultureInfo.InvariantCulture));
			s_stringBuilder.Append(")");

			if (String.IsNullOrEmpty(logExtraInfo) == false)
			{
				s_stringBuilder.Append(": ");
				s_stringBuilder.Append(logExtraInfo);
			}

			s_stringBuilder.Append(Environment.NewLine);

			ServiceManager.Services.Tracer.Performance.Info(s_stringBuilder.ToString());

			// The pop comes last so the End line gets the same indent as its Begin line.
			PopTimer();
		}

		/// <summary>
		/// Two spaces per nesting level, so depth 3 gives 6 spaces.
		/// </summary>
		private static void Indent(StringBuilder sb)
		{
			if (s_curTimer > 0)
			{
				sb.Append(new String(' ', s_curTimer * 2));
			}
		}

		/// <summary>
		/// Calls Begin when constructed and End when disposed. A using block therefore closes the
		/// section even when an exception leaves it.
		/// </summary>
		class SectionHandler: IDisposable
		{
			private String m_namePoint;
			private String m_logExtraInfo;

			public SectionHandler(String namePoint, String logExtraInfo)
			{
				Initialize(namePoint, logExtraInfo);
			}

			void Initialize(string namePoint, string logExtraInfo)
			{
				m_namePoint = namePoint;
				m_logExtraInfo = logExtraInfo;

				Profiler.Begin(namePoint, logExtraInfo);
			}

			public void Dispose()
			{
				Profiler.End(m_namePoint, m_logExtraInfo);
			}
		}

		private static void StopTimer()
		{
			s_timers[s_curTimer].Stop();
		}

		private static decimal Duration()
		{
			return s_timers[s_curTimer].TotalDuration;
		}

		private static string CurrentPoint()
		{
			return s_namePoints[s_curTimer];
		}

		private static void PushTimer(string namePoint)
		{
			s_curTimer++;
			// The lists are extended whenever depth reaches their current size, so every index
			// used below exists.
			if (s_timers == null || s_curTimer >= s_timers.Count)
			{
				CreateTimers(TIMER_BLOCK_SIZE);
			}

			s_namePoints[s_curTimer] = namePoint;
			s_timers[s_curTimer].Reset();
			s_timers[s_curTimer].Start();
		}

		private static void PopTimer()
		{
			// End has normally stopped this timer already. The check avoids a second Stop.
			if (s_timers[s_curTimer].IsRunning)
			{
				s_timers[s_curTimer].Stop();
			}
			s_curTimer--;
		}

		// ThreadStatic vars are initialized only once per thread, not for each instance
		private static void CreateTimers(int addCount)
		{
			if (s_timers == null)
			{
				s_timers = new List<HighPerformanceTimer>();
				s_namePoints = new List<string>();
				// This resets depth to 0 after PushTimer's increment. The first section on any
				// thread then uses slot 0, whatever value the thread-static field started with.
				s_curTimer = 0;
			}

			for (int i = 0; i < addCount; i++)
			{
				s_timers.Add(new HighPerformanceTimer());
				s_namePoints.Add(String.Empty);
			}
		}
	}
}
