/*
 * Lists the help topics the forms can show. Each value except inherit carries a HelpTopicFile
 * attribute naming the page for that topic. The values run from 0 to 19 with no gaps. The
 * workspace control form, for example, sets workspaceControl as its topic through its help
 * extender.
 */
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.WIForms
{
    /// <summary>
    /// The help topics shown by the forms.
    /// </summary>
    public enum HelpTopic
    {
        /// <summary>
        /// inherit is the only member without a file attribute. Because its value is 0, it is also
        /// what any unset HelpTopic field holds.
        /// </summary>
        inherit = 0,
        [HelpTopicFile("First_Topic.htm")]
        defaultPage = 1,
        [HelpTopicFile("Adding_server_farms.htm")]
        addEditFarm = 2,
        [HelpTopicFile("Specifying_advanced_server_settings.htm")]
        advancedFarmSettings = 3,
        [HelpTopicFile("Editing_address_translations.htm")]
        alternateAddress = 4,
        [HelpTopicFile("Editing_Client-side_Proxy_Settings.htm")]
        clientSideProxy = 5,
        [HelpTopicFile("Configuring_settings_for_all_servers_in_a_farm.htm")]
        configureFarm = 6,
        [HelpTopicFile("Configuring_Authentication.htm")]
        configuringAuthentication = 7,
        [HelpTopicFile("Customizing_Appearance_For_Users.htm")]
        customizingUserExperience = 8,
        [HelpTopicFile("Editing_DMZ_settings.htm")]
        dmzSettings = 9,
        [HelpTopicFile("Configuring_fault_tolerance.htm")]
        faultTolerance = 10,
        [HelpTopicFile("Editing_Gateway_settings.htm")]
        gatewaySettings = 11,
        [HelpTopicFile("Getting_Started.htm")]
        gettingStarted = 12,
        [HelpTopicFile("Enabling_load_balancing.htm")]
        loadBalancing = 13,
        [HelpTopicFile("Managing_Client_Deployment.htm")]
        manageClientDeployment = 14,
        [HelpTopicFile("Managing_Server_Farms.htm")]
        manageFarms = 15,
        [HelpTopicFile("Configuring_Password_Settings.htm")]
        passwordSettings = 16,
        [HelpTopicFile("Managing_Secure_Client_Access.htm")]
        secureClientAccess = 17,
        [HelpTopicFile("Upgrading_Site_Configuration.htm")]
        upgradingConfiguration = 18,
        [HelpTopicFile("Configuring_Workspace_Control.htm")]
        workspaceControl = 19
    }
}
