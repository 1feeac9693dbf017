/*
 * Shared result-view task that CompareToConfiguration fills with comparison results and then
 * returns to the framework.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.Management.Task
{
	using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
	using Obrotro.CMI.HotfixExtension.Localisation;

	public class ResultView : BaseResultView
	{
		public ResultView()
		{
		}

		static ResultView s_instance;
		/// <summary>
		/// Everyone gets this single instance, so results set by one comparison replace those from
		/// the last.
		/// </summary>
		public static ResultView Instance
		{
			get
			{
				if(s_instance == null)
				{
					s_instance = new ResultView();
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
	}
}
