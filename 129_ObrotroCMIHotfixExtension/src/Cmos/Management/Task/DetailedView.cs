/*
 * Binds the base detailed view to the management node as a lazily created singleton. It has an
 * empty menu location and is not a common task.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.Management.Task
{
	using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;

	public class DetailedView : BaseDetailedView
	{

		public DetailedView()
		{
		}

		/// <summary>
		/// Built on the first Instance access and reused after that.
		/// </summary>
		static DetailedView s_instance;
		public static DetailedView Instance
		{
			get
			{
				if(s_instance == null)
				{
					s_instance = new DetailedView();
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
