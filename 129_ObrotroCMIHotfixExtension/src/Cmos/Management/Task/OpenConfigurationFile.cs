/*
 * Management-node version of the base open-configuration task. It is a lazily created singleton,
 * listed as a common task under a localised menu path.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.Management.Task
{
	using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
	using Obrotro.CMI.HotfixExtension.Localisation;

	public class OpenConfigurationFile : BaseOpenConfigurationFile
	{
		public OpenConfigurationFile()
		{
		}

		static OpenConfigurationFile s_instance;
		public static OpenConfigurationFile Instance
		{
			get
			{
				if(s_instance == null)
				{
					s_instance = new OpenConfigurationFile();
				}

				return s_instance;
			}
		}

		/// <summary>
		/// Uses the same key as NewConfigurationFile, which puts the two tasks together in one
		/// menu.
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
