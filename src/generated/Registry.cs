namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the Windows registry on a computer system.
    /// </summary>
    public class Registry : WMISysInfo
    {
        public Registry()
        {
            // Loaded in the extended pass, which is skipped once IsExtendedSysInfoReady is true.
            Create("Registry", "_Anzahl", "OS", "Win32_Registry", "Caption");
        }
    }
}
