/*
 * Supplies fixed PNAgent_Configuration XML documents, one per client version and asp or jsp
 * flavour, each returned whole from a Contents getter. There are only four distinct literals: the
 * 4.0 asp and jsp texts and the 4.5 asp and jsp texts. The 4.1 and 4.2 classes inherit the 4.0
 * getters, so they return the 4.0 text unchanged. The asp texts carry Integrated_Location entries
 * and an EnableKerberos logon setting that the jsp texts lack. The 4.5 texts add an empty Failover
 * element and an AppAccess section. Bracketed tokens such as [SERVER_AND_PATH], [FILE_FORMAT] and
 * [APP_ACCESS_METHODS] are left in place, and nothing here fills them in.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Templates
{
    /// <summary>
    /// Holds the 4.0 asp document and is the base of PNAClient_4_1_asp, which PNAClient_4_2_asp
    /// extends in turn, so any edit to this literal changes what all three classes return. Compared
    /// with the jsp text, it adds Integrated_Location under Enumeration, Resource and Reconnect,
    /// and an EnableKerberos element set to false under Logon.
    /// </summary>
    public class PNAClient_4_0_asp : IConfigurationTemplate
    {
        /// <summary>
        /// The property is read-only and not virtual, so a derived class can hide it with new but
        /// cannot override it. A hiding member would not be picked up by calls made through
        /// IConfigurationTemplate unless the derived class listed the interface again. That is why
        /// the 4.1 and 4.2 classes, which declare nothing, yield this exact text whichever way they
        /// are reached.
        /// </summary>
        public string Contents
        {
            // Performs no work beyond returning the literal: there is no caching, no parameter and
            // no substitution. C# interns string literals, so every call returns the same string
            // instance. Because strings are immutable, any token replacement a caller does builds
            // a new string and leaves the template untouched.
            get
            {
                // The literal is verbatim, so each doubled quote becomes one quote character, and
                // line breaks and indentation appear as written. The line breaks follow the source
                // file's own line endings, and there is a trailing newline after the closing root
                // element. Every request URL is built from [SERVER_AND_PATH]. All
                // Smartcard_Location entries use https, while the config, plain and Integrated
                // locations use http. The enumeration, launch and reconnect names end in
                // .[FILE_FORMAT], whereas the config file name is fixed as config.xml.
                return @"<?xml version=""1.0"" encoding=""UTF-8""?>
<!DOCTYPE PNAgent_Configuration SYSTEM ""PNAgent.dtd"">
<PNAgent_Configuration xmlns:xsi=""http://www.w3.org/2000/10/XMLSchema-instance"" >
    <FolderDisplay>
        <StartMenuDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">true</Enabled>
            <RootFolder root=""programs"" modifiable=""true"" forcedefault=""false""></RootFolder>
        </StartMenuDisplay>
        <DesktopDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">false</Enabled>
            <Icon>
                <Name modifiable=""true"" forcedefault=""false""></Name>
            </Icon>
        </DesktopDisplay>
        <SystemTrayMenuDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">true</Enabled>
        </SystemTrayMenuDisplay>
    </FolderDisplay>
    <DesktopIntegration>
        <StartMenu>add</StartMenu>
        <Desktop>add</Desktop>
    </DesktopIntegration>
    <ConfigurationFile>
        <Location modifiable=""true"" forcedefault=""false"" replaceServerLocation=""true"">http://[SERVER_AND_PATH]/config.xml</Location>
        <Refresh>
            <Poll>
                <Enabled>false</Enabled>
                <Period>8</Period>
            </Poll>
        </Refresh>
    </ConfigurationFile>
    <Request>
        <Enumeration>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/enum.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_enum.[FILE_FORMAT]</Smartcard_Location>
            <Integrated_Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/integrated_enum.[FILE_FORMAT]</Integrated_Location>
            <Refresh>
                <OnApplicationStart modifiable=""true"" forcedefault=""false"" >true</OnApplicationStart>
                <OnResourceRequest modifiable=""true"" forcedefault=""false"">false</OnResourceRequest>
                <Poll modifiable=""true"" forcedefault=""false"">
                    <Enabled>true</Enabled>
                    <Period>6</Period>
                </Poll>
            </Refresh>
        </Enumeration>
        <Resource>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/launch.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_launch.[FILE_FORMAT]</Smartcard_Location>
            <Integrated_Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/integrated_launch.[FILE_FORMAT]</Integrated_Location>
        </Resource>
       <Reconnect>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/reconnect.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_reconnect.[FILE_FORMAT]</Smartcard_Location>
            <Integrated_Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/integrated_reconnect.[FILE_FORMAT]</Integrated_Location>
       </Reconnect>
    </Request>
    <Logon>
        <LogonMethod>prompt</LogonMethod>
        <EnableSavePassword>false</EnableSavePassword>
        <EnableKerberos>false</EnableKerberos>
        <SupportNDS>false</SupportNDS>
        <NDS_Settings>
            <DefaultTree></DefaultTree>
        </NDS_Settings>
    </Logon>
    <UserInterface>
        <ServerSettings>true</ServerSettings>
        <FolderDisplaySettings>true</FolderDisplaySettings>
        <RefreshSettings>false</RefreshSettings>
        <ReconnectSettings>true</ReconnectSettings>
    </UserInterface>
    <ReconnectOptions>
        <ReconnectFromLogon forcedefault=""false"" modifiable=""true"">
            <Disconnected>true</Disconnected>
            <Active>true</Active>
        </ReconnectFromLogon>
        <ReconnectFromButton forcedefault=""false"" modifiable=""true"">
            <Disconnected>true</Disconnected>
            <Active>true</Active>
        </ReconnectFromButton>
    </ReconnectOptions>
    <FileCleanup>
        <Logoff>false</Logoff>
        <Exit>false</Exit>
        <RefreshApp directoryDepth=""0"">true</RefreshApp>
    </FileCleanup>
    <ICA_Options>
        <DisplaySize>
            <Options>
                <Dimension>
                    <Width>640</Width>
                    <Height>480</Height>
                </Dimension>
                <Dimension>
                    <Width>800</Width>
                    <Height>600</Height>
                </Dimension>
                <Dimension>
                    <Width>1024</Width>
                    <Height>768</Height>
                </Dimension>
                <Dimension>
                    <Width>1280</Width>
                    <Height>1024</Height>
                </Dimension>
                <Dimension>
                    <Width>1600</Width>
                    <Height>1200</Height>
                </Dimension>
                <Mode>seamless</Mode>
                <Mode>fullscreen</Mode>
            </Options>
        </DisplaySize>
        <ColorDepth>
            <Options>1</Options>
            <Options>2</Options>
            <Options>4</Options>
            <Options>8</Options>
        </ColorDepth>
        <Audio>
            <Options>high</Options>
            <Options>medium</Options>
            <Options>low</Options>
            <Options>off</Options>
        </Audio>
        <ICA_TemplateFile>default.ica</ICA_TemplateFile>
        <TransparentKeyPassthrough>
            <Options>Local</Options>
            <Options>Remote</Options>
            <Options>FullScreenOnly</Options>
        </TransparentKeyPassthrough>
    </ICA_Options>
</PNAgent_Configuration>
";
            }
        }
    }

    /// <summary>
    /// Holds the 4.0 jsp document and is the base of PNAClient_4_1_jsp and, through it, of
    /// PNAClient_4_2_jsp. Its text matches the 4.0 asp text except that each Request block lists
    /// only Location and Smartcard_Location, and Logon has no EnableKerberos element. Everything
    /// from UserInterface onward is identical to the asp text.
    /// </summary>
    public class PNAClient_4_0_jsp : IConfigurationTemplate
    {
        /// <summary>
        /// Has the same non-virtual, read-only shape as the asp property, so the 4.1 and 4.2 jsp
        /// classes inherit this getter rather than supplying their own. An edit here therefore
        /// reaches all three jsp classes at once.
        /// </summary>
        public string Contents
        {
            // Returns the literal directly with nothing computed, so the [SERVER_AND_PATH] and
            // [FILE_FORMAT] tokens reach the caller unreplaced. This version's text has no
            // [APP_ACCESS_METHODS] token.
            get
            {
                // The jsp and asp 4.0 literals are separate, mostly identical copies, as are the
                // 4.5 texts. A setting changed in one, such as a Poll period or the DisplaySize
                // list, is not reflected in the others unless each copy is edited. ICA_Options
                // offers five window sizes from 640 by 480 up to 1600 by 1200, plus the modes
                // seamless and fullscreen. Each size is written as separate Width and Height
                // elements inside a Dimension.
                return @"<?xml version=""1.0"" encoding=""UTF-8""?>
<!DOCTYPE PNAgent_Configuration SYSTEM ""PNAgent.dtd"">
<PNAgent_Configuration xmlns:xsi=""http://www.w3.org/2000/10/XMLSchema-instance"" >
    <FolderDisplay>
        <StartMenuDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">true</Enabled>
            <RootFolder root=""programs"" modifiable=""true"" forcedefault=""false""></RootFolder>
        </StartMenuDisplay>
        <DesktopDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">false</Enabled>
            <Icon>
                <Name modifiable=""true"" forcedefault=""false""></Name>
            </Icon>
        </DesktopDisplay>
        <SystemTrayMenuDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">true</Enabled>
        </SystemTrayMenuDisplay>
    </FolderDisplay>
    <DesktopIntegration>
        <StartMenu>add</StartMenu>
        <Desktop>add</Desktop>
    </DesktopIntegration>
    <ConfigurationFile>
        <Location modifiable=""true"" forcedefault=""false"" replaceServerLocation=""true"">http://[SERVER_AND_PATH]/config.xml</Location>
        <Refresh>
            <Poll>
                <Enabled>false</Enabled>
                <Period>8</Period>
            </Poll>
        </Refresh>
    </ConfigurationFile>
    <Request>
        <Enumeration>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/enum.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_enum.[FILE_FORMAT]</Smartcard_Location>
            <Refresh>
                <OnApplicationStart modifiable=""true"" forcedefault=""false"" >true</OnApplicationStart>
                <OnResourceRequest modifiable=""true"" forcedefault=""false"">false</OnResourceRequest>
                <Poll modifiable=""true"" forcedefault=""false"">
                    <Enabled>true</Enabled>
                    <Period>6</Period>
                </Poll>
            </Refresh>
        </Enumeration>
        <Resource>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/launch.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_launch.[FILE_FORMAT]</Smartcard_Location>
        </Resource>
       <Reconnect>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/reconnect.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_reconnect.[FILE_FORMAT]</Smartcard_Location>
       </Reconnect>
    </Request>
    <Logon>
        <LogonMethod>prompt</LogonMethod>
        <EnableSavePassword>false</EnableSavePassword>
        <SupportNDS>false</SupportNDS>
        <NDS_Settings>
            <DefaultTree></DefaultTree>
        </NDS_Settings>
    </Logon>
    <UserInterface>
        <ServerSettings>true</ServerSettings>
        <FolderDisplaySettings>true</FolderDisplaySettings>
        <RefreshSettings>false</RefreshSettings>
        <ReconnectSettings>true</ReconnectSettings>
    </UserInterface>
    <ReconnectOptions>
        <ReconnectFromLogon forcedefault=""false"" modifiable=""true"">
            <Disconnected>true</Disconnected>
            <Active>true</Active>
        </ReconnectFromLogon>
        <ReconnectFromButton forcedefault=""false"" modifiable=""true"">
            <Disconnected>true</Disconnected>
            <Active>true</Active>
        </ReconnectFromButton>
    </ReconnectOptions>
    <FileCleanup>
        <Logoff>false</Logoff>
        <Exit>false</Exit>
        <RefreshApp directoryDepth=""0"">true</RefreshApp>
    </FileCleanup>
    <ICA_Options>
        <DisplaySize>
            <Options>
                <Dimension>
                    <Width>640</Width>
                    <Height>480</Height>
                </Dimension>
                <Dimension>
                    <Width>800</Width>
                    <Height>600</Height>
                </Dimension>
                <Dimension>
                    <Width>1024</Width>
                    <Height>768</Height>
                </Dimension>
                <Dimension>
                    <Width>1280</Width>
                    <Height>1024</Height>
                </Dimension>
                <Dimension>
                    <Width>1600</Width>
                    <Height>1200</Height>
                </Dimension>
                <Mode>seamless</Mode>
                <Mode>fullscreen</Mode>
            </Options>
        </DisplaySize>
        <ColorDepth>
            <Options>1</Options>
            <Options>2</Options>
            <Options>4</Options>
            <Options>8</Options>
        </ColorDepth>
        <Audio>
            <Options>high</Options>
            <Options>medium</Options>
            <Options>low</Options>
            <Options>off</Options>
        </Audio>
        <ICA_TemplateFile>default.ica</ICA_TemplateFile>
        <TransparentKeyPassthrough>
            <Options>Local</Options>
            <Options>Remote</Options>
            <Options>FullScreenOnly</Options>
        </TransparentKeyPassthrough>
    </ICA_Options>
</PNAgent_Configuration>
";
            }
        }
    }

    /// <summary>
    /// Declares no members, so Contents comes from PNAClient_4_0_asp, and the 4.1 asp document is
    /// character for character the 4.0 asp document. The separate type still gives 4.1 its own name
    /// to select by while sharing the text.
    /// </summary>
    public class PNAClient_4_1_asp : PNAClient_4_0_asp
    {
    }

    /// <summary>
    /// Like the 4.1 asp class, it declares nothing and inherits the 4.0 jsp getter, so it returns
    /// the 4.0 jsp document unchanged.
    /// </summary>
    public class PNAClient_4_1_jsp : PNAClient_4_0_jsp
    {
    }

    /// <summary>
    /// Extends the empty PNAClient_4_1_asp, so the chain ends at PNAClient_4_0_asp and this class
    /// also returns the 4.0 asp text. An is-check for PNAClient_4_0_asp or PNAClient_4_1_asp is
    /// true for an instance of this class, which matters wherever templates are picked by type
    /// tests.
    /// </summary>
    public class PNAClient_4_2_asp : PNAClient_4_1_asp
    {
    }

    /// <summary>
    /// Extends the empty PNAClient_4_1_jsp, so through two levels it returns the 4.0 jsp text, and
    /// an instance also passes type tests for both jsp ancestors.
    /// </summary>
    public class PNAClient_4_2_jsp : PNAClient_4_1_jsp
    {
    }

    /// <summary>
    /// Implements IConfigurationTemplate directly rather than extending the 4.2 chain, and carries
    /// its own full copy of the asp text. It is the 4.0 asp document plus two additions. The first
    /// is an empty Failover element between Request and Logon. The second is an AppAccess element
    /// at the end of the root, whose only content is the [APP_ACCESS_METHODS] token.
    /// </summary>
    public class PNAClient_4_5_asp : IConfigurationTemplate
    {
        /// <summary>
        /// This class does not derive from PNAClient_4_0_asp, so an instance is not a
        /// PNAClient_4_0_asp, and changes to the 4.0 literal do not reach it.
        /// </summary>
        public string Contents
        {
            // Returns the literal with all three bracketed tokens still present.
            // [APP_ACCESS_METHODS] sits as bare element text inside AppAccess, so whatever
            // replaces it becomes that element's content. Square brackets are ordinary XML text,
            // so the document still parses if the token is left unreplaced.
            get
            {
                // The Failover element's body is empty and spans two lines, so it holds only
                // whitespace text. The rest of the Request, Logon and ICA_Options content matches
                // the 4.0 asp literal, including the Integrated_Location entries and
                // EnableKerberos.
                return @"<?xml version=""1.0"" encoding=""UTF-8""?>
<!DOCTYPE PNAgent_Configuration SYSTEM ""PNAgent.dtd"">
<PNAgent_Configuration xmlns:xsi=""http://www.w3.org/2000/10/XMLSchema-instance"" >
    <FolderDisplay>
        <StartMenuDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">true</Enabled>
            <RootFolder root=""programs"" modifiable=""true"" forcedefault=""false""></RootFolder>
        </StartMenuDisplay>
        <DesktopDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">false</Enabled>
            <Icon>
                <Name modifiable=""true"" forcedefault=""false""></Name>
            </Icon>
        </DesktopDisplay>
        <SystemTrayMenuDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">true</Enabled>
        </SystemTrayMenuDisplay>
    </FolderDisplay>
    <DesktopIntegration>
        <StartMenu>add</StartMenu>
        <Desktop>add</Desktop>
    </DesktopIntegration>
    <ConfigurationFile>
        <Location modifiable=""true"" forcedefault=""false"" replaceServerLocation=""true"">http://[SERVER_AND_PATH]/config.xml</Location>
        <Refresh>
            <Poll>
                <Enabled>false</Enabled>
                <Period>8</Period>
            </Poll>
        </Refresh>
    </ConfigurationFile>
    <Request>
        <Enumeration>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/enum.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_enum.[FILE_FORMAT]</Smartcard_Location>
            <Integrated_Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/integrated_enum.[FILE_FORMAT]</Integrated_Location>
            <Refresh>
                <OnApplicationStart modifiable=""true"" forcedefault=""false"" >true</OnApplicationStart>
                <OnResourceRequest modifiable=""true"" forcedefault=""false"">false</OnResourceRequest>
                <Poll modifiable=""true"" forcedefault=""false"">
                    <Enabled>true</Enabled>
                    <Period>6</Period>
                </Poll>
            </Refresh>
        </Enumeration>
        <Resource>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/launch.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_launch.[FILE_FORMAT]</Smartcard_Location>
            <Integrated_Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/integrated_launch.[FILE_FORMAT]</Integrated_Location>
        </Resource>
       <Reconnect>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/reconnect.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_reconnect.[FILE_FORMAT]</Smartcard_Location>
            <Integrated_Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/integrated_reconnect.[FILE_FORMAT]</Integrated_Location>
       </Reconnect>
    </Request>
    <Failover>
    </Failover>
    <Logon>
        <LogonMethod>prompt</LogonMethod>
        <EnableSavePassword>false</EnableSavePassword>
        <EnableKerberos>false</EnableKerberos>
        <SupportNDS>false</SupportNDS>
        <NDS_Settings>
            <DefaultTree></DefaultTree>
        </NDS_Settings>
    </Logon>
    <UserInterface>
        <ServerSettings>true</ServerSettings>
        <FolderDisplaySettings>true</FolderDisplaySettings>
        <RefreshSettings>false</RefreshSettings>
        <ReconnectSettings>true</ReconnectSettings>
    </UserInterface>
    <ReconnectOptions>
        <ReconnectFromLogon forcedefault=""false"" modifiable=""true"">
            <Disconnected>true</Disconnected>
            <Active>true</Active>
        </ReconnectFromLogon>
        <ReconnectFromButton forcedefault=""false"" modifiable=""true"">
            <Disconnected>true</Disconnected>
            <Active>true</Active>
        </ReconnectFromButton>
    </ReconnectOptions>
    <FileCleanup>
        <Logoff>false</Logoff>
        <Exit>false</Exit>
        <RefreshApp directoryDepth=""0"">true</RefreshApp>
    </FileCleanup>
    <ICA_Options>
        <DisplaySize>
            <Options>
                <Dimension>
                    <Width>640</Width>
                    <Height>480</Height>
                </Dimension>
                <Dimension>
                    <Width>800</Width>
                    <Height>600</Height>
                </Dimension>
                <Dimension>
                    <Width>1024</Width>
                    <Height>768</Height>
                </Dimension>
                <Dimension>
                    <Width>1280</Width>
                    <Height>1024</Height>
                </Dimension>
                <Dimension>
                    <Width>1600</Width>
                    <Height>1200</Height>
                </Dimension>
                <Mode>seamless</Mode>
                <Mode>fullscreen</Mode>
            </Options>
        </DisplaySize>
        <ColorDepth>
            <Options>1</Options>
            <Options>2</Options>
            <Options>4</Options>
            <Options>8</Options>
        </ColorDepth>
        <Audio>
            <Options>high</Options>
            <Options>medium</Options>
            <Options>low</Options>
            <Options>off</Options>
        </Audio>
        <ICA_TemplateFile>default.ica</ICA_TemplateFile>
        <TransparentKeyPassthrough>
            <Options>Local</Options>
            <Options>Remote</Options>
            <Options>FullScreenOnly</Options>
        </TransparentKeyPassthrough>
    </ICA_Options>
    <AppAccess>
        [APP_ACCESS_METHODS]
    </AppAccess>
</PNAgent_Configuration>
";
            }
        }
    }

    /// <summary>
    /// Stands alone like the 4.5 asp class. It returns the 4.0 jsp document with the same two 4.5
    /// additions: the empty Failover element and the AppAccess element wrapping
    /// [APP_ACCESS_METHODS]. As in the 4.0 jsp text, there are no Integrated_Location entries and
    /// no EnableKerberos element.
    /// </summary>
    public class PNAClient_4_5_jsp : IConfigurationTemplate
    {
        /// <summary>
        /// This class does not derive from PNAClient_4_0_jsp, so edits to the 4.0 jsp literal must
        /// be copied here by hand to keep the jsp variants in step.
        /// </summary>
        public string Contents
        {
            // Returns a fixed literal with no branching, so the result never varies between calls
            // or instances. All three bracketed tokens are left for the caller to replace.
            get
            {
                // The declaration must stay at the very start of the literal, as in the other
                // templates. Whatever replaces [SERVER_AND_PATH] ends up inside element text, so
                // characters such as & have to be XML-escaped, for example as &amp;, to keep the
                // document well-formed.
                return @"<?xml version=""1.0"" encoding=""UTF-8""?>
<!DOCTYPE PNAgent_Configuration SYSTEM ""PNAgent.dtd"">
<PNAgent_Configuration xmlns:xsi=""http://www.w3.org/2000/10/XMLSchema-instance"" >
    <FolderDisplay>
        <StartMenuDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">true</Enabled>
            <RootFolder root=""programs"" modifiable=""true"" forcedefault=""false""></RootFolder>
        </StartMenuDisplay>
        <DesktopDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">false</Enabled>
            <Icon>
                <Name modifiable=""true"" forcedefault=""false""></Name>
            </Icon>
        </DesktopDisplay>
        <SystemTrayMenuDisplay>
            <Enabled modifiable=""true"" forcedefault=""false"">true</Enabled>
        </SystemTrayMenuDisplay>
    </FolderDisplay>
    <DesktopIntegration>
        <StartMenu>add</StartMenu>
        <Desktop>add</Desktop>
    </DesktopIntegration>
    <ConfigurationFile>
        <Location modifiable=""true"" forcedefault=""false"" replaceServerLocation=""true"">http://[SERVER_AND_PATH]/config.xml</Location>
        <Refresh>
            <Poll>
                <Enabled>false</Enabled>
                <Period>8</Period>
            </Poll>
        </Refresh>
    </ConfigurationFile>
    <Request>
        <Enumeration>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/enum.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_enum.[FILE_FORMAT]</Smartcard_Location>
            <Refresh>
                <OnApplicationStart modifiable=""true"" forcedefault=""false"" >true</OnApplicationStart>
                <OnResourceRequest modifiable=""true"" forcedefault=""false"">false</OnResourceRequest>
                <Poll modifiable=""true"" forcedefault=""false"">
                    <Enabled>true</Enabled>
                    <Period>6</Period>
                </Poll>
            </Refresh>
        </Enumeration>
        <Resource>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/launch.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_launch.[FILE_FORMAT]</Smartcard_Location>
        </Resource>
       <Reconnect>
            <Location replaceServerLocation=""true"">http://[SERVER_AND_PATH]/reconnect.[FILE_FORMAT]</Location>
            <Smartcard_Location replaceServerLocation=""true"">https://[SERVER_AND_PATH]/smartcard_reconnect.[FILE_FORMAT]</Smartcard_Location>
       </Reconnect>
    </Request>
    <Failover>
    </Failover>
    <Logon>
        <LogonMethod>prompt</LogonMethod>
        <EnableSavePassword>false</EnableSavePassword>
        <SupportNDS>false</SupportNDS>
        <NDS_Settings>
            <DefaultTree></DefaultTree>
        </NDS_Settings>
    </Logon>
    <UserInterface>
        <ServerSettings>true</ServerSettings>
        <FolderDisplaySettings>true</FolderDisplaySettings>
        <RefreshSettings>false</RefreshSettings>
        <ReconnectSettings>true</ReconnectSettings>
    </UserInterface>
    <ReconnectOptions>
        <ReconnectFromLogon forcedefault=""false"" modifiable=""true"">
            <Disconnected>true</Disconnected>
            <Active>true</Active>
        </ReconnectFromLogon>
        <ReconnectFromButton forcedefault=""false"" modifiable=""true"">
            <Disconnected>true</Disconnected>
            <Active>true</Active>
        </ReconnectFromButton>
    </ReconnectOptions>
    <FileCleanup>
        <Logoff>false</Logoff>
        <Exit>false</Exit>
        <RefreshApp directoryDepth=""0"">true</RefreshApp>
    </FileCleanup>
    <ICA_Options>
        <DisplaySize>
            <Options>
                <Dimension>
                    <Width>640</Width>
                    <Height>480</Height>
                </Dimension>
                <Dimension>
                    <Width>800</Width>
                    <Height>600</Height>
                </Dimension>
                <Dimension>
                    <Width>1024</Width>
                    <Height>768</Height>
                </Dimension>
                <Dimension>
                    <Width>1280</Width>
                    <Height>1024</Height>
                </Dimension>
                <Dimension>
                    <Width>1600</Width>
                    <Height>1200</Height>
                </Dimension>
                <Mode>seamless</Mode>
                <Mode>fullscreen</Mode>
            </Options>
        </DisplaySize>
        <ColorDepth>
            <Options>1</Options>
            <Options>2</Options>
            <Options>4</Options>
            <Options>8</Options>
        </ColorDepth>
        <Audio>
            <Options>high</Options>
            <Options>medium</Options>
            <Options>low</Options>
            <Options>off</Options>
        </Audio>
        <ICA_TemplateFile>default.ica</ICA_TemplateFile>
        <TransparentKeyPassthrough>
            <Options>Local</Options>
            <Options>Remote</Options>
            <Options>FullScreenOnly</Options>
        </TransparentKeyPassthrough>
    </ICA_Options>
    <AppAccess>
        [APP_ACCESS_METHODS]
    </AppAccess>
</PNAgent_Configuration>
";
            }
        }
    }
}
