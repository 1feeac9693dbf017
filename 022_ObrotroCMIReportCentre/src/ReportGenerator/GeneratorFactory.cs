/*
 * Keeps a process-wide table that maps each framework object to a delegate which builds report
 * generators by report name. Register must run for a framework before CreateInstance; otherwise
 * the shared NotLoadedException instance is thrown. The file also defines the exception types used
 * around report generation.
 */
using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.ReportGenerator;
using System.Collections.Specialized;

namespace Obrotro.CMI.ReportCentre.ReportGenerator
{
	public class GeneratorFactory
	{
		/// <summary>
		/// Called by CreateInstance with the report name, and returns the generator that the
		/// registered framework builds.
		/// </summary>
		public delegate IReportGenerator CreationHandler( string reportName );

		private GeneratorFactory()
		{
		}

		public static bool IsLoaded( ICmiFramework framework )
		{
			return c_Handlers.Contains( framework );
		}

		/// <summary>
		/// The table is searched linearly by key equality. A null framework makes the
		/// ListDictionary throw ArgumentNullException.
		/// </summary>
		public static IReportGenerator
		CreateInstance( ICmiFramework framework,
                        string reportName )
        {
            if ( c_Handlers.Contains( framework ) )
                return ( ( CreationHandler )c_Handlers[ framework ] )( reportName );
            throw NotLoadedException.Instance;
        }

		public static void
		Register( ICmiFramework framework,
		          CreationHandler handler )
		{
			// Registering the same framework again replaces its earlier handler instead of adding
			// a second one.
			c_Handlers[ framework ] = handler;
		}

		private static ListDictionary c_Handlers = new ListDictionary();
	}

	public class InvalidStatusException : System.ApplicationException
	{
		private IStatus m_Status;

		public InvalidStatusException()
		{
		}

		public InvalidStatusException( IStatus status )
		{
			m_Status = status;
		}

		public IStatus Status
		{
			get { return m_Status; }
		}
	}

	public class JobCancelException : System.ApplicationException
	{
		#region Public Properties

		public enum Reason
		{
			StatusReadError,
			JobComplete,
			ReportDeleteError,
			OtherError
		};
		
		#endregion

		public JobCancelException( Reason reason )
		{
			m_Reason = reason;
		}

		public JobCancelException( Reason reason,
								   System.Exception e )
			: base ( "", e )
		{
			m_Reason = reason;
		}

		#region Data Members

		/// <summary>
		/// Both constructors overwrite this value, so OtherError only names the default.
		/// </summary>
		private Reason m_Reason = JobCancelException.Reason.OtherError;
		
		#endregion
	
		#region Public Methods
		
		public Reason Cause
		{
			get { return m_Reason; }
		}
		
		#endregion
	}

	/// <summary>
	/// Has a private constructor, so every throw uses the one static instance.
	/// </summary>
	public class NotLoadedException : System.ApplicationException
	{
		private NotLoadedException()
		{
		}

		public static NotLoadedException Instance
		{
			get { return c_Instance; }
		}

		private static NotLoadedException c_Instance
			= new NotLoadedException();
	}

	public class ReportTypeLoadException : System.ApplicationException
	{
		public ReportTypeLoadException()
		{
		}

		public ReportTypeLoadException( System.Exception e )
			: base( "", e )
		{
		}

		/// <summary>
		/// A single shared instance, with no message and no inner exception.
		/// </summary>
		public static ReportTypeLoadException NotFound
		{
			get { return c_NotFound; }
		}

		private static ReportTypeLoadException c_NotFound
			= new ReportTypeLoadException();
	}
}
