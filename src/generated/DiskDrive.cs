namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a physical disk drive as seen by a computer running the Windows operating system. Any interface to a such a drive will be represented by an instance of this class. Removable drives will have instances of this class for all the drives and disks that are or have been in.
    /// </summary>
    public class DiskDrive : WMISysInfo
    {
        public DiskDrive()
        {
            // BuildSysInfo also queries Win32_DiskDrive directly, but reads only the first disk
            // returned.
            Create("Disk Drive", "", "Drives", "Win32_DiskDrive", null);
        }
    }
}
