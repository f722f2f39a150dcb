namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a network adapter of a computer running a Windows
    /// operating system.
    /// </summary>
    public class NetworkAdapter : WMISysInfo
    {
        public NetworkAdapter()
        {
            // Runs in the extended pass, which is skipped after one pass has completed.
            Create("Network Adapter", "", "Adapters", "Win32_NetworkAdapter", "Name");
        }
    }
}
