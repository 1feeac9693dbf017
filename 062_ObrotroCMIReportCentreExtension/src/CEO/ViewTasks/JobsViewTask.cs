/*
 * Supplies the job list for the jobs view, rebuilding it from Job.Enumerate on every read of Cmos.
 * A CMO from the previous read is reused when a newly enumerated job has the same name, so the
 * view keeps its existing objects. Reuse works through two fields: the current CMOs are moved into
 * a pool, matched by name, refreshed, and any that are left over are dropped. Jobs whose CMO has
 * no status after the first pass go through the same loop once more after a 100 ms pause.
 */
namespace Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks
{
    using System;
    using Obrotro.CMI.ReportCentreExtension.ReportGenerator;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.Types;
    using System.Windows.Forms;
    using Obrotro.CMI.ReportCentreExtension;
    using Obrotro.CMI.ReportCentreExtension.CMOTypes.Job;
    using Obrotro.CMI.ReportCentreExtension.Localisation;
    using System.Drawing;
    [Serializable]
	internal class JobsViewTask : ViewTaskBase
	{
		public
			JobsViewTask( RCExtension extension )
			: base( extension )
		{
		}
		public override UserControl CreateViewControl( ICmiExtension extension, CollectionOfICmo CMOs )
		{
			try
			{
				// The `as` cast yields null for an extension that is not an RCExtension; any
				// exception from building the view makes this method return null.
				return new JobsView( this, extension as RCExtension );
			}
			catch( Exception )
			{
			}
			return null;
		}
		public override CollectionOfICmo Cmos
		{
			get
			{
				// Every read re-enumerates, so two reads of Cmos return the same collection object
				// with possibly different contents.
				EnumerateJobs();
				return m_cmos;
			}
		}
		public override string LocalisedName
		{
			get
			{
				return LocalisedString.Load( "ReportCentre_Task_", "$JobsViewTask_Name" );
			}
		}
		public override string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load( "ReportCentre_Task_", "$JobsViewTask_Description" );
			}
		}
		#region View Task properties

		/// <summary>
		/// Priorities for sorting in lists (specified in range 0-1000)
		/// </summary>
		public override int TaskPriority
		{
			get
			{
				return 500;
			}
		}
		public override Image LargeIcon
		{
			get
			{
				return null;

			}
		}

		public override Image SmallIcon
		{
			get
			{
				return null;
			}
		}
		#endregion

		CollectionOfICmo m_cmos = new CollectionOfICmo();
		CollectionOfICmo m_cmoPool = new CollectionOfICmo();
		private CollectionOfJob EnumerateJobs( CollectionOfJob jobs )
		{
			CollectionOfJob failedJobs = new CollectionOfJob(); ;
			foreach( Job job in jobs )
			{
				// Jobs with a null Status are skipped here without being added to the failed list,
				// so they are not retried.
				if( job.Status != null )
				{
					string jobName = job.Name;
					Cmo jobCMO = null;
					//Try to find an existing job cmo:
					foreach( Cmo candidate in m_cmoPool )
					{
						// The first pooled CMO with an equal job name wins, and it is taken out of
						// the pool so that it cannot be matched a second time.
						if( candidate.Job.Name == jobName )
						{
							jobCMO = candidate;
							m_cmoPool.Remove( candidate );
							// The loop ends right after the removal, so enumeration does not
							// continue over the changed pool.
							break;
						}
					}

					if( jobCMO != null )
					{
						try
						{
							// An IndicatorException from the refresh is ignored; the CMO is then
							// kept or failed by its Status check below.
							jobCMO.Refresh();
						}
						catch( ReportCentre.GenerateReport.JobStatus.IndicatorException )
						{
						}
					}
					else
					{
						jobCMO = new Cmo(job);
					}
					// A CMO whose status is still null goes to the failed list and not to m_cmos,
					// so it does not appear in this read's result.
					if( jobCMO.Status != null )
						m_cmos.Add( jobCMO );
					else
					{
						failedJobs.Add( jobCMO.Job );
					}
				}
			}
			return failedJobs;
		}

		/// <summary>
		/// Determines all the jobs that are running in the system. Jobs whose
		/// status could not be read are retried once after a short pause.
		/// </summary>
		public void EnumerateJobs()
		{
			//Move all cmos to pool:
			m_cmoPool.Clear();
			// The pool has to be filled before m_cmos is cleared, or no CMO could be reused.
			m_cmoPool.AddRange( m_cmos );
			m_cmos.Clear();
			//Enumerate jobs (will readd cmos):
			CollectionOfJob failedJobs = EnumerateJobs( Job.Enumerate() );
			if( failedJobs.Count != 0 )
			{
				System.Threading.Thread.Sleep( 100 );
				// This is the only retry; the failed list it returns is ignored, so jobs that fail
				// twice are left out of the result.
				EnumerateJobs( failedJobs );
			}
			//Clear cmo pool:
			m_cmoPool.Clear();

		}
	}
}
