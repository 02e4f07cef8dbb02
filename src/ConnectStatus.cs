/// <summary>
/// Tracks connection status with explicit values 0, 1 and 2 for connecting, connected and
/// disconnected.
/// </summary>
public enum ConnectStatus
{
	enConnectStatus_Connecting = 0,
	enConnectStatus_Connected = 1,
	enConnectStatus_DisConnected = 2
}
