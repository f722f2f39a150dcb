using System;

namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents an installable operating system on a Win32 system.
    /// </summary>
    public class OperatingSystem : WMISysInfo
    {
        public OperatingSystem()
        {
            // The simple OS item comes from VisualBasic Computer info, not from this class.
            Create("OS", "_Anzahl", "OS", "Win32_OperatingSystem", "Caption");
        }
    }
}
