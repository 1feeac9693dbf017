/*
 * Binds the base summary view to the management node as a lazily created singleton. Its menu
 * location is empty and it is not a common task.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.Management.Task
{
	using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;

	public class SummaryView : BaseSummaryView
	{
		public SummaryView()
		{
		}

		/// <summary>
		/// Built the first time Instance is read.
		/// </summary>
		static SummaryView s_instance;
		public static SummaryView Instance
		{
			get
			{
				if(s_instance == null)
				{
					s_instance = new SummaryView();
				}
	
				return s_instance;
			}
		}

		public override string MenuLocationLocalisedName
		{
			get
			{
				return "";
			}
		}

        public override bool CommonTask
        {
            get
            {
                return false;
            }
        }
	}
}
