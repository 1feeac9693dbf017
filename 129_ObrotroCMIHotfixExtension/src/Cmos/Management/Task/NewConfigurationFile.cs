/*
 * Management-node version of the base new-configuration task. It is a lazily created singleton,
 * listed as a common task under a localised menu path.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.Management.Task
{
    using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
	using Obrotro.CMI.HotfixExtension.Localisation;

	public class NewConfigurationFile : BaseNewConfigurationFile
	{
		public NewConfigurationFile()
		{
		}

		static NewConfigurationFile s_instance;
		public static NewConfigurationFile Instance
		{
			get
			{
				if(s_instance == null)
				{
					s_instance = new NewConfigurationFile();
				}

				return s_instance;
			}
		}

		/// <summary>
		/// Loads the same menu-path key that OpenConfigurationFile uses, so both tasks share one
		/// menu location.
		/// </summary>
		public override string MenuLocationLocalisedName
		{
			get
			{
				return LocalisedString.Load("Hotfix_Cmo_","$Mgmt_ConfigMenuPath");
			}
		}

        public override bool CommonTask
        {
            get
            {
                return true;
            }
        }
	}
}
