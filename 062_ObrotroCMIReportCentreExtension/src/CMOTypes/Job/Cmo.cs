/*
 * Wraps a report Job as a transient CMO for the jobs view. Its columns, which are marked with
 * CmiDetailColumn, read the job's specification and live status. The localised state text is
 * cached: it is set when the CMO is built and set again on each Refresh. Icons and the roll-over
 * choice read the status each time they are used, so they can change while the state text stays
 * the same.
 */
namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Job
{
    using System;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.Types;
    using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
    using Obrotro.CMI.ReportCentreExtension;
    using Obrotro.CMI.ReportCentreExtension.Localisation;
    using Obrotro.CMI.ReportCentre.GenerateReport.JobStatus;
    using System.Drawing;
    using System.Windows.Forms;
    using Obrotro.CMI.ReportCentreExtension.ReportGenerator;
    
    using System.ComponentModel;
    [Serializable]
    internal class Cmo : CmoBase
	{
		/// <summary>
		/// Icons are loaded once for the class; the second argument picks the 16-colour variants
		/// that the *16Colors properties return.
		/// </summary>
		private static readonly Image c_LargeRunningIcon =
			IconLibrary.GetLargeImage( IconLibrary.IconID.RunningJob, false );
		private static readonly Image c_LargeFinishedIcon =
			IconLibrary.GetLargeImage( IconLibrary.IconID.FinishedJob, false );
		private static readonly Image c_SmallRunningIcon =
			IconLibrary.GetSmallImage( IconLibrary.IconID.RunningJob, false );
		private static readonly Image c_SmallFinishedIcon =
			IconLibrary.GetSmallImage( IconLibrary.IconID.FinishedJob, false );
		private static readonly Image c_LargeRunningIcon16Color =
			IconLibrary.GetLargeImage( IconLibrary.IconID.RunningJob, true );
		private static readonly Image c_LargeFinishedIcon16Color =
			IconLibrary.GetLargeImage( IconLibrary.IconID.FinishedJob, true );
		private static readonly Image c_SmallRunningIcon16Color =
			IconLibrary.GetSmallImage( IconLibrary.IconID.RunningJob, true );
		private static readonly Image c_SmallFinishedIcon16Color =
			IconLibrary.GetSmallImage( IconLibrary.IconID.FinishedJob, true );
		/// <summary>
		/// Only UpdateState changes this value, so State can lag behind Status until Refresh is
		/// called.
		/// </summary>
		private string m_state;
        private Job m_Job;

		public Cmo( Job job )
			: base( CmoType.Instance )
		{
			m_Job = job;
			UpdateState();
		}

        public void Refresh()
        {
            try
            {
                m_Job.Refresh();
            }
            finally
            {
                // The finally block recomputes the state even when the job refresh throws, and the
                // exception still reaches the caller.
                UpdateState();
            }
        }

		#region CMO members
		[CmiDetailColumn( 1, 100, "ReportCentre_Global_JobCMO_NameColumn" )]
		public override string Name
		{
			get
			{
				// The displayed name comes from the specification; the job's own name is used in
				// GlobalObjectIdentifier and JobDirectory.
				return m_Job.Specification.Name;
			}
		}
		[CmiDetailColumn( 6, 250, "ReportCentre_Global_JobCMO_DescriptionColumn", false)]
		public override string LocalisedDescription
		{
			get
			{
				// Each CRLF becomes "..." followed by a null character, so "a\r\nb" becomes
				// "a...\0b".
				return m_Job.Specification.Description.Replace("\r\n", "...\0" );
			}
		}

		public override string GlobalObjectIdentifier
		{
			get
			{
				// Example: a job named "J1" gives "RCJOB:J1".
				return "RCJOB:" + m_Job.Name;
			}
		}

		/// <summary>
		/// By default this column sorts in descending order.
		/// </summary>
		[CmiDetailColumn( 4, 120, "ReportCentre_Global_JobCMO_TimeQueuedColumn", DefaultColumnSortOrder.Descending )]
		public DateTime TimeQueued
		{
			get
			{
				// This getter and ElapsedTime read Status with no null check; JobsViewTask keeps
				// only CMOs whose Status was non-null when it enumerated them.
				return m_Job.Status.TimeQueued;
			}
		}
		[CmiDetailColumn( 5, 120, "ReportCentre_Global_JobCMO_ElapsedTimeColumn" )]
		public TimeSpan ElapsedTime
		{
			get
			{
				return m_Job.Status.ElapsedTime;
			}
		}
		[CmiDetailColumn( 3, 100, "ReportCentre_Global_JobCMO_StateColumn" )]
		public string State
		{
			get
			{
				return m_state;
			}
		}
        public Job Job
        {
            get
            {
                return m_Job;
            }
        }


		public string JobDirectory
		{
			get
			{
				return m_Job.Name;
			}
		}

		public ReportSpecification Specification
		{
			get
			{
				return m_Job.Specification;
			}
		}

		public ReportCentre.GenerateReport.JobStatus.Status Status
		{
			get
			{
                return m_Job.Status;
            }
		}

		public bool Running
		{
			get
			{
				ReportCentre.GenerateReport.JobStatus.Status status = m_Job.Status;

				// A missing status counts as not running, so the icons show the finished image for
				// it.
				return status != null && (status.Failed == false && status.IsComplete == false );


			}
		}

		public override CollectionOfICmiTask Tasks
		{
			get
			{
				// Tasks come from this CMO's type through the `as` cast to CmoType.
				return (CboType as CmoType).GetTasks( this );
			}
		}
		
		public override bool IsTransient
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region RollOver
		/// <summary>
		/// This always returns true; only the label changes, and it uses the same condition as
		/// CreateRollOverControl so the label matches the control.
		/// </summary>
		public override bool HasRollOverControl( out string localisedId )
		{
            
            ReportCentre.GenerateReport.JobStatus.Status status = m_Job.Status;
            if (status != null && (status.Failed || status.HasWarnings) )
            {
                localisedId = LocalisedString.LoadGlobal( "$Spec_ErrorDetails" );
            }
            else
            {
                localisedId = LocalisedString.LoadGlobal( "$Spec_SpecificationDetails" );
            }

            
			return true;
		}

		public override UserControl CreateRollOverControl( ICmiExtension extension )
		{
			RollOverControl control;
			ReportCentre.GenerateReport.JobStatus.Status status = m_Job.Status;
			// The messages are passed only when the job has failed or has warnings; otherwise the
			// control shows just the specification.
			if ( status != null && ( status.Failed || status.HasWarnings ) )
			{
				control = new RollOverControl( m_Job.Specification, status.Messages);
			}
			else
				control = new RollOverControl( m_Job.Specification );
			return control;
		}
		#endregion

		#region CMO icons

		public override Image LargeIcon
		{
			get
			{
				// This is evaluated from the live status on each read, unlike the cached State
				// text.
				return Running ? c_LargeRunningIcon : c_LargeFinishedIcon;
			}
		}

		public override Image SmallIcon
		{
			get
			{
				return Running ? c_SmallRunningIcon : c_SmallFinishedIcon;
			}
		}

		public override Image LargeIcon16Colors
		{
			get
			{
				return Running ? c_LargeRunningIcon16Color : c_LargeFinishedIcon16Color;
			}
		}

		public override Image SmallIcon16Colors
		{
			get
			{
				return Running ? c_SmallRunningIcon16Color : c_SmallFinishedIcon16Color;
			}
		}
		#endregion

        private void FromSpecification( ReportSpecification spec )
        {
        }

		/// <summary>
		/// Update the state from the job status.
		/// </summary>
		private void UpdateState()
		{
			// Failed is checked first, so a failed job shows Error even if it is complete.
			// Warnings matter only for a completed job. A null status gives Unknown.
			ReportCentre.GenerateReport.JobStatus.Status status = m_Job.Status;
			if ( status != null )
			{
                if (status.Failed)
                    m_state = LocalisedString.LoadGlobal("$JobState_Error");
                else if (status.IsComplete)
                {
                    if (status.HasWarnings)
                        m_state = LocalisedString.LoadGlobal("$JobState_Warning");
                    else
                        m_state = LocalisedString.LoadGlobal("$JobState_Completed");
                }
                else
                    m_state = LocalisedString.LoadGlobal("$JobState_Running");
			}
			else
			{
				m_state = LocalisedString.LoadGlobal( "$JobState_Unknown" );
			}
		}
	}
}
