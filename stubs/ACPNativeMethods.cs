// Replacement for the ACP client library's native-method constants: the connection types and error codes in use.
namespace sinsegye.acpsharp.acp.native;

public static class ACPNativeMethods
{
    public enum ConnectionType
    {
        CLIENT_CONNECTION_NONE = 0,
    }

    public enum AcpErrorCode
    {
        ACP_ERROR_OK = 0,
        ACP_ERROR_FAILED = 1,
        ACP_ERROR_TIMEOUT = 2,
        ACP_ERROR_NOT_CONNECTED = 3,
    }
}
