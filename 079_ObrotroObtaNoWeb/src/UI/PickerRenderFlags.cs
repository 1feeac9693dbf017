using System;

namespace Obrotro.ObtaNo.Web.UI
{
    /// <summary>Parts of the <see cref="AppPicker"/> that are rendered.</summary>
    [Flags]
    public enum AppPickerRenderFlags
    {
        RenderAppBox = 0x01,
        RenderExeBox = 0x02,
        RenderVersionBox = 0x04,
        RenderImageFlags = 0x08,
        RenderButton = 0x10,
        RenderAll = RenderAppBox | RenderExeBox | RenderVersionBox | RenderImageFlags | RenderButton
    }

    /// <summary>Parts of the <see cref="HostPicker"/> that are rendered.</summary>
    [Flags]
    public enum HostPickerRenderFlags
    {
        RenderHostBox = 0x01,
        RenderTransBox = 0x02,
        RenderButton = 0x04,
        RenderAll = RenderHostBox | RenderTransBox | RenderButton
    }

    /// <summary>Parts of the <see cref="PortPicker"/> that are rendered.</summary>
    [Flags]
    public enum PortPickerRenderFlags
    {
        RenderPortBox = 0x01,
        RenderPortNameBox = 0x02,
        RenderButton = 0x04,
        RenderAll = RenderPortBox | RenderPortNameBox | RenderButton
    }

    /// <summary>Parts of the <see cref="PubAppPicker"/> that are rendered.</summary>
    [Flags]
    public enum PubAppPickerRenderFlags
    {
        RenderAppBox = 0x01,
        RenderButton = 0x02,
        RenderAll = RenderAppBox | RenderButton
    }

    /// <summary>Parts of the <see cref="TestPicker"/> that are rendered.</summary>
    [Flags]
    public enum TestPickerRenderFlags
    {
        RenderTestBox = 0x01,
        RenderMPBox = 0x02,
        RenderButton = 0x04,
        RenderAll = RenderTestBox | RenderMPBox | RenderButton
    }
}

namespace Obrotro.ObtaNo.Web.UI
{
    /// <summary>
    /// The kinds of device a <see cref="DevicePicker"/> lists, as the report parameters name them;
    /// the values are those of <see cref="DevicePicker.eDevicePickerType"/>.
    /// </summary>
    public static class DevicePickerRenderType
    {
        public const int DPRT_Default = (int)DevicePicker.eDevicePickerType.All;
        public const int DPRT_Device = (int)DevicePicker.eDevicePickerType.All;
        public const int DPRT_XenAppDevice = (int)DevicePicker.eDevicePickerType.XenApp;
        public const int DPRT_VDADevice = (int)DevicePicker.eDevicePickerType.VirtualDesktop;
        public const int DPRT_XA_VDADevice = (int)DevicePicker.eDevicePickerType.XA_And_VDA;
    }
}
