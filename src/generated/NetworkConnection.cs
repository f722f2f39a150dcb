namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the remembered or persistent connection between the local name of a disk device on the computer and a shared resource available from a remote system. The information for a connection is normally stored in the registry and, if so, is restored after subsequent restarts of the computer.
    /// </summary>
    public class NetworkConnection : WMISysInfo
    {
        public NetworkConnection()
        {
            // With no remembered connections WMI returns no instances, and this class then adds no
            // items.
            Create("Network Connection", "_Anzahl", "Network", "Win32_NetworkConnection", null);
        }
    }
}
