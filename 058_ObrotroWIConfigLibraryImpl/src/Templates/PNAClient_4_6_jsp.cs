/*
 * Supplies one fixed PNAgent_Configuration XML document as text through IConfigurationTemplate,
 * with no fields and no input, so every read of Contents returns the same string. Enumeration,
 * Resource and Reconnect list only a plain Location and a Smartcard_Location, and Change_Password
 * lists only a Location. There are no Integrated_Location entries, and Logon has no EnableKerberos
 * element. The bracketed tokens [SERVER_AND_PATH], [FILE_FORMAT] and [APP_ACCESS_METHODS] stay in
 * the text as written, and whatever consumes it must substitute them.
 */
using System;
using Obrotro.WI.ConfigLibraryIfs;

namespace Obrotro.WI.ConfigLibraryImpl.Templates
{
    /// <summary>
    /// Differs from PNAClient_4_6_asp in the omitted Integrated_Location and EnableKerberos lines.
    /// Differs from PNAClient_5_0_jsp in lacking the SpecialFolderRedirection block at the end of
    /// ICA_Options. Each template repeats its shared lines literally, so a setting changed here,
    /// such as a poll period or a display dimension, keeps its old value in the other classes
    /// unless it is edited there as well.
    /// </summary>
    public class PNAClient_4_6_jsp : IConfigurationTemplate
    {
        /// <summary>
        /// Each piece is one output line ending in \r\n, joined with +, so the text has CRLF
        /// endings throughout and the root element's closing tag ends the string. Settings that
        /// carry modifiable and forcedefault attributes set them to "true" and "false".
        /// Configuration-file polling is off with Period 8, while Enumeration polling is on with
        /// Period 6 and refresh on application start is true. These numbers are plain text and
        /// nothing here checks them. ICA_Options offers five Width/Height pairs from 640x480 to
        /// 1600x1200, two modes, four ColorDepth values, four Audio levels and three
        /// key-passthrough choices.
        /// </summary>
        public String Contents => "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n" +
                                          "<!DOCTYPE PNAgent_Configuration SYSTEM \"PNAgent.dtd\">\r\n" +
                                          "<PNAgent_Configuration xmlns:xsi=\"http://www.w3.org/2000/10/XMLSchema-instance\" >\r\n" +
                                          "    <FolderDisplay>\r\n" +
                                          "        <StartMenuDisplay>\r\n" +
                                          "            <Enabled modifiable=\"true\" forcedefault=\"false\">true</Enabled>\r\n" +
                                          "            <RootFolder root=\"programs\" modifiable=\"true\" forcedefault=\"false\"></RootFolder>\r\n" +
                                          "        </StartMenuDisplay>\r\n" +
                                          "        <DesktopDisplay>\r\n" +
                                          "            <Enabled modifiable=\"true\" forcedefault=\"false\">false</Enabled>\r\n" +
                                          "            <Icon>\r\n" +
                                          "                <Name modifiable=\"true\" forcedefault=\"false\"></Name>\r\n" +
                                          "            </Icon>\r\n" +
                                          "        </DesktopDisplay>\r\n" +
                                          "        <SystemTrayMenuDisplay>\r\n" +
                                          "            <Enabled modifiable=\"true\" forcedefault=\"false\">true</Enabled>\r\n" +
                                          "        </SystemTrayMenuDisplay>\r\n" +
                                          "    </FolderDisplay>\r\n" +
                                          "    <DesktopIntegration>\r\n" +
                                          "        <StartMenu>add</StartMenu>\r\n" +
                                          "        <Desktop>add</Desktop>\r\n" +
                                          "    </DesktopIntegration>\r\n" +
                                          "    <ConfigurationFile>\r\n" +
                                          "        <Location modifiable=\"true\" forcedefault=\"false\" replaceServerLocation=\"true\">http://[SERVER_AND_PATH]/config.xml</Location>\r\n" +
                                          "        <Refresh>\r\n" +
                                          "            <Poll>\r\n" +
                                          "                <Enabled>false</Enabled>\r\n" +
                                          "                <Period>8</Period>\r\n" +
                                          "            </Poll>\r\n" +
                                          "        </Refresh>\r\n" +
                                          "    </ConfigurationFile>\r\n" +
                                          "    <Request>\r\n" +
                                          "        <Enumeration>\r\n" +
                                          "            <Location replaceServerLocation=\"true\">http://[SERVER_AND_PATH]/enum.[FILE_FORMAT]</Location>\r\n" +
                                          "            <Smartcard_Location replaceServerLocation=\"true\">https://[SERVER_AND_PATH]/smartcard_enum.[FILE_FORMAT]</Smartcard_Location>\r\n" +
                                          "            <Refresh>\r\n" +
                                          "                <OnApplicationStart modifiable=\"true\" forcedefault=\"false\" >true</OnApplicationStart>\r\n" +
                                          "                <OnResourceRequest modifiable=\"true\" forcedefault=\"false\">false</OnResourceRequest>\r\n" +
                                          "                <Poll modifiable=\"true\" forcedefault=\"false\">\r\n" +
                                          "                    <Enabled>true</Enabled>\r\n" +
                                          "                    <Period>6</Period>\r\n" +
                                          "                </Poll>\r\n" +
                                          "            </Refresh>\r\n" +
                                          "        </Enumeration>\r\n" +
                                          "        <Resource>\r\n" +
                                          "            <Location replaceServerLocation=\"true\">http://[SERVER_AND_PATH]/launch.[FILE_FORMAT]</Location>\r\n" +
                                          "            <Smartcard_Location replaceServerLocation=\"true\">https://[SERVER_AND_PATH]/smartcard_launch.[FILE_FORMAT]</Smartcard_Location>\r\n" +
                                          "        </Resource>\r\n" +
                                          "        <Change_Password>\r\n" +
                                          "            <Location replaceServerLocation=\"true\">http://[SERVER_AND_PATH]/change_password.[FILE_FORMAT]</Location>\r\n" +
                                          "        </Change_Password>\r\n" +
                                          "        <Reconnect>\r\n" +
                                          "            <Location replaceServerLocation=\"true\">http://[SERVER_AND_PATH]/reconnect.[FILE_FORMAT]</Location>\r\n" +
                                          "            <Smartcard_Location replaceServerLocation=\"true\">https://[SERVER_AND_PATH]/smartcard_reconnect.[FILE_FORMAT]</Smartcard_Location>\r\n" +
                                          "        </Reconnect>\r\n" +
                                          "    </Request>\r\n" +
                                          "    <Failover>\r\n" +
                                          "    </Failover>\r\n" +
                                          "    <Logon>\r\n" +
                                          "        <LogonMethod>prompt</LogonMethod>\r\n" +
                                          "        <EnableSavePassword>false</EnableSavePassword>\r\n" +
                                          "        <SupportNDS>false</SupportNDS>\r\n" +
                                          "        <NDS_Settings>\r\n" +
                                          "            <DefaultTree></DefaultTree>\r\n" +
                                          "        </NDS_Settings>\r\n" +
                                          "    </Logon>\r\n" +
                                          "    <ChangePassword>\r\n" +
                                          "        <Allow>Never</Allow>\r\n" +
                                          "        <Method>Direct-Only</Method>\r\n" +
                                          "    </ChangePassword>\r\n" +
                                          "    <UserInterface>\r\n" +
                                          "        <ServerSettings>true</ServerSettings>\r\n" +
                                          "        <FolderDisplaySettings>true</FolderDisplaySettings>\r\n" +
                                          "        <RefreshSettings>false</RefreshSettings>\r\n" +
                                          "        <ReconnectSettings>true</ReconnectSettings>\r\n" +
                                          "    </UserInterface>\r\n" +
                                          "    <ReconnectOptions>\r\n" +
                                          "        <ReconnectFromLogon forcedefault=\"false\" modifiable=\"true\">\r\n" +
                                          "            <Disconnected>true</Disconnected>\r\n" +
                                          "            <Active>true</Active>\r\n" +
                                          "        </ReconnectFromLogon>\r\n" +
                                          "        <ReconnectFromButton forcedefault=\"false\" modifiable=\"true\">\r\n" +
                                          "            <Disconnected>true</Disconnected>\r\n" +
                                          "            <Active>true</Active>\r\n" +
                                          "        </ReconnectFromButton>\r\n" +
                                          "    </ReconnectOptions>\r\n" +
                                          "    <FileCleanup>\r\n" +
                                          "        <Logoff>false</Logoff>\r\n" +
                                          "        <Exit>false</Exit>\r\n" +
                                          "        <RefreshApp directoryDepth=\"0\">true</RefreshApp>\r\n" +
                                          "    </FileCleanup>\r\n" +
                                          "    <ICA_Options>\r\n" +
                                          "        <DisplaySize>\r\n" +
                                          "            <Options>\r\n" +
                                          "                <Dimension>\r\n" +
                                          "                    <Width>640</Width>\r\n" +
                                          "                    <Height>480</Height>\r\n" +
                                          "                </Dimension>\r\n" +
                                          "                <Dimension>\r\n" +
                                          "                    <Width>800</Width>\r\n" +
                                          "                    <Height>600</Height>\r\n" +
                                          "                </Dimension>\r\n" +
                                          "                <Dimension>\r\n" +
                                          "                    <Width>1024</Width>\r\n" +
                                          "                    <Height>768</Height>\r\n" +
                                          "                </Dimension>\r\n" +
                                          "                <Dimension>\r\n" +
                                          "                    <Width>1280</Width>\r\n" +
                                          "                    <Height>1024</Height>\r\n" +
                                          "                </Dimension>\r\n" +
                                          "                <Dimension>\r\n" +
                                          "                    <Width>1600</Width>\r\n" +
                                          "                    <Height>1200</Height>\r\n" +
                                          "                </Dimension>\r\n" +
                                          "                <Mode>seamless</Mode>\r\n" +
                                          "                <Mode>fullscreen</Mode>\r\n" +
                                          "            </Options>\r\n" +
                                          "        </DisplaySize>\r\n" +
                                          "        <ColorDepth>\r\n" +
                                          "            <Options>1</Options>\r\n" +
                                          "            <Options>2</Options>\r\n" +
                                          "            <Options>4</Options>\r\n" +
                                          "            <Options>8</Options>\r\n" +
                                          "        </ColorDepth>\r\n" +
                                          "        <Audio>\r\n" +
                                          "            <Options>high</Options>\r\n" +
                                          "            <Options>medium</Options>\r\n" +
                                          "            <Options>low</Options>\r\n" +
                                          "            <Options>off</Options>\r\n" +
                                          "        </Audio>\r\n" +
                                          "        <ICA_TemplateFile>default.ica</ICA_TemplateFile>\r\n" +
                                          "        <TransparentKeyPassthrough>\r\n" +
                                          "            <Options>Local</Options>\r\n" +
                                          "            <Options>Remote</Options>\r\n" +
                                          "            <Options>FullScreenOnly</Options>\r\n" +
                                          "        </TransparentKeyPassthrough>\r\n" +
                                          "    </ICA_Options>\r\n" +
                                          "    <AppAccess>\r\n" +
                                          "        [APP_ACCESS_METHODS]\r\n" +
                                          "    </AppAccess>\r\n" +
                                          "</PNAgent_Configuration>\r\n";
    }
}
