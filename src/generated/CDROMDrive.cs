namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a drive capable of reading and/or writing to compact disks.
    /// </summary>
    public class CDROMDrive : WMISysInfo
    {
        public CDROMDrive()
        {
            // CreateInstance in the extended request calls this public parameterless constructor.
            Create("CD-ROM Drive", "", "Drives", "Win32_CDROMDrive", null);
        }
    }
}
