namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a section of the non-volatile storage on a hard disk.Windows 7, Windows Server 2008 R2, Windows Vista, Windows Server 2008, Windows XP, and Windows Server 2003: Windows Management Instrumentation (WMI) provides more information about the physical disk drive than about the logical disk. Therefore, using the Win32_DiskDrive and Win32_DiskPartition classes to map the disk drive to the disk partition provides more information than the Win32_LogicalDisk class. Windows Server 2008 and Windows Vista: The Win32_DiskPartition class does not display removable drives. Windows Server 2003 and Windows XP: The Win32_DiskPartition class computes only fixed disk partitions that are installed.
    /// </summary>
    public class DiskPartition : WMISysInfo
    {
        public DiskPartition()
        {
            // Items are kept for every partition, but the description dictionary holds one entry
            // per property, taken from whichever partition is processed first. Instance indexes
            // follow enumeration order.
            Create("Disk Partition", "_Anzahl", "Partitions", "Win32_DiskPartition", null);
        }
    }
}
