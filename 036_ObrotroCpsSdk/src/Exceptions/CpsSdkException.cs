namespace Obrotro.CpsSdk.Exceptions
{
    /// <summary>
    /// The error codes that exceptions of the farm SDK carry (COMException.ErrorCode, taken as
    /// unsigned). Windows and RPC failures keep their usual HRESULT values. The farm's own codes
    /// carry the 0x02000000 bit: CCM_* codes are told apart after the bits 0x01F00000 (warning and
    /// extra bits) are masked off; IMA codes are OBROTRO_FACILITY_IMA with the IMA result's low bits.
    /// </summary>
    public static class CpsSdkException
    {
        // Windows and RPC
        public const uint RPC_S_NOT_LISTENING = 0x000006B3;
        public const uint HRESULT_FROM_WIN32_RPC_S_NOT_LISTENING = 0x800706B3;
        public const uint RPC_S_SERVER_UNAVAILABLE = 0x800706BA;
        public const uint RPC_S_CALL_CANCELLED = 0x8007071A;
        public const uint RPC_E_DISCONNECTED = 0x80010108;
        public const uint E_OUTOFMEMORY = 0x8007000E;
        public const uint WIN32_ERROR_FILE_NOT_FOUND = 0x80070002;
        public const uint WIN32_ERROR_ACCESS_DENIED = 0x80070005;
        public const uint WIN32_ERROR_NETWORK_BUSY = 0x80070036;
        public const uint WIN32_ERROR_UNEXP_NET_ERR = 0x8007003B;
        public const uint WIN32_ERROR_BROKEN_PIPE = 0x8007006D;
        public const uint WIN32_ERROR_DIR_NOT_EMPTY = 0x80070091;
        public const uint WIN32_ERROR_DEVICE_DOES_NOT_EXIST = 0x800701B1;
        public const uint WIN32_ERROR_OPERATION_ABORTED = 0x800703E3;
        public const uint WIN32_ERROR_CONNECTION_INVALID = 0x800704CD;
        public const uint WIN32_ERROR_NETWORK_UNREACHABLE = 0x800704CF;
        public const uint WIN32_ERROR_CONNECTION_ABORTED = 0x800704D4;
        public const uint WIN32_ERROR_NOT_CONNECTED = 0x800708CA;

        // The farm server and the IMA subsystem
        public const uint CPS_E_SERVERSTOPPED = 0x80640001;
        public const uint OBROTRO_FACILITY_IMA = 0x80650000;

        // The console's own codes
        public const uint COMPLETE = 0x02000000;
        public const uint CCM_W_ALREADY_CONNECTED = 0x42000001;
        public const uint CCM_E_IMA_NOT_FOUND = 0x82000001;
        public const uint CCM_E_IMA_STOPPED = 0x82000002;
        public const uint CCM_E_LOG_OPERATION_FAILED = 0x82000003;
        public const uint CCM_E_NETWORK_FAILURE = 0x82000004;
        public const uint CCM_E_TIMEOUT = 0x82000005;
        public const uint CCM_E_ALREADY_EXISTS = 0x82000006;
        public const uint CCM_E_FILE_NOT_FOUND = 0x82000007;
        public const uint CCM_E_BOOT_APP = 0x82000008;
        public const uint CCM_E_ACCESS_DENIED = 0x82000009;
        public const uint CCM_E_ENUM_ACCESS_DENIED = 0x8200000A;
        public const uint CCM_E_PASSWORD_NOT_SET = 0x8200000B;
        public const uint CCM_E_NO_NWCLIENT = 0x8200000C;
        public const uint CCM_E_LAST_FULL_ADMINISTRATOR = 0x8200000D;
        public const uint CCM_E_NOT_FOUND = 0x8200000E;
        public const uint CCM_E_IMA_OBJECT_NOT_FOUND = 0x8200000F;
        public const uint CCM_E_INVALID_PRINTER_NAME = 0x82000010;
        public const uint CCM_E_ENUM_ENDED = 0x82000011;
        public const uint CCM_E_DB_CONNECT_FAIL = 0x82000012;
    }
}
