namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the mapping of a logical disk to a connection to a network share resource.
    /// </summary>
    public class MappedLogicalDisk : WMISysInfo
    {
        public MappedLogicalDisk()
        {
            // With no mapped drives, no instances come back and nothing is added.
            Create("Mapped Logical Disk", "_Anzahl", "Network", "Win32_MappedLogicalDisk", null);
        }
    }
}
