// Stands in for the policy interfaces of the farm's COM automation library (MetaFrameCOM): a policy's session,
// user, virtual channel and client drive settings and its filter. Each part reads and writes the policy's own
// record in the in-memory farm (its rules start not configured); LoadData reads the saved record again.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MetaFrameCOM
{
    public interface IMetaFrameSessionPolicy
    {
        MetaFramePolicyConfig ACURule { get; set; }
        MetaFramePolicyConfig CLPDriverRule { get; set; }
        MetaFramePolicyConfig ConnectCDRule { get; set; }
        MetaFramePolicyConfig ConnectCPRule { get; set; }
        MetaFramePolicyConfig DefaultToMainClientPrinter { get; set; }
        MetaFramePolicyConfig DisableClientAudioMapping { get; set; }
        MetaFramePolicyConfig DisableClientDriveMapping { get; set; }
        MetaFramePolicyConfig DragWithContentsRule { get; set; }
        MetaFramePolicyConfig EncryptionLevelRule { get; set; }
        MetaFramePolicyConfig EstimateCLTRule { get; set; }
        MetaFramePolicyConfig MenuAnimationRule { get; set; }
        MetaFramePolicyConfig MicrophoneRule { get; set; }
        MetaFramePolicyConfig PrintJobRoutingRule { get; set; }
        MetaFramePolicyConfig SCRRule { get; set; }
        MetaFramePolicyConfig SSIALossyCompRule { get; set; }
        MetaFramePolicyConfig SessionBandwidthRule { get; set; }
        MetaFramePolicyConfig ShadowRule { get; set; }
        MetaFramePolicyConfig ShadowUsersRule { get; set; }
        MetaFramePolicyConfig SoundQualityRule { get; set; }
        MetaFramePolicyConfig UseCLTRule { get; set; }
        MetaFramePolicyConfig UserSessionRule { get; set; }
        MetaFramePolicyConfig WallpaperRule { get; set; }
        MetaFramePolicyConfig ZonePreferenceRule { get; set; }
        int AllowShadow { get; set; }
        int ConnectCDAtLogon { get; set; }
        int ConnectCPAtLogon { get; set; }
        int DisableShadowerInput { get; set; }
        int EnableDefaultToMainCP { get; set; }
        int EnableDragWithContents { get; set; }
        int EnableLossyCompThreshold { get; set; }
        int EnableMicrophone { get; set; }
        int EnableSSIALossyComp { get; set; }
        int LossyCompThreshold { get; set; }
        int MustNotifyShadowee { get; set; }
        int PrintFromServer { get; set; }
        int SessionBandwidthLimit { get; set; }
        int UseSCR { get; set; }
        MetaFrameACCPDriverClass CLPDriverType { get; set; }
        MetaFrameACCPDeviceType ConnectCPDeviceType { get; set; }
        MFWinEncryptionLevel RequiredEncryptionLevel { get; set; }
        MetaFrameCompressionLevel SSIALossyCompLevel { get; set; }
        MetaFrameSoundQuality SoundQualitySetting { get; set; }
        MetaFrameMyAccounts AllowedShadowAccounts { get; }
        MetaFrameMyAccounts DeniedShadowAccounts { get; }
        Array VCPolicies { get; }
        IMetaFrameMultiString2 ZonePreferenceOrder { get; }
    }
    public class MetaFrameSessionPolicyClass : MFObject, IMetaFrameSessionPolicy
    {
        public MetaFramePolicyConfig ACURule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig CLPDriverRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig ConnectCDRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig ConnectCPRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig DefaultToMainClientPrinter { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig DisableClientAudioMapping { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig DisableClientDriveMapping { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig DragWithContentsRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig EncryptionLevelRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig EstimateCLTRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig MenuAnimationRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig MicrophoneRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig PrintJobRoutingRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig SCRRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig SSIALossyCompRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig SessionBandwidthRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig ShadowRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig ShadowUsersRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig SoundQualityRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig UseCLTRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig UserSessionRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig WallpaperRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig ZonePreferenceRule { get { return Rule(); } set { Set(value); } }
        public int AllowShadow { get { return Get<int>(); } set { Set(value); } }
        public int ConnectCDAtLogon { get { return Get<int>(); } set { Set(value); } }
        public int ConnectCPAtLogon { get { return Get<int>(); } set { Set(value); } }
        public int DisableShadowerInput { get { return Get<int>(); } set { Set(value); } }
        public int EnableDefaultToMainCP { get { return Get<int>(); } set { Set(value); } }
        public int EnableDragWithContents { get { return Get<int>(); } set { Set(value); } }
        public int EnableLossyCompThreshold { get { return Get<int>(); } set { Set(value); } }
        public int EnableMicrophone { get { return Get<int>(); } set { Set(value); } }
        public int EnableSSIALossyComp { get { return Get<int>(); } set { Set(value); } }
        public int LossyCompThreshold { get { return Get<int>(); } set { Set(value); } }
        public int MustNotifyShadowee { get { return Get<int>(); } set { Set(value); } }
        public int PrintFromServer { get { return Get<int>(); } set { Set(value); } }
        public int SessionBandwidthLimit { get { return Get<int>(); } set { Set(value); } }
        public int UseSCR { get { return Get<int>(); } set { Set(value); } }
        public MetaFrameACCPDriverClass CLPDriverType { get { return Get<MetaFrameACCPDriverClass>(); } set { Set(value); } }
        public MetaFrameACCPDeviceType ConnectCPDeviceType { get { return Get<MetaFrameACCPDeviceType>(); } set { Set(value); } }
        public MFWinEncryptionLevel RequiredEncryptionLevel { get { return Get<MFWinEncryptionLevel>(); } set { Set(value); } }
        public MetaFrameCompressionLevel SSIALossyCompLevel { get { return Get<MetaFrameCompressionLevel>(); } set { Set(value); } }
        public MetaFrameSoundQuality SoundQualitySetting { get { return Get<MetaFrameSoundQuality>(); } set { Set(value); } }
        public MetaFrameMyAccounts AllowedShadowAccounts { get { return Accounts("AllowedShadowAccounts"); } }
        public MetaFrameMyAccounts DeniedShadowAccounts { get { return Accounts("DeniedShadowAccounts"); } }
        public Array VCPolicies { get { return VCs(); } }
        public IMetaFrameMultiString2 ZonePreferenceOrder { get { return Part<MetaFrameMultiStringClass>(); } }
    }
    public interface IMetaFrameSessionPolicy2
    {
        MetaFramePolicyConfig CDMAsyncWrites { get; set; }
        MetaFramePolicyConfig PDADevicesRule { get; set; }
        int PrintDriverAutoInstall { get; set; }
        MetaFramePolicyConfig PrintDriverAutoInstallRule { get; set; }
    }
    public class MetaFrameSessionPolicy2Class : MFObject, IMetaFrameSessionPolicy2
    {
        public MetaFramePolicyConfig CDMAsyncWrites { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig PDADevicesRule { get { return Rule(); } set { Set(value); } }
        public int PrintDriverAutoInstall { get { return Get<int>(); } set { Set(value); } }
        public MetaFramePolicyConfig PrintDriverAutoInstallRule { get { return Rule(); } set { Set(value); } }
    }
    public interface IMetaFrameSessionPolicy3
    {
        int AllowTWAINRedirection { get; set; }
        int LegacyClientPrinters { get; set; }
        MetaFramePolicyConfig LegacyClientPrintersRule { get; set; }
        MetaFramePolicyConfig MPMStoreRule { get; set; }
        string MPMStoreUNC { get; set; }
        MetaFramePolicyConfig MPMUsageRule { get; set; }
        MetaFrameModifiedPrinterProperties ModifiedPrinterProperties { get; set; }
        MetaFramePolicyConfig ModifiedPrinterPropertiesRule { get; set; }
        MetaFramePolicyConfig SessionPrintersRule { get; set; }
        int StreamedAppDeliveryOption { get; set; }
        MetaFramePolicyConfig StreamedAppDeliveryRule { get; set; }
        MetaFrameCompressionLevel TWAINCompressionLevel { get; set; }
        MetaFramePolicyConfig TWAINRedirectionRule { get; set; }
        int UseTWAINCompression { get; set; }
    }
    public class MetaFrameSessionPolicy3Class : MFObject, IMetaFrameSessionPolicy3
    {
        public int AllowTWAINRedirection { get { return Get<int>(); } set { Set(value); } }
        public int LegacyClientPrinters { get { return Get<int>(); } set { Set(value); } }
        public MetaFramePolicyConfig LegacyClientPrintersRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig MPMStoreRule { get { return Rule(); } set { Set(value); } }
        public string MPMStoreUNC { get { return Get<string>(); } set { Set(value); } }
        public MetaFramePolicyConfig MPMUsageRule { get { return Rule(); } set { Set(value); } }
        public MetaFrameModifiedPrinterProperties ModifiedPrinterProperties { get { return Get<MetaFrameModifiedPrinterProperties>(); } set { Set(value); } }
        public MetaFramePolicyConfig ModifiedPrinterPropertiesRule { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig SessionPrintersRule { get { return Rule(); } set { Set(value); } }
        public int StreamedAppDeliveryOption { get { return Get<int>(); } set { Set(value); } }
        public MetaFramePolicyConfig StreamedAppDeliveryRule { get { return Rule(); } set { Set(value); } }
        public MetaFrameCompressionLevel TWAINCompressionLevel { get { return Get<MetaFrameCompressionLevel>(); } set { Set(value); } }
        public MetaFramePolicyConfig TWAINRedirectionRule { get { return Rule(); } set { Set(value); } }
        public int UseTWAINCompression { get { return Get<int>(); } set { Set(value); } }
    }
    public interface IMetaFrameUserPolicy2
    {
        int ConcurrentSessionsLimit { get; set; }
        MetaFramePolicyConfig DisableClientCOMPortMapping { get; set; }
        MetaFramePolicyConfig DisableClientClipboardMapping { get; set; }
        MetaFramePolicyConfig DisableClientLPTPortMapping { get; set; }
        MetaFramePolicyConfig DisableClientPrinterMapping { get; set; }
        MetaFramePolicyConfig DisableOEMVirtualChannels { get; set; }
    }
    public class MetaFrameUserPolicy2Class : MFObject, IMetaFrameUserPolicy2
    {
        public int ConcurrentSessionsLimit { get { return Get<int>(); } set { Set(value); } }
        public MetaFramePolicyConfig DisableClientCOMPortMapping { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig DisableClientClipboardMapping { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig DisableClientLPTPortMapping { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig DisableClientPrinterMapping { get { return Rule(); } set { Set(value); } }
        public MetaFramePolicyConfig DisableOEMVirtualChannels { get { return Rule(); } set { Set(value); } }
    }
    public interface IMetaFrameVCPolicy2
    {
        MetaFrameVCClass VCClass { get; set; }
        MetaFramePolicyConfig BandwidthPolicy { get; set; }
        int BandwidthLimit { get; set; }
        MetaFramePolicyConfig BandwidthPercentagePolicy { get; set; }
        int BandwidthPercentageLimit { get; set; }
        IMetaFrameCDPolicy CDPolicy { get; }
    }
    public class MetaFrameVCPolicy2Class : MFObject, IMetaFrameVCPolicy2
    {
        public MetaFrameVCClass VCClass { get { return Get<MetaFrameVCClass>(); } set { Set(value); } }
        public MetaFramePolicyConfig BandwidthPolicy { get { return Rule(); } set { Set(value); } }
        public int BandwidthLimit { get { return Get<int>(); } set { Set(value); } }
        public MetaFramePolicyConfig BandwidthPercentagePolicy { get { return Rule(); } set { Set(value); } }
        public int BandwidthPercentageLimit { get { return Get<int>(); } set { Set(value); } }
        public IMetaFrameCDPolicy CDPolicy { get { return Part<MetaFrameCDPolicyClass>(); } }
    }
    public interface IMetaFrameCDPolicy
    {
        MetaFrameVCMapping FloppyMapping { get; set; }
        MetaFrameVCMapping HardDiskMapping { get; set; }
        MetaFrameVCMapping CDROMMapping { get; set; }
        MetaFrameVCMapping NetDriveMapping { get; set; }
    }
    public class MetaFrameCDPolicyClass : MFObject, IMetaFrameCDPolicy
    {
        public MetaFrameVCMapping FloppyMapping { get { return Get<MetaFrameVCMapping>(); } set { Set(value); } }
        public MetaFrameVCMapping HardDiskMapping { get { return Get<MetaFrameVCMapping>(); } set { Set(value); } }
        public MetaFrameVCMapping CDROMMapping { get { return Get<MetaFrameVCMapping>(); } set { Set(value); } }
        public MetaFrameVCMapping NetDriveMapping { get { return Get<MetaFrameVCMapping>(); } set { Set(value); } }
    }
    public interface IMetaFramePolicyFilter2
    {
        int ApplyAccessControlFilter { get; set; }
        int ApplyServerFilter { get; set; }
        int ApplyUserFilter { get; set; }
        int ApplyClientIPFilter { get; set; }
        int ApplyClientNameFilter { get; set; }
        int AllowAnonymousUsers { get; set; }
        int AllowExplicitUsers { get; set; }
        MetaFrameFilterAccessControlSpecified AccessConditionFlag { get; set; }
        string[] AccessSessionConditions { get; set; }
        object[] IncludeServers { get; set; }
        object[] ExcludeServers { get; set; }
        string[] AllowedClientIPAddrs { get; set; }
        string[] DeniedClientIPAddrs { get; set; }
        string[] AllowedClientNames { get; set; }
        string[] DeniedClientNames { get; set; }
        MetaFrameMyAccounts AllowedAccounts { get; }
        MetaFrameMyAccounts DeniedAccounts { get; }
    }
    public class MetaFramePolicyFilter2Class : MFObject, IMetaFramePolicyFilter2
    {
        public int ApplyAccessControlFilter { get { return Get<int>(); } set { Set(value); } }
        public int ApplyServerFilter { get { return Get<int>(); } set { Set(value); } }
        public int ApplyUserFilter { get { return Get<int>(); } set { Set(value); } }
        public int ApplyClientIPFilter { get { return Get<int>(); } set { Set(value); } }
        public int ApplyClientNameFilter { get { return Get<int>(); } set { Set(value); } }
        public int AllowAnonymousUsers { get { return Get<int>(); } set { Set(value); } }
        public int AllowExplicitUsers { get { return Get<int>(); } set { Set(value); } }
        public MetaFrameFilterAccessControlSpecified AccessConditionFlag { get { return Get<MetaFrameFilterAccessControlSpecified>(); } set { Set(value); } }
        public string[] AccessSessionConditions { get { return Get<string[]>(); } set { Set(value); } }
        public object[] IncludeServers { get { return Get<object[]>(); } set { Set(value); } }
        public object[] ExcludeServers { get { return Get<object[]>(); } set { Set(value); } }
        public string[] AllowedClientIPAddrs { get { return Get<string[]>(); } set { Set(value); } }
        public string[] DeniedClientIPAddrs { get { return Get<string[]>(); } set { Set(value); } }
        public string[] AllowedClientNames { get { return Get<string[]>(); } set { Set(value); } }
        public string[] DeniedClientNames { get { return Get<string[]>(); } set { Set(value); } }
        public MetaFrameMyAccounts AllowedAccounts { get { return Accounts("AllowedAccounts"); } }
        public MetaFrameMyAccounts DeniedAccounts { get { return Accounts("DeniedAccounts"); } }
    }

    public partial interface IMetaFramePolicy
    {
        IMetaFrameSessionPolicy SessionPolicy { get; }
        IMetaFrameSessionPolicy2 SessionPolicy2 { get; }
        IMetaFrameSessionPolicy3 SessionPolicy3 { get; }
        IMetaFrameUserPolicy2 UserPolicy2 { get; }
        IMetaFramePolicyFilter2 PolicyFilter2 { get; }
    }

    public partial class MetaFramePolicyClass
    {
        public IMetaFrameSessionPolicy SessionPolicy { get { return Part<MetaFrameSessionPolicyClass>(); } }
        public IMetaFrameSessionPolicy2 SessionPolicy2 { get { return Part<MetaFrameSessionPolicy2Class>(); } }
        public IMetaFrameSessionPolicy3 SessionPolicy3 { get { return Part<MetaFrameSessionPolicy3Class>(); } }
        public IMetaFrameUserPolicy2 UserPolicy2 { get { return Part<MetaFrameUserPolicy2Class>(); } }
        public IMetaFramePolicyFilter2 PolicyFilter2 { get { return Part<MetaFramePolicyFilter2Class>(); } }

        /// <summary>Writes the policy (with its settings) to the farm; it then shows in the farm's policies.</summary>
        public void SaveData() { Save(); }
    }

    public abstract partial class MFObject
    {
        /// <summary>A rule that was never set reads as not configured.</summary>
        internal MetaFramePolicyConfig Rule([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            object value;
            return Data.TryGetValue(name, out value) ? (MetaFramePolicyConfig)value : MetaFramePolicyConfig.mfPolicyConfigNotConfigured;
        }

        /// <summary>An account list kept in this object's record under the given name.</summary>
        internal MetaFrameMyAccounts Accounts(string name)
        {
            object value;
            if (!Data.TryGetValue(name, out value) || !(value is MetaFrameMyAccountsClass))
                Data[name] = value = new MetaFrameMyAccountsClass();
            return (MetaFrameMyAccounts)value;
        }

        /// <summary>
        /// The policy's virtual channel settings, one per channel class; each channel's settings live in the
        /// policy's record under the channel's name.
        /// </summary>
        internal Array VCs()
        {
            return Enum.GetValues(typeof(MetaFrameVCClass)).Cast<MetaFrameVCClass>().Select(c =>
            {
                string key = "VC:" + c;
                object data;
                if (!Data.TryGetValue(key, out data))
                    Data[key] = data = new Dictionary<string, object> { { "VCClass", c } };
                return (IMetaFrameVCPolicy2)new MetaFrameVCPolicy2Class { Data = (Dictionary<string, object>)data };
            }).ToArray();
        }
    }
}
