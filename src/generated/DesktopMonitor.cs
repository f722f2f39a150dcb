namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Class provides access to the attributes of a display device on a Win32 system. This can be either a standalone monitor or the built-in display of a laptop or notebook computer.
    /// </summary>
    public class DesktopMonitor : WMISysInfo
    {
        public DesktopMonitor()
        {
            // Each instance LoadInstances yields gets its own instance index, counting from 0.
            Create("Desktop Monitor", "", "Peripherals", "Win32_DesktopMonitor", null);
        }
    }
}
