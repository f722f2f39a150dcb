namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a data source that resolves to an actual local storage device. Only hard disk devices are supported.Windows 7, Windows Server 2008 R2, Windows Vista, Windows Server 2008, Windows XP, and Windows Server 2003: Windows Management Instrumentation (WMI) provides more information about the physical disk drive than about the logical disk. Therefore, using the Win32_DiskDrive and Win32_DiskPartition classes to map the disk drive to the disk partition provides more information than the Win32_LogicalDisk class.
    /// </summary>
    public class LogicalDisk : WMISysInfo
    {
        public LogicalDisk()
        {
            // Every instance restarts its priority at 0, so items of different disks are told
            // apart only by their instance index, counted from 0 in enumeration order.
            Create("Logical Disk", "_Anzahl", "Drives", "Win32_LogicalDisk", null);
        }
    }
}
