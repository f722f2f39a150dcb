namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a computer joined to a domain. This may be in a Windows NT 4.0, Windows 2000, Windows 2003, or Windows Vista domain. Windows NT 4.0 does not support 64-bit architectures.
    /// </summary>
    public class ComputerSystem : WMISysInfo
    {
        public ComputerSystem()
        {
            // An exception while loading this class is logged by its worker; the other classes
            // still complete.
            Create("Computer System", "", "System", "Win32_ComputerSystem", null);
        }
    }
}
